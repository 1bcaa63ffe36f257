/*
 * Static handlers that each load one chart XML element into its parent object. Each one casts the
 * part manager and looks up the enclosing parent with Get: a view-3D, surface, picture-options or
 * plot-area object. When there is no such parent it returns without doing anything; otherwise it
 * reads or creates the element's object and attaches it. Value elements read their value and are
 * assigned directly. Picture options and the chart-type elements are created empty, attached, and
 * then pushed so that the handlers for their child elements can reach them through Get. A
 * container's handler must therefore run before the handlers of its children.
 */
using System;
using System.Collections.Generic;

using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using System.Security;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
#pragma warning disable 1591

	internal partial class ChartDeserializer
	{
		#region View3D
		#region CT_DepthPercent

		/// <summary>
		/// Sets the depth percent on the current CT_View3D; without one, the element is dropped.
		/// </summary>
		public static void LoadDepthPercent( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			CT_View3D parent = Get<CT_View3D>( mgr, false );
			if ( parent == null )
				return;

			ushort val;
			// Read yields only the raw ushort through the out parameter, so a fresh
			// CT_DepthPercent is built around it; a repeated element replaces the earlier object
			// on the parent.
			CT_DepthPercent.Read( mgr, out val );
			CT_DepthPercent copy = new CT_DepthPercent
			{
				Val = val,
			};

			parent.DepthPercent = copy;
		}

		#endregion // DepthPercent

		#region RAngAx

		/// <summary>
		/// Unlike the value elements, CT_Boolean.Read returns the finished object itself, read in
		/// the Chart namespace context, so it is assigned as is.
		/// </summary>
		public static void LoadRAngAx( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			CT_View3D parent = Get<CT_View3D>( mgr, false );
			if ( parent == null )
				return;

			CT_Boolean copy = CT_Boolean.Read( mgr, ElementNamespaceContext.Chart );
			parent.RAngAx = copy;
		}

		#endregion // RAngAx

		#region Perspective

		/// <summary>
		/// Same pattern as LoadDepthPercent, but the perspective value is read as a byte.
		/// </summary>
		public static void LoadPerspective( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			CT_View3D parent = Get<CT_View3D>( mgr, false );
			if ( parent == null )
				return;

			byte val;
			CT_Perspective.Read( mgr, out val );
			CT_Perspective copy = new CT_Perspective
			{
				Val = val,
			};

			parent.Perspective = copy;
		}

		#endregion // Perspective
		#endregion // View3D

		#region Surface
		#region Thickness

		/// <summary>
		/// Attaches a thickness to the current CT_Surface; the object comes straight from
		/// CT_UnsignedInt.Read.
		/// </summary>
		public static void LoadThickness( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			CT_Surface parent = Get<CT_Surface>( mgr, false );
			if ( parent == null )
				return;

			CT_UnsignedInt copy = CT_UnsignedInt.Read( mgr, false );
			parent.Thickness = copy;
		}

		#endregion // Thickness
		#endregion // Surface

		#region PictureOptions
		#region options

		/// <summary>
		/// One handler serves picture options under four different parent kinds; the parent is
		/// found by type and set through its property interface.
		/// </summary>
		public static void LoadPictureOptions( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			// The lookup accepts any of these four types, so picture options are attached whether
			// they sit under a surface, an area series, a data point or a bar series.
			Type[] types = new Type[] { typeof( CT_Surface ), typeof( CT_AreaSer ), typeof( CT_DPt ), typeof( CT_BarSer ), };
			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl( mgr, types, false );
			if ( parent == null )
				return;

			CT_PictureOptions copy = new CT_PictureOptions();
			// SetProperty with the CT_PictureOptions property id is used instead of a typed setter
			// because the concrete parent type is only known at run time.
			parent.SetProperty( ElementPropertyIds.CT_PictureOptions, copy );
			// Pushing the new, still-empty options object lets LoadApplyToFront, LoadApplyToSides,
			// LoadApplyToEnd, LoadPictureFormat and LoadPictureStackUnit find it through
			// Get<CT_PictureOptions> and fill it in.
			Push( mgr, copy );
		}

		#region ApplyToFront

		public static void LoadApplyToFront( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			// If no picture options object is current, the ApplyToFront flag is ignored.
			CT_PictureOptions parent = Get<CT_PictureOptions>( mgr, false );
			if ( parent == null )
				return;

			CT_Boolean copy = CT_Boolean.Read( mgr, ElementNamespaceContext.Chart );
			parent.ApplyToFront = copy;
		}

		#endregion // ApplyToFront

		#region ApplyToSides

		public static void LoadApplyToSides( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			CT_PictureOptions parent = Get<CT_PictureOptions>( mgr, false );
			if ( parent == null )
				return;

			CT_Boolean copy = CT_Boolean.Read( mgr, ElementNamespaceContext.Chart );
			parent.ApplyToSides = copy;
		}

		#endregion // ApplyToSides

		#region ApplyToEnd

		public static void LoadApplyToEnd( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			CT_PictureOptions parent = Get<CT_PictureOptions>( mgr, false );
			if ( parent == null )
				return;

			CT_Boolean copy = CT_Boolean.Read( mgr, ElementNamespaceContext.Chart );
			parent.ApplyToEnd = copy;
		}

		#endregion // ApplyToEnd

		#region PictureFormat

		public static void LoadPictureFormat( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			CT_PictureOptions parent = Get<CT_PictureOptions>( mgr, false );
			if ( parent == null )
				return;

			ST_PictureFormat val;
			// The format arrives as an ST_PictureFormat value through the out parameter and is
			// wrapped in a new CT_PictureFormat.
			CT_PictureFormat.Read( mgr, out val );
			CT_PictureFormat copy = new CT_PictureFormat
			{
				Val = val,
			};

			parent.PictureFormat = copy;
		}

		#endregion // PictureFormat

		#region PictureStackUnit

		public static void LoadPictureStackUnit( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			CT_PictureOptions parent = Get<CT_PictureOptions>( mgr, false );
			if ( parent == null )
				return;

			double val;
			// The stack unit is read as a double and wrapped the same way.
			CT_PictureStackUnit.Read( mgr, out val );
			CT_PictureStackUnit copy = new CT_PictureStackUnit
			{
				Val = val,
			};

			parent.PictureStackUnit = copy;
		}

		#endregion // PictureStackUnit
		#endregion // PictureOptions
		#endregion // PictureOptions

		#region Charts

		#region AreaChart

		/// <summary>
		/// Creates an area chart under the current plot area, stores it in a slot and in Charts,
		/// and pushes it for its child elements.
		/// </summary>
		public static void LoadAreaChart( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			CT_PlotArea parent = Get<CT_PlotArea>( mgr, false );
			if ( parent == null )
				return;

			// AxId and ExtLst start as empty lists rather than null.
			CT_AreaChart copy = new CT_AreaChart
			{
				AxId = new List<CT_UnsignedInt>(),
				ExtLst = new List<CT_Extension>(),
			};

			// Only two slots exist. The first area chart goes to AreaChart and every later one to
			// AreaChart2. With three area charts, the third replaces the second in AreaChart2,
			// while all three remain in Charts.
			if ( parent.AreaChart == null )
				parent.AreaChart = copy;
			else
				parent.AreaChart2 = copy;

			// Charts keeps every chart in the order it was read, independent of which named slot
			// it landed in.
			parent.Charts.Add( copy );
			Push( mgr, copy );
		}

		#endregion // AreaChart

		#region Area3DChart

		public static void LoadArea3DChart( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			CT_PlotArea parent = Get<CT_PlotArea>( mgr, false );
			if ( parent == null )
				return;

			CT_Area3DChart copy = new CT_Area3DChart
			{
				AxId = new List<CT_UnsignedInt>(),
				ExtLst = new List<CT_Extension>(),
			};

			// There is one slot, so a second Area3DChart replaces the first in the property; both
			// stay in Charts.
			parent.Area3DChart = copy;
			parent.Charts.Add( copy );
			Push( mgr, copy );
		}

		#endregion // Area3DChart

		#region LineChart

		public static void LoadLineChart( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			CT_PlotArea parent = Get<CT_PlotArea>( mgr, false );
			if ( parent == null )
				return;

			CT_LineChart copy = new CT_LineChart
			{
				AxId = new List<CT_UnsignedInt>(),
				ExtLst = new List<CT_Extension>(),
			};

			// Same two-slot rule as area charts: the first line chart goes to LineChart, and any
			// later one overwrites LineChart2.
			if ( parent.LineChart == null )
				parent.LineChart = copy;
			else
				parent.LineChart2 = copy;
			parent.Charts.Add( copy );
			Push( mgr, copy );
		}

		#endregion // LineChart

		#region Line3DChart

		public static void LoadLine3DChart( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			CT_PlotArea parent = Get<CT_PlotArea>( mgr, false );
			if ( parent == null )
				return;

			CT_Line3DChart copy = new CT_Line3DChart
			{
				AxId = new List<CT_UnsignedInt>(),
				ExtLst = new List<CT_Extension>(),
			};

			// A single slot, as for Area3DChart.
			parent.Line3DChart = copy;
			parent.Charts.Add( copy );
			Push( mgr, copy );
		}

		#endregion // Line3DChart

		#region StockChart

		public static void LoadStockChart( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			CT_PlotArea parent = Get<CT_PlotArea>( mgr, false );
			if ( parent == null )
				return;

			// A stock chart also starts with an empty Ser list of CT_LineSer series.
			CT_StockChart copy = new CT_StockChart
			{
				AxId = new List<CT_UnsignedInt>(),
				Ser = new List<CT_LineSer>(),
				ExtLst = new List<CT_Extension>(),
			};

			parent.StockChart = copy;
			parent.Charts.Add( copy );
			Push( mgr, copy );
		}

		#endregion // StockChart

		#region RadarChart

		public static void LoadRadarChart( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			CT_PlotArea parent = Get<CT_PlotArea>( mgr, false );
			if ( parent == null )
				return;

			// Radar charts have four slots, filled in order.
			CT_RadarChart copy = new CT_RadarChart
			{
				Ser = new List<CT_RadarSer>(),
				AxId = new List<CT_UnsignedInt>(),
				ExtLst = new List<CT_Extension>(),
			};

			// try to push it into the first available slot
			if ( parent.RadarChart == null )
				parent.RadarChart = copy;
			else if ( parent.RadarChart2 == null )
				parent.RadarChart2 = copy;
			else if ( parent.RadarChart3 == null )
				parent.RadarChart3 = copy;
			else if ( parent.RadarChart4 == null )
				parent.RadarChart4 = copy;

			// A fifth radar chart matches none of the four null checks, so it gets no slot but is
			// still added to Charts and pushed.
			parent.Charts.Add( copy );
			Push( mgr, copy );
		}

		#endregion // RadarChart

		#region ScatterChart

		public static void LoadScatterChart( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			CT_PlotArea parent = Get<CT_PlotArea>( mgr, false );
			if ( parent == null )
				return;

			// Scatter charts use the same four-slot scheme as radar charts.
			CT_ScatterChart copy = new CT_ScatterChart
			{
				AxId = new List<CT_UnsignedInt>(),
				ExtLst = new List<CT_Extension>(),
				Ser = new List<CT_ScatterSer>(),
			};

			// try to pushit to the first availale slot
			if ( parent.ScatterChart == null )
				parent.ScatterChart = copy;
			else if ( parent.ScatterChart2 == null )
				parent.ScatterChart2 = copy;
			else if ( parent.ScatterChart3 == null )
				parent.ScatterChart3 = copy;
			else if ( parent.ScatterChart4 == null )
				parent.ScatterChart4 = copy;

			// A scatter chart beyond the fourth is kept only in Charts.
			parent.Charts.Add( copy );
			Push( mgr, copy );
		}

		#endregion // ScatterChart

		#region PieChart

		public static void LoadPieChart( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			CT_PlotArea parent = Get<CT_PlotArea>( mgr, false );
			if ( parent == null )
				return;

			// A pie chart initializes only ExtLst; AxId and Ser are not set here.
			CT_PieChart copy = new CT_PieChart
			{
				ExtLst = new List<CT_Extension>(),
			};

			// try to push it into the first availanle lsot
			if ( parent.PieChart == null )
				parent.PieChart = copy;
			else if ( parent.PieChart2 == null )
				parent.PieChart2 = copy;

			// With two pie slots, a third pie chart is reachable only through Charts.
			parent.Charts.Add( copy );
			Push( mgr, copy );
		}

		#endregion PieChart

		#region Pie3DChart

		public static void LoadPie3DChart( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			CT_PlotArea parent = Get<CT_PlotArea>( mgr, false );
			if ( parent == null )
				return;

			// Created with no lists initialized, unlike most chart types here. A second Pie3DChart
			// replaces the first in the property.
			CT_Pie3DChart copy = new CT_Pie3DChart();
			parent.Pie3DChart = copy;
			parent.Charts.Add( copy );
			Push( mgr, copy );
		}

		#endregion // Pie3DChart

		#region DoughnutChart

		public static void LoadDoughnutChart( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			CT_PlotArea parent = Get<CT_PlotArea>( mgr, false );
			if ( parent == null )
				return;

			// Also created with no lists initialized, and filled into two slots in order.
			CT_DoughnutChart copy = new CT_DoughnutChart();

			// try to push it into thew first available slost
			if ( parent.DoughnutChart == null )
				parent.DoughnutChart = copy;
			else if ( parent.DoughnutChart2 == null )
				parent.DoughnutChart2 = copy;

			// A third doughnut chart is held only in Charts.
			parent.Charts.Add( copy );
			Push( mgr, copy );
		}

		#endregion // DoughnutChart

		#region BarChart

		public static void LoadBarChart( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			CT_PlotArea parent = Get<CT_PlotArea>( mgr, false );
			if ( parent == null )
				return;

			// A bar chart additionally starts with an empty SerLines list.
			CT_BarChart copy = new CT_BarChart
			{
				AxId = new List<CT_UnsignedInt>(),
				SerLines = new List<CT_ChartLines>(),
				ExtLst = new List<CT_Extension>(),
			};

			// Two slots: the first bar chart goes to BarChart, and any later one overwrites
			// BarChart2.
			if ( parent.BarChart == null )
				parent.BarChart = copy;
			else
				parent.BarChart2 = copy;

			parent.Charts.Add( copy );
			Push( mgr, copy );
		}

		#endregion // BarChart

		#region Bar3DChart

		public static void LoadBar3DChart( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			CT_PlotArea parent = Get<CT_PlotArea>( mgr, false );
			if ( parent == null )
				return;

			// Single slot; repeated elements replace the property value but all stay in Charts.
			CT_Bar3DChart copy = new CT_Bar3DChart
			{
				AxId = new List<CT_UnsignedInt>(),
				ExtLst = new List<CT_Extension>(),
			};

			parent.Bar3DChart = copy;
			parent.Charts.Add( copy );
			Push( mgr, copy );
		}

		#endregion // Bar3DChart

		#region OfPieChart

		public static void LoadOfPieChart( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			CT_PlotArea parent = Get<CT_PlotArea>( mgr, false );
			if ( parent == null )
				return;

			// OfPieChart starts with empty CustSplit, SerLines and ExtLst lists but no AxId list.
			CT_OfPieChart copy = new CT_OfPieChart
			{
				CustSplit = new List<CT_UnsignedInt>(),
				SerLines = new List<CT_ChartLines>(),
				ExtLst = new List<CT_Extension>(),
			};

			// try to push it into the flist availalbe lsot
			if ( parent.OfPieChart == null )
				parent.OfPieChart = copy;
			else if ( parent.OfPieChart2 == null )
				parent.OfPieChart2 = copy;

			// A third of-pie chart gets no slot and exists only in Charts.
			parent.Charts.Add( copy );
			Push( mgr, copy );
		}

		#endregion // OfPieChart

		#region SurfaceChart

		public static void LoadSurfaceChart( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			CT_PlotArea parent = Get<CT_PlotArea>( mgr, false );
			if ( parent == null )
				return;

			CT_SurfaceChart copy = new CT_SurfaceChart
			{
				AxId = new List<CT_UnsignedInt>(),
				ExtLst = new List<CT_Extension>(),
			};

			// Single slot, same as the other 3D and surface types.
			parent.SurfaceChart = copy;
			parent.Charts.Add( copy );
			Push( mgr, copy );
		}

		#endregion // SurfaceChart

		#region Surface3DChart

		public static void LoadSurface3DChart( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			CT_PlotArea parent = Get<CT_PlotArea>( mgr, false );
			if ( parent == null )
				return;

			CT_Surface3DChart copy = new CT_Surface3DChart
			{
				AxId = new List<CT_UnsignedInt>(),
				ExtLst = new List<CT_Extension>(),
			};

			// A second Surface3DChart replaces the first in the property; Charts still holds both,
			// and both are pushed for their children.
			parent.Surface3DChart = copy;
			parent.Charts.Add( copy );
			Push( mgr, copy );
		}

		#endregion // Surface3DChart
		#endregion // Charts
	}

#pragma warning restore 1591
}
