/*
 * Reads and writes a cx element identified by a single unsigned idx attribute, with Idx holding
 * the same value for callers that keep an instance.
 */
using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	internal class CT_DataLabelHidden
	{
		private uint idxField;
		public uint Idx
		{
			get { return this.idxField; }
			set { this.idxField = value; }
		}

		internal static void Read(XmlPartManagerBase partManager, out uint idx)
		{
			// A missing idx yields 0, the same result as idx="0".
			idx = 0u;

			foreach (AttributeValue a in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string name;
				QualifiedNameInfo att = a.AttributeName;
				name = att.GetStrictQualifiedName(partManager.DocumentManager);
				if ("idx" == name)
				{
					// uint.Parse with the invariant culture throws on text such as "-1" or "abc";
					// a later duplicate idx overrides an earlier one.
					idx = uint.Parse(a.Value, System.Globalization.CultureInfo.InvariantCulture);
				}
			}
		}
		internal static void Write(XmlPartManagerBase partManager, 
			string elementName,
			uint idx)
		{
			// idx is emitted unconditionally, since a uint always has a value and there is nothing
			// to skip.
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

			{
				string elementText = null;
				string name = null;
				name = "idx";
				elementText = idx.ToString(System.Globalization.CultureInfo.InvariantCulture);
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
