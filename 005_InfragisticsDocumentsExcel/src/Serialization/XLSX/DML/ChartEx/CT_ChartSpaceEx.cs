/*
 * Models the root chart space of a chartex part as a property bag that a reader fills child by
 * child through SetProperty. Single-valued children replace any earlier value: chart data, chart,
 * shape and text properties, color mapping override and print settings. Format overrides and
 * extensions are appended to lists created in the constructor. SetProperty never touches
 * NamedReferences or Excel2007ChartData, so other code must set or fill them.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	internal class CT_ChartSpaceEx : ISupportSetProperty
	{
		private CT_ChartData chartDataField;

		private CT_ChartEx chartField;

		private CT_ColorMapping clrMapOvrField;

		private CT_PrintSettingsEx printSettingsField;

		public Dictionary<string, NamedReference> NamedReferences { get; private set; }

		public Excel2007ChartData Excel2007ChartData { get; set; }

		public CT_ChartData ChartData
		{
			get
			{
				return this.chartDataField;
			}
			set
			{
				this.chartDataField = value;
			}
		}

		public CT_ChartEx Chart
		{
			get
			{
				return this.chartField;
			}
			set
			{
				this.chartField = value;
			}
		}

		public CT_ShapeProperties_DML SpPr { get; set; }

		public CT_TextBody_DML TxPr { get; set; }

		public CT_ColorMapping ClrMapOvr
		{
			get
			{
				return this.clrMapOvrField;
			}
			set
			{
				this.clrMapOvrField = value;
			}
		}

		public List<CT_FormatOverride> FmtOvrs { get; private set; }

		public CT_PrintSettingsEx PrintSettings
		{
			get
			{
				return this.printSettingsField;
			}
			set
			{
				this.printSettingsField = value;
			}
		}

		public List<CT_Extension> ExtLst { get; private set; }

		/// <summary>
		/// The collections are created here and have private setters, so callers never see them
		/// null.
		/// </summary>
		public CT_ChartSpaceEx()
		{
			this.FmtOvrs = new List<CT_FormatOverride>();
			this.ExtLst = new List<CT_Extension>();
			this.NamedReferences = new Dictionary<string, NamedReference>();
		}

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
			case ElementPropertyIds.CT_ChartData:
				// A later child with the same id overwrites this one, so only the last value read
				// is kept.
				this.ChartData = (value as CT_ChartData);
				return;
			case ElementPropertyIds.CT_ChartEx:
				this.Chart = (value as CT_ChartEx);
				return;
			case ElementPropertyIds.CT_ChartShapeProperties:
				this.SpPr = (value as CT_ShapeProperties_DML);
				return;
			case ElementPropertyIds.CT_ChartTextBody:
				this.TxPr = (value as CT_TextBody_DML);
				return;
			case ElementPropertyIds.CT_ColorMapping:
				this.ClrMapOvr = (value as CT_ColorMapping);
				return;
			case ElementPropertyIds.CT_FormatOverride:
				// Format overrides accumulate in reading order; the as cast adds null if the value
				// has another type.
				this.FmtOvrs.Add(value as CT_FormatOverride);
				return;
			case ElementPropertyIds.CT_PrintSettings:
				this.PrintSettings = (value as CT_PrintSettingsEx);
				return;
			case ElementPropertyIds.ExtList:
				this.ExtLst.Add(value as CT_Extension);
				return;
			// An unknown property id is ignored without error.
			default:
				return;
			}
		}

		public override string ToString()
		{
			System.Type type = base.GetType();
			if (type != null)
			{
				return type.Name;
			}
			return base.ToString();
		}
	}
}
