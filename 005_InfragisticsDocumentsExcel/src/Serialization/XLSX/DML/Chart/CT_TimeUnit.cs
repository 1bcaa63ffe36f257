/*
 * Holds a time unit for a chart date axis and converts it to and from the val attribute of a chart
 * element. Read returns days when val is missing and passes days as the enum parser's fallback;
 * Write emits the enum's attribute string. CT_DateAx keeps instances of this class for its base,
 * major and minor time units.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	// MEMBER@:CT_TimeUnit_val
	// MEMBER@:CT_TimeUnit_val.description:value expected to be of type ST_TimeUnit of DML::CHART target namespace
	// MEMBER@:CT_TimeUnit_val.CType:ST_TimeUnit

	internal class CT_TimeUnit
	{
		#region Fields

			/// <summary>
			/// The same value that Read uses for a missing attribute and as the parse fallback.
			/// </summary>
			internal const ST_TimeUnit DefaultVal = ST_TimeUnit.days;
		#endregion //Fields	
	
		#region Properties

			#region Val
				private ST_TimeUnit valField;
		
				/// <summary>
				/// Gets/sets the <see cref="Val"/>
				/// </summary>
				public ST_TimeUnit Val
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
			/// Initializes a new <see cref="CT_TimeUnit"/> instance
			/// </summary>
			public CT_TimeUnit( ) 
			{
			}

		#endregion Constructor

		#region XLSX Serialization

			#region Read method

			/// <summary>
			/// Walks the current element's attributes and keeps the parsed value of the one whose
			/// strict qualified name is "val"; a repeated val overwrites the earlier result.
			/// </summary>
			internal static void Read(XmlPartManagerBase partManager, out ST_TimeUnit val)
			{
				val = ST_TimeUnit.days;

				System.Collections.IEnumerator enumerator = partManager.XmlReadManager.CurrentElementAttributes.GetEnumerator();
				while (enumerator.MoveNext())
				{
					AttributeValue attribute = (AttributeValue)enumerator.Current;
					QualifiedNameInfo attributeName = attribute.AttributeName;
					string qualifiedName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
					if (qualifiedName == "val")
					{
						// days is passed as the fallback for text the enum parser does not accept,
						// matching DefaultVal.
						val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TimeUnit>(attribute.Value, ST_TimeUnit.days);
					}
				}
            }
			#endregion //Read method

			#region Write method
			internal static void Write(XmlPartManagerBase partManager, string elementName, ST_TimeUnit val)
			{
				// Opens the element under the "c" prefix and writes val as the enum's attribute
				// string; the element is left open afterward.
				partManager.XmlWriteManager.WriteStartElement(elementName, "c");

				string value = null;
				string name = null;
				name = "val";
				value = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_TimeUnit>(val);
				partManager.XmlWriteManager.WriteAttribute(name, value);
            }
			#endregion //Write method

		#endregion //XLSX Serialization	
	}
}
