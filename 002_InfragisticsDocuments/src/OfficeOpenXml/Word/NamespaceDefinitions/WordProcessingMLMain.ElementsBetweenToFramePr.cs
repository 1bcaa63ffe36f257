/*
 * Reads and writes WordprocessingML elements in the main namespace by the XML part manager. Each
 * Read method takes attributes from the element the part manager's XmlReadManager is currently on.
 * Each Write method opens its element with the "w" prefix through XmlWriteManager and then adds
 * attributes. Many of them only choose an element name and hand off to the shared CT_OnOff,
 * CT_Border or CT_TblWidth helpers. WriteBodyElement, WriteDocDefaultsElement and
 * WriteDrawingElement only start their element, so child content and the end tag are left to the
 * caller.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System.Diagnostics;
using System.Collections.Generic;

namespace Infragistics.Documents.OfficeOpenXml.Word.NamespaceDefinitions
{
    internal sealed partial class WordProcessingMLMain : XmlNamespaceDefinitionBase
    {
        #region Generated
        /// <summary>
        /// Writes a border element named by the between constant; it takes the same attribute set
        /// as the border overloads of bottom and end and differs only in the name passed to
        /// WriteCT_BorderElement.
        /// </summary>
        public static void WriteBetweenElement(XmlPartManagerBase partManager, ST_Border valValue, ST_HexColor? colorValue, ST_ThemeColor? themeColorValue, ST_UcharHexNumber? themeTintValue, ST_UcharHexNumber? themeShadeValue, ST_EighthPointMeasure? szValue, ST_PointMeasure? spaceValue, bool? shadowValue, bool? frameValue)
        {
            WriteCT_BorderElement(partManager, between, valValue, colorValue, themeColorValue, themeTintValue, themeShadeValue, szValue, spaceValue, shadowValue, frameValue);
        }

        /// <summary>
        /// Each on/off Read and Write pair here differs only in the element name constant given to
        /// ReadCT_OnOffElement or WriteCT_OnOffElement, so the parsing and writing rules for the
        /// boolean val live in those helpers.
        /// </summary>
        public static void ReadBidiElement(XmlPartManagerBase partManager, out bool valValue)
        {
            ReadCT_OnOffElement(partManager, bidi, out valValue);
        }

        public static void WriteBidiElement(XmlPartManagerBase partManager, bool valValue)
        {
            WriteCT_OnOffElement(partManager, bidi, valValue);
        }

        public static void ReadBidiVisualElement(XmlPartManagerBase partManager, out bool valValue)
        {
            ReadCT_OnOffElement(partManager, bidiVisual, out valValue);
        }

        /// <summary>
        /// The name differs from its reader, ReadBidiVisualElement, but it writes the same
        /// bidiVisual element that reader parses.
        /// </summary>
        public static void WriteBidVisualElement(XmlPartManagerBase partManager, bool valValue)
        {
            WriteCT_OnOffElement(partManager, bidiVisual, valValue);
        }

        /// <summary>
        /// Because of Conditional("DEBUG"), calls to this method are dropped unless DEBUG is
        /// defined; the body is empty, so the body element yields no values either way.
        /// </summary>
        [Conditional("DEBUG")]
        public static void ReadBodyElement(XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Only the start tag is opened; body content and its end tag must be written by the caller
        /// in order, after this call.
        /// </summary>
        public static void WriteBodyElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(body, "w");
        }

        /// <summary>
        /// There are two ReadBottomElement overloads, one for a table width (w plus type) and one
        /// for a border; the compiler picks one by the out argument types. Both pass a fixed true
        /// as the last helper argument, while the end readers pass their caller's verifyElementName
        /// through.
        /// </summary>
        public static void ReadBottomElement(XmlPartManagerBase partManager, out ST_MeasurementOrPercent wValue, out ST_TblWidth typeValue)
        {
            ReadCT_TblWidthElement(partManager, bottom, out wValue, out typeValue, true);
        }

        public static void WriteBottomElement(XmlPartManagerBase partManager, ST_MeasurementOrPercent wValue, ST_TblWidth typeValue)
        {
            WriteCT_TblWidthElement(partManager, bottom, wValue, typeValue);
        }

        public static void ReadBottomElement(XmlPartManagerBase partManager, out ST_Border valValue, out ST_HexColor? colorValue, out ST_ThemeColor? themeColorValue, out ST_UcharHexNumber? themeTintValue, out ST_UcharHexNumber? themeShadeValue, out ST_EighthPointMeasure? szValue, out ST_PointMeasure? spaceValue, out bool? shadowValue, out bool? frameValue)
        {
            ReadCT_BorderElement(partManager, bottom, out valValue, out colorValue, out themeColorValue, out themeTintValue, out themeShadeValue, out szValue, out spaceValue, out shadowValue, out frameValue, true);
        }

        public static void WriteBottomElement(XmlPartManagerBase partManager, ST_Border valValue, ST_HexColor? colorValue, ST_ThemeColor? themeColorValue, ST_UcharHexNumber? themeTintValue, ST_UcharHexNumber? themeShadeValue, ST_EighthPointMeasure? szValue, ST_PointMeasure? spaceValue, bool? shadowValue, bool? frameValue)
        {
            WriteCT_BorderElement(partManager, bottom, valValue, colorValue, themeColorValue, themeTintValue, themeShadeValue, szValue, spaceValue, shadowValue, frameValue);
        }

        /// <summary>
        /// Both outputs start at their defaults before the loop, so an attribute that is not
        /// present keeps textWrapping or none. The switch has no default case, so attributes with
        /// any other name are skipped. Each enum parse gets the value already held as its fallback
        /// argument.
        /// </summary>
        public static void ReadBrElement(XmlPartManagerBase partManager, out ST_BrType typeValue, out ST_BrClear clearValue)
        {
            typeValue = ST_BrType.textWrapping;
            clearValue = ST_BrClear.none;
            foreach (AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                // Attribute names are turned into qualified names through the document manager
                // before matching, and the case labels are compared against that result.
                switch (attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case type:
                        typeValue = ParseAttributeEnumValue<ST_BrType>(attrValue.Value, typeValue);
                        break;

                    case clear:
                        clearValue = ParseAttributeEnumValue<ST_BrClear>(attrValue.Value, clearValue);
                        break;

                }
            }
        }

        /// <summary>
        /// Neither attribute is guarded by a null check here: each string comes from
        /// GetEnumAttributeString, with the default value passed next to the actual value, and is
        /// then handed straight to WriteAttribute.
        /// </summary>
        public static void WriteBrElement(XmlPartManagerBase partManager, ST_BrType typeValue, ST_BrClear clearValue)
        {
            partManager.XmlWriteManager.WriteStartElement(br, "w");

            // ST_BrType.textWrapping is the default value
            string valueStr = GetEnumAttributeString(typeValue, ST_BrType.textWrapping, false);
            partManager.XmlWriteManager.WriteAttribute(type, valueStr);

            // ST_BrClear.none is the default value
            valueStr = GetEnumAttributeString(clearValue, ST_BrClear.none, false);
            partManager.XmlWriteManager.WriteAttribute(clear, valueStr);
        }

        public static void ReadCantSplitElement(XmlPartManagerBase partManager, out bool valValue)
        {
            ReadCT_OnOffElement(partManager, cantSplit, out valValue);
        }

        public static void WriteCantSplitElement(XmlPartManagerBase partManager, bool valValue)
        {
            WriteCT_OnOffElement(partManager, cantSplit, valValue);
        }

        public static void ReadCapsElement(XmlPartManagerBase partManager, out bool valValue)
        {
            ReadCT_OnOffElement(partManager, caps, out valValue);
        }

        public static void WriteCapsElement(XmlPartManagerBase partManager, bool valValue)
        {
            WriteCT_OnOffElement(partManager, caps, valValue);
        }

        /// <summary>
        /// All four outputs start as null, so an attribute that is not on the element leaves its
        /// value null. This lets a caller tell a missing color, theme or tint apart from one that
        /// was set.
        /// </summary>
        public static void ReadColorElement(XmlPartManagerBase partManager, out ST_HexColor? valValue, out ST_ThemeColor? themeColorValue, out ST_UcharHexNumber? themeTintValue, out ST_UcharHexNumber? themeShadeValue)
        {
            valValue = null;
            themeColorValue = null;
            themeTintValue = null;
            themeShadeValue = null;
            foreach (AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case val:
                        valValue = ST_HexColor.Parse(attrValue.Value);
                        break;

                    case themeColor:
                        // none is passed as the fallback argument for the themeColor enum parse.
                        themeColorValue = ParseAttributeEnumValue<ST_ThemeColor>(attrValue.Value, ST_ThemeColor.none);
                        break;

                    case themeTint:
                        themeTintValue = ST_UcharHexNumber.Parse(attrValue.Value);
                        break;

                    case themeShade:
                        themeShadeValue = ST_UcharHexNumber.Parse(attrValue.Value);
                        break;

                }
            }
        }

        /// <summary>
        /// Only non-null inputs become attributes, so passing back the values from ReadColorElement
        /// writes out the same set of attributes. The order is val, themeColor, themeTint,
        /// themeShade.
        /// </summary>
        public static void WriteColorElement(XmlPartManagerBase partManager, ST_HexColor? valValue, ST_ThemeColor? themeColorValue, ST_UcharHexNumber? themeTintValue, ST_UcharHexNumber? themeShadeValue)
        {
            partManager.XmlWriteManager.WriteStartElement(color, "w");

            string valueStr;
            if (valValue != null)
            {
                // The null-forgiving operator only silences the compiler's nullable warning on
                // ToString; the value itself has already been checked for null.
                valueStr = valValue.ToString()!;
                partManager.XmlWriteManager.WriteAttribute(val, valueStr);
            }

            if (themeColorValue != null)
            {
                valueStr = GetEnumAttributeString(themeColorValue.GetValueOrDefault());
                partManager.XmlWriteManager.WriteAttribute(themeColor, valueStr);
            }

            if (themeTintValue != null)
            {
                valueStr = themeTintValue.ToString()!;
                partManager.XmlWriteManager.WriteAttribute(themeTint, valueStr);
            }

            if (themeShadeValue != null)
            {
                valueStr = themeShadeValue.ToString()!;
                partManager.XmlWriteManager.WriteAttribute(themeShade, valueStr);
            }
        }

        public static void ReadContextualSpacingElement(XmlPartManagerBase partManager, out bool valValue)
        {
            ReadCT_OnOffElement(partManager, contextualSpacing, out valValue);
        }

        public static void WriteContextualSpacingElement(XmlPartManagerBase partManager, bool valValue)
        {
            WriteCT_OnOffElement(partManager, contextualSpacing, valValue);
        }

        public static void ReadCsElement(XmlPartManagerBase partManager, out bool valValue)
        {
            ReadCT_OnOffElement(partManager, cs, out valValue);
        }

        public static void WriteCsElement(XmlPartManagerBase partManager, bool valValue)
        {
            WriteCT_OnOffElement(partManager, cs, valValue);
        }

        /// <summary>
        /// A missing val gives default(ST_TwipsMeasure), so the caller cannot tell an absent
        /// attribute from one whose parsed value equals that default.
        /// </summary>
        public static void ReadDefaultTabStopElement(XmlPartManagerBase partManager, out ST_TwipsMeasure valValue)
        {
            string? valueStr = partManager.GetOnlyAttributeValue(val);
            if (valueStr == null)
            { valValue = default; return; }
            valValue = ST_TwipsMeasure.Parse(valueStr);
        }

        /// <summary>
        /// val is always written, with no check against a default.
        /// </summary>
        public static void WriteDefaultTabStopElement(XmlPartManagerBase partManager, ST_TwipsMeasure valValue)
        {
            partManager.XmlWriteManager.WriteStartElement(defaultTabStop, "w");

            string valueStr = valValue.ToString()!;
            partManager.XmlWriteManager.WriteAttribute(val, valueStr);
        }

        [Conditional("DEBUG")]
        public static void ReadDocDefaultsElement(XmlPartManagerBase partManager)
        {
        }

        public static void WriteDocDefaultsElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(docDefaults, "w");
        }

        /// <summary>
        /// conformance starts as transitional and is replaced only when the attribute is present,
        /// using transitional as the parse fallback.
        /// </summary>
        public static void ReadDocumentElement(XmlPartManagerBase partManager, out ST_ConformanceClass conformanceValue)
        {
            conformanceValue = ST_ConformanceClass.transitional;
            string? valueStr = partManager.GetOnlyAttributeValue(conformance);
            if (valueStr != null)
            {
                conformanceValue = ParseAttributeEnumValue(valueStr, conformanceValue);
            }
        }

        /// <summary>
        /// The main namespace (Instance) is declared on the root together with the relationships
        /// and DrawingML word-processing drawing namespaces. Their prefixes are then in scope for
        /// all descendants. These declarations and the conformance attribute must be written while
        /// the start tag opened just above is still open.
        /// </summary>
        public static void WriteDocumentElement(XmlPartManagerBase partManager, ST_ConformanceClass conformanceValue = ST_ConformanceClass.transitional)
        {
            partManager.XmlWriteManager.WriteStartElement(document, "w");

            partManager.XmlWriteManager.WriteNamespaceDeclaration(Instance, false);

            partManager.XmlWriteManager.WriteNamespaceDeclaration(OfficeDocumentRelationships.Instance, false);
            partManager.XmlWriteManager.WriteNamespaceDeclaration(DrawingMLWordProcessingDrawing.Instance, false);

            string valueStr = GetEnumAttributeString(conformanceValue, ST_ConformanceClass.transitional, false);
            partManager.XmlWriteManager.WriteAttribute(conformance, valueStr);
        }

        [Conditional("DEBUG")]
        public static void ReadDrawingElement(XmlPartManagerBase partManager)
        {
        }

        public static void WriteDrawingElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(drawing, "w");
        }

        public static void ReadDstrikeElement(XmlPartManagerBase partManager, out bool valValue)
        {
            ReadCT_OnOffElement(partManager, dstrike, out valValue);
        }

        public static void WriteDstrikeElement(XmlPartManagerBase partManager, bool valValue)
        {
            WriteCT_OnOffElement(partManager, dstrike, valValue);
        }

        public static void ReadEmbossElement(XmlPartManagerBase partManager, out bool valValue)
        {
            ReadCT_OnOffElement(partManager, emboss, out valValue);
        }

        public static void WriteEmbossElement(XmlPartManagerBase partManager, bool valValue)
        {
            WriteCT_OnOffElement(partManager, emboss, valValue);
        }

        /// <summary>
        /// The output starts as none and stays none when val is missing.
        /// </summary>
        public static void ReadEmElement(XmlPartManagerBase partManager, out ST_Em valValue)
        {
            valValue = ST_Em.none;
            string? valueStr = partManager.GetOnlyAttributeValue(val);
            if (valueStr != null)
            {
                valValue = ParseAttributeEnumValue(valueStr, valValue);
            }
        }

        /// <summary>
        /// Unlike WriteBrElement, no default is passed to GetEnumAttributeString, and val is
        /// written even for ST_Em.none.
        /// </summary>
        public static void WriteEmElement(XmlPartManagerBase partManager, ST_Em valValue)
        {
            partManager.XmlWriteManager.WriteStartElement(em, "w");

            string valueStr = GetEnumAttributeString(valValue);
            partManager.XmlWriteManager.WriteAttribute(val, valueStr);
        }

        /// <summary>
        /// Unlike the bottom readers, these pass the caller's verifyElementName through, and it is
        /// true unless given.
        /// </summary>
        public static void ReadEndElement(XmlPartManagerBase partManager, out ST_MeasurementOrPercent wValue, out ST_TblWidth typeValue, bool verifyElementName = true)
        {
            ReadCT_TblWidthElement(partManager, end, out wValue, out typeValue, verifyElementName);
        }

        public static void WriteEndElement(XmlPartManagerBase partManager, ST_MeasurementOrPercent wValue, ST_TblWidth typeValue)
        {
            WriteCT_TblWidthElement(partManager, end, wValue, typeValue);
        }

        public static void ReadEndElement(XmlPartManagerBase partManager, out ST_Border valValue, out ST_HexColor? colorValue, out ST_ThemeColor? themeColorValue, out ST_UcharHexNumber? themeTintValue, out ST_UcharHexNumber? themeShadeValue, out ST_EighthPointMeasure? szValue, out ST_PointMeasure? spaceValue, out bool? shadowValue, out bool? frameValue, bool verifyElementName = true)
        {
            ReadCT_BorderElement(partManager, end, out valValue, out colorValue, out themeColorValue, out themeTintValue, out themeShadeValue, out szValue, out spaceValue, out shadowValue, out frameValue, verifyElementName);
        }

        /// <summary>
        /// The element name depends on the document's conformance. For example, a transitional
        /// document gets a border element named right, and a strict one gets end. Only this border
        /// overload swaps the name; the table width WriteEndElement always writes end.
        /// </summary>
        public static void WriteEndElement(XmlPartManagerBase partManager, ST_Border valValue, ST_HexColor? colorValue, ST_ThemeColor? themeColorValue, ST_UcharHexNumber? themeTintValue, ST_UcharHexNumber? themeShadeValue, ST_EighthPointMeasure? szValue, ST_PointMeasure? spaceValue, bool? shadowValue, bool? frameValue)
        {
            string elementName = end;
            if (partManager.DocumentManager.Conformance == ST_ConformanceClass.transitional)
            {
                elementName = right;
            }
            WriteCT_BorderElement(partManager, elementName, valValue, colorValue, themeColorValue, themeTintValue, themeShadeValue, szValue, spaceValue, shadowValue, frameValue);
        }

        /// <summary>
        /// Outputs start as begin, false and false, so attributes that are not present read back as
        /// those values. fldLock and dirty are turned into bools by ST_OnOff.ParseBool.
        /// </summary>
        public static void ReadFldCharElement(XmlPartManagerBase partManager, out ST_FldCharType fldCharTypeValue, out bool fldLockValue, out bool dirtyValue)
        {
            fldCharTypeValue = ST_FldCharType.begin;
            fldLockValue = false;
            dirtyValue = false;
            foreach (AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case fldCharType:
                        fldCharTypeValue = ParseAttributeEnumValue(attrValue.Value, fldCharTypeValue);
                        break;

                    case fldLock:
                        fldLockValue = ST_OnOff.ParseBool(attrValue.Value);
                        break;

                    // This label qualifies the dirty constant with the class name, while the other
                    // labels use it unqualified; either way it refers to the same static constant.
                    case WordProcessingMLMain.dirty:
                        dirtyValue = ST_OnOff.ParseBool(attrValue.Value);
                        break;

                }
            }
        }

        /// <summary>
        /// fldCharType is always written. fldLock and dirty are written only when true, so a false
        /// value is left out and ReadFldCharElement turns it back into false through its defaults.
        /// </summary>
        public static void WriteFldCharElement(XmlPartManagerBase partManager, ST_FldCharType fldCharTypeValue, bool fldLockValue= false, bool dirtyValue= false)
        {
            partManager.XmlWriteManager.WriteStartElement(fldChar, "w");

            string valueStr = GetEnumAttributeString(fldCharTypeValue);
            partManager.XmlWriteManager.WriteAttribute(fldCharType, valueStr);

            // default is false
            if (fldLockValue)
            {
                valueStr = ST_OnOff.ToString(fldLockValue);
                partManager.XmlWriteManager.WriteAttribute(fldLock, valueStr);
            }

            // default is false
            if (dirtyValue)
            {
                valueStr = ST_OnOff.ToString(dirtyValue);
                partManager.XmlWriteManager.WriteAttribute(dirty, valueStr);
            }
        }

        /// <summary>
        /// All fifteen outputs start as null, and each one is set only when its attribute is
        /// present, so the caller can see which frame properties the element actually sets. Each
        /// enum parse gets its own fallback: dropCap and wrap use none, hAnchor and vAnchor use
        /// page, xAlign uses left, yAlign uses bottom and hRule uses auto.
        /// </summary>
        public static void ReadFramePrElement(XmlPartManagerBase partManager, out ST_DropCap? dropCapValue, out ST_DecimalNumber? linesValue, out ST_TwipsMeasure? wValue, out ST_TwipsMeasure? hValue, out ST_TwipsMeasure? vSpaceValue, out ST_TwipsMeasure? hSpaceValue, out ST_Wrap? wrapValue, out ST_HAnchor? hAnchorValue, out ST_VAnchor? vAnchorValue, out ST_SignedTwipsMeasure? xValue, out ST_XAlign? xAlignValue, out ST_SignedTwipsMeasure? yValue, out ST_YAlign? yAlignValue, out ST_HeightRule? hRuleValue, out bool? anchorLockValue)
        {
            dropCapValue = null;
            linesValue = null;
            wValue = null;
            hValue = null;
            vSpaceValue = null;
            hSpaceValue = null;
            wrapValue = null;
            hAnchorValue = null;
            vAnchorValue = null;
            xValue = null;
            xAlignValue = null;
            yValue = null;
            yAlignValue = null;
            hRuleValue = null;
            anchorLockValue = null;
            foreach (AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case dropCap:
                        dropCapValue = ParseAttributeEnumValue<ST_DropCap>(attrValue.Value, ST_DropCap.none);
                        break;

                    case lines:
                        linesValue = ST_DecimalNumber.Parse(attrValue.Value);
                        break;

                    case w:
                        // w, h, vSpace and hSpace are parsed as unsigned twips measures, while x
                        // and y below use the signed type.
                        wValue = ST_TwipsMeasure.Parse(attrValue.Value);
                        break;

                    case h:
                        hValue = ST_TwipsMeasure.Parse(attrValue.Value);
                        break;

                    case vSpace:
                        vSpaceValue = ST_TwipsMeasure.Parse(attrValue.Value);
                        break;

                    case hSpace:
                        hSpaceValue = ST_TwipsMeasure.Parse(attrValue.Value);
                        break;

                    case wrap:
                        wrapValue = ParseAttributeEnumValue<ST_Wrap>(attrValue.Value, ST_Wrap.none);
                        break;

                    case hAnchor:
                        hAnchorValue = ParseAttributeEnumValue<ST_HAnchor>(attrValue.Value, ST_HAnchor.page);
                        break;

                    case vAnchor:
                        vAnchorValue = ParseAttributeEnumValue<ST_VAnchor>(attrValue.Value, ST_VAnchor.page);
                        break;

                    case x:
                        xValue = ST_SignedTwipsMeasure.Parse(attrValue.Value);
                        break;

                    case xAlign:
                        xAlignValue = ParseAttributeEnumValue<ST_XAlign>(attrValue.Value, ST_XAlign.left);
                        break;

                    case y:
                        yValue = ST_SignedTwipsMeasure.Parse(attrValue.Value);
                        break;

                    case yAlign:
                        yAlignValue = ParseAttributeEnumValue<ST_YAlign>(attrValue.Value, ST_YAlign.bottom);
                        break;

                    case hRule:
                        hRuleValue = ParseAttributeEnumValue<ST_HeightRule>(attrValue.Value, ST_HeightRule.auto);
                        break;

                    // This case matches a full qualified-name string literal instead of a named
                    // constant. It only fires when the name returned by GetStrictQualifiedName
                    // equals that text exactly.
                    case "http://purl.oclc.org/ooxml/wordprocessingml/main/anchorLock":
                        anchorLockValue = ST_OnOff.ParseBool(attrValue.Value);
                        break;

                }
            } 
        }
        #endregion Generated
    }
}
