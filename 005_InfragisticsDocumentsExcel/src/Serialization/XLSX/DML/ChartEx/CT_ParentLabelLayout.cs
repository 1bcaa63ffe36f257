/*
 * Reads and writes a cx element whose single val attribute holds an ST_ParentLabelLayout value,
 * with none used when val is absent on read.
 */
using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	internal class CT_ParentLabelLayout
	{
		private ST_ParentLabelLayout valField;
		public ST_ParentLabelLayout Val
		{
			get { return this.valField; }
			set { this.valField = value; }
		}

		internal static void Read(XmlPartManagerBase partManager, out ST_ParentLabelLayout val)
		{
			// Starting at none means a missing val reads the same as an explicit none. Because
			// Write always emits val, an element read without val is written back with one.
			val = ST_ParentLabelLayout.none;

			foreach (AttributeValue a in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string name;
				QualifiedNameInfo att = a.AttributeName;
				name = att.GetStrictQualifiedName(partManager.DocumentManager);
				if ("val" == name)
				{
					// A later duplicate val overrides an earlier one.
					val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ParentLabelLayout>(a.Value, ST_ParentLabelLayout.none);
				}
			}
		}
		internal static void Write(XmlPartManagerBase partManager, 
			string elementName,
			ST_ParentLabelLayout val)
		{
			// val is written unconditionally because the enum field has no null state to signal
			// absence.
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

			{
				string elementText = null;
				string name = null;
				name = "val";
				elementText = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ParentLabelLayout>(val);
				partManager.XmlWriteManager.WriteAttribute(name, elementText);

			}

		}
		public override string ToString()
		{
			Type type = this.GetType();        
			return type != null ? type.Name : base.ToString();
		}
	}
}
