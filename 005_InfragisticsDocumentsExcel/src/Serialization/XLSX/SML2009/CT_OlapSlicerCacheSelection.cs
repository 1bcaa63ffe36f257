/*
 * Models one OLAP slicer cache selection, made of a string n plus a list of parent entries in P.
 * Read returns n from the current element's attributes, or null when the attribute is missing.
 * Write starts the named element and adds n only when it is non-null. Neither method reads or
 * writes P.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using System.Xml.Schema;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
using XL=Infragistics.Documents.Excel;
#pragma warning disable

	internal class CT_OlapSlicerCacheSelection { 
	private List<CT_OlapSlicerCacheItemParent> pField;
	private string nField;
		public CT_OlapSlicerCacheSelection()
		{
		}
		

		public List<CT_OlapSlicerCacheItemParent> P 
		{
			get {return this.pField;}
			set {this.pField = value;}
		}

		public string N 
		{
			get {return this.nField;}
			set {this.nField = value;}
		}
		#region Serialization / Deserialization methods
		internal static void Read(XmlPartManagerBase partManager, out string n)

		{
			// Attributes other than n are ignored, and if the attribute list held n twice, the
			// later value would win.
			n = null;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{				
		QualifiedNameInfo attrName = attribute.AttributeName;
				switch(attrName.GetStrictQualifiedName(partManager.DocumentManager))
				{
		case "n":
					n = attribute.Value;
					break;
				}
			}
		}
		
		internal static void Write(XmlPartManagerBase partManager,  string elementName, string n)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, null);
				string attrStrValue;

			string attrName = null;
			
				// With n null, the element is written with no attributes.
				if (n != null)
				{
								attrName = "n";
					attrStrValue = n;
					partManager.XmlWriteManager.WriteAttribute(attrName, attrStrValue);
				}
		}
	#endregion

	}

#pragma warning restore
}
