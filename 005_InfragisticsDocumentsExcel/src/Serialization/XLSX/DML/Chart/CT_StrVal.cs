/*
 * Represents one string point of chart data: its text V and its index idx. Read and Write handle
 * only the idx attribute of the point element, while the text reaches the object through
 * SetProperty when the value child is parsed. CT_StrData uses the index to place the text in its
 * dense value array.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System.Globalization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	// MEMBER@:CT_StrVal_v
	// MEMBER@:CT_StrVal_v.description:value expected to be of type ST_XStringElement of DML::CHART target namespace
	// MEMBER@:CT_StrVal_v.CType:string
	// MEMBER@:CT_StrVal_idx
	// MEMBER@:CT_StrVal_idx.description:unsigned integer with a min of 0 and a max number of characters of 10
	// MEMBER@:CT_StrVal_idx.CType:uint

	internal class CT_StrVal : ISupportSetProperty
	{
		#region Properties

			#region V
				private string vField;

				/// <summary>
				/// Gets/sets the <see cref="V"/>
				/// </summary>
				public string V
				{ 
					get { return this.vField;  }
					set { this.vField = value;  }
				}
			#endregion //V			

			#region Idx
				/// <summary>
				/// Zero-based position of the point; two points sharing an index make the value
				/// packing in CT_StrData throw.
				/// </summary>
				private uint idxField;

				/// <summary>
				/// Gets/sets the <see cref="Idx"/>
				/// </summary>
				public uint Idx
				{ 
					get { return this.idxField;  }
					set { this.idxField = value;  }
				}
			#endregion //Idx			
    
		#endregion Properties	

        #region CT_StrVal Members
        /// <summary>
        /// Starts at 0, so a point without an idx attribute is placed at index 0.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out uint idx)
        {
            idx = 0;
            System.Collections.IEnumerator enumerator = partManager.XmlReadManager.CurrentElementAttributes.GetEnumerator();
            while (enumerator.MoveNext())
            {
                AttributeValue attribute = (AttributeValue)enumerator.Current;
                QualifiedNameInfo attributeName = attribute.AttributeName;
                string qualifiedName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                if (qualifiedName == "idx")
                {
                    // Invariant-culture parse: "7" gives 7, while a negative number, a value above
                    // 4294967295 or non-digit text makes uint.Parse throw.
                    idx = uint.Parse(attribute.Value, CultureInfo.InvariantCulture);
                }
            }
        }

        internal static void Write(XmlPartManagerBase partManager, string elementName, uint idx)
        {
            // Writes idx under the "c" prefix, so 7 becomes "7", and leaves the element open after
            // the attribute.
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");
            string value = null;
            string name = null;
            name = "idx";
            value = ((uint)idx).ToString(CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(name, value);
        }

        #endregion CT_StrVal Members

        #region ISupportSetProperty Members

        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                // Only the V id is handled; the value is stored with an as-cast, so a non-string
                // becomes null, and every other id is ignored.
                case ElementPropertyIds.V:
                    {
                        this.V = value as string;
                    }
                    break;


                default:
                    break;
            }
        }

        #endregion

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
			/// Initializes a new <see cref="CT_StrVal"/> instance
			/// </summary>
			public CT_StrVal( ) 
			{
			}

		#endregion Constructor
    }
}
