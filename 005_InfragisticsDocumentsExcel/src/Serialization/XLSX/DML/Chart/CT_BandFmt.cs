/*
 * Holds the two children of a chart band-format element, an index and shape properties, as plain
 * nullable references. A reader fills them by calling SetProperty once for each parsed child,
 * keyed by an ElementPropertyIds value.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	// CT_BandFmt
	internal class CT_BandFmt : ISupportSetProperty
	{
		#region Member Variables
		
		private CT_UnsignedInt				idxField;
		private CT_ShapeProperties_DML		spPrField;

		#endregion Member Variables

		#region Constructor
		public CT_BandFmt()
		{
		}
		#endregion Constructor

		#region Public Properties

		#region Idx

		public CT_UnsignedInt Idx
		{
			get { return this.idxField; }
			set { this.idxField = value; }
		}

		#endregion //Idx	
    
		#region SpPr

		public CT_ShapeProperties_DML SpPr
		{
			get { return this.spPrField; }
			set { this.spPrField = value; }
		}

		#endregion //SpPr	
    
		#endregion //Public Properties			
    
		#region ISupportSetProperty Members

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// Each recognized id replaces the stored value, so a repeated child keeps only the
			// last one. The "as" cast turns a value of the wrong type into null instead of
			// throwing, and unknown ids are ignored without error.
			switch ( propId )
			{
				case ElementPropertyIds.Idx:
					this.Idx = value as CT_UnsignedInt;
					break;
				
				case ElementPropertyIds.ShapeProperties:
					this.SpPr = value as CT_ShapeProperties_DML;
					break;
				
				default:
					break;
			}
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Returns the name of the type
		/// </summary>
		/// <returns>A string representation of the type's name.</returns>
		public override string ToString()
		{
			Type type = this.GetType();
			if ( null != type )
				return type.Name;
			else
				return base.ToString();
		}
		#endregion //Overrides
	}
}
