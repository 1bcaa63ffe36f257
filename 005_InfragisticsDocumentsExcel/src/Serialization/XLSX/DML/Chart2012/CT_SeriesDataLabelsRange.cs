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
	/// Complex Type for CT_SeriesDataLabelsRange
	/// </summary>
	internal class CT_SeriesDataLabelsRange : ISupportSetProperty
	{        

		/// <summary>
		/// F holds the formula text for the range, and DlblRangeCache holds the cached strings read
		/// with it. Each is set on its own, so either can be null.
		/// </summary>
		private string fField;
		
		private CT_StrData dlblRangeCacheField;
		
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
		/// Gets and sets the value for the DlblRangeCache property
		/// </summary>
		
		public CT_StrData DlblRangeCache 
		{
			get
			{
                return this.dlblRangeCacheField;
			}
			set
			{
                this.dlblRangeCacheField = value;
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
				// The cache and the formula arrive under separate ids, so they can be set in any
				// order.
				case ElementPropertyIds.DataLabelRangeCache:
				this.DlblRangeCache = value as CT_StrData;
				
				break;
				case ElementPropertyIds.F:
				// A value that is not a string clears F to null.
				this.F = value as string;
				
				break;	
			}
		}					
		
		/// <summary>
		/// Returns a String that represents the current CT_SeriesDataLabelsRange object.
		/// </summary>
		/// <returns>A String that represents the current CT_SeriesDataLabelsRange object.</returns>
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
