/*
 * Holds the parsed contents of a radar chart element from a chart part and reports them to the
 * chart model through IChart. A reader fills it by calling SetProperty once per child element. The
 * IChart members then derive the chart type from the radar style, refined by one series' own
 * marker symbol. They also hand out the series as ISeries and answer null for settings this class
 * does not keep, such as hole size, overlap and gap.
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
	#region CT_RadarChart Class

	internal class CT_RadarChart : ISupportSetProperty, IChart
	{
		#region Member Variables

		private CT_RadarStyle			radarStyleField;
		private CT_Boolean				varyColorsField;
		/// <summary>
		/// Series in the order they were added; GetSeries converts them to ISeries.
		/// </summary>
		private System.Collections.Generic.List<CT_RadarSer>			serField;
		private CT_DLbls				dLblsField;
		/// <summary>
		/// Axis id references, returned unchanged through IChart.AxisIds.
		/// </summary>
		private System.Collections.Generic.List<CT_UnsignedInt>			axIdField;
		private System.Collections.Generic.List<CT_Extension>			extLstField;

		#endregion // Member Variables

		#region Constructor
		public CT_RadarChart()
		{
		}
		#endregion // Constructor

		#region RadarStyle

		public CT_RadarStyle RadarStyle
		{
			get
			{
				return this.radarStyleField;
			}
			set
			{
				this.radarStyleField = value;
			}
		}

		#endregion //RadarStyle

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

		public System.Collections.Generic.List<CT_RadarSer> Ser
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
		/// Ser and AxId append, so repeated elements accumulate in arrival order. Every other known
		/// id overwrites, so the last value read wins, and unknown ids are dropped. A value of the
		/// wrong type is stored as null because of the as casts.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.RadarStyle:
					this.RadarStyle = value as CT_RadarStyle;
					break;

				case ElementPropertyIds.VaryColors:
					this.VaryColors = value as CT_Boolean;
					break;

				case ElementPropertyIds.Ser:
					this.Ser.Add(value as CT_RadarSer);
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
			// A missing radarStyle element counts as standard, which stays plain Radar below;
			// filled and marker pick their own types.
			ST_RadarStyle styleType = this.RadarStyle == null ? ST_RadarStyle.standard : (ST_RadarStyle)this.RadarStyle.Val;
			ChartType ret = ChartType.Radar;
			switch (styleType)
			{
				case ST_RadarStyle.filled:
					ret = ChartType.RadarFilled;
					break;
				case ST_RadarStyle.marker:
					ret = ChartType.RadarMarkers;
					break;
			}

			// An explicit marker symbol on the given series overrides the style. Style marker with
			// symbol none drops from RadarMarkers to Radar, and style standard with any other
			// symbol rises to RadarMarkers. A series without a symbol keeps the style's type, and
			// RadarFilled is not changed here. The chartSpace argument is not read.
			if (ser != null)
			{
				bool? seriesHaveMarkers = null;
				CT_Marker_Chart marker = ser.CT_Marker;
				CT_MarkerStyle markerStyle = marker == null ? null : marker.Symbol;
				if (markerStyle != null)
					seriesHaveMarkers = markerStyle.Val != ST_MarkerStyle.none;
				if (seriesHaveMarkers.HasValue)
				{
					switch (ret)
					{
						case ChartType.Radar:
							if (seriesHaveMarkers.Value)
								ret = ChartType.RadarMarkers;
							break;
						case ChartType.RadarMarkers:
							if (seriesHaveMarkers.Value == false)
								ret = ChartType.Radar;
							break;
					}
				}
			}

			return ret;
		}

		SeriesType IChart.SeriesType { get { return SeriesType.Radar; } }
		ST_Shape? IChart.ST_Shape { get { return null; } }

		List<ISeries> IChart.GetSeries()
		{
			return DMLChartUtils.ToISeriesList(this.Ser);
		}

		/// <summary>
		/// Hole size, first slice angle, series lines and overlap are not kept by this class, so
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
		/// Null means no varyColors element was read; otherwise the value comes from the explicit
		/// conversion from CT_Boolean to bool.
		/// </summary>
		bool? IChart.GetVaryColors()
		{
			if (this.VaryColors == null)
				return null;
			return (bool)this.VaryColors;
		}

		/// <summary>
		/// No gap depth or width is kept, so both outputs are null.
		/// </summary>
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

	#endregion //CT_RadarChart Class
}
