using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
using XL=Infragistics.Documents.Excel;
#pragma warning disable

	internal class CT_OlapSlicerCacheRange { 
	private List<CT_OlapSlicerCacheItem> iField;
	private uint startItemField;
		public CT_OlapSlicerCacheRange()
		{
		}
		

		public List<CT_OlapSlicerCacheItem> I 
		{
			get {return this.iField;}
			set {this.iField = value;}
		}

		public uint StartItem 
		{
			get {return this.startItemField;}
			set {this.startItemField = value;}
		}
		#region Serialization / Deserialization methods
		internal static void Read(XmlPartManagerBase partManager, out uint startItem)

		{
			// A missing startItem attribute leaves 0, which is the same result as startItem="0".
			startItem = 0;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{				
		QualifiedNameInfo attrName = attribute.AttributeName;
				switch(attrName.GetStrictQualifiedName(partManager.DocumentManager))
				{
		case "startItem":
					// Invariant culture keeps parsing independent of the thread's locale, and
					// non-numeric or out-of-range text throws.
					startItem = uint.Parse(attribute.Value, CultureInfo.InvariantCulture);
					break;
				}
			}
		}
		
		internal static void Write(XmlPartManagerBase partManager,  string elementName, uint startItem)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, null);
				string attrStrValue;

			string attrName = null;
			
				{
								// Written with no condition, so 0 appears as startItem="0".
								attrName = "startItem";
					attrStrValue = startItem.ToString(CultureInfo.InvariantCulture);
					partManager.XmlWriteManager.WriteAttribute(attrName, attrStrValue);
				}
		}
	#endregion

	}

#pragma warning restore
}
