/*
 * Builds the chart object model while an XML chart part is read: each static Load method handles
 * one element, finds the already-built object that should own it, creates or reads the element's
 * value and attaches it. An owner is found in one of two ways: by type with Get, or, when the
 * element may sit under several owner types, through SerializationUtils.GetISupportSetPropertyImpl
 * and a property id. Methods whose element can hold further elements Push the new object. That is
 * how later handlers such as LoadNumCache, LoadFormatCode or LoadLvl find their owner, so the
 * outer element's handler must run first. When no owner is found, a method returns and the element
 * is dropped.
 */
using System;
using Inf = Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	using Infragistics.Documents.Excel.Serialization.XLSX;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
	using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
	using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
	
	internal partial class ChartDeserializer
	{
		/// <summary>
		/// Handles the plus values of an error bar set. A new, empty numeric data source becomes
		/// CT_ErrBars.Plus and is pushed, so the numRef or numLit inside it can attach through
		/// LoadNumRef or LoadNumLit.
		/// </summary>
		public static void LoadPlus( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerT = partManager as ObjectModelChartPartManager;
			Inf.CT_ErrBars errBars = Get<Inf.CT_ErrBars>( partManagerT, false );
			// Without an enclosing error-bar object there is nothing to attach to, so the element
			// is skipped and nothing is pushed.
			if ( null == errBars )
			{
				return;
			}
			Inf.CT_NumDataSource value = new Inf.CT_NumDataSource();
			errBars.Plus = value;
			Push( partManagerT, value );
		}

		/// <summary>
		/// Mirror of LoadPlus for the minus side; only the target property, CT_ErrBars.Minus,
		/// differs.
		/// </summary>
		public static void LoadMinus( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerT = partManager as ObjectModelChartPartManager;
			Inf.CT_ErrBars errBars = Get<Inf.CT_ErrBars>( partManagerT, false );
			if ( null == errBars )
			{
				return;
			}
			Inf.CT_NumDataSource value = new Inf.CT_NumDataSource();
			errBars.Minus = value;
			Push( partManagerT, value );
		}

		/// <summary>
		/// Attaches a numeric cell reference to whichever data source is current, numeric or axis.
		/// Both types accept it through SetProperty with ElementPropertyIds.NumRef, so one handler
		/// serves both parents.
		/// </summary>
		public static void LoadNumRef( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerT = partManager as ObjectModelChartPartManager;

			ISupportSetProperty impl = SerializationUtils.GetISupportSetPropertyImpl( partManagerT,
				new Type[] {
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_NumDataSource ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_AxDataSource ),
				}, false );
			if ( null == impl )
			{
				return;
			}
			Inf.CT_NumRef value = new Inf.CT_NumRef();
			impl.SetProperty( ElementPropertyIds.NumRef, value );
			// Pushed so that LoadNumCache, which looks for a CT_NumRef, can hang the cached values
			// under this reference.
			Push( partManagerT, value );
		}

		/// <summary>
		/// Literal numbers are stored as CT_NumData under NumLit. LoadNumCache uses the same type
		/// for a reference's cache, so LoadFormatCode works for both.
		/// </summary>
		public static void LoadNumLit( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerT = partManager as ObjectModelChartPartManager;

			ISupportSetProperty impl = SerializationUtils.GetISupportSetPropertyImpl( partManagerT,
				new Type[] {
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_NumDataSource ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_AxDataSource ),
				}, false );
			if ( null == impl )
			{
				return;
			}
			// ExtLst and Pt are created as empty lists rather than left null, so the object
			// already holds both collections before any nested element is read.
			Inf.CT_NumData value = new Inf.CT_NumData()
				{
					ExtLst = new System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.CT_Extension>(),
					Pt = new System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_NumVal>(),
				};
			impl.SetProperty( ElementPropertyIds.NumLit, value );
			Push( partManagerT, value );
		}

		public static void LoadNumCache( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerT = partManager as ObjectModelChartPartManager;
			// Requires the CT_NumRef pushed by LoadNumRef; a numCache met without one is ignored.
			Inf.CT_NumRef item = Get<Inf.CT_NumRef>( partManagerT, false );
			if ( null == item )
			{
				return;
			}
			Inf.CT_NumData value = new Inf.CT_NumData()
				{
					ExtLst = new System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.CT_Extension>(),
					Pt = new System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_NumVal>(),
				};
			item.NumCache = value;
			Push( partManagerT, value );
		}

		/// <summary>
		/// Reads the element's own text instead of creating a child object, so nothing is pushed.
		/// The text is stored unchanged; an element whose text is 0.00 ends up with FormatCode
		/// "0.00".
		/// </summary>
		public static void LoadFormatCode( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerT = partManager as ObjectModelChartPartManager;
			// The owner is the CT_NumData created and pushed by either LoadNumLit or LoadNumCache.
			Inf.CT_NumData item = Get<Inf.CT_NumData>( partManagerT, false );
			if ( null == item )
			{
				return;
			}
			string value = partManagerT.XmlReadManager.CurrentElementValue;
			item.FormatCode = value;
		}

		/// <summary>
		/// Multi-level string references only attach to an axis data source, so this uses Get on
		/// CT_AxDataSource rather than the property-id route used by LoadNumRef.
		/// </summary>
		public static void LoadMultiLvlStrRef( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerT = partManager as ObjectModelChartPartManager;
			Inf.CT_AxDataSource item = Get<Inf.CT_AxDataSource>( partManagerT, false );
			if ( null == item )
			{
				return;
			}
			Inf.CT_MultiLvlStrRef value = new Inf.CT_MultiLvlStrRef();
			item.MultiLvlStrRef = value;
			Push( partManagerT, value );
		}

		/// <summary>
		/// Creates string literal data with an empty point list and pushes it, so nested elements
		/// can find it.
		/// </summary>
		public static void LoadStrLit( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerT = partManager as ObjectModelChartPartManager;
			Inf.CT_AxDataSource item = Get<Inf.CT_AxDataSource>( partManagerT, false );
			if ( null == item )
			{
				return;
			}
			Inf.CT_StrData value = new Inf.CT_StrData()
				{
					Pt = new System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_StrVal>(),
				};
			item.StrLit = value;
			Push( partManagerT, value );
		}

		/// <summary>
		/// Second step of the multi-level chain. LoadMultiLvlStrRef must have run so that a
		/// CT_MultiLvlStrRef is available, and the cache pushed here is what LoadLvl needs.
		/// </summary>
		public static void LoadMultiLvlStrCache( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerT = partManager as ObjectModelChartPartManager;
			Inf.CT_MultiLvlStrRef item = Get<Inf.CT_MultiLvlStrRef>( partManagerT, false );
			if ( null == item )
			{
				return;
			}
			Inf.CT_MultiLvlStrData value = new Inf.CT_MultiLvlStrData();
			item.MultiLvlStrCache = value;
			Push( partManagerT, value );
		}

		public static void LoadLvl( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerT = partManager as ObjectModelChartPartManager;
			Inf.CT_MultiLvlStrData item = Get<Inf.CT_MultiLvlStrData>( partManagerT, false );
			if ( null == item )
			{
				return;
			}
			Inf.CT_Lvl value = new Inf.CT_Lvl()
				{
					Pt = new System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_StrVal>(),
				};
			// Levels are appended, not assigned, so several lvl elements under one cache are kept
			// in the order they are read.
			item.Lvl.Add( value );
			Push( partManagerT, value );
		}

		/// <summary>
		/// The flag is read from the current element in the chart namespace and set on the data
		/// labels by property id; the CT_Boolean is then pushed as well.
		/// </summary>
		public static void LoadShowLeaderLines( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerT = partManager as ObjectModelChartPartManager;
			Inf.CT_DLbls dLbls = Get<Inf.CT_DLbls>( partManagerT, false );
			if ( null == dLbls )
			{
				return;
			}
			CT_Boolean value = CT_Boolean.Read( partManagerT, ElementNamespaceContext.Chart );
			dLbls.SetProperty( ElementPropertyIds.ShowLeaderLines, value );
			Push( partManagerT, value );
		}

		/// <summary>
		/// Leader lines get an empty CT_ChartLines that is set on the data labels and pushed so
		/// nested elements can find it.
		/// </summary>
		public static void LoadLeaderLines( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerT = partManager as ObjectModelChartPartManager;
			Inf.CT_DLbls dLbls = Get<Inf.CT_DLbls>( partManagerT, false );
			if ( null == dLbls )
			{
				return;
			}
			Inf.CT_ChartLines value = new Inf.CT_ChartLines();
			dLbls.SetProperty( ElementPropertyIds.LeaderLines, value );
			Push( partManagerT, value );
		}

		/// <summary>
		/// Only the 3D area, line and bar chart types are accepted as owners. The value is read as
		/// an unsigned 16-bit number, so it lies in 0 to 65535, and is wrapped in CT_GapAmount and
		/// set as GapDepth. Nothing is pushed.
		/// </summary>
		public static void LoadGapDepth( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerT = partManager as ObjectModelChartPartManager;

			ISupportSetProperty impl = SerializationUtils.GetISupportSetPropertyImpl( partManagerT,
			new Type[] {
				typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Area3DChart ),
				typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Line3DChart ),
				typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Bar3DChart ),
			}, false );
			if ( null == impl )
			{
				return;
			}
			ushort ui16Val;
			CT_GapAmount.Read( partManagerT, out ui16Val );
			Inf.CT_GapAmount value = new Inf.CT_GapAmount()
				{
					Val = ui16Val,
				};
			impl.SetProperty( ElementPropertyIds.GapDepth, value );
		}

		/// <summary>
		/// Line and stock charts both accept high-low lines through the same property id; the empty
		/// CT_ChartLines is pushed for nested elements.
		/// </summary>
		public static void LoadHiLowLines( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerT = partManager as ObjectModelChartPartManager;

			ISupportSetProperty impl = SerializationUtils.GetISupportSetPropertyImpl( partManagerT,
			new Type[] {
				typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_LineChart ),
				typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_StockChart ),
			}, false );
			if ( null == impl )
			{
				return;
			}
			Inf.CT_ChartLines value = new Inf.CT_ChartLines();
			impl.SetProperty( ElementPropertyIds.HiLowLines, value );
			Push( partManagerT, value );
		}

		/// <summary>
		/// The pushed CT_UpDownBars is the owner that LoadUpBars, LoadDownBars and LoadGapWidth
		/// look for.
		/// </summary>
		public static void LoadUpDownBars( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerT = partManager as ObjectModelChartPartManager;

			ISupportSetProperty impl = SerializationUtils.GetISupportSetPropertyImpl( partManagerT,
			new Type[] {
				typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_LineChart ),
				typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_StockChart ),
			}, false );
			if ( null == impl )
			{
				return;
			}
			Inf.CT_UpDownBars value = new Inf.CT_UpDownBars();
			impl.SetProperty( ElementPropertyIds.UpDownBars, value );
			Push( partManagerT, value );
		}

		/// <summary>
		/// Smooth can sit on a line chart or on a line or scatter series; the boolean is set
		/// directly and not pushed.
		/// </summary>
		public static void LoadSmooth( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerT = partManager as ObjectModelChartPartManager;

			ISupportSetProperty impl = SerializationUtils.GetISupportSetPropertyImpl( partManagerT,
			new Type[] {
				typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_LineChart ),
				typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_LineSer ),
				typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ScatterSer ),
			}, false );
			if ( null == impl )
			{
				return;
			}
			CT_Boolean value = CT_Boolean.Read( partManagerT, ElementNamespaceContext.Chart );
			impl.SetProperty( ElementPropertyIds.Smooth, value );
		}

		/// <summary>
		/// Reads the gap the same way as LoadGapDepth but sets GapWidth on a different set of
		/// owners, including the CT_UpDownBars pushed by LoadUpDownBars.
		/// </summary>
		public static void LoadGapWidth( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerT = partManager as ObjectModelChartPartManager;

			ISupportSetProperty impl = SerializationUtils.GetISupportSetPropertyImpl( partManagerT,
			new Type[] {
				typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_UpDownBars ),
				typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_BarChart ),
				typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Bar3DChart ),
				typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_OfPieChart ),
			}, false );
			if ( null == impl )
			{
				return;
			}
			ushort ui16Val;
			CT_GapAmount.Read( partManagerT, out ui16Val );
			Inf.CT_GapAmount value = new Inf.CT_GapAmount()
				{
					Val = ui16Val,
				};
			impl.SetProperty( ElementPropertyIds.GapWidth, value );
		}

		/// <summary>
		/// Needs the CT_UpDownBars from LoadUpDownBars; the new bar object is stored as UpBars and
		/// pushed for its nested elements.
		/// </summary>
		public static void LoadUpBars( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerT = partManager as ObjectModelChartPartManager;
			Inf.CT_UpDownBars item = Get<Inf.CT_UpDownBars>( partManagerT, false );
			if ( null == item )
			{
				return;
			}
			Inf.CT_UpDownBar value = new Inf.CT_UpDownBar();
			item.UpBars = value;
			Push( partManagerT, value );
		}

		/// <summary>
		/// Same as LoadUpBars but fills DownBars.
		/// </summary>
		public static void LoadDownBars( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerT = partManager as ObjectModelChartPartManager;
			Inf.CT_UpDownBars item = Get<Inf.CT_UpDownBars>( partManagerT, false );
			if ( null == item )
			{
				return;
			}
			Inf.CT_UpDownBar value = new Inf.CT_UpDownBar();
			item.DownBars = value;
			Push( partManagerT, value );
		}

		/// <summary>
		/// Reads the style as an ST_RadarStyle value, wraps it and assigns it straight to the radar
		/// chart found by Get, with no push.
		/// </summary>
		public static void LoadRadarStyle( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerT = partManager as ObjectModelChartPartManager;
			Inf.CT_RadarChart item = Get<Inf.CT_RadarChart>( partManagerT, false );
			if ( null == item )
			{
				return;
			}
			Inf.ST_RadarStyle ui16Val;
			CT_RadarStyle.Read( partManagerT, out ui16Val );
			Inf.CT_RadarStyle value = new Inf.CT_RadarStyle()
				{
					Val = ui16Val,
				};
			item.RadarStyle = value;
		}

		/// <summary>
		/// Same pattern as LoadRadarStyle, for a scatter chart and an ST_ScatterStyle value.
		/// </summary>
		public static void LoadScatterStyle( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerT = partManager as ObjectModelChartPartManager;
			Inf.CT_ScatterChart item = Get<Inf.CT_ScatterChart>( partManagerT, false );
			if ( null == item )
			{
				return;
			}
			Inf.ST_ScatterStyle ui16Val;
			CT_ScatterStyle.Read( partManagerT, out ui16Val );
			Inf.CT_ScatterStyle value = new Inf.CT_ScatterStyle()
				{
					Val = ui16Val,
				};
			item.ScatterStyle = value;
		}

		/// <summary>
		/// X values of scatter and bubble series are an axis data source. Nested numRef, numLit,
		/// strLit or multiLvlStrRef elements can attach to the pushed object, while Y values in
		/// LoadYVal are numeric only.
		/// </summary>
		public static void LoadXVal( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerT = partManager as ObjectModelChartPartManager;

			ISupportSetProperty impl = SerializationUtils.GetISupportSetPropertyImpl( partManagerT,
			new Type[] {
				typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ScatterSer ),
				typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_BubbleSer ),
			}, false );
			if ( null == impl )
			{
				return;
			}
			Inf.CT_AxDataSource value = new Inf.CT_AxDataSource();
			impl.SetProperty( ElementPropertyIds.XVal, value );
			Push( partManagerT, value );
		}

		/// <summary>
		/// Y values of scatter and bubble series get a numeric data source, pushed so LoadNumRef or
		/// LoadNumLit can fill it.
		/// </summary>
		public static void LoadYVal( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerT = partManager as ObjectModelChartPartManager;

			ISupportSetProperty impl = SerializationUtils.GetISupportSetPropertyImpl( partManagerT,
			new Type[] {
				typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ScatterSer ),
				typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_BubbleSer ),
			}, false );
			if ( null == impl )
			{
				return;
			}
			Inf.CT_NumDataSource value = new Inf.CT_NumDataSource();
			impl.SetProperty( ElementPropertyIds.YVal, value );
			Push( partManagerT, value );
		}

		/// <summary>
		/// Pie and doughnut charts accept the first slice angle, read as an unsigned 16-bit value
		/// and set by property id without a push.
		/// </summary>
		public static void LoadFirstSliceAng( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerT = partManager as ObjectModelChartPartManager;

			ISupportSetProperty impl = SerializationUtils.GetISupportSetPropertyImpl( partManagerT,
				new Type[] {
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PieChart ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DoughnutChart ),
				}, false );
			if ( null == impl )
			{
				return;
			}
			ushort ui16Val;
			CT_FirstSliceAng.Read( partManagerT, out ui16Val );
			Inf.CT_FirstSliceAng value = new Inf.CT_FirstSliceAng()
				{
					Val = ui16Val,
				};
			impl.SetProperty( ElementPropertyIds.FirstSliceAng, value );
		}

		/// <summary>
		/// Hole size is only taken by doughnut charts. It is read into a byte, so its value lies in
		/// 0 to 255.
		/// </summary>
		public static void LoadHoleSize( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerT = partManager as ObjectModelChartPartManager;
			Inf.CT_DoughnutChart item = Get<Inf.CT_DoughnutChart>( partManagerT, false );
			if ( null == item )
			{
				return;
			}
			byte ui8Val;
			CT_HoleSize.Read( partManagerT, out ui8Val );
			Inf.CT_HoleSize value = new Inf.CT_HoleSize()
				{
					Val = ui8Val,
				};
			item.HoleSize = value;
		}

		/// <summary>
		/// The direction is read as an ST_BarDir value and stored under
		/// ElementPropertyIds.BarDirection on either bar chart type.
		/// </summary>
		public static void LoadBarDir( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerT = partManager as ObjectModelChartPartManager;

			ISupportSetProperty impl = SerializationUtils.GetISupportSetPropertyImpl( partManagerT,
				new Type[] {
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_BarChart ),
					typeof( Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Bar3DChart ),
				}, false );
			if ( null == impl )
			{
				return;
			}
			Inf.ST_BarDir ui16Val;
			CT_BarDir.Read( partManagerT, out ui16Val );
			Inf.CT_BarDir value = new Inf.CT_BarDir()
				{
					Val = ui16Val,
				};
			impl.SetProperty( ElementPropertyIds.BarDirection, value );
		}

		/// <summary>
		/// Overlap is read as a signed byte, so values from -128 to 127 fit. Only a 2D CT_BarChart
		/// is accepted as owner, unlike LoadBarDir and LoadGapWidth, which also take CT_Bar3DChart.
		/// </summary>
		public static void LoadOverlap( XmlPartManagerBase partManager )
		{
			ObjectModelChartPartManager partManagerT = partManager as ObjectModelChartPartManager;
			Inf.CT_BarChart item = Get<Inf.CT_BarChart>( partManagerT, false );
			if ( null == item )
			{
				return;
			}
			sbyte i8Val;
			CT_Overlap.Read( partManagerT, out i8Val );
			Inf.CT_Overlap value = new Inf.CT_Overlap()
				{
					Val = i8Val,
				};
			item.Overlap = value;
		}
	}
}
