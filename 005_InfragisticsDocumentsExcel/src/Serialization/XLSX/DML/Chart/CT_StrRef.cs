using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	// MEMBER@:CT_StrRef_f
	// MEMBER@:CT_StrRef_f.description:value expected to be of type ST_Formula of DML::CHART target namespace
	// MEMBER@:CT_StrRef_f.CType:string
	// MEMBER@:CT_StrRef_strCache
	// MEMBER@:CT_StrRef_strCache.minOccurs:0
	// MEMBER@:CT_StrRef_strCache.description:value expected to be of type CT_StrData of DML::CHART namespace
	// MEMBER@:CT_StrRef_strCache.CType:CT_StrData
	// MEMBER@:CT_StrRef_strCache.CNamespace:http://purl.oclc.org/ooxml/drawingml/chart
	// MEMBER@:CT_StrRef_extLst
	// MEMBER@:CT_StrRef_extLst.minOccurs:0
	// MEMBER@:CT_StrRef_extLst.description:value expected to be of type CT_ExtensionList of DML::CHART namespace
	// MEMBER@:CT_StrRef_extLst.CType:CT_ExtensionList
	// MEMBER@:CT_StrRef_extLst.CNamespace:http://purl.oclc.org/ooxml/drawingml/chart

	internal class CT_StrRef : ISupportSetProperty
	{
		#region Properties

			#region F
				/// <summary>
				/// F holds the formula text that references the source cells. StrCache holds the
				/// string values cached for that formula.
				/// </summary>
				private string fField;

				/// <summary>
				/// Gets/sets the <see cref="F"/>
				/// </summary>
				public string F
				{ 
					get { return this.fField;  }
					set { this.fField = value;  }
				}
			#endregion //F			

			#region StrCache
				private CT_StrData strCacheField;

				/// <summary>
				/// Gets/sets the <see cref="StrCache"/>
				/// </summary>
				public CT_StrData StrCache
				{ 
					get { return this.strCacheField;  }
					set { this.strCacheField = value;  }
				}
			#endregion //StrCache			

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
			/// Initializes a new <see cref="CT_StrRef"/> instance
			/// </summary>
			public CT_StrRef( ) 
			{
			}

		#endregion Constructor	

        #region ISupportSetProperty Members

        /// <summary>
        /// Dispatches child values by property id. Each as cast yields null for a value of the
        /// wrong type, and that null replaces any earlier value. ExtLst receives a
        /// CT_ExtensionList, which must therefore be usable as a List&lt;CT_Extension&gt;. Ids
        /// other than F, StrCache and ExtLst are ignored.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.F:
                    this.F = value as string;
                    break;

                case ElementPropertyIds.StrCache:
                    this.StrCache = value as CT_StrData;
                    break;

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
