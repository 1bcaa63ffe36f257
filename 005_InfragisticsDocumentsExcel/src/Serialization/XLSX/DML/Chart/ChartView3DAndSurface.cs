/*
 * Holds the chart element and its 3-D view, wall, floor and pivot format children, plus readers
 * and writers for the single val attribute of the small view elements. Loaders pass each parsed
 * child to SetProperty with an ElementPropertyIds value. Each class keeps only the ids its switch
 * lists and ignores the rest. A value of the wrong type becomes null through the as cast. Every
 * val reader goes through View3DValueHelper.ReadVal and parses the text with the invariant
 * culture, using its DefaultVal when the attribute is absent; every writer starts a c element and
 * writes val, leaving the element open for the caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	#region CT_Chart

	/// <summary>The c:chart element: title, 3-D view, walls, plot area, legend and display options.</summary>
	internal class CT_Chart : ISupportSetProperty
	{
		public CT_Title Title { get; set; }

		public CT_Boolean AutoTitleDeleted { get; set; }

		public List<CT_PivotFmt> PivotFmts { get; set; }

		public CT_View3D View3D { get; set; }

		public CT_Surface Floor { get; set; }

		public CT_Surface SideWall { get; set; }

		public CT_Surface BackWall { get; set; }

		public CT_PlotArea PlotArea { get; set; }

		public CT_Legend Legend { get; set; }

		public CT_Boolean PlotVisOnly { get; set; }

		public CT_DispBlanksAs DispBlanksAs { get; set; }

		public CT_Boolean ShowDLblsOverMax { get; set; }

		public List<CT_Extension> ExtLst { get; set; }

		/// <summary>
		/// Only the Title id is handled here; every other id is ignored, so the remaining
		/// properties are never set through this method.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.Title:
					this.Title = value as CT_Title;
					break;
			}
		}

		public override string ToString()
		{
			return this.GetType().Name;
		}
	}

	#endregion CT_Chart

	#region CT_View3D

	/// <summary>The c:view3D element: rotation, height and depth percentages, right-angle axes and perspective.</summary>
	internal class CT_View3D : ISupportSetProperty
	{
		public CT_RotX RotX { get; set; }

		public CT_HPercent HPercent { get; set; }

		public CT_RotY RotY { get; set; }

		public CT_DepthPercent DepthPercent { get; set; }

		public CT_Boolean RAngAx { get; set; }

		public CT_Perspective Perspective { get; set; }

		public List<CT_Extension> ExtLst { get; set; }

		/// <summary>
		/// Every id and value is dropped, so the view's children reach this object only through its
		/// property setters.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value) { }

		public override string ToString()
		{
			return this.GetType().Name;
		}
	}

	#endregion CT_View3D

	#region CT_Surface

	/// <summary>A wall or floor (c:floor, c:sideWall, c:backWall): thickness, shape properties and picture options.</summary>
	internal class CT_Surface : ISupportSetProperty
	{
		public CT_UnsignedInt Thickness { get; set; }

		public CT_ShapeProperties_DML SpPr { get; set; }

		public CT_PictureOptions PictureOptions { get; set; }

		public List<CT_Extension> ExtLst { get; set; }

		/// <summary>
		/// Thickness has no case here, so it is never set through this method; only the shape
		/// properties and picture options are.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.SpPr:
					this.SpPr = value as CT_ShapeProperties_DML;
					break;

				case ElementPropertyIds.CT_PictureOptions:
					this.PictureOptions = value as CT_PictureOptions;
					break;
			}
		}

		public override string ToString()
		{
			return this.GetType().Name;
		}
	}

	#endregion CT_Surface

	#region CT_PivotFmt

	/// <summary>A c:pivotFmt element: the format of a pivot chart series.</summary>
	internal class CT_PivotFmt : ISupportSetProperty
	{
		public CT_UnsignedInt Idx { get; set; }

		public CT_ShapeProperties_DML SpPr { get; set; }

		public CT_TextBody_DML TxPr { get; set; }

		public CT_Marker_Chart Marker { get; set; }

		public CT_DLbl DLbl { get; set; }

		public List<CT_Extension> ExtLst { get; set; }

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				// The index arrives under the pivotFmt-specific id; a value that is not a
				// CT_UnsignedInt leaves Idx null.
				case ElementPropertyIds.CT_PivotFmt_idx:
					this.Idx = value as CT_UnsignedInt;
					break;

				case ElementPropertyIds.SpPr:
					this.SpPr = value as CT_ShapeProperties_DML;
					break;

				case ElementPropertyIds.TxPr:
					this.TxPr = value as CT_TextBody_DML;
					break;

				// The marker and the data label are matched by ids named for other elements, the
				// line chart marker and the dLbl of a data label list, so a loader must pass
				// exactly those ids.
				case ElementPropertyIds.CT_LineChart_MarkerAsCT_Marker_Chart:
					this.Marker = value as CT_Marker_Chart;
					break;

				case ElementPropertyIds.CT_DLbls_DLbl:
					this.DLbl = value as CT_DLbl;
					break;
			}
		}

		public override string ToString()
		{
			return this.GetType().Name;
		}
	}

	#endregion CT_PivotFmt

	#region Value elements of c:view3D

	/// <summary>Reads and writes the val attribute of the small c:view3D elements.</summary>
	internal static class View3DValueHelper
	{
		/// <summary>Reads val; a percentage written as "150%" (strict files) is read as 150.</summary>
		public static string ReadVal(XmlPartManagerBase partManager)
		{
			// The first attribute whose strict qualified name is val wins, and any later ones are
			// never looked at.
			foreach (AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string attrName = attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				if (attrName == "val")
				{
					string value = attrValue.Value;
					// One trailing percent sign is removed, so "150%" becomes "150" and "150"
					// passes through unchanged; an empty value stays empty, which makes the
					// caller's Parse throw a FormatException.
					if (value != null && value.EndsWith("%", StringComparison.Ordinal))
						value = value.Substring(0, value.Length - 1);
					return value;
				}
			}
			// Null means the element had no val, and each caller then uses its DefaultVal.
			return null;
		}

		public static void WriteVal(XmlPartManagerBase partManager, string elementName, string value)
		{
			// Only the start tag and val are written, so the caller has to write any child content
			// and end the element itself.
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");
			partManager.XmlWriteManager.WriteAttribute("val", value);
		}
	}

	/// <summary>c:rotX: the rotation around the x axis (-90 to 90 degrees, default 0).</summary>
	internal class CT_RotX
	{
		internal const sbyte DefaultVal = 0;

		public sbyte Val { get; set; }

		internal static void Read(XmlPartManagerBase partManager, out sbyte val)
		{
			string text = View3DValueHelper.ReadVal(partManager);
			// A missing val gives 0. NumberStyles.Integer accepts surrounding white space and a
			// leading sign. Text outside -128 to 127 throws an OverflowException, and fractional
			// text throws a FormatException; the -90 to 90 range is not checked.
			val = text == null ? DefaultVal : sbyte.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
		}

		internal static void Write(XmlPartManagerBase partManager, string elementName, sbyte val)
		{
			// The invariant culture writes a negative angle with a plain minus sign, so -30
			// becomes "-30".
			View3DValueHelper.WriteVal(partManager, elementName, val.ToString(CultureInfo.InvariantCulture));
		}
	}

	/// <summary>c:rotY: the rotation around the y axis (0 to 360 degrees, default 0).</summary>
	internal class CT_RotY
	{
		internal const ushort DefaultVal = 0;

		public ushort Val { get; set; }

		internal static void Read(XmlPartManagerBase partManager, out ushort val)
		{
			string text = View3DValueHelper.ReadVal(partManager);
			// A negative value such as "-10" cannot fit a ushort and throws an OverflowException;
			// values from 361 to 65535 are accepted without complaint.
			val = text == null ? DefaultVal : ushort.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
		}

		internal static void Write(XmlPartManagerBase partManager, string elementName, ushort val)
		{
			View3DValueHelper.WriteVal(partManager, elementName, val.ToString(CultureInfo.InvariantCulture));
		}
	}

	/// <summary>c:hPercent: the height as a percentage of the base (5 to 500, default 100).</summary>
	internal class CT_HPercent
	{
		internal const ushort DefaultVal = 100;

		public ushort Val { get; set; }

		internal static void Read(XmlPartManagerBase partManager, out ushort val)
		{
			string text = View3DValueHelper.ReadVal(partManager);
			// Traced: val="150%" gives "150" from ReadVal and then 150; a missing val gives 100.
			// Values below 5 or above 500 are kept as read.
			val = text == null ? DefaultVal : ushort.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
		}

		internal static void Write(XmlPartManagerBase partManager, string elementName, ushort val)
		{
			View3DValueHelper.WriteVal(partManager, elementName, val.ToString(CultureInfo.InvariantCulture));
		}
	}

	/// <summary>c:depthPercent: the depth as a percentage of the base (20 to 2000, default 100).</summary>
	internal class CT_DepthPercent
	{
		internal const ushort DefaultVal = 100;

		public ushort Val { get; set; }

		internal static void Read(XmlPartManagerBase partManager, out ushort val)
		{
			string text = View3DValueHelper.ReadVal(partManager);
			// As with the height: "300" gives 300, a missing val gives 100, and the 20 to 2000
			// range is not enforced.
			val = text == null ? DefaultVal : ushort.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
		}

		internal static void Write(XmlPartManagerBase partManager, string elementName, ushort val)
		{
			View3DValueHelper.WriteVal(partManager, elementName, val.ToString(CultureInfo.InvariantCulture));
		}
	}

	/// <summary>c:perspective: the field of view (0 to 240, half degrees; default 30).</summary>
	internal class CT_Perspective
	{
		internal const byte DefaultVal = 30;

		public byte Val { get; set; }

		internal static void Read(XmlPartManagerBase partManager, out byte val)
		{
			string text = View3DValueHelper.ReadVal(partManager);
			// Values from 0 to 255 parse; "241" is kept even though it is above 240, while "256"
			// throws an OverflowException.
			val = text == null ? DefaultVal : byte.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
		}

		internal static void Write(XmlPartManagerBase partManager, string elementName, byte val)
		{
			View3DValueHelper.WriteVal(partManager, elementName, val.ToString(CultureInfo.InvariantCulture));
		}
	}

	#endregion Value elements of c:view3D
}
