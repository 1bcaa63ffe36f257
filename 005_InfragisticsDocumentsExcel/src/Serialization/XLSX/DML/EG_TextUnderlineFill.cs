/*
 * Holds the underline-fill children: an explicit fill wrapper and a marker that the underline
 * follows the text fill. SetProperty assigns them by property id, HasProperty reports the two ids,
 * and Save writes UFill and then UFillTx when they are non-null.
 */
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	internal class EG_TextUnderlineFill
	{
		#region Constructor

		public EG_TextUnderlineFill()
		{
		}
		#endregion // Constructor
	
		#region Properties
				
		public CT_TextUnderlineFillGroupWrapper UFill { get; set; }
		public CT_TextUnderlineFillFollowText UFillTx { get; set; }
		#endregion // Properties

		#region Methods
		#region Public

		#region Save
		/// <summary>
		/// Nothing here prevents both children from being set. In that case both are written, UFill
		/// first.
		/// </summary>
		public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			if (this.UFill != null)
			{
				UFill.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/uFill");
			}
			
			if (this.UFillTx != null)
			{
				UFillTx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/uFillTx");
			}
			
		}
		#endregion // Save
		#endregion // Public

		#region Internal

		#region SetProperty
		public
			void SetProperty(ElementPropertyIds propId, object value)
		{
			// The 'as' casts turn a value of the wrong type into null. Ids other than UFill and
			// UFillTx are ignored.
			switch (propId)
			{
				case ElementPropertyIds.UFill:
					this.UFill = value as CT_TextUnderlineFillGroupWrapper;
					break;
				case ElementPropertyIds.UFillTx:
					this.UFillTx = value as CT_TextUnderlineFillFollowText;
					break;
				default:
					break;
			}
		}
		#endregion // SetProperty

		#region HasProperty
		public
			bool HasProperty(ElementPropertyIds propId)
		{
			switch (propId)
			{
				case ElementPropertyIds.UFill:
				case ElementPropertyIds.UFillTx:
					return true;
				default:
					return false;
			}
		}
		#endregion // HasProperty
		#endregion // Internal
		#endregion // Methods
	}
}
