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
	/// Complex Type for CT_CategoryFilterExceptions
	/// </summary>
	internal class CT_CategoryFilterExceptions : ISupportSetProperty
	{        

		/// <summary>
		/// The order in this list is the order in which exceptions were read.
		/// </summary>
		private List<CT_CategoryFilterException> categoryFilterExceptionField = new List<CT_CategoryFilterException>();
		
		/// <summary>
		/// Gets and sets the value for the CategoryFilterException property
		/// </summary>
		
		public List<CT_CategoryFilterException> CategoryFilterException 
		{
			get
			{
                return this.categoryFilterExceptionField;
			}
			set
			{
                this.categoryFilterExceptionField = value;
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
				case ElementPropertyIds.CategoryFilterException:
				// Each exception read is appended rather than replacing the list, so repeated
				// elements all survive, and so do duplicates. A value of the wrong type is
				// appended as null.
				this.CategoryFilterException.Add(value as CT_CategoryFilterException);
				
				break;	
			}
		}					
		
		/// <summary>
		/// Returns a String that represents the current CT_CategoryFilterExceptions object.
		/// </summary>
		/// <returns>A String that represents the current CT_CategoryFilterExceptions object.</returns>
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
