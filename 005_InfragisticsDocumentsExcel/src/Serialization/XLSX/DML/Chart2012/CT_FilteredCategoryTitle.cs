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
	/// Complex Type for CT_FilteredCategoryTitle
	/// </summary>
	internal class CT_FilteredCategoryTitle : ISupportSetProperty
	{        

		private CT_AxDataSource catField;
		
		/// <summary>
		/// Gets and sets the value for the Cat property
		/// </summary>
		
		public CT_AxDataSource Cat 
		{
			get
			{
                return this.catField;
			}
			set
			{
                this.catField = value;
			}
		}		

		/// <summary>
		/// Used to set an object on a property defined by the ElementPropertyId enum.
		/// </summary>
		/// <param name = "propId">The id of the property defined by the ElementPropertyId property</param>
		/// <param name = "value">The value to set</param>
		public void SetProperty(ElementPropertyIds propId, Object value)
		{
			// Only CategoryFilteredTitle sets Cat; the plain Cat id is not handled here.
			switch (propId)
			{
				case ElementPropertyIds.CategoryFilteredTitle:
				// A value of another type leaves Cat null instead of throwing.
				this.Cat = value as CT_AxDataSource;
				
				break;	
			}
		}					
		
		/// <summary>
		/// Returns a String that represents the current CT_FilteredCategoryTitle object.
		/// </summary>
		/// <returns>A String that represents the current CT_FilteredCategoryTitle object.</returns>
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
