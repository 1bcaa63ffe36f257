/*
 * Builds DrawingML fill, line, effect and text-character property objects while chartex XML is
 * read, with one static handler per element. Each handler casts the part manager to
 * ObjectModelChartExPartManager, reads the element's attributes through a static Read helper where
 * the element has any, and creates the matching CT_ object. Fills, lines and effects are handed
 * through ISupportSetProperty to an owner of one of several candidate types, while nested elements
 * look up their parent with Get<T> and assign themselves to one of its members. Handlers whose
 * element can have children Push the new object so those child handlers can find it, and a handler
 * that finds no parent returns without attaching or pushing anything.
 */
using System;
using System.Collections.Generic;
using System.IO;

using XlsxDML = Infragistics.Documents.Excel.Serialization.XLSX.DML;
using ExcelOM = Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.Excel2007;
using Excel = Infragistics.Documents.Excel;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;


namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
	/// Provides methods for deserializing chartex parts of the package.
	/// </summary>
	internal partial class ChartExDeserializer
	{
        #region EG_FillProperties

        #region LoadGradFill

        /// <summary>
        /// Handles a gradient fill by reading flip and rotWithShape into a new
        /// CT_GradientFillProperties, handing it to an owner among the listed types, and pushing it
        /// so the gsLst, lin, path and tileRect handlers can reach it with Get.
        /// </summary>
        public static void LoadGradFill(XmlPartManagerBase partManager)
        {
            // These are the types that may own this fill; the object returned by
            // GetISupportSetPropertyImpl receives it under the CT_GradientFillProperties id.
            Type[] types =
                new Type[] {
                    typeof(CT_FillEffect),
                    typeof(CT_FillOverlayEffect),
                    typeof(CT_TextCharacterProperties_DML),
                    typeof(CT_LineProperties_DML),
                    typeof(CT_TextUnderlineFillGroupWrapper),
                    typeof(CT_ShapeProperties_DML)
                };

            // A part manager of any other type makes this null, and that null is passed on to the
            // Read and lookup calls below.
            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;

            ST_TileFlipMode? flip;
            bool? rotWithShape;
            CT_GradientFillProperties.Read(chartExPartManager, out flip, out rotWithShape);

            CT_GradientFillProperties gradFill =
                new CT_GradientFillProperties()
                {
                    Flip = flip,
                    RotWithShape = rotWithShape
                };

            ISupportSetProperty model =
                SerializationUtils.GetISupportSetPropertyImpl(
                chartExPartManager, types, false);
            // When no owner is returned, the fill is stored nowhere, but it is still pushed below,
            // so its child handlers still find a CT_GradientFillProperties to fill in.
            if (model != null)
                model.SetProperty(ElementPropertyIds.CT_GradientFillProperties, gradFill);

            // Pushing makes this object available to Get<CT_GradientFillProperties> in LoadGsLst,
            // LoadLin, LoadPath and LoadTileRect.
            Push(chartExPartManager, gradFill);
        }

        #endregion LoadGradFill

        #region LoadBlipFill

        public static void LoadBlipFill(XmlPartManagerBase partManager)
        {
            // These are the same candidate owners as for the gradient fill, minus
            // CT_LineProperties_DML, so this handler never hands a blip fill to line properties.
            Type[] types =
           new Type[] {
                    typeof(CT_FillEffect),
                    typeof(CT_FillOverlayEffect),
                    typeof(CT_TextCharacterProperties_DML),
                    typeof(CT_TextUnderlineFillGroupWrapper),
                    typeof(CT_ShapeProperties_DML)
                };

            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;

            // CT_BlipFillProperties_DML.Read builds the object itself, whereas the gradient and
            // pattern handlers read loose values and construct the object here.
            CT_BlipFillProperties_DML blipFill = CT_BlipFillProperties_DML.Read(chartExPartManager);

            ISupportSetProperty model =
                SerializationUtils.GetISupportSetPropertyImpl(
                chartExPartManager, types, false);
            if (model != null)
                model.SetProperty(ElementPropertyIds.CT_BlipFillProperties, blipFill);

            // Pushed so that LoadSrcRect, LoadTile and LoadStretch can attach their parts to it.
            Push(chartExPartManager, blipFill);
        }

        #endregion LoadBlipFill

        #region LoadPattFill

        /// <summary>
        /// Handles a pattern fill: the preset pattern goes into Prst, and the fgClr and bgClr
        /// handlers later set the two colors on the pushed object.
        /// </summary>
        public static void LoadPattFill(XmlPartManagerBase partManager)
        {
            Type[] types =
                new Type[] {
                    typeof(CT_FillEffect),
                    typeof(CT_FillOverlayEffect),
                    typeof(CT_TextCharacterProperties_DML),
                    typeof(CT_LineProperties_DML),
                    typeof(CT_TextUnderlineFillGroupWrapper),
                    typeof(CT_ShapeProperties_DML)
                };

            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;

            ST_PresetPatternVal? prst;
            CT_PatternFillProperties.Read(chartExPartManager, out prst);

            CT_PatternFillProperties pattFill =
                new CT_PatternFillProperties()
                {
                    Prst = prst
                };

            ISupportSetProperty model =
                SerializationUtils.GetISupportSetPropertyImpl(
                chartExPartManager, types, false);
            if (model != null)
                model.SetProperty(ElementPropertyIds.CT_PatternFillProperties, pattFill);

            // Pushed so that LoadFgClr and LoadBgClr can find it with
            // Get<CT_PatternFillProperties>.
            Push(chartExPartManager, pattFill);
        }

        #endregion LoadPattFill

        #region LoadGrpFill

        /// <summary>
        /// A group fill reads no attributes, so an empty CT_GroupFillProperties is handed to the
        /// owner; its candidate list matches the blip fill's, without line properties.
        /// </summary>
        public static void LoadGrpFill(XmlPartManagerBase partManager)
        {
            Type[] types =
                new Type[] {
                    typeof(CT_FillEffect),
                    typeof(CT_FillOverlayEffect),
                    typeof(CT_TextCharacterProperties_DML),
                    typeof(CT_TextUnderlineFillGroupWrapper),
                    typeof(CT_ShapeProperties_DML)
                };

            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;

            CT_GroupFillProperties grpFill =
                new CT_GroupFillProperties();

            ISupportSetProperty model =
                SerializationUtils.GetISupportSetPropertyImpl(
                chartExPartManager, types, false);
            if (model != null)
                model.SetProperty(ElementPropertyIds.CT_GroupFillProperties, grpFill);

            Push(chartExPartManager, grpFill);
        }

        #endregion LoadGrpFill

        #region LoadGsLst

        /// <summary>
        /// Creates the gradient stop list under the enclosing gradient fill and pushes it for
        /// LoadGs.
        /// </summary>
        public static void LoadGsLst(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;

            // Gs starts as an empty list, so LoadGs can append each stop directly; three gs
            // elements give a Gs holding three stops in the order their handlers run.
            CT_GradientStopList gsLst =
                new CT_GradientStopList()
                {
                    Gs = new List<CT_GradientStop>()
                };

            CT_GradientFillProperties gradFill = Get<CT_GradientFillProperties>(chartExPartManager, true);

            // Without an enclosing gradient fill the list is neither attached nor pushed, so it is
            // not there for the gs handlers that follow.
            if (gradFill == null)
                return;

            // Assignment replaces any list set earlier on the same gradient fill, so a second
            // gsLst drops the stops read into the first.
            gradFill.GsLst = gsLst;

            Push(chartExPartManager, gsLst);
        }

        #endregion LoadGsLst

        #region LoadLin

        /// <summary>
        /// Reads a linear shade's angle and scaled flag and stores the result in the gradient
        /// fill's Group; nothing is pushed, as the element gets no child handlers here.
        /// </summary>
        public static void LoadLin(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;

            int? ang;
            bool? scaled;
            // The attributes are read before the parent lookup, so they are read even when the
            // result is dropped for lack of a gradient fill.
            CT_LinearShadeProperties.Read(chartExPartManager, out ang, out scaled);

            CT_LinearShadeProperties linShd =
                new CT_LinearShadeProperties()
                {
                    Ang = ang,
                    Scaled = scaled
                };

            CT_GradientFillProperties gradFill = Get<CT_GradientFillProperties>(chartExPartManager, true);

            if (gradFill == null)
                return;

            // Setting Group.Lin overwrites any linear shade stored earlier on the same gradient
            // fill; LoadPath writes Group.Path on the same Group.
            gradFill.Group.Lin = linShd;
        }

        #endregion LoadLin

        #region LoadPath

        public static void LoadPath(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;

            // Unlike in LoadLin, the parent is looked up before the attributes are read, so
            // nothing is read when there is no gradient fill.
            CT_GradientFillProperties gradFill = Get<CT_GradientFillProperties>(chartExPartManager, true);

            if (gradFill == null)
                return;

            ST_PathShadeType? path;
            CT_PathShadeProperties.Read(chartExPartManager, out path);

            CT_PathShadeProperties pathShd =
                new CT_PathShadeProperties()
                {
                    Path = path
                };

            gradFill.Group.Path = pathShd;

            // Pushed so that LoadFillToRect can set FillToRect on this path shade.
            Push(chartExPartManager, pathShd);
        }

        #endregion LoadPath

        #region LoadTileRect

        /// <summary>
        /// Reads a relative rectangle and stores it as the enclosing gradient fill's TileRect; a
        /// later tileRect on the same fill replaces it.
        /// </summary>
        public static void LoadTileRect(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;

            CT_RelativeRect rect = DMLUtils.Read_CT_RelativeRect(chartExPartManager);

            CT_GradientFillProperties gradFill = Get<CT_GradientFillProperties>(chartExPartManager, true);

            if (gradFill == null)
                return;

            gradFill.TileRect = rect;
        }

        #endregion LoadTileRect

        #endregion EG_FillProperties

        #region Shared 

        #region LoadGs

        /// <summary>
        /// Reads one stop's position, creates the stop and appends it to the enclosing stop list
        /// created by LoadGsLst.
        /// </summary>
        public static void LoadGs(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;

            ST_PositiveFixedPercentage pos;
            CT_GradientStop.Read(chartExPartManager, out pos);

            CT_GradientStop gs =
                new CT_GradientStop()
                {
                    Pos = pos
                };

            CT_GradientStopList gsLst = Get<CT_GradientStopList>(chartExPartManager, true);

            if (gsLst == null)
                return;

            // Appending rather than assigning keeps every stop read for this list, in call order.
            gsLst.Gs.Add(gs);

            // Pushed so that handlers for the stop's child elements can find it.
            Push(chartExPartManager, gs);
        }

        #endregion LoadGs

        #region LoadFillToRect

        /// <summary>
        /// Stores a relative rectangle as FillToRect on the path shade that LoadPath pushed; if no
        /// path shade is found, the rectangle is read but discarded.
        /// </summary>
        public static void LoadFillToRect(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;

            CT_RelativeRect rect = DMLUtils.Read_CT_RelativeRect(chartExPartManager);

            CT_PathShadeProperties pathShd = Get<CT_PathShadeProperties>(chartExPartManager, true);

            if (pathShd == null)
                return;

            pathShd.FillToRect = rect;
        }

        #endregion LoadFillToRect

        #region LoadSrcRect

        /// <summary>
        /// Stores a relative rectangle as SrcRect on the enclosing blip fill; the rectangle is read
        /// before the lookup and is discarded when there is no blip fill.
        /// </summary>
        public static void LoadSrcRect(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;

            CT_RelativeRect rect = DMLUtils.Read_CT_RelativeRect(chartExPartManager);

            CT_BlipFillProperties_DML blipFill = Get<CT_BlipFillProperties_DML>(chartExPartManager, true);

            if (blipFill == null)
                return;

            blipFill.SrcRect = rect;
        }

        #endregion LoadSrcRect

        #region LoadTile

        /// <summary>
        /// Reads tile settings into the blip fill's Group.Tile; LoadStretch writes Group.Stretch on
        /// the same Group object.
        /// </summary>
        public static void LoadTile(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;

            CT_TileInfoProperties tile = DMLUtils.Read_CT_TileInfoProperties(chartExPartManager);

            CT_BlipFillProperties_DML blipFill = Get<CT_BlipFillProperties_DML>(chartExPartManager, true);

            if (blipFill == null)
                return;

            blipFill.Group.Tile = tile;
        }

        #endregion LoadTile

        #region LoadStretch

        /// <summary>
        /// Creates an empty stretch object under the enclosing blip fill and pushes it so
        /// LoadFillRect can add its rectangle.
        /// </summary>
        public static void LoadStretch(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;

            CT_BlipFillProperties_DML blipFill = Get<CT_BlipFillProperties_DML>(chartExPartManager, true);

            if (blipFill == null)
                return;


            CT_StretchInfoProperties stretchInfo =
                new CT_StretchInfoProperties();

            blipFill.Group.Stretch = stretchInfo;

            Push(chartExPartManager, stretchInfo);
        }

        #endregion LoadStretch

        #region LoadFillRect

        /// <summary>
        /// Sets FillRect on the stretch pushed by LoadStretch.
        /// </summary>
        public static void LoadFillRect(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;

            // The stretch is looked up before the rectangle is read, so no rectangle is read when
            // there is no stretch.
            CT_StretchInfoProperties stretchInfo = Get<CT_StretchInfoProperties>(chartExPartManager, true);

            if (stretchInfo == null)
                return;

            CT_RelativeRect rect =
                DMLUtils.Read_CT_RelativeRect(chartExPartManager);

            stretchInfo.FillRect = rect;
        }

        #endregion LoadFillRect

        #region LoadFgClr

        /// <summary>
        /// Attaches a new, empty color as the pattern fill's foreground and pushes it so handlers
        /// for its child elements can find it.
        /// </summary>
        public static void LoadFgClr(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;

            // The color is created before the parent lookup and is simply discarded when there is
            // no pattern fill.
            CT_Color_DML fgClr = new CT_Color_DML();

            CT_PatternFillProperties pattFill = Get<CT_PatternFillProperties>(chartExPartManager, true);

            if (pattFill == null)
                return;

            pattFill.FgClr = fgClr;

            Push(chartExPartManager, fgClr);
        }

        #endregion LoadFgClr

        #region LoadBgClr

        /// <summary>
        /// Attaches a new, empty color as the pattern fill's background, created only after the
        /// pattern fill is found, and pushes it for its child handlers.
        /// </summary>
        public static void LoadBgClr(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;

            CT_PatternFillProperties pattFill = Get<CT_PatternFillProperties>(chartExPartManager, true);

            if (pattFill == null)
                return;

            CT_Color_DML bgClr = new CT_Color_DML();
            pattFill.BgClr = bgClr;

            Push(chartExPartManager, bgClr);
        }

        #endregion LoadBgClr

        #region LoadClrFrom

        /// <summary>
        /// Gives the enclosing color change effect a new, empty ClrFrom color and pushes it for the
        /// color's child handlers.
        /// </summary>
        public static void LoadClrFrom(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;

            CT_ColorChangeEffect colorChange = Get<CT_ColorChangeEffect>(chartExPartManager, true);

            if (colorChange == null)
                return;

            CT_Color_DML clrFrom = new CT_Color_DML();
            colorChange.ClrFrom = clrFrom;

            Push(chartExPartManager, clrFrom);
        }

        #endregion LoadClrFrom

        #region LoadClrTo

        /// <summary>
        /// Gives the enclosing color change effect a new, empty ClrTo color and pushes it,
        /// mirroring LoadClrFrom.
        /// </summary>
        public static void LoadClrTo(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;

            CT_ColorChangeEffect colorChange = Get<CT_ColorChangeEffect>(chartExPartManager, true);

            if (colorChange == null)
                return;

            CT_Color_DML clrTo = new CT_Color_DML();
            colorChange.ClrTo = clrTo;

            Push(chartExPartManager, clrTo);
        }

        #endregion LoadClrTo

        #region LoadTab

        /// <summary>
        /// Appends one tab stop, built from its position and alignment, to the enclosing tab stop
        /// list.
        /// </summary>
        public static void LoadTab(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;

            CT_TextTabStopList tabLst = Get<CT_TextTabStopList>(chartExPartManager, true);

            if (tabLst == null)
                return;

            int? pos;
            ST_TextTabAlignType? align;
            // The stop is appended whatever values Read produces, including null position or
            // alignment.
            CT_TextTabStop.Read(chartExPartManager, out pos, out align);

            CT_TextTabStop tab =
                new CT_TextTabStop()
                {
                    Algn = align,
                    Pos = pos
                };

            // Tab must already hold a list on the enclosing object, since this handler does not
            // create it; nothing is pushed because a tab stop has no child handlers here.
            tabLst.Tab.Add(tab);
        }

        #endregion LoadTab

        #region LoadLn

        /// <summary>
        /// Reads line properties, hands them to an enclosing text character or shape properties
        /// object under the CT_LineProperties id, and pushes them.
        /// </summary>
        public static void LoadLn(XmlPartManagerBase partManager)
        {
            Type[] types =
                new Type[] {
                    typeof(CT_TextCharacterProperties_DML),
                    typeof(CT_ShapeProperties_DML)
                };

            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;

            CT_LineProperties_DML ln = CT_LineProperties_DML.Read(chartExPartManager);

            ISupportSetProperty model =
                SerializationUtils.GetISupportSetPropertyImpl(
                chartExPartManager, types, false);
            if (model != null)
                model.SetProperty(ElementPropertyIds.CT_LineProperties, ln);

            // Once pushed, the line can receive gradient and pattern fills, whose candidate owner
            // lists include CT_LineProperties_DML.
            Push(chartExPartManager, ln);
        }

        #endregion LoadLn

        #region LoadEffectLst

        /// <summary>
        /// Creates an empty effect list, hands it to an enclosing text character or shape
        /// properties object, and pushes it so its effect handlers can find it.
        /// </summary>
        public static void LoadEffectLst(XmlPartManagerBase partManager)
        {
            Type[] types =
                new Type[] {
                    typeof(CT_TextCharacterProperties_DML),
                    typeof(CT_ShapeProperties_DML)
                };

            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;

            CT_EffectList effectLst = new CT_EffectList();

            ISupportSetProperty model =
                SerializationUtils.GetISupportSetPropertyImpl(
                chartExPartManager, types, false);
            if (model != null)
                model.SetProperty(ElementPropertyIds.CT_EffectList, effectLst);

            Push(chartExPartManager, effectLst);
        }

        #endregion LoadEffectLst

        #region LoadEffectDag

        /// <summary>
        /// Works like LoadEffectLst, except that CT_EffectContainer.Read builds the container from
        /// the element and is given the original partManager rather than the cast one.
        /// </summary>
        public static void LoadEffectDag(XmlPartManagerBase partManager)
        {
            Type[] types =
                new Type[] {
                    typeof(CT_TextCharacterProperties_DML),
                    typeof(CT_ShapeProperties_DML)
                };

            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;

            CT_EffectContainer effectDag = CT_EffectContainer.Read(partManager);

            ISupportSetProperty model =
                SerializationUtils.GetISupportSetPropertyImpl(
                chartExPartManager, types, false);
            if (model != null)
                model.SetProperty(ElementPropertyIds.CT_EffectContainer, effectDag);

            Push(chartExPartManager, effectDag);
        }

        #endregion LoadEffectDag

        #region LoadHighlight

        /// <summary>
        /// Gives the enclosing text character properties a new, empty Highlight color and pushes it
        /// for the color's child handlers.
        /// </summary>
        public static void LoadHighlight(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;

            CT_TextCharacterProperties_DML charProps = Get<CT_TextCharacterProperties_DML>(chartExPartManager, true);

            if (charProps == null)
                return;

            CT_Color_DML highlight = new CT_Color_DML();
            charProps.Highlight = highlight;

            Push(chartExPartManager, highlight);
        }

        #endregion LoadHighlight

        #region LoadULnTx

        /// <summary>
        /// Sets ULnTx in the character properties' Group_TextLine; LoadULn writes ULn in the same
        /// group object.
        /// </summary>
        public static void LoadULnTx(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;

            CT_TextCharacterProperties_DML charProps = Get<CT_TextCharacterProperties_DML>(chartExPartManager, true);

            if (charProps == null)
                return;

            CT_TextUnderlineLineFollowText uLnTx =
                new CT_TextUnderlineLineFollowText();

            charProps.Group_TextLine.ULnTx = uLnTx;
        }

        #endregion LoadULnTx

        #region LoadULn

        /// <summary>
        /// Reads underline line properties into Group_TextLine.ULn and pushes them, so a gradient
        /// or pattern fill inside the underline can attach through CT_LineProperties_DML.
        /// </summary>
        public static void LoadULn(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;

            CT_TextCharacterProperties_DML charProps = Get<CT_TextCharacterProperties_DML>(chartExPartManager, true);

            if (charProps == null)
                return;

            // The character properties are found before the line is read, so nothing is read when
            // they are missing.
            CT_LineProperties_DML uLn = CT_LineProperties_DML.Read(chartExPartManager);

            charProps.Group_TextLine.ULn = uLn;

            Push(chartExPartManager, uLn);
        }

        #endregion LoadULn

        #region LoadUFillTx

        /// <summary>
        /// Sets UFillTx in the character properties' Group_TextFill; LoadUFill writes UFill in the
        /// same group object.
        /// </summary>
        public static void LoadUFillTx(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;

            CT_TextCharacterProperties_DML charProps = Get<CT_TextCharacterProperties_DML>(chartExPartManager, true);

            if (charProps == null)
                return;

            CT_TextUnderlineFillFollowText uFillTx =
                new CT_TextUnderlineFillFollowText();

            charProps.Group_TextFill.UFillTx = uFillTx;
        }

        #endregion LoadUFillTx

        #region LoadUFill

        /// <summary>
        /// Creates an underline fill wrapper under the text character properties and pushes it so
        /// the underline's fill can be attached to it.
        /// </summary>
        public static void LoadUFill(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;

            CT_TextCharacterProperties_DML charProps = Get<CT_TextCharacterProperties_DML>(chartExPartManager, true);

            if (charProps == null)
                return;

            CT_TextUnderlineFillGroupWrapper uFill = new CT_TextUnderlineFillGroupWrapper();

            charProps.Group_TextFill.UFill = uFill;

            // CT_TextUnderlineFillGroupWrapper is among the candidate owners of every fill handler
            // in this file, so whichever fill follows is handed to this wrapper.
            Push(chartExPartManager, uFill);
        }

        #endregion LoadUFill

        #region LoadLatin

        /// <summary>
        /// Reads the Latin font through DMLUtils.Read_CT_TextFont, passing the element's
        /// namespace-qualified name, and stores it in Latin; nothing is pushed.
        /// </summary>
        public static void LoadLatin(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager chartExPartManager = partManager as ObjectModelChartExPartManager;

            CT_TextCharacterProperties_DML props = Get<CT_TextCharacterProperties_DML>(chartExPartManager, true);

            if (props == null)
                return;

            CT_TextFont latin = DMLUtils.Read_CT_TextFont(chartExPartManager, "http://purl.oclc.org/ooxml/drawingml/main/latin");
            props.Latin = latin;
        }

        #endregion LoadLatin

        #endregion Shared 
    }
}
