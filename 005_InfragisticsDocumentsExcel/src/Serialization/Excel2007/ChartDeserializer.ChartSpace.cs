/*
 * Builds an in-memory DrawingML chart space from a chart part's XML, with one static handler per
 * element that the part manager calls as it reads. LoadChartSpace runs first: it makes sure a
 * ChartDeserializer is on the part manager's context stack, reusing one already there, and then
 * pushes an empty CT_ChartSpace. The child handlers look that chart space up with Get, fill in one
 * property, and often push the new child object so deeper elements can attach to it. If no chart
 * space is found, most handlers return and do nothing, so they depend on LoadChartSpace having run
 * first. LoadChartSpace_End attaches the document manager's chart data and stores the finished
 * chart space in the workbook's ChartDeserializationCache under the part's short name.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers; // xmlpartmanagerbase
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers; // workbook part mgr

using Infragistics.Documents.Excel; // workbook
using Infragistics.Documents.Excel.Serialization.XLSX; // XmlPackageDocument
using Infragistics.Documents.OfficeOpenXml.Core; // TypedList
using DML = Infragistics.Documents.Excel.Serialization.XLSX.DML;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	internal partial class ChartDeserializer
	{

		#region Methods
		#region Start

		#region LoadChartSpace_ChartEx

		/// <summary>
		/// Loads a chartex chart space, which is not supported.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadChartSpace_ChartEx(XmlPartManagerBase partManager)
		{
			// The message is the chartex chartSpace namespace URI. Any chart part whose root is a
			// chartex chart space stops here with this exception, and no ChartDeserializer or
			// CT_ChartSpace is pushed.
			throw new InvalidXLSXElementException("http://schemas.microsoft.com/office/drawing/2014/chartex/chartSpace");
		}

		#endregion // LoadChartSpace_ChartEx

		#region LoadChartSpace

		/// <summary>
		/// Loads a chart.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadChartSpace(XmlPartManagerBase partManager)
		{
			// The cast yields null if the part manager is some other kind, and the later member
			// accesses on mgr depend on it being an ObjectModelChartPartManager.
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			// Passing false to Get means a missing deserializer comes back as null, which leads to
			// the creation branch below.
			ChartDeserializer deserializer = Get<ChartDeserializer>(mgr, false);

			// deserializer must be null if on first chart
			if (deserializer == null)
			{
				// The short name of the part being read becomes PartName. LoadChartSpace_End later
				// uses it as the key under which this chart space is cached on the workbook.
				string shortName = SerializationUtils.GetShortPartName(mgr.ExcelDocumentManager.ActivePart.Uri);
				deserializer = new ChartDeserializer() { Workbook = mgr.ExcelDocumentManager.Workbook, PartName = shortName };

				deserializer.Workbook = mgr.ExcelDocumentManager.Workbook;
				// The deserializer is pushed before the chart space, so the stack holds the
				// ChartDeserializer below the CT_ChartSpace. LoadChartSpace_End then finds both
				// with Get.
				partManager.ContextStack.Push(deserializer);
			}

			// DML chartspace
			DML.Chart.CT_ChartSpace chartspace = new DML.Chart.CT_ChartSpace();
			// Every child handler in this file finds its target through this pushed CT_ChartSpace.
			// Until this line runs, those handlers return without effect.
			partManager.ContextStack.Push(chartspace);
		}

		#endregion // LoadChartSpace

		#endregion // Start
		#region End

		#region LoadChartSpace_End

		/// <summary>
		/// End of LoadChartSpace_End.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadChartSpace_End(XmlPartManagerBase partManager)
		{
			// validation
			ObjectModelChartPartManager objmanager = partManager as ObjectModelChartPartManager;
			// This runs at the closing chart space element. Both the deserializer and the chart
			// space must still be findable here for the result to be cached.
			ChartDeserializer deserializer = Get<ChartDeserializer>(objmanager, false);

			// A missing deserializer ends the handler quietly. The chart space is then never
			// cached, and no exception is raised.
			if (deserializer == null)
			{
				// something bad happened.
				return;
			}

			// The chart space pushed by LoadChartSpace is fetched again here. It has been filled
			// in by all the child handlers that ran between start and end.
			DML.Chart.CT_ChartSpace chartspace = Get<DML.Chart.CT_ChartSpace>(partManager, false); 
			if (chartspace == null)
			{
				// something bad happened.
				return;
			}

			// Assign Excel2007ChartData
			chartspace.Excel2007ChartData = objmanager.ExcelDocumentManager.Excel2007ChartData;

			// add to cache
			if (deserializer.Workbook.ChartDeserializationCache == null)
				deserializer.Workbook.ChartDeserializationCache = new ChartDeserializationCache();

			// The workbook cache is created lazily the first time any chart finishes. Entries are
			// keyed by the short part name, so each chart part maps to its own CT_ChartSpace.
			deserializer.Workbook.ChartDeserializationCache._Charts.Add(deserializer.PartName, chartspace);
		} 

		#endregion // LoadChartSpace_End

		#endregion // End
		#region UseOf

		#region LoadDate1904

		/// <summary>
		/// Loads the workbook's Date1904 flag.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadDate1904(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			// Like the other child handlers, this one returns early when no CT_ChartSpace is on
			// the context. The element's value is then left unread by this code.
			DML.Chart.CT_ChartSpace chartspace = Get<DML.Chart.CT_ChartSpace>(mgr, false);
			if (chartspace == null)
				return;

			// The boolean is read in the Chart namespace context and stored as a CT_Boolean
			// wrapper, not as a plain bool.
			Serialization.XLSX.CT_Boolean b = Serialization.XLSX.CT_Boolean.Read(mgr, Serialization.XLSX.ElementNamespaceContext.Chart);
			chartspace.Date1904 = b;
		}

		#endregion // LoadDate1904

		#region LoadLang

		/// <summary>
		/// The default editing language for chart text.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadLang(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			DML.Chart.CT_ChartSpace chartspace = Get<DML.Chart.CT_ChartSpace>(mgr, false);
			if (chartspace == null)
				return;

			string val;
			// Read hands back only the raw language string. It is wrapped in a new
			// CT_TextLanguageID so the chart space holds the element type, not the bare value.
			DML.Chart.CT_TextLanguageID.Read(mgr, out val);
			DML.Chart.CT_TextLanguageID lang = new DML.Chart.CT_TextLanguageID() { Val = val };
			chartspace.Lang = lang;
		}

		#endregion // LoadLang

		#region LoadRoundedCorners

		/// <summary>
		/// Whether to round the corners of the chart border.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadRoundedCorners(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			DML.Chart.CT_ChartSpace chartspace = Get<DML.Chart.CT_ChartSpace>(mgr, false);
			if (chartspace == null)
				return;

			// This is the same read pattern as LoadDate1904. Only the target property differs.
			Serialization.XLSX.CT_Boolean b = Serialization.XLSX.CT_Boolean.Read(mgr, Serialization.XLSX.ElementNamespaceContext.Chart);
			chartspace.RoundedCorners = b;
		}

		#endregion // LoadRoundedCorners

		#region LoadStyle

		/// <summary>
		/// The style of the chart.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadStyle(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			DML.Chart.CT_ChartSpace chartspace = Get<DML.Chart.CT_ChartSpace>(mgr, false);
			if (chartspace == null)
				return;

			byte val;
			// The style value is read as a byte and wrapped in a CT_Style object.
			DML.Chart.CT_Style.Read(mgr, out val);
			DML.Chart.CT_Style style = new DML.Chart.CT_Style() { Val = val };
			chartspace.Style = style;
		}

		#endregion // LoadStyle
		#endregion // UseOf

		#region SeriesAndMapping

		#region LoadClrMapOvr

		/// <summary>
		/// Allow for the ability to overwrite the clrMap element in the theme in the case that the chart has more accents than the theme supports.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadClrMapOvr(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			DML.Chart.CT_ChartSpace chartspace = Get<DML.Chart.CT_ChartSpace>(mgr, false);
			if (chartspace == null)
				return;

			// Twelve color scheme slots are read in a single call. Read's out parameters come in
			// the order bg1, tx1, bg2, tx2, accents 1–6, hlink, folHlink, so the argument order
			// must match that signature and not the order they are declared here.
			DML.ST_ColorSchemeIndex bg1, bg2, folHlink, hlink, tx1, tx2, accent1, accent2, accent3, accent4, accent5, accent6;
			// partManager is passed here rather than mgr. Both refer to the same object, because
			// mgr is only its cast.
			DML.CT_ColorMapping.Read(partManager, out bg1, out tx1, out bg2, out tx2,
										out accent1, out accent2, out accent3, out accent4, out accent5, out accent6, out hlink, out folHlink);
			DML.CT_ColorMapping clrMapOvr = new DML.CT_ColorMapping()
			{
				Accent1 = accent1,
				Accent2 = accent2,
				Accent3 = accent3,
				Accent4 = accent4,
				Accent5 = accent5,
				Accent6 = accent6,
				Bg1 = bg1,
				Bg2 = bg2,
				FolHlink = folHlink,
				Hlink = hlink,
				Tx1 = tx1,
				Tx2 = tx2,
			};
			// The override is attached to the chart space and then pushed. Nested elements or
			// extensions under clrMapOvr can then find it as their context.
			chartspace.ClrMapOvr = clrMapOvr;
			Push(mgr, clrMapOvr);
		}

		#endregion // LoadClrMapOvr

		#region LoadPivotSource

		/// <summary>
		/// Identifier of the PivotTable to which chart part is attached.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadPivotSource(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			DML.Chart.CT_ChartSpace chartspace = Get<DML.Chart.CT_ChartSpace>(mgr, false);
			if (chartspace == null)
				return;

			// The pivot source starts out empty. Only its creation and placement happen here;
			// nested elements fill it later through the pushed object.
			DML.Chart.CT_PivotSource pivotSource = new DML.Chart.CT_PivotSource();
			chartspace.PivotSource = pivotSource;
			// Pushing it makes the CT_PivotSource the context for its children, such as an
			// extension list. LoadExtLst_Chart lists CT_PivotSource among its possible owners for
			// that reason.
			Push(mgr, pivotSource);
		}

		#endregion // LoadPivotSource

		#region LoadProtection

		/// <summary>
		/// General settings for chart protection.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadProtection(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			DML.Chart.CT_ChartSpace chartspace = Get<DML.Chart.CT_ChartSpace>(mgr, false);
			if (chartspace == null)
				return;

			// The protection object starts out empty and is filled by handlers for its child
			// elements once it is pushed.
			DML.Chart.CT_Protection prot = new DML.Chart.CT_Protection();
			chartspace.Protection = prot;
			Push(mgr, prot);
		}

		#endregion // LoadProtection
		#endregion // SeriesAndMapping
		#region Shape

		#region LoadChart

		/// <summary>
		/// Primary chart object.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadChart(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			DML.Chart.CT_ChartSpace chartspace = Get<DML.Chart.CT_ChartSpace>(mgr, false);
			if (chartspace == null)
				return;

			// The primary CT_Chart is created empty and pushed. Elements such as title, plot area
			// and legend can then reach it as their context.
			DML.Chart.CT_Chart ct_chart = new DML.Chart.CT_Chart();
			chartspace.Chart = ct_chart;
			Push(mgr, ct_chart);
		}

		#endregion // LoadChart

		#region LoadSpPr

		/// <summary>
		/// Shape Properties.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadSpPr(XmlPartManagerBase partManager)
		{
			// These are the element types that may own an spPr. The lookup below picks the owner
			// from this list, so an owner type missing from it would never receive its shape
			// properties.
			Type[] plotChain = new Type[]
					{
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ChartSpace),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Title),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PivotFmt),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Marker_Chart),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DLbl),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Surface),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PlotArea),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_AreaSer),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DPt),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Trendline),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_TrendlineLbl),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ErrBars),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DLbls),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ChartLines),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_LineSer),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_UpDownBar),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_RadarSer),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ScatterSer),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PieSer),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_BarSer),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_SurfaceSer),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_BandFmt),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_BubbleSer),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ValAx),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DispUnitsLbl),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_CatAx),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DateAx),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_SerAx),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DTable),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Legend),
					};

			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			// NAMESPACEDEF:  GENERIC
			ST_BlackWhiteMode?  bwMode;
			// Only the bwMode attribute is read here, as a nullable value. An absent attribute
			// leaves BwMode null on the new object.
			CT_ShapeProperties.Read(mgr, out bwMode);
			DML.CT_ShapeProperties_DML spPr = new Documents.Excel.Serialization.XLSX.DML.CT_ShapeProperties_DML() { BwMode = bwMode };

			// The lookup with false returns null instead of failing when none of the listed types
			// is available. For example, an spPr inside a legend, with a CT_Legend found, sets
			// that legend's SpPr.
			ISupportSetProperty target = SerializationUtils.GetISupportSetPropertyImpl(mgr, plotChain, false);
			if (target != null)
			{
				// Assign property to CT_ChartSpace, or CT_Title, CT_Pivot ... 
				target.SetProperty(ElementPropertyIds.SpPr, spPr);
			}
			// spPr is pushed even when no owner was found. Its child elements, such as fills and
			// lines, still have a context to attach to, but the result is not linked to any chart
			// object.
			Push(mgr, spPr);
		}

		#endregion // LoadSpPr

		#region LoadTxPr

		/// <summary>
		/// Text Properties.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadTxPr(XmlPartManagerBase partManager)
		{
			// This list is shorter than the spPr list. Only these types can take text properties,
			// so a txPr under any other element is not assigned.
			Type[] plotChain = new Type[]
					{
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ChartSpace),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Title),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PivotFmt),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DLbl),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_TrendlineLbl),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DLbls),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ValAx),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DispUnitsLbl),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_CatAx),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DateAx),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_SerAx),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DTable),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Legend),
						typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_LegendEntry)
					};

			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			// NAMESPACEDEF:  GENERIC
			DML.CT_TextBody_DML txPr = new DML.CT_TextBody_DML();

			// This is the same owner lookup as LoadSpPr. It sets ElementPropertyIds.TxPr on the
			// first matching implementation the helper returns.
			ISupportSetProperty target = SerializationUtils.GetISupportSetPropertyImpl(mgr, plotChain, false);
			if (target != null)
			{
				// Assign property to CT_ChartSpace, or CT_Title, CT_Pivot ... 
				target.SetProperty(ElementPropertyIds.TxPr, txPr);
			}

			// The text body is pushed whether or not an owner was found, so nested paragraph and
			// body elements are still read into it.
			Push(mgr, txPr);
		}

		#endregion // LoadTxPr

		#endregion // Shape

		#region Specification

		#region LoadExternalData

		/// <summary>
		/// A relationship to an external workbook.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadExternalData(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			string id; bool? autoUpdate;

			// Both the relationship id and the optional autoUpdate flag are read before the chart
			// space check. If no chart space is found, the parsed values are simply discarded.
			DML.Chart.CT_ExternalData.Read(mgr, out autoUpdate, out id);
			DML.Chart.CT_ExternalData extData = new DML.Chart.CT_ExternalData() { Id = id };
			// AutoUpdate is set only when the attribute was present. Otherwise it keeps whatever
			// default CT_ExternalData has, rather than being set to false.
			if (autoUpdate != null)
				extData.AutoUpdate = (Serialization.XLSX.CT_Boolean)autoUpdate.Value;

			DML.Chart.CT_ChartSpace chartspace = Get<DML.Chart.CT_ChartSpace>(mgr, false);
			if (chartspace == null)
				return;

			chartspace.ExternalData = extData;
			Push(mgr, extData);
		}

		#endregion // LoadExternalData

		#region LoadPrintSettings

		/// <summary>
		/// Stores print related settings for a chartsheet.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadPrintSettings(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			// The print settings object is created before the chart space check, then dropped if
			// there is no chart space. It is pushed so child elements such as header/footer or
			// margins can fill it.
			DML.Chart.CT_PrintSettings printSettings = new DML.Chart.CT_PrintSettings();

			DML.Chart.CT_ChartSpace chartspace = Get<DML.Chart.CT_ChartSpace>(mgr, false);
			if (chartspace == null)
				return;

			chartspace.PrintSettings = printSettings;
			Push(mgr, printSettings);
		}

		#endregion // LoadPrintSettings

		#region LoadUserShapes

		/// <summary>
		/// Relationship to the user shapes of the chart space.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadUserShapes(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			// The user shapes element is read as a relationship id. The id is stored as is, and
			// the related drawing part is not resolved here.
			OfficeOpenXml.Core.CT_RelId relId = DML.Chart.DMLChartUtils.Read_CT_RelId(mgr);
			// no validation, just assign.
			DML.Chart.CT_ChartSpace chartspace = Get<DML.Chart.CT_ChartSpace>(mgr, false);
			// Without a chart space, the relationship id read above is discarded and nothing is
			// pushed.
			if (chartspace == null)
				return;

			chartspace.UserShapes = relId;
			Push(mgr, relId);
		}

		#endregion // LoadUserShapes
		#endregion // Specification

		#region Extension

		#region LoadExtLst_Chart

		/// <summary>
		/// Loads the extension list that can occur anywhere under c:chart.
		/// </summary>
		/// <param name="partManager"></param>
		public static void LoadExtLst_Chart(XmlPartManagerBase partManager)
		{
			// An extension list can appear under many chart elements, so this owner list is the
			// widest in the file. It covers the chart space, chart groups, series, axes, data
			// sources and layout types.
			Type[] plotChain = new Type[]
						{
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ChartSpace),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PivotSource),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Chart),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Title),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_StrRef),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_StrData),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Layout),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ManualLayout),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PivotFmt),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Marker_Chart),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DLbl),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_View3D),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Surface),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PlotArea),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_AreaChart),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_AreaSer),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DPt),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Trendline),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_TrendlineLbl),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ErrBars),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_NumRef),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_NumData),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_MultiLvlStrRef),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_MultiLvlStrData),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DLbls),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Area3DChart),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_LineChart),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_LineSer),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_UpDownBars),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Line3DChart),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_StockChart),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_RadarChart),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_RadarSer),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ScatterChart),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ScatterSer),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PieChart),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_PieSer),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Pie3DChart),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DoughnutChart),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_BarChart),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_BarSer),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Bar3DChart),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_OfPieChart),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_SurfaceChart),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_SurfaceSer),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Surface3DChart),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_BubbleChart),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_BubbleSer),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_ValAx),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Scaling),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DispUnits),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_CatAx),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DateAx),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_SerAx),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_DTable),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_Legend),
							typeof(global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart.CT_LegendEntry),
						};

			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;
			// The list is created empty. Its individual extensions are added by handlers for the
			// nested ext elements, which find it through the push below.
			Serialization.XLSX.CT_ExtensionList lst = new Serialization.XLSX.CT_ExtensionList();

			ISupportSetProperty target = SerializationUtils.GetISupportSetPropertyImpl(mgr, plotChain, false);
			// Unlike the spPr and txPr handlers, this one returns without pushing when no owner is
			// found. Handlers for the nested extensions then have no list on the context.
			if (target == null)
				return;

			// Assign property to CT_ChartSpace, or CT_Title, CT_Pivot ... 
			target.SetProperty(ElementPropertyIds.Extensions, lst);
			// The list is pushed only after it is attached to its owner, so each extension read
			// later ends up on that element.
			Push(mgr, lst);
		}

		#endregion // LoadExtLst_Chart
		#endregion // Extension
		#endregion // Methods
	} // end ChartDeserializer
}
