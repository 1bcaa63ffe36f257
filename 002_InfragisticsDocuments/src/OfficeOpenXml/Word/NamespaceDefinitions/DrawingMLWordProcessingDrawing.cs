using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using sdocs = Infragistics.Documents.OfficeOpenXml.Word.NamespaceDefinitions.DrawingMLWordProcessingDrawing;
using System;
using System.Diagnostics;
using System.Globalization;

namespace Infragistics.Documents.OfficeOpenXml.Word.NamespaceDefinitions
{
    /// <summary>
    /// Describes the wordprocessingDrawing namespace: its element and attribute names, and the
    /// static read and write helpers for anchor, inline, extent, effect extent, effect offset,
    /// docPr and the frame property elements. The class is used through the single Instance field,
    /// since the constructor is private. Element name constants carry the strict namespace URI,
    /// while attribute name constants are bare local names.
    /// </summary>
    internal sealed class DrawingMLWordProcessingDrawing : XmlNamespaceDefinitionBase
    {
        #region Constructors and Finalizer

        // A private constructor, to implement singleton
        private DrawingMLWordProcessingDrawing()
        {
        }

        #endregion Constructors and Finalizer

        #region Constants

        // Transitional is the default schema mode for this namespace
        private const string NamespaceTransitional = "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing";
        /// <summary>
        /// The strict URI is also the prefix of every element name constant below. The readers
        /// compare names after GetStrictQualifiedName, so elements from a transitional document
        /// still match these constants.
        /// </summary>
        private const string NamespaceStrict = "http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing";

        /// <summary>
        /// Every writer in this class passes this prefix to WriteStartElement, so the output always
        /// declares elements under "wp". It has to agree with the URI that GetNamespaceUri returns
        /// for the document's conformance.
        /// </summary>
        private const string _NamespacePrefix = "wp";

        #endregion Constants

        #region Element Names

        /// <summary>
        /// "anchor" element.
        /// Corresponds to "CT_Anchor" type.
        /// <para>Describes a floating drawing object. Floating drawing objects and their sizes are included as the contents of paragraphs.</para>
        /// </summary>
        public const string anchor = "http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing/anchor";

        /// <summary>
        /// "cNvGraphicFramePr" element.
        /// Corresponds to "NonVisualGraphicFrameProperties" type.
        /// </summary>
        public const string cNvGraphicFramePr = "http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing/cNvGraphicFramePr";

        /// <summary>
        /// "docPr" element.
        /// Corresponds to "NonVisualDrawingProperties" type.
        /// <para>Specifies the non-visual drawing properties for any DrawingML object that may be declared within WordprocessingML.</para>
        /// </summary>
        public const string docPr = "http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing/docPr";

        /// <summary>
        /// "e2oholder" element.
        /// Corresponds to "E2oholderocument" type.
        /// <para>Contains non-visual custom data about the document.</para>
        /// </summary>
        public const string e2oholder = "http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing/e2oholder";

        /// <summary>
        /// "effectExtent" element.
        /// Corresponds to "EffectExtent" type.
        /// <para>Specifies the effect extent for the object. The effect extent is added to the bounding box surrounding the actual picture.</para>
        /// </summary>
        public const string effectExtent = "http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing/effectExtent";

        /// <summary>
        /// "effectOffset" element.
        /// Corresponds to "EffectPosition" type.
        /// </summary>
        public const string effectOffset = "http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing/effectOffset";

        /// <summary>
        /// "extent" element.
        /// Corresponds to "Extent2D" type.
        /// <para>Specifies the size to be used for the extents of the rendering box in which the graphical object is being displayed.</para>
        /// </summary>
        public const string extent = "http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing/extent";

        /// <summary>
        /// "inline" element.
        /// Corresponds to "CT_Inline" type.
        /// <para>Describes an inline drawing object which is treated as a single character within a text run.</para>
        /// </summary>
        public const string inline = "http://purl.oclc.org/ooxml/drawingml/wordprocessingDrawing/inline";

        #endregion Element Names

        #region Attribute Names

        /// <summary>
        /// "allowOverlap" attribute.
        /// Corresponds to "ST_OnOff" type.
        /// <para>Specifies whether drawing objects are allowed to overlap each other.</para>
        /// </summary>
        public const string allowOverlap = "allowOverlap";

        /// <summary>
        /// "b" attribute.
        /// Corresponds to "ST_Coordinate" type.
        /// <para>Specifies the magnitude of an extent along the bottom edge of the object. This extent is included in the bounding box surrounding the picture.</para>
        /// </summary>
        public const string b = "b";

        /// <summary>
        /// "behindDoc" attribute.
        /// Corresponds to "ST_OnOff" type.
        /// <para>Specifies whether drawing objects display behind document text.</para>
        /// </summary>
        public const string behindDoc = "behindDoc";

        /// <summary>
        /// "cx" attribute.
        /// Corresponds to "ST_PositiveCoordinate" type.
        /// <para>Specifies the horizontal extent of the drawing object. This offset is relative to the left most edge of a bounding box.</para>
        /// </summary>
        public const string cx = "cx";

        /// <summary>
        /// "cy" attribute.
        /// Corresponds to "ST_PositiveCoordinate" type.
        /// <para>Specifies the vertical extent of the drawing object. This offset is relative to the top most edge of a bounding box.</para>
        /// </summary>
        public const string cy = "cy";

        /// <summary>
        /// "distB" attribute.
        /// Corresponds to "ST_WrapDistance" type.
        /// <para>Specifies the minimal distance that is maintained between the text in the main document and the bottom edge of the object.</para>
        /// </summary>
        public const string distB = "distB";

        /// <summary>
        /// "distL" attribute.
        /// Corresponds to "ST_WrapDistance" type.
        /// <para>Specifies the minimal distance that is maintained between the text in the main document and the left edge of the object.</para>
        /// </summary>
        public const string distL = "distL";

        /// <summary>
        /// "distR" attribute.
        /// Corresponds to "ST_WrapDistance" type.
        /// <para>Specifies the minimal distance that is maintained between the text in the main document and the right edge of the object.</para>
        /// </summary>
        public const string distR = "distR";

        /// <summary>
        /// "distT" attribute.
        /// Corresponds to "ST_WrapDistance" type.
        /// <para>Specifies the minimal distance that is maintained between the text in the main document and the top edge of the object.</para>
        /// </summary>
        public const string distT = "distT";

        /// <summary>
        /// "hidden" attribute.
        /// Corresponds to "ST_OnOff" type.
        /// <para>Specifies whether a drawing object has been hidden.</para>
        /// </summary>
        public const string hidden = "hidden";

        /// <summary>
        /// "l" attribute.
        /// Corresponds to "ST_Coordinate" type.
        /// <para>Specifies the magnitude of an extent along the left edge of the object.</para>
        /// </summary>
        public new const string l = "l";

        /// <summary>
        /// "layoutInCell" attribute.
        /// Corresponds to "ST_OnOff" type.
        /// <para>Specifies whether table anchored drawing objects shall be laid out like text in their table cell.</para>
        /// </summary>
        public const string layoutInCell = "layoutInCell";

        /// <summary>
        /// "locked" attribute.
        /// Corresponds to "ST_OnOff" type.
        /// <para>Specifies whether an anchor can be moved.</para>
        /// </summary>
        public const string locked = "locked";

        /// <summary>
        /// "r" attribute.
        /// Corresponds to "ST_Coordinate" type.
        /// <para>Specifies the magnitude of an extent along the right edge of the object.</para>
        /// </summary>
        public const string r = "r";

        /// <summary>
        /// "relativeHeight" attribute.
        /// Corresponds to "unsignedInt" type.
        /// <para>Specifies the relative z-ordering of each of the drawing objects within the document.</para>
        /// </summary>
        public const string relativeHeight = "relativeHeight";

        /// <summary>
        /// "simplePos" attribute.
        /// Corresponds to "ST_OnOff" type.
        /// <para>Specifies whether this object has a simple absolute position.</para>
        /// </summary>
        public const string simplePos = "simplePos";

        /// <summary>
        /// "t" attribute.
        /// Corresponds to "ST_Coordinate" type.
        /// <para>Specifies the magnitude of an extent along the top edge of the object.</para>
        /// </summary>
        public const string t = "t";

        #endregion Attribute Names

        #region Public methods

        /// <summary>
        /// Gets the URI of the namespace, based on the conformance type provided.
        /// </summary>
        /// <param name="conformance">The conformance type.</param>
        /// <returns>The namespace URI for the provided conformance type.</returns>
        public override string GetNamespaceUri(ST_ConformanceClass conformance)
        {
            // Any conformance value other than strict falls back to the transitional URI,
            // including values added to the enum later. Only an explicit strict request yields the
            // strict URI.
            switch (conformance)
            {
                // Transitional is listed explicitly, even though the default branch returns the
                // same URI.
                case ST_ConformanceClass.transitional:
                    return NamespaceTransitional;
                case ST_ConformanceClass.strict:
                    return NamespaceStrict;
                // Unrecognised conformance values resolve here, so this method never returns null.
                default:
                    return NamespaceTransitional;
            }
        }

        #endregion Public Methods

        #region NamespacePrefix
        /// <summary>
        /// Gets the namespace prefix.
        /// </summary>
        /// <value>The namespace prefix.</value>
        /// <Remarks>The NamespacePrefix is used as a potential solution to well-named namespaces. 
        /// This value should always match the namespace declaration values.
        /// </Remarks>
        public override string NamespacePrefix { get { return _NamespacePrefix; } }
        #endregion NamespacePrefix

        #region anchor

        /// <summary>
        /// Parses anchor element, using an IXmlReadManager instance.
        /// </summary>
        /// <param name="partManager">The part manager.</param>
        /// <param name="distTValue">The value of distT attribute.</param>
        /// <param name="distBValue">The value of distB attribute.</param>
        /// <param name="distLValue">The value of distL attribute.</param>
        /// <param name="distRValue">The value of distR attribute.</param>
        /// <param name="simplePosValue">The value of simplePos attribute.</param>
        /// <param name="relativeHeightValue">The value of relativeHeight attribute.</param>
        /// <param name="behindDocValue">The value of behindDoc attribute.</param>
        /// <param name="lockedValue">The value of locked attribute.</param>
        /// <param name="layoutInCellValue">The value of layoutInCell attribute.</param>
        /// <param name="hiddenValue">The value of hidden attribute.</param>
        /// <param name="allowOverlapValue">The value of allowOverlap attribute.</param>
        public static void ReadAnchorElement(XmlPartManagerBase partManager,
            out ST_WrapDistance? distTValue,
            out ST_WrapDistance? distBValue,
            out ST_WrapDistance? distLValue,
            out ST_WrapDistance? distRValue,
            out bool simplePosValue,
            out uint relativeHeightValue,
            out bool behindDocValue,
            out bool lockedValue,
            out bool layoutInCellValue,
            out bool? hiddenValue,
            out bool allowOverlapValue)
        {
            // Every output starts at its default, so an attribute absent from the element leaves
            // that default in place. The dist values and hidden stay null when absent, which lets
            // callers tell "not present" from an explicit value. The remaining flags default to
            // false and relativeHeight defaults to 0, so for those an absent attribute cannot be
            // told apart from an explicit false or 0.
            distTValue = null;
            distBValue = null;
            distLValue = null;
            distRValue = null;
            simplePosValue = false;
            relativeHeightValue = 0;
            behindDocValue = false;
            lockedValue = false;
            layoutInCellValue = false;
            // hidden is nullable here but allowOverlap and the other flags are not. This is why
            // the writer emits hidden only when it has a value, while the other flags are always
            // written.
            hiddenValue = null;
            allowOverlapValue = false;

            // Attributes are visited in document order. If a name appears twice, the last
            // occurrence wins because each case simply overwrites its output. Attributes whose
            // names match no case are skipped without error.
            foreach (var attrib in partManager.XmlReadManager.CurrentElementAttributes)
            {
                // Names are normalised to their strict qualified form before the switch, so the
                // same case labels serve both conformance classes. Attribute names are
                // unqualified, so the compared value is expected to equal the bare constant, such
                // as "distT".
                var strictName = attrib.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (strictName)
                {
                    #region distT
                    case distT:
                        distTValue = ST_WrapDistance.Parse(attrib.Value);
                        break;
                    #endregion distT

                    #region distB
                    case distB:
                        distBValue = ST_WrapDistance.Parse(attrib.Value);
                        break;
                    #endregion distB

                    #region distL
                    case distL:
                        distLValue = ST_WrapDistance.Parse(attrib.Value);
                        break;
                    #endregion distL

                    #region distR
                    case distR:
                        distRValue = ST_WrapDistance.Parse(attrib.Value);
                        break;
                    #endregion distR

                    #region simplePos
                    case simplePos:
                        simplePosValue = ST_OnOff.ParseBool(attrib.Value);
                        break;
                    #endregion simplePos

                    #region relativeHeight
                    case relativeHeight:
                        // The parse uses the invariant culture, so the result does not depend on
                        // the thread culture. Digits only are accepted: "251659264" gives
                        // 251659264. A negative value or one above uint.MaxValue throws rather
                        // than being clamped, and the exception leaves this method with the
                        // outputs only partly filled.
                        relativeHeightValue = uint.Parse(attrib.Value, CultureInfo.InvariantCulture);
                        break;
                    #endregion relativeHeight

                    #region behindDoc
                    case behindDoc:
                        behindDocValue = ST_OnOff.ParseBool(attrib.Value);
                        break;
                    #endregion behindDoc

                    #region locked
                    case locked:
                        lockedValue = ST_OnOff.ParseBool(attrib.Value);
                        break;
                    #endregion locked

                    #region layoutInCell
                    case layoutInCell:
                        layoutInCellValue = ST_OnOff.ParseBool(attrib.Value);
                        break;
                    #endregion layoutInCell

                    #region hidden
                    // Assigning a bool to the nullable output turns an explicit "0" or "false"
                    // into false, not null. Only a missing attribute leaves hidden as null.
                    case hidden:
                        hiddenValue = ST_OnOff.ParseBool(attrib.Value);
                        break;
                    #endregion hidden

                    #region allowOverlap
                    case allowOverlap:
                        allowOverlapValue = ST_OnOff.ParseBool(attrib.Value);
                        break;
                    #endregion allowOverlap

                }
            }
        }

        /// <summary>
        /// Writes anchor element, using an IXmlWriteManager instance.
        /// </summary>
        /// <param name="partManager">The part manager.</param>
        /// <param name="distTValue">The value of distT attribute.</param>
        /// <param name="distBValue">The value of distB attribute.</param>
        /// <param name="distLValue">The value of distL attribute.</param>
        /// <param name="distRValue">The value of distR attribute.</param>
        /// <param name="simplePosValue">The value of simplePos attribute.</param>
        /// <param name="relativeHeightValue">The value of relativeHeight attribute.</param>
        /// <param name="behindDocValue">The value of behindDoc attribute.</param>
        /// <param name="lockedValue">The value of locked attribute.</param>
        /// <param name="layoutInCellValue">The value of layoutInCell attribute.</param>
        /// <param name="hiddenValue">The value of hidden attribute.</param>
        /// <param name="allowOverlapValue">The value of allowOverlap attribute.</param>
        public static void WriteAnchorElement(XmlPartManagerBase partManager,
            ST_WrapDistance? distTValue,
            ST_WrapDistance? distBValue,
            ST_WrapDistance? distLValue,
            ST_WrapDistance? distRValue,
            bool simplePosValue,
            uint relativeHeightValue,
            bool behindDocValue,
            bool lockedValue,
            bool layoutInCellValue,
            bool? hiddenValue,
            bool allowOverlapValue)
        {
            // Only the start tag and its attributes are written here; this method ends no element.
            // Attributes must follow WriteStartElement directly, before any child content is
            // written for the anchor.
            partManager.XmlWriteManager.WriteStartElement(anchor, _NamespacePrefix);

            string attributeValueAsString;

            // Each wrap distance is written only when it has a value, so a null read from a
            // document round-trips as an absent attribute. The attributes come out in the fixed
            // order distT, distB, distL, distR.
            if (distTValue != null)
            {
                attributeValueAsString = distTValue.ToString();
                partManager.XmlWriteManager.WriteAttribute(distT, attributeValueAsString);
            }

            if (distBValue != null)
            {
                attributeValueAsString = distBValue.ToString();
                partManager.XmlWriteManager.WriteAttribute(distB, attributeValueAsString);
            }

            if (distLValue != null)
            {
                attributeValueAsString = distLValue.ToString();
                partManager.XmlWriteManager.WriteAttribute(distL, attributeValueAsString);
            }

            if (distRValue != null)
            {
                attributeValueAsString = distRValue.ToString();
                partManager.XmlWriteManager.WriteAttribute(distR, attributeValueAsString);
            }

            // simplePos is emitted only when true. A false value leaves the attribute out, which
            // reads back as false through the reader's default.
            if (simplePosValue)
            {
                attributeValueAsString = ST_OnOff.ToString(simplePosValue);
                partManager.XmlWriteManager.WriteAttribute(simplePos, attributeValueAsString);
            }

            // relativeHeight is always written, even when it is 0, and always with invariant
            // digits. For example, 251659264 is written as "251659264".
            attributeValueAsString = relativeHeightValue.ToString(CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(relativeHeight, attributeValueAsString);


            // behindDoc, locked, layoutInCell and allowOverlap are always written, with false as
            // well as true. Their output therefore does not depend on whether the source document
            // carried them.
            attributeValueAsString = ST_OnOff.ToString(behindDocValue);
            partManager.XmlWriteManager.WriteAttribute(behindDoc, attributeValueAsString);


            attributeValueAsString = ST_OnOff.ToString(lockedValue);
            partManager.XmlWriteManager.WriteAttribute(locked, attributeValueAsString);


            attributeValueAsString = ST_OnOff.ToString(layoutInCellValue);
            partManager.XmlWriteManager.WriteAttribute(layoutInCell, attributeValueAsString);

            // hidden is written only when it has a value, keeping a missing attribute missing on
            // output. An explicit false is still written.
            if (hiddenValue != null)
            {
                attributeValueAsString = ST_OnOff.ToString(hiddenValue.Value);
                partManager.XmlWriteManager.WriteAttribute(hidden, attributeValueAsString);
            }

            attributeValueAsString = ST_OnOff.ToString(allowOverlapValue);
            partManager.XmlWriteManager.WriteAttribute(allowOverlap, attributeValueAsString);
        }
        #endregion anchor
        #region cNvGraphicFramePr

        /// <summary>
        /// Parses cNvGraphicFramePr element, using an IXmlReadManager instance.
        /// </summary>
        /// <param name="partManager">The part manager.</param>
        [Conditional("DEBUG")]
        public static void ReadCNvGraphicFramePrElement(XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Writes cNvGraphicFramePr element, using an IXmlWriteManager instance.
        /// </summary>
        /// <param name="partManager">The part manager.</param>
        public static void WriteCNvGraphicFramePrElement(
            XmlPartManagerBase partManager)
        {
            // Writes only the start tag, with no attributes. Any children and the closing tag
            // follow from whatever runs after this.
            partManager.XmlWriteManager.WriteStartElement(cNvGraphicFramePr, _NamespacePrefix);
        }

        #endregion cNvGraphicFramePr
        #region docPr

        /// <summary>
        /// Parses docPr element, using an IXmlReadManager instance.
        /// </summary>
        /// <param name="partManager">The part manager.</param>
        /// <param name="idValue">The value of id attribute.</param>
        /// <param name="nameValue">The value of name attribute.</param>
        /// <param name="descrValue">The value of descr attribute.</param>
        /// <param name="hiddenValue">The value of hidden attribute.</param>
        /// <param name="titleValue">The value of title attribute.</param>
        public static void ReadDocPrElement(XmlPartManagerBase partManager,
            out ST_DrawingElementId idValue,
            out string nameValue,
            out string descrValue,
            out bool hiddenValue,
            out string titleValue)
        {
            // Delegates to the shared non-visual drawing properties reader in DrawingMLMain,
            // passing docPr as the element name. That keeps the parsing rules for id, name, descr,
            // hidden and title in one place.
            DrawingMLMain.ReadCT_NonVisualDrawingPropsElement(partManager,
                docPr,
                out idValue,
                out nameValue,
                out descrValue,
                out hiddenValue,
                out titleValue);
        }

        /// <summary>
        /// Writes docPr element, using an IXmlWriteManager instance.
        /// </summary>
        /// <param name="partManager">The part manager.</param>
        /// <param name="idValue">The value of id attribute.</param>
        /// <param name="nameValue">The value of name attribute.</param>
        /// <param name="descrValue">The value of descr attribute.</param>
        /// <param name="hiddenValue">The value of hidden attribute.</param>
        /// <param name="titleValue">The value of title attribute.</param>
        public static void WriteDocPrElement(XmlPartManagerBase partManager,
            ST_DrawingElementId idValue,
            string nameValue,
            string descrValue = null,
            bool hiddenValue = false,
            string titleValue = null)
        {
            // Same shared writer as for other non-visual property elements, under the docPr name.
            // The optional parameters let callers omit descr, hidden and title.
            DrawingMLMain.WriteCT_NonVisualDrawingPropsElement(partManager,
                docPr,
                idValue,
                nameValue,
                descrValue,
                hiddenValue,
                titleValue);
        }

        #endregion docPr
        #region e2oholder

        /// <summary>
        /// Parses e2oholder element, using an IXmlReadManager instance.
        /// </summary>
        /// <param name="partManager">The part manager.</param>
        [Conditional("DEBUG")]
        public static void ReadE2oholderElement(XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Writes e2oholder element, using an IXmlWriteManager instance.
        /// </summary>
        /// <param name="partManager">The part manager.</param>
        public static void WriteE2oholderElement(
            XmlPartManagerBase partManager)
        {
            // Like cNvGraphicFramePr, this writes a bare start tag only. The matching reader
            // compiles away outside DEBUG builds.
            partManager.XmlWriteManager.WriteStartElement(e2oholder, _NamespacePrefix);
        }

        #endregion e2oholder
        #region effectExtent

        /// <summary>
        /// Parses effectExtent element, using an IXmlReadManager instance.
        /// </summary>
        /// <param name="partManager">The part manager.</param>
        /// <param name="lValue">The value of l attribute.</param>
        /// <param name="tValue">The value of t attribute.</param>
        /// <param name="rValue">The value of r attribute.</param>
        /// <param name="bValue">The value of b attribute.</param>
        public static void ReadEffectExtentElement(XmlPartManagerBase partManager,
            out ST_Coordinate lValue,
            out ST_Coordinate tValue,
            out ST_Coordinate rValue,
            out ST_Coordinate bValue)
        {
            // Any of l, t, r or b missing from the element leaves its output at
            // default(ST_Coordinate).
            lValue = default(ST_Coordinate);
            tValue = default(ST_Coordinate);
            rValue = default(ST_Coordinate);
            bValue = default(ST_Coordinate);

            // The attributes are matched through the sdocs alias, which names this same class.
            // sdocs.l resolves to the l constant declared here, which hides the base member of
            // that name.
            foreach (var attrib in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var strictName = attrib.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (strictName)
                {
                    // Duplicate attributes overwrite earlier ones, and unmatched names are
                    // skipped. Parse errors from ST_Coordinate.Parse propagate to the caller.
                    case sdocs.l:
                        lValue = ST_Coordinate.Parse(attrib.Value);
                        break;
                    case sdocs.t:
                        tValue = ST_Coordinate.Parse(attrib.Value);
                        break;
                    case sdocs.r:
                        rValue = ST_Coordinate.Parse(attrib.Value);
                        break;
                    case sdocs.b:
                        bValue = ST_Coordinate.Parse(attrib.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes effectExtent element, using an IXmlWriteManager instance.
        /// </summary>
        /// <param name="partManager">The part manager.</param>
        /// <param name="lValue">The value of l attribute.</param>
        /// <param name="tValue">The value of t attribute.</param>
        /// <param name="rValue">The value of r attribute.</param>
        /// <param name="bValue">The value of b attribute.</param>
        public static void WriteEffectExtentElement(XmlPartManagerBase partManager,
            ST_Coordinate lValue,
            ST_Coordinate tValue,
            ST_Coordinate rValue,
            ST_Coordinate bValue)
        {
            // All four edges are always written, in the order l, t, r, b, including default
            // values. An element read with attributes missing is therefore written back with all
            // four present.
            partManager.XmlWriteManager.WriteStartElement(effectExtent, _NamespacePrefix);

            // The text comes from ST_Coordinate.ToString, so its format must be one that
            // ST_Coordinate.Parse accepts for a read after write to round-trip.
            var attributeValueAsString = lValue.ToString();
            partManager.XmlWriteManager.WriteAttribute(sdocs.l, attributeValueAsString);


            attributeValueAsString = tValue.ToString();
            partManager.XmlWriteManager.WriteAttribute(sdocs.t, attributeValueAsString);


            attributeValueAsString = rValue.ToString();
            partManager.XmlWriteManager.WriteAttribute(sdocs.r, attributeValueAsString);


            attributeValueAsString = bValue.ToString();
            partManager.XmlWriteManager.WriteAttribute(sdocs.b, attributeValueAsString);
        }
        #endregion effectExtent
        #region effectOffset

        /// <summary>
        /// Parses effectOffset element, using an IXmlReadManager instance.
        /// </summary>
        /// <param name="partManager">The part manager.</param>
        /// <param name="lValue">The value of l attribute.</param>
        /// <param name="tValue">The value of t attribute.</param>
        /// <param name="rValue">The value of r attribute.</param>
        /// <param name="bValue">The value of b attribute.</param>
        public static void ReadEffectOffsetElement(XmlPartManagerBase partManager,
            out ST_Coordinate lValue,
            out ST_Coordinate tValue,
            out ST_Coordinate rValue,
            out ST_Coordinate bValue)
        {
            // Same parsing as effectExtent, applied to the effectOffset element. Absent edges keep
            // default(ST_Coordinate).
            lValue = default(ST_Coordinate);
            tValue = default(ST_Coordinate);
            rValue = default(ST_Coordinate);
            bValue = default(ST_Coordinate);

            foreach (var attrib in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var strictName = attrib.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (strictName)
                {
                    case sdocs.l:
                        lValue = ST_Coordinate.Parse(attrib.Value);
                        break;
                    case sdocs.t:
                        tValue = ST_Coordinate.Parse(attrib.Value);
                        break;
                    case sdocs.r:
                        rValue = ST_Coordinate.Parse(attrib.Value);
                        break;
                    case sdocs.b:
                        bValue = ST_Coordinate.Parse(attrib.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes effectOffset element, using an IXmlWriteManager instance.
        /// </summary>
        /// <param name="partManager">The part manager.</param>
        /// <param name="lValue">The value of l attribute.</param>
        /// <param name="tValue">The value of t attribute.</param>
        /// <param name="rValue">The value of r attribute.</param>
        /// <param name="bValue">The value of b attribute.</param>
        public static void WriteEffectOffsetElement(XmlPartManagerBase partManager,
            ST_Coordinate lValue,
            ST_Coordinate tValue,
            ST_Coordinate rValue,
            ST_Coordinate bValue)
        {
            partManager.XmlWriteManager.WriteStartElement(effectOffset, _NamespacePrefix);

            var attributeValueAsString = lValue.ToString();
            partManager.XmlWriteManager.WriteAttribute(sdocs.l, attributeValueAsString);


            attributeValueAsString = tValue.ToString();
            partManager.XmlWriteManager.WriteAttribute(sdocs.t, attributeValueAsString);


            attributeValueAsString = rValue.ToString();
            partManager.XmlWriteManager.WriteAttribute(sdocs.r, attributeValueAsString);


            attributeValueAsString = bValue.ToString();
            partManager.XmlWriteManager.WriteAttribute(sdocs.b, attributeValueAsString);
        }
        #endregion effectOffset
        #region extent

        /// <summary>
        /// Parses extent element, using an IXmlReadManager instance.
        /// </summary>
        /// <param name="partManager">The part manager.</param>
        /// <param name="cxValue">The value of cx attribute.</param>
        /// <param name="cyValue">The value of cy attribute.</param>
        public static void ReadExtentElement(XmlPartManagerBase partManager,
            out long cxValue,
            out long cyValue)
        {
            // A missing cx or cy stays 0, so an extent element with no attributes reads as a zero
            // size.
            cxValue = 0;
            cyValue = 0;

            foreach (var attrib in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var strictName = attrib.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (strictName)
                {
                    case cx:
                        // The value is parsed as a long with the invariant culture. For example,
                        // cx="914400" gives 914400. A value outside the long range, or one that is
                        // not an integer, throws.
                        cxValue = long.Parse(attrib.Value, CultureInfo.InvariantCulture);
                        break;
                    case cy:
                        cyValue = long.Parse(attrib.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes extent element, using an IXmlWriteManager instance.
        /// </summary>
        /// <param name="partManager">The part manager.</param>
        /// <param name="cxValue">The value of cx attribute.</param>
        /// <param name="cyValue">The value of cy attribute.</param>
        public static void WriteExtentElement(XmlPartManagerBase partManager,
            long cxValue,
            long cyValue)
        {
            // cx and cy are always written, in that order, with invariant digits. A value of 0 is
            // written as "0" rather than left out.
            partManager.XmlWriteManager.WriteStartElement(extent, _NamespacePrefix);

            var attributeValueAsString = cxValue.ToString(CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(cx, attributeValueAsString);


            attributeValueAsString = cyValue.ToString(CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(cy, attributeValueAsString);
        }
        #endregion extent
        #region inline

        /// <summary>
        /// Parses inline element, using an IXmlReadManager instance.
        /// </summary>
        /// <param name="partManager">The part manager.</param>
        /// <param name="distTValue">The value of distT attribute.</param>
        /// <param name="distBValue">The value of distB attribute.</param>
        /// <param name="distLValue">The value of distL attribute.</param>
        /// <param name="distRValue">The value of distR attribute.</param>
        public static void ReadInlineElement(XmlPartManagerBase partManager,
            out ST_WrapDistance? distTValue,
            out ST_WrapDistance? distBValue,
            out ST_WrapDistance? distLValue,
            out ST_WrapDistance? distRValue)
        {
            // The inline element carries only the four wrap distances. Each stays null when its
            // attribute is absent, matching how the anchor reader handles them.
            distTValue = null;
            distBValue = null;
            distLValue = null;
            distRValue = null;

            foreach (var attrib in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var strictName = attrib.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (strictName)
                {
                    #region distT
                    case distT:
                        distTValue = ST_WrapDistance.Parse(attrib.Value);
                        break;
                    #endregion distT

                    #region distB
                    case distB:
                        distBValue = ST_WrapDistance.Parse(attrib.Value);
                        break;
                    #endregion distB

                    #region distL
                    case distL:
                        distLValue = ST_WrapDistance.Parse(attrib.Value);
                        break;
                    #endregion distL

                    #region distR
                    case distR:
                        distRValue = ST_WrapDistance.Parse(attrib.Value);
                        break;
                    #endregion distR
                }
            }
        }

        /// <summary>
        /// Writes inline element, using an IXmlWriteManager instance.
        /// </summary>
        /// <param name="partManager">The part manager.</param>
        /// <param name="distTValue">The value of distT attribute.</param>
        /// <param name="distBValue">The value of distB attribute.</param>
        /// <param name="distLValue">The value of distL attribute.</param>
        /// <param name="distRValue">The value of distR attribute.</param>
        public static void WriteInlineElement(
            XmlPartManagerBase partManager,
            ST_WrapDistance? distTValue,
            ST_WrapDistance? distBValue,
            ST_WrapDistance? distLValue,
            ST_WrapDistance? distRValue)
        {
            // Mirrors the dist handling of WriteAnchorElement: null distances are left out, and
            // present ones come in the order T, B, L, R. Only the start tag is written here.
            partManager.XmlWriteManager.WriteStartElement(inline, _NamespacePrefix);

            string attributeValueAsString;
            if (distTValue != null)
            {
                attributeValueAsString = distTValue.ToString();
                partManager.XmlWriteManager.WriteAttribute(distT, attributeValueAsString);
            }

            if (distBValue != null)
            {
                attributeValueAsString = distBValue.ToString();
                partManager.XmlWriteManager.WriteAttribute(distB, attributeValueAsString);
            }

            if (distLValue != null)
            {
                attributeValueAsString = distLValue.ToString();
                partManager.XmlWriteManager.WriteAttribute(distL, attributeValueAsString);
            }

            if (distRValue != null)
            {
                attributeValueAsString = distRValue.ToString();
                partManager.XmlWriteManager.WriteAttribute(distR, attributeValueAsString);
            }
        }
        #endregion inline

        /// <summary>
        /// Gets a <see cref="DrawingMLWordProcessingDrawing"/> instance.
        /// </summary>
        public static readonly DrawingMLWordProcessingDrawing Instance = new DrawingMLWordProcessingDrawing();
    }
}
