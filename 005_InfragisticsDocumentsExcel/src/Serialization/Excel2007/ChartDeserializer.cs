/*
 * Builds the element-to-handler wiring used when a chart part is read. One static method attaches
 * handler methods of ChartDeserializer to an ObjectModelChartPartManager, one per XML element.
 * Each key is a namespace constant joined directly to an element's local name. The constants cover
 * the chart schema, the DrawingML main schema that chart parts embed for text, fills, lines,
 * effects and geometry, a 2012 chart extension namespace and a chartex namespace. A key carries no
 * parent information, so a handler fires for its element under any parent. The same local name in
 * two namespaces reaches two different handlers.
 */
using System.Xml.Schema;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal partial class ChartDeserializer
    {
        /// <summary>
        /// Only registers and parses nothing, so a manager must get these registrations before it
        /// processes chart XML for the handlers to take part. The handlers are passed as method
        /// groups from a static method, so by C# rules every Load... name here has to resolve to a
        /// static method of the class. All keys use RegisterOnElementLoadedCallback, and only the
        /// chart-namespace chartSpace also uses RegisterOnChildrenLoadedCallback. XML names are
        /// case-sensitive, so a new element needs one more line whose namespace and local name
        /// match the document's spelling exactly.
        /// </summary>
        public static void RegisterElementCallbacks(ObjectModelChartPartManager pm)
        {
            // Each constant ends in a slash and is joined with no separator. For example, chartNs
            // + "pt" is the chart namespace text followed immediately by pt. Keys only match if
            // the manager forms element names the same way, so the trailing slash is part of every
            // key. chartExNs serves a single key, the chartex root element, whose handler
            // LoadChartSpace_ChartEx is separate from the chart-namespace chartSpace handlers.
            const string chartExNs = "http://schemas.microsoft.com/office/drawing/2014/chartex/";
            // Supplies most keys: the chart tree itself, plot types, series, axes, data
            // references, layout, legend, data table, print settings and header/footer text.
            const string chartNs = "http://purl.oclc.org/ooxml/drawingml/chart/";
            // Supplies the keys for DrawingML content nested inside chart elements. The local
            // names extLst, ext and pt exist under both this constant and chartNs. The namespace
            // prefix is all that keeps their keys, and so their handlers (the _Chart and _DML
            // variants), apart.
            const string dmlNs = "http://purl.oclc.org/ooxml/drawingml/main/";
            // Four of this namespace's six registered local names (showLeaderLines, leaderLines,
            // layout, f) also occur under chartNs. The four clashing names get handlers with a
            // _Chart2012 suffix, distinct from the chart-namespace LoadShowLeaderLines,
            // LoadLeaderLines, LoadLayout and LoadF.
            const string chart2012Ns = "http://schemas.microsoft.com/office/drawing/2012/chart/";

            // Chart ex
            #region CHART EX

            pm.RegisterOnElementLoadedCallback(chartExNs + "chartSpace", LoadChartSpace_ChartEx, true);

            #endregion CHART EX

            //// CALLBACKS FOR EACH XML ELEMENT /////////////////////////////////////////////////

            // chart
            #region CHART

            pm.RegisterOnElementLoadedCallback(chartNs + "chartSpace", LoadChartSpace, true);
            // chartSpace in the chart namespace is the one key with two handlers: LoadChartSpace
            // through the element-loaded registration and LoadChartSpace_End through the
            // children-loaded one. Renaming or re-namespacing the root key means changing both
            // lines together, or one handler stops receiving the root element.
            pm.RegisterOnChildrenLoadedCallback(chartNs + "chartSpace", LoadChartSpace_End, true);

            // date1904 through userShapes are the chartSpace-level settings of the chart schema.
            // Each is still keyed by name alone, so chartNs + "style" reaches LoadStyle wherever a
            // chart-namespace style element occurs.
            pm.RegisterOnElementLoadedCallback(chartNs + "date1904", LoadDate1904, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "lang", LoadLang, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "roundedCorners", LoadRoundedCorners, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "style", LoadStyle, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "clrMapOvr", LoadClrMapOvr, true);
            // pivotSource carries name and fmtId, and protection carries chartObject, data,
            // formatting, selection and userInterface. Their children are registered as plain
            // chart-namespace keys further down, so for example LoadName receives a name element
            // regardless of which of these parents holds it.
            pm.RegisterOnElementLoadedCallback(chartNs + "pivotSource", LoadPivotSource, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "protection", LoadProtection, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "chart", LoadChart, true);
            // spPr and txPr are chart-namespace wrappers whose contents are DrawingML, handled by
            // the dmlNs keys below (fills, ln, effectLst, bodyPr, p). spPr occurs under series,
            // axes, plot area, legend, walls and more. A single LoadSpPr therefore serves every
            // owner, and the key itself tells it nothing about which one.
            pm.RegisterOnElementLoadedCallback(chartNs + "spPr", LoadSpPr, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "txPr", LoadTxPr, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "externalData", LoadExternalData, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "printSettings", LoadPrintSettings, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "userShapes", LoadUserShapes, true);
            // The chart-namespace extLst goes to LoadExtLst_Chart and the DrawingML one to
            // LoadExtLst_DML. ext is split the same way, with the chart-namespace ext registered
            // near the end of the method. Registering either name under only one namespace would
            // leave elements from the other schema without a handler.
            pm.RegisterOnElementLoadedCallback(chartNs + "extLst", LoadExtLst_Chart, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "extLst", LoadExtLst_DML, true);
            // In the DrawingML schema the local name ext is used both for an extension entry
            // inside extLst and for the extent child of xfrm. With one key for both, LoadExt_DML
            // receives either kind of element.
            pm.RegisterOnElementLoadedCallback(dmlNs + "ext", LoadExt_DML, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "name", LoadName, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "fmtId", LoadFmtId, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "chartObject", LoadChartObject, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "data", LoadData, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "formatting", LoadFormatting, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "selection", LoadSelection, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "userInterface", LoadUserInterface, true);
            // title through showDLblsOverMax are the children of the chart element in the chart
            // schema. These include the plot area and legend, whose own contents are registered
            // later as flat keys.
            pm.RegisterOnElementLoadedCallback(chartNs + "title", LoadTitle, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "autoTitleDeleted", LoadAutoTitleDeleted, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "pivotFmts", LoadPivotFmts, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "view3D", LoadView3D, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "floor", LoadFloor, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "sideWall", LoadSideWall, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "backWall", LoadBackWall, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "plotArea", LoadPlotArea, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "legend", LoadLegend, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "plotVisOnly", LoadPlotVisOnly, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "dispBlanksAs", LoadDispBlanksAs, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "showDLblsOverMax", LoadShowDLblsOverMax, true);
            // A title's tx holds either strRef or rich, and rich holds DrawingML text. A
            // referenced title text arrives as a chain of separate handler calls: LoadTx, then
            // LoadStrRef, then LoadF for the formula, then LoadStrCache, LoadPtCount, and
            // LoadPt_Chart followed by LoadV for each cached point.
            pm.RegisterOnElementLoadedCallback(chartNs + "tx", LoadTx, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "layout", LoadLayout, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "overlay", LoadOverlay, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "strRef", LoadStrRef, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "rich", LoadRich, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "f", LoadF, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "strCache", LoadStrCache, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "ptCount", LoadPtCount, true);
            // This is the chart-namespace pt inside string and number caches. The DrawingML pt
            // used as a geometry point is a different key and goes to LoadPt_DML.
            pm.RegisterOnElementLoadedCallback(chartNs + "pt", LoadPt_Chart, true);
            // Per the chart schema, v is the value inside a cached pt, and a series tx may also
            // hold v directly instead of strRef. Both reach LoadV.
            pm.RegisterOnElementLoadedCallback(chartNs + "v", LoadV, true);

            // dml
            pm.RegisterOnElementLoadedCallback(dmlNs + "bodyPr", LoadBodyPr, true);
            // bodyPr, lstStyle and p make up a DrawingML text body as found under rich and txPr.
            // The next seven keys (prstTxWarp, the three autofit choices, scene3d, sp3d, flatTx)
            // are the children of bodyPr.
            pm.RegisterOnElementLoadedCallback(dmlNs + "lstStyle", LoadLstStyle, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "p", LoadP, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "prstTxWarp", LoadPrstTxWarp, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "noAutofit", LoadNoAutofit, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "normAutofit", LoadNormAutofit, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "spAutoFit", LoadSpAutoFit, true);
            // scene3d leads to camera, lightRig and backdrop, with rot under camera and lightRig,
            // and anchor, norm and up under backdrop. sp3d leads to bevelT, bevelB, extrusionClr
            // and contourClr. Every one of these is a flat key, so nesting depth plays no part in
            // routing.
            pm.RegisterOnElementLoadedCallback(dmlNs + "scene3d", LoadScene3d, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "sp3d", LoadSp3d, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "flatTx", LoadFlatTx, true);
            // avLst and gd carry adjust values for prstTxWarp here and also for preset and custom
            // geometry later. One LoadAvLst and one LoadGd receive all of them.
            pm.RegisterOnElementLoadedCallback(dmlNs + "avLst", LoadAvLst, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "gd", LoadGd, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "camera", LoadCamera, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "lightRig", LoadLightRig, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "backdrop", LoadBackdrop, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "rot", LoadRot, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "anchor", LoadAnchor, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "norm", LoadNorm, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "up", LoadUp, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "bevelT", LoadBevelT, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "bevelB", LoadBevelB, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "extrusionClr", LoadExtrusionClr, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "contourClr", LoadContourClr, true);
            // These six keys are the DrawingML color models, and any color-bearing element
            // (solidFill, fgClr, buClr, extrusionClr and others) holds one of them. The handler
            // that runs depends only on the model's own element name, never on which property the
            // color belongs to.
            pm.RegisterOnElementLoadedCallback(dmlNs + "scrgbClr", LoadScrgbClr, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "srgbClr", LoadSrgbClr, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "hslClr", LoadHslClr, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "sysClr", LoadSysClr, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "schemeClr", LoadSchemeClr, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "prstClr", LoadPrstClr, true);
            // These 28 keys are color transforms that appear as children of a color model element.
            // For example, a scheme color with lumMod and lumOff children triggers LoadSchemeClr,
            // then LoadLumMod, then LoadLumOff. The same LoadLumMod would run under an srgbClr
            // parent.
            pm.RegisterOnElementLoadedCallback(dmlNs + "tint", LoadTint, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "shade", LoadShade, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "comp", LoadComp, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "inv", LoadInv, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "gray", LoadGray, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "alpha", LoadAlpha, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "alphaOff", LoadAlphaOff, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "alphaMod", LoadAlphaMod, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "hue", LoadHue, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "hueOff", LoadHueOff, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "hueMod", LoadHueMod, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "sat", LoadSat, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "satOff", LoadSatOff, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "satMod", LoadSatMod, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "lum", LoadLum, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "lumOff", LoadLumOff, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "lumMod", LoadLumMod, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "red", LoadRed, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "redOff", LoadRedOff, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "redMod", LoadRedMod, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "green", LoadGreen, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "greenOff", LoadGreenOff, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "greenMod", LoadGreenMod, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "blue", LoadBlue, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "blueOff", LoadBlueOff, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "blueMod", LoadBlueMod, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "gamma", LoadGamma, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "invGamma", LoadInvGamma, true);
            // defPPr and lvl1pPr through lvl9pPr give ten paragraph-property keys, one handler
            // each, matching the default level plus nine outline levels that lstStyle may define.
            pm.RegisterOnElementLoadedCallback(dmlNs + "defPPr", LoadDefPPr, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "lvl1pPr", LoadLvl1pPr, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "lvl2pPr", LoadLvl2pPr, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "lvl3pPr", LoadLvl3pPr, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "lvl4pPr", LoadLvl4pPr, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "lvl5pPr", LoadLvl5pPr, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "lvl6pPr", LoadLvl6pPr, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "lvl7pPr", LoadLvl7pPr, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "lvl8pPr", LoadLvl8pPr, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "lvl9pPr", LoadLvl9pPr, true);
            // lnSpc, spcBef and spcAft each wrap either spcPct or spcPts, which are registered a
            // few keys below. The bu* keys form choice groups within paragraph properties: color
            // (buClrTx or buClr), size (buSzTx, buSzPct, buSzPts), font (buFontTx or buFont) and
            // type (buNone, buAutoNum, buChar, buBlip).
            pm.RegisterOnElementLoadedCallback(dmlNs + "lnSpc", LoadLnSpc, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "spcBef", LoadSpcBef, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "spcAft", LoadSpcAft, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "buClrTx", LoadBuClrTx, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "buClr", LoadBuClr, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "buSzTx", LoadBuSzTx, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "buSzPct", LoadBuSzPct, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "buSzPts", LoadBuSzPts, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "buFontTx", LoadBuFontTx, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "buFont", LoadBuFont, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "buNone", LoadBuNone, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "buAutoNum", LoadBuAutoNum, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "buChar", LoadBuChar, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "buBlip", LoadBuBlip, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "tabLst", LoadTabLst, true);
            // defRPr is the default run-property element inside paragraph properties. It reaches
            // the run-property children registered later (highlight, underline, latin, ea, cs,
            // sym, hyperlinks), just as rPr and endParaRPr do.
            pm.RegisterOnElementLoadedCallback(dmlNs + "defRPr", LoadDefRPr, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "spcPct", LoadSpcPct, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "spcPts", LoadSpcPts, true);
            // blip and the image effects that follow belong to picture content. Per the DrawingML
            // schema, a blip may also hold alphaMod, lum and tint. Those names are already keys
            // for color transforms, so LoadAlphaMod, LoadLum and LoadTint receive both uses. hsl
            // here is an image effect, distinct from the hslClr color model.
            pm.RegisterOnElementLoadedCallback(dmlNs + "blip", LoadBlip, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "alphaBiLevel", LoadAlphaBiLevel, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "alphaCeiling", LoadAlphaCeiling, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "alphaFloor", LoadAlphaFloor, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "alphaInv", LoadAlphaInv, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "alphaModFix", LoadAlphaModFix, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "alphaRepl", LoadAlphaRepl, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "biLevel", LoadBiLevel, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "blur", LoadBlur, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "clrChange", LoadClrChange, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "clrRepl", LoadClrRepl, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "duotone", LoadDuotone, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "fillOverlay", LoadFillOverlay, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "grayscl", LoadGrayscl, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "hsl", LoadHsl, true);
            // cont is a container child of the alpha-modulation effect. effect, alphaOutset,
            // blend, fill and relOff are effect-container and effect-DAG entries, and fill is the
            // DrawingML child of fillOverlay.
            pm.RegisterOnElementLoadedCallback(dmlNs + "cont", LoadCont, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "effect", LoadEffect, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "alphaOutset", LoadAlphaOutset, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "blend", LoadBlend, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "fill", LoadFill, true);
            // glow, innerShdw, outerShdw, prstShdw, reflection and softEdge are the effect entries
            // usually found in effectLst. Each one typically carries a color-model child, so a
            // shadow yields its own handler call and then a color call.
            pm.RegisterOnElementLoadedCallback(dmlNs + "glow", LoadGlow, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "innerShdw", LoadInnerShdw, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "outerShdw", LoadOuterShdw, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "prstShdw", LoadPrstShdw, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "reflection", LoadReflection, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "relOff", LoadRelOff, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "softEdge", LoadSoftEdge, true);
            // In DrawingML, xfrm appears in effect transforms and in shape properties. Its off
            // child is registered with the geometry keys near the end, and its ext child shares
            // LoadExt_DML with extension entries.
            pm.RegisterOnElementLoadedCallback(dmlNs + "xfrm", LoadXfrm, true);
            // These are the fill choices: noFill, solidFill, gradFill, blipFill, pattFill and
            // grpFill. The keys below them are the parts of a fill. gradFill uses gsLst, gs, lin
            // and path with fillToRect, plus tileRect. blipFill uses srcRect with tile or stretch,
            // and fillRect. pattFill uses fgClr and bgClr. clrChange uses clrFrom and clrTo.
            pm.RegisterOnElementLoadedCallback(dmlNs + "noFill", LoadNoFill, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "solidFill", LoadSolidFill, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "gradFill", LoadGradFill, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "blipFill", LoadBlipFill, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "pattFill", LoadPattFill, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "grpFill", LoadGrpFill, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "gsLst", LoadGsLst, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "lin", LoadLin, true);
            // The local name path is used both for a gradient's path shading and for a drawing
            // path inside a custom geometry's pathLst. The single LoadPath key receives both.
            pm.RegisterOnElementLoadedCallback(dmlNs + "path", LoadPath, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "tileRect", LoadTileRect, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "gs", LoadGs, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "fillToRect", LoadFillToRect, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "srcRect", LoadSrcRect, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "tile", LoadTile, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "stretch", LoadStretch, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "fillRect", LoadFillRect, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "fgClr", LoadFgClr, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "bgClr", LoadBgClr, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "clrFrom", LoadClrFrom, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "clrTo", LoadClrTo, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "tab", LoadTab, true);
            // ln is the outline element, whose children come after the run-property keys. Those
            // children are prstDash or custDash with ds entries, the joins round, bevel or miter,
            // and headEnd and tailEnd. bevel here is the line join, a separate key from bevelT and
            // bevelB.
            pm.RegisterOnElementLoadedCallback(dmlNs + "ln", LoadLn, true);
            // effectLst and effectDag are the two forms an effect container can take, and their
            // entries are the effect keys registered above.
            pm.RegisterOnElementLoadedCallback(dmlNs + "effectLst", LoadEffectLst, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "effectDag", LoadEffectDag, true);
            // highlight through hlinkMouseOver are run-property children: highlight color,
            // underline line and fill (each with a follow-text variant), the latin, ea, cs and sym
            // fonts, and hyperlinks. snd is a sound child of a hyperlink.
            pm.RegisterOnElementLoadedCallback(dmlNs + "highlight", LoadHighlight, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "uLnTx", LoadULnTx, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "uLn", LoadULn, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "uFillTx", LoadUFillTx, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "uFill", LoadUFill, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "latin", LoadLatin, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "ea", LoadEa, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "cs", LoadCs, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "sym", LoadSym, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "hlinkClick", LoadHlinkClick, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "hlinkMouseOver", LoadHlinkMouseOver, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "prstDash", LoadPrstDash, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "custDash", LoadCustDash, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "round", LoadRound, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "bevel", LoadBevel, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "miter", LoadMiter, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "headEnd", LoadHeadEnd, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "tailEnd", LoadTailEnd, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "ds", LoadDs, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "snd", LoadSnd, true);
            // pPr, r, br, fld and endParaRPr are paragraph contents, and rPr and t are the
            // properties and text of a run or field. One paragraph with two runs gives LoadP, then
            // LoadR, LoadRPr and LoadT for each run, in document order as far as the manager
            // follows it.
            pm.RegisterOnElementLoadedCallback(dmlNs + "pPr", LoadPPr, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "r", LoadR, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "br", LoadBr, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "fld", LoadFld, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "endParaRPr", LoadEndParaRPr, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "rPr", LoadRPr, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "t", LoadT, true);

            // manualLayout sits inside layout and holds layoutTarget, four mode elements and the
            // single-letter x, y, w and h values. These four keys are chart-namespace only, so
            // they do not collide with any DrawingML name.
            pm.RegisterOnElementLoadedCallback(chartNs + "manualLayout", LoadManualLayout, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "layoutTarget", LoadLayoutTarget, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "xMode", LoadXMode, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "yMode", LoadYMode, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "wMode", LoadWMode, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "hMode", LoadHMode, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "x", LoadX, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "y", LoadY, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "w", LoadW, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "h", LoadH, true);
            // pivotFmt entries carry idx, marker and dLbl. idx is also a child of ser, dPt, dLbl,
            // bandFmt and legendEntry in the chart schema, so LoadIdx receives all of them with no
            // parent in its key.
            pm.RegisterOnElementLoadedCallback(chartNs + "pivotFmt", LoadPivotFmt, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "idx", LoadIdx, true);
            // marker holds symbol and size. dLbl holds idx and then either delete or the label
            // settings that follow: numFmt, dLblPos, the show* flags and separator. delete is
            // shared with axes and legend entries.
            pm.RegisterOnElementLoadedCallback(chartNs + "marker", LoadMarker, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "dLbl", LoadDLbl, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "symbol", LoadSymbol, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "size", LoadSize, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "delete", LoadDelete, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "numFmt", LoadNumFmt, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "dLblPos", LoadDLblPos, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "showLegendKey", LoadShowLegendKey, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "showVal", LoadShowVal, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "showCatName", LoadShowCatName, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "showSerName", LoadShowSerName, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "showPercent", LoadShowPercent, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "showBubbleSize", LoadShowBubbleSize, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "separator", LoadSeparator, true);
            // rotX through perspective are view3D settings, and thickness applies to floor,
            // sideWall and backWall. pictureOptions and its applyTo*, pictureFormat and
            // pictureStackUnit children may sit under series, data points and walls, and they
            // reach one handler each.
            pm.RegisterOnElementLoadedCallback(chartNs + "rotX", LoadRotX, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "hPercent", LoadHPercent, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "rotY", LoadRotY, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "depthPercent", LoadDepthPercent, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "rAngAx", LoadRAngAx, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "perspective", LoadPerspective, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "thickness", LoadThickness, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "pictureOptions", LoadPictureOptions, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "applyToFront", LoadApplyToFront, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "applyToSides", LoadApplyToSides, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "applyToEnd", LoadApplyToEnd, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "pictureFormat", LoadPictureFormat, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "pictureStackUnit", LoadPictureStackUnit, true);
            // These sixteen keys are the plot-type elements that can appear in plotArea, each with
            // its own handler. Their common children (grouping, varyColors, ser, dLbls, axId and
            // so on) are shared keys registered below.
            pm.RegisterOnElementLoadedCallback(chartNs + "areaChart", LoadAreaChart, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "area3DChart", LoadArea3DChart, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "lineChart", LoadLineChart, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "line3DChart", LoadLine3DChart, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "stockChart", LoadStockChart, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "radarChart", LoadRadarChart, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "scatterChart", LoadScatterChart, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "pieChart", LoadPieChart, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "pie3DChart", LoadPie3DChart, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "doughnutChart", LoadDoughnutChart, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "barChart", LoadBarChart, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "bar3DChart", LoadBar3DChart, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "ofPieChart", LoadOfPieChart, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "surfaceChart", LoadSurfaceChart, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "surface3DChart", LoadSurface3DChart, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "bubbleChart", LoadBubbleChart, true);
            // The four axis kinds are valAx, catAx, dateAx and serAx. Their common settings
            // (scaling, axPos, gridlines, ticks, crossing) are flat keys shared by all four, and
            // dTable is the plot area's data table.
            pm.RegisterOnElementLoadedCallback(chartNs + "valAx", LoadValAx, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "catAx", LoadCatAx, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "dateAx", LoadDateAx, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "serAx", LoadSerAx, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "dTable", LoadDTable, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "grouping", LoadGrouping, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "varyColors", LoadVaryColors, true);
            // Every plot type names its series ser, so LoadSer is the single entry point for bar,
            // line, pie, scatter and the other series kinds. A barChart with two series yields one
            // LoadBarChart call and then two LoadSer calls.
            pm.RegisterOnElementLoadedCallback(chartNs + "ser", LoadSer, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "dLbls", LoadDLbls, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "dropLines", LoadDropLines, true);
            // axId appears both inside each plot-type element, as a reference to an axis, and
            // inside each axis, as that axis's own identifier. LoadAxId receives both.
            pm.RegisterOnElementLoadedCallback(chartNs + "axId", LoadAxId, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "order", LoadOrder, true);
            // dPt overrides a single data point and holds idx, invertIfNegative, marker, bubble3D,
            // explosion and spPr. trendline and errBars have their settings registered a few keys
            // below, and cat and val hold the category and value data sources.
            pm.RegisterOnElementLoadedCallback(chartNs + "dPt", LoadDPt, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "trendline", LoadTrendline, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "errBars", LoadErrBars, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "cat", LoadCat, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "val", LoadVal, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "invertIfNegative", LoadInvertIfNegative, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "bubble3D", LoadBubble3D, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "explosion", LoadExplosion, true);
            // trendlineType through trendlineLbl are trendline settings. errDir through minus are
            // error-bar settings, and plus and minus carry custom error values as data sources.
            pm.RegisterOnElementLoadedCallback(chartNs + "trendlineType", LoadTrendlineType, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "period", LoadPeriod, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "forward", LoadForward, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "backward", LoadBackward, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "intercept", LoadIntercept, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "dispRSqr", LoadDispRSqr, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "dispEq", LoadDispEq, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "trendlineLbl", LoadTrendlineLbl, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "errDir", LoadErrDir, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "errBarType", LoadErrBarType, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "errValType", LoadErrValType, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "noEndCap", LoadNoEndCap, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "plus", LoadPlus, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "minus", LoadMinus, true);
            // A data source is numRef (formula plus numCache), numLit, strRef, strLit or
            // multiLvlStrRef (formula plus multiLvlStrCache with one lvl per level). formatCode
            // belongs to number caches and literals, and their ptCount, pt and v reuse the keys
            // registered earlier for string caches.
            pm.RegisterOnElementLoadedCallback(chartNs + "numRef", LoadNumRef, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "numLit", LoadNumLit, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "numCache", LoadNumCache, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "formatCode", LoadFormatCode, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "multiLvlStrRef", LoadMultiLvlStrRef, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "strLit", LoadStrLit, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "multiLvlStrCache", LoadMultiLvlStrCache, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "lvl", LoadLvl, true);
            // From here to sizeRepresents, most keys are settings specific to particular plot
            // types: line features, bar gap and overlap, scatter and radar style, pie angles and
            // hole size, the of-pie split, surface band formats and bubble options. custSplit
            // holds secondPiePt entries, and bandFmts holds bandFmt entries.
            pm.RegisterOnElementLoadedCallback(chartNs + "showLeaderLines", LoadShowLeaderLines, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "leaderLines", LoadLeaderLines, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "gapDepth", LoadGapDepth, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "hiLowLines", LoadHiLowLines, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "upDownBars", LoadUpDownBars, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "smooth", LoadSmooth, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "gapWidth", LoadGapWidth, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "upBars", LoadUpBars, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "downBars", LoadDownBars, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "radarStyle", LoadRadarStyle, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "scatterStyle", LoadScatterStyle, true);
            // xVal and yVal are the X and Y data of scatter and bubble series, and bubbleSize is
            // the third data set of a bubble series. All three contain the same data-source keys
            // as cat and val.
            pm.RegisterOnElementLoadedCallback(chartNs + "xVal", LoadXVal, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "yVal", LoadYVal, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "firstSliceAng", LoadFirstSliceAng, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "holeSize", LoadHoleSize, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "barDir", LoadBarDir, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "overlap", LoadOverlap, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "serLines", LoadSerLines, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "shape", LoadShape, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "ofPieType", LoadOfPieType, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "splitType", LoadSplitType, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "splitPos", LoadSplitPos, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "custSplit", LoadCustSplit, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "secondPieSize", LoadSecondPieSize, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "secondPiePt", LoadSecondPiePt, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "wireframe", LoadWireframe, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "bandFmts", LoadBandFmts, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "bandFmt", LoadBandFmt, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "bubbleScale", LoadBubbleScale, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "showNegBubbles", LoadShowNegBubbles, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "sizeRepresents", LoadSizeRepresents, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "bubbleSize", LoadBubbleSize, true);
            // scaling holds logBase, orientation, max and min. crosses and crossesAt are
            // alternatives for where an axis meets the crossing axis named by crossAx. dispUnits
            // holds custUnit or builtInUnit, plus an optional dispUnitsLbl.
            pm.RegisterOnElementLoadedCallback(chartNs + "scaling", LoadScaling, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "axPos", LoadAxPos, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "majorGridlines", LoadMajorGridlines, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "minorGridlines", LoadMinorGridlines, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "majorTickMark", LoadMajorTickMark, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "minorTickMark", LoadMinorTickMark, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "tickLblPos", LoadTickLblPos, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "crossAx", LoadCrossAx, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "crosses", LoadCrosses, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "crossesAt", LoadCrossesAt, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "crossBetween", LoadCrossBetween, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "majorUnit", LoadMajorUnit, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "minorUnit", LoadMinorUnit, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "dispUnits", LoadDispUnits, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "logBase", LoadLogBase, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "orientation", LoadOrientation, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "max", LoadMax, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "min", LoadMin, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "custUnit", LoadCustUnit, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "builtInUnit", LoadBuiltInUnit, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "dispUnitsLbl", LoadDispUnitsLbl, true);
            // auto through noMultiLvlLbl are category-axis settings, and baseTimeUnit through
            // minorTimeUnit are date-axis settings. These are plain chart-namespace keys, so their
            // handlers fire whichever axis element contains them.
            pm.RegisterOnElementLoadedCallback(chartNs + "auto", LoadAuto, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "lblAlgn", LoadLblAlgn, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "lblOffset", LoadLblOffset, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "tickLblSkip", LoadTickLblSkip, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "tickMarkSkip", LoadTickMarkSkip, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "noMultiLvlLbl", LoadNoMultiLvlLbl, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "baseTimeUnit", LoadBaseTimeUnit, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "majorTimeUnit", LoadMajorTimeUnit, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "minorTimeUnit", LoadMinorTimeUnit, true);
            // These four flags configure the data table. legendPos and legendEntry belong to
            // legend, and a legend entry holds idx and either delete or txPr.
            pm.RegisterOnElementLoadedCallback(chartNs + "showHorzBorder", LoadShowHorzBorder, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "showVertBorder", LoadShowVertBorder, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "showOutline", LoadShowOutline, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "showKeys", LoadShowKeys, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "legendPos", LoadLegendPos, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "legendEntry", LoadLegendEntry, true);

            // custom geometry
            pm.RegisterOnElementLoadedCallback(dmlNs + "custGeom", LoadCustGeom, true);
            // prstGeom and custGeom are the two geometry choices in shape properties. gdLst,
            // ahLst, cxnLst, rect and pathLst are the parts of a custom geometry. ahXY, ahPolar
            // and cxn each hold a pos.
            pm.RegisterOnElementLoadedCallback(dmlNs + "prstGeom", LoadPrstGeom, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "off", LoadOff, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "gdLst", LoadGdLst, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "ahLst", LoadAhLst, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "cxnLst", LoadCxnLst, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "rect", LoadRect, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "pathLst", LoadPathLst, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "ahXY", LoadAhXY, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "ahPolar", LoadAhPolar, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "pos", LoadPos, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "cxn", LoadCxn, true);
            // These are the path drawing commands. moveTo and lnTo carry one pt, arcTo carries
            // attributes only, quadBezTo carries two pt children and cubicBezTo three. Each pt
            // reaches LoadPt_DML.
            pm.RegisterOnElementLoadedCallback(dmlNs + "close", LoadClose, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "moveTo", LoadMoveTo, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "lnTo", LoadLnTo, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "arcTo", LoadArcTo, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "quadBezTo", LoadQuadBezTo, true);
            pm.RegisterOnElementLoadedCallback(dmlNs + "cubicBezTo", LoadCubicBezTo, true);
            // This geometry point is keyed in the DrawingML namespace. It stays distinct from the
            // chart-cache pt handled by LoadPt_Chart, even though both local names are pt.
            pm.RegisterOnElementLoadedCallback(dmlNs + "pt", LoadPt_DML, true);

            // barSer
            pm.RegisterOnElementLoadedCallback(chartNs + "autoUpdate", LoadAutoUpdate, true);

            // chartSpace
            pm.RegisterOnElementLoadedCallback(chartNs + "headerFooter", LoadHeaderFooter, true);
            // headerFooter, pageMargins, pageSetup and legacyDrawingHF are the children of
            // printSettings.
            pm.RegisterOnElementLoadedCallback(chartNs + "pageMargins", LoadPageMargins, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "pageSetup", LoadPageSetup, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "legacyDrawingHF", LoadLegacyDrawingHF, true);

            // chartSpace\headerFooter
            pm.RegisterOnElementLoadedCallback(chartNs + "oddHeader", LoadOddHeader, true);
            // The six odd, even and first header and footer strings of headerFooter each have
            // their own handler. Any formatting codes inside them reach that handler as element
            // text.
            pm.RegisterOnElementLoadedCallback(chartNs + "oddFooter", LoadOddFooter, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "evenHeader", LoadEvenHeader, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "evenFooter", LoadEvenFooter, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "firstHeader", LoadFirstHeader, true);
            pm.RegisterOnElementLoadedCallback(chartNs + "firstFooter", LoadFirstFooter, true);

            // ext
            pm.RegisterOnElementLoadedCallback(chartNs + "ext", LoadExt_Chart, true);

            #endregion CHART

            // Chart ext mc2012
            pm.RegisterOnElementLoadedCallback(chart2012Ns + "showLeaderLines", LoadShowLeaderLines_Chart2012, true);
            // Elements of the 2012 extension namespace reach their handlers only if the manager
            // exposes extension content as ordinary elements. A chart-namespace ext is routed to
            // LoadExt_Chart first either way.
            pm.RegisterOnElementLoadedCallback(chart2012Ns + "showDataLabelsRange", LoadShowDataLabelsRange_Chart2012, true);
            pm.RegisterOnElementLoadedCallback(chart2012Ns + "leaderLines", LoadLeaderLines_Chart2012, true);
            pm.RegisterOnElementLoadedCallback(chart2012Ns + "layout", LoadLayout_Chart2012, true);
            // The match uses the key's own spelling, including the lowercase l in datalabelsRange,
            // not the handler name. The f registered next covers formulas in this namespace, such
            // as the one inside datalabelsRange, which reach LoadF_Chart2012 rather than LoadF.
            pm.RegisterOnElementLoadedCallback(chart2012Ns + "datalabelsRange", LoadDataLabelsRange, true);
            pm.RegisterOnElementLoadedCallback(chart2012Ns + "f", LoadF_Chart2012, true);
        }
    }
}
