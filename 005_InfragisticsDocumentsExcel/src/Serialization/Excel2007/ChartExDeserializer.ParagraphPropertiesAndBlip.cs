/*
 * These static handlers build the paragraph-property part of a DrawingML text model, and the
 * picture and alpha-effect objects under it, while a ChartEx part is read. Each handler casts the
 * part manager, finds the object it belongs to through Get<T> or
 * SerializationUtils.GetISupportSetPropertyImpl, and attaches a new or freshly read child to it.
 * Handlers whose elements can hold children also Push that child, which is how nested handlers
 * such as LoadSpcPct find the CT_TextSpacing pushed by LoadLnSpc. A child handler therefore only
 * attaches something when a handler for an enclosing element has already run and supplied an
 * object of the type it looks for.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal partial class ChartExDeserializer
    {
        #region Member Methods

        #region LoadLvl5pPr

		/// <summary>
		/// Stores the level-5 paragraph properties on the enclosing CT_TextListStyle and pushes
		/// them so that nested spacing, bullet, tab and default run handlers in this file can find
		/// them as their CT_TextParagraphProperties_DML parent.
		/// </summary>
		public static void LoadLvl5pPr(XmlPartManagerBase partManager)
		{
			// Every handler uses an 'as' cast, so it relies on being given an
			// ObjectModelChartExPartManager.
			var chartExPartManager = partManager as ObjectModelChartExPartManager;
			var ctTextParagraphProperties = CT_TextParagraphProperties_DML.Read(chartExPartManager);
			// The properties have already been read at this point, so if no list style is found
			// they are simply dropped and are neither attached nor pushed.
			var parent = Get<CT_TextListStyle>(chartExPartManager, true);
            if (parent == null)
                return;
            parent.Lvl5pPr = ctTextParagraphProperties;
            Push(chartExPartManager, ctTextParagraphProperties);
        }
        #endregion //LoadLvl5pPr

        #region LoadLvl6pPr

		/// <summary>
		/// Same pattern as LoadLvl5pPr, but the result goes into Lvl6pPr; the read happens before
		/// the parent check.
		/// </summary>
		public static void LoadLvl6pPr(XmlPartManagerBase partManager)
		{
			var chartExPartManager = partManager as ObjectModelChartExPartManager;
			var ctTextParagraphProperties = CT_TextParagraphProperties_DML.Read(chartExPartManager);
			var parent = Get<CT_TextListStyle>(chartExPartManager, true);
            if (parent == null)
                return;
            parent.Lvl6pPr = ctTextParagraphProperties;
            Push(chartExPartManager, ctTextParagraphProperties);
        }
        #endregion //LoadLvl6pPr

        #region LoadLvl7pPr

		/// <summary>
		/// Level-7 counterpart; only the target property differs from the other level handlers.
		/// </summary>
		public static void LoadLvl7pPr(XmlPartManagerBase partManager)
		{
			var chartExPartManager = partManager as ObjectModelChartExPartManager;
			var ctTextParagraphProperties = CT_TextParagraphProperties_DML.Read(chartExPartManager);
			var parent = Get<CT_TextListStyle>(chartExPartManager, true);
            if (parent == null)
                return;
            parent.Lvl7pPr = ctTextParagraphProperties;
            Push(chartExPartManager, ctTextParagraphProperties);
        }
        #endregion //LoadLvl7pPr

        #region LoadLvl8pPr

		/// <summary>
		/// Level-8 counterpart; without a CT_TextListStyle parent nothing is pushed, so nested
		/// elements have no paragraph properties from this element to attach to.
		/// </summary>
		public static void LoadLvl8pPr(XmlPartManagerBase partManager)
		{
			var chartExPartManager = partManager as ObjectModelChartExPartManager;
			var ctTextParagraphProperties = CT_TextParagraphProperties_DML.Read(chartExPartManager);
			var parent = Get<CT_TextListStyle>(chartExPartManager, true);
            if (parent == null)
                return;
            parent.Lvl8pPr = ctTextParagraphProperties;
            Push(chartExPartManager, ctTextParagraphProperties);
        }
        #endregion //LoadLvl8pPr

        #region LoadLvl9pPr

		/// <summary>
		/// Level-9 counterpart.
		/// </summary>
		public static void LoadLvl9pPr(XmlPartManagerBase partManager)
		{
			var chartExPartManager = partManager as ObjectModelChartExPartManager;
			var ctTextParagraphProperties = CT_TextParagraphProperties_DML.Read(chartExPartManager);
			var parent = Get<CT_TextListStyle>(chartExPartManager, true);
            if (parent == null)
                return;
            parent.Lvl9pPr = ctTextParagraphProperties;
            Push(chartExPartManager, ctTextParagraphProperties);
        }
        #endregion //LoadLvl9pPr

        #region LoadLnSpc

        /// <summary>
        /// Line spacing starts as an empty CT_TextSpacing, and its actual value comes later from
        /// LoadSpcPct or LoadSpcPts, which look up the pushed object.
        /// </summary>
        public static void LoadLnSpc(XmlPartManagerBase partManager)
		{
			var chartExPartManager = partManager as ObjectModelChartExPartManager;
			var parent = Get<CT_TextParagraphProperties_DML>(chartExPartManager, true);
            if (parent == null)
                return;
            // Created only after the parent check, so a missing paragraph-properties parent leaves
            // nothing pushed for spcPct or spcPts to fill in.
            var ctTextSpacing = new CT_TextSpacing();

            parent.LnSpc = ctTextSpacing;

            Push(chartExPartManager, ctTextSpacing);
        }
        #endregion //LoadLnSpc

        #region LoadSpcBef

        /// <summary>
        /// Same flow as LoadLnSpc for the space-before setting.
        /// </summary>
        public static void LoadSpcBef(XmlPartManagerBase partManager)
		{
			var chartExPartManager = partManager as ObjectModelChartExPartManager;
			var parent = Get<CT_TextParagraphProperties_DML>(chartExPartManager, true);
            if (parent == null)
                return;
            var ctTextSpacing = new CT_TextSpacing();

            parent.SpcBef = ctTextSpacing;

            Push(chartExPartManager, ctTextSpacing);
        }
        #endregion //LoadSpcBef

        #region LoadSpcAft

        /// <summary>
        /// Same flow as LoadLnSpc for the space-after setting; the three spacing handlers differ
        /// only in which property receives the object.
        /// </summary>
        public static void LoadSpcAft(XmlPartManagerBase partManager)
		{
			var chartExPartManager = partManager as ObjectModelChartExPartManager;
			var parent = Get<CT_TextParagraphProperties_DML>(chartExPartManager, true);
            if (parent == null)
                return;
            var ctTextSpacing = new CT_TextSpacing();

            parent.SpcAft = ctTextSpacing;

            Push(chartExPartManager, ctTextSpacing);
        }
        #endregion //LoadSpcAft

        #region LoadBuClrTx

        /// <summary>
        /// A leaf marker that carries no data, so it is assigned but not pushed.
        /// </summary>
        public static void LoadBuClrTx(XmlPartManagerBase partManager)
		{
			var chartExPartManager = partManager as ObjectModelChartExPartManager;
			var parent = Get<CT_TextParagraphProperties_DML>(chartExPartManager, true);
            if (parent == null)
                return;
            var ctTextBulletColorFollowText = new CT_TextBulletColorFollowText();

            // Group1 holds the bullet-color choice, which is set either here or by LoadBuClr.
            parent.Group1.BuClrTx = ctTextBulletColorFollowText;
        }
        #endregion //LoadBuClrTx

        #region LoadBuClr

        /// <summary>
        /// The bullet color is pushed because its value comes from nested color elements that
        /// attach to the CT_Color_DML found on top.
        /// </summary>
        public static void LoadBuClr(XmlPartManagerBase partManager)
		{
			var chartExPartManager = partManager as ObjectModelChartExPartManager;
			var parent = Get<CT_TextParagraphProperties_DML>(chartExPartManager, true);
            if (parent == null)
                return;
            var ctColor = new CT_Color_DML();

            parent.Group1.BuClr = ctColor;

            Push(chartExPartManager, ctColor);
        }
        #endregion //LoadBuClr

        #region LoadBuSzTx

        /// <summary>
        /// Group2 holds the bullet-size choice: follow-text, percent or points, each set by its own
        /// handler.
        /// </summary>
        public static void LoadBuSzTx(XmlPartManagerBase partManager)
		{
			var chartExPartManager = partManager as ObjectModelChartExPartManager;
			var parent = Get<CT_TextParagraphProperties_DML>(chartExPartManager, true);
            if (parent == null)
                return;
            var ctTextBulletSizeFollowText = new CT_TextBulletSizeFollowText();

            parent.Group2.BuSzTx = ctTextBulletSizeFollowText;
        }
        #endregion //LoadBuSzTx

        #region LoadBuSzPct

        /// <summary>
        /// The percentage is read from the element's attributes before the object is built; the
        /// result is not pushed because it has no children.
        /// </summary>
        public static void LoadBuSzPct(XmlPartManagerBase partManager)
		{
			var chartExPartManager = partManager as ObjectModelChartExPartManager;
			var parent = Get<CT_TextParagraphProperties_DML>(chartExPartManager, true);
            if (parent == null)
                return;
            int val;
            // Read fills val through an out parameter, and the value is then copied into a new
            // object.
            CT_TextBulletSizePercent.Read(chartExPartManager, out val);
            CT_TextBulletSizePercent ctTextBulletSizePercent = new CT_TextBulletSizePercent() { Val = val };

            parent.Group2.BuSzPct = ctTextBulletSizePercent;
        }
        #endregion //LoadBuSzPct

        #region LoadBuSzPts

        /// <summary>
        /// Point-size counterpart of LoadBuSzPct, storing the value it reads in BuSzPts.
        /// </summary>
        public static void LoadBuSzPts(XmlPartManagerBase partManager)
		{
			var chartExPartManager = partManager as ObjectModelChartExPartManager;
			var parent = Get<CT_TextParagraphProperties_DML>(chartExPartManager, true);
            if (parent == null)
                return;
            int val;
            CT_TextBulletSizePoint.Read(chartExPartManager, out val);
            CT_TextBulletSizePoint ctTextBulletSizePoint = new CT_TextBulletSizePoint() { Val = val };

            parent.Group2.BuSzPts = ctTextBulletSizePoint;
        }
        #endregion //LoadBuSzPts

        #region LoadBuFontTx

        /// <summary>
        /// Group3 holds the bullet typeface choice, which is either this follow-text marker or an
        /// explicit font from LoadBuFont.
        /// </summary>
        public static void LoadBuFontTx(XmlPartManagerBase partManager)
		{
			var chartExPartManager = partManager as ObjectModelChartExPartManager;
			var parent = Get<CT_TextParagraphProperties_DML>(chartExPartManager, true);
            if (parent == null)
                return;
            var ctTextBulletTypefaceFollowText = new CT_TextBulletTypefaceFollowText();

            parent.Group3.BuFontTx = ctTextBulletTypefaceFollowText;
        }
        #endregion //LoadBuFontTx

        #region LoadBuFont

        /// <summary>
        /// The explicit bullet font is read in one call and stored as is; nothing is pushed.
        /// </summary>
        public static void LoadBuFont(XmlPartManagerBase partManager)
		{
			var chartExPartManager = partManager as ObjectModelChartExPartManager;
			var parent = Get<CT_TextParagraphProperties_DML>(chartExPartManager, true);
            if (parent == null)
                return;
            // The shared text-font reader is given this element's qualified name as well as the
            // part manager.
            var ctTextFont = DMLUtils.Read_CT_TextFont(chartExPartManager, "http://purl.oclc.org/ooxml/drawingml/main/buFont");

            parent.Group3.BuFont = ctTextFont;
        }
        #endregion //LoadBuFont

        #region LoadBuNone

        /// <summary>
        /// Group4 holds the bullet kind: none, auto-number, character or picture, each set by its
        /// own handler.
        /// </summary>
        public static void LoadBuNone(XmlPartManagerBase partManager)
		{
			var chartExPartManager = partManager as ObjectModelChartExPartManager;
			var parent = Get<CT_TextParagraphProperties_DML>(chartExPartManager, true);
            if (parent == null)
                return;
            var ctTextNoBullet = new CT_TextNoBullet();

            parent.Group4.BuNone = ctTextNoBullet;
        }
        #endregion //LoadBuNone

        #region LoadBuAutoNum

        /// <summary>
        /// The numbering scheme and the optional start value are read from attributes and stored
        /// together in Group4.
        /// </summary>
        public static void LoadBuAutoNum(XmlPartManagerBase partManager)
		{
			var chartExPartManager = partManager as ObjectModelChartExPartManager;
			var parent = Get<CT_TextParagraphProperties_DML>(chartExPartManager, true);
            if (parent == null)
                return;
            ST_TextAutonumberScheme type;
			// StartAt is nullable, so an auto-number bullet can carry no start value instead of a
			// forced number.
			int? startAt;
			CT_TextAutonumberBullet.Read(chartExPartManager, out type, out startAt);
			CT_TextAutonumberBullet ctTextAutonumberBullet = new CT_TextAutonumberBullet() { Type = type, StartAt = startAt };

			parent.Group4.BuAutoNum = ctTextAutonumberBullet;
        }
        #endregion //LoadBuAutoNum

        #region LoadBuChar

        /// <summary>
        /// The bullet character string is read and stored unchanged in Group4.
        /// </summary>
        public static void LoadBuChar(XmlPartManagerBase partManager)
		{
			var chartExPartManager = partManager as ObjectModelChartExPartManager;
			var parent = Get<CT_TextParagraphProperties_DML>(chartExPartManager, true);
            if (parent == null)
                return;
            string ch;
			CT_TextCharBullet.Read(chartExPartManager, out ch);
			CT_TextCharBullet ctTextCharBullet = new CT_TextCharBullet() { Char = ch };

			parent.Group4.BuChar = ctTextCharBullet;
        }
        #endregion //LoadBuChar

        #region LoadBuBlip

        /// <summary>
        /// A picture bullet needs its blip from a nested element, so the empty CT_TextBlipBullet is
        /// pushed for LoadBlip to find.
        /// </summary>
        public static void LoadBuBlip(XmlPartManagerBase partManager)
		{
			var chartExPartManager = partManager as ObjectModelChartExPartManager;
			var parent = Get<CT_TextParagraphProperties_DML>(chartExPartManager, true);
            if (parent == null)
                return;
            var ctTextBlipBullet = new CT_TextBlipBullet();

            parent.Group4.BuBlip = ctTextBlipBullet;

            // Without this push LoadBlip would not find a CT_TextBlipBullet and would set the blip
            // only on a CT_BlipFillProperties_DML, or on nothing.
            Push(chartExPartManager, ctTextBlipBullet);
        }
        #endregion //LoadBuBlip

        #region LoadTabLst

        /// <summary>
        /// The tab list wrapper is pushed so nested tab-stop elements can add to it.
        /// </summary>
        public static void LoadTabLst(XmlPartManagerBase partManager)
		{
			var chartExPartManager = partManager as ObjectModelChartExPartManager;
			var parent = Get<CT_TextParagraphProperties_DML>(chartExPartManager, true);
            if (parent == null)
                return;
            // Tab starts as an empty list rather than null. The parent receives the result of the
            // explicit conversion to List<CT_TextTabStop>, and the wrapper itself is what gets
            // pushed.
            var ctTextTabStopList = new CT_TextTabStopList() { Tab = new List<CT_TextTabStop>() };

            parent.TabLst = (List<CT_TextTabStop>)ctTextTabStopList;

            Push(chartExPartManager, ctTextTabStopList);
        }
        #endregion //LoadTabLst
        #region LoadDefRPr

        /// <summary>
        /// Default run properties are read in one call, stored on the paragraph properties, and
        /// pushed so nested run-level elements can find them.
        /// </summary>
        public static void LoadDefRPr(XmlPartManagerBase partManager)
		{
			var chartExPartManager = partManager as ObjectModelChartExPartManager;
			var parent = Get<CT_TextParagraphProperties_DML>(chartExPartManager, true);
            if (parent == null)
                return;
            var ctTextCharacterProperties = CT_TextCharacterProperties_DML.Read(chartExPartManager, "http://purl.oclc.org/ooxml/drawingml/main/defRPr");

            parent.DefRPr = ctTextCharacterProperties;

            Push(chartExPartManager, ctTextCharacterProperties);
        }
        #endregion //LoadDefRPr
        #region LoadSpcPct

        /// <summary>
        /// Fills in the spacing object pushed by LoadLnSpc, LoadSpcBef or LoadSpcAft. For example,
        /// with lvl5pPr containing lnSpc containing spcPct, LoadLvl5pPr pushes the paragraph
        /// properties, LoadLnSpc finds them and pushes a CT_TextSpacing, and this handler finds
        /// that spacing and sets SpcPct.
        /// </summary>
        public static void LoadSpcPct(XmlPartManagerBase partManager)
		{
			var chartExPartManager = partManager as ObjectModelChartExPartManager;
			var parent = Get<CT_TextSpacing>(chartExPartManager, true);
            if (parent == null)
                return;
            int val;
            CT_TextSpacingPercent.Read(chartExPartManager, out val);
            CT_TextSpacingPercent ctTextSpacingPercent = new CT_TextSpacingPercent() { Val = val };

            parent.SpcPct = ctTextSpacingPercent;
        }
        #endregion //LoadSpcPct
        #region LoadSpcPts

        /// <summary>
        /// Point-based counterpart of LoadSpcPct; it writes SpcPts on the same pushed
        /// CT_TextSpacing.
        /// </summary>
        public static void LoadSpcPts(XmlPartManagerBase partManager)
		{
			var chartExPartManager = partManager as ObjectModelChartExPartManager;
			var parent = Get<CT_TextSpacing>(chartExPartManager, true);
            if (parent == null)
                return;
            int val;
            CT_TextSpacingPoint.Read(chartExPartManager, out val);
            CT_TextSpacingPoint ctTextSpacingPoint = new CT_TextSpacingPoint() { Val = val };

            parent.SpcPts = ctTextSpacingPoint;
        }
        #endregion //LoadSpcPts
        #region LoadBlip

        /// <summary>
        /// A blip can belong either to a picture bullet or to a blip fill, so the parent is looked
        /// up among several types through ISupportSetProperty instead of Get&lt;T&gt;.
        /// </summary>
        public static void LoadBlip(XmlPartManagerBase partManager)
		{
			// These are the parent types that can accept a blip; SetProperty with
			// ElementPropertyIds.Blip lets each of them store the blip in its own way.
			Type[] types = new Type[] {
			typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextBlipBullet),
typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_BlipFillProperties_DML), };
			var chartExPartManager = partManager as ObjectModelChartExPartManager;
			CT_Blip_DML ctBlip = CT_Blip_DML.Read(chartExPartManager);

			// The blip is read before this lookup, so its attributes are read even when no parent
			// is found.
			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(chartExPartManager, types, false);
			if (parent != null)
				parent.SetProperty(ElementPropertyIds.Blip, ctBlip);

			// The push happens whether or not a parent was found, so nested alpha-effect elements
			// still attach to this blip.
			Push(chartExPartManager, ctBlip);
		}
        #endregion //LoadBlip
        #region LoadAlphaBiLevel

        /// <summary>
        /// Each alpha handler accepts either a CT_Blip_DML, such as the one pushed by LoadBlip, or
        /// a CT_EffectContainer as its parent. The threshold attribute is read first, and the
        /// effect is attached through SetProperty.
        /// </summary>
        public static void LoadAlphaBiLevel(XmlPartManagerBase partManager)
        {
			Type[] types = new Type[] {
			typeof(CT_Blip_DML),
typeof(CT_EffectContainer), };
			var chartExPartManager = partManager as ObjectModelChartExPartManager;
			int thresh;
            // The threshold is read through an out parameter and copied into the new effect.
            CT_AlphaBiLevelEffect.Read(chartExPartManager, out thresh);
            CT_AlphaBiLevelEffect ctAlphaBiLevelEffect = new CT_AlphaBiLevelEffect() { Thresh = thresh };

			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(chartExPartManager, types, false);
			if (parent != null)
				parent.SetProperty(ElementPropertyIds.AlphaBiLevelEffect, ctAlphaBiLevelEffect);
        }
        #endregion //LoadAlphaBiLevel
        #region LoadAlphaCeiling

        /// <summary>
        /// Has no attributes to read, so a bare effect object is attached; it is not pushed.
        /// </summary>
        public static void LoadAlphaCeiling(XmlPartManagerBase partManager)
        {
			Type[] types = new Type[] {
			typeof(CT_Blip_DML),
typeof(CT_EffectContainer), };
			var chartExPartManager = partManager as ObjectModelChartExPartManager;
			var ctAlphaCeilingEffect = new CT_AlphaCeilingEffect();

			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(chartExPartManager, types, false);
			if (parent != null)
				parent.SetProperty(ElementPropertyIds.AlphaCeilingEffect, ctAlphaCeilingEffect);
        }
        #endregion //LoadAlphaCeiling
        #region LoadAlphaFloor

        /// <summary>
        /// Like LoadAlphaCeiling, a bare effect attached to the blip or effect container without a
        /// push.
        /// </summary>
        public static void LoadAlphaFloor(XmlPartManagerBase partManager)
        {
			Type[] types = new Type[] {
			typeof(CT_Blip_DML),
typeof(CT_EffectContainer), };
			var chartExPartManager = partManager as ObjectModelChartExPartManager;
			var ctAlphaFloorEffect = new CT_AlphaFloorEffect();

			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(chartExPartManager, types, false);
			if (parent != null)
				parent.SetProperty(ElementPropertyIds.AlphaFloorEffect, ctAlphaFloorEffect);
        }
        #endregion //LoadAlphaFloor
        #region LoadAlphaInv

        /// <summary>
        /// Builds a bare inverse effect and attaches it the same way as the other alpha effects.
        /// </summary>
        public static void LoadAlphaInv(XmlPartManagerBase partManager)
        {
			Type[] types = new Type[] {
			typeof(CT_Blip_DML),
typeof(CT_EffectContainer), };
			var chartExPartManager = partManager as ObjectModelChartExPartManager;
			var ctAlphaInverseEffect = new CT_AlphaInverseEffect();

			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(chartExPartManager, types, false);
			if (parent != null)
				parent.SetProperty(ElementPropertyIds.AlphaInverseEffect, ctAlphaInverseEffect);

			// Unlike the other alpha handlers in this file, this one also pushes its effect, so
			// later handlers that look up a CT_AlphaInverseEffect can find it.
			Push(chartExPartManager, ctAlphaInverseEffect);
        }
        #endregion //LoadAlphaInv
        #region LoadAlphaModFix

        /// <summary>
        /// Reads the optional amount and attaches a fixed alpha-modulation effect; it is not
        /// pushed.
        /// </summary>
        public static void LoadAlphaModFix(XmlPartManagerBase partManager)
        {
			Type[] types = new Type[] {
			typeof(CT_Blip_DML),
typeof(CT_EffectContainer), };
			var chartExPartManager = partManager as ObjectModelChartExPartManager;
			// Amt is nullable, so the effect can carry no amount instead of a value of zero.
			int? amt;
            CT_AlphaModulateFixedEffect.Read(chartExPartManager, out amt);
            CT_AlphaModulateFixedEffect ctAlphaModulateFixedEffect = new CT_AlphaModulateFixedEffect() { Amt = amt };

			ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(chartExPartManager, types, false);
			if (parent != null)
				parent.SetProperty(ElementPropertyIds.AlphaModulateFixedEffect, ctAlphaModulateFixedEffect);
        }
        #endregion //LoadAlphaModFix

        #endregion // Member Methods
    }
}
