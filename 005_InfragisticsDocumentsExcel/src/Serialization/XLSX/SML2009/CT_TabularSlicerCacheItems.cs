using System;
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

	internal class CT_TabularSlicerCacheItems { 
	private List<CT_TabularSlicerCacheItem> iField;
	private System.Nullable<uint> countField;
		public CT_TabularSlicerCacheItems()
		{
		}
		

		public List<CT_TabularSlicerCacheItem> I 
		{
			get {return this.iField;}
			set {this.iField = value;}
		}

		public System.Nullable<uint> Count 
		{
			get {return this.countField;}
			set {this.countField=value;}
		}
		#region Serialization / Deserialization methods
		internal static void Read(XmlPartManagerBase partManager, out System.Nullable<uint> count)

		{
			// Null marks an absent count, and the switch ignores any attribute other than count.
			count = null;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{				
		QualifiedNameInfo attrName = attribute.AttributeName;
				switch(attrName.GetStrictQualifiedName(partManager.DocumentManager))
				{
		case "count":
					// Non-numeric text or a value outside 0 to 4294967295 throws.
					count = uint.Parse(attribute.Value, CultureInfo.InvariantCulture);
					break;
				}
			}
		}
		
		internal static void Write(XmlPartManagerBase partManager,  string elementName, System.Nullable<uint> count = default)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, null);
				string attrStrValue;

			string attrName = null;
			
				if (count != null)
				{
								attrName = "count";
					// Example: count 3 writes count="3", and a null count skips this block
					// entirely.
					attrStrValue = count.Value.ToString(CultureInfo.InvariantCulture);
					partManager.XmlWriteManager.WriteAttribute(attrName, attrStrValue);
				}
		}
	#endregion

	}

#pragma warning restore
}
