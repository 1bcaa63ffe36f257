/*
 * Holds the bullet-colour children: a marker that the bullet follows the text colour, and an
 * explicit DML colour. Implementing ISupportSetProperty lets a caller fill them by property id.
 * Save writes BuClrTx and then BuClr, for whichever are set.
 */
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	internal class EG_TextBulletColor : ISupportSetProperty
	{
		#region Constructor

		public EG_TextBulletColor()
		{
		}
		#endregion // Constructor
	
		#region Properties
		
		public CT_TextBulletColorFollowText BuClrTx { get; set; }
		public CT_Color_DML BuClr { get; set; }
		#endregion // Properties

		#region Methods
		#region Public

		#region Save
		/// <summary>
		/// Writes BuClrTx before BuClr whatever order the switch below lists them in. Both are
		/// written if both are set.
		/// </summary>
		public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			if (this.BuClrTx != null)
			{
				BuClrTx.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/buClrTx");
			}
			
			if (this.BuClr != null)
			{
				BuClr.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/buClr");
			}
		}
		#endregion // Save
		#endregion // Public

		#region Internal

		#region SetProperty
		public
			void SetProperty(ElementPropertyIds propId, object value)
		{
			// The 'as' cast stores null for a value of another type. Ids other than BuClr and
			// BuClrTx fall through and are ignored.
			switch (propId)
			{
				case ElementPropertyIds.BuClr:
					this.BuClr = value as CT_Color_DML;
					break;
				case ElementPropertyIds.BuClrTx:
					this.BuClrTx = value as CT_TextBulletColorFollowText;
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
				case ElementPropertyIds.BuClr:
				case ElementPropertyIds.BuClrTx:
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
