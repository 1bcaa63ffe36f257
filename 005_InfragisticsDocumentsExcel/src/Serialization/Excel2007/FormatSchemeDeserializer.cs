/*
 * Builds a CT_StyleMatrix object tree from a theme part's fmtScheme element while that part is
 * read, using element callbacks registered on an ObjectModelThemePartManager.
 * RegisterElementCallbacks binds each DrawingML element name to one static handler in this class.
 * When the reader meets an element, its handler reads the element's attributes, creates the
 * matching model object, links it to a parent already on the part manager's ContextStack and often
 * pushes the new object as context for the element's children. Child handlers find their parents
 * with Get<T>, so a parent has to be pushed before its children load. LoadFmtScheme pushes a
 * FormatSchemeDeserializer and the new matrix, and LoadFmtScheme_End hands the finished matrix to
 * ThemePartInfo and pops both; many other handlers just forward to shared SerializationUtils
 * loaders.
 */
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Collections.Generic;
namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    // Format schemes are serialized. Instead of setting new values or processing parts like we do now, we need to
    // serialize and deserialize formats to Xml
    internal class FormatSchemeDeserializer
    {
        #region Properties

            /// <summary>
            /// Set by LoadFmtScheme to the same CT_StyleMatrix instance it pushes on the context
            /// stack. The child handlers fill that instance through the stack, so this property
            /// sees their changes without any copying. LoadFmtScheme_End reads it from here to
            /// publish the finished scheme.
            /// </summary>
            public CT_StyleMatrix FormatScheme { get; set; }

        #endregion Properties

        #region Methods

            #region Public Methods

                #region RegisterElementCallbacks

                /// <summary>
                /// Binds DrawingML element names, qualified with the main DrawingML namespace in
                /// its purl.oclc.org form, to the handlers below. A handler is only invoked for an
                /// element registered here, so registration has to happen before the theme part is
                /// read. Every registration passes true as its third argument.
                /// </summary>
                public static void RegisterElementCallbacks(ObjectModelThemePartManager pm)
                {
                    // fmtScheme is the one element with both kinds of callback. LoadFmtScheme runs
                    // when the element opens and sets up the context. LoadFmtScheme_End runs after
                    // all of its children are loaded; it publishes the result and removes the two
                    // context entries.
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fmtScheme", LoadFmtScheme, true);
                    pm.RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fmtScheme", LoadFmtScheme_End, true);
                    // The four style lists sit directly under fmtScheme. Each list handler looks
                    // up the CT_StyleMatrix that LoadFmtScheme pushed, so these lists are only
                    // built after fmtScheme has opened.
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/bgFillStyleLst", LoadBgFillStyleLst, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/effectStyleLst", LoadEffectStyleLst, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fillStyleLst", LoadFillStyleLst, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lnStyleLst", LoadLnStyleLst, true);

                    // The fill handlers attach their object to whichever allowed parent type they
                    // find on the context. That lets one registration per fill element serve fills
                    // that appear in several different containers.
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blipFill", LoadBlipFill, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/gradFill", LoadGradFill, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/grpFill", LoadGrpFill, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/noFill", LoadNoFill, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/pattFill", LoadPattFill, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/solidFill", LoadSolidFill, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blip", LoadBlip, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/srcRect", LoadSrcRect, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/stretch", LoadStretch, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/tile", LoadTile, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaBiLevel", LoadAlphaBiLevel, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaCeiling", LoadAlphaCeiling, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaFloor", LoadAlphaFloor, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaInv", LoadAlphaInv, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaMod", LoadAlphaMod, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaModFix", LoadAlphaModFix, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaRepl", LoadAlphaRepl, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/biLevel", LoadBiLevel, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blur", LoadBlur, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/clrChange", LoadClrChange, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/clrRepl", LoadClrRepl, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/duotone", LoadDuotone, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/extLst", LoadExtLst, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fillOverlay", LoadFillOverlay, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/grayscl", LoadGrayscl, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hsl", LoadHsl, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lum", LoadLum, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/tint", LoadTint, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hslClr", LoadHslClr, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/prstClr", LoadPrstClr, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/schemeClr", LoadSchemeClr, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/scrgbClr", LoadScrgbClr, true);

                    // These are color transform children such as alpha, the red, green and blue
                    // channels, hue, sat, lum and shade. Their handlers all forward to
                    // SerializationUtils with false as the second argument.
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alpha", LoadAlpha, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/alphaOff", LoadAlphaOff, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blue", LoadBlue, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blueMod", LoadBlueMod, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/blueOff", LoadBlueOff, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/comp", LoadComp, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/gamma", LoadGamma, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/gray", LoadGray, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/green", LoadGreen, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/greenMod", LoadGreenMod, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/greenOff", LoadGreenOff, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hue", LoadHue, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hueMod", LoadHueMod, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/hueOff", LoadHueOff, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/inv", LoadInv, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/invGamma", LoadInvGamma, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lumMod", LoadLumMod, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lumOff", LoadLumOff, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/red", LoadRed, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/redMod", LoadRedMod, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/redOff", LoadRedOff, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/sat", LoadSat, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/satMod", LoadSatMod, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/satOff", LoadSatOff, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/shade", LoadShade, true);
                    // The entries from cont onward cover effect containers, gradient and tile
                    // geometry, pattern colors, effect styles, 3D scene and shape data, line
                    // properties and extensions.
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/cont", LoadCont, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/clrFrom", LoadClrFrom, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/clrTo", LoadClrTo, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/ext", LoadExt, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fillRect", LoadFillRect, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/gsLst", LoadGsLst, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lin", LoadLin, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/path", LoadPath, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/tileRect", LoadTileRect, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/gs", LoadGs, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fillToRect", LoadFillToRect, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/bgClr", LoadBgClr, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/fgClr", LoadFgClr, true);
                    // effectStyle and effectLst get handlers of their own in this class. They
                    // attach to the CT_EffectStyleList and CT_EffectStyleItem objects that the
                    // list handlers here create and push.
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/effectStyle", LoadEffectStyle, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/effectDag", LoadEffectDag, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/effectLst", LoadEffectLst, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/scene3d", LoadScene3d, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/sp3d", LoadSp3d, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/glow", LoadGlow, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/innerShdw", LoadInnerShdw, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/outerShdw", LoadOuterShdw, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/prstShdw", LoadPrstShdw, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/reflection", LoadReflection, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/softEdge", LoadSoftEdge, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/backdrop", LoadBackdrop, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/camera", LoadCamera, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/lightRig", LoadLightRig, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/anchor", LoadAnchor, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/norm", LoadNorm, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/up", LoadUp, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/rot", LoadRot, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/bevelB", LoadBevelB, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/bevelT", LoadBevelT, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/contourClr", LoadContourClr, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/extrusionClr", LoadExtrusionClr, true);
                    // ln is handled in this class rather than forwarded, because each line entry
                    // has to be appended to the CT_LineStyleList that LoadLnStyleLst pushed.
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/ln", LoadLn, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/bevel", LoadBevel, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/custDash", LoadCustDash, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/headEnd", LoadHeadEnd, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/miter", LoadMiter, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/prstDash", LoadPrstDash, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/round", LoadRound, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/tailEnd", LoadTailEnd, true);
                    pm.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/main/ds", LoadDs, true);
                }

                #endregion RegisterElementCallbacks

            #endregion Public Methods

            #region Private Methods
                                    
                #region LoadFmtScheme

                /// <summary>
                /// Opens a format scheme. It reads the name attribute, builds an empty
                /// CT_StyleMatrix, then pushes a FormatSchemeDeserializer that wraps the matrix,
                /// followed by the matrix itself. The as cast means partManager has to be an
                /// ObjectModelThemePartManager: with any other type pm is null and the first member
                /// access throws a NullReferenceException.
                /// </summary>
                public static void LoadFmtScheme(XmlPartManagerBase partManager)
                {
                    ObjectModelThemePartManager pm = partManager as ObjectModelThemePartManager;

                    // get the name property
                    string name = null;
                    CT_StyleMatrix.Read(pm, out name);
                    // The name attribute read from fmtScheme becomes the matrix name. All child
                    // lists are attached to this object as their elements are met.
                    CT_StyleMatrix fmtScheme = new CT_StyleMatrix() { Name = name };

                    FormatSchemeDeserializer formatSchemeDeserializer = Get<FormatSchemeDeserializer>(pm, false);
                    // A fresh deserializer is made for each fmtScheme element. Its FormatScheme
                    // refers to the same matrix object that is pushed next, so filling one fills
                    // the other.
                    formatSchemeDeserializer = new FormatSchemeDeserializer() { FormatScheme = fmtScheme };
                    // The deserializer is pushed first so that it lies beneath the matrix.
                    // LoadFmtScheme_End pops in the reverse order, taking the matrix off first and
                    // then the deserializer. IsDeserializing looks this deserializer up while the
                    // scheme's children load.
                    pm.ContextStack.Push(formatSchemeDeserializer);
                    pm.ContextStack.Push(fmtScheme);
                }

                #endregion LoadFmtScheme

                #region LoadFmtScheme_End

                /// <summary>
                /// Runs after every child of fmtScheme has been handled, so the style lists are
                /// already attached to the matrix by then. Get asserts by default here. If no
                /// deserializer is found, the method returns before touching ThemePartInfo or the
                /// stack.
                /// </summary>
                public static void LoadFmtScheme_End(XmlPartManagerBase partManager)
                {
                    FormatSchemeDeserializer formatSchemeDeserializer = Get<FormatSchemeDeserializer>(partManager);
                    if ( formatSchemeDeserializer == null )
                        return;

                    // As in LoadFmtScheme, this cast assumes the part manager is an
                    // ObjectModelThemePartManager. Otherwise pm is null and the following
                    // assignment throws.
                    ObjectModelThemePartManager pm = partManager as ObjectModelThemePartManager;

                    // Plain assignment, so a later fmtScheme in the same part would replace the
                    // scheme stored by an earlier one. The value comes from the deserializer found
                    // by Get, not from the stack top, so it does not depend on the pops below.
                    pm.ExcelDocumentManager.ThemePartInfo.FormatScheme = formatSchemeDeserializer.FormatScheme;

                    // The two Pops take the top two entries of the stack, which must be the matrix
                    // and then the deserializer. Any entries pushed by children need to be gone by
                    // this point. Both results are cast with as, so an unexpected type yields null
                    // instead of throwing.
                    CT_StyleMatrix fmtScheme = partManager.ContextStack.Pop() as CT_StyleMatrix;
                    formatSchemeDeserializer = partManager.ContextStack.Pop() as FormatSchemeDeserializer;
                }

                #endregion LoadFmtScheme_End

                #region LoadBgFillStyleLst

                /// <summary>
                /// Opens the background fill list. It looks up the enclosing CT_StyleMatrix and
                /// returns without creating anything when Get yields null. Otherwise it creates the
                /// list, stores it as the matrix's BgFillStyleLst and pushes it, so blipFill,
                /// gradFill and grpFill can pick it as their allowed parent.
                /// </summary>
                public static void LoadBgFillStyleLst(XmlPartManagerBase partManager)
                {
                    ObjectModelThemePartManager xlsxPM = partManager as ObjectModelThemePartManager;

                    CT_StyleMatrix formatScheme = Get<CT_StyleMatrix>(xlsxPM);
                    if ( formatScheme == null )
                        return;

                    // Create the background fill style list.
                    CT_BackgroundFillStyleList bgFillStyleLst = new CT_BackgroundFillStyleList();
                    // This is a plain assignment, so a second bgFillStyleLst inside one fmtScheme
                    // replaces the first list on the matrix.
                    formatScheme.BgFillStyleLst = bgFillStyleLst;

                    xlsxPM.ContextStack.Push(bgFillStyleLst);
                }

                #endregion LoadBgFillStyleLst

                #region LoadEffectStyleLst

                /// <summary>
                /// Opens the effect style list with the same lookup and push as the other list
                /// handlers. The difference is that its EffectStyle collection is created here.
                /// </summary>
                public static void LoadEffectStyleLst(XmlPartManagerBase partManager)
                {
                    ObjectModelThemePartManager xlsxPM = partManager as ObjectModelThemePartManager;

                    CT_StyleMatrix formatScheme = Get<CT_StyleMatrix>(xlsxPM);
                    if ( formatScheme == null )
                        return;

                    // The collection has to exist before any effectStyle child arrives, because
                    // LoadEffectStyle calls Add on it directly. For example, a list with three
                    // effectStyle children ends with EffectStyle.Count equal to 3, with the items
                    // in document order.
                    CT_EffectStyleList effectStyleLst = new CT_EffectStyleList() { EffectStyle = new List<CT_EffectStyleItem>() };
                    formatScheme.EffectStyleLst = effectStyleLst;

                    xlsxPM.ContextStack.Push(effectStyleLst);
                }

                #endregion LoadEffectStyleLst

                #region LoadFillStyleLst

                /// <summary>
                /// Opens the fill style list. It stores a new CT_FillStyleList on the matrix and
                /// pushes it, making it an allowed parent for the blipFill, gradFill and grpFill
                /// handlers. No collection is initialized here, unlike in the effect list handler.
                /// </summary>
                public static void LoadFillStyleLst(XmlPartManagerBase partManager)
                {
                    ObjectModelThemePartManager xlsxPM = partManager as ObjectModelThemePartManager;

                    CT_StyleMatrix formatScheme = Get<CT_StyleMatrix>(xlsxPM);
                    if ( formatScheme == null )
                        return;

                    CT_FillStyleList fillStyleLst = new CT_FillStyleList();
                    formatScheme.FillStyleLst = fillStyleLst;

                    // Pushing the list makes it the context that the handlers of its fill children
                    // search for their owner.
                    xlsxPM.ContextStack.Push(fillStyleLst);
                }

                #endregion LoadFillStyleLst

                #region LoadLnStyleLst

                /// <summary>
                /// Opens the line style list. LoadLn looks up the pushed CT_LineStyleList and calls
                /// Ln.Add on it without creating Ln, so it relies on a newly constructed
                /// CT_LineStyleList already having that collection.
                /// </summary>
                public static void LoadLnStyleLst(XmlPartManagerBase partManager)
                {
                    ObjectModelThemePartManager xlsxPM = partManager as ObjectModelThemePartManager;

                    CT_StyleMatrix formatScheme = Get<CT_StyleMatrix>(xlsxPM);
                    if ( formatScheme == null )
                        return;

                    CT_LineStyleList lnStyleLst = new CT_LineStyleList();
                    formatScheme.LnStyleLst = lnStyleLst;

                    xlsxPM.ContextStack.Push(lnStyleLst);
                }

                #endregion LoadLnStyleLst

                #region LoadBlipFill

                /// <summary>
                /// Handles blipFill. It reads the element's attributes into a
                /// CT_BlipFillProperties_DML, attaches it under ElementPropertyIds.BlipFill to an
                /// owner of an allowed type, and pushes it. The push happens even when no owner is
                /// found, so blip, srcRect, stretch and tile still have a blip fill to look up.
                /// </summary>
                public static void LoadBlipFill(XmlPartManagerBase partManager)
                {
                    ObjectModelThemePartManager xlsxPM = partManager as ObjectModelThemePartManager;

                    CT_BlipFillProperties_DML blipFillProperties = CT_BlipFillProperties_DML.Read(xlsxPM);

                    // A blip fill may be owned by a background fill list, a fill list or a fill
                    // overlay effect. Owners of other types are not offered to
                    // GetISupportSetPropertyImpl.
                    Type[] allowedParentTypes = new Type[] {
                        typeof(CT_BackgroundFillStyleList), 
                        typeof(CT_FillStyleList), 
                        typeof(CT_FillOverlayEffect) };

                    // Use a new Get method because this needs to not assert with extLst inside the element.
                    ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(xlsxPM, allowedParentTypes, false);
                    // With no allowed owner found, isp is null. The properties are then built and
                    // pushed but not linked into the model.
                    if (isp != null)
                        isp.SetProperty(ElementPropertyIds.BlipFill, blipFillProperties);

                    xlsxPM.ContextStack.Push(blipFillProperties);
                }

                #endregion LoadBlipFill

                #region LoadGradFill

                /// <summary>
                /// Handles gradFill. flip and rotWithShape are read as nullable values, so the
                /// model can hold null for an attribute that was not given. The properties are
                /// attached under GradientFill and pushed as context for the gradient's child
                /// elements.
                /// </summary>
                public static void LoadGradFill(XmlPartManagerBase partManager)
                {
                    ObjectModelThemePartManager xlsxPM = partManager as ObjectModelThemePartManager;

                    ST_TileFlipMode? flip;
                    bool? rotWithShape;
                    CT_GradientFillProperties.Read(partManager, out flip, out rotWithShape);
                    CT_GradientFillProperties gradientFillProperties = new CT_GradientFillProperties() { Flip = flip, RotWithShape = rotWithShape };

                    // Unlike blipFill and grpFill, this list also allows CT_LineProperties_DML, so
                    // a gradient found inside a line style entry is attached to that line.
                    Type[] allowedParentTypes = new Type[] { 
                        typeof(CT_BackgroundFillStyleList), 
                        typeof(CT_FillStyleList), 
                        typeof(CT_FillOverlayEffect), 
                        typeof(CT_LineProperties_DML) };

                    // Use a new Get method because this needs to not assert with extLst inside the element.
                    ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(xlsxPM, allowedParentTypes, false);
                    if (isp != null)
                        isp.SetProperty(ElementPropertyIds.GradientFill, gradientFillProperties);

                    xlsxPM.ContextStack.Push(gradientFillProperties);
                }

                #endregion LoadGradFill

                #region LoadGrpFill

                /// <summary>
                /// grpFill has no attributes of its own. An empty CT_GroupFillProperties is
                /// attached under GroupFill to an owner of one of the same three types that
                /// blipFill allows, and then pushed.
                /// </summary>
                public static void LoadGrpFill(XmlPartManagerBase partManager)
                {
                    ObjectModelThemePartManager xlsxPM = partManager as ObjectModelThemePartManager;

                    CT_GroupFillProperties groupFillProperties = new CT_GroupFillProperties();

                    Type[] allowedParentTypes = new Type[] {
                        typeof(CT_BackgroundFillStyleList), 
                        typeof(CT_FillStyleList), 
                        typeof(CT_FillOverlayEffect) };

                    // Use a new Get method because this needs to not assert with extLst inside the element.
                    ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(xlsxPM, allowedParentTypes, false);
                    if (isp != null)
                        isp.SetProperty(ElementPropertyIds.GroupFill, groupFillProperties);

                    xlsxPM.ContextStack.Push(groupFillProperties);
                }

                #endregion LoadGrpFill

                #region LoadNoFill

                /// <summary>
                /// noFill reads no attributes. The empty CT_NoFillProperties goes to
                /// SerializationUtils.LoadFillHelper together with the NoFill property id, and any
                /// linking to an owner is left to that helper.
                /// </summary>
                public static void LoadNoFill(XmlPartManagerBase partManager)
                {
                    ObjectModelThemePartManager xlsxPM = partManager as ObjectModelThemePartManager;

                    CT_NoFillProperties noFillProperties = new CT_NoFillProperties();
                    SerializationUtils.LoadFillHelper(xlsxPM, noFillProperties, ElementPropertyIds.NoFill);
                }

                #endregion LoadNoFill

                #region LoadPattFill

                /// <summary>
                /// Reads the optional prst attribute into a nullable preset pattern value, then
                /// passes the properties and the PatternFill id to LoadFillHelper. partManager and
                /// xlsxPM refer to the same object, so passing either one gives the same result.
                /// </summary>
                public static void LoadPattFill(XmlPartManagerBase partManager)
                {
                    ObjectModelThemePartManager xlsxPM = partManager as ObjectModelThemePartManager;

                    ST_PresetPatternVal? prst;
                    CT_PatternFillProperties.Read(xlsxPM, out prst);
                    CT_PatternFillProperties patternFillProperties = new CT_PatternFillProperties() { Prst = prst };
                    SerializationUtils.LoadFillHelper(partManager, patternFillProperties, ElementPropertyIds.PatternFill);
                }

                #endregion LoadPattFill

                #region LoadSolidFill

                /// <summary>
                /// No attributes are read for solidFill. The empty properties and the SolidFill id
                /// go to LoadFillHelper, and the fill's color child is loaded later by its own
                /// registered handler.
                /// </summary>
                public static void LoadSolidFill(XmlPartManagerBase partManager)
                {
                    ObjectModelThemePartManager xlsxPM = partManager as ObjectModelThemePartManager;

                    CT_SolidColorFillProperties solidColorFillProperties = new CT_SolidColorFillProperties();
                    SerializationUtils.LoadFillHelper(xlsxPM, solidColorFillProperties, ElementPropertyIds.SolidFill);
                }

                #endregion LoadSolidFill

                #region LoadBlip

                /// <summary>
                /// Handles blip. It needs an enclosing CT_BlipFillProperties_DML, which
                /// LoadBlipFill pushes, and returns without reading when Get finds none. The blip
                /// that is read replaces any earlier Blip on that fill and is pushed, and
                /// CT_Blip_DML appears in LoadExtLst's allowed owners.
                /// </summary>
                public static void LoadBlip(XmlPartManagerBase partManager)
                {
                    ObjectModelThemePartManager xlsxPM = partManager as ObjectModelThemePartManager;

                    CT_BlipFillProperties_DML blipFillProperties = Get<CT_BlipFillProperties_DML>(xlsxPM);
                    if ( blipFillProperties == null )
                        return;

                    CT_Blip_DML blip = CT_Blip_DML.Read(partManager);

                    blipFillProperties.Blip = blip;

                    xlsxPM.ContextStack.Push(blip);
                }

                #endregion LoadBlip

                #region LoadSrcRect

                /// <summary>
                /// Handles srcRect. It reads a relative rectangle through
                /// DMLUtils.Read_CT_RelativeRect, stores it as the blip fill's SrcRect and pushes
                /// it. The method returns early when there is no enclosing blip fill.
                /// </summary>
                public static void LoadSrcRect(XmlPartManagerBase partManager)
                {
                    ObjectModelThemePartManager xlsxPM = partManager as ObjectModelThemePartManager;

                    CT_BlipFillProperties_DML blipFillProperties = Get<CT_BlipFillProperties_DML>(xlsxPM);
                    if ( blipFillProperties == null )
                        return;

                    CT_RelativeRect srcRect = DMLUtils.Read_CT_RelativeRect(xlsxPM);

                    blipFillProperties.SrcRect = srcRect;

                    xlsxPM.ContextStack.Push(srcRect);
                }

                #endregion LoadSrcRect

                #region LoadStretch

                /// <summary>
                /// Handles stretch by setting Group.Stretch on the enclosing blip fill. The
                /// explicit true has the same effect as Get's default assert value.
                /// </summary>
                public static void LoadStretch(XmlPartManagerBase partManager)
                {
                    ObjectModelThemePartManager xlsxPM = partManager as ObjectModelThemePartManager;

                    CT_BlipFillProperties_DML blipFillProperties = Get<CT_BlipFillProperties_DML>(xlsxPM, true);
                    if (blipFillProperties == null)
                        return;

                    // The stretch object is created empty and pushed, so it serves as the context
                    // for any child element of stretch.
                    CT_StretchInfoProperties stretchInfo = new CT_StretchInfoProperties();

                    blipFillProperties.Group.Stretch = stretchInfo;

                    xlsxPM.ContextStack.Push(stretchInfo);
                }

                #endregion LoadStretch

                #region LoadTile

                /// <summary>
                /// Handles tile. It reads the tiling attributes through
                /// DMLUtils.Read_CT_TileInfoProperties and sets Group.Tile. Stretch and tile write
                /// different fields of Group, so this code does not clear Stretch when it sets
                /// Tile.
                /// </summary>
                public static void LoadTile(XmlPartManagerBase partManager)
                {
                    ObjectModelThemePartManager xlsxPM = partManager as ObjectModelThemePartManager;

                    CT_BlipFillProperties_DML blipFillProperties = Get<CT_BlipFillProperties_DML>(xlsxPM);
                    if ( blipFillProperties == null )
                        return;

                    CT_TileInfoProperties tileInfo = DMLUtils.Read_CT_TileInfoProperties(xlsxPM);

                    blipFillProperties.Group.Tile = tileInfo;

                    xlsxPM.ContextStack.Push(tileInfo);
                }

                #endregion LoadTile

                #region LoadAlphaBiLevel

                /// <summary>
                /// The image and alpha effect handlers from here through LoadDuotone forward to
                /// SerializationUtils with null as the second argument. LoadAlphaMod is the one
                /// that passes false.
                /// </summary>
                public static void LoadAlphaBiLevel(XmlPartManagerBase partManager)
                {
                    SerializationUtils.LoadAlphaBiLevel(partManager, null);
                }

                #endregion LoadAlphaBiLevel

                #region LoadAlphaCeiling

                /// <summary>
                /// Forwards alphaCeiling with null as the second argument, in the same way as the
                /// neighbouring effect handlers.
                /// </summary>
                public static void LoadAlphaCeiling(XmlPartManagerBase partManager)
                {
                    SerializationUtils.LoadAlphaCeiling(partManager, null);
                }

                #endregion LoadAlphaCeiling

                #region LoadAlphaFloor

                /// <summary>
                /// Forwards alphaFloor with null as the second argument.
                /// </summary>
                public static void LoadAlphaFloor(XmlPartManagerBase partManager)
                {
                    SerializationUtils.LoadAlphaFloor(partManager, null);
                }

                #endregion LoadAlphaFloor

                #region LoadAlphaInv

                /// <summary>
                /// Forwards alphaInv with null as the second argument.
                /// </summary>
                public static void LoadAlphaInv(XmlPartManagerBase partManager)
                {
                    SerializationUtils.LoadAlphaInv(partManager, null);
                }

                #endregion LoadAlphaInv

                #region LoadAlphaMod

                /// <summary>
                /// Passes false where the neighbouring effect handlers pass null. LoadCont expects
                /// a CT_AlphaModulateEffect to be reachable through Get when a cont child of
                /// alphaMod arrives.
                /// </summary>
                public static void LoadAlphaMod(XmlPartManagerBase partManager)
                {
                    SerializationUtils.LoadAlphaMod(partManager, false);
                }

                #endregion LoadAlphaMod

                #region LoadAlphaModFix

                /// <summary>
                /// Forwards alphaModFix with null as the second argument.
                /// </summary>
                public static void LoadAlphaModFix(XmlPartManagerBase partManager)
                {
                    SerializationUtils.LoadAlphaModFix(partManager, null);
                }
                #endregion LoadAlphaModFix

                #region LoadAlphaRepl

                /// <summary>
                /// Forwards alphaRepl with null as the second argument.
                /// </summary>
                public static void LoadAlphaRepl(XmlPartManagerBase partManager)
                {
                    SerializationUtils.LoadAlphaRepl(partManager, null);
                }

                #endregion LoadAlphaRepl

                #region LoadBiLevel

                /// <summary>
                /// Forwards biLevel with null as the second argument.
                /// </summary>
                public static void LoadBiLevel(XmlPartManagerBase partManager)
                {
                    SerializationUtils.LoadBiLevel(partManager, null);
                }

                #endregion LoadBiLevel

                #region LoadBlur

                /// <summary>
                /// Forwards blur with null as the second argument.
                /// </summary>
                public static void LoadBlur(XmlPartManagerBase partManager)
                {
                    SerializationUtils.LoadBlur(partManager, null);
                }

                #endregion LoadBlur

                #region LoadClrChange

                /// <summary>
                /// Forwards clrChange with null. Its clrFrom and clrTo children are handled
                /// separately by LoadClrFrom and LoadClrTo.
                /// </summary>
                public static void LoadClrChange(XmlPartManagerBase partManager)
                {
                    SerializationUtils.LoadClrChange(partManager, null);
                }

                #endregion LoadClrChange

                #region LoadClrRepl

                /// <summary>
                /// Forwards clrRepl with null as the second argument.
                /// </summary>
                public static void LoadClrRepl(XmlPartManagerBase partManager)
                {
                    SerializationUtils.LoadClrRepl(partManager, null);
                }

                #endregion LoadClrRepl

                #region LoadDuotone

                /// <summary>
                /// Forwards duotone with null as the second argument.
                /// </summary>
                public static void LoadDuotone(XmlPartManagerBase partManager)
                {
                    SerializationUtils.LoadDuotone(partManager, null);
                }

                #endregion LoadDuotone

                #region LoadExtLst

                /// <summary>
                /// Handles extLst, but only when IsDeserializing finds a FormatSchemeDeserializer;
                /// otherwise it returns before creating anything. When it runs, it attaches an
                /// empty CT_OfficeArtExtensionList under ExtensionList to a blip, scene3d,
                /// backdrop, sp3d or line owner and pushes the list for LoadExt.
                /// </summary>
                public static void LoadExtLst(XmlPartManagerBase partManager)
                {
                    if (!IsDeserializing(partManager))
                        return;

                    ObjectModelThemePartManager xlsxPM = partManager as ObjectModelThemePartManager;

                    CT_OfficeArtExtensionList extLst = new CT_OfficeArtExtensionList();

                    // These are the five owner types an extension list may attach to here. A list
                    // with no owner of these types is still pushed, so LoadExt can collect its
                    // entries.
                    Type[] allowedParentTypes = new Type[] {
                        typeof(CT_Blip_DML),
                        typeof(CT_Scene3D),
                        typeof(CT_Backdrop),
                        typeof(CT_Shape3D),
                        typeof(CT_LineProperties_DML)};

                    // Use a new Get method because this needs to not assert with extLst inside the element.
                    ISupportSetProperty isp = SerializationUtils.GetISupportSetPropertyImpl(xlsxPM, allowedParentTypes, false);
                    if (isp != null)
                        isp.SetProperty(ElementPropertyIds.ExtensionList, extLst);

                    xlsxPM.ContextStack.Push(extLst);
                }

                #endregion LoadExtLst

                #region LoadFillOverlay

                /// <summary>
                /// Forwards fillOverlay with null. LoadBlipFill, LoadGradFill and LoadGrpFill
                /// accept a CT_FillOverlayEffect as an owner for a fill nested inside the overlay.
                /// </summary>
                public static void LoadFillOverlay(XmlPartManagerBase partManager)
                {
                    SerializationUtils.LoadFillOverlay(partManager, null);
                }

                #endregion LoadFillOverlay

                #region LoadGrayscl

                /// <summary>
                /// Forwards grayscl with null as the second argument.
                /// </summary>
                public static void LoadGrayscl(XmlPartManagerBase partManager)
                {
                    SerializationUtils.LoadGrayscl(partManager, null);
                }

                #endregion LoadGrayscl

                #region LoadHsl

                /// <summary>
                /// Forwards hsl with null. hsl is the effect element, unlike hslClr, which is a
                /// color choice handled by LoadHslClr.
                /// </summary>
                public static void LoadHsl(XmlPartManagerBase partManager)
                {
                    SerializationUtils.LoadHsl(partManager, null);
                }

                #endregion LoadHsl

                #region LoadLum

                /// <summary>
                /// lum and tint are forwarded with false rather than null, matching the color
                /// transform handlers further down.
                /// </summary>
                public static void LoadLum(XmlPartManagerBase partManager)
                {
                    SerializationUtils.LoadLum(partManager, false);
                }

                #endregion LoadLum

                #region LoadTint

                public static void LoadTint(XmlPartManagerBase partManager)
                {
                    // Forwards tint with false as the second argument.
                    SerializationUtils.LoadTint(partManager, false);
                }

                #endregion LoadTint

                #region LoadHslClr

                /// <summary>
                /// The color choice handlers hslClr, prstClr, schemeClr and scrgbClr forward only
                /// the part manager. Which object receives the color is decided inside
                /// SerializationUtils.
                /// </summary>
                public static void LoadHslClr(XmlPartManagerBase partManager)
                {
                    SerializationUtils.LoadHslClr(partManager);
                }

                #endregion LoadHslClr

                #region LoadPrstClr

                public static void LoadPrstClr(XmlPartManagerBase partManager)
                {
                    // Forwards prstClr with only the part manager.
                    SerializationUtils.LoadPrstClr(partManager);
                }

                #endregion LoadPrstClr

                #region LoadSchemeClr

                public static void LoadSchemeClr(XmlPartManagerBase partManager)
                {
                    // Forwards schemeClr with only the part manager.
                    SerializationUtils.LoadSchemeClr(partManager);
                }

                #endregion LoadSchemeClr

                #region LoadScrgbClr

                public static void LoadScrgbClr(XmlPartManagerBase partManager)
                {
                    // Forwards scrgbClr with only the part manager.
                    SerializationUtils.LoadScrgbClr(partManager);
                }

                #endregion LoadScrgbClr

                #region LoadSrgbClr

                /// <summary>
                /// Unlike the void handlers, this returns whether it handled the element. A
                /// non-asserting Get checks for a CT_StyleMatrix on the context. If none is found,
                /// it returns false without reading; otherwise it forwards to
                /// SerializationUtils.LoadSrgbClr and returns true.
                /// </summary>
                public static bool LoadSrgbClr(XmlPartManagerBase partManager)
                {
                    CT_StyleMatrix formatScheme = Get<CT_StyleMatrix>(partManager, false);
                    if (formatScheme == null)
                        return false;

                    SerializationUtils.LoadSrgbClr(partManager);
                    return true;
                }

                #endregion LoadSrgbClr

                #region LoadSysClr

                /// <summary>
                /// Same shape as LoadSrgbClr, for sysClr. It returns false without reading when no
                /// CT_StyleMatrix is found, and true after forwarding to
                /// SerializationUtils.LoadSysClr.
                /// </summary>
                public static bool LoadSysClr(XmlPartManagerBase partManager)
                {
                    CT_StyleMatrix formatScheme = Get<CT_StyleMatrix>(partManager, false);
                    if (formatScheme == null)
                        return false;

                    SerializationUtils.LoadSysClr(partManager);
                    return true;
                }

                #endregion LoadSysClr
                
                #region LoadAlpha

                /// <summary>
                /// The color transform handlers from alpha through shade forward with false as the
                /// second argument. The value is computed by SerializationUtils.
                /// </summary>
                public static void LoadAlpha(XmlPartManagerBase partManager)
                {
                    SerializationUtils.LoadAlpha(partManager, false);
                }

                #endregion LoadAlpha

                #region LoadAlphaOff

                public static void LoadAlphaOff(XmlPartManagerBase partManager)
                {
                    // Forwards alphaOff with false as the second argument.
                    SerializationUtils.LoadAlphaOff(partManager, false);
                }

                #endregion LoadAlphaOff

                #region LoadBlue

                public static void LoadBlue(XmlPartManagerBase partManager)
                {
                    // Forwards blue with false as the second argument.
                    SerializationUtils.LoadBlue(partManager, false);
                }

                #endregion LoadBlue

                #region LoadBlueMod

                public static void LoadBlueMod(XmlPartManagerBase partManager)
                {
                    // Forwards blueMod with false as the second argument.
                    SerializationUtils.LoadBlueMod(partManager, false);
                }

                #endregion LoadBlueMod

                #region LoadBlueOff

                public static void LoadBlueOff(XmlPartManagerBase partManager)
                {
                    // Forwards blueOff with false as the second argument.
                    SerializationUtils.LoadBlueOff(partManager, false);
                }

                #endregion LoadBlueOff

                #region LoadComp

                public static void LoadComp(XmlPartManagerBase partManager)
                {
                    // Forwards comp with false as the second argument.
                    SerializationUtils.LoadComp(partManager, false);
                }

                #endregion LoadComp

                #region LoadGamma

                public static void LoadGamma(XmlPartManagerBase partManager)
                {
                    // Forwards gamma with false; invGamma has its own handler below.
                    SerializationUtils.LoadGamma(partManager, false);
                }

                #endregion LoadGamma

                #region LoadGray

                public static void LoadGray(XmlPartManagerBase partManager)
                {
                    // Forwards gray with false as the second argument.
                    SerializationUtils.LoadGray(partManager, false);
                }

                #endregion LoadGray

                #region LoadGreen

                public static void LoadGreen(XmlPartManagerBase partManager)
                {
                    // Forwards green with false as the second argument.
                    SerializationUtils.LoadGreen(partManager, false);
                }

                #endregion LoadGreen

                #region LoadGreenMod

                public static void LoadGreenMod(XmlPartManagerBase partManager)
                {
                    // Forwards greenMod with false as the second argument.
                    SerializationUtils.LoadGreenMod(partManager, false);
                }

                #endregion LoadGreenMod

                #region LoadGreenOff

                public static void LoadGreenOff(XmlPartManagerBase partManager)
                {
                    // Forwards greenOff with false as the second argument.
                    SerializationUtils.LoadGreenOff(partManager, false);
                }

                #endregion LoadGreenOff

                #region LoadHue

                public static void LoadHue(XmlPartManagerBase partManager)
                {
                    // Forwards hue with false as the second argument.
                    SerializationUtils.LoadHue(partManager, false);
                }

                #endregion LoadHue

                #region LoadHueMod

                public static void LoadHueMod(XmlPartManagerBase partManager)
                {
                    // Forwards hueMod with false as the second argument.
                    SerializationUtils.LoadHueMod(partManager, false);
                }

                #endregion LoadHueMod

                #region LoadHueOff

                public static void LoadHueOff(XmlPartManagerBase partManager)
                {
                    // Forwards hueOff with false as the second argument.
                    SerializationUtils.LoadHueOff(partManager, false);
                }

                #endregion LoadHueOff

                #region LoadInv

                public static void LoadInv(XmlPartManagerBase partManager)
                {
                    // Forwards inv with false as the second argument.
                    SerializationUtils.LoadInv(partManager, false);
                }

                #endregion LoadInv

                #region LoadInvGamma

                public static void LoadInvGamma(XmlPartManagerBase partManager)
                {
                    // Forwards invGamma with false as the second argument.
                    SerializationUtils.LoadInvGamma(partManager, false);
                }

                #endregion LoadInvGamma

                #region LoadLumMod

                public static void LoadLumMod(XmlPartManagerBase partManager)
                {
                    // Forwards lumMod with false as the second argument.
                    SerializationUtils.LoadLumMod(partManager, false);
                }

                #endregion LoadLumMod

                #region LoadLumOff

                public static void LoadLumOff(XmlPartManagerBase partManager)
                {
                    // Forwards lumOff with false as the second argument.
                    SerializationUtils.LoadLumOff(partManager, false);
                }

                #endregion LoadLumOff

                #region LoadRed

                public static void LoadRed(XmlPartManagerBase partManager)
                {
                    // Forwards red with false as the second argument.
                    SerializationUtils.LoadRed(partManager, false);
                }

                #endregion LoadRed

                #region LoadRedMod

                public static void LoadRedMod(XmlPartManagerBase partManager)
                {
                    // Forwards redMod with false as the second argument.
                    SerializationUtils.LoadRedMod(partManager, false);
                }

                #endregion LoadRedMod

                #region LoadRedOff

                public static void LoadRedOff(XmlPartManagerBase partManager)
                {
                    // Forwards redOff with false as the second argument.
                    SerializationUtils.LoadRedOff(partManager, false);
                }

                #endregion LoadRedOff

                #region LoadSat

                public static void LoadSat(XmlPartManagerBase partManager)
                {
                    // Forwards sat with false as the second argument.
                    SerializationUtils.LoadSat(partManager, false);
                }

                #endregion LoadSat

                #region LoadSatMod

                public static void LoadSatMod(XmlPartManagerBase partManager)
                {
                    // Forwards satMod with false as the second argument.
                    SerializationUtils.LoadSatMod(partManager, false);
                }

                #endregion LoadSatMod

                #region LoadSatOff

                public static void LoadSatOff(XmlPartManagerBase partManager)
                {
                    // Forwards satOff with false as the second argument.
                    SerializationUtils.LoadSatOff(partManager, false);
                }

                #endregion LoadSatOff

                #region LoadShade

                public static void LoadShade(XmlPartManagerBase partManager)
                {
                    // Forwards shade with false as the second argument.
                    SerializationUtils.LoadShade(partManager, false);
                }

                #endregion LoadShade

                #region LoadCont

                /// <summary>
                /// Handles cont inside an alpha modulate effect. It needs a CT_AlphaModulateEffect
                /// from Get and returns early without one. The optional type and name attributes
                /// are read into a new CT_EffectContainer, which replaces the effect's Cont and is
                /// pushed as context for the container's children.
                /// </summary>
                public static void LoadCont(XmlPartManagerBase partManager)
                {
                    ObjectModelThemePartManager xlsxPM = partManager as ObjectModelThemePartManager;

                    CT_AlphaModulateEffect containerEffect = Get<CT_AlphaModulateEffect>(xlsxPM);
                    if ( containerEffect == null )
                        return;

                    ST_EffectContainerType? type;
                    string containerName;
                    CT_EffectContainer.Read(partManager, out type, out containerName);
                    CT_EffectContainer subContainer = new CT_EffectContainer() { Type = type, Name = containerName };

                    containerEffect.Cont = subContainer;

                    xlsxPM.ContextStack.Push(subContainer);
                }

                #endregion LoadCont

                #region LoadClrFrom

                /// <summary>
                /// clrFrom and clrTo, the two colors of a color change effect, forward only the
                /// part manager to SerializationUtils.
                /// </summary>
                public static void LoadClrFrom(XmlPartManagerBase partManager)
                {
                    SerializationUtils.LoadClrFrom(partManager);
                }

                #endregion LoadClrFrom

                #region LoadClrTo

                public static void LoadClrTo(XmlPartManagerBase partManager)
                {
                    // Forwards clrTo with only the part manager.
                    SerializationUtils.LoadClrTo(partManager);
                }

                #endregion LoadClrTo

                #region LoadExt

                /// <summary>
                /// Handles ext. It is guarded twice: by IsDeserializing and by an enclosing
                /// CT_OfficeArtExtensionList. It reads the uri, then appends a new extension
                /// without checking for duplicates. For example, two ext children with the same uri
                /// leave two entries in Group.Ext, in document order.
                /// </summary>
                public static void LoadExt(XmlPartManagerBase partManager)
                {
                    if (!IsDeserializing(partManager))
                        return;

                    ObjectModelThemePartManager xlsxPM = partManager as ObjectModelThemePartManager;

                    CT_OfficeArtExtensionList extLst = Get<CT_OfficeArtExtensionList>(xlsxPM);
                    if ( extLst == null )
                        return;

                    string uri;
                    CT_OfficeArtExtension.Read(xlsxPM, out uri);
                    CT_OfficeArtExtension extension = new CT_OfficeArtExtension() { Uri = uri };

                    // The extension is appended but not pushed, so handlers for elements inside
                    // ext do not get it as their context.
                    extLst.Group.Ext.Add(extension);
                }

                #endregion LoadExt

                #region LoadFillRect

                /// <summary>
                /// fillRect, gsLst, lin, path, tileRect, gs and fillToRect belong to gradient, blip
                /// and stretch fills. Each forwards only the part manager to SerializationUtils.
                /// </summary>
                public static void LoadFillRect(XmlPartManagerBase partManager)
                {
                    SerializationUtils.LoadFillRect(partManager);
                }

                #endregion LoadFillRect

                #region LoadGsLst

                public static void LoadGsLst(XmlPartManagerBase partManager)
                {
                    // Forwards gsLst, the gradient stop list, with only the part manager.
                    SerializationUtils.LoadGsLst(partManager);
                }

                #endregion LoadGsLst

                #region LoadLin

                public static void LoadLin(XmlPartManagerBase partManager)
                {
                    // Forwards lin with only the part manager.
                    SerializationUtils.LoadLin(partManager);
                }

                #endregion LoadLin

                #region LoadPath

                public static void LoadPath(XmlPartManagerBase partManager)
                {
                    // Forwards path with only the part manager.
                    SerializationUtils.LoadPath(partManager);
                }

                #endregion LoadPath

                #region LoadTileRect

                public static void LoadTileRect(XmlPartManagerBase partManager)
                {
                    // Forwards tileRect with only the part manager.
                    SerializationUtils.LoadTileRect(partManager);
                }

                #endregion LoadTileRect

                #region LoadGs

                public static void LoadGs(XmlPartManagerBase partManager)
                {
                    // Forwards gs, a single gradient stop, with only the part manager.
                    SerializationUtils.LoadGs(partManager);
                }

                #endregion LoadGs

                #region LoadFillToRect

                public static void LoadFillToRect(XmlPartManagerBase partManager)
                {
                    // Forwards fillToRect with only the part manager.
                    SerializationUtils.LoadFillToRect(partManager);
                }

                #endregion LoadFillToRect

                #region LoadBgClr

                public static void LoadBgClr(XmlPartManagerBase partManager)
                {
                    // bgClr and fgClr are the two pattern fill colors. Both forward only the part
                    // manager.
                    SerializationUtils.LoadBgClr(partManager);
                }

                #endregion LoadBgClr

                #region LoadFgClr

                public static void LoadFgClr(XmlPartManagerBase partManager)
                {
                    // Forwards fgClr with only the part manager.
                    SerializationUtils.LoadFgClr(partManager);
                }

                #endregion LoadFgClr

                #region LoadEffectStyle

                /// <summary>
                /// Handles effectStyle by appending a new CT_EffectStyleItem to the enclosing list
                /// and pushing it for effectLst and the 3D handlers. Worked example: effectStyleLst
                /// with two effectStyle children runs LoadEffectStyleLst once and this handler
                /// twice, leaving EffectStyle.Count at 2.
                /// </summary>
                public static void LoadEffectStyle(XmlPartManagerBase partManager)
                {
                    ObjectModelThemePartManager xlsxPM = partManager as ObjectModelThemePartManager;

                    CT_EffectStyleList effectStyleLst = Get<CT_EffectStyleList>(xlsxPM);
                    if ( effectStyleLst == null )
                        return;

                    CT_EffectStyleItem effectStyle = new CT_EffectStyleItem();
                    // Add assumes EffectStyle is not null. LoadEffectStyleLst creates that list
                    // when it builds the parent, so the list always exists for a list made by that
                    // handler.
                    effectStyleLst.EffectStyle.Add(effectStyle);
                    xlsxPM.ContextStack.Push(effectStyle);
                }

                #endregion LoadEffectStyle

                #region LoadEffectDag

                /// <summary>
                /// effectDag is forwarded to SerializationUtils, while effectLst is built directly
                /// in this class.
                /// </summary>
                public static void LoadEffectDag(XmlPartManagerBase partManager)
                {
                    SerializationUtils.LoadEffectDag(partManager);
                }

                #endregion LoadEffectDag

                #region LoadEffectLst

                /// <summary>
                /// Handles effectLst. It uses the base part manager without a cast because it only
                /// touches ContextStack. It requires an enclosing CT_EffectStyleItem and returns
                /// without one. The new list is stored in Group.EffectLst, replacing any earlier
                /// one, and pushed for the glow, shadow, reflection and soft edge handlers.
                /// </summary>
                public static void LoadEffectLst(XmlPartManagerBase partManager)
                {
                    CT_EffectStyleItem effectStyle = Get<CT_EffectStyleItem>(partManager);
                    if (effectStyle == null)
                        return;

                    CT_EffectList effectLst = new CT_EffectList();

                    effectStyle.Group.EffectLst = effectLst;
                    partManager.ContextStack.Push(effectLst);
                }

                #endregion LoadEffectLst

                #region LoadScene3d

                /// <summary>
                /// scene3d and sp3d forward to SerializationUtils. LoadBackdrop looks for a
                /// CT_Scene3D on the context, and LoadExtLst accepts CT_Scene3D and CT_Shape3D as
                /// owners.
                /// </summary>
                public static void LoadScene3d(XmlPartManagerBase partManager)
                {
                    SerializationUtils.LoadScene3d(partManager);
                }

                #endregion LoadScene3d

                #region LoadSp3d

                public static void LoadSp3d(XmlPartManagerBase partManager)
                {
                    // Forwards sp3d with only the part manager.
                    SerializationUtils.LoadSp3d(partManager);
                }

                #endregion LoadSp3d

                #region LoadGlow

                /// <summary>
                /// The glow, shadow, reflection and soft edge effects forward only the part
                /// manager. Where each effect is attached is decided inside SerializationUtils.
                /// </summary>
                public static void LoadGlow(XmlPartManagerBase partManager)
                {
                    SerializationUtils.LoadGlow(partManager);
                }

                #endregion LoadGlow

                #region LoadInnerShdw

                public static void LoadInnerShdw(XmlPartManagerBase partManager)
                {
                    // Forwards innerShdw with only the part manager.
                    SerializationUtils.LoadInnerShdw(partManager);
                }

                #endregion LoadInnerShdw

                #region LoadOuterShdw

                public static void LoadOuterShdw(XmlPartManagerBase partManager)
                {
                    // Forwards outerShdw with only the part manager.
                    SerializationUtils.LoadOuterShdw(partManager);
                }

                #endregion LoadOuterShdw

                #region LoadPrstShdw

                public static void LoadPrstShdw(XmlPartManagerBase partManager)
                {
                    // Forwards prstShdw with only the part manager.
                    SerializationUtils.LoadPrstShdw(partManager);
                }

                #endregion LoadPrstShdw

                #region LoadReflection

                public static void LoadReflection(XmlPartManagerBase partManager)
                {
                    // Forwards reflection with only the part manager.
                    SerializationUtils.LoadReflection(partManager);
                }

                #endregion LoadReflection

                #region LoadSoftEdge

                public static void LoadSoftEdge(XmlPartManagerBase partManager)
                {
                    // Forwards softEdge with only the part manager.
                    SerializationUtils.LoadSoftEdge(partManager);
                }

                #endregion LoadSoftEdge

                #region LoadBackdrop

                /// <summary>
                /// Handles backdrop inside scene3d. It needs a CT_Scene3D from Get and returns
                /// early without one. An empty CT_Backdrop replaces any earlier Backdrop and is
                /// pushed, so extLst can attach to it and the anchor, norm and up children have it
                /// as context.
                /// </summary>
                public static void LoadBackdrop(XmlPartManagerBase partManager)
                {
                    ObjectModelThemePartManager xlsxPM = partManager as ObjectModelThemePartManager;

                    CT_Scene3D scene3D = Get<CT_Scene3D>(xlsxPM);
                    if (scene3D == null)
                        return;

                    CT_Backdrop backdrop = new CT_Backdrop();
                    scene3D.Backdrop = backdrop;

                    xlsxPM.ContextStack.Push(backdrop);
                }

                #endregion LoadBackdrop

                #region LoadCamera

                /// <summary>
                /// The camera, lightRig, anchor, norm, up and rot handlers forward only the part
                /// manager to SerializationUtils.
                /// </summary>
                public static void LoadCamera(XmlPartManagerBase partManager)
                {
                    SerializationUtils.LoadCamera(partManager);
                }

                #endregion LoadCamera

                #region LoadLightRig

                public static void LoadLightRig(XmlPartManagerBase partManager)
                {
                    // Forwards lightRig with only the part manager.
                    SerializationUtils.LoadLightRig(partManager);
                }

                #endregion LoadLightRig

                #region LoadAnchor

                public static void LoadAnchor(XmlPartManagerBase partManager)
                {
                    // Forwards anchor with only the part manager.
                    SerializationUtils.LoadAnchor(partManager);
                }

                #endregion LoadAnchor

                #region LoadNorm

                public static void LoadNorm(XmlPartManagerBase partManager)
                {
                    // Forwards norm with only the part manager.
                    SerializationUtils.LoadNorm(partManager);
                }

                #endregion LoadNorm

                #region LoadUp

                public static void LoadUp(XmlPartManagerBase partManager)
                {
                    // Forwards up with only the part manager.
                    SerializationUtils.LoadUp(partManager);
                }

                #endregion LoadUp

                #region LoadRot

                public static void LoadRot(XmlPartManagerBase partManager)
                {
                    // Forwards rot with only the part manager.
                    SerializationUtils.LoadRot(partManager);
                }

                #endregion LoadRot

                #region LoadBevelB

                public static void LoadBevelB(XmlPartManagerBase partManager)
                {
                    // bevelB, bevelT, contourClr and extrusionClr belong to sp3d and forward only
                    // the part manager.
                    SerializationUtils.LoadBevelB(partManager);
                }

                #endregion LoadBevelB

                #region LoadBevelT

                public static void LoadBevelT(XmlPartManagerBase partManager)
                {
                    // Forwards bevelT with only the part manager.
                    SerializationUtils.LoadBevelT(partManager);
                }

                #endregion LoadBevelT

                #region LoadContourClr

                public static void LoadContourClr(XmlPartManagerBase partManager)
                {
                    // Forwards contourClr with only the part manager.
                    SerializationUtils.LoadContourClr(partManager);
                }

                #endregion LoadContourClr

                #region LoadExtrusionClr

                public static void LoadExtrusionClr(XmlPartManagerBase partManager)
                {
                    // Forwards extrusionClr with only the part manager.
                    SerializationUtils.LoadExtrusionClr(partManager);
                }

                #endregion LoadExtrusionClr

                #region LoadLn

                /// <summary>
                /// Handles ln by appending a new CT_LineProperties_DML to the enclosing
                /// CT_LineStyleList and pushing it. It returns early when there is no list. The
                /// pushed line is an allowed owner for gradFill and extLst. Worked example: three
                /// ln children leave Ln with 3 entries in document order.
                /// </summary>
                public static void LoadLn(XmlPartManagerBase partManager)
                {
                    ObjectModelThemePartManager xlsxPM = partManager as ObjectModelThemePartManager;

                    CT_LineStyleList lnStyleLst = Get<CT_LineStyleList>(xlsxPM);
                    if ( lnStyleLst == null )
                        return;

                    CT_LineProperties_DML ln = new CT_LineProperties_DML();
                    lnStyleLst.Ln.Add(ln);

                    xlsxPM.ContextStack.Push(ln);
                }

                #endregion LoadLn

                #region LoadBevel

                public static void LoadBevel(XmlPartManagerBase partManager)
                {
                    // bevel, custDash, headEnd, miter, prstDash, round, tailEnd and ds forward
                    // only the part manager to SerializationUtils.
                    SerializationUtils.LoadBevel(partManager);
                }

                #endregion LoadBevel

                #region LoadCustDash

                public static void LoadCustDash(XmlPartManagerBase partManager)
                {
                    // Forwards custDash with only the part manager.
                    SerializationUtils.LoadCustDash(partManager);
                }

                #endregion LoadCustDash

                #region LoadHeadEnd

                public static void LoadHeadEnd(XmlPartManagerBase partManager)
                {
                    // Forwards headEnd with only the part manager.
                    SerializationUtils.LoadHeadEnd(partManager);
                }

                #endregion LoadHeadEnd

                #region LoadMiter

                public static void LoadMiter(XmlPartManagerBase partManager)
                {
                    // Forwards miter with only the part manager.
                    SerializationUtils.LoadMiter(partManager);
                }

                #endregion LoadMiter

                #region LoadPrstDash

                public static void LoadPrstDash(XmlPartManagerBase partManager)
                {
                    // Forwards prstDash with only the part manager.
                    SerializationUtils.LoadPrstDash(partManager);
                }

                #endregion LoadPrstDash

                #region LoadRound

                public static void LoadRound(XmlPartManagerBase partManager)
                {
                    // Forwards round with only the part manager.
                    SerializationUtils.LoadRound(partManager);
                }

                #endregion LoadRound

                #region LoadTailEnd

                public static void LoadTailEnd(XmlPartManagerBase partManager)
                {
                    // Forwards tailEnd with only the part manager.
                    SerializationUtils.LoadTailEnd(partManager);
                }

                #endregion LoadTailEnd

                #region LoadDs

                public static void LoadDs(XmlPartManagerBase partManager)
                {
                    // Forwards ds, a dash stop, with only the part manager.
                    SerializationUtils.LoadDs(partManager);
                }

                #endregion LoadDs

                #region IsDeserializing
                /// <summary>
                /// Reports whether Get finds the FormatSchemeDeserializer that LoadFmtScheme
                /// pushes. It uses a non-asserting lookup, so a missing deserializer is an ordinary
                /// false result rather than an assertion. LoadExtLst and LoadExt rely on this to
                /// skip extension data when no format scheme is being read.
                /// </summary>
                public static bool IsDeserializing(XmlPartManagerBase partManager)
                {
                    FormatSchemeDeserializer formatSchemeDeserializer = Get<FormatSchemeDeserializer>(partManager, false);
                    return formatSchemeDeserializer != null;
                }
                #endregion IsDeserializing

                #region Get

                /// <summary>
                /// Thin wrapper over SerializationUtils.Get that defaults assert to true.
                /// LoadFmtScheme, LoadSrgbClr, LoadSysClr and IsDeserializing pass false because
                /// for them an absent object is an expected outcome.
                /// </summary>
                private static T Get<T>(XmlPartManagerBase partManager, bool assert = true)
                {
                    return SerializationUtils.Get<T>(partManager, assert);
                }

                #endregion //Get

                #region ReadColorInfo

                /// <summary>
                /// Passes through to SerializationUtils.ReadColorInfo. It takes an
                /// ObjectModelChartStylePartManager rather than the theme part manager that the
                /// handlers in this class receive.
                /// </summary>
                private static ColorInfo ReadColorInfo(ObjectModelChartStylePartManager pm, string elementName)
                {
                    return SerializationUtils.ReadColorInfo(pm, elementName);
                }

                #endregion //ReadColorInfo
            
            #endregion Private Methods

        #endregion Methods
    }
}
