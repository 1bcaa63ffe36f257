/*
 * Holds a chart number format as a format code string plus a flag for whether the format is linked
 * to the source data, and maps both to the attributes of a chart element. Read walks the current
 * element's attributes and returns both values through out parameters, and Write opens the element
 * and emits them again. An instance only carries the values; the static helpers do the parsing and
 * writing.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	// MEMBER@:CT_NumFmt_Chart_formatCode
	// MEMBER@:CT_NumFmt_Chart_formatCode.description:value expected to be of type ST_XStringElement of DML::CHART target namespace
	// MEMBER@:CT_NumFmt_Chart_formatCode.CType:string
	// MEMBER@:CT_NumFmt_Chart_sourceLinked
	// MEMBER@:CT_NumFmt_Chart_sourceLinked.description:value expected to be of type xsd:boolean
	// MEMBER@:CT_NumFmt_Chart_sourceLinked.CType:bool

	internal class CT_NumFmt_Chart
	{
		#region Properties

			#region FormatCode
				/// <summary>
				/// Null means no format code; Write then omits the formatCode attribute.
				/// </summary>
				private string formatCodeField;

				/// <summary>
				/// Gets/sets the <see cref="FormatCode"/>
				/// </summary>
				public string FormatCode
				{ 
					get { return this.formatCodeField;  }
					set { this.formatCodeField = value;  }
				}
			#endregion //FormatCode			

			#region SourceLinked
				private bool sourceLinkedField;
		
				/// <summary>
				/// Gets/sets the <see cref="SourceLinked"/>
				/// </summary>
				public bool SourceLinked
				{ 
					get { return this.sourceLinkedField;  }
					set { this.sourceLinkedField = value;  }
				}
			#endregion //SourceLinked			
    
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
			/// Initializes a new <see cref="CT_NumFmt_Chart"/> instance
			/// </summary>
			public CT_NumFmt_Chart( ) 
			{
			}

		#endregion Constructor

        #region CT_NumFmt_Chart Members

        /// <summary>
        /// Starts from null and false so a missing attribute leaves those values; when an attribute
        /// repeats, the last occurrence wins.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out string formatCode, out bool sourceLinked)
        {
            formatCode = null;
            sourceLinked = false; 

				System.Collections.IEnumerator enumerator = partManager.XmlReadManager.CurrentElementAttributes.GetEnumerator();
				while (enumerator.MoveNext())
				{
                    AttributeValue attribute = (AttributeValue)enumerator.Current;
                    QualifiedNameInfo attributeName = attribute.AttributeName;
                    // Each attribute's strict qualified name selects the branch; names other than
                    // formatCode and sourceLinked fall to default and are ignored.
                    switch (attributeName.GetStrictQualifiedName(partManager.DocumentManager))
                    {
                        case "formatCode":
                            {
                                // The format code is kept as the raw attribute text, without any
                                // parsing.
                                formatCode = attribute.Value;
                            }
                            break;

                        case "sourceLinked":
                            {
                                // The on/off text is converted to a bool by ST_OnOff.ParseBool.
                                sourceLinked = ST_OnOff.ParseBool(attribute.Value);
                            }
                            break;

                        default:
							// don't know what that was
                            break;
                    }
                }
            }

        internal static void Write(XmlPartManagerBase partManager, string elementName, string formatCode, bool sourceLinked)
        {
            // Opens the element under the "c" prefix; the attributes below go on it and the
            // element is left open afterward.
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");

            string value = null;
            string name = null;


                // formatCode is optional: a null code writes no attribute, while an empty string
                // still writes formatCode="".
                if (formatCode != null)
                {
                    name = "formatCode";
                    value = formatCode;
                    partManager.XmlWriteManager.WriteAttribute(name, value);
                }
                // sourceLinked is always written, so a false flag still appears as an attribute,
                // formatted by ST_OnOff.ToString.
                name = "sourceLinked";
                value = ST_OnOff.ToString(sourceLinked);
                partManager.XmlWriteManager.WriteAttribute(name, value);
        }

        #endregion CT_NumFmt_Chart Members
    }
}
