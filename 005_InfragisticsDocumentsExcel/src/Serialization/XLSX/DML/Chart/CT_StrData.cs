/*
 * Holds a cached list of string points for chart data: a declared point count, the points
 * themselves with their indexes, and extensions. While loading, SetProperty receives child
 * elements and appends each point to Pt. GetValues then turns the sparse point list into a dense
 * array sized by the point count, placing each string at its index and leaving null where no point
 * exists. GetValuesHelper is static and gets the index and value of each item from the
 * IProvideXValuesData implementation passed to it.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System.Collections;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	// MEMBER@:CT_StrData_ptCount
	// MEMBER@:CT_StrData_ptCount.minOccurs:0
	// MEMBER@:CT_StrData_ptCount.description:value expected to be of type CT_UnsignedInt of DML::CHART target namespace
	// MEMBER@:CT_StrData_ptCount.CType:CT_UnsignedInt
	// MEMBER@:CT_StrData_ptCount.CNamespace:http://purl.oclc.org/ooxml/drawingml/chart
	// MEMBER@:CT_StrData_pt
	// MEMBER@:CT_StrData_pt.minOccurs:0
	// MEMBER@:CT_StrData_pt.maxOccurs:unbounded
	// MEMBER@:CT_StrData_pt.description:value expected to be of type CT_StrVal from DML::CHART namespace
	// MEMBER@:CT_StrData_pt.CType:CT_StrVal
	// MEMBER@:CT_StrData_pt.CNamespace:http://purl.oclc.org/ooxml/drawingml/chart
	// MEMBER@:CT_StrData_extLst
	// MEMBER@:CT_StrData_extLst.minOccurs:0
	// MEMBER@:CT_StrData_extLst.description:value expected to be of type CT_ExtensionList of DML::CHART namespace
	// MEMBER@:CT_StrData_extLst.CType:CT_ExtensionList
	// MEMBER@:CT_StrData_extLst.CNamespace:http://purl.oclc.org/ooxml/drawingml/chart

	internal class CT_StrData : ISupportSetProperty, IProvideXValuesData
	{
		#region Properties

			#region PtCount
				/// <summary>
				/// Declared number of points; it, not the length of Pt, sets the size of the array
				/// GetValues returns.
				/// </summary>
				private CT_UnsignedInt ptCountField;

				/// <summary>
				/// Gets/sets the <see cref="PtCount"/>
				/// </summary>
				public CT_UnsignedInt PtCount
				{ 
					get { return this.ptCountField;  }
					set { this.ptCountField = value;  }
				}
			#endregion //PtCount			

			#region Pt
				/// <summary>
				/// Points may be sparse and in any order; each carries its own index.
				/// </summary>
				private List<CT_StrVal> ptField;

				/// <summary>
				/// Gets/sets the <see cref="Pt"/>
				/// </summary>
				public List<CT_StrVal> Pt
				{ 
					get { return this.ptField;  }
					set { this.ptField = value;  }
				}
			#endregion //Pt			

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
			/// Initializes a new <see cref="CT_StrData"/> instance
			/// </summary>
			public CT_StrData( ) 
			{
			}

		#endregion Constructor

        #region ISupportSetProperty Members

        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Pt:
                    // Each pt element is appended in document order; Pt must already hold a list
                    // when the first point arrives.
                    this.Pt.Add(value as CT_StrVal);
                    break;

                case ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_ExtensionList;
                    break;

                case ElementPropertyIds.PtCount:
                    this.PtCount = value as CT_UnsignedInt;
                    break;

                default:
                    break;
            }
        }

        #endregion

        #region IProvideXValues Members

        /// <summary>
        /// Builds the dense array; a null or zero count gives an empty array without reading ptList
        /// at all.
        /// </summary>
        internal static object[] GetValuesHelper(IProvideXValuesData impl, CT_UnsignedInt ptCount, IList ptList)
        {
            int count = (ptCount != null) ? ((int)ptCount.Val) : 0;
            if (count == 0)
            {
                return new object[0];
            }
            Dictionary<int, object> valuesByIndex = new Dictionary<int, object>();
            // Maps each point's index to its value; two points with the same index make
            // Dictionary.Add throw ArgumentException.
            foreach (object item in ptList)
            {
                int index;
                object value;
                impl.GetIndexAndValue(item, out index, out value);
                valuesByIndex.Add(index, value);
            }
            // Example: count 3 with points at indexes 0 and 2 yields [v0, null, v2]; a point whose
            // index is 3 or higher is never copied.
            object[] values = new object[count];
            for (int i = 0; i < count; i++)
            {
                object value;
                if (valuesByIndex.TryGetValue(i, out value))
                {
                    values[i] = value;
                }
                else
                {
                    values[i] = null;
                }
            }
            return values;
        }

        /// <summary>
        /// Casts the item to CT_StrVal and converts its unsigned idx to int; the value is the
        /// point's text V.
        /// </summary>
        void IProvideXValuesData.GetIndexAndValue(object item, out int index, out object value)
        {
            Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_StrVal val = item as Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_StrVal;
            index = (int)val.Idx;
            value = val.V;
        }

        object[] IProvideXValuesData.GetValues()
        {
            // Passes the fields themselves, so the result reflects the points stored at the time
            // of the call.
            return GetValuesHelper(this, ptCountField, ptField);
        }

        #endregion
    }
}
