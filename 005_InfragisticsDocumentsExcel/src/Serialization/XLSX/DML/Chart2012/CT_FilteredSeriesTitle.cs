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
	/// Complex Type for CT_FilteredSeriesTitle
	/// </summary>
	internal class CT_FilteredSeriesTitle : ISupportSetProperty
	{        

		private CT_Tx _tx;		
		/// <summary>
		/// Gets and sets the value for the Tx property
		/// </summary>
		
		public CT_Tx Tx 
		{
			get
			{
                return _tx;
			}
			set
			{
                _tx = value;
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
				// The SeriesFilteredTitle id and the general text id set Tx. Other ids
				// are ignored.
				case ElementPropertyIds.SeriesFilteredTitle:
				case ElementPropertyIds.Tx:
				this.Tx = value as CT_Tx;
				
				break;	
			}
		}					
		
		/// <summary>
		/// Returns a String that represents the current CT_FilteredSeriesTitle object.
		/// </summary>
		/// <returns>A String that represents the current CT_FilteredSeriesTitle object.</returns>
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
