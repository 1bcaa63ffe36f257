/*
 * Handlers that build the chart object model while a chart XML part is read. Each handler finds an
 * enclosing object through Get or SerializationUtils.GetISupportSetPropertyImpl, creates a new CT_
 * model object, and attaches it to that parent. Most handlers then Push the new object, which is
 * how later handlers find their parent: a CT_BubbleChart pushed by LoadBubbleChart is what
 * TryLoad_CT_BubbleSer later looks up. When no matching parent is found, a handler returns without
 * creating or reading anything, so an element in an unexpected place is dropped.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	internal partial class ChartDeserializer
	{
		#region Methods

		#region LoadBubbleChart
		/// <summary>
		/// Needs a CT_PlotArea as parent. The Ser, AxId and ExtLst lists start empty so that later
		/// handlers can append to them directly; TryLoad_CT_BubbleSer calls Ser.Add on this object.
		/// </summary>
		public static void LoadBubbleChart( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_PlotArea plotArea = Get<CT_PlotArea>( pm, false );
			if ( plotArea == null ) return;
			CT_BubbleChart chart = new CT_BubbleChart()
			{
				ExtLst = new List<CT_Extension>(),
				Ser = new List<CT_BubbleSer>(),
				AxId = new List<CT_UnsignedInt>()
			};

			// The chart is stored twice: as the plot area's dedicated BubbleChart and in its
			// general Charts collection.
			plotArea.BubbleChart = chart;

			plotArea.Charts.Add( chart );
			// Pushed so that the ser and dLbls handlers below can find this chart as their parent.
			Push( pm, chart );
		}
		#endregion

		#region LoadValAx
		/// <summary>
		/// Axes are appended to plotArea.Axes in the order they are read, so a plot area can
		/// collect several axes of mixed kinds. LoadCatAx, LoadDateAx and LoadSerAx follow the same
		/// steps with their own axis types.
		/// </summary>
		public static void LoadValAx( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_PlotArea plotArea = Get<CT_PlotArea>( pm, false );
			if ( plotArea == null ) return;
			
			CT_ValAx axis = new CT_ValAx();

			plotArea.Axes.Add( axis );
			Push( pm, axis );
		}
		#endregion

		#region LoadCatAx
		/// <summary>
		/// Category axis: the same steps as LoadValAx, with a CT_CatAx.
		/// </summary>
		public static void LoadCatAx( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_PlotArea plotArea = Get<CT_PlotArea>( pm, false );
			if ( plotArea == null ) return;

			CT_CatAx axis = new CT_CatAx();

			plotArea.Axes.Add( axis );
			Push( pm, axis );
		}
		#endregion

		#region LoadDateAx
		/// <summary>
		/// Date axis: the same steps as LoadValAx, with a CT_DateAx.
		/// </summary>
		public static void LoadDateAx( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_PlotArea plotArea = Get<CT_PlotArea>( pm, false );
			if ( plotArea == null ) return;

			CT_DateAx axis = new CT_DateAx();

			plotArea.Axes.Add( axis );
			Push( pm, axis );
		}
		#endregion

		#region LoadSerAx
		/// <summary>
		/// Series axis: the same steps as LoadValAx, with a CT_SerAx.
		/// </summary>
		public static void LoadSerAx( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_PlotArea plotArea = Get<CT_PlotArea>( pm, false );
			if ( plotArea == null ) return;

			CT_SerAx axis = new CT_SerAx();

			plotArea.Axes.Add( axis );
			Push( pm, axis );
		}
		#endregion

		#region LoadDTable
		public static void LoadDTable( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			CT_PlotArea plotArea = Get<CT_PlotArea>( pm, false );
			if ( plotArea == null ) return;
			// A plot area holds a single data table, so a second dTable element replaces the
			// object assigned by the first.
			CT_DTable dTable = new CT_DTable();

			plotArea.DTable = dTable;
			Push( pm, dTable );
		}
		#endregion

		#region LoadGrouping
		/// <summary>
		/// The grouping element is read with one of two value types, depending on which chart
		/// encloses it. Bar charts are checked first and read an ST_BarGrouping; area and line
		/// charts read an ST_Grouping. Both results are stored under the same Grouping749 property
		/// id. If neither kind of parent is found, the element's value is never read.
		/// </summary>
		public static void LoadGrouping( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			Type[] types = new Type[]
			{
				typeof( CT_BarChart ),
				typeof( CT_Bar3DChart )
			};
			// Only bar and 3D bar charts match here, which chooses the ST_BarGrouping reader.
			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl( pm, types, false );
			if ( parent != null )
			{
				ST_BarGrouping value;
				CT_BarGrouping.Read( pm, out value );
				CT_BarGrouping grouping = new CT_BarGrouping()
				{
					Val = value
				};
				parent.SetProperty( ElementPropertyIds.Grouping749, grouping );
			}
			else
			{
				// Reached only when no bar chart matched. The same variable is reused for the area
				// and line chart lookup.
				types = new Type[]
				{
					typeof(CT_AreaChart),
					typeof(CT_Area3DChart),
					typeof(CT_LineChart),
					typeof(CT_Line3DChart),
				};
				parent = SerializationUtils.GetISupportSetPropertyImpl( pm, types, false );
				if ( parent != null )
				{
					ST_Grouping value;
					CT_Grouping.Read( pm, out value );
					CT_Grouping grouping = new CT_Grouping()
					{
						Val = value
					};
					parent.SetProperty( ElementPropertyIds.Grouping749, grouping );
				}
			}
		}
		#endregion

		#region LoadVaryColors
		/// <summary>
		/// Every chart family listed here takes varyColors. For example, inside a CT_PieChart the
		/// flag is read as a CT_Boolean in the chart namespace and set through VaryColors1833;
		/// outside these types it is skipped.
		/// </summary>
		public static void LoadVaryColors( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			Type[] types = new Type[]
			{
				typeof(CT_AreaChart),
				typeof(CT_Area3DChart),
				typeof(CT_LineChart),
				typeof(CT_Line3DChart),
				typeof(CT_RadarChart),
				typeof(CT_ScatterChart),
				typeof(CT_PieChart),
				typeof(CT_Pie3DChart),
				typeof(CT_DoughnutChart),
				typeof(CT_BarChart),
				typeof(CT_Bar3DChart),
				typeof(CT_OfPieChart),
				typeof(CT_BubbleChart)
			};
			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl( pm, types, false );
			if ( parent == null )
				return;
			CT_Boolean varyColors = CT_Boolean.Read( pm, ElementNamespaceContext.Chart );
			parent.SetProperty( ElementPropertyIds.VaryColors1833, varyColors );
		}
		#endregion

		#region LoadSer
		/// <summary>
		/// One ser element can belong to many chart kinds, so each TryLoad method probes for its
		/// own parent type in a fixed order, and the first match creates the series. When nothing
		/// matches, including the surface check, no series is created. Because the order is fixed,
		/// a parent that matched an earlier probe would never reach a later one.
		/// </summary>
		public static void LoadSer( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			if ( TryLoad_CT_AreaSer( pm ) )
				return;
			if ( TryLoad_CT_BarSer( pm ) )
				return;
			if ( TryLoad_CT_BubbleSer( pm ) )
				return;
			if ( TryLoad_CT_LineSer( pm ) )
				return;
			if ( TryLoad_CT_PieSer( pm ) )
				return;
			if ( TryLoad_CT_RadarSer( pm ) )
				return;
			if ( TryLoad_CT_ScatterSer( pm ) )
				return;
			TryLoad_CT_SurfaceSer( pm );
		}

		#region TryLoad_CT_AreaSer
		/// <summary>
		/// Matches 2D or 3D area charts. The series is attached through SetProperty with the
		/// Ser1446 id, so the same code serves either parent type.
		/// </summary>
		private static bool TryLoad_CT_AreaSer( XmlPartManagerBase pm )
		{
			Type[] types = new Type[]
			{
				typeof(CT_AreaChart),
				typeof(CT_Area3DChart)
			};
			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl( pm, types, false );
			if ( parent == null )
				return false;

			// The DPt, Trendline, ErrBars and ExtLst lists start empty so that the series' child
			// elements can be appended to them.
			CT_AreaSer areaSer = new CT_AreaSer()
			{
				DPt = new List<CT_DPt>(),
				Trendline = new List<CT_Trendline>(),
				ErrBars = new List<CT_ErrBars>(),
				ExtLst = new List<CT_Extension>(),
				ParentChart = parent as IChart
			};
			parent.SetProperty( ElementPropertyIds.Ser1446, areaSer );
			Push( pm, areaSer );
			return true;
		}
		#endregion //TryLoad_CT_AreaSer

		#region TryLoad_CT_BarSer
		/// <summary>
		/// Bar series have no ErrBars list, unlike area series; only DPt, ExtLst and Trendline are
		/// created.
		/// </summary>
		private static bool TryLoad_CT_BarSer( XmlPartManagerBase pm )
		{
			Type[] types = new Type[]
			{
				typeof(CT_BarChart),
				typeof(CT_Bar3DChart)
			};
			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl( pm, types, false );
			if ( parent == null )
				return false;

			CT_BarSer barSer = new CT_BarSer()
			{
				DPt = new List<CT_DPt>(),
				ExtLst = new List<CT_Extension>(),
				Trendline = new List<CT_Trendline>(),
				ParentChart = parent as IChart
			};
			parent.SetProperty( ElementPropertyIds.Ser1446, barSer );
			Push( pm, barSer );
			return true;
		}
		#endregion
		#region TryLoad_CT_BubbleSer
		/// <summary>
		/// Unlike the SetProperty-based probes, this one looks up the concrete CT_BubbleChart and
		/// adds to its Ser list. That list is the one created in LoadBubbleChart.
		/// </summary>
		private static bool TryLoad_CT_BubbleSer( XmlPartManagerBase pm )
		{
			CT_BubbleChart parent = Get<CT_BubbleChart>( pm, false );
			if ( parent == null )
				return false;

			CT_BubbleSer bubbleSer = new CT_BubbleSer()
			{
				DPt = new List<CT_DPt>(),
				ExtLst = new List<CT_Extension>(),
				Trendline = new List<CT_Trendline>(),
				ErrBars = new List<CT_ErrBars>(),
				ParentChart = parent
			};
			parent.Ser.Add( bubbleSer );
			Push( pm, bubbleSer );
			return true;
		}
		#endregion
		#region TryLoad_CT_LineSer
		/// <summary>
		/// CT_StockChart is included here, so series inside a stock chart are loaded as CT_LineSer.
		/// </summary>
		private static bool TryLoad_CT_LineSer( XmlPartManagerBase pm )
		{
			Type[] types = new Type[]
			{
				typeof(CT_LineChart),
				typeof(CT_Line3DChart),
				typeof(CT_StockChart)
			};
			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl( pm, types, false );
			if ( parent == null )
				return false;

			CT_LineSer lineSer = new CT_LineSer()
			{
				DPt = new List<CT_DPt>(),
				ExtLst = new List<CT_Extension>(),
				Trendline = new List<CT_Trendline>(),
				ParentChart = parent as IChart
			};
			parent.SetProperty( ElementPropertyIds.Ser1446, lineSer );
			Push( pm, lineSer );
			return true;
		}
		#endregion
		#region TryLoad_CT_PieSer
		/// <summary>
		/// Covers pie, 3D pie, doughnut and of-pie charts; pie series get only DPt and ExtLst
		/// lists.
		/// </summary>
		private static bool TryLoad_CT_PieSer( XmlPartManagerBase pm )
		{
			Type[] types = new Type[]
			{
				typeof(CT_PieChart),
				typeof(CT_Pie3DChart),
				typeof(CT_DoughnutChart),
				typeof(CT_OfPieChart)
			};
			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl( pm, types, false );
			if ( parent == null )
				return false;

			CT_PieSer pieSer = new CT_PieSer()
			{
				DPt = new List<CT_DPt>(),
				ExtLst = new List<CT_Extension>(),
				ParentChart = parent as IChart
			};
			parent.SetProperty( ElementPropertyIds.Ser1446, pieSer );
			Push( pm, pieSer );
			return true;
		}
		#endregion
		#region TryLoad_CT_RadarSer
		/// <summary>
		/// Like the bubble case, this adds straight to the radar chart's Ser list instead of using
		/// SetProperty.
		/// </summary>
		private static bool TryLoad_CT_RadarSer( XmlPartManagerBase pm )
		{
			CT_RadarChart parent = Get<CT_RadarChart>( pm, false );
			if ( parent == null )
				return false;

			CT_RadarSer radarSer = new CT_RadarSer()
			{
				DPt = new List<CT_DPt>(),
				ExtLst = new List<CT_Extension>(),
				ParentChart = parent
			};
			parent.Ser.Add( radarSer );
			Push( pm, radarSer );
			return true;
		}
		#endregion
		#region TryLoad_CT_ScatterSer
		/// <summary>
		/// Scatter series are the only ones besides area and bubble that get an ErrBars list here.
		/// </summary>
		private static bool TryLoad_CT_ScatterSer( XmlPartManagerBase pm )
		{
			CT_ScatterChart parent = Get<CT_ScatterChart>( pm, false );
			if ( parent == null )
				return false;

			CT_ScatterSer scatterSer = new CT_ScatterSer()
			{
				DPt = new List<CT_DPt>(),
				ExtLst = new List<CT_Extension>(),
				ErrBars = new List<CT_ErrBars>(),
				Trendline = new List<CT_Trendline>(),
				ParentChart = parent
			};
			parent.Ser.Add( scatterSer );
			Push( pm, scatterSer );
			return true;
		}
		#endregion
		#region TryLoad_CT_SurfaceSer
		/// <summary>
		/// The last probe in LoadSer; its return value is ignored there. Surface series only get an
		/// ExtLst list.
		/// </summary>
		private static bool TryLoad_CT_SurfaceSer( XmlPartManagerBase pm )
		{
			Type[] types = new Type[]
			{
				typeof(CT_SurfaceChart),
				typeof(CT_Surface3DChart),
			};
			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl( pm, types, false );
			if ( parent == null )
				return false;

			CT_SurfaceSer surfaceSer = new CT_SurfaceSer()
			{
				ExtLst = new List<CT_Extension>(),
				ParentChart = parent as IChart
			};
			parent.SetProperty( ElementPropertyIds.Ser1446, surfaceSer );
			Push( pm, surfaceSer );
			return true;
		}
		#endregion
		#endregion //LoadSer

		#region LoadDLbls
		/// <summary>
		/// The allowed parents include both chart types and series types, such as CT_BarChart and
		/// CT_BarSer. The labels therefore attach either to a whole chart or to a single series,
		/// whichever lookup GetISupportSetPropertyImpl returns. They are pushed so that nested
		/// label elements can be attached to this object.
		/// </summary>
		public static void LoadDLbls( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			Type[] types = new Type[]
			{
				typeof(CT_AreaChart),
				typeof(CT_AreaSer),
				typeof(CT_Area3DChart),
				typeof(CT_LineChart),
				typeof(CT_LineSer),
				typeof(CT_Line3DChart),
				typeof(CT_StockChart),
				typeof(CT_RadarChart),
				typeof(CT_RadarSer),
				typeof(CT_ScatterChart),
				typeof(CT_ScatterSer),
				typeof(CT_PieChart),
				typeof(CT_PieSer),
				typeof(CT_Pie3DChart),
				typeof(CT_DoughnutChart),
				typeof(CT_BarChart),
				typeof(CT_BarSer),
				typeof(CT_Bar3DChart),
				typeof(CT_OfPieChart),
				typeof(CT_BubbleChart),
				typeof(CT_BubbleSer)
			};
			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl( pm, types, false );
			if ( parent == null )
				return;
			CT_DLbls dLbls = new CT_DLbls();
			parent.SetProperty( ElementPropertyIds.DLbls406, dLbls );
			Push( pm, dLbls );
		}
		#endregion

		#region LoadDropLines
		/// <summary>
		/// Only area, line and stock charts accept dropLines. The CT_ChartLines object is set under
		/// DropLines543 and pushed to receive its child elements.
		/// </summary>
		public static void LoadDropLines( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager pm = partManager as ObjectModelChartPartManager;
			Type[] types = new Type[]
			{
				typeof(CT_AreaChart),
				typeof(CT_Area3DChart),
				typeof(CT_LineChart),
				typeof(CT_Line3DChart),
				typeof(CT_StockChart)
			};
			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl( pm, types, false );
			if ( parent == null )
				return;
			CT_ChartLines dropLines = new CT_ChartLines();
			parent.SetProperty( ElementPropertyIds.DropLines543, dropLines );
			Push( pm, dropLines );
		}
		#endregion

		#endregion //Methods
	}
}
