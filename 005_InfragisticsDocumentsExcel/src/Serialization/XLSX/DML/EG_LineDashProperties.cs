/*
 * Holds the two dash children of a line, a custom dash-stop list and a preset dash, and writes
 * whichever are set. SetProperty stores each child by property id, HasProperty reports those two
 * ids, and Save writes CustDash before PrstDash, skipping nulls.
 */
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	internal class EG_LineDashProperties
	{
		#region Constructor

		public EG_LineDashProperties()
		{
		}
		#endregion // Constructor
	
		#region Properties
				
		public CT_DashStopList CustDash { get; set; }
		public CT_PresetLineDashProperties PrstDash { get; set; }
		#endregion // Properties

		#region Methods
		#region Public

		#region Save
		/// <summary>
		/// If both children are set, both are written, since nothing here makes them exclusive. An
		/// empty instance writes nothing.
		/// </summary>
		public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = null)
		{
			if (this.CustDash != null)
			{
				CustDash.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/custDash");
			}
			
			if (this.PrstDash != null)
			{
				PrstDash.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/prstDash");
			}
			
		}
		#endregion // Save

		#endregion // Public

		#region Internal

		#region SetProperty
		public
			void SetProperty(ElementPropertyIds propId, object value)
		{
			// The 'as' cast leaves a property null when the value has another type. Ids other than
			// CustDash and PrstDash are ignored.
			switch (propId)
			{
				case ElementPropertyIds.CustDash:
					this.CustDash = value as CT_DashStopList;
					break;
				case ElementPropertyIds.PrstDash:
					this.PrstDash = value as CT_PresetLineDashProperties;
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
				case ElementPropertyIds.CustDash:
				case ElementPropertyIds.PrstDash:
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
