/*
 * Reads and writes WordprocessingML main-namespace elements, running alphabetically from start to
 * tblPPr, as static helpers on one part of a partial namespace-definition class. Each reader takes
 * the attributes of the element the part manager's XmlReadManager is on and returns them through
 * out parameters. Each out value is seeded first, so a missing attribute leaves its seed. Many
 * pairs delegate to shared CT_* helpers and pass their element-name constant. The writers that
 * call WriteStartElement directly, with prefix "w", never write an end element here, so closing
 * the element is left to the caller.
 */
using System.Diagnostics;

namespace Infragistics.Documents.OfficeOpenXml.Word.NamespaceDefinitions
{
    internal sealed partial class WordProcessingMLMain : Core.NamespaceDefinitions.XmlNamespaceDefinitionBase
    {
        /// <summary>
        /// Passes the start name to the shared border reader whatever the conformance class is;
        /// verifyElementName is forwarded unchanged. Unlike WriteStartElement, it never picks left,
        /// so whether a left element is accepted depends on ReadCT_BorderElement.
        /// </summary>
        public static void ReadStartElement(Core.PartManagers.XmlPartManagerBase partManager,
           out ST_Border valValue,
           out Core.ST_HexColor? colorValue,
           out ST_ThemeColor? themeColorValue,
           out Core.ST_UcharHexNumber? themeTintValue,
           out Core.ST_UcharHexNumber? themeShadeValue,
           out Core.ST_EighthPointMeasure? szValue,
           out Core.ST_PointMeasure? spaceValue,
           out bool? shadowValue,
           out bool? frameValue,
           bool verifyElementName = true)
        => ReadCT_BorderElement(partManager,
        start,
        out valValue,
        out colorValue,
        out themeColorValue,
        out themeTintValue,
        out themeShadeValue,
        out szValue,
        out spaceValue,
        out shadowValue,
        out frameValue,
        verifyElementName);

        /// <summary>
        /// Writes a border element for the leading edge; the shared border writer emits all
        /// attributes, so only the element name is decided here.
        /// </summary>
        public static void WriteStartElement(Core.PartManagers.XmlPartManagerBase partManager,
            ST_Border valValue,
            Core.ST_HexColor? colorValue,
            ST_ThemeColor? themeColorValue,
            Core.ST_UcharHexNumber? themeTintValue,
            Core.ST_UcharHexNumber? themeShadeValue,
            Core.ST_EighthPointMeasure? szValue,
            Core.ST_PointMeasure? spaceValue,
            bool? shadowValue,
            bool? frameValue)
        {
            // Transitional and any other non-strict conformance keep the start name.
            string elementName = start;

            // LEFT/START

            if (partManager.DocumentManager.Conformance == Core.ST_ConformanceClass.strict)
            {
                // Strict-conformance documents get the left name instead, so one caller-side call
                // serves both conformance classes.
                elementName = left;
            }

            // The chosen name is the only difference; every attribute value is handed through
            // unchanged.
            WriteCT_BorderElement(partManager,
            elementName,
            valValue,
            colorValue,
            themeColorValue,
            themeTintValue,
            themeShadeValue,
            szValue,
            spaceValue,
            shadowValue,
            frameValue);
        }

        // K_STARTOVERRIDE

        public static void ReadStartOverrideElement(Core.PartManagers.XmlPartManagerBase partManager,
            out Core.ST_DecimalNumber valValue)
        => ReadCT_DecimalNumberElement(partManager,
            startOverride,
            out valValue);

        /// <summary>
        /// Writes the number as the element's val through the shared decimal-number writer; the
        /// reader above mirrors it with the same element name.
        /// </summary>
        public static void WriteStartOverrideElement(Core.PartManagers.XmlPartManagerBase partManager,
            Core.ST_DecimalNumber valValue)
        => WriteCT_DecimalNumberElement(partManager,
            startOverride,
            valValue);

        // K_STRIKE

        public static void ReadStrikeElement(Core.PartManagers.XmlPartManagerBase partManager,
            out bool valValue)
        => ReadCT_OnOffElement(partManager,
            strike,
            out valValue);

        /// <summary>
        /// The flag goes through the shared On/Off writer; the other On/Off pairs below differ only
        /// in element name.
        /// </summary>
        public static void WriteStrikeElement(Core.PartManagers.XmlPartManagerBase partManager,
            bool valValue)
        => WriteCT_OnOffElement(partManager,
            strike,
            valValue);

        // K_STYLE

        public static void ReadStyleElement(Core.PartManagers.XmlPartManagerBase partManager,
           out ST_StyleType typeValue,
           out string styleIdValue,
           out bool defaultValue,
           out bool customStyleValue)
        {
            // Seeds used when the attribute is absent: type paragraph, no styleId, default and
            // customStyle false.
            typeValue = ST_StyleType.paragraph;
            styleIdValue = default;
            defaultValue = false;
            customStyleValue = false;

            // Attributes are taken in document order, so a repeated attribute overwrites the
            // earlier value, and names outside the four cases are ignored.
            foreach (Core.AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                // Attribute names are normalized through GetStrictQualifiedName with the document
                // manager before they are compared with the name constants.
                switch (attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case type: typeValue = ParseAttributeEnumValue(attribute.Value, typeValue); break;
                    case styleId: styleIdValue = attribute.Value; break;
                    // _default is the constant used for the default attribute; On/Off text is
                    // parsed to a bool.
                    case _default: defaultValue = Core.ST_OnOff.ParseBool(attribute.Value); break;
                    case customStyle: customStyleValue = Core.ST_OnOff.ParseBool(attribute.Value); break;
                }
            }
        }

        /// <summary>
        /// Every parameter has a default, so a bare call writes a paragraph style with only type
        /// and styleId attributes requested.
        /// </summary>
        public static void WriteStyleElement(Core.PartManagers.XmlPartManagerBase partManager,
           ST_StyleType typeValue = ST_StyleType.paragraph,
           string styleIdValue = null,
           bool? defaultValue = null,
           bool? customStyleValue = null)
        {
            partManager.XmlWriteManager.WriteStartElement(style, "w");

            // The enum is converted with default(ST_StyleType) and false as the extra arguments,
            // and the result is always written.
            string attributeValue = GetEnumAttributeString(typeValue, default(ST_StyleType), false);
            partManager.XmlWriteManager.WriteAttribute(type, attributeValue);

            attributeValue = styleIdValue;
            // styleId is passed on even when null; whether a null value produces an attribute is
            // up to WriteAttribute.
            partManager.XmlWriteManager.WriteAttribute(styleId, attributeValue);

            // _default

            if (defaultValue == true)
            {
                // Only true is written; false and null both omit the attribute, which the reader
                // turns back into false, so a round trip keeps the same result.
                attributeValue = Core.ST_OnOff.ToString(defaultValue.Value);
                partManager.XmlWriteManager.WriteAttribute(_default, attributeValue);
            }

            // customStyle

            if (customStyleValue == true)
            {
                // Same rule as default: customStyle appears only when it is true.
                attributeValue = Core.ST_OnOff.ToString(customStyleValue.Value);
                partManager.XmlWriteManager.WriteAttribute(customStyle, attributeValue);
            }
        }

        // K_STYLELINK

        public static void ReadStyleLinkElement(Core.PartManagers.XmlPartManagerBase partManager,
            out string valValue)
        => ReadCT_StringElement(partManager,
            styleLink,
            out valValue);

        /// <summary>
        /// Writes the linked style's identifier as a string-valued element through the shared
        /// string writer.
        /// </summary>
        public static void WriteStyleLinkElement(Core.PartManagers.XmlPartManagerBase partManager,
            string valValue)
        => WriteCT_StringElement(partManager,
            styleLink,
            valValue);

        /// <summary>
        /// Conditional("DEBUG") makes the compiler drop calls to this empty method in builds
        /// without DEBUG; the other empty container readers below work the same way.
        /// </summary>
        [Conditional("DEBUG")]
        public static void ReadStylesElement(Core.PartManagers.XmlPartManagerBase partManager)
        {     
        }

        /// <summary>
        /// Opens the styles element and declares this namespace on it; style children are written
        /// inside before the caller closes it.
        /// </summary>
        public static void WriteStylesElement(Core.PartManagers.XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(styles, "w");
            // Instance is this namespace definition; false is forwarded as the second argument of
            // WriteNamespaceDeclaration.
            partManager.XmlWriteManager.WriteNamespaceDeclaration(Instance, false);
        }

        // K_SUFF

        public static void ReadSuffElement(Core.PartManagers.XmlPartManagerBase partManager,
            out ST_LevelSuffix valValue)
        {
            // tab is the result when val is missing.
            valValue = ST_LevelSuffix.tab;

            // A null return means no val attribute, and the seed is then kept.
            string value = partManager.GetOnlyAttributeValue(val);

            if (value != null) valValue = ParseAttributeEnumValue(value, valValue);
        }

        public static void WriteSuffElement(Core.PartManagers.XmlPartManagerBase partManager,
            ST_LevelSuffix valValue)
        {
            partManager.XmlWriteManager.WriteStartElement(suff, "w");
            // The suffix is converted with the enum type's default and false, then written as val.
            string attributeValue = GetEnumAttributeString(valValue, default(ST_LevelSuffix), false);
            partManager.XmlWriteManager.WriteAttribute(val, attributeValue);
        }

        // K_SUPPRESSAUTOHYPHENS

        public static void ReadSuppressAutoHyphensElement(Core.PartManagers.XmlPartManagerBase partManager,
            out bool valValue)
        => ReadCT_OnOffElement(partManager,
            suppressAutoHyphens,
            out valValue);

        /// <summary>
        /// Writes the flag through the shared On/Off writer under this element name.
        /// </summary>
        public static void WriteSuppressAutoHyphensElement(Core.PartManagers.XmlPartManagerBase partManager,
            bool valValue)
        => WriteCT_OnOffElement(partManager,
            suppressAutoHyphens,
            valValue);

        // K_SUPPRESSLINENUMBERS

        public static void ReadSuppressLineNumbersElement(Core.PartManagers.XmlPartManagerBase partManager,
            out bool valValue)
        => ReadCT_OnOffElement(partManager,
            suppressLineNumbers,
            out valValue);

        /// <summary>
        /// Writes the flag through the shared On/Off writer under this element name.
        /// </summary>
        public static void WriteSuppressLineNumbersElement(Core.PartManagers.XmlPartManagerBase partManager,
            bool valValue)
        => WriteCT_OnOffElement(partManager,
            suppressLineNumbers,
            valValue);

        // K_SUPPRESSOVERLAP

        public static void ReadSuppressOverlapElement(Core.PartManagers.XmlPartManagerBase partManager,
            out bool valValue)
        => ReadCT_OnOffElement(partManager,
            suppressOverlap,
            out valValue);

        /// <summary>
        /// Writes the flag through the shared On/Off writer under this element name.
        /// </summary>
        public static void WriteSuppressOverlapElement(Core.PartManagers.XmlPartManagerBase partManager,
            bool valValue)
        => WriteCT_OnOffElement(partManager,
            suppressOverlap,
            valValue);

        // K_SZCS

        public static void ReadSzCsElement(Core.PartManagers.XmlPartManagerBase partManager,
            out Core.ST_HpsMeasure valValue)
        => ReadCT_HpsMeasureElement(partManager,
            szCs,
            out valValue);

        /// <summary>
        /// szCs and sz share the half-point measure helpers and differ only in element name.
        /// </summary>
        public static void WriteSzCsElement(Core.PartManagers.XmlPartManagerBase partManager,
            Core.ST_HpsMeasure valValue)
        => WriteCT_HpsMeasureElement(partManager,
            szCs,
            valValue);

        // K_SZ

        public static void ReadSzElement(Core.PartManagers.XmlPartManagerBase partManager,
           out Core.ST_HpsMeasure valValue)
        => ReadCT_HpsMeasureElement(partManager,
            sz,
            out valValue);

        /// <summary>
        /// Writes the half-point size through the shared measure writer under the sz name.
        /// </summary>
        public static void WriteSzElement(Core.PartManagers.XmlPartManagerBase partManager,
            Core.ST_HpsMeasure valValue)
        => WriteCT_HpsMeasureElement(partManager,
            sz,
            valValue);

        /// <summary>
        /// Overload for the bare tab element, which carries no attributes; the overload below
        /// handles the tab-stop form with val, leader and pos.
        /// </summary>
        [Conditional("DEBUG")]
        public static void ReadTabElement(Core.PartManagers.XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Writes tab as an empty element through the shared empty-element writer.
        /// </summary>
        public static void WriteTabElement(Core.PartManagers.XmlPartManagerBase partManager)
        {
            WriteCT_EmptyElement(partManager, tab);
        }

        /// <summary>
        /// Reads the tab-stop form; overload resolution picks this version when the out parameters
        /// are supplied.
        /// </summary>
        public static void ReadTabElement(Core.PartManagers.XmlPartManagerBase partManager,
            out ST_TabJc valValue,
            out ST_TabTlc? leaderValue,
            out Core.ST_SignedTwipsMeasure posValue)
        {
            // Seeds: bar alignment, no leader, and the default position when pos is missing.
            valValue = ST_TabJc.bar;
            leaderValue = null;
            posValue = default;

            foreach (Core.AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    // val goes through ParseST_TabJcText, which also receives the part manager,
                    // rather than the generic enum parser; GetST_TabJcText is its writing
                    // counterpart.
                    case val: valValue = ParseST_TabJcText(attribute.Value, valValue, partManager); break;
                    // Once a leader attribute is present the result is non-null even if parsing
                    // falls back; only an absent attribute leaves it null.
                    case leader: leaderValue = ParseAttributeEnumValue(attribute.Value, ST_TabTlc.none); break;
                    case pos: posValue = Core.ST_SignedTwipsMeasure.Parse(attribute.Value); break;
                }
            }
        }

        /// <summary>
        /// Writes the tab-stop form; val and pos are always written and leader only when it has a
        /// value.
        /// </summary>
        public static void WriteTabElement(Core.PartManagers.XmlPartManagerBase partManager,
            ST_TabJc valValue,
            ST_TabTlc? leaderValue,
            Core.ST_SignedTwipsMeasure posValue)
        {
            partManager.XmlWriteManager.WriteStartElement(tab, "w");
            // Alignment text comes from the part manager's side of the conversion, matching how
            // the reader parses it.
            string attributeValue = GetST_TabJcText(partManager, valValue);
            partManager.XmlWriteManager.WriteAttribute(val, attributeValue);

            // A null leader is omitted, which the reader turns back into null.
            if (leaderValue != null)
            {
                attributeValue = GetEnumAttributeString(leaderValue.Value);
                partManager.XmlWriteManager.WriteAttribute(leader, attributeValue);
            }
            // pos is written from the measure's ToString, even when it is the default.
            attributeValue = posValue.ToString();
            partManager.XmlWriteManager.WriteAttribute(pos, attributeValue);
        }

        [Conditional("DEBUG")]
        public static void ReadTabsElement(Core.PartManagers.XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Opens tabs for the tab-stop children written after it.
        /// </summary>
        public static void WriteTabsElement(Core.PartManagers.XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(tabs, "w");
        }

        // K_TBLBORDERS

        [Conditional("DEBUG")]
        public static void ReadTblBordersElement(Core.PartManagers.XmlPartManagerBase partManager)
        {            
        }

        /// <summary>
        /// Opens tblBorders for the border children written after it.
        /// </summary>
        public static void WriteTblBordersElement(Core.PartManagers.XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(tblBorders, "w");
        }

        // K_TBLCELLMAR

        [Conditional("DEBUG")]
        public static void ReadTblCellMarElement(Core.PartManagers.XmlPartManagerBase partManager)
        {            
        }

        /// <summary>
        /// Opens tblCellMar for the margin children written after it.
        /// </summary>
        public static void WriteTblCellMarElement(Core.PartManagers.XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(tblCellMar, "w");
        }

        // K_TBLCELLSPACING

        public static void ReadTblCellSpacingElement(Core.PartManagers.XmlPartManagerBase partManager,
            out Core.ST_MeasurementOrPercent wValue,
            out ST_TblWidth typeValue)
        => ReadCT_TblWidthElement(partManager,
            tblCellSpacing,
            out wValue,
            out typeValue,
            true);

        /// <summary>
        /// Writes w and type through the shared table-width writer under the tblCellSpacing name.
        /// </summary>
        public static void WriteTblCellSpacingElement(Core.PartManagers.XmlPartManagerBase partManager,
            Core.ST_MeasurementOrPercent wValue,
            ST_TblWidth typeValue)
        => WriteCT_TblWidthElement(partManager,
            tblCellSpacing,
            wValue,
            typeValue);

        [Conditional("DEBUG")]
        public static void ReadTblElement(Core.PartManagers.XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Opens tbl; rows and properties are written inside before the caller closes it.
        /// </summary>
        public static void WriteTblElement(Core.PartManagers.XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(tbl, "w");
        }

        // K_TBLGRID

        [Conditional("DEBUG")]
        public static void ReadTblGridElement(Core.PartManagers.XmlPartManagerBase partManager)
        {            
        }

        /// <summary>
        /// Opens tblGrid for the grid column children written after it.
        /// </summary>
        public static void WriteTblGridElement(Core.PartManagers.XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(tblGrid, "w");
        }

        // K_TBLIND

        public static void ReadTblIndElement(Core.PartManagers.XmlPartManagerBase partManager,
            out Core.ST_MeasurementOrPercent wValue,
            out ST_TblWidth typeValue)
        => ReadCT_TblWidthElement(partManager,
            tblInd,
            out wValue,
            out typeValue,
            true);

        /// <summary>
        /// Writes w and type through the shared table-width writer under the tblInd name.
        /// </summary>
        public static void WriteTblIndElement(Core.PartManagers.XmlPartManagerBase partManager,
            Core.ST_MeasurementOrPercent wValue,
            ST_TblWidth typeValue)
        => WriteCT_TblWidthElement(partManager,
            tblInd,
            wValue,
            typeValue);

        // K_TBLLAYOUT

        public static void ReadTblLayoutElement(Core.PartManagers.XmlPartManagerBase partManager,
            out ST_TblLayoutType typeValue)
        {
            // autofit is the result when the type attribute is missing.
            typeValue = ST_TblLayoutType.autofit;

            // This element keeps its value in type rather than val.
            string value = partManager.GetOnlyAttributeValue(type);

            if (value != null) typeValue = ParseAttributeEnumValue(value, typeValue);
        }

        public static void WriteTblLayoutElement(Core.PartManagers.XmlPartManagerBase partManager,
            ST_TblLayoutType typeValue)
        {
            partManager.XmlWriteManager.WriteStartElement(tblLayout, "w");
            // Converted with the single-argument GetEnumAttributeString, unlike the style and
            // suffix writers, and always written.
            string attributeValue = GetEnumAttributeString(typeValue);
            partManager.XmlWriteManager.WriteAttribute(type, attributeValue);
        }

        // K_TBLLOOK

        public static void ReadTblLookElement(Core.PartManagers.XmlPartManagerBase partManager,
            out bool? firstRowValue,
            out bool? lastRowValue,
            out bool? firstColumnValue,
            out bool? lastColumnValue,
            out bool? noHBandValue,
            out bool? noVBandValue,
            out string valValue)
        {
            // Every result starts as null so a caller can tell a missing flag from an explicit
            // false.
            firstRowValue = null;
            lastRowValue = null;
            firstColumnValue = null;
            lastColumnValue = null;
            noHBandValue = null;
            noVBandValue = null;
            valValue = null;

            foreach (Core.AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case firstRow: firstRowValue = Core.ST_OnOff.ParseBool(attribute.Value); break;
                    case lastRow: lastRowValue = Core.ST_OnOff.ParseBool(attribute.Value); break;
                    case firstColumn: firstColumnValue = Core.ST_OnOff.ParseBool(attribute.Value); break;
                    case lastColumn: lastColumnValue = Core.ST_OnOff.ParseBool(attribute.Value); break;
                    case noHBand: noHBandValue = Core.ST_OnOff.ParseBool(attribute.Value); break;
                    case noVBand: noVBandValue = Core.ST_OnOff.ParseBool(attribute.Value); break;
                    // val is returned as the raw string with no parsing.
                    case val: valValue = attribute.Value; break;
                }
            }
        }

        /// <summary>
        /// Takes only the six flags; there is no val parameter, so a value read from val is not
        /// written back by this method.
        /// </summary>
        public static void WriteTblLookElement(Core.PartManagers.XmlPartManagerBase partManager,
            bool? firstRowValue,
            bool? lastRowValue,
            bool? firstColumnValue,
            bool? lastColumnValue,
            bool? noHBandValue,
            bool? noVBandValue)
        {
            partManager.XmlWriteManager.WriteStartElement(tblLook, "w");
            string attributeValue;

            // Each flag is written only when it has a value, in the fixed order firstRow, lastRow,
            // firstColumn, lastColumn, noHBand, noVBand; a null flag leaves its attribute out.
            if (firstRowValue != null)
            {
                attributeValue = Core.ST_OnOff.ToString(firstRowValue.Value);
                partManager.XmlWriteManager.WriteAttribute(firstRow, attributeValue);
            }

            if (lastRowValue != null)
            {
                attributeValue = Core.ST_OnOff.ToString(lastRowValue.Value);
                partManager.XmlWriteManager.WriteAttribute(lastRow, attributeValue);
            }

            if (firstColumnValue != null)
            {
                attributeValue = Core.ST_OnOff.ToString(firstColumnValue.Value);
                partManager.XmlWriteManager.WriteAttribute(firstColumn, attributeValue);
            }

            if (lastColumnValue != null)
            {
                attributeValue = Core.ST_OnOff.ToString(lastColumnValue.Value);
                partManager.XmlWriteManager.WriteAttribute(lastColumn, attributeValue);
            }

            if (noHBandValue != null)
            {
                attributeValue = Core.ST_OnOff.ToString(noHBandValue.Value);
                partManager.XmlWriteManager.WriteAttribute(noHBand, attributeValue);
            }

            if (noVBandValue != null)
            {
                attributeValue = Core.ST_OnOff.ToString(noVBandValue.Value);
                partManager.XmlWriteManager.WriteAttribute(noVBand, attributeValue);
            }
        }

        // K_TBLOVERLAP

        public static void ReadTblOverlapElement(Core.PartManagers.XmlPartManagerBase partManager,
            out ST_TblOverlap valValue)
        {
            // overlap is the result when val is missing.
            valValue = ST_TblOverlap.overlap;

            string value = partManager.GetOnlyAttributeValue(val);

            if (value != null) valValue = ParseAttributeEnumValue(value, valValue);
        }

        public static void WriteTblOverlapElement(Core.PartManagers.XmlPartManagerBase partManager,
            ST_TblOverlap valValue)
        {
            partManager.XmlWriteManager.WriteStartElement(tblOverlap, "w");
            // Converted with the single-argument GetEnumAttributeString and always written as val.
            string attributeValue = GetEnumAttributeString(valValue);
            partManager.XmlWriteManager.WriteAttribute(val, attributeValue);
        }

        // K_TBLPPR

        public static void ReadTblPPrElement(Core.PartManagers.XmlPartManagerBase partManager,
            out Core.ST_TwipsMeasure? leftFromTextValue,
            out Core.ST_TwipsMeasure? rightFromTextValue,
            out Core.ST_TwipsMeasure? topFromTextValue,
            out Core.ST_TwipsMeasure? bottomFromTextValue,
            out ST_VAnchor? vertAnchorValue,
            out ST_HAnchor? horzAnchorValue,
            out ST_XAlign? tblpXSpecValue,
            out Core.ST_SignedTwipsMeasure? tblpXValue,
            out ST_YAlign? tblpYSpecValue,
            out Core.ST_SignedTwipsMeasure? tblpYValue)
        {
            // All ten results start as null, so only the attributes present on the element get
            // values.
            leftFromTextValue = null;
            rightFromTextValue = null;
            topFromTextValue = null;
            bottomFromTextValue = null;
            vertAnchorValue = null;
            horzAnchorValue = null;
            tblpXSpecValue = null;
            tblpXValue = null;
            tblpYSpecValue = null;
            tblpYValue = null;

            // Unknown attributes are skipped, and a repeated one overwrites the earlier value.
            foreach (Core.AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    // The four from-text distances are parsed as unsigned twips measures.
                    case leftFromText: leftFromTextValue = Core.ST_TwipsMeasure.Parse(attribute.Value); break;
                    case rightFromText: rightFromTextValue = Core.ST_TwipsMeasure.Parse(attribute.Value); break;
                    case topFromText: topFromTextValue = Core.ST_TwipsMeasure.Parse(attribute.Value); break;
                    case bottomFromText: bottomFromTextValue = Core.ST_TwipsMeasure.Parse(attribute.Value); break;
                    // The two anchors and two alignment specs use the generic enum parser; each
                    // call also names an enum member, which fixes the enum type the parser works
                    // with.
                    case vertAnchor: vertAnchorValue = ParseAttributeEnumValue(attribute.Value, ST_VAnchor.page); break;
                    case horzAnchor: horzAnchorValue = ParseAttributeEnumValue(attribute.Value, ST_HAnchor.page); break;
                    case tblpXSpec: tblpXSpecValue = ParseAttributeEnumValue(attribute.Value, ST_XAlign.center); break;
                    // tblpX and tblpY are parsed as signed twips, so negative offsets can be read.
                    case tblpX: tblpXValue = Core.ST_SignedTwipsMeasure.Parse(attribute.Value); break;
                    case tblpYSpec: tblpYSpecValue = ParseAttributeEnumValue(attribute.Value, ST_YAlign.bottom); break;
                    case tblpY: tblpYValue = Core.ST_SignedTwipsMeasure.Parse(attribute.Value); break;
                }
            }
        }
    }
}
