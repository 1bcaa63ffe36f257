/*
 * Registers element handlers on a ChartEx part manager so that, when the manager reads a
 * chart-extension part, each recognised element is routed to a static Load handler of this partial
 * class. Each key is a namespace URI, a slash and an element's local name, and covers either the
 * chartex namespace or the purl-based DrawingML main namespace used by strict Office Open XML. The
 * method only records bindings and reads no XML itself, so it must run before the part is parsed
 * for any handler to fire. Apart from chartSpace, every element gets a single element-loaded
 * handler; chartSpace also gets a children-loaded one.
 */
#region Using directives



using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Charts;

#endregion //Using directives
namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	#region ChartExDeserializer

	/// <summary>
	/// Utility object to setup the appropriate on element loaded callbacks for the ChartEx desierialization
	/// </summary>
	internal partial class ChartExDeserializer
	{
		#region Methods

		#region RegisterElementCallbacks

		/// <summary>
		/// Static entry point that fills pm with roughly two hundred key-to-handler bindings and
		/// returns nothing. Every call passes true as the third argument, and the part manager
		/// decides what that flag means. The handlers are method groups converted to the manager's
		/// callback delegate type, so each Load method must keep the signature that type requires.
		/// Two keys can share a handler: both the chartex pt and the DrawingML pt use LoadPt.
		/// Changing a handler's signature or renaming it breaks its registration here at compile
		/// time.
		/// </summary>
		public static void RegisterElementCallbacks(ObjectModelChartExPartManager pm)
		{



			#region http://schemas.microsoft.com/office/drawing/2014/chartex namespace
#region LoadChartSpace(XmlPartManagerBase)

			// chartSpace is bound to LoadChartSpace through the element-loaded hook. The same key
			// is bound again on the next line through a different hook, so this element has two
			// handlers for one key string. Any setup that LoadChartSpace does is in place before
			// handlers for nested elements such as chart or chartData run, if the manager raises
			// element-loaded before it reads children.
			pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/chartSpace", LoadChartSpace, true);
			// The only children-loaded registration in this method, and it uses the same
			// chartSpace key as the line above. LoadChartSpace_End is the single hook here tied to
			// the end of an element's content, so any work that needs the whole chart space to be
			// read belongs there and not in the element-loaded handler. Removing this line leaves
			// nothing in this method that runs after the chart space's content.
			pm.RegisterOnChildrenLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/chartSpace", LoadChartSpace_End, true);
#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:chartSpace

#region LoadChartData(XmlPartManagerBase)

		// chartData uses only the element-loaded hook. Unlike chartSpace, it has no end-of-content
		// handler, so any per-element state its handler sets stays in place while the data,
		// numDim, strDim, f, lvl and pt elements registered below are read.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/chartData", LoadChartData, true);
#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:chartData

#region LoadChart(XmlPartManagerBase)

		// The chart element is keyed in the chartex namespace. Its title, plot area and legend are
		// bound separately below, so LoadChart is reached once for the chart element and the child
		// handlers take over for the content.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/chart", LoadChart, true);
#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:chart

#region LoadSpPr(XmlPartManagerBase)

		// spPr is keyed only in the chartex namespace in this method. A DrawingML element with the
		// same local name would produce a different key and would not reach LoadSpPr through this
		// binding. The fill, line and effect children of shape properties are DrawingML elements
		// and are bound further down.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/spPr", LoadSpPr, true);
#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:spPr

#region LoadTxPr(XmlPartManagerBase)

		// txPr, like spPr, is keyed in the chartex namespace. Its text-body content, such as
		// bodyPr, lstStyle and p, is keyed in the DrawingML namespace and bound in the second
		// region below.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/txPr", LoadTxPr, true);
#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:txPr

#region LoadClrMapOvr(XmlPartManagerBase)

		// Color-map override element, keyed in the chartex namespace.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/clrMapOvr", LoadClrMapOvr, true);
#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:clrMapOvr

#region LoadFmtOvrs(XmlPartManagerBase)

		// fmtOvrs is the plural container key; the single fmtOvr element has its own binding near
		// the end of the method, to LoadFmtOvr. The two keys differ only by the trailing s, so the
		// names in the handler pairs must stay matched to the right keys.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/fmtOvrs", LoadFmtOvrs, true);
#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:fmtOvrs

#region LoadPrintSettings(XmlPartManagerBase)

		// printSettings is bound here, while headerFooter, pageMargins and pageSetup and the six
		// header and footer elements are bound near the end of the method. The print-related keys
		// are therefore split across two places in the method.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/printSettings", LoadPrintSettings, true);
#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:printSettings

#region LoadExtLst_DML(XmlPartManagerBase)

		// The extLst key in the DrawingML namespace, placed among the chartex keys, goes to
		// LoadExtLst_DML, while the chartex extLst key below goes to LoadExtLst. Because the
		// namespace is part of the key, the two extension lists are told apart by key alone, and
		// swapping the handler names would send each list to the other's code.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/extLst", LoadExtLst_DML, true);
#endregion //http://purl.oclc.org/ooxml/drawingml/main:extLst

#region LoadExtLst(XmlPartManagerBase)

		// The chartex extLst key. It is separate from the DrawingML extLst key above and pairs
		// with the chartex ext key, bound to LoadExt at the end of the method.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/extLst", LoadExtLst, true);
#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:extLst

#region LoadExternalData(XmlPartManagerBase)

		// externalData gets a single element-loaded handler; whatever it reads is left to
		// LoadExternalData.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/externalData", LoadExternalData, true);
#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:externalData

#region LoadData(XmlPartManagerBase)

		// The data key uses the bare local name data. It differs from chartData, dataPt,
		// dataLabels, dataLabel, dataLabelHidden and dataId, each of which has its own key later
		// in this method, so only an element named exactly data in the chartex namespace reaches
		// LoadData.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/data", LoadData, true);
#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:data

#region LoadNumDim(XmlPartManagerBase)

		// Numeric dimension element; strDim on the next binding is its string counterpart. Both
		// take f and lvl children, which are bound once each below, so LoadF and LoadLvl serve
		// both dimension kinds.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/numDim", LoadNumDim, true);
#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:numDim

#region LoadStrDim(XmlPartManagerBase)

		// String dimension element, bound in parallel with numDim. A dimension kind added later
		// would need its own key here, since the part manager matches on the full
		// namespace-and-name key string.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/strDim", LoadStrDim, true);
#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:strDim

#region LoadF(XmlPartManagerBase)

		// The key for f is the chartex namespace followed by a slash and the single letter f. This
		// single-letter local name stays distinct from fld, fill and fgClr because the whole
		// string is compared.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/f", LoadF, true);
#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:f

#region LoadNf(XmlPartManagerBase)

		// The nf key in the chartex namespace, also single-letter-short; like f, it is matched as
		// part of the full key string.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/nf", LoadNf, true);
#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:nf

#region LoadLvl(XmlPartManagerBase)

		// lvl in the chartex namespace. The DrawingML paragraph-level keys lvl1pPr through lvl9pPr
		// are separate keys bound later, so this handler receives only the chartex lvl element.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/lvl", LoadLvl, true);
#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:lvl

#region LoadPt(XmlPartManagerBase)

		// LoadPt is bound to the chartex pt key here and to the DrawingML pt key near the end of
		// the method. Both keys route to one method, so an edit to LoadPt changes how both
		// elements are read.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/pt", LoadPt, true);
#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:pt

#region LoadTitle(XmlPartManagerBase)

		// Title element of the chart; its tx, txPr and spPr children reach the handlers bound for
		// those keys, not LoadTitle.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/title", LoadTitle, true);
#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:title

#region LoadPlotArea(XmlPartManagerBase)

		// plotArea is bound here and its plotAreaRegion child further down, in the second chartex
		// region. The axis, series and plotSurface keys are also bound in that later region.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/plotArea", LoadPlotArea, true);
#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:plotArea

#region LoadLegend(XmlPartManagerBase)

		// Legend element, keyed in the chartex namespace.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/legend", LoadLegend, true);
#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:legend

#region LoadTx(XmlPartManagerBase)

		// Example key: the chartex namespace URI, a slash and tx. A tx element in any other
		// namespace forms a different string and does not reach LoadTx through this binding.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/tx", LoadTx, true);
#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:tx

#region LoadTxData(XmlPartManagerBase)

		// txData has its own key; its f and v children are bound to LoadF and LoadV, which also
		// serve other parents.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/txData", LoadTxData, true);
#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:txData

#region LoadRich(XmlPartManagerBase)

		// The rich element in the chartex namespace. Its rich-text content, bodyPr, lstStyle and
		// p, is keyed in the DrawingML namespace and bound in the region that follows.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/rich", LoadRich, true);
#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:rich

#region LoadV(XmlPartManagerBase)

		// The v element closes the first chartex block. LoadV is the only handler this method
		// binds to v, so every v element in the chartex namespace reaches it whatever its parent.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/v", LoadV, true);
#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:v
#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex nemaspace

			#region http://purl.oclc.org/ooxml/drawingml/main namespace
			#region LoadBodyPr(XmlPartManagerBase)

		// First key in the DrawingML block. Each key in this block begins with the DrawingML main
		// namespace URI, so an element read under another namespace URI produces a different key
		// and is not routed to these handlers.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/bodyPr", LoadBodyPr, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:bodyPr

			#region LoadLstStyle(XmlPartManagerBase)

		// List-style element of a DrawingML text body; the nine outline-level elements it can hold
		// are bound later to LoadLvl1pPr through LoadLvl9pPr.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lstStyle", LoadLstStyle, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:lstStyle

			#region LoadP(XmlPartManagerBase)

		// The paragraph element p. Its pPr, r, br, fld and endParaRPr children are bound near the
		// end of this block.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/p", LoadP, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:p

			#region LoadPrstTxWarp(XmlPartManagerBase)

		// prstTxWarp has its own handler; the avLst and gd keys it can hold are bound a few lines
		// below.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/prstTxWarp", LoadPrstTxWarp, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:prstTxWarp

			#region LoadNoAutofit(XmlPartManagerBase)

		// noAutofit, normAutofit and spAutoFit are three alternative autofit elements of a text
		// body, each with its own handler, so whichever one appears is dispatched on its own key.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/noAutofit", LoadNoAutofit, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:noAutofit

			#region LoadNormAutofit(XmlPartManagerBase)

		// The handler for normAutofit receives the element itself; any attributes on it are read
		// there, not here.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/normAutofit", LoadNormAutofit, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:normAutofit

			#region LoadSpAutoFit(XmlPartManagerBase)

		// spAutoFit is spelled with a capital F, unlike normAutofit and noAutofit. The key string
		// must match the element name exactly, so this spelling difference is deliberate in the
		// key.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/spAutoFit", LoadSpAutoFit, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:spAutoFit

			#region LoadScene3d(XmlPartManagerBase)

		// scene3d groups 3-D scene settings; its camera, lightRig and backdrop children are bound
		// a few lines below.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/scene3d", LoadScene3d, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:scene3d

			#region LoadSp3d(XmlPartManagerBase)

		// sp3d holds 3-D shape properties; its bevelT, bevelB, extrusionClr and contourClr
		// children are bound right after the backdrop group.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/sp3d", LoadSp3d, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:sp3d

			#region LoadFlatTx(XmlPartManagerBase)

		// flatTx is a DrawingML text body setting bound to its own handler, separate from scene3d
		// and sp3d.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/flatTx", LoadFlatTx, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:flatTx

			#region LoadAvLst(XmlPartManagerBase)

		// avLst and gd are the adjust-value list and its guide entries; gdLst, which holds guides
		// in custom geometry, is bound separately near the end of the method to LoadGdLst.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/avLst", LoadAvLst, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:avLst

			#region LoadGd(XmlPartManagerBase)

		// Each gd element reaches LoadGd whether its parent is avLst or gdLst, since both parents
		// contain the same key.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/gd", LoadGd, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:gd

			#region LoadCamera(XmlPartManagerBase)

		// camera, lightRig and backdrop are the scene3d children, bound in that order.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/camera", LoadCamera, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:camera

			#region LoadLightRig(XmlPartManagerBase)

		// Light-rig element of a 3-D scene; its rot child is bound a few lines below to LoadRot.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lightRig", LoadLightRig, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:lightRig

			#region LoadBackdrop(XmlPartManagerBase)

		// backdrop carries anchor, norm and up children, which are bound on the following lines.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/backdrop", LoadBackdrop, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:backdrop

			#region LoadRot(XmlPartManagerBase)

		// rot is a single key used wherever a DrawingML rot element appears, so camera and
		// lightRig rotations both reach LoadRot.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/rot", LoadRot, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:rot

			#region LoadAnchor(XmlPartManagerBase)

		// anchor, norm and up follow backdrop and are bound only once each, so LoadAnchor,
		// LoadNorm and LoadUp receive every element of those names in the DrawingML namespace.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/anchor", LoadAnchor, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:anchor

			#region LoadNorm(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/norm", LoadNorm, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:norm

			#region LoadUp(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/up", LoadUp, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:up

			#region LoadBevelT(XmlPartManagerBase)

		// bevelT and bevelB are the top and bottom bevel elements, with separate handlers so each
		// edge is read independently.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/bevelT", LoadBevelT, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:bevelT

			#region LoadBevelB(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/bevelB", LoadBevelB, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:bevelB

			#region LoadExtrusionClr(XmlPartManagerBase)

		// extrusionClr and contourClr are colour containers; the actual colour element inside them
		// is one of the six colour kinds bound next.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/extrusionClr", LoadExtrusionClr, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:extrusionClr

			#region LoadContourClr(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/contourClr", LoadContourClr, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:contourClr

			#region LoadScrgbClr(XmlPartManagerBase)

		// Start of the six DrawingML colour element keys: scrgbClr, srgbClr, hslClr, sysClr,
		// schemeClr and prstClr. Any colour container, such as solidFill, fgClr or glow, holds one
		// of these, and each kind reaches its own handler regardless of the container.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/scrgbClr", LoadScrgbClr, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:scrgbClr

			#region LoadSrgbClr(XmlPartManagerBase)

		// srgbClr has a separate key from scrgbClr; the two names differ by one letter, so the
		// handler names must stay paired with the right key.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/srgbClr", LoadSrgbClr, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:srgbClr

			#region LoadHslClr(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hslClr", LoadHslClr, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:hslClr

			#region LoadSysClr(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/sysClr", LoadSysClr, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:sysClr

			#region LoadSchemeClr(XmlPartManagerBase)

		// schemeClr is the theme-colour kind; like the other colour kinds it is keyed once and
		// reached from every container.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/schemeClr", LoadSchemeClr, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:schemeClr

			#region LoadPrstClr(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/prstClr", LoadPrstClr, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:prstClr

			#region LoadTint(XmlPartManagerBase)

		// Start of the colour-transform keys that can appear inside a colour element. tint and
		// shade come first, then comp, inv, gray, and the alpha, hue, sat, lum, red, green and
		// blue groups.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/tint", LoadTint, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:tint

			#region LoadShade(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/shade", LoadShade, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:shade

			#region LoadComp(XmlPartManagerBase)

		// comp, inv and gray are transforms without a base-offset-modulate triple, so each is
		// bound as a lone key.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/comp", LoadComp, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:comp

			#region LoadInv(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/inv", LoadInv, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:inv

			#region LoadGray(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/gray", LoadGray, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:gray

			#region LoadAlpha(XmlPartManagerBase)

		// The alpha, alphaOff and alphaMod keys form the first of seven triples with the same
		// shape; hue, sat, lum, red, green and blue follow, making 21 bindings. Each triple names
		// a base value, an offset and a modulation, bound to three separate handlers.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alpha", LoadAlpha, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:alpha

			#region LoadAlphaOff(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaOff", LoadAlphaOff, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:alphaOff

			#region LoadAlphaMod(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaMod", LoadAlphaMod, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:alphaMod

			#region LoadHue(XmlPartManagerBase)

		// Hue triple: hue, hueOff and hueMod, in the same base, offset, modulate order as the
		// alpha group.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hue", LoadHue, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:hue

			#region LoadHueOff(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hueOff", LoadHueOff, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:hueOff

			#region LoadHueMod(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hueMod", LoadHueMod, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:hueMod

			#region LoadSat(XmlPartManagerBase)

		// Saturation triple, bound in the same order.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/sat", LoadSat, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:sat

			#region LoadSatOff(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/satOff", LoadSatOff, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:satOff

			#region LoadSatMod(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/satMod", LoadSatMod, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:satMod

			#region LoadLum(XmlPartManagerBase)

		// Luminance triple. lumMod and lumOff are separate keys, so each reaches its own handler
		// even when both appear on one colour.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lum", LoadLum, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:lum

			#region LoadLumOff(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lumOff", LoadLumOff, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:lumOff

			#region LoadLumMod(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lumMod", LoadLumMod, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:lumMod

			#region LoadRed(XmlPartManagerBase)

		// Red, green and blue triples follow, one channel per triple, three keys each.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/red", LoadRed, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:red

			#region LoadRedOff(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/redOff", LoadRedOff, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:redOff

			#region LoadRedMod(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/redMod", LoadRedMod, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:redMod

			#region LoadGreen(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/green", LoadGreen, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:green

			#region LoadGreenOff(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/greenOff", LoadGreenOff, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:greenOff

			#region LoadGreenMod(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/greenMod", LoadGreenMod, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:greenMod

			#region LoadBlue(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blue", LoadBlue, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:blue

			#region LoadBlueOff(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blueOff", LoadBlueOff, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:blueOff

			#region LoadBlueMod(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blueMod", LoadBlueMod, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:blueMod

			#region LoadGamma(XmlPartManagerBase)

		// gamma and invGamma close the colour-transform list and take no partner offset or
		// modulate keys.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/gamma", LoadGamma, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:gamma

			#region LoadInvGamma(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/invGamma", LoadInvGamma, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:invGamma

			#region LoadExt_DML(XmlPartManagerBase)

		// The DrawingML ext key goes to LoadExt_DML. The chartex ext key, bound at the end of the
		// method, goes to LoadExt instead, so the namespace alone decides which handler reads an
		// ext element.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/ext", LoadExt_DML, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:ext

			#region LoadDefPPr(XmlPartManagerBase)

		// defPPr holds the default paragraph properties of a list style; the nine numbered levels
		// come next.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/defPPr", LoadDefPPr, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:defPPr

			#region LoadLvl1pPr(XmlPartManagerBase)

		// lvl1pPr through lvl9pPr are nine keys, one per outline level, each bound to its own
		// handler; level 1 reaches LoadLvl1pPr and level 9 reaches LoadLvl9pPr. No loop builds
		// them, so a handler renamed without its key here breaks only that level.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lvl1pPr", LoadLvl1pPr, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:lvl1pPr

			#region LoadLvl2pPr(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lvl2pPr", LoadLvl2pPr, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:lvl2pPr

			#region LoadLvl3pPr(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lvl3pPr", LoadLvl3pPr, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:lvl3pPr

			#region LoadLvl4pPr(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lvl4pPr", LoadLvl4pPr, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:lvl4pPr

			#region LoadLvl5pPr(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lvl5pPr", LoadLvl5pPr, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:lvl5pPr

			#region LoadLvl6pPr(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lvl6pPr", LoadLvl6pPr, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:lvl6pPr

			#region LoadLvl7pPr(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lvl7pPr", LoadLvl7pPr, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:lvl7pPr

			#region LoadLvl8pPr(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lvl8pPr", LoadLvl8pPr, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:lvl8pPr

			#region LoadLvl9pPr(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lvl9pPr", LoadLvl9pPr, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:lvl9pPr

			#region LoadLnSpc(XmlPartManagerBase)

		// lnSpc, spcBef and spcAft are the spacing containers; the spcPct and spcPts elements that
		// give their values are bound later to LoadSpcPct and LoadSpcPts, so one value handler
		// serves all three containers.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lnSpc", LoadLnSpc, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:lnSpc

			#region LoadSpcBef(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/spcBef", LoadSpcBef, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:spcBef

			#region LoadSpcAft(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/spcAft", LoadSpcAft, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:spcAft

			#region LoadBuClrTx(XmlPartManagerBase)

		// Bullet settings start here: buClrTx and buClr for colour, buSzTx, buSzPct and buSzPts
		// for size, buFontTx and buFont for font, then buNone, buAutoNum, buChar and buBlip for
		// the bullet kind, each on its own key.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buClrTx", LoadBuClrTx, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:buClrTx

			#region LoadBuClr(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buClr", LoadBuClr, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:buClr

			#region LoadBuSzTx(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buSzTx", LoadBuSzTx, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:buSzTx

			#region LoadBuSzPct(XmlPartManagerBase)

		// buSzPct and buSzPts are separate keys, so a bullet size given as a percent or in points
		// reaches different handlers.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buSzPct", LoadBuSzPct, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:buSzPct

			#region LoadBuSzPts(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buSzPts", LoadBuSzPts, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:buSzPts

			#region LoadBuFontTx(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buFontTx", LoadBuFontTx, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:buFontTx

			#region LoadBuFont(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buFont", LoadBuFont, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:buFont

			#region LoadBuNone(XmlPartManagerBase)

		// buNone, buAutoNum, buChar and buBlip are alternative bullet kinds, bound so whichever
		// appears is dispatched on its own key.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buNone", LoadBuNone, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:buNone

			#region LoadBuAutoNum(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buAutoNum", LoadBuAutoNum, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:buAutoNum

			#region LoadBuChar(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buChar", LoadBuChar, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:buChar

			#region LoadBuBlip(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/buBlip", LoadBuBlip, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:buBlip

			#region LoadTabLst(XmlPartManagerBase)

		// tabLst is the tab list; each tab entry inside it is bound later to LoadTab.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/tabLst", LoadTabLst, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:tabLst

			#region LoadDefRPr(XmlPartManagerBase)

		// defRPr holds default run properties, separate from rPr and endParaRPr bound near the end
		// of this block.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/defRPr", LoadDefRPr, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:defRPr

			#region LoadSpcPct(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/spcPct", LoadSpcPct, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:spcPct

			#region LoadSpcPts(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/spcPts", LoadSpcPts, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:spcPts

			#region LoadBlip(XmlPartManagerBase)

		// blip and the image-effect keys that follow, such as alphaBiLevel, duotone, grayscl and
		// lum-style adjustments, are each bound to their own handler. A blip inside blipFill or
		// buBlip reaches LoadBlip the same way.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blip", LoadBlip, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:blip

			#region LoadAlphaBiLevel(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaBiLevel", LoadAlphaBiLevel, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:alphaBiLevel

			#region LoadAlphaCeiling(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaCeiling", LoadAlphaCeiling, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:alphaCeiling

			#region LoadAlphaFloor(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaFloor", LoadAlphaFloor, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:alphaFloor

			#region LoadAlphaInv(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaInv", LoadAlphaInv, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:alphaInv

			#region LoadAlphaModFix(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaModFix", LoadAlphaModFix, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:alphaModFix

			#region LoadAlphaRepl(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaRepl", LoadAlphaRepl, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:alphaRepl

			#region LoadBiLevel(XmlPartManagerBase)

		// biLevel is distinct from alphaBiLevel above; the two keys differ only by the alpha
		// prefix.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/biLevel", LoadBiLevel, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:biLevel

			#region LoadBlur(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blur", LoadBlur, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:blur

			#region LoadClrChange(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/clrChange", LoadClrChange, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:clrChange

			#region LoadClrRepl(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/clrRepl", LoadClrRepl, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:clrRepl

			#region LoadDuotone(XmlPartManagerBase)

		// duotone is bound here; its two colour children use the colour-kind keys bound earlier,
		// not a key of their own.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/duotone", LoadDuotone, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:duotone

			#region LoadFillOverlay(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fillOverlay", LoadFillOverlay, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:fillOverlay

			#region LoadGrayscl(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/grayscl", LoadGrayscl, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:grayscl

			#region LoadHsl(XmlPartManagerBase)

		// hsl has a key separate from hslClr, so the hsl effect element and the hsl colour kind
		// reach different handlers.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hsl", LoadHsl, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:hsl

			#region LoadCont(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/cont", LoadCont, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:cont

			#region LoadEffect(XmlPartManagerBase)

		// The effect element is a plain name bound once; effectLst and effectDag, its containers,
		// are bound later with separate handlers.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/effect", LoadEffect, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:effect

			#region LoadAlphaOutset(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaOutset", LoadAlphaOutset, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:alphaOutset

			#region LoadBlend(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blend", LoadBlend, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:blend

			#region LoadFill(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fill", LoadFill, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:fill

			#region LoadGlow(XmlPartManagerBase)

		// glow, innerShdw, outerShdw, prstShdw, reflection and softEdge are effect elements each
		// bound to one handler, so every element of these names in the DrawingML namespace reaches
		// the same code whatever effect container holds it.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/glow", LoadGlow, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:glow

			#region LoadInnerShdw(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/innerShdw", LoadInnerShdw, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:innerShdw

			#region LoadOuterShdw(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/outerShdw", LoadOuterShdw, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:outerShdw

			#region LoadPrstShdw(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/prstShdw", LoadPrstShdw, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:prstShdw

			#region LoadReflection(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/reflection", LoadReflection, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:reflection

			#region LoadRelOff(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/relOff", LoadRelOff, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:relOff

			#region LoadSoftEdge(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/softEdge", LoadSoftEdge, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:softEdge

			#region LoadXfrm(XmlPartManagerBase)

		// xfrm is bound here, and its off child is bound near the end of the method to LoadOff.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/xfrm", LoadXfrm, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:xfrm

			#region LoadNoFill(XmlPartManagerBase)

		// Start of the fill kinds: noFill, solidFill, gradFill, blipFill, pattFill and grpFill,
		// each a separate key. Whichever fill appears in spPr or a line is dispatched on its own
		// name.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/noFill", LoadNoFill, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:noFill

			#region LoadSolidFill(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/solidFill", LoadSolidFill, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:solidFill

			#region LoadGradFill(XmlPartManagerBase)

		// gradFill children follow a few lines down: gsLst holds gs stops, and lin or path chooses
		// the shading, each bound on its own key.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/gradFill", LoadGradFill, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:gradFill

			#region LoadBlipFill(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blipFill", LoadBlipFill, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:blipFill

			#region LoadPattFill(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/pattFill", LoadPattFill, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:pattFill

			#region LoadGrpFill(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/grpFill", LoadGrpFill, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:grpFill

			#region LoadGsLst(XmlPartManagerBase)

		// gsLst is the stop list; each gs stop inside it reaches LoadGs.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/gsLst", LoadGsLst, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:gsLst

			#region LoadLin(XmlPartManagerBase)

		// lin and path are the two gradient shading elements. The path key here is the gradient
		// path; the custom geometry pathLst is a separate key bound near the end.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lin", LoadLin, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:lin

			#region LoadPath(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/path", LoadPath, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:path

			#region LoadTileRect(XmlPartManagerBase)

		// tileRect, fillToRect, srcRect and fillRect are four rectangle keys with separate
		// handlers, distinguished only by their names.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/tileRect", LoadTileRect, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:tileRect

			#region LoadGs(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/gs", LoadGs, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:gs

			#region LoadFillToRect(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fillToRect", LoadFillToRect, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:fillToRect

			#region LoadSrcRect(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/srcRect", LoadSrcRect, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:srcRect

			#region LoadTile(XmlPartManagerBase)

		// tile and stretch are alternative blip fill modes, each bound once.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/tile", LoadTile, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:tile

			#region LoadStretch(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/stretch", LoadStretch, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:stretch

			#region LoadFillRect(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fillRect", LoadFillRect, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:fillRect

			#region LoadFgClr(XmlPartManagerBase)

		// fgClr and bgClr are the pattern fill colours; clrFrom and clrTo below are the clrChange
		// pair.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fgClr", LoadFgClr, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:fgClr

			#region LoadBgClr(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/bgClr", LoadBgClr, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:bgClr

			#region LoadClrFrom(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/clrFrom", LoadClrFrom, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:clrFrom

			#region LoadClrTo(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/clrTo", LoadClrTo, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:clrTo

			#region LoadTab(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/tab", LoadTab, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:tab

			#region LoadLn(XmlPartManagerBase)

		// ln is the line element; its dash (prstDash, custDash), join (round, bevel, miter) and
		// end (headEnd, tailEnd) children are bound further down, each with its own key.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/ln", LoadLn, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:ln

			#region LoadEffectLst(XmlPartManagerBase)

		// effectLst and effectDag are the two effect containers; each holds the effect keys bound
		// earlier, so container and content handlers run separately.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/effectLst", LoadEffectLst, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:effectLst

			#region LoadEffectDag(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/effectDag", LoadEffectDag, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:effectDag

			#region LoadHighlight(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/highlight", LoadHighlight, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:highlight

			#region LoadULnTx(XmlPartManagerBase)

		// uLnTx, uLn, uFillTx and uFill are the underline settings of a run, four keys with four
		// handlers.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/uLnTx", LoadULnTx, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:uLnTx

			#region LoadULn(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/uLn", LoadULn, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:uLn

			#region LoadUFillTx(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/uFillTx", LoadUFillTx, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:uFillTx

			#region LoadUFill(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/uFill", LoadUFill, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:uFill

			#region LoadLatin(XmlPartManagerBase)

		// latin, ea, cs and sym are the four font elements of run properties; each keeps its own
		// handler so a run can carry several fonts.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/latin", LoadLatin, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:latin

			#region LoadEa(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/ea", LoadEa, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:ea

			#region LoadCs(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/cs", LoadCs, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:cs

			#region LoadSym(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/sym", LoadSym, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:sym

			#region LoadHlinkClick(XmlPartManagerBase)

		// hlinkClick and hlinkMouseOver are separate keys, so the two link kinds reach different
		// handlers.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hlinkClick", LoadHlinkClick, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:hlinkClick

			#region LoadHlinkMouseOver(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hlinkMouseOver", LoadHlinkMouseOver, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:hlinkMouseOver

			#region LoadPrstDash(XmlPartManagerBase)

		// prstDash and custDash are alternative dash settings; custDash holds ds entries, which
		// are bound to LoadDs below.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/prstDash", LoadPrstDash, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:prstDash

			#region LoadCustDash(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/custDash", LoadCustDash, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:custDash

			#region LoadRound(XmlPartManagerBase)

		// round, bevel and miter are the three line-join kinds. The bevel key here is not bevelT
		// or bevelB, so the 3-D bevel elements never reach LoadBevel.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/round", LoadRound, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:round

			#region LoadBevel(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/bevel", LoadBevel, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:bevel

			#region LoadMiter(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/miter", LoadMiter, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:miter

			#region LoadHeadEnd(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/headEnd", LoadHeadEnd, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:headEnd

			#region LoadTailEnd(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/tailEnd", LoadTailEnd, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:tailEnd

			#region LoadDs(XmlPartManagerBase)

		// ds is the dash-stop entry inside custDash.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/ds", LoadDs, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:ds

			#region LoadSnd(XmlPartManagerBase)

		// snd is bound here as its own key.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/snd", LoadSnd, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:snd

			#region LoadPPr(XmlPartManagerBase)

		// pPr is a paragraph's own properties, distinct from defPPr and the level elements bound
		// earlier.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/pPr", LoadPPr, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:pPr

			#region LoadR(XmlPartManagerBase)

		// r, br and fld are a paragraph's run, line break and field elements, each bound once.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/r", LoadR, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:r

			#region LoadBr(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/br", LoadBr, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:br

			#region LoadFld(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fld", LoadFld, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:fld

			#region LoadEndParaRPr(XmlPartManagerBase)

		// endParaRPr is the run-property set at the end of a paragraph, separate from rPr on the
		// next binding.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/endParaRPr", LoadEndParaRPr, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:endParaRPr

			#region LoadRPr(XmlPartManagerBase)

		// rPr run properties have their own key; their font, fill and underline children are bound
		// earlier in this block.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/rPr", LoadRPr, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:rPr

			#region LoadT(XmlPartManagerBase)

		// t, the run text element, closes the DrawingML block. As a single-letter name it is told
		// apart from tab, tile and tint only by the full key string.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/t", LoadT, true);
			#endregion //http://purl.oclc.org/ooxml/drawingml/main:t
			#endregion //http://purl.oclc.org/ooxml/drawingml/main namespace

			#region http://schemas.microsoft.com/office/drawing/2014/chartex namespace

			#region LoadPlotAreaRegion(XmlPartManagerBase)

		// The second chartex block starts with plotAreaRegion, the child of plotArea bound
		// earlier.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/plotAreaRegion", LoadPlotAreaRegion, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:plotAreaRegion

			#region LoadAxis(XmlPartManagerBase)

		// axis is bound here; its axisId, scaling, gridline, tick-mark and label keys follow later
		// in this block.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/axis", LoadAxis, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:axis

			#region LoadPlotSurface(XmlPartManagerBase)

		// plotSurface has its own handler, separate from plotArea and plotAreaRegion.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/plotSurface", LoadPlotSurface, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:plotSurface

			#region LoadSeries(XmlPartManagerBase)

		// series is bound here; its dataPt, dataLabels, dataId and layoutPr children are bound on
		// the following lines.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/series", LoadSeries, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:series

			#region LoadValueColors(XmlPartManagerBase)

		// valueColors holds the three colour keys minColor, midColor and maxColor, while
		// valueColorPositions holds min, mid and max; both parents and all six children are bound
		// below.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/valueColors", LoadValueColors, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:valueColors

			#region LoadValueColorPositions(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/valueColorPositions", LoadValueColorPositions, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:valueColorPositions

			#region LoadDataPt(XmlPartManagerBase)

		// dataPt is the per-point override element inside a series.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/dataPt", LoadDataPt, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:dataPt

			#region LoadDataLabels(XmlPartManagerBase)

		// dataLabels is bound here; dataLabel and dataLabelHidden, its per-point entries, have
		// their own keys further down.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/dataLabels", LoadDataLabels, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:dataLabels

			#region LoadDataId(XmlPartManagerBase)

		// dataId keys its own handler, distinct from the data element bound in the first chartex
		// block.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/dataId", LoadDataId, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:dataId

			#region LoadLayoutPr(XmlPartManagerBase)

		// layoutPr holds series layout settings; its aggregation, binning, geography, statistics
		// and subtotals children follow later in this block.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/layoutPr", LoadLayoutPr, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:layoutPr

			#region LoadAxisId(XmlPartManagerBase)

		// axisId is distinct from the axis key above, so an axis and a reference to one reach
		// different handlers.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/axisId", LoadAxisId, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:axisId

			#region LoadMinColor(XmlPartManagerBase)

		// minColor, midColor and maxColor are the three colour stops of valueColors, each on its
		// own key.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/minColor", LoadMinColor, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:minColor

			#region LoadMidColor(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/midColor", LoadMidColor, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:midColor

			#region LoadMaxColor(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/maxColor", LoadMaxColor, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:maxColor

			#region LoadMin(XmlPartManagerBase)

		// min, mid and max are the three position entries of valueColorPositions. These short
		// names are matched as full keys, so min never reaches LoadMinColor.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/min", LoadMin, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:min

			#region LoadMid(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/mid", LoadMid, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:mid

			#region LoadMax(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/max", LoadMax, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:max

			#region LoadExtremeValue(XmlPartManagerBase)

		// extremeValue is a chartex key of its own.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/extremeValue", LoadExtremeValue, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:extremeValue

			#region LoadNumber(XmlPartManagerBase)

		// number and percent are alternative values, bound to separate handlers.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/number", LoadNumber, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:number

			#region LoadPercent(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/percent", LoadPercent, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:percent

			#region LoadNumFmt(XmlPartManagerBase)

		// numFmt is the chartex number-format element, separate from the nf key bound earlier.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/numFmt", LoadNumFmt, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:numFmt

			#region LoadVisibility(XmlPartManagerBase)

		// visibility is bound to one handler wherever it appears in the chartex namespace.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/visibility", LoadVisibility, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:visibility

			#region LoadSeparator(XmlPartManagerBase)

		// separator has its own key.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/separator", LoadSeparator, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:separator

			#region LoadDataLabel(XmlPartManagerBase)

		// dataLabel and dataLabelHidden are separate keys, so a label that is shown and one that
		// is hidden reach different handlers.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/dataLabel", LoadDataLabel, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:dataLabel

			#region LoadDataLabelHidden(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/dataLabelHidden", LoadDataLabelHidden, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:dataLabelHidden

			#region LoadParentLabelLayout(XmlPartManagerBase)

		// parentLabelLayout and regionLabelLayout are layout settings inside layoutPr, each with
		// its own handler.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/parentLabelLayout", LoadParentLabelLayout, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:parentLabelLayout

			#region LoadRegionLabelLayout(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/regionLabelLayout", LoadRegionLabelLayout, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:regionLabelLayout

			#region LoadAggregation(XmlPartManagerBase)

		// aggregation, binning, geography, statistics and subtotals are the layoutPr children,
		// bound in that order.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/aggregation", LoadAggregation, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:aggregation

			#region LoadBinning(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/binning", LoadBinning, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:binning

			#region LoadGeography(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geography", LoadGeography, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:geography

			#region LoadStatistics(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/statistics", LoadStatistics, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:statistics

			#region LoadSubtotals(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/subtotals", LoadSubtotals, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:subtotals

			#region LoadBinSize(XmlPartManagerBase)

		// binSize and binCount are alternative settings of binning, each bound once.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/binSize", LoadBinSize, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:binSize

			#region LoadBinCount(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/binCount", LoadBinCount, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:binCount

			#region LoadGeoCache(XmlPartManagerBase)

		// geoCache starts the geographic keys; clear and the query-result groups follow.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoCache", LoadGeoCache, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:geoCache

			#region LoadClear(XmlPartManagerBase)

		// clear is a chartex key with its own handler.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/clear", LoadClear, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:clear

			#region LoadGeoLocationQueryResults(XmlPartManagerBase)

		// Four query-result containers are bound in a row: geoLocationQueryResults,
		// geoDataEntityQueryResults, geoDataPointToEntityQueryResults and
		// geoChildEntitiesQueryResults. Each singular result and its query are bound after them,
		// and every plural, singular and query name is a distinct key.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoLocationQueryResults", LoadGeoLocationQueryResults, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:geoLocationQueryResults

			#region LoadGeoDataEntityQueryResults(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataEntityQueryResults", LoadGeoDataEntityQueryResults, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:geoDataEntityQueryResults

			#region LoadGeoDataPointToEntityQueryResults(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataPointToEntityQueryResults", LoadGeoDataPointToEntityQueryResults, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:geoDataPointToEntityQueryResults

			#region LoadGeoChildEntitiesQueryResults(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoChildEntitiesQueryResults", LoadGeoChildEntitiesQueryResults, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:geoChildEntitiesQueryResults

			#region LoadGeoLocationQueryResult(XmlPartManagerBase)

		// The location chain: geoLocationQueryResult, geoLocationQuery, geoLocations, geoLocation
		// and address, one handler each.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoLocationQueryResult", LoadGeoLocationQueryResult, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:geoLocationQueryResult

			#region LoadGeoLocationQuery(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoLocationQuery", LoadGeoLocationQuery, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:geoLocationQuery

			#region LoadGeoLocations(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoLocations", LoadGeoLocations, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:geoLocations

			#region LoadGeoLocation(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoLocation", LoadGeoLocation, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:geoLocation

			#region LoadAddress(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/address", LoadAddress, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:address

			#region LoadGeoDataEntityQueryResult(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataEntityQueryResult", LoadGeoDataEntityQueryResult, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:geoDataEntityQueryResult

			#region LoadGeoDataEntityQuery(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataEntityQuery", LoadGeoDataEntityQuery, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:geoDataEntityQuery

			#region LoadGeoData(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoData", LoadGeoData, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:geoData

			#region LoadGeoPolygons(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoPolygons", LoadGeoPolygons, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:geoPolygons

			#region LoadCopyrights(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/copyrights", LoadCopyrights, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:copyrights

			#region LoadGeoPolygon(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoPolygon", LoadGeoPolygon, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:geoPolygon

			#region LoadCopyright(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/copyright", LoadCopyright, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:copyright

			#region LoadGeoDataPointToEntityQueryResult(XmlPartManagerBase)

		// The data-point-to-entity chain: the result, geoDataPointQuery and the entity query, one
		// key each.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataPointToEntityQueryResult", LoadGeoDataPointToEntityQueryResult, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:geoDataPointToEntityQueryResult

			#region LoadGeoDataPointQuery(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataPointQuery", LoadGeoDataPointQuery, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:geoDataPointQuery

			#region LoadGeoDataPointToEntityQuery(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoDataPointToEntityQuery", LoadGeoDataPointToEntityQuery, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:geoDataPointToEntityQuery

			#region LoadGeoChildEntitiesQueryResult(XmlPartManagerBase)

		// The child-entities chain: result, query, geoChildEntities, geoChildTypes and entityType.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoChildEntitiesQueryResult", LoadGeoChildEntitiesQueryResult, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:geoChildEntitiesQueryResult

			#region LoadGeoChildEntitiesQuery(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoChildEntitiesQuery", LoadGeoChildEntitiesQuery, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:geoChildEntitiesQuery

			#region LoadGeoChildEntities(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoChildEntities", LoadGeoChildEntities, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:geoChildEntities

			#region LoadGeoChildTypes(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoChildTypes", LoadGeoChildTypes, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:geoChildTypes

			#region LoadEntityType(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/entityType", LoadEntityType, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:entityType

			#region LoadGeoHierarchyEntity(XmlPartManagerBase)

		// geoHierarchyEntity is bound here as its own key.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/geoHierarchyEntity", LoadGeoHierarchyEntity, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:geoHierarchyEntity

			#region LoadIdx(XmlPartManagerBase)

		// idx is a chartex key bound to its own handler.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/idx", LoadIdx, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:idx

			#region LoadCatScaling(XmlPartManagerBase)

		// catScaling and valScaling are alternative axis scaling elements, each with its own
		// handler.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/catScaling", LoadCatScaling, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:catScaling

			#region LoadValScaling(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/valScaling", LoadValScaling, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:valScaling

			#region LoadUnits(XmlPartManagerBase)

		// units has its own key; unitsLabel, bound a few lines below, is a separate key.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/units", LoadUnits, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:units

			#region LoadMajorGridlines(XmlPartManagerBase)

		// Major and minor gridlines, then major and minor tick marks, are four separate keys.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/majorGridlines", LoadMajorGridlines, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:majorGridlines

			#region LoadMinorGridlines(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/minorGridlines", LoadMinorGridlines, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:minorGridlines

			#region LoadMajorTickMarks(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/majorTickMarks", LoadMajorTickMarks, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:majorTickMarks

			#region LoadMinorTickMarks(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/minorTickMarks", LoadMinorTickMarks, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:minorTickMarks

			#region LoadTickLabels(XmlPartManagerBase)

		// tickLabels is bound once for every axis.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/tickLabels", LoadTickLabels, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:tickLabels

			#region LoadUnitsLabel(XmlPartManagerBase)

		// unitsLabel closes the axis keys of this block.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/unitsLabel", LoadUnitsLabel, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:unitsLabel
			#region LoadCustGeom(XmlPartManagerBase)

		// custGeom is a DrawingML key bound among the chartex ones. Its gdLst, ahLst, cxnLst, rect
		// and pathLst children follow, each bound on its own key.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/custGeom", LoadCustGeom, true);


			#endregion //http://purl.oclc.org/ooxml/drawingml/main:custGeom

			#region LoadPrstGeom(XmlPartManagerBase)

		// prstGeom is the preset-geometry alternative to custGeom; its avLst reaches LoadAvLst
		// bound earlier.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/prstGeom", LoadPrstGeom, true);

			#endregion //http://purl.oclc.org/ooxml/drawingml/main:prstGeom

			#region LoadOff(XmlPartManagerBase)

		// off is the offset child of xfrm, bound earlier.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/off", LoadOff, true);

			#endregion //http://purl.oclc.org/ooxml/drawingml/main:off

			#region LoadGdLst(XmlPartManagerBase)

		// gdLst is the guide list of custom geometry; its gd entries reach LoadGd.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/gdLst", LoadGdLst, true);

			#endregion //http://purl.oclc.org/ooxml/drawingml/main:gdLst

			#region LoadAhLst(XmlPartManagerBase)

		// ahLst holds ahXY and ahPolar handles, bound just below; cxnLst holds cxn entries.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/ahLst", LoadAhLst, true);

			#endregion //http://purl.oclc.org/ooxml/drawingml/main:ahLst

			#region LoadCxnLst(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/cxnLst", LoadCxnLst, true);

			#endregion //http://purl.oclc.org/ooxml/drawingml/main:cxnLst

			#region LoadRect(XmlPartManagerBase)

		// rect is the text rectangle of custom geometry, a key distinct from tileRect and the
		// other rectangle keys bound earlier.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/rect", LoadRect, true);

			#endregion //http://purl.oclc.org/ooxml/drawingml/main:rect

			#region LoadPathLst(XmlPartManagerBase)

		// pathLst holds the custom geometry paths. Their drawing commands, from moveTo to
		// cubicBezTo, and close are bound after pos and cxn.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/pathLst", LoadPathLst, true);

			#endregion //http://purl.oclc.org/ooxml/drawingml/main:pathLst

			#region LoadAhXY(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/ahXY", LoadAhXY, true);

			#endregion //http://purl.oclc.org/ooxml/drawingml/main:ahXY

			#region LoadAhPolar(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/ahPolar", LoadAhPolar, true);

			#endregion //http://purl.oclc.org/ooxml/drawingml/main:ahPolar

			#region LoadPos(XmlPartManagerBase)

		// pos is the position child of handles and connection sites.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/pos", LoadPos, true);

			#endregion //http://purl.oclc.org/ooxml/drawingml/main:pos

			#region LoadCxn(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/cxn", LoadCxn, true);

			#endregion //http://purl.oclc.org/ooxml/drawingml/main:cxn

			#region LoadClose(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/close", LoadClose, true);

			#endregion //http://purl.oclc.org/ooxml/drawingml/main:close

			#region LoadMoveTo(XmlPartManagerBase)

		// moveTo, lnTo, arcTo, quadBezTo and cubicBezTo are the path commands, each bound once.
		// Their point children reach the DrawingML pt key below.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/moveTo", LoadMoveTo, true);

			#endregion //http://purl.oclc.org/ooxml/drawingml/main:moveTo

			#region LoadLnTo(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lnTo", LoadLnTo, true);

			#endregion //http://purl.oclc.org/ooxml/drawingml/main:lnTo

			#region LoadArcTo(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/arcTo", LoadArcTo, true);

			#endregion //http://purl.oclc.org/ooxml/drawingml/main:arcTo

			#region LoadQuadBezTo(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/quadBezTo", LoadQuadBezTo, true);

			#endregion //http://purl.oclc.org/ooxml/drawingml/main:quadBezTo

			#region LoadCubicBezTo(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/cubicBezTo", LoadCubicBezTo, true);

			#endregion //http://purl.oclc.org/ooxml/drawingml/main:cubicBezTo

			#region LoadPt(XmlPartManagerBase)

		// The DrawingML pt key shares LoadPt with the chartex pt key from the first block, so both
		// the path point and the chartex data point reach one method.
		pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/pt", LoadPt, true);

			#endregion //http://purl.oclc.org/ooxml/drawingml/main:pt

			#region LoadFmtOvr(XmlPartManagerBase)

		// fmtOvr is the single entry of the fmtOvrs container bound in the first block.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/fmtOvr", LoadFmtOvr, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:fmtOvr
			#region LoadHeaderFooter(XmlPartManagerBase)

		// headerFooter starts the print keys that complement printSettings, bound in the first
		// block.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/headerFooter", LoadHeaderFooter, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:headerFooter

			#region LoadPageMargins(XmlPartManagerBase)

		// pageMargins and pageSetup are bound separately from headerFooter.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/pageMargins", LoadPageMargins, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:pageMargins

			#region LoadPageSetup(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/pageSetup", LoadPageSetup, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:pageSetup

			#region LoadOddHeader(XmlPartManagerBase)

		// Six header and footer keys follow: odd, even and first page, each with a header and a
		// footer, one handler apiece.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/oddHeader", LoadOddHeader, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:oddHeader

			#region LoadOddFooter(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/oddFooter", LoadOddFooter, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:oddFooter

			#region LoadEvenHeader(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/evenHeader", LoadEvenHeader, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:evenHeader

			#region LoadEvenFooter(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/evenFooter", LoadEvenFooter, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:evenFooter

			#region LoadFirstHeader(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/firstHeader", LoadFirstHeader, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:firstHeader

			#region LoadFirstFooter(XmlPartManagerBase)

		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/firstFooter", LoadFirstFooter, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:firstFooter

			#region LoadExt(XmlPartManagerBase)

		// The chartex ext key goes to LoadExt, which pairs with the chartex extLst key. The
		// DrawingML ext element is handled by LoadExt_DML instead, so the namespace in each key
		// picks the handler.
		pm.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/drawing/2014/chartex/ext", LoadExt, true);

			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex:ext
			#endregion //http://schemas.microsoft.com/office/drawing/2014/chartex namespace
		}
		#endregion //RegisterElementCallbacks
		#endregion //Methods
	}
	#endregion //ChartExDeserializer
}
