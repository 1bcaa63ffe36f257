/*
 * Holds the label offset of a chart axis and converts it to and from an unsigned 16-bit val
 * attribute. The static Read and Write helpers act on the part manager's current element, and Read
 * falls back to DefaultVal when the attribute is missing.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System.Globalization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	// MEMBER@:CT_LblOffset_val
	// MEMBER@:CT_LblOffset_val.description:value expected to be of type xsd:unsignedShort
	// MEMBER@:CT_LblOffset_val.CType:ushort

	internal class CT_LblOffset
	{
		#region Fields

			/// <summary>
			/// Returned by Read when the current element has no val attribute.
			/// </summary>
			internal const ushort DefaultVal = 100;
		#endregion //Fields	
	
		#region Properties

			#region Val
				private ushort valField;
		
				/// <summary>
				/// Gets/sets the <see cref="Val"/>
				/// </summary>
				public ushort Val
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
			/// Initializes a new <see cref="CT_LblOffset"/> instance
			/// </summary>
			public CT_LblOffset( ) 
			{
			}

		#endregion Constructor

		#region XLSX Serialization

			#region Read method

			/// <summary>
			/// Walks the current element's attributes and parses the one named val with the
			/// invariant culture; text such as "250" gives 250, while a negative number, a value
			/// above 65535 or non-digit text makes ushort.Parse throw.
			/// </summary>
			internal static void Read(XmlPartManagerBase partManager, out ushort val)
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
						val = ushort.Parse(attribute.Value, CultureInfo.InvariantCulture);
					}
				}
            }
			#endregion //Read method

			#region Write method
			internal static void Write(XmlPartManagerBase partManager, string elementName, ushort val)
			{
				// Writes val in invariant-culture digits under the "c" prefix, so 100 becomes
				// "100"; the element is left open after the attribute.
				partManager.XmlWriteManager.WriteStartElement(elementName, "c");

				string value = null;
				string name = null;
				name = "val";
				value = ((ushort)val).ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(name, value);
            }
			#endregion //Write method

		#endregion //XLSX Serialization	
	}
}
