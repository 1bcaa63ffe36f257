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
	/// Complex Type for CT_FormulaRef
	/// </summary>
	internal class CT_FormulaRef : ISupportSetProperty
	{        

		private string sqrefField;
		
		/// <summary>
		/// Gets and sets the value for the Sqref property
		/// </summary>
		
		public string Sqref 
		{
			get
			{
                return this.sqrefField;
			}
			set
			{
                this.sqrefField = value;
			}
		}		

		/// <summary>
		/// Used to set an object on a property defined by the ElementPropertyId enum.
		/// </summary>
		/// <param name = "propId">The id of the property defined by the ElementPropertyId property</param>
		/// <param name = "value">The value to set</param>
		public void SetProperty(ElementPropertyIds propId, Object value)
		{
			// Ids other than Sqref are ignored without error.
			switch (propId)
			{
				case ElementPropertyIds.Sqref:
				// A value that is not a string clears Sqref to null.
				this.Sqref = value as string;
				
				break;	
			}
		}					
		
		/// <summary>
		/// Returns a String that represents the current CT_FormulaRef object.
		/// </summary>
		/// <returns>A String that represents the current CT_FormulaRef object.</returns>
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
