using System.Collections.Generic;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>The DrawingML chart namespace as used by the generated chart element writers.</summary>
	internal static class XmlNamespaceDefinitionChart
	{
		/// <summary>The default prefix of chart elements.</summary>
		public const string PREFIX = "c";

		public const string NamespaceTransitional = "http://schemas.openxmlformats.org/drawingml/2006/chart";

		public const string NamespaceStrict = "http://purl.oclc.org/ooxml/drawingml/chart";
	}

	/// <summary>Reads and writes a val attribute of a chart element.</summary>
	internal static class ChartValAttribute
	{
		public static string Read(XmlPartManagerBase partManager)
		{
			foreach (AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				if (attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager) == "val")
					return attrValue.Value;
			}
			return null;
		}

		public static void Write(XmlPartManagerBase partManager, string elementName, string value)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, XmlNamespaceDefinitionChart.PREFIX);
			if (value != null)
				partManager.XmlWriteManager.WriteAttribute("val", value);
		}
	}

	/// <summary>c:lang: the editing language of the chart (such as en-US).</summary>
	internal class CT_TextLanguageID
	{
		public string Val { get; set; }

		internal static void Read(XmlPartManagerBase partManager, out string val)
		{
			val = ChartValAttribute.Read(partManager);
		}

		internal static void Write(XmlPartManagerBase partManager, string elementName, string val)
		{
			ChartValAttribute.Write(partManager, elementName, val ?? string.Empty);
		}

		public override string ToString()
		{
			return this.GetType().Name;
		}
	}

	/// <summary>c:style: the built-in chart style (1-48, default 2).</summary>
	internal class CT_Style
	{
		internal const byte DefaultVal = 2;

		public byte Val { get; set; } = DefaultVal;

		internal static void Read(XmlPartManagerBase partManager, out byte val)
		{
			string text = ChartValAttribute.Read(partManager);
			byte parsed;
			val = text != null && byte.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out parsed) ? parsed : DefaultVal;
		}

		internal static void Write(XmlPartManagerBase partManager, string elementName, byte val)
		{
			ChartValAttribute.Write(partManager, elementName, val.ToString(CultureInfo.InvariantCulture));
		}

		public override string ToString()
		{
			return this.GetType().Name;
		}
	}

	/// <summary>c:pivotSource: the pivot table a pivot chart shows.</summary>
	internal class CT_PivotSource : ISupportSetProperty
	{
		public string Name { get; set; }

		public CT_UnsignedInt FmtId { get; set; }

		public List<CT_Extension> ExtLst { get; set; }

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			if (propId == ElementPropertyIds.PivotSourceName)
				this.Name = value as string;
		}

		public override string ToString()
		{
			return this.GetType().Name;
		}
	}

	/// <summary>c:protection: what is protected on a chart.</summary>
	internal class CT_Protection : ISupportSetProperty
	{
		public CT_Boolean ChartObject { get; set; }

		public CT_Boolean Data { get; set; }

		public CT_Boolean Formatting { get; set; }

		public CT_Boolean Selection { get; set; }

		public CT_Boolean UserInterface { get; set; }

		public void SetProperty(ElementPropertyIds propId, object value) { }

		public override string ToString()
		{
			return this.GetType().Name;
		}
	}

	/// <summary>c:lvl: one level of a multi-level string cache (the string points of the level).</summary>
	internal class CT_Lvl : ISupportSetProperty
	{
		public List<CT_StrVal> Pt { get; set; } = new List<CT_StrVal>();

		public List<CT_Extension> ExtLst { get; set; }

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			if (propId == ElementPropertyIds.Pt)
			{
				if (this.Pt == null)
					this.Pt = new List<CT_StrVal>();

				CT_StrVal pt = value as CT_StrVal;
				if (pt != null)
					this.Pt.Add(pt);
			}
		}

		public override string ToString()
		{
			return this.GetType().Name;
		}
	}

	/// <summary>
	/// c:custSplit: the points of a pie-of-pie / bar-of-pie chart that go to the second plot. The
	/// list exists from the start so that the chart group can share it before the points are read.
	/// </summary>
	internal class CT_CustSplit : ISupportSetProperty
	{
		public List<CT_UnsignedInt> SecondPiePt { get; set; } = new List<CT_UnsignedInt>();

		public void SetProperty(ElementPropertyIds propId, object value) { }

		public override string ToString()
		{
			return this.GetType().Name;
		}
	}
}
