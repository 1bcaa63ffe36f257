/*
 * Holds the parsed contents of a stock chart element and reports them to the chart model through
 * IChart. Its series are line series, so it reports the Line series type. SetProperty fills the
 * series, labels, drop lines, high-low lines, up-down bars, axis ids and extensions from child
 * elements. GetChartType picks one of four stock variants from the number of series, adding one
 * when the plot area's bar chart has any series.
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
	#region CT_StockChart Class

	internal class CT_StockChart : ISupportSetProperty, IChart
	{
		#region Member Variables

		private System.Collections.Generic.List<CT_LineSer>			serField;
		private CT_DLbls				dLblsField;
		private CT_ChartLines			dropLinesField;
		private CT_ChartLines			hiLowLinesField;
		private CT_UpDownBars			upDownBarsField;
		private System.Collections.Generic.List<CT_UnsignedInt>			axIdField;
		private System.Collections.Generic.List<CT_Extension>			extLstField;

		#endregion // Member Variables

		#region Constructor
		public CT_StockChart()
		{
		}
		#endregion // Constructor

		#region Ser

		public System.Collections.Generic.List<CT_LineSer> Ser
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

		#region DropLines

		public CT_ChartLines DropLines
		{
			get
			{
				return this.dropLinesField;
			}
			set
			{
				this.dropLinesField = value;
			}
		}

		#endregion //DropLines

		#region HiLowLines

		public CT_ChartLines HiLowLines
		{
			get
			{
				return this.hiLowLinesField;
			}
			set
			{
				this.hiLowLinesField = value;
			}
		}

		#endregion //HiLowLines

		#region UpDownBars

		public CT_UpDownBars UpDownBars
		{
			get
			{
				return this.upDownBarsField;
			}
			set
			{
				this.upDownBarsField = value;
			}
		}

		#endregion //UpDownBars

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
		/// Ser and AxId append in arrival order. Other known ids take the last value read, and
		/// unknown ids are ignored.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.Ser:
					this.Ser.Add(value as CT_LineSer);
					break;

				case ElementPropertyIds.DLbls:
					this.DLbls = value as CT_DLbls;
					break;

				case ElementPropertyIds.DropLines:
					this.DropLines = value as CT_ChartLines;
					break;

				case ElementPropertyIds.HiLowLines:
					this.HiLowLines = value as CT_ChartLines;
					break;

				case ElementPropertyIds.UpDownBars:
					this.UpDownBars = value as CT_UpDownBars;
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
			// The count starts from this chart's own line series; the ser argument is not read.
			int count = this.Ser.Count;
			CT_BarChart barChart = chartSpace == null ? null : chartSpace.Chart.PlotArea.BarChart;
			// A bar chart in the same plot area adds one to the count when it has at least one
			// series. Three line series plus a bar series gives 4, StockVHLC; four line series
			// plus a bar series gives 5, StockVOHLC. A bar chart with no series still takes this
			// branch, and any count other than 4 gives StockVOHLC.
			if (barChart != null)
			{
				CT_BarSer firstBarSeries = 0 < barChart.Group.Ser.Count ? barChart.Group.Ser[0] : null;
				if (firstBarSeries != null)
					++count;

				if (count == 4)
					return ChartType.StockVHLC;

				return ChartType.StockVOHLC;
			}

			// Without a chart space or bar chart, exactly three series give StockHLC and every
			// other count, including zero, gives StockOHLC.
			if (count == 3)
				return ChartType.StockHLC;
			else
				return ChartType.StockOHLC;
		}

		SeriesType IChart.SeriesType { get { return SeriesType.Line; } }
		ST_Shape? IChart.ST_Shape { get { return null; } }

		List<ISeries> IChart.GetSeries()
		{
			return DMLChartUtils.ToISeriesList(this.Ser);
		}

		int? IChart.GetHoleSize()
		{
			return null;
		}

		int? IChart.GetFirstSliceAngle()
		{
			return null;
		}

		/// <summary>
		/// Series lines are reported as null; DropLines and HiLowLines are reachable only through
		/// their own properties.
		/// </summary>
		CT_ChartLines IChart.GetSerLines()
		{
			return null;
		}

		int? IChart.GetOverlap()
		{
			return null;
		}

		/// <summary>
		/// No varyColors value is stored for stock charts, so this returns null every time.
		/// </summary>
		bool? IChart.GetVaryColors()
		{
			return null;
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

	#endregion //CT_StockChart Class
}
