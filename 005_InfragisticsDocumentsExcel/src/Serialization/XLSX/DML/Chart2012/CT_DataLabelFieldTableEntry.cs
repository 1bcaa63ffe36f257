using System; 
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization;


using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart2012
{ 
	/// <summary>
	/// Complex Type for CT_DataLabelFieldTableEntry
	/// </summary>
	internal class CT_DataLabelFieldTableEntry : ISupportSetProperty
	{        

		/// <summary>
		/// The GUID, the formula and the cache are set independently, so any of them can be null.
		/// </summary>
		private string txfldGUIDField;
		
		private string fField;
		
		private CT_StrData dlblFieldTableCacheField;
		
		/// <summary>
		/// Gets and sets the value for the TxfldGUID property
		/// </summary>
		
		public string TxfldGUID 
		{
			get
			{
                return this.txfldGUIDField;
			}
			set
			{
                this.txfldGUIDField = value;
			}
		}		
		
		/// <summary>
		/// Gets and sets the value for the F property
		/// </summary>
		
		public string F 
		{
			get
			{
                return this.fField;
			}
			set
			{
                this.fField = value;
			}
		}		
		
		/// <summary>
		/// Gets and sets the value for the DlblFieldTableCache property
		/// </summary>
		
		public CT_StrData DlblFieldTableCache 
		{
			get
			{
                return this.dlblFieldTableCacheField;
			}
			set
			{
                this.dlblFieldTableCacheField = value;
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
				case ElementPropertyIds.DataLabelFieldTableCache:
				this.DlblFieldTableCache = value as CT_StrData;
				
				break;
				case ElementPropertyIds.F:
				this.F = value as string;
				
				break;
				case ElementPropertyIds.TextFieldGUID:
				// The TextFieldGUID id maps to TxfldGUID. A value that is not a string stores
				// null.
				this.TxfldGUID = value as string;
				
				break;	
			}
		}					
		
		/// <summary>
		/// Returns a String that represents the current CT_DataLabelFieldTableEntry object.
		/// </summary>
		/// <returns>A String that represents the current CT_DataLabelFieldTableEntry object.</returns>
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
