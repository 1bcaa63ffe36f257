/*
 * Holds the underline-line children: explicit DML line properties and a marker that the underline
 * follows the text line. SetProperty assigns them by property id, HasProperty reports the two ids,
 * and Save writes ULn and then ULnTx when they are non-null.
 */
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	internal class EG_TextUnderlineLine
	{
		#region Constructor

		public EG_TextUnderlineLine()
		{
		}
		#endregion // Constructor
	
		#region Properties
				
		public CT_LineProperties_DML ULn { get; set; }
		public CT_TextUnderlineLineFollowText ULnTx { get; set; }
		#endregion // Properties

		#region Methods
		#region Public

		#region Save
		/// <summary>
		/// Both children are written if both are set, ULn first. An instance with neither set
		/// writes nothing.
		/// </summary>
		public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			if (this.ULn != null)
			{
				ULn.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/uLn");
			}
			
			if (this.ULnTx != null)
			{
				ULnTx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/uLnTx");
			}
			
		}
		#endregion // Save

		#endregion // Public

		#region Internal

		#region SetProperty
		public
			void SetProperty(ElementPropertyIds propId, object value)
		{
			// The 'as' casts turn a value of the wrong type into null. Ids other than ULn and
			// ULnTx are ignored.
			switch (propId)
			{
				case ElementPropertyIds.ULn:
					this.ULn = value as CT_LineProperties_DML;
					break;
				case ElementPropertyIds.ULnTx:
					this.ULnTx = value as CT_TextUnderlineLineFollowText;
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
				case ElementPropertyIds.ULn:
				case ElementPropertyIds.ULnTx:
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
