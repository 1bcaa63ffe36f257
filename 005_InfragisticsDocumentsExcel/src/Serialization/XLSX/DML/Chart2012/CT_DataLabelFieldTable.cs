using System; 
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization;

using System.Collections.Generic;

using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart2012
{ 
	
	/// <summary>
	/// Complex Type for CT_DataLabelFieldTable
	/// </summary>
	internal class CT_DataLabelFieldTable : ISupportSetProperty
	{        

		/// <summary>
		/// Entries are kept in the order in which they were read.
		/// </summary>
		private List<CT_DataLabelFieldTableEntry> dlblFTEntryField;
		
		/// <summary>
		/// Gets and sets the value for the DlblFTEntry property
		/// </summary>
		
		public List<CT_DataLabelFieldTableEntry> DlblFTEntry 
		{
			get
			{
                return this.dlblFTEntryField;
			}
			set
			{
                this.dlblFTEntryField = value;
			}
		}		

		/// <summary>
		/// Used to set an object on a property defined by the ElementPropertyId enum.
		/// </summary>
		/// <param name = "propId">The id of the property defined by the ElementPropertyId property</param>
		/// <param name = "value">The value to set</param>
		public void SetProperty(ElementPropertyIds propId, Object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.DataLabelFieldTableEntry:
				// Each entry is appended, so a table with several entries keeps all of them. A
				// value of the wrong type is appended as null.
				this.DlblFTEntry.Add(value as CT_DataLabelFieldTableEntry);
				
				break;	
			}
		}					
		
		/// <summary>
		/// Returns a String that represents the current CT_DataLabelFieldTable object.
		/// </summary>
		/// <returns>A String that represents the current CT_DataLabelFieldTable object.</returns>
		public override string ToString()
		{					
			Type type = this.GetType();
			if (type != null)
				return type.Name;
			else
				return base.ToString();
		}
		
	}
}
