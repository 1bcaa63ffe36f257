/*
 * Models a parent entry used by OLAP slicer cache items and selections, and it carries only the
 * string n. Read returns n from the current element's attributes, or null when it is missing.
 * Write starts the named element and adds n only when it is non-null, so a null n gives a bare
 * element.
 */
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

	internal class CT_OlapSlicerCacheItemParent { 
	private string nField;
		
		#region Serialization / Deserialization methods
		/// <summary>
		/// Static and field-free: the result comes back through the out parameter, and the N
		/// property is not set here.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out string n)

		{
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
			
				if (n != null)
				{
								attrName = "n";
					attrStrValue = n;
					partManager.XmlWriteManager.WriteAttribute(attrName, attrStrValue);
				}
		}

		public string N 
		{
			get {return this.nField;}
			set {this.nField = value;}
		}
	#endregion

		public CT_OlapSlicerCacheItemParent()
		{
		}
	}

#pragma warning restore
}
