/*
 * Holds the parsed contents of a scatter chart element and reports them to the chart model through
 * IChart. SetProperty fills it one child element at a time. GetChartType combines three sources in
 * a fixed order: the scatterStyle value, then whether the given series has line fill, then whether
 * it has a marker symbol. Each later step can revise the earlier result. Other IChart members
 * expose the series and axis ids and report null for settings this class does not keep.
 */
#region Using directives
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
#endregion // Using directives

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	#region CT_ScatterChart Class

	internal class CT_ScatterChart : ISupportSetProperty, IChart
	{
		#region Member Variables

		private CT_ScatterStyle			scatterStyleField;
		private CT_Boolean				varyColorsField;
		private System.Collections.Generic.List<CT_ScatterSer>			serField;
		private CT_DLbls				dLblsField;
		private System.Collections.Generic.List<CT_UnsignedInt>			axIdField;
		private System.Collections.Generic.List<CT_Extension>			extLstField;

		#endregion // Member Variables

		#region Constructor
		public CT_ScatterChart()
		{
		}
		#endregion // Constructor

		#region ScatterStyle

		public CT_ScatterStyle ScatterStyle
		{
			get
			{
				return this.scatterStyleField;
			}
			set
			{
				this.scatterStyleField = value;
			}
		}

		#endregion //ScatterStyle

		#region VaryColors

		public CT_Boolean VaryColors
		{
			get
			{
				return this.varyColorsField;
			}
			set
			{
				this.varyColorsField = value;
			}
		}

		#endregion //VaryColors

		#region Ser

		public System.Collections.Generic.List<CT_ScatterSer> Ser
		{
			get
			{
				return this.serField;
			}
			set
			{
				this.serField = value;
			}
		}

		#endregion //Ser

		#region DLbls

		public CT_DLbls DLbls
		{
			get
			{
				return this.dLblsField;
			}
			set
			{
				this.dLblsField = value;
			}
		}

		#endregion //DLbls

		#region AxId

		public System.Collections.Generic.List<CT_UnsignedInt> AxId
		{
			get
			{
				return this.axIdField;
			}
			set
			{
				this.axIdField = value;
			}
		}

		#endregion //AxId

		#region ExtLst

		public System.Collections.Generic.List<CT_Extension> ExtLst
		{
			get
			{
				return this.extLstField;
			}
			set
			{
				this.extLstField = value;
			}
		}

		#endregion //ExtLst

		#region ISupportSetProperty Implementation
		/// <summary>
		/// Ser and AxId append in arrival order. Other known ids overwrite with the last value
		/// read, and unknown ids are ignored.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.ScatterStyle:
					this.ScatterStyle = value as CT_ScatterStyle;
					break;

				case ElementPropertyIds.VaryColors:
					this.VaryColors = value as CT_Boolean;
					break;

				case ElementPropertyIds.Ser:
					this.Ser.Add(value as CT_ScatterSer);
					break;

				case ElementPropertyIds.DLbls:
					this.DLbls = value as CT_DLbls;
					break;

				case ElementPropertyIds.AxId:
					this.AxId.Add(value as CT_UnsignedInt);
					break;

				case ElementPropertyIds.ExtLst:
					this.ExtLst = (System.Collections.Generic.List<CT_Extension>)(value as CT_ExtensionList);
					break;

				default:
					break;
			}
		}
		#endregion  // ISupportSetProperty Implementation

		public override string ToString()
		{
			Type type = this.GetType();
			if (type != null)
				return type.Name;

			return base.ToString();
		}
		#region IChart

		ChartType IChart.GetChartType(CT_ChartSpace chartSpace, ISeries ser)
		{
			// A missing scatterStyle element is treated as none, which leaves plain XYScatter
			// unless the series adjustments below change it.
			ST_ScatterStyle styleType = this.ScatterStyle == null ? ST_ScatterStyle.none : (ST_ScatterStyle)this.ScatterStyle.Val;
			bool? seriesHaveMarkers = null;
			bool? seriesHaveLines = null;

			// Without a series, both flags stay null and only the style decides. With one, an
			// explicit marker symbol sets the marker flag and the shared properties decide the
			// line flag.
			if (ser != null)
			{
				CT_Marker_Chart marker = ser.CT_Marker;
				CT_MarkerStyle markerStyle = marker == null ? null : marker.Symbol;
				if (markerStyle != null)
					seriesHaveMarkers = markerStyle.Val != ST_MarkerStyle.none;

				seriesHaveLines = DMLChartUtils.HasLineFill(ser.SharedProps);
			}

			ChartType ret = ChartType.XYScatter;
			switch (styleType)
			{
				case ST_ScatterStyle.line:
					// The line & maker style can indicate a marker wrong because you can have a line and a marker
					if (seriesHaveMarkers != null && seriesHaveMarkers.Value)
						ret = ChartType.XYScatterLines;
					else
						ret = ChartType.XYScatterLinesNoMarkers;
					break;
				case ST_ScatterStyle.lineMarker:
					ret = ChartType.XYScatterLines;
					break;
				case ST_ScatterStyle.none:
					break;
				case ST_ScatterStyle.smooth:
					ret = ChartType.XYScatterSmoothNoMarkers;
					break;
				case ST_ScatterStyle.smoothMarker:
					// Unlike the other styles, smoothMarker looks at every series of this chart,
					// not just the one passed in.
					bool allSeriesHaveMarkers = DMLChartUtils.AllSeriesHaveMarkers(this);
					ret = allSeriesHaveMarkers ? ChartType.XYScatterSmooth : ChartType.XYScatterSmoothNoMarkers;
					break;
				default:
					break;
			}

			//This can sometimes affect lines
			if (seriesHaveLines != null)
			{
				switch (ret)
				{
					case ChartType.XYScatter:
						if (seriesHaveLines.Value)
							ret = ChartType.XYScatterLines;
						break;
					case ChartType.XYScatterLines:
						if (!seriesHaveLines.Value)
							ret = ChartType.XYScatter;
						break;
				}
				
			}

			// Plain XYScatter is exempt, so a series whose lines were just removed does not turn
			// back into a lines type. Style lineMarker with no line fill and symbol none gives
			// XYScatterLines, then XYScatter, and stays there. Style none with line fill and
			// symbol none gives XYScatter, then XYScatterLines, then XYScatterLinesNoMarkers.
			if (seriesHaveMarkers != null
				&& ret != ChartType.XYScatter)
			{
				switch (ret)
				{
					case ChartType.XYScatterLines:
						if (seriesHaveMarkers.Value == false)
							ret = ChartType.XYScatterLinesNoMarkers;
						break;
					case ChartType.XYScatterLinesNoMarkers:
						if (seriesHaveMarkers.Value == true)
							ret = ChartType.XYScatterLines;
						break;
					case ChartType.XYScatterSmooth:
						if (seriesHaveMarkers.Value == false)
							ret = ChartType.XYScatterSmoothNoMarkers;
						break;
					case ChartType.XYScatterSmoothNoMarkers:
						if (seriesHaveMarkers.Value == true)
							ret = ChartType.XYScatterSmooth;
						break;
				}
			}

			return ret;
		}

		SeriesType IChart.SeriesType { get { return SeriesType.Scatter; } }
		ST_Shape? IChart.ST_Shape { get { return null; } }

		List<ISeries> IChart.GetSeries()
		{
			return DMLChartUtils.ToISeriesList(this.Ser);
		}

		/// <summary>
		/// Hole size, slice angle, series lines and overlap are not kept for scatter charts, so
		/// each reports null.
		/// </summary>
		int? IChart.GetHoleSize()
		{
			return null;
		}

		int? IChart.GetFirstSliceAngle()
		{
			return null;
		}

		CT_ChartLines IChart.GetSerLines()
		{
			return null;
		}

		int? IChart.GetOverlap()
		{
			return null;
		}

		/// <summary>
		/// Null when no varyColors element was read; otherwise the value comes from the explicit
		/// conversion from CT_Boolean to bool.
		/// </summary>
		bool? IChart.GetVaryColors()
		{
			if (this.VaryColors == null)
				return null;
			return (bool)this.VaryColors;
		}

		void IChart.GetGap(out CT_GapAmount depth, out CT_GapAmount width)
		{
			depth = width = null;
		}

		List<CT_UnsignedInt> IChart.AxisIds
		{
			get { return this.AxId; }
		}
		#endregion // IChart
	}

	#endregion //CT_ScatterChart Class
}
