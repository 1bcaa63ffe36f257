/*
 * Reads and writes the attributes of workbookView, xf and xmlColumnPr elements, writes
 * workbookProtection attributes, and opens the worksheet root element, all through the part
 * manager's read and write managers. The attribute readers first set every out value to what an
 * absent attribute means, then walk the current element's attributes and overwrite only those
 * whose strict qualified name they recognise. The writers open the element and mostly emit an
 * attribute only when its value differs from that absent meaning, so an element written and read
 * back gives the same values. None of these writers closes the element it opens.
 */
using System;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System.Diagnostics;

namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
    internal sealed partial class SpreadsheetMLMain : XmlNamespaceDefinitionBase
    {
        /// <summary>
        /// Reads activeTab, autoFilterDateGrouping, firstSheet, minimized, showHorizontalScroll, showSheetTabs, showVerticalScroll, tabRatio, visibility, windowHeight, windowWidth, xWindow, yWindow or throws exception.
        /// </summary>
        /// <param name="partManager">Part manager.</param>
        /// <param name="visibilityValue">The visibility value.</param>
        /// <param name="minimizedValue">The minimized value.</param>
        /// <param name="showHorizontalScrollValue">The show horizontal Scroll value.</param>
        /// <param name="showVerticalScrollValue">The show vertical Scroll value.</param>
        /// <param name="showSheetTabsValue">The show sheet tabs value.</param>
        /// <param name="xWindowValue">The window value.</param>
        /// <param name="yWindowValue">The window value.</param>
        /// <param name="windowWidthValue">The window width value.</param>
        /// <param name="windowHeightValue">The window height value.</param>
        /// <param name="tabRatioValue">The tab ratio value.</param>
        /// <param name="firstSheetValue">The first sheet value.</param>
        /// <param name="activeTabValue">The active tab value.</param> 
        /// <param name="autoFilterDateGroupingValue">The auto filter date grouping value.</param>
        public static void ReadWorkbookViewElement(XmlPartManagerBase partManager,
            out ST_Visibility visibilityValue,
            out bool minimizedValue,
            out bool showHorizontalScrollValue,
            out bool showVerticalScrollValue,
            out bool showSheetTabsValue,
            out int? xWindowValue,
            out int? yWindowValue,
            out uint? windowWidthValue,
            out uint? windowHeightValue,
            out uint tabRatioValue,
            out uint firstSheetValue,
            out uint activeTabValue,
            out bool autoFilterDateGroupingValue)
        {
            // These starting values are what an element without the attribute means, and they
            // match the writer's parameter defaults, which the writer leaves out, so an omitted
            // attribute reads back as the value that was written.
            visibilityValue = ST_Visibility.visible;
            minimizedValue = false;            
            showHorizontalScrollValue = true;
            showVerticalScrollValue = true;
            showSheetTabsValue = true;
            // Window position and size stay null when absent, unlike the other settings, so a
            // caller can tell "not given" apart from any number, including 0.
            xWindowValue = null;
            yWindowValue = null;
            windowWidthValue = null;
            windowHeightValue = null;
            // The same defaultTabRatioValue constant is what WriteWorkbookViewElement compares
            // against before writing tabRatio.
            tabRatioValue = defaultTabRatioValue;
            firstSheetValue = 0;
            activeTabValue = 0;
            autoFilterDateGroupingValue = true;

            // If an attribute name appears twice, the later one wins; names that match no case
            // fall through the switch and are ignored.
            foreach(AttributeValue p in partManager.XmlReadManager.CurrentElementAttributes)
            {
                // Names are resolved to strict qualified form through the document manager before
                // being matched against the attribute name constants.
                switch(p.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case visibility_Attribute:
                        visibilityValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(p.Value, visibilityValue);
                        break;

                    case minimized_Attribute:
                        minimizedValue = Core.ST_OnOff.ParseBool(p.Value);
                        break;

                    case showHorizontalScroll_Attribute:
                        showHorizontalScrollValue = Core.ST_OnOff.ParseBool(p.Value);
                        break;

                    case showVerticalScroll_Attribute:
                        showVerticalScrollValue = Core.ST_OnOff.ParseBool(p.Value);
                        break;

                    case showSheetTabs_Attribute:
                        showSheetTabsValue = Core.ST_OnOff.ParseBool(p.Value);
                        break;

                    case xWindow_Attribute:
                        // int.Parse with the invariant culture turns "-120" into -120, and throws
                        // FormatException on non-numeric text or OverflowException outside the
                        // Int32 range, which leaves this reader.
                        xWindowValue = int.Parse(p.Value, CultureInfo.InvariantCulture);
                        break;

                    case yWindow_Attribute:
                        yWindowValue = int.Parse(p.Value, CultureInfo.InvariantCulture);
                        break;

                    case windowWidth_Attribute:
                        // uint.Parse rejects negatives: "1024" gives 1024u, while "-5" throws
                        // OverflowException.
                        windowWidthValue = uint.Parse(p.Value, CultureInfo.InvariantCulture);
                        break;

                    case windowHeight_Attribute:
                        windowHeightValue = uint.Parse(p.Value, CultureInfo.InvariantCulture);
                        break;

                    case tabRatio_Attribute:
                        // A tabRatio given explicitly replaces the default even when it equals it;
                        // the writer would then leave it out again.
                        tabRatioValue = uint.Parse(p.Value, CultureInfo.InvariantCulture);
                        break;

                    case firstSheet_Attribute:
                        firstSheetValue = uint.Parse(p.Value, CultureInfo.InvariantCulture);
                        break;


                    // activeTab and firstSheet default to 0 when absent, and the writer omits them
                    // at 0.
                    case activeTab_Attribute:
                        activeTabValue = uint.Parse(p.Value, CultureInfo.InvariantCulture);
                        break;

                    case autoFilterDateGrouping_Attribute:
                        autoFilterDateGroupingValue = Core.ST_OnOff.ParseBool(p.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes a workbookView element.
        /// </summary>
        /// <param name="partManager">Part which is being written to.</param>
        /// <param name="visibilityValue">Write enum visibilityValue to workbookView element.</param>
        /// <param name="minimizedValue">Write bool minimizedValue to workbookView element.</param>
        /// <param name="showHorizontalScrollValue">Write bool showHorizontalScrollValue to workbookView element.</param>
        /// <param name="showVerticalScrollValue">Write bool showVerticalScrollValue to workbookView element.</param>
        /// <param name="showSheetTabsValue">Write bool showSheetTabsValue to workbookView element.</param>
        /// <param name="xWindowValue">Write int xWindowValue to workbookView element.</param>
        /// <param name="yWindowValue">Write int yWindowValue to workbookView element.</param>
        /// <param name="windowWidthValue">Write uint windowWidthValue to workbookView element.</param>
        /// <param name="windowHeightValue">Write uint windowHeightValue to workbookView element.</param>
        /// <param name="tabRatioValue">Write uint tabRatioValue to workbookView element.</param>
        /// <param name="firstSheetValue">Write uint firstSheet value to workbookView element.</param>
        /// <param name="activeTabValue">Write uint active tab value to workbookView element.</param>
        /// <param name="autoFilterDateGroupingValue">Write bool to autofilterDateGrouping.</param>
        public static void WriteWorkbookViewElement(XmlPartManagerBase partManager, 
            ST_Visibility visibilityValue = ST_Visibility.visible,
            bool minimizedValue = false,
            bool showHorizontalScrollValue = true,
            bool showVerticalScrollValue = true,
            bool showSheetTabsValue = true,
            int? xWindowValue = null,
            int? yWindowValue = null,
            uint? windowWidthValue = null,
            uint? windowHeightValue = null,
            uint tabRatioValue = defaultTabRatioValue,
            uint firstSheetValue = 0,
            uint activeTabValue = 0,            
            bool autoFilterDateGroupingValue = true)
        {
            // The start tag has to be open before any WriteAttribute call; attributes follow in a
            // fixed order, each guarded by a comparison with its default.
            partManager.XmlWriteManager.WriteStartElement(workbookView);
            string attribValue;
            // visible is the default, so only other visibility values get an attribute.
            if(visibilityValue != ST_Visibility.visible)
            {
                attribValue = GetEnumAttributeString(visibilityValue);
                partManager.XmlWriteManager.WriteAttribute(visibility_Attribute, attribValue);
            }
            // minimized is written only when true, because false is what the reader assumes
            // without it.
            if(minimizedValue != false)
            {
                attribValue = ST_OnOff.ToString(minimizedValue);
                partManager.XmlWriteManager.WriteAttribute(minimized_Attribute, attribValue);
            }
            // The two scroll flags and the sheet-tab flag default to true, so only false produces
            // an attribute; for example showSheetTabsValue false writes showSheetTabs with
            // ST_OnOff's text for false.
            if(!showHorizontalScrollValue)
            {
                attribValue = ST_OnOff.ToString(showHorizontalScrollValue);
                partManager.XmlWriteManager.WriteAttribute(showHorizontalScroll_Attribute, attribValue);
            }
            if(!showVerticalScrollValue)
            {
                attribValue = ST_OnOff.ToString(showVerticalScrollValue);
                partManager.XmlWriteManager.WriteAttribute(showVerticalScroll_Attribute, attribValue);
            }
            if(!showSheetTabsValue)
            {
                attribValue = ST_OnOff.ToString(showSheetTabsValue);
                partManager.XmlWriteManager.WriteAttribute(showSheetTabs_Attribute, attribValue);
            }
            // The window fields are nullable, so any value, 0 included, is written; xWindowValue 0
            // writes "0" and only null leaves the attribute out.
            if(xWindowValue.HasValue)
            {
                attribValue = xWindowValue.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(xWindow_Attribute, attribValue);
            }
            if(yWindowValue.HasValue)
            {
                attribValue = yWindowValue.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(yWindow_Attribute, attribValue);
            }
            if(windowWidthValue.HasValue)
            {
                attribValue = windowWidthValue.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(windowWidth_Attribute, attribValue);
            }
            if(windowHeightValue.HasValue)
            {
                attribValue = windowHeightValue.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(windowHeight_Attribute, attribValue);
            }
            // Compared with the same constant the reader starts from, so a default tab ratio never
            // appears in the output.
            if(tabRatioValue != defaultTabRatioValue)
            {
                attribValue = tabRatioValue.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(tabRatio_Attribute, attribValue);
            }
            // Zero indexes are omitted; activeTabValue 2, for instance, writes activeTab="2".
            if(firstSheetValue != 0u)
            {
                attribValue = firstSheetValue.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(firstSheet_Attribute, attribValue);
            }
            if(activeTabValue != 0u)
            {
                attribValue = activeTabValue.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(activeTab_Attribute, attribValue);
            }
            // autoFilterDateGrouping defaults to true, so only false is written.
            if (!autoFilterDateGroupingValue)
            {
                attribValue = ST_OnOff.ToString(autoFilterDateGroupingValue);
                partManager.XmlWriteManager.WriteAttribute(autoFilterDateGrouping_Attribute, attribValue);
            }
        }

        /// <summary>
        /// Reads a worksheet element.
        /// </summary>
        /// <param name="partManager">The part manager.</param>
        [Conditional("DEBUG")]
        public static void ReadWorksheetElement(XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Writes a worksheet element.
        /// </summary>
        /// <param name="partManager">The part manager</param>
        public static void WriteWorksheetElement(XmlPartManagerBase partManager)
        {
            // Opens the worksheet root; the namespace declarations below must come right after the
            // start tag, before any child element is written.
            partManager.XmlWriteManager.WriteStartElement(worksheet);
            ST_ConformanceClass conformance = partManager.DocumentManager.Conformance;
            partManager.XmlWriteManager.WriteNamespaceDeclaration(OfficeDocumentRelationships.Instance); //	xmlns:r=officeDocument/relationship/ (can be written here as well)
            partManager.XmlWriteManager.WriteNamespaceDeclaration(SpreadsheetMLMain.Instance); //	xmlns=spreadsheetml/main/
        }

        /// <summary>
        /// Shared instance of this namespace definition, passed to WriteNamespaceDeclaration above
        /// as the default namespace being declared.
        /// </summary>
        public static readonly SpreadsheetMLMain Instance = new SpreadsheetMLMain();

        #region version 4.2006

        /// <summary>
        /// Reads numFmt, fontId, fillId, borderId, applyFont, applyAlignment, applyNumberFormat or throws exception.
        /// </summary>
        /// <param name="partManager">The part manager.</param>
        /// <param name="numFmtIdValue">numFmtIdValue.</param>
        /// <param name="fontIdValue">fontIdValue.</param>
        /// <param name="fillIdValue">fillIdValue.</param>
        /// <param name="borderIdValue">borderIdValue.</param>
        /// <param name="xfIdValue">The xfId value.</param>
        /// <param name="quotePrefixValue">The quotePrefix value.</param>
        /// <param name="pivotButtonValue">The pivotButton value.</param>
        /// <param name="applyNumberFormatValue">The applyNumberFormat value.</param>
        /// <param name="applyFontValue">The applyFont value.</param>
        /// <param name="applyFillValue">applyFillValue.</param>
        /// <param name="applyBorderValue">applyBorderValue.</param>
        /// <param name="applyAlignmentValue">The applyAlignment value.</param>
        /// <param name="applyProtectionValue">The applyProtection value.</param>
        public static void ReadXfElement(XmlPartManagerBase partManager,
            out uint? numFmtIdValue,
            out uint? fontIdValue,
            out uint? fillIdValue,
            out uint? borderIdValue,
            out uint? xfIdValue,
            out bool quotePrefixValue,
            out bool pivotButtonValue,
            out bool? applyNumberFormatValue,
            out bool? applyFontValue,
            out bool? applyFillValue,
            out bool? applyBorderValue,
            out bool? applyAlignmentValue,
            out bool? applyProtectionValue)
        {
            // The ids start as null so a missing id differs from an explicit 0; quotePrefix and
            // pivotButton are plain flags defaulting to false, and the apply flags are nullable so
            // a missing one differs from an explicit false.
            numFmtIdValue = null;
            fontIdValue = null;
            fillIdValue = null;
            borderIdValue = null;
            xfIdValue = null;
            quotePrefixValue = false;
            pivotButtonValue = false;
            applyNumberFormatValue = null;
            applyFontValue = null;
            applyFillValue = null;
            applyBorderValue = null;
            applyAlignmentValue = null;
            applyProtectionValue = null;

            // Same attribute walk as the workbookView reader: unknown names are ignored and a
            // repeated name keeps its last value.
            foreach (AttributeValue p in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (p.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case numFmtId_Attribute:
                        // Each id goes through uint.Parse with the invariant culture, so negative
                        // or non-numeric text throws out of the reader.
                        numFmtIdValue = uint.Parse(p.Value, CultureInfo.InvariantCulture);
                        break;
                    case fontId_Attribute:
                        fontIdValue = uint.Parse(p.Value, CultureInfo.InvariantCulture);
                        break;
                    case fillId_Attribute:
                        fillIdValue = uint.Parse(p.Value, CultureInfo.InvariantCulture);
                        break;
                    case borderId_Attribute:
                        borderIdValue = uint.Parse(p.Value, CultureInfo.InvariantCulture);
                        break;
                    case xfId_Attribute:
                        xfIdValue = uint.Parse(p.Value, CultureInfo.InvariantCulture);
                        break;
                    // These two flags become true or false only when present; absent they remain
                    // false.
                    case quotePrefix_Attribute:
                        quotePrefixValue = Core.ST_OnOff.ParseBool(p.Value);
                        break;
                    case pivotButton_Attribute:
                        pivotButtonValue = Core.ST_OnOff.ParseBool(p.Value);
                        break;
                    // Once an apply attribute is present it yields a non-null value, whether true
                    // or false.
                    case applyNumberFormat_Attribute:
                        applyNumberFormatValue = Core.ST_OnOff.ParseBool(p.Value);
                        break;
                    case applyFont_Attribute:
                        applyFontValue = Core.ST_OnOff.ParseBool(p.Value);
                        break;
                    case applyFill_Attribute:
                        applyFillValue = Core.ST_OnOff.ParseBool(p.Value);
                        break;
                    case applyBorder_Attribute:
                        applyBorderValue = Core.ST_OnOff.ParseBool(p.Value);
                        break;
                    case applyAlignment_Attribute:
                        applyAlignmentValue = Core.ST_OnOff.ParseBool(p.Value);
                        break;
                    case applyProtection_Attribute:
                        applyProtectionValue = Core.ST_OnOff.ParseBool(p.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes an xf element.
        /// </summary>
        /// <param name="partManager">Part which is being written to.</param>
        /// <param name="numFmtIdValue">Write uint numFmtId to xf element.</param>
        /// <param name="fontIdValue">Write uint fontId to xf element.</param>
        /// <param name="fillIdValue">Write uint fillId to xf element.</param>
        /// <param name="borderIdValue">Write uint borderId to xf element.</param>
        /// <param name="xfIdValue">Write uint xfId to xf element.</param>
        /// <param name="quotePrefixValue">Write bool quotePrefix to xf element.</param>
        /// <param name="pivotButtonValue">Write bool pivotButton to xf element.</param>
        /// <param name="applyNumberFormatValue">Write bool applyNumberFormat to xf element.</param>
        /// <param name="applyFontValue">Write bool applyFont to xf element.</param>
        /// <param name="applyFillValue">Write bool applyFill to xf element.</param>
        /// <param name="applyBorderValue">Write bool applyBorder to xf element.</param>
        /// <param name="applyAlignmentValue">Write bool applyAlignment to xf element.</param>
        /// <param name="applyProtectionValue">Write bool applyProtection to xf element.</param>
        public static void WriteXfElement(XmlPartManagerBase partManager,
            uint? numFmtIdValue = null,
            uint? fontIdValue = null,
            uint? fillIdValue = null,
            uint? borderIdValue = null,
            uint? xfIdValue = null,
            bool quotePrefixValue = false,
            bool pivotButtonValue = false,
            bool? applyNumberFormatValue = null,
            bool? applyFontValue = null,
            bool? applyFillValue = null,
            bool? applyBorderValue = null,
            bool? applyAlignmentValue = null,
            bool? applyProtectionValue = null)
        {
            // Opens the xf element; attributes follow in a fixed order and the element is left
            // open.
            partManager.XmlWriteManager.WriteStartElement(xf);
            string attribValue;
            // A null id is left out, while 0 is written as "0", matching the reader's
            // null-versus-zero distinction.
            if (numFmtIdValue != null)
            {
                attribValue = numFmtIdValue.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(numFmtId_Attribute, attribValue);
            }
            if (fontIdValue != null)
            {
                attribValue = fontIdValue.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(fontId_Attribute, attribValue);
            }
            if (fillIdValue != null)
            {
                attribValue = fillIdValue.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(fillId_Attribute, attribValue);
            }
            if (borderIdValue != null)
            {
                attribValue = borderIdValue.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(borderId_Attribute, attribValue);
            }
            if (xfIdValue != null)
            {
                attribValue = xfIdValue.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(xfId_Attribute, attribValue);
            }
            // quotePrefix and pivotButton are written only when true, since the reader treats
            // their absence as false.
            if (quotePrefixValue)
            {
                attribValue = ST_OnOff.ToString(quotePrefixValue);
                partManager.XmlWriteManager.WriteAttribute(quotePrefix_Attribute, attribValue);
            }
            if (pivotButtonValue)
            {
                attribValue = ST_OnOff.ToString(pivotButtonValue);
                partManager.XmlWriteManager.WriteAttribute(pivotButton_Attribute, attribValue);
            }
            // Apply flags are written whenever they are non-null, so an explicit false is kept in
            // the output and reads back as false, not null.
            if (applyNumberFormatValue != null)
            {
                attribValue = ST_OnOff.ToString(applyNumberFormatValue.Value);
                partManager.XmlWriteManager.WriteAttribute(applyNumberFormat_Attribute, attribValue);
            }
            if (applyFontValue != null)
            {
                attribValue = ST_OnOff.ToString(applyFontValue.Value);
                partManager.XmlWriteManager.WriteAttribute(applyFont_Attribute, attribValue);
            }
            if (applyFillValue != null)
            {
                attribValue = ST_OnOff.ToString(applyFillValue.Value);
                partManager.XmlWriteManager.WriteAttribute(applyFill_Attribute, attribValue);
            }
            if (applyBorderValue != null)
            {
                attribValue = ST_OnOff.ToString(applyBorderValue.Value);
                partManager.XmlWriteManager.WriteAttribute(applyBorder_Attribute, attribValue);
            }
            if (applyAlignmentValue != null)
            {
                attribValue = ST_OnOff.ToString(applyAlignmentValue.Value);
                partManager.XmlWriteManager.WriteAttribute(applyAlignment_Attribute, attribValue);
            }
            if (applyProtectionValue != null)
            {
                attribValue = ST_OnOff.ToString(applyProtectionValue.Value);
                partManager.XmlWriteManager.WriteAttribute(applyProtection_Attribute, attribValue);
            }
        }

        #endregion

        #region version 4.2009

        /// <summary>
        /// Writes the workbookProtection element: lock flags appear only when true, string values
        /// are written unchanged when non-null, and spin counts in invariant-culture digits.
        /// </summary>
        public static void WriteWorkbookProtectionElement(XmlPartManagerBase partManager,
            bool lockStructureValue = false,
            bool lockWindowsValue = false,
            bool lockRevisionValue = false,
            string revisionsAlgorithmNameValue = null,
            string revisionsHashValueValue = null,
            string revisionsSaltValueValue = null,
            uint? revisionsSpinCountValue = null,
            string workbookAlgorithmNameValue = null,
            string workbookHashValueValue = null,
            string workbookSaltValueValue = null,
            uint? workbookSpinCountValue = null)
        {
            partManager.XmlWriteManager.WriteStartElement(workbookProtection);
            string attribValue;

            // Each lock flag is left out at false and written with ST_OnOff's text when true.
            if (lockStructureValue == true)
            {
                attribValue = ST_OnOff.ToString(lockStructureValue);
                partManager.XmlWriteManager.WriteAttribute(lockStructure_Attribute, attribValue);
            }
            if (lockWindowsValue == true)
            {
                attribValue = ST_OnOff.ToString(lockWindowsValue);
                partManager.XmlWriteManager.WriteAttribute(lockWindows_Attribute, attribValue);
            }
            if (lockRevisionValue == true)
            {
                attribValue = ST_OnOff.ToString(lockRevisionValue);
                partManager.XmlWriteManager.WriteAttribute(lockRevision_Attribute, attribValue);
            }
            // A non-null algorithm name is written exactly as given; null leaves the attribute
            // out.
            if (revisionsAlgorithmNameValue != null)
            {
                attribValue = revisionsAlgorithmNameValue;
                partManager.XmlWriteManager.WriteAttribute(revisionsAlgorithmName_Attribute, attribValue);
            }
            if (revisionsHashValueValue != null)
            {
                // Calling ToString on a string returns that same string, so the hash and salt
                // values are written as given.
                attribValue = revisionsHashValueValue.ToString();
                partManager.XmlWriteManager.WriteAttribute(revisionsHashValue_Attribute, attribValue);
            }
            if (revisionsSaltValueValue != null)
            {
                attribValue = revisionsSaltValueValue.ToString();
                partManager.XmlWriteManager.WriteAttribute(revisionsSaltValue_Attribute, attribValue);
            }
            // A spin count of 1000 writes "1000" regardless of the current culture.
            if (revisionsSpinCountValue != null)
            {
                attribValue = revisionsSpinCountValue.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(revisionsSpinCount_Attribute, attribValue);
            }
            // The workbook group repeats the revisions group's rules: null strings and a null spin
            // count are left out.
            if (workbookAlgorithmNameValue != null)
            {
                attribValue = workbookAlgorithmNameValue;
                partManager.XmlWriteManager.WriteAttribute(workbookAlgorithmName_Attribute, attribValue);
            }
            if (workbookHashValueValue != null)
            {
                attribValue = workbookHashValueValue.ToString();
                partManager.XmlWriteManager.WriteAttribute(workbookHashValue_Attribute, attribValue);
            }
            
            if (workbookSaltValueValue != null)
            {
                attribValue = workbookSaltValueValue.ToString();
                partManager.XmlWriteManager.WriteAttribute(workbookSaltValue_Attribute, attribValue);
            }

            if (workbookSpinCountValue != null)
            {
                attribValue = workbookSpinCountValue.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(workbookSpinCount_Attribute, attribValue);
            }
        }
        #endregion

        #region version 4.2015

        /// <summary>
        /// Writes an xmlColumnPr element (mapId, xpath, xmlDataType, denormalized only) to the part's underlying stream.
        /// </summary>
        /// <param name="partManager">The part manager for the part to which the value should be written.</param>
        /// <param name="mapIdValue">Map Identifier attribute value as provided by the associated schema. </param>
        /// <param name="xpathValue">XPath attribute value associated with the mapping.</param>
        /// <param name="denormalizedValue">Denormalized attribute value.</param>
        /// <param name="xmlDataTypeValue">Xml Data Type attribute value, that defines the data-type of the column.</param>
        public static void WriteXmlColumnPrElement(XmlPartManagerBase partManager,
            uint mapIdValue,
            string xpathValue,
            string xmlDataTypeValue,
            bool denormalizedValue = false)
        {
            // Opens xmlColumnPr; mapId, xpath and xmlDataType are written unconditionally, and
            // only denormalized depends on its value.
            partManager.XmlWriteManager.WriteStartElement(xmlColumnPr);
            string attribValue;
            // mapId is written even at 0, since it has no default to compare against.
            attribValue = mapIdValue.ToString(CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(mapId_Attribute, attribValue);
            // xpath is written as given, with no null check here.
            attribValue = xpathValue;
            partManager.XmlWriteManager.WriteAttribute(xpath_Attribute, attribValue);
            // denormalized appears only when true, and in the output it sits between xpath and
            // xmlDataType.
            if (denormalizedValue)
            {
                attribValue = ST_OnOff.ToString(denormalizedValue);
                partManager.XmlWriteManager.WriteAttribute(denormalized_Attribute, attribValue);
            }
            // xmlDataType is always the last attribute written.
            attribValue = xmlDataTypeValue;
            partManager.XmlWriteManager.WriteAttribute(xmlDataType_Attribute, attribValue);
        }

        /// <summary>
        /// Reads an xmlColumnPr element (mapId, xpath, xmlDataType, denormalized only) from the part's underlying stream.
        /// </summary>
        /// <param name="partManager">The part manager for the part from which the value should be read.</param>
        /// <param name="mapIdValue">Map Identifier attribute value as provided by the associated schema. </param>
        /// <param name="xpathValue">XPath attribute value associated with the mapping.</param>
        /// <param name="xmlDataTypeValue">Xml Data Type attribute value, that defines the data-type of the column.</param>
        /// <param name="denormalizedValue">Denormalized attribute value.</param>
        public static void ReadXmlColumnPrElement(XmlPartManagerBase partManager,
            out uint mapIdValue, out string xpathValue, out string xmlDataTypeValue, out bool denormalizedValue)
        {
            // Absent attributes leave mapId at 0, the two strings at null and denormalized at
            // false, so a missing mapId cannot be told apart from an explicit 0.
            mapIdValue = 0;
            xpathValue = null;
            denormalizedValue = false;
            xmlDataTypeValue = null;

            // Same attribute walk as the other readers; unrecognised names are skipped and a
            // repeated name keeps its last value.
            foreach (AttributeValue p in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (p.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case mapId_Attribute:
                        // uint.Parse with the invariant culture throws on negative or non-numeric
                        // text.
                        mapIdValue = uint.Parse(p.Value, CultureInfo.InvariantCulture);
                        break;
                    case xpath_Attribute:
                        // xpath and xmlDataType are taken as the raw attribute text, without any
                        // parsing.
                        xpathValue = p.Value;
                        break;
                    case denormalized_Attribute:
                        denormalizedValue = Core.ST_OnOff.ParseBool(p.Value);
                        break;
                    case xmlDataType_Attribute:
                        xmlDataTypeValue = p.Value;
                        break;
                }
            }
        }

        #endregion
    }
}
