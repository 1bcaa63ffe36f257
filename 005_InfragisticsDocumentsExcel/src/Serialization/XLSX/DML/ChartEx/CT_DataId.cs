/*
 * Reads and writes a cx element that carries a single unsigned val attribute, parsed and formatted
 * with the invariant culture.
 */
using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	internal class CT_DataId
	{
		private uint valField;
		public uint Val
		{
			get { return this.valField; }
			set { this.valField = value; }
		}

		internal static void Read(XmlPartManagerBase partManager, out uint val)
		{
			// If val is missing, the result is 0, which cannot be told apart from an explicit val
			// of "0".
			val = 0u;

			foreach (AttributeValue a in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string name;
				QualifiedNameInfo att = a.AttributeName;
				name = att.GetStrictQualifiedName(partManager.DocumentManager);
				if ("val" == name)
				{
					// A repeated val keeps the last one, and text that is not a valid uint, such
					// as "-1", throws.
					val = uint.Parse(a.Value, System.Globalization.CultureInfo.InvariantCulture);
				}
			}
		}
		internal static void Write(XmlPartManagerBase partManager, 
			string elementName,
			uint val)
		{
			// val is always written, unlike optional attributes, because a uint has no absent
			// state.
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

			{
				string elementText = null;
				string name = null;
				name = "val";
				elementText = val.ToString(System.Globalization.CultureInfo.InvariantCulture);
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
