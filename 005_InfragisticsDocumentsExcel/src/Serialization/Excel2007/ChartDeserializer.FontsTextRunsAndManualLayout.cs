/*
 * Turns DrawingML text and line elements inside a chart part into model objects, one static
 * handler per element. Each handler looks up its expected parent in the parse context of the chart
 * part manager and silently returns when that parent is absent. Otherwise it builds the child,
 * either empty or read from the element by a shared reader, and attaches it to the parent through
 * a typed property or SetProperty. Only children that have nested elements of their own are pushed
 * onto the context. Parents must therefore be handled before their children: a:r, a:br and a:fld
 * come before a:rPr and a:t; a:hlinkClick and a:hlinkMouseOver come before a:snd; a:custDash comes
 * before a:ds; and a:manualLayout comes before its layout target and modes.
 */
using System;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.Excel.Serialization.XLSX;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	/// <summary>
	/// Maps OOXML ChartML XML data to the corresponding chart model object instances.
	/// </summary>
	internal partial class ChartDeserializer
	{


		#region a:uFillTx CT_TextUnderlineFillFollowText

		/// <summary>
		/// Handles a:uFillTx under text character properties by storing a fresh instance in the
		/// parent's Group_TextFill and making it the current context object.
		/// </summary>
		public static void LoadUFillTx(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			// The parent must be character properties pushed earlier by LoadRPr or LoadEndParaRPr;
			// in any other position the element is ignored and nothing is created.
			CT_TextCharacterProperties_DML txCharProps = Get<CT_TextCharacterProperties_DML>(mgr, false);
			if (txCharProps == null)
				return;

			// If we are here because of a loadretry in aysnc mode, we'll just end up 
			// creating a bunch of redundant chart objects and pushing them onto the 
			// context stack.  We don't want that to hurt anything, so push on an new
			// instance of the 'a:uFillTx'.
			CT_TextUnderlineFillFollowText uFillTx = new CT_TextUnderlineFillFollowText();
			txCharProps.Group_TextFill.UFillTx = uFillTx;
			// Pushed straight onto ContextStack rather than through the Push helper used elsewhere
			// in this file; either way, nested elements can then find it as their parent.
			mgr.ContextStack.Push(uFillTx);
		}

		#endregion //a:uFillTx CT_TextUnderlineFillFollowText

		#region a:uFill CT_TextUnderlineFillGroupWrapper

		/// <summary>
		/// Handles a:uFill; unlike a:uFillTx, the new wrapper is attached through SetProperty under
		/// UFillWrapper instead of the Group_TextFill property.
		/// </summary>
		public static void LoadUFill(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			CT_TextCharacterProperties_DML txCharProps = Get<CT_TextCharacterProperties_DML>(mgr, false);
			if (txCharProps == null)
				return;

			// If we are here because of a loadretry in aysnc mode, we'll just end up 
			// creating a bunch of redundant chart objects and pushing them onto the 
			// context stack.  We don't want that to hurt anything, so push on an new
			// instance of the 'a:uFill'.
			CT_TextUnderlineFillGroupWrapper uFill = new CT_TextUnderlineFillGroupWrapper();
			txCharProps.SetProperty(ElementPropertyIds.UFillWrapper, uFill);
			// Pushing makes the wrapper the parent for whatever fill element is nested inside
			// a:uFill.
			Push(mgr, uFill);

		}

		#endregion // a:uFill

		#region a:latin CT_TextFont

		/// <summary>
		/// LoadLatin, LoadEa, LoadCs and LoadSym differ only in the element name passed to the
		/// shared reader and the property they assign.
		/// </summary>
		public static void LoadLatin(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			CT_TextCharacterProperties_DML txCharProps = Get<CT_TextCharacterProperties_DML>(mgr, false);
			if (txCharProps == null)
				return;

			// The qualified element name tells the shared Read_CT_TextFont reader which of the
			// four font elements it is reading.
			CT_TextFont font = DMLUtils.Read_CT_TextFont(mgr, 
				"http://purl.oclc.org/ooxml/drawingml/main/latin");

			// Plain assignment, so if a:latin appears twice in one properties element, the later
			// one wins; the font is not pushed because no handler here treats it as a parent.
			txCharProps.Latin = font;
		}

		#endregion // a:latin

		#region	a:ea CT_TextFont

		public static void LoadEa(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			CT_TextCharacterProperties_DML txCharProps = Get<CT_TextCharacterProperties_DML>(mgr, false);
			if (txCharProps == null)
				return;

			CT_TextFont font = DMLUtils.Read_CT_TextFont(mgr,
				"http://purl.oclc.org/ooxml/drawingml/main/ea");

			txCharProps.Ea = font;
		}

		#endregion // a:ea

		#region a:cs CT_TextFont

		/// <summary>
		/// Same pattern as LoadLatin, storing the result in Cs.
		/// </summary>
		public static void LoadCs(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			CT_TextCharacterProperties_DML txCharProps = Get<CT_TextCharacterProperties_DML>(mgr, false);
			if (txCharProps == null)
				return;

			CT_TextFont font = DMLUtils.Read_CT_TextFont(mgr,
				"http://purl.oclc.org/ooxml/drawingml/main/cs");

			txCharProps.Cs = font;
		}

		#endregion // a:cs

		#region a:sym CT_TextFont

		/// <summary>
		/// Same pattern as LoadLatin, storing the result in Sym.
		/// </summary>
		public static void LoadSym(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			CT_TextCharacterProperties_DML txCharProps = Get<CT_TextCharacterProperties_DML>(mgr, false);
			if (txCharProps == null)
				return;

			CT_TextFont font = DMLUtils.Read_CT_TextFont(mgr,
				"http://purl.oclc.org/ooxml/drawingml/main/sym");

			txCharProps.Sym = font;
		}

		#endregion // a:sym

		#region a:hlinkClick CT_Hyperlink

		/// <summary>
		/// Reads the hyperlink for a:hlinkClick and attaches it to the character properties.
		/// </summary>
		public static void LoadHlinkClick(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			CT_TextCharacterProperties_DML txCharProps = Get<CT_TextCharacterProperties_DML>(mgr, false);
			if (txCharProps == null)
				return;

			CT_Hyperlink link = DMLUtils.Read_CT_Hyperlink(mgr,
				"http://purl.oclc.org/ooxml/drawingml/main/hlinkClick");

			txCharProps.HlinkClick = link;
			// Pushed so that a nested a:snd element, handled by LoadSnd, can attach its sound to
			// this hyperlink.
			Push(mgr, link);
		}


		#endregion // a:hlinkClick

		#region a:hlinkMouseOver CT_Hyperlink

		/// <summary>
		/// Mirror of LoadHlinkClick; only the element name and the target property differ.
		/// </summary>
		public static void LoadHlinkMouseOver(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			CT_TextCharacterProperties_DML txCharProps = Get<CT_TextCharacterProperties_DML>(mgr, false);
			if (txCharProps == null)
				return;

			CT_Hyperlink link = DMLUtils.Read_CT_Hyperlink(mgr,
				"http://purl.oclc.org/ooxml/drawingml/main/hlinkMouseOver");

			txCharProps.HlinkMouseOver = link;
			Push(mgr, link);
		}

		#endregion // a:hlinkMouseOver

		#region a:prstDash CT_PresetLineDashProperties

		/// <summary>
		/// The parent is line properties rather than text properties; the preset dash is a leaf, so
		/// it is stored under PrstDash and not pushed.
		/// </summary>
		public static void LoadPrstDash(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			CT_LineProperties_DML lineProps = Get<CT_LineProperties_DML>(mgr, false);
			if (lineProps == null)
				return;

			CT_PresetLineDashProperties dashProps = DMLUtils.Read_CT_PresetLineDashProperties(mgr);

			lineProps.SetProperty(ElementPropertyIds.PrstDash, dashProps);
		}

		#endregion // a:prstDash

		#region a:custDash CT_DashStopList

		/// <summary>
		/// Starts an empty custom dash list; its entries arrive later, one per a:ds child.
		/// </summary>
		public static void LoadCustDash(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			CT_LineProperties_DML lineProps = Get<CT_LineProperties_DML>(mgr, false);
			if (lineProps == null)
				return;

			// If we are here because of a loadretry in aysnc mode, we'll just end up 
			// creating a bunch of redundant chart objects and pushing them onto the 
			// context stack.  We don't want that to hurt anything, so push on an new
			// instance of the 'a:custDash'.
			CT_DashStopList dashList = new CT_DashStopList();
			lineProps.SetProperty(ElementPropertyIds.CustDash, dashList);
			// Must be on the context before the a:ds children are read, otherwise LoadDs finds no
			// list and drops every stop.
			Push(mgr, dashList);

		}

		#endregion // a:custDash

		#region a:round CT_LineJoinRound

		/// <summary>
		/// Round join carries no data read here; it is pushed only so that nested elements can see
		/// it as their parent.
		/// </summary>
		public static void LoadRound(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			CT_LineProperties_DML lineProps = Get<CT_LineProperties_DML>(mgr, false);
			if (lineProps == null)
				return;

			// If we are here because of a loadretry in aysnc mode, we'll just end up 
			// creating a bunch of redundant chart objects and pushing them onto the 
			// context stack.  We don't want that to hurt anything, so push on an new
			// instance of the 'a:round'.
			CT_LineJoinRound lineJoin = new CT_LineJoinRound();
			lineProps.SetProperty(ElementPropertyIds.Round, lineJoin);
			Push(mgr, lineJoin);
		}

		#endregion // a:round

		#region a:bevel CT_LineJoinBevel

		/// <summary>
		/// Bevel join is stored as a fresh, empty instance and not pushed, so nothing nested inside
		/// a:bevel is attached to it.
		/// </summary>
		public static void LoadBevel(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			CT_LineProperties_DML lineProps = Get<CT_LineProperties_DML>(mgr, false);
			if (lineProps == null)
				return;

			CT_LineJoinBevel lineJoin = new CT_LineJoinBevel();
			lineProps.SetProperty(ElementPropertyIds.Bevel, lineJoin);
		}

		#endregion // a:bevel

		#region a:miter CT_LineJoinMiterProperties

		/// <summary>
		/// Miter join attributes are read by DMLUtils and the result is stored under Miter; it is a
		/// leaf and is not pushed.
		/// </summary>
		public static void LoadMiter(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			CT_LineProperties_DML lineProps = Get<CT_LineProperties_DML>(mgr, false);
			if (lineProps == null)
				return;

			CT_LineJoinMiterProperties miter = DMLUtils.Read_CT_LineJoinMiterProperties(mgr);

			lineProps.SetProperty(ElementPropertyIds.Miter, miter);
		}

		#endregion // a:miter

		#region a:headEnd CT_LineEndProperties

		/// <summary>
		/// LoadHeadEnd and LoadTailEnd share Read_CT_LineEndProperties and differ only in whether
		/// HeadEnd or TailEnd receives the result.
		/// </summary>
		public static void LoadHeadEnd(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			CT_LineProperties_DML lineProps = Get<CT_LineProperties_DML>(mgr, false);
			if (lineProps == null)
				return;

			CT_LineEndProperties props = DMLUtils.Read_CT_LineEndProperties(mgr);

			lineProps.HeadEnd = props;
		}

		#endregion // a:headEnd

		#region a:tailEnd CT_LineEndProperties

		public static void LoadTailEnd(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			CT_LineProperties_DML lineProps = Get<CT_LineProperties_DML>(mgr, false);
			if (lineProps == null)
				return;

			CT_LineEndProperties props = DMLUtils.Read_CT_LineEndProperties(mgr);

			lineProps.TailEnd = props;
		}

		#endregion // a:tailEnd

		#region a:ds CT_DashStop

		/// <summary>
		/// Appends one dash stop to the list pushed by LoadCustDash.
		/// </summary>
		public static void LoadDs(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			CT_DashStopList dashList = Get<CT_DashStopList>(mgr, false);
			if (dashList == null)
				return;

			CT_DashStop dashStop = DMLUtils.Read_CT_DashStop(mgr);

			// Add keeps document order and keeps duplicates; for example, three a:ds elements give
			// a Ds list with three entries in the order they were read.
			dashList.Ds.Add(dashStop);
		}

		#endregion // a:ds

		#region a:snd CT_EmbeddedWAVAudioFile

		/// <summary>
		/// Attaches an embedded sound to whichever hyperlink is the current parent and pushes it
		/// for its own children.
		/// </summary>
		public static void LoadSnd(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			// This must be a CT_Hyperlink which represents one of the following:
			// a:hlinkClick, a:hlinkMouseOver
			CT_Hyperlink link = Get<CT_Hyperlink>(mgr, false);
			if (link == null)
				return;

			CT_EmbeddedWAVAudioFile sound = DMLUtils.Read_CT_EmbeddedWAVAudioFile(mgr);

			link.Snd = sound;
			Push(mgr, sound);
		}

		#endregion // a:snd

		#region a:pPr CT_TextParagraphPropertiesWrapper

		/// <summary>
		/// a:pPr can belong to a paragraph or to a text field, so the parent is resolved from a
		/// list of allowed types rather than a single Get&lt;T&gt;.
		/// </summary>
		public static void LoadPPr(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			Type[] parentTypes = new Type[] { typeof(CT_TextParagraph_DML), typeof(CT_TextField) };
			ISupportSetProperty objWithSetPro = SerializationUtils.GetISupportSetPropertyImpl(mgr, parentTypes, false);
			if (objWithSetPro == null)
				return;

			// Read is passed the original partManager argument; it is the same object as mgr, only
			// typed as the base class.
			CT_TextParagraphProperties_DML textParagraphProperties = CT_TextParagraphProperties_DML.Read(partManager);

			objWithSetPro.SetProperty(ElementPropertyIds.TextParagraphPropertiesWrapper, textParagraphProperties);
			// Pushed so that the paragraph-property children can attach to it.
			Push(mgr, textParagraphProperties);

		}

		#endregion // a:pPr

		#region a:r

		/// <summary>
		/// The run starts empty and is filled by its children once pushed; for example,
		/// &lt;a:r&gt;&lt;a:rPr/&gt;&lt;a:t&gt;Q1&lt;/a:t&gt;&lt;/a:r&gt; makes LoadRPr attach
		/// properties to this run and LoadT set its T to "Q1".
		/// </summary>
		public static void LoadR(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			CT_TextParagraph_DML textParagraph = Get<CT_TextParagraph_DML>(mgr, false);
			if (textParagraph == null)
				return;

			CT_RegularTextRun_DML textRun = new CT_RegularTextRun_DML();
			textParagraph.SetProperty(ElementPropertyIds.RegularTextRun, textRun);
			Push(mgr, textRun);
		}

		#endregion // a:r

		#region a:br CT_TextLineBreak

		/// <summary>
		/// A line break is pushed because it can carry its own a:rPr, which LoadRPr accepts when
		/// the parent is a CT_TextLineBreak.
		/// </summary>
		public static void LoadBr(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			CT_TextParagraph_DML textParagraph = Get<CT_TextParagraph_DML>(mgr, false);
			if (textParagraph == null)
				return;

			CT_TextLineBreak lineBreak = new CT_TextLineBreak();
			textParagraph.SetProperty(ElementPropertyIds.TextLineBreak, lineBreak);
			Push(mgr, lineBreak);
		}

		#endregion // a:br

		#region a:fld CT_TextField

		/// <summary>
		/// Handles a:fld by reading the field's id and type from the element before building the
		/// CT_TextField.
		/// </summary>
		public static void LoadFld(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			CT_TextParagraph_DML textParagraph = Get<CT_TextParagraph_DML>(mgr, false);
			if (textParagraph == null)
				return;

			String fieldID;
			String fieldType;
			// Both values come back through out parameters and are copied onto the new field; they
			// are not read from the element again later.
			CT_TextField.Read(mgr, out fieldID, out fieldType);

			CT_TextField textField = new CT_TextField();
			textField.Id = fieldID;
			textField.Type = fieldType;
			textParagraph.SetProperty(ElementPropertyIds.TextField, textField);
			// Pushed because a field can hold a:pPr, a:rPr and a:t, all of which list CT_TextField
			// among their accepted parents.
			Push(mgr, textField);
		}

		#endregion // a:fld

		#region a:endParaRPr CT_TextCharacterProperties_DML

		/// <summary>
		/// Character properties at the end of a paragraph use the same type as a:rPr, so after the
		/// push the font, hyperlink and underline-fill handlers attach to them the same way.
		/// </summary>
		public static void LoadEndParaRPr(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			CT_TextParagraph_DML textParagraph = Get<CT_TextParagraph_DML>(mgr, false);
			if (textParagraph == null)
				return;

			CT_TextCharacterProperties_DML chartTextPropertyValues =
				CT_TextCharacterProperties_DML.Read(mgr, "http://purl.oclc.org/ooxml/drawingml/main/endParaRPr");

			textParagraph.EndParaRPr = chartTextPropertyValues;
			Push(mgr, chartTextPropertyValues);

		}
		#endregion // a:endParaRPr

		#region a:rPr CT_TextCharacterProperties_DML

		/// <summary>
		/// a:rPr can sit under a run, a line break or a field; whichever of these is found in the
		/// context receives the properties under RunProperties.
		/// </summary>
		public static void LoadRPr(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			Type[] parentTypes = new Type[] { typeof(CT_RegularTextRun_DML), typeof(CT_TextLineBreak), typeof(CT_TextField) };
			ISupportSetProperty objWithSetPro = SerializationUtils.GetISupportSetPropertyImpl(mgr, parentTypes, false);
			if (objWithSetPro == null)
				return;

			CT_TextCharacterProperties_DML chartTextPropertyValues =
			CT_TextCharacterProperties_DML.Read(mgr, "http://purl.oclc.org/ooxml/drawingml/main/rPr");

			objWithSetPro.SetProperty(ElementPropertyIds.RunProperties, chartTextPropertyValues);
			// This pushed object is the parent that LoadLatin, LoadEa, LoadHlinkClick, LoadUFill
			// and the other character-level handlers look up.
			Push(mgr, chartTextPropertyValues);
		}
		#endregion //a:rPr

		#region a:t

		/// <summary>
		/// Text content goes to a run or a field; it is not pushed, because a:t has no child
		/// elements to handle.
		/// </summary>
		public static void LoadT(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			Type[] parentTypes = new Type[] { typeof(CT_RegularTextRun_DML), typeof(CT_TextField) };
			ISupportSetProperty objWithSetPro = SerializationUtils.GetISupportSetPropertyImpl(mgr, parentTypes, false);
			if (objWithSetPro == null)
				return;

			// The whole element value is taken as the text, so an empty a:t yields whatever
			// CurrentElementValue returns for empty content.
			string text = mgr.XmlReadManager.CurrentElementValue;

			objWithSetPro.SetProperty(ElementPropertyIds.T, text);
		}

		#endregion //a:t

		#region a:manualLayout CT_ManualLayout

		/// <summary>
		/// Creates an empty manual layout on the enclosing CT_Layout; its target and modes are
		/// filled by the handlers that follow.
		/// </summary>
		public static void LoadManualLayout(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			CT_Layout parent = Get<CT_Layout>(mgr, false);
			if (parent == null)
				return;

			CT_ManualLayout instance = new CT_ManualLayout();
			parent.ManualLayout = instance;
			// Without this push, LoadLayoutTarget and the four mode loaders would find no
			// CT_ManualLayout and skip their elements.
			Push(mgr, instance);
		}

		#endregion //a:manualLayout

		#region a:layoutTarget CT_LayoutTarget

		/// <summary>
		/// The layout target value is read into an out parameter and wrapped in a new
		/// CT_LayoutTarget; it is a leaf and is not pushed.
		/// </summary>
		public static void LoadLayoutTarget(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			CT_ManualLayout parent = Get<CT_ManualLayout>(mgr, false);
			if (parent == null)
				return;

			ST_LayoutTarget newVal;
			CT_LayoutTarget.Read(mgr, out newVal);

			CT_LayoutTarget instance = new CT_LayoutTarget { Val = newVal };

			parent.LayoutTarget = instance;
		}

		#endregion //a:layoutTarget

		#region a:x CT_LayoutMode

		/// <summary>
		/// LoadXMode, LoadYMode, LoadWMode and LoadHMode share CT_LayoutMode.Read and differ only
		/// in which property of the manual layout they set.
		/// </summary>
		public static void LoadXMode(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			CT_ManualLayout parent = Get<CT_ManualLayout>(mgr, false);
			if (parent == null)
				return;

			ST_LayoutMode newVal;
			CT_LayoutMode.Read(mgr, out newVal);

			CT_LayoutMode instance = new CT_LayoutMode { Val = newVal };

			// Assignment overwrites any earlier value, so a repeated a:x element leaves only the
			// last mode read.
			parent.XMode = instance;
		}

		#endregion //a:x

		#region a:y CT_LayoutMode

		/// <summary>
		/// Same as LoadXMode, but the result goes to YMode.
		/// </summary>
		public static void LoadYMode(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			CT_ManualLayout parent = Get<CT_ManualLayout>(mgr, false);
			if (parent == null)
				return;

			ST_LayoutMode newVal;
			CT_LayoutMode.Read(mgr, out newVal);

			CT_LayoutMode instance = new CT_LayoutMode { Val = newVal };

			parent.YMode = instance;
		}

		#endregion //a:y

		#region a:w CT_LayoutMode

		/// <summary>
		/// Same as LoadXMode, but the result goes to WMode.
		/// </summary>
		public static void LoadWMode(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			CT_ManualLayout parent = Get<CT_ManualLayout>(mgr, false);
			if (parent == null)
				return;

			ST_LayoutMode newVal;
			CT_LayoutMode.Read(mgr, out newVal);

			CT_LayoutMode instance = new CT_LayoutMode { Val = newVal };

			parent.WMode = instance;
		}

		#endregion //a:w

		#region a:h CT_LayoutMode

		/// <summary>
		/// Same as LoadXMode, but the result goes to HMode.
		/// </summary>
		public static void LoadHMode(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager mgr = partManager as ObjectModelChartPartManager;

			CT_ManualLayout parent = Get<CT_ManualLayout>(mgr, false);
			if (parent == null)
				return;

			ST_LayoutMode newVal;
			CT_LayoutMode.Read(mgr, out newVal);

			CT_LayoutMode instance = new CT_LayoutMode { Val = newVal };

			parent.HMode = instance;
		}

		#endregion //a:h
	}
}
