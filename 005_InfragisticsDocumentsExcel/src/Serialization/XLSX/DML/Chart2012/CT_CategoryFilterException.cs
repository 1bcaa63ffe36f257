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
	/// Complex Type for CT_CategoryFilterException
	/// </summary>
	internal class CT_CategoryFilterException : ISupportSetProperty
	{        

		/// <summary>
		/// Every member stays null until its own id is set, so a reader sees null for each element
		/// missing from the file.
		/// </summary>
		private string sqrefField;
		
		private CT_ShapeProperties_DML spPrField;
		
		private CT_UnsignedInt explosionField;
		
		private CT_Boolean invertIfNegativeField;
		
		private CT_Boolean bubble3DField;
		
		private CT_Marker_Chart markerField;
		
		private CT_DLbl dLblField;
		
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
		/// Gets and sets the value for the SpPr property
		/// </summary>
		
		public CT_ShapeProperties_DML SpPr 
		{
			get
			{
                return this.spPrField;
			}
			set
			{
                this.spPrField = value;
			}
		}		
		
		/// <summary>
		/// Gets and sets the value for the Explosion property
		/// </summary>
		
		public CT_UnsignedInt Explosion 
		{
			get
			{
                return this.explosionField;
			}
			set
			{
                this.explosionField = value;
			}
		}		
		
		/// <summary>
		/// Gets and sets the value for the InvertIfNegative property
		/// </summary>
		
		public CT_Boolean InvertIfNegative 
		{
			get
			{
                return this.invertIfNegativeField;
			}
			set
			{
                this.invertIfNegativeField = value;
			}
		}		
		
		/// <summary>
		/// Gets and sets the value for the Bubble3D property
		/// </summary>
		
		public CT_Boolean Bubble3D 
		{
			get
			{
                return this.bubble3DField;
			}
			set
			{
                this.bubble3DField = value;
			}
		}		
		
		/// <summary>
		/// Gets and sets the value for the Marker property
		/// </summary>
		
		public CT_Marker_Chart Marker 
		{
			get
			{
                return this.markerField;
			}
			set
			{
                this.markerField = value;
			}
		}		
		
		/// <summary>
		/// Gets and sets the value for the DLbl property
		/// </summary>
		
		public CT_DLbl DLbl 
		{
			get
			{
                return this.dLblField;
			}
			set
			{
                this.dLblField = value;
			}
		}		

		/// <summary>
		/// Used to set an object on a property defined by the ElementPropertyId enum.
		/// </summary>
		/// <param name = "propId">The id of the property defined by the ElementPropertyId property</param>
		/// <param name = "value">The value to set</param>
		public void SetProperty(ElementPropertyIds propId, Object value)
		{
			// Bubble3D and Sqref use the shared ids, while the other members use ids that begin
			// with CategoryFilterException. A shared id set on this class lands on the matching
			// member.
			switch (propId)
			{
				case ElementPropertyIds.Bubble3D:
				// A value of the wrong type stores null instead of throwing.
				this.Bubble3D = value as CT_Boolean;
				
				break;
				case ElementPropertyIds.CategoryFilterExceptionDLbl:
				this.DLbl = value as CT_DLbl;
				
				break;
				case ElementPropertyIds.CategoryFilterExceptionExplosion:
				this.Explosion = value as CT_UnsignedInt;
				
				break;
				case ElementPropertyIds.CategoryFilterExceptionInvertIfNegative:
				this.InvertIfNegative = value as CT_Boolean;
				
				break;
				case ElementPropertyIds.CategoryFilterExceptionMarker:
				this.Marker = value as CT_Marker_Chart;
				
				break;
				case ElementPropertyIds.CategoryFilterExceptionShapeProperties:
				this.SpPr = value as CT_ShapeProperties_DML;
				
				break;
				case ElementPropertyIds.Sqref:
				// A value that is not a string clears Sqref to null.
				this.Sqref = value as string;
				
				break;	
			}
		}					
		
		/// <summary>
		/// Returns a String that represents the current CT_CategoryFilterException object.
		/// </summary>
		/// <returns>A String that represents the current CT_CategoryFilterException object.</returns>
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
