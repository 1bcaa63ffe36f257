using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	// MEMBER@:CT_Title_tx
	// MEMBER@:CT_Title_tx.minOccurs:0
	// MEMBER@:CT_Title_tx.description:value expected to be of type CT_Tx of DML::CHART target namespace
	// MEMBER@:CT_Title_tx.CType:CT_Tx
	// MEMBER@:CT_Title_tx.CNamespace:http://purl.oclc.org/ooxml/drawingml/chart
	// MEMBER@:CT_Title_layout
	// MEMBER@:CT_Title_layout.minOccurs:0
	// MEMBER@:CT_Title_layout.description:value expected to be of type CT_Layout from DML::CHART namespace
	// MEMBER@:CT_Title_layout.CType:CT_Layout
	// MEMBER@:CT_Title_layout.CNamespace:http://purl.oclc.org/ooxml/drawingml/chart
	// MEMBER@:CT_Title_overlay
	// MEMBER@:CT_Title_overlay.minOccurs:0
	// MEMBER@:CT_Title_overlay.description:value expected to be of type CT_Boolean from DML::CHART namespace
	// MEMBER@:CT_Title_overlay.CType:CT_Boolean
	// MEMBER@:CT_Title_overlay.CNamespace:http://purl.oclc.org/ooxml/drawingml/chart
	// MEMBER@:CT_Title_spPr
	// MEMBER@:CT_Title_spPr.minOccurs:0
	// MEMBER@:CT_Title_spPr.description:value expected to be of type CT_ShapeProperties_DML from DML namespace
	// MEMBER@:CT_Title_spPr.CType:CT_ShapeProperties_DML
	// MEMBER@:CT_Title_spPr.CNamespace:http://purl.oclc.org/ooxml/drawingml/main
	// MEMBER@:CT_Title_txPr
	// MEMBER@:CT_Title_txPr.minOccurs:0
	// MEMBER@:CT_Title_txPr.description:value expected to be of type CT_TextBody_DML from DML namespace
	// MEMBER@:CT_Title_txPr.CType:CT_TextBody_DML
	// MEMBER@:CT_Title_txPr.CNamespace:http://purl.oclc.org/ooxml/drawingml/main
	// MEMBER@:CT_Title_extLst
	// MEMBER@:CT_Title_extLst.minOccurs:0
	// MEMBER@:CT_Title_extLst.description:value expected to be of type CT_ExtensionList of DML::CHART namespace
	// MEMBER@:CT_Title_extLst.CType:CT_ExtensionList
	// MEMBER@:CT_Title_extLst.CNamespace:http://purl.oclc.org/ooxml/drawingml/chart

	internal class CT_Title : ISupportSetProperty
	{
		#region Properties

			#region Tx
				/// <summary>
				/// Every member is optional. A null member means the matching child element was
				/// absent, so a title read without a tx child keeps Tx null and code that reads the
				/// text must check for that.
				/// </summary>
				private CT_Tx txField;

				/// <summary>
				/// Gets/sets the <see cref="Tx"/>
				/// </summary>
				public CT_Tx Tx
				{ 
					get { return this.txField;  }
					set { this.txField = value;  }
				}
			#endregion //Tx			

			#region Layout
				private CT_Layout layoutField;

				/// <summary>
				/// Gets/sets the <see cref="Layout"/>
				/// </summary>
				public CT_Layout Layout
				{ 
					get { return this.layoutField;  }
					set { this.layoutField = value;  }
				}
			#endregion //Layout			

			#region Overlay
				private CT_Boolean overlayField;

				/// <summary>
				/// Gets/sets the <see cref="Overlay"/>
				/// </summary>
				public CT_Boolean Overlay
				{ 
					get { return this.overlayField;  }
					set { this.overlayField = value;  }
				}
			#endregion //Overlay			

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

			#region TxPr
				private CT_TextBody_DML txPrField;

				/// <summary>
				/// Gets/sets the <see cref="TxPr"/>
				/// </summary>
				public CT_TextBody_DML TxPr
				{ 
					get { return this.txPrField;  }
					set { this.txPrField = value;  }
				}
			#endregion //TxPr			

			#region ExtLst
				private List<CT_Extension> extLstField;

				/// <summary>
				/// Gets/sets the <see cref="ExtLst"/>
				/// </summary>
				public List<CT_Extension> ExtLst
				{ 
					get { return this.extLstField;  }
					set { this.extLstField = value;  }
				}
			#endregion //ExtLst			
    
		#endregion Properties	

		#region System.Object methods

			#region ToString
				/// <summary>
				/// Overridden. Returns the named of the class.
				/// </summary>
				/// <returns>Returns the name of the class.</returns>
				public override string ToString()
				{
					Type type = this.GetType();

					if (type == null)
						return base.ToString();

					return type.Name;
				} 
			#endregion //ToString
		#endregion // System.Object methods 	
    
		#region Constructor

			/// <summary>
			/// Initializes a new <see cref="CT_Title"/> instance
			/// </summary>
			public CT_Title( ) 
			{
			}

		#endregion Constructor	

        #region ISupportSetProperty Members

        /// <summary>
        /// Fills the member named by propId. Because of the as casts, a value of the wrong type
        /// arrives as null and overwrites whatever was set before. Ids outside these six are
        /// ignored.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Tx:
                    this.Tx = value as CT_Tx;
                    break;

                case ElementPropertyIds.Layout:
                    this.Layout = value as CT_Layout;
                    break;

                case ElementPropertyIds.Overlay:
                    this.Overlay = value as CT_Boolean;
                    break;

                case ElementPropertyIds.SpPr:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    break;

                case ElementPropertyIds.TxPr:
                    this.TxPr = value as CT_TextBody_DML;
                    break;

                // CT_ExtensionList is stored in a List<CT_Extension> property, so it must derive
                // from or convert to that list type.
                case ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_ExtensionList;
                    break;

                default:
                    break;
            }
        }

        #endregion
	}
}
