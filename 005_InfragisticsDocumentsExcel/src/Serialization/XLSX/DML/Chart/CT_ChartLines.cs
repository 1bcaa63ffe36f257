using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	// MEMBER@:CT_ChartLines_spPr
	// MEMBER@:CT_ChartLines_spPr.description:value expected to be of type CT_ShapeProperties_DML from DML namespace
	// MEMBER@:CT_ChartLines_spPr.CType:CT_ShapeProperties_DML
	// MEMBER@:CT_ChartLines_spPr.CNamespace:http://purl.oclc.org/ooxml/drawingml/main

	internal class CT_ChartLines : ISupportSetProperty
	{
		#region Properties

			#region SpPr
				private CT_ShapeProperties_DML spPrField;

				/// <summary>
				/// Gets/sets the <see cref="SpPr"/>
				/// </summary>
				public CT_ShapeProperties_DML SpPr
				{ 
					get { return this.spPrField;  }
					set { this.spPrField = value;  }
				}
			#endregion //SpPr			
    
		#endregion Properties	

		#region System.Object methods

			#region ToString
				/// <summary>
				/// Overridden. Returns the named of the class.
				/// </summary>
				/// <returns>Returns the name of the class.</returns>
				public override string ToString()
				{
					// Prints the type name only, so instances with different shape properties look
					// the same in a debugger.
					Type type = this.GetType();

					if (type == null)
						return base.ToString();

					return type.Name;
				} 
			#endregion //ToString
		#endregion // System.Object methods 	
    
		#region Constructor

			/// <summary>
			/// Initializes a new <see cref="CT_ChartLines"/> instance
			/// </summary>
			public CT_ChartLines( ) 
			{
			}

		#endregion Constructor	

        #region ISupportSetProperty Members

        /// <summary>
        /// Unknown property ids are ignored. A value of any type other than CT_ShapeProperties_DML
        /// becomes null through the as cast and replaces any earlier SpPr.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.SpPr:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    break;

                default:
                    break;
            }
        }

        #endregion
	}
}
