/*
 * Handlers that turn DrawingML text and line elements, and ChartEx plot-area and series elements,
 * into object-model instances while a chartex part is read. Each handler casts the part manager,
 * fetches the enclosing object of the type it expects through Get<T>, and returns without effect
 * when none is found. It then reads or creates the child object, attaches it to that parent, and
 * passes it to Push when the element has nested content. Pushed and fetched types line up, so a
 * parent's handler must run first: LoadCustDash pushes the CT_DashStopList that LoadDs fetches,
 * and LoadHlinkClick pushes the CT_Hyperlink that LoadSnd fetches.
 */
using System;

using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;


namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	internal partial class ChartExDeserializer
	{
		#region DML Tag Handlers

		/// <summary>
		/// Attaches a font read from the ea element to the current character properties. It is not
		/// pushed because nothing nested in ea is handled against it.
		/// </summary>
		public static void LoadEa(XmlPartManagerBase partManager)
		{
			var omPartManager = partManager as ObjectModelChartExPartManager;

			var f = Get<CT_TextCharacterProperties_DML>(omPartManager, true);
			if (f == null) return;

			// Ea, Cs and Sym share one font reader; only the qualified element name passed here
			// tells them apart, so it must match the slot being filled.
			var ea = DMLUtils.Read_CT_TextFont(omPartManager, "http://purl.oclc.org/ooxml/drawingml/main/ea");
			f.Ea = ea;
		}

		public static void LoadCs(XmlPartManagerBase partManager)
		{
			var omPartManager = partManager as ObjectModelChartExPartManager;

			var f = Get<CT_TextCharacterProperties_DML>(omPartManager, true);
			if (f == null) return;

			var cs = DMLUtils.Read_CT_TextFont(omPartManager, "http://purl.oclc.org/ooxml/drawingml/main/cs");
			f.Cs = cs;
		}

		/// <summary>
		/// Same pattern as LoadEa and LoadCs, filling the Sym slot instead.
		/// </summary>
		public static void LoadSym(XmlPartManagerBase partManager)
		{
			var omPartManager = partManager as ObjectModelChartExPartManager;

			var f = Get<CT_TextCharacterProperties_DML>(omPartManager, true);
			if (f == null) return;

			var sym = DMLUtils.Read_CT_TextFont(omPartManager, "http://purl.oclc.org/ooxml/drawingml/main/sym");
			f.Sym = sym;
		}

		/// <summary>
		/// The hyperlink is pushed after it is attached so that a nested snd element, handled by
		/// LoadSnd, can find it via Get&lt;CT_Hyperlink&gt;.
		/// </summary>
		public static void LoadHlinkClick(XmlPartManagerBase partManager)
		{
			var omPartManager = partManager as ObjectModelChartExPartManager;

			var f = Get<CT_TextCharacterProperties_DML>(omPartManager, true);
			if (f == null) return;

			var hlinkClick = DMLUtils.Read_CT_Hyperlink(omPartManager, "http://purl.oclc.org/ooxml/drawingml/main/hlinkClick");
			f.HlinkClick = hlinkClick;

			Push(omPartManager, hlinkClick);
		}

		/// <summary>
		/// Mirrors LoadHlinkClick for the mouse-over slot, and also pushes the hyperlink so LoadSnd
		/// can reach it.
		/// </summary>
		public static void LoadHlinkMouseOver(XmlPartManagerBase partManager)
		{
			var omPartManager = partManager as ObjectModelChartExPartManager;

			var f = Get<CT_TextCharacterProperties_DML>(omPartManager, true);
			if (f == null) return;

			var hlinkMouseOver = DMLUtils.Read_CT_Hyperlink(omPartManager, "http://purl.oclc.org/ooxml/drawingml/main/hlinkMouseOver");
			f.HlinkMouseOver = hlinkMouseOver;

			Push(omPartManager, hlinkMouseOver);
		}

		/// <summary>
		/// Stores the preset dash under Group_Dash, the same group LoadCustDash writes its CustDash
		/// into.
		/// </summary>
		public static void LoadPrstDash(XmlPartManagerBase partManager)
		{
			var omPartManager = partManager as ObjectModelChartExPartManager;

			var f = Get<CT_LineProperties_DML>(omPartManager, true);
			if (f == null) return;

			var prstDash = DMLUtils.Read_CT_PresetLineDashProperties(omPartManager);
			f.Group_Dash.PrstDash = prstDash;
		}

		public static void LoadCustDash(XmlPartManagerBase partManager)
		{
			var omPartManager = partManager as ObjectModelChartExPartManager;

			var f = Get<CT_LineProperties_DML>(omPartManager, true);
			if (f == null) return;

			// The list starts empty; each nested ds element is appended to it later by LoadDs,
			// which depends on this object having been pushed.
			var custDash = new CT_DashStopList();
			f.Group_Dash.CustDash = custDash;

			Push(omPartManager, custDash);
		}

		/// <summary>
		/// Round, Bevel and Miter each fill their own slot under Group_Join; Round and Bevel carry
		/// no attributes, so an empty instance records the choice.
		/// </summary>
		public static void LoadRound(XmlPartManagerBase partManager)
		{
			var omPartManager = partManager as ObjectModelChartExPartManager;

			var f = Get<CT_LineProperties_DML>(omPartManager, true);
			if (f == null) return;

			var round = new CT_LineJoinRound();
			f.Group_Join.Round = round;
		}

		public static void LoadBevel(XmlPartManagerBase partManager)
		{
			var omPartManager = partManager as ObjectModelChartExPartManager;

			var f = Get<CT_LineProperties_DML>(omPartManager, true);
			if (f == null) return;

			var bevel = new CT_LineJoinBevel();
			f.Group_Join.Bevel = bevel;
		}

		/// <summary>
		/// Unlike Round and Bevel, the miter join has attributes, so it is read through DMLUtils
		/// instead of constructed empty.
		/// </summary>
		public static void LoadMiter(XmlPartManagerBase partManager)
		{
			var omPartManager = partManager as ObjectModelChartExPartManager;

			var f = Get<CT_LineProperties_DML>(omPartManager, true);
			if (f == null) return;

			var miter = DMLUtils.Read_CT_LineJoinMiterProperties(omPartManager);
			f.Group_Join.Miter = miter;
		}

		/// <summary>
		/// HeadEnd and TailEnd use the same line-end reader and differ only in the property they
		/// assign.
		/// </summary>
		public static void LoadHeadEnd(XmlPartManagerBase partManager)
		{
			var omPartManager = partManager as ObjectModelChartExPartManager;

			var f = Get<CT_LineProperties_DML>(omPartManager, true);
			if (f == null) return;

			var headEnd = DMLUtils.Read_CT_LineEndProperties(omPartManager);
			f.HeadEnd = headEnd;
		}

		public static void LoadTailEnd(XmlPartManagerBase partManager)
		{
			var omPartManager = partManager as ObjectModelChartExPartManager;

			var f = Get<CT_LineProperties_DML>(omPartManager, true);
			if (f == null) return;

			var tailEnd = DMLUtils.Read_CT_LineEndProperties(omPartManager);
			f.TailEnd = tailEnd;
		}

		/// <summary>
		/// Each ds element adds one stop, so stops keep document order and duplicates are kept as
		/// separate entries.
		/// </summary>
		public static void LoadDs(XmlPartManagerBase partManager)
		{
			var omPartManager = partManager as ObjectModelChartExPartManager;

			var f = Get<CT_DashStopList>(omPartManager, true);
			if (f == null) return;

			var dashStop = DMLUtils.Read_CT_DashStop(omPartManager);
			f.Ds.Add(dashStop);
		}

		/// <summary>
		/// Only reachable when a hyperlink was pushed by LoadHlinkClick or LoadHlinkMouseOver;
		/// otherwise the sound is dropped by the null check.
		/// </summary>
		public static void LoadSnd(XmlPartManagerBase partManager)
		{
			var omPartManager = partManager as ObjectModelChartExPartManager;

			var f = Get<CT_Hyperlink>(omPartManager, true);
			if (f == null) return;

			var snd = DMLUtils.Read_CT_EmbeddedWAVAudioFile(omPartManager);
			f.Snd = snd;
		}

		public static void LoadPPr(XmlPartManagerBase partManager)
		{
			// A pPr may belong to either of these parent kinds; the lookup takes whichever
			// acceptor type it finds.
			var acceptorTypes = new[] {
				typeof(CT_TextParagraph_DML),
				typeof(CT_TextField) };

			var omPartManager = partManager as ObjectModelChartExPartManager;

			// The properties are read before the parent lookup and pushed unconditionally, so when
			// no acceptor is found they are still pushed for nested elements to fill, but are
			// attached to nothing.
			var textParagraphProperties = CT_TextParagraphProperties_DML.Read(omPartManager);
			var f = SerializationUtils.GetISupportSetPropertyImpl(omPartManager, acceptorTypes, false);
			if (f != null)
				f.SetProperty(ElementPropertyIds.pPr_CT_TextParagraph_DML, textParagraphProperties);

			Push(omPartManager, textParagraphProperties);
		}

		/// <summary>
		/// Creates an empty run and pushes it so that the nested rPr and t elements can fill it
		/// through LoadRPr and LoadT.
		/// </summary>
		public static void LoadR(XmlPartManagerBase partManager)
		{
			var omPartManager = partManager as ObjectModelChartExPartManager;

			var parentElement = Get<CT_TextParagraph_DML>(omPartManager, true);
			if (parentElement == null) return;

			var regularTextRun = new CT_RegularTextRun_DML();
			parentElement.SetProperty(ElementPropertyIds.r_CT_RegularTextRun_DML, regularTextRun);

			Push(omPartManager, regularTextRun);
		}

		/// <summary>
		/// Line breaks are pushed because LoadRPr lists CT_TextLineBreak as an acceptor for
		/// character properties.
		/// </summary>
		public static void LoadBr(XmlPartManagerBase partManager)
		{
			var omPartManager = partManager as ObjectModelChartExPartManager;

			var parentElement = Get<CT_TextParagraph_DML>(omPartManager, true);
			if (parentElement == null) return;

			var textLineBreak = new CT_TextLineBreak();
			parentElement.SetProperty(ElementPropertyIds.br_CT_TextLineBreak, textLineBreak);

			Push(omPartManager, textLineBreak);
		}

		/// <summary>
		/// The id and type attributes are read first so the field is built complete before being
		/// attached and pushed for its nested pPr, rPr and t.
		/// </summary>
		public static void LoadFld(XmlPartManagerBase partManager)
		{
			var omPartManager = partManager as ObjectModelChartExPartManager;

			var parentElement = Get<CT_TextParagraph_DML>(omPartManager, true);
			if (parentElement == null) return;

			string id, type;
			CT_TextField.Read(omPartManager, out id, out type);
			var textField = new CT_TextField { Id = id, Type = type };
			parentElement.SetProperty(ElementPropertyIds.fld_CT_TextField, textField);

			Push(omPartManager, textField);
		}

		/// <summary>
		/// Pushing these properties lets nested font and hyperlink elements, whose handlers fetch
		/// CT_TextCharacterProperties_DML, attach to the end-of-paragraph properties.
		/// </summary>
		public static void LoadEndParaRPr(XmlPartManagerBase partManager)
		{
			var omPartManager = partManager as ObjectModelChartExPartManager;

			var f = Get<CT_TextParagraph_DML>(omPartManager, true);
			if (f == null) return;

			var endParaRPr = CT_TextCharacterProperties_DML.Read(omPartManager, "http://purl.oclc.org/ooxml/drawingml/main/endParaRPr");
			f.EndParaRPr = endParaRPr;

			Push(omPartManager, endParaRPr);
		}

		/// <summary>
		/// Character properties can sit under a run, a line break or a field; as in LoadPPr, they
		/// are pushed even when no acceptor is found.
		/// </summary>
		public static void LoadRPr(XmlPartManagerBase partManager)
		{
			var acceptorTypes = new[] {
				typeof(CT_RegularTextRun_DML),
				typeof(CT_TextLineBreak),
				typeof(CT_TextField) };

			var omPartManager = partManager as ObjectModelChartExPartManager;

			var textCharacterProperties = CT_TextCharacterProperties_DML.Read(omPartManager, "http://purl.oclc.org/ooxml/drawingml/main/rPr");
			var f = SerializationUtils.GetISupportSetPropertyImpl(omPartManager, acceptorTypes, false);
			if (f != null)
				f.SetProperty(ElementPropertyIds.rPr_CT_TextCharacterProperties, textCharacterProperties);

			Push(omPartManager, textCharacterProperties);
		}

		/// <summary>
		/// Text goes only to runs and fields; a line break has no text slot, so it is not listed
		/// here.
		/// </summary>
		public static void LoadT(XmlPartManagerBase partManager)
		{
			var acceptorTypes = new[] {
				typeof(CT_RegularTextRun_DML),
				typeof(CT_TextField) };

			var omPartManager = partManager as ObjectModelChartExPartManager;

			// The element's text value is read straight from the XML reader and stored unchanged;
			// t has no nested handlers, so nothing is pushed.
			var value = partManager.XmlReadManager.CurrentElementValue;
			var f = SerializationUtils.GetISupportSetPropertyImpl(omPartManager, acceptorTypes, false);
			if (f != null)
				f.SetProperty(ElementPropertyIds.t, value);
		}

		#endregion // DML Tag Handlers

		#region ChartEx Tag Handlers

		/// <summary>
		/// The region is pushed because LoadPlotSurface and LoadSeries fetch CT_PlotAreaRegion as
		/// their parent.
		/// </summary>
		public static void LoadPlotAreaRegion(XmlPartManagerBase partManager)
		{
			var omPartManager = partManager as ObjectModelChartExPartManager;

			var plotAreaEx = Get<CT_PlotAreaEx>(omPartManager, true);
			if (plotAreaEx == null) return;

			var plotAreaRegion = new CT_PlotAreaRegion();
			plotAreaEx.PlotAreaRegion = plotAreaRegion;

			Push(omPartManager, plotAreaRegion);
		}

		/// <summary>
		/// Axes hang off CT_PlotAreaEx, not the region, and are appended in document order.
		/// </summary>
		public static void LoadAxis(XmlPartManagerBase partManager)
		{
			var omPartManager = partManager as ObjectModelChartExPartManager;

			var plotAreaEx = Get<CT_PlotAreaEx>(omPartManager, true);
			if (plotAreaEx == null) return;

			uint id;
			// Hidden is nullable, so the reader can leave it unset rather than forcing false.
			bool? hidden;
			CT_Axis.Read(omPartManager, out id, out hidden);
			var axis = new CT_Axis { Id = id, Hidden = hidden };
			plotAreaEx.Axes.Add(axis);

			Push(omPartManager, axis);
		}

		public static void LoadPlotSurface(XmlPartManagerBase partManager)
		{
			var omPartManager = partManager as ObjectModelChartExPartManager;

			// Despite the variable name, the parent fetched here is the plot area region, not
			// CT_PlotAreaEx.
			var plotAreaEx = Get<CT_PlotAreaRegion>(omPartManager, true);
			if (plotAreaEx == null) return;

			var plotSurface = new CT_PlotSurface();
			plotAreaEx.PlotSurface = plotSurface;

			Push(omPartManager, plotSurface);
		}

		public static void LoadSeries(XmlPartManagerBase partManager)
		{
			var omPartManager = partManager as ObjectModelChartExPartManager;

			var plotAreaEx = Get<CT_PlotAreaRegion>(omPartManager, true);
			if (plotAreaEx == null) return;

			// The series and its attributes are read in one call, then it is appended to the
			// region and pushed so that the handlers below it can fetch CT_Series.
			var series = CT_Series.Read(omPartManager);
			plotAreaEx.Series.Add(series);

			Push(omPartManager, series);
		}

		public static void LoadValueColors(XmlPartManagerBase partManager)
		{
			var omPartManager = partManager as ObjectModelChartExPartManager;

			var f = Get<CT_Series>(omPartManager, true);
			if (f == null) return;

			var valueColors = new CT_ValueColors();
			f.ValueColors = valueColors;

			Push(omPartManager, valueColors);
		}

		public static void LoadValueColorPositions(XmlPartManagerBase partManager)
		{
			var omPartManager = partManager as ObjectModelChartExPartManager;

			var f = Get<CT_Series>(omPartManager, true);
			if (f == null) return;

			// Count is nullable and is copied onto the new object exactly as read.
			int? count;
			CT_ValueColorPositions.Read(omPartManager, out count);
			var valueColorPositions = new CT_ValueColorPositions { Count = count };
			f.ValueColorPositions = valueColorPositions;

			Push(omPartManager, valueColorPositions);
		}

		public static void LoadDataPt(XmlPartManagerBase partManager)
		{
			var omPartManager = partManager as ObjectModelChartExPartManager;

			var f = Get<CT_Series>(omPartManager, true);
			if (f == null) return;

			uint idx;
			// Each dataPt adds a new point with its idx; this handler does not check whether the
			// same idx has already been added.
			CT_DataPoint.Read(omPartManager, out idx);
			var dataPoint = new CT_DataPoint { Idx = idx };
			f.DataPoints.Add(dataPoint);

			Push(omPartManager, dataPoint);
		}

		public static void LoadDataLabels(XmlPartManagerBase partManager)
		{
			var omPartManager = partManager as ObjectModelChartExPartManager;

			var f = Get<CT_Series>(omPartManager, true);
			if (f == null) return;

			// The label position stays null when the reader reports none; the labels object is
			// pushed for its nested content.
			ST_DataLabelPos? pos;
			CT_DataLabels.Read(omPartManager, out pos);
			var dataLabels = new CT_DataLabels { Pos = pos };
			f.DataLabels = dataLabels;

			Push(omPartManager, dataLabels);
		}

		/// <summary>
		/// Stores the series' data id value; it is not pushed since nothing nested under it is
		/// handled here.
		/// </summary>
		public static void LoadDataId(XmlPartManagerBase partManager)
		{
			var omPartManager = partManager as ObjectModelChartExPartManager;

			var f = Get<CT_Series>(omPartManager, true);
			if (f == null) return;

			uint val;
			CT_DataId.Read(omPartManager, out val);
			var dataId = new CT_DataId { Val = val };
			f.DataId = dataId;
		}

		/// <summary>
		/// The layout properties start empty and are pushed so that nested layout elements can be
		/// attached to them.
		/// </summary>
		public static void LoadLayoutPr(XmlPartManagerBase partManager)
		{
			var omPartManager = partManager as ObjectModelChartExPartManager;
			var f = Get<CT_Series>(omPartManager, true);
			if (f == null) return;

			var layoutPr = new CT_SeriesLayoutProperties();
			f.LayoutPr = layoutPr;

			Push(omPartManager, layoutPr);
		}

		#endregion // ChartEx Tag Handlers
	}
}
