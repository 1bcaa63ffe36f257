/*
 * Holds the tick label position of a chart axis and converts it to and from the val attribute of a
 * chart element. Read returns DefaultVal, nextTo, when val is missing and passes it as the enum
 * parser's fallback; Write emits the enum's attribute string.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	// MEMBER@:CT_TickLblPos_val
	// MEMBER@:CT_TickLblPos_val.description:value expected to be of type ST_TickLblPos of DML::CHART target namespace
	// MEMBER@:CT_TickLblPos_val.CType:ST_TickLblPos

	internal class CT_TickLblPos
	{
		#region Fields

			/// <summary>
			/// Result of Read for a missing val attribute and the fallback handed to the enum
			/// parser.
			/// </summary>
			internal const ST_TickLblPos DefaultVal = ST_TickLblPos.nextTo;
		#endregion //Fields	
	
		#region Properties

			#region Val
				private ST_TickLblPos valField;
		
				/// <summary>
				/// Gets/sets the <see cref="Val"/>
				/// </summary>
				public ST_TickLblPos Val
				{ 
					get { return this.valField;  }
					set { this.valField = value;  }
				}
			#endregion //Val			
    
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
			/// Initializes a new <see cref="CT_TickLblPos"/> instance
			/// </summary>
			public CT_TickLblPos( ) 
			{
			}

		#endregion Constructor

		#region XLSX Serialization

			#region Read method

			/// <summary>
			/// Walks the current element's attributes and keeps the parsed value of the one whose
			/// strict qualified name is "val"; a repeated val overwrites the earlier result.
			/// </summary>
			internal static void Read(XmlPartManagerBase partManager, out ST_TickLblPos val)
			{
				val = DefaultVal;

				System.Collections.IEnumerator enumerator = partManager.XmlReadManager.CurrentElementAttributes.GetEnumerator();
				while (enumerator.MoveNext())
				{
					AttributeValue attribute = (AttributeValue)enumerator.Current;
					QualifiedNameInfo attributeName = attribute.AttributeName;
					string qualifiedName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
					if (qualifiedName == "val")
					{
						// DefaultVal is passed as the fallback for text the enum parser does not
						// accept.
						val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TickLblPos>(attribute.Value, DefaultVal);
					}
				}
            }
			#endregion //Read method

			#region Write method
			internal static void Write(XmlPartManagerBase partManager, string elementName, ST_TickLblPos val)
			{
				// Opens the element under the "c" prefix and writes val as the enum's attribute
				// string; the element is left open afterward.
				partManager.XmlWriteManager.WriteStartElement(elementName, "c");

				string value = null;
				string name = null;
				name = "val";
				value = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_TickLblPos>(val);
				partManager.XmlWriteManager.WriteAttribute(name, value);
            }
			#endregion //Write method

		#endregion //XLSX Serialization	
	}
}
