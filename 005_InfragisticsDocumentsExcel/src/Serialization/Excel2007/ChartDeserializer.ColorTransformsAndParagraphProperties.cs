/*
 * Turns DrawingML elements in chart parts into object-model objects: color transforms, text list
 * styles, paragraph properties, spacing, bullets, tab lists, default run properties and blips.
 * Most handlers cast the part manager to ObjectModelChartPartManager, fetch the current parent of
 * an expected type with Get, and return without change when there is none. A new object is
 * attached to that parent, and Push makes it the object that later handlers fetch through Get. For
 * example, LoadLnSpc pushes a CT_TextSpacing that LoadSpcPct or LoadSpcPts then fill, so a parent
 * must be pushed before its children are handled. Color transforms and alpha bi-level are handed
 * on to SerializationUtils.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	#region ChartDeserializer

	/// <summary>
	/// Reads the elements of chart parts into the object model.
	/// </summary>
	internal partial class ChartDeserializer
	{
		#region Load methods

		/// <summary>
		/// LoadRed
		/// </summary>
		public static void LoadRed(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;
			// Red, green and blue, with their offset and modulation forms, are parsed and applied
			// by the matching SerializationUtils method; each wrapper here only adapts the part
			// manager type and passes false, as the gamma handlers below also do.
			SerializationUtils.LoadRed(om, false);
		}

		/// <summary>
		/// LoadRedOff
		/// </summary>
		public static void LoadRedOff(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;
			SerializationUtils.LoadRedOff(om, false);
		}

		/// <summary>
		/// LoadRedMod
		/// </summary>
		public static void LoadRedMod(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;
			SerializationUtils.LoadRedMod(om, false);
		}

		/// <summary>
		/// LoadGreen
		/// </summary>
		public static void LoadGreen(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;
			SerializationUtils.LoadGreen(om, false);
		}

		/// <summary>
		/// LoadGreenOff
		/// </summary>
		public static void LoadGreenOff(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;
			SerializationUtils.LoadGreenOff(om, false);
		}

		/// <summary>
		/// LoadGreenMod
		/// </summary>
		public static void LoadGreenMod(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;
			SerializationUtils.LoadGreenMod(om, false);
		}

		/// <summary>
		/// LoadBlue
		/// </summary>
		public static void LoadBlue(XmlPartManagerBase partManager)
		{			
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;
			SerializationUtils.LoadBlue(om, false);
		}

		/// <summary>
		/// LoadBlueOff
		/// </summary>
		public static void LoadBlueOff(XmlPartManagerBase partManager)
		{			
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;
			SerializationUtils.LoadBlueOff(om, false);
		}

		/// <summary>
		/// LoadBlueMod
		/// </summary>
		public static void LoadBlueMod(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;
			SerializationUtils.LoadBlueMod(om, false);
		}

		/// <summary>
		/// LoadGamma
		/// </summary>
		public static void LoadGamma(XmlPartManagerBase partManager)
		{			
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;
			SerializationUtils.LoadGamma(om, false);
		}

		/// <summary>
		/// LoadInvGamma
		/// </summary>
		public static void LoadInvGamma(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;
			SerializationUtils.LoadInvGamma(om, false);
		}

		/// <summary>
		/// LoadDefPPr
		/// </summary>
		public static void LoadDefPPr(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;

			// Paragraph defaults attach only to a text list style. If the current parent is not
			// one, the element is skipped and nothing new is pushed, so its children get no new
			// paragraph properties from here.
			CT_TextListStyle_DML x = Get<CT_TextListStyle_DML>(om, false);

			if (x == null)
				return;

			// Read builds the object from the element itself. Pushing it makes it the
			// CT_TextParagraphProperties_DML that the spacing, bullet, tab list and default run
			// handlers fetch with Get.
			CT_TextParagraphProperties_DML defPPr = CT_TextParagraphProperties_DML.Read(om);
			x.DefPPr = defPPr;
			Push(om, defPPr);
		}

		/// <summary>
		/// LoadLvl1pPr
		/// </summary>
		public static void LoadLvl1pPr(XmlPartManagerBase partManager)
		{
			// The nine level handlers differ only in the id passed to the shared helper: level N
			// passes DOCPROP_TextListStyle_N.
			LoadLvlpPrHelper(partManager, ElementPropertyIds.DOCPROP_TextListStyle_1);
		}

		/// <summary>
		/// LoadLvl2pPr
		/// </summary>
		public static void LoadLvl2pPr(XmlPartManagerBase partManager)
		{
			LoadLvlpPrHelper(partManager, ElementPropertyIds.DOCPROP_TextListStyle_2);
		}

		/// <summary>
		/// LoadLvl3pPr
		/// </summary>
		public static void LoadLvl3pPr(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;
			LoadLvlpPrHelper(partManager, ElementPropertyIds.DOCPROP_TextListStyle_3);
		}

		/// <summary>
		/// LoadLvl4pPr
		/// </summary>
		public static void LoadLvl4pPr(XmlPartManagerBase partManager)
		{
			LoadLvlpPrHelper(partManager, ElementPropertyIds.DOCPROP_TextListStyle_4);
		}

		/// <summary>
		/// LoadLvl5pPr
		/// </summary>
		public static void LoadLvl5pPr(XmlPartManagerBase partManager)
		{			
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;
			LoadLvlpPrHelper(partManager, ElementPropertyIds.DOCPROP_TextListStyle_5);
		}

		/// <summary>
		/// LoadLvl6pPr
		/// </summary>
		public static void LoadLvl6pPr(XmlPartManagerBase partManager)
		{
			LoadLvlpPrHelper(partManager, ElementPropertyIds.DOCPROP_TextListStyle_6);
		}

		/// <summary>
		/// LoadLvl7pPr
		/// </summary>
		public static void LoadLvl7pPr(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;
			LoadLvlpPrHelper(partManager, ElementPropertyIds.DOCPROP_TextListStyle_7);
		}

		/// <summary>
		/// LoadLvl8pPr
		/// </summary>
		public static void LoadLvl8pPr(XmlPartManagerBase partManager)
		{
			LoadLvlpPrHelper(partManager, ElementPropertyIds.DOCPROP_TextListStyle_8);
		}

		/// <summary>
		/// LoadLvl9pPr
		/// </summary>
		public static void LoadLvl9pPr(XmlPartManagerBase partManager)
		{
			LoadLvlpPrHelper(partManager, ElementPropertyIds.DOCPROP_TextListStyle_9);
		}

		/// <summary>
		/// LoadLnSpc
		/// </summary>
		public static void LoadLnSpc(XmlPartManagerBase partManager)
		{			
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;

			// Line spacing attaches to whichever paragraph properties are current; with none, the
			// element is ignored.
			CT_TextParagraphProperties_DML propList = Get<CT_TextParagraphProperties_DML>(om, false);

			if (propList == null)
				return;

			// The spacing starts empty. Pushing it lets LoadSpcPct or LoadSpcPts, which fetch a
			// CT_TextSpacing with Get, set SpcPct or SpcPts on this same object after it is
			// already stored in LnSpc.
			CT_TextSpacing spacing = new CT_TextSpacing();

			propList.LnSpc = spacing;
			Push(om, spacing);
		}

		/// <summary>
		/// LoadSpcBef
		/// </summary>
		public static void LoadSpcBef(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;

			CT_TextParagraphProperties_DML propList = Get<CT_TextParagraphProperties_DML>(om, false);

			if (propList == null)
				return;

			// Space before follows the same empty-then-filled steps as line spacing, stored in
			// SpcBef.
			CT_TextSpacing spacing = new CT_TextSpacing();

			propList.SpcBef = spacing;
			Push(om, spacing);
		}

		/// <summary>
		/// LoadSpcAft
		/// </summary>
		public static void LoadSpcAft(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;

			CT_TextParagraphProperties_DML propList = Get<CT_TextParagraphProperties_DML>(om, false);

			if (propList == null)
				return;

			// Space after is stored in SpcAft. Each of the three spacing kinds gets its own new
			// object, so filling one never changes another.
			CT_TextSpacing spacing = new CT_TextSpacing();

			propList.SpcAft = spacing;
			Push(om, spacing);
		}

		/// <summary>
		/// LoadBuClrTx
		/// </summary>
		public static void LoadBuClrTx(XmlPartManagerBase partManager)
		{			
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;

			CT_TextParagraphProperties_DML propList = Get<CT_TextParagraphProperties_DML>(om, false);

			if (propList == null)
				return;

			// A bullet color that follows the text carries no content, so it is only recorded
			// under id 1 and not pushed.
			CT_TextBulletColorFollowText ct = new CT_TextBulletColorFollowText();

			propList.SetProperty((OfficeOpenXml.Core.ElementPropertyIds.DOCPROP_CT_TextParagraphProperties_1), ct);
		}

		/// <summary>
		/// LoadBuClr
		/// </summary>
		public static void LoadBuClr(XmlPartManagerBase partManager)
		{	
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;

			CT_TextParagraphProperties_DML propList = Get<CT_TextParagraphProperties_DML>(om, false);

			if (propList == null)
				return;

			// The explicit bullet color starts empty and is pushed so later handlers can fill it.
			// It is stored under id 0, apart from the follow-text color under id 1.
			CT_Color_DML clr = new CT_Color_DML();

			propList.SetProperty((OfficeOpenXml.Core.ElementPropertyIds.DOCPROP_CT_TextParagraphProperties_0), clr);
			Push(om, clr);
		}

		/// <summary>
		/// LoadBuSzTx
		/// </summary>
		public static void LoadBuSzTx(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;

			CT_TextParagraphProperties_DML propList = Get<CT_TextParagraphProperties_DML>(om, false);

			if (propList == null)
				return;

			CT_TextBulletSizeFollowText ct = new CT_TextBulletSizeFollowText();

			// Size that follows the text has its own id; the percent size in LoadBuSzPct uses id 7
			// and the point size id 6.
			propList.SetProperty((OfficeOpenXml.Core.ElementPropertyIds.BuSzTx), ct);
			Push(om, ct);
		}

		/// <summary>
		/// LoadBuSzPct
		/// </summary>
		public static void LoadBuSzPct(XmlPartManagerBase partManager)
		{	
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;

			CT_TextParagraphProperties_DML propList = Get<CT_TextParagraphProperties_DML>(om, false);

			if (propList == null)
				return;

			int val;
			// Read yields the number from the element, and it is stored in Val unchanged; a value
			// read as 100000 stays 100000, with no scaling done here.
			CT_TextBulletSizePercent.Read(om, out val);
			CT_TextBulletSizePercent ct = new CT_TextBulletSizePercent();
			ct.Val = val;
			// Nothing is pushed, because the value is read in full from this element's attribute.
			propList.SetProperty((OfficeOpenXml.Core.ElementPropertyIds.DOCPROP_CT_TextParagraphProperties_7), ct);
		}

		/// <summary>
		/// LoadBuSzPts
		/// </summary>
		public static void LoadBuSzPts(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;

			CT_TextParagraphProperties_DML propList = Get<CT_TextParagraphProperties_DML>(om, false);

			if (propList == null)
				return;

			int val;
			// Point size takes the same read-then-store steps as the percent size but goes under
			// id 6.
			CT_TextBulletSizePoint.Read(om, out val);
			CT_TextBulletSizePoint ct = new CT_TextBulletSizePoint();
			ct.Val = val;
			propList.SetProperty((OfficeOpenXml.Core.ElementPropertyIds.DOCPROP_CT_TextParagraphProperties_6), ct);
		}

		/// <summary>
		/// LoadBuFontTx
		/// </summary>
		public static void LoadBuFontTx(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;

			CT_TextParagraphProperties_DML propList = Get<CT_TextParagraphProperties_DML>(om, false);

			if (propList == null)
				return;

			// A typeface that follows the text carries no data; it is stored under id 2 without a
			// push.
			CT_TextBulletTypefaceFollowText ct = new CT_TextBulletTypefaceFollowText();
			propList.SetProperty((OfficeOpenXml.Core.ElementPropertyIds.DOCPROP_CT_TextParagraphProperties_2), ct);
		}

		/// <summary>
		/// LoadBuFont
		/// </summary>
		public static void LoadBuFont(XmlPartManagerBase partManager)
		{	
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;

			CT_TextParagraphProperties_DML propList = Get<CT_TextParagraphProperties_DML>(om, false);

			if (propList == null)
				return;

			// The font is read by passing the qualified element name, then stored under id 3 and
			// pushed so later handlers can reach it through Get.
			CT_TextFont ct = DMLUtils.Read_CT_TextFont(om, "http://purl.oclc.org/ooxml/drawingml/main/buFont");
			propList.SetProperty((OfficeOpenXml.Core.ElementPropertyIds.DOCPROP_CT_TextParagraphProperties_3), ct);
			Push(om, ct);
		}

		/// <summary>
		/// LoadBuNone
		/// </summary>
		public static void LoadBuNone(XmlPartManagerBase partManager)
		{		
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;

			CT_TextParagraphProperties_DML propList = Get<CT_TextParagraphProperties_DML>(om, false);

			if (propList == null)
				return;

			// No bullet is recorded as its own object under id 4, like the other bullet choices,
			// each of which has a distinct id.
			CT_TextNoBullet bullet = new CT_TextNoBullet();
			propList.SetProperty((OfficeOpenXml.Core.ElementPropertyIds.DOCPROP_CT_TextParagraphProperties_4), bullet);
		}

		/// <summary>
		/// LoadBuAutoNum
		/// </summary>
		public static void LoadBuAutoNum(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;

			CT_TextParagraphProperties_DML propList = Get<CT_TextParagraphProperties_DML>(om, false);

			if (propList == null)
				return;

			ST_TextAutonumberScheme type;
			int? startAt;
			// Read gives the scheme and a nullable start number. Both are copied as they are, so a
			// null startAt leaves StartAt null rather than giving it a number.
			CT_TextAutonumberBullet.Read(om, out type, out startAt);
			CT_TextAutonumberBullet autoNum = new CT_TextAutonumberBullet();
			autoNum.Type = type;
			autoNum.StartAt = startAt;
			propList.SetProperty((OfficeOpenXml.Core.ElementPropertyIds.DOCPROP_CT_TextParagraphProperties_8), autoNum);
		}

		/// <summary>
		/// LoadBuChar
		/// </summary>
		public static void LoadBuChar(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;

			CT_TextParagraphProperties_DML propList = Get<CT_TextParagraphProperties_DML>(om, false);

			if (propList == null)
				return;

			string val;
			// The bullet character string from Read is copied into Char and stored under id 5;
			// nothing is pushed.
			CT_TextCharBullet.Read(om, out val);
			CT_TextCharBullet autoNum = new CT_TextCharBullet();
			autoNum.Char = val;
			propList.SetProperty((OfficeOpenXml.Core.ElementPropertyIds.DOCPROP_CT_TextParagraphProperties_5), autoNum);
		}

		/// <summary>
		/// LoadBuBlip
		/// </summary>
		public static void LoadBuBlip(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;

			CT_TextParagraphProperties_DML propList = Get<CT_TextParagraphProperties_DML>(om, false);

			if (propList == null)
				return;

			// The picture bullet starts empty, is stored under id 9 and is pushed, so LoadBlip can
			// find it as a CT_TextBlipBullet parent.
			CT_TextBlipBullet blip = new CT_TextBlipBullet();
			propList.SetProperty((OfficeOpenXml.Core.ElementPropertyIds.DOCPROP_CT_TextParagraphProperties_9), blip);
			Push(om, blip);
		}

		/// <summary>
		/// LoadTabLst
		/// </summary>
		public static void LoadTabLst(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;

			CT_TextParagraphProperties_DML propList = Get<CT_TextParagraphProperties_DML>(om, false);

			if (propList == null)
				return;

			// The wrapper is given its Tab list at creation. The paragraph properties receive that
			// list, not the wrapper, while the wrapper itself is pushed so later handlers can
			// reach it.
			CT_TextTabStopList tabList = new CT_TextTabStopList()
			{
				Tab = new List<CT_TextTabStop>()
			};

			propList.TabLst = tabList.Tab;
			Push(om, tabList);
		}

		/// <summary>
		/// LoadDefRPr
		/// </summary>
		public static void LoadDefRPr(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;

			CT_TextParagraphProperties_DML propList = Get<CT_TextParagraphProperties_DML>(om, false);

			if (propList == null)
				return;

			// Default run properties are read by passing the qualified element name, set as
			// DefRPr, and pushed so handlers that Get a CT_TextCharacterProperties_DML find them.
			CT_TextCharacterProperties_DML runProps = CT_TextCharacterProperties_DML.Read(om, "http://purl.oclc.org/ooxml/drawingml/main/defRPr");
			propList.DefRPr = runProps;
			Push(om, runProps);
		}

		/// <summary>
		/// LoadSpcPct
		/// </summary>
		public static void LoadSpcPct(XmlPartManagerBase partManager)
		{			
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;

			// Only a CT_TextSpacing pushed by LoadLnSpc, LoadSpcBef or LoadSpcAft serves as the
			// parent; with none, the element is ignored.
			CT_TextSpacing textSpacing = Get<CT_TextSpacing>(om, false);

			if (textSpacing == null)
				return;

			int val;
			// Val holds the number Read returns. SpcPct is set on the pushed spacing object, which
			// is already attached to the paragraph properties, so no further attaching is needed.
			CT_TextSpacingPercent.Read(om, out val);
			CT_TextSpacingPercent ct = new CT_TextSpacingPercent();
			ct.Val = val;
			textSpacing.SpcPct = ct;
		}

		/// <summary>
		/// LoadSpcPts
		/// </summary>
		public static void LoadSpcPts(XmlPartManagerBase partManager)
		{	
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;

			CT_TextSpacing textSpacing = Get<CT_TextSpacing>(om, false);

			if (textSpacing == null)
				return;

			int val;
			// Point spacing fills SpcPts on that same object. If both percent and point elements
			// appear, both fields end up set, since neither handler clears the other.
			CT_TextSpacingPoint.Read(om, out val);
			CT_TextSpacingPoint ct = new CT_TextSpacingPoint();
			ct.Val = val;
			textSpacing.SpcPts = ct;
		}

		/// <summary>
		/// LoadBlip
		/// </summary>
		public static void LoadBlip(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;

			// A blip may sit under a picture bullet or a blip fill. GetISupportSetPropertyImpl is
			// given both types and returns the found parent through the common ISupportSetProperty
			// interface, or null, in which case the element is skipped.
			Type[] types = {
						 typeof(CT_TextBlipBullet)
						, typeof(CT_BlipFillProperties_DML)
					   };
			ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(om, types, false);

			if (isp == null)
				return;

			// Both parent types take the blip under the same DOCPROP_CT_Blip id. Pushing it makes
			// it a CT_Blip_DML parent for effect handlers such as LoadAlphaBiLevel.
			CT_Blip_DML blip = CT_Blip_DML.Read(om);
			isp.SetProperty(OfficeOpenXml.Core.ElementPropertyIds.DOCPROP_CT_Blip, blip);
			Push(om, blip);
		}

		/// <summary>
		/// LoadAlphaBiLevel
		/// </summary>
		public static void LoadAlphaBiLevel(XmlPartManagerBase partManager)
		{
			ObjectModelChartPartManager om = partManager as ObjectModelChartPartManager;

			// Alpha bi-level may belong to a blip pushed by LoadBlip or to an effect container;
			// the type list names both, and SerializationUtils does the reading and attaching.
			Type[] types = {
						 typeof(CT_Blip_DML)
						, typeof(CT_EffectContainer)
					   };
			SerializationUtils.LoadAlphaBiLevel(om, types);
		}
		#endregion // Load methods
	}
	#endregion // ChartDeserializer
}
