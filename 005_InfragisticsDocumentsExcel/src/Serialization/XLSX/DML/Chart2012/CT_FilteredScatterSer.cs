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
	/// Complex Type for CT_FilteredScatterSer
	/// </summary>
	internal class CT_FilteredScatterSer : ISupportSetProperty
	{        

		private CT_ScatterSer serField;
		
		/// <summary>
		/// Gets and sets the value for the Ser property
		/// </summary>
		
		public CT_ScatterSer Ser 
		{
			get
			{
                return this.serField;
			}
			set
			{
                this.serField = value;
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
				case ElementPropertyIds.Ser:
				// A series of a different chart type becomes null, so only scatter series are
				// kept.
				this.Ser = value as CT_ScatterSer;
				
				break;	
			}
		}					
		
		/// <summary>
		/// Returns a String that represents the current CT_FilteredScatterSer object.
		/// </summary>
		/// <returns>A String that represents the current CT_FilteredScatterSer object.</returns>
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
