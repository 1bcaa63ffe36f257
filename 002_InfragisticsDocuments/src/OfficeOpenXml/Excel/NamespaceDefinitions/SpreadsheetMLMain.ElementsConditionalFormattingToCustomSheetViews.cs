/*
 * Reads and writes the attributes of several SpreadsheetML worksheet elements, from conditional
 * formatting and form controls to filters and custom sheet views, as static helpers on a shared
 * namespace definition. Each attribute-reading method first sets its out parameters to default
 * values, then walks the current element's attributes from the part manager's read manager,
 * matching each one by its strict qualified name and overwriting the matching value. Attributes it
 * does not recognize are ignored, and if an attribute appears twice the last one wins. Each Write
 * method opens its element on the part manager's write manager and emits its attributes, often
 * leaving out values equal to a default. None of the Write methods end the element they start.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
    /// <summary>
    /// Class containing methods for reading/writing elements in the SpreadsheetML main namespace.
    /// </summary>
    internal sealed partial class SpreadsheetMLMain : XmlNamespaceDefinitionBase
    {
        #region conditionalFormatting element

        /// <summary>
        /// Leaves sqrefValue null when there is no sqref attribute, which is the same null the
        /// writer treats as "leave the attribute out"; pivot starts as false.
        /// </summary>
        public static void ReadConditionalFormattingElement(XmlPartManagerBase partManager, out List<string> sqrefValue, out bool pivotValue)
        {
            sqrefValue = null;
            pivotValue = false;
            foreach (var entry in partManager.XmlReadManager.CurrentElementAttributes)
            {
                // The attribute name is resolved through the document manager to its strict
                // qualified form, so the case labels can compare against fixed strict names
                // whatever prefix the file used.
                switch (entry.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case sqref_Attribute:
                        // ParseList with the identity selector a => a keeps each item of the
                        // reference list as its raw string, the list form the writer later joins
                        // back together with spaces.
                        sqrefValue = ParseList(entry.Value, a => a);
                        break;
                    case pivot_Attribute:
                        pivotValue = ST_OnOff.ParseBool(entry.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// sqref is written whenever a list is supplied, even an empty one, because only null is
        /// checked. An empty list becomes an empty attribute value. pivot is written only when
        /// true, matching the reader's false default.
        /// </summary>
        public static void WriteConditionalFormattingElement(XmlPartManagerBase partManager, List<string> sqrefValue, bool pivotValue = false)
        {
            partManager.XmlWriteManager.WriteStartElement(conditionalFormatting);
            string attrValue;
            if (sqrefValue != null)
            {
                // For example, a list holding A1:B2 and D4 becomes the single attribute value
                // "A1:B2 D4".
                attrValue = string.Join(" ", sqrefValue);
                partManager.XmlWriteManager.WriteAttribute(sqref_Attribute, attrValue);
            }
            if (pivotValue)
            {
                attrValue = ST_OnOff.ToString(pivotValue);
                partManager.XmlWriteManager.WriteAttribute(pivot_Attribute, attrValue);
            }
        }

        #endregion

        #region control element

        /// <summary>
        /// shapeId starts at 0, and the id and name start as null, for attributes that are absent.
        /// uint.Parse throws on text that is not an unsigned integer or that exceeds the uint
        /// range, so a malformed shapeId stops the read rather than falling back to 0.
        /// </summary>
        public static void ReadControlElement(XmlPartManagerBase partManager, out uint shapeIdValue, out string idValue, out string nameValue)
        {
            shapeIdValue = 0;
            idValue = null;
            nameValue = null;
            foreach (var entry in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (entry.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case shapeId_Attribute:
                        shapeIdValue = uint.Parse(entry.Value, CultureInfo.InvariantCulture);
                        break;
                    // The relationships id attribute belongs to a different namespace from the
                    // other attributes, so it is matched by its full namespace-qualified name
                    // instead of a local constant.
                    case "http://purl.oclc.org/ooxml/officeDocument/relationships/id":
                        idValue = entry.Value;
                        break;
                    case name_Attribute:
                        nameValue = entry.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// All three attributes are written on every call, with no comparison against defaults. The
        /// shape id is formatted with the invariant culture so the output does not depend on the
        /// current thread's culture.
        /// </summary>
        public static void WriteControlElement(XmlPartManagerBase partManager, uint shapeIdValue, string idValue, string nameValue = null)
        {
            partManager.XmlWriteManager.WriteStartElement(control);
            string attrValue = shapeIdValue.ToString(CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(shapeId_Attribute, attrValue);
            attrValue = idValue;
            partManager.XmlWriteManager.WriteAttribute("http://purl.oclc.org/ooxml/officeDocument/relationships/id", attrValue);
            attrValue = nameValue;
            partManager.XmlWriteManager.WriteAttribute(name_Attribute, attrValue);
        }

        #endregion

        #region controlPr element

        /// <summary>
        /// Sets fifteen out values before reading, using the same defaults as the writer's optional
        /// parameters. locked, defaultSize, print, autoFill, autoLine and autoPict start true.
        /// disabled, recalcAlways and uiObject start false. macro, altText, linkedCell,
        /// listFillRange and id start null.
        /// </summary>
        public static void ReadControlPrElement(XmlPartManagerBase partManager, out bool lockedValue, out bool defaultSizeValue, out bool printValue, out bool disabledValue, out bool recalcAlwaysValue, out bool uiObjectValue, out bool autoFillValue, out bool autoLineValue, out bool autoPictValue, out string macroValue, out string altTextValue, out string linkedCellValue, out string listFillRangeValue, out string cfValue, out string idValue)
        {
            lockedValue = true;
            defaultSizeValue = true;
            printValue = true;
            disabledValue = false;
            recalcAlwaysValue = false;
            uiObjectValue = false;
            autoFillValue = true;
            autoLineValue = true;
            autoPictValue = true;
            macroValue = null;
            altTextValue = null;
            linkedCellValue = null;
            listFillRangeValue = null;
            // cf is the only string here with a non-null default, so a controlPr element without a
            // cf attribute reads as "pict", not null.
            cfValue = "pict";
            idValue = null;
            foreach (var entry in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (entry.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case locked_Attribute:
                        lockedValue = ST_OnOff.ParseBool(entry.Value);
                        break;
                    case defaultSize_Attribute:
                        defaultSizeValue = ST_OnOff.ParseBool(entry.Value);
                        break;
                    case print_Attribute:
                        printValue = ST_OnOff.ParseBool(entry.Value);
                        break;
                    case disabled_Attribute:
                        disabledValue = ST_OnOff.ParseBool(entry.Value);
                        break;
                    case recalcAlways_Attribute:
                        recalcAlwaysValue = ST_OnOff.ParseBool(entry.Value);
                        break;
                    case uiObject_Attribute:
                        uiObjectValue = ST_OnOff.ParseBool(entry.Value);
                        break;
                    case autoFill_Attribute:
                        autoFillValue = ST_OnOff.ParseBool(entry.Value);
                        break;
                    case autoLine_Attribute:
                        autoLineValue = ST_OnOff.ParseBool(entry.Value);
                        break;
                    case autoPict_Attribute:
                        autoPictValue = ST_OnOff.ParseBool(entry.Value);
                        break;
                    case macro_Attribute:
                        macroValue = entry.Value;
                        break;
                    case altText_Attribute:
                        altTextValue = entry.Value;
                        break;
                    case linkedCell_Attribute:
                        linkedCellValue = entry.Value;
                        break;
                    case listFillRange_Attribute:
                        listFillRangeValue = entry.Value;
                        break;
                    case cf_Attribute:
                        cfValue = entry.Value;
                        break;
                    case "http://purl.oclc.org/ooxml/officeDocument/relationships/id":
                        idValue = entry.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// Boolean attributes are written only when they differ from the reader's defaults. The six
        /// true-defaulted flags appear only when false, and the three false-defaulted flags only
        /// when true. The string attributes that follow, cf included, are handed on without any
        /// default check.
        /// </summary>
        public static void WriteControlPrElement(XmlPartManagerBase partManager, bool lockedValue = true, bool defaultSizeValue = true, bool printValue = true, bool disabledValue = false, bool recalcAlwaysValue = false, bool uiObjectValue = false, bool autoFillValue = true, bool autoLineValue = true, bool autoPictValue = true, string macroValue = null, string altTextValue = null, string linkedCellValue = null, string listFillRangeValue = null, string cfValue = "pict", string idValue = null)
        {
            partManager.XmlWriteManager.WriteStartElement(controlPr);
            string attrValue;
            // locked defaults to true, so only a false value carries information worth writing.
            if (!lockedValue)
            {
                attrValue = ST_OnOff.ToString(lockedValue);
                partManager.XmlWriteManager.WriteAttribute(locked_Attribute, attrValue);
            }
            if (!defaultSizeValue)
            {
                attrValue = ST_OnOff.ToString(defaultSizeValue);
                partManager.XmlWriteManager.WriteAttribute(defaultSize_Attribute, attrValue);
            }
            if (!printValue)
            {
                attrValue = ST_OnOff.ToString(printValue);
                partManager.XmlWriteManager.WriteAttribute(print_Attribute, attrValue);
            }
            // disabled, recalcAlways and uiObject default to false, so from here the test flips
            // and each is written only when set.
            if (disabledValue)
            {
                attrValue = ST_OnOff.ToString(disabledValue);
                partManager.XmlWriteManager.WriteAttribute(disabled_Attribute, attrValue);
            }
            if (recalcAlwaysValue)
            {
                attrValue = ST_OnOff.ToString(recalcAlwaysValue);
                partManager.XmlWriteManager.WriteAttribute(recalcAlways_Attribute, attrValue);
            }
            if (uiObjectValue)
            {
                attrValue = ST_OnOff.ToString(uiObjectValue);
                partManager.XmlWriteManager.WriteAttribute(uiObject_Attribute, attrValue);
            }
            // The three auto flags return to the true-default pattern and are written only when
            // turned off.
            if (!autoFillValue)
            {
                attrValue = ST_OnOff.ToString(autoFillValue);
                partManager.XmlWriteManager.WriteAttribute(autoFill_Attribute, attrValue);
            }
            if (!autoLineValue)
            {
                attrValue = ST_OnOff.ToString(autoLineValue);
                partManager.XmlWriteManager.WriteAttribute(autoLine_Attribute, attrValue);
            }
            if (!autoPictValue)
            {
                attrValue = ST_OnOff.ToString(autoPictValue);
                partManager.XmlWriteManager.WriteAttribute(autoPict_Attribute, attrValue);
            }
            // macro goes through the shared drawing helper instead of WriteAttribute, so how that
            // attribute is emitted is decided there.
            attrValue = macroValue;
            DrawingNamespaceDefinitionBase.WriteMacroAttribute(partManager, attrValue);
            attrValue = altTextValue;
            partManager.XmlWriteManager.WriteAttribute(altText_Attribute, attrValue);
            attrValue = linkedCellValue;
            partManager.XmlWriteManager.WriteAttribute(linkedCell_Attribute, attrValue);
            attrValue = listFillRangeValue;
            partManager.XmlWriteManager.WriteAttribute(listFillRange_Attribute, attrValue);
            // Unlike the booleans, cf is not compared with its "pict" default, so it is passed to
            // WriteAttribute even when it equals the default.
            attrValue = cfValue;
            partManager.XmlWriteManager.WriteAttribute(cf_Attribute, attrValue);
            attrValue = idValue;
            partManager.XmlWriteManager.WriteAttribute("http://purl.oclc.org/ooxml/officeDocument/relationships/id", attrValue);
        }

        #endregion

        #region controls element

        /// <summary>
        /// The controls element carries no attributes, so there is nothing to read. Because of the
        /// Conditional attribute, calls to this method remain only in builds that define DEBUG.
        /// </summary>
        [Conditional("DEBUG")]
        public static void ReadControlsElement(XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Only opens the element, with no attributes.
        /// </summary>
        public static void WriteControlsElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(controls);
        }

        #endregion

        #region customChartSheetView element

        /// <summary>
        /// guid starts as the default ST_Guid, so an element lacking a guid attribute reads as that
        /// value. scale starts at defaultIterateCountValue, the same constant the writer compares
        /// against, so an omitted scale reads back as the value the writer chose to leave out.
        /// </summary>
        public static void ReadCustomChartSheetViewElement(XmlPartManagerBase partManager, out ST_Guid guidValue, out uint scaleValue, out ST_SheetState stateValue, out bool zoomToFitValue)
        {
            guidValue = default;
            scaleValue = defaultIterateCountValue;
            stateValue = ST_SheetState.visible;
            zoomToFitValue = false;
            foreach (var entry in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (entry.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case guid_Attribute:
                        // ST_Guid.Parse turns the attribute text into the guid type that the
                        // writer later turns back into text with ToString.
                        guidValue = ST_Guid.Parse(entry.Value);
                        break;
                    case scale_Attribute:
                        scaleValue = uint.Parse(entry.Value, CultureInfo.InvariantCulture);
                        break;
                    case state_Attribute:
                        // The value set before the loop is passed in with the attribute text, and
                        // the returned enum replaces it.
                        stateValue = ParseAttributeEnumValue(entry.Value, stateValue);
                        break;
                    case zoomToFit_Attribute:
                        zoomToFitValue = ST_OnOff.ParseBool(entry.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// guid has no default and is written on every call. scale is compared with
        /// defaultIterateCountValue rather than with the literal 100 of its optional parameter.
        /// zoomToFit is written only when true, mirroring the reader's false default.
        /// </summary>
        public static void WriteCustomChartSheetViewElement(XmlPartManagerBase partManager, ST_Guid guidValue, uint scaleValue = 100, ST_SheetState stateValue = ST_SheetState.visible, bool zoomToFitValue = false)
        {
            partManager.XmlWriteManager.WriteStartElement(customSheetView);
            string attrValue = guidValue.ToString();
            partManager.XmlWriteManager.WriteAttribute(guid_Attribute, attrValue);
            if (scaleValue != defaultIterateCountValue)
            {
                attrValue = scaleValue.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(scale_Attribute, attrValue);
            }
            // state is left out when it equals the enum's default value. Any other sheet state is
            // turned into its attribute text by GetEnumAttributeString.
            if (stateValue != default(ST_SheetState))
            {
                attrValue = GetEnumAttributeString(stateValue);
                partManager.XmlWriteManager.WriteAttribute(state_Attribute, attrValue);
            }
            if (zoomToFitValue)
            {
                attrValue = ST_OnOff.ToString(zoomToFitValue);
                partManager.XmlWriteManager.WriteAttribute(zoomToFit_Attribute, attrValue);
            }
        }

        #endregion

        #region customFilter element

        /// <summary>
        /// operator starts as equal and val as null. The writer also uses equal as its test for
        /// leaving operator out, so a filter written with equal reads back as equal.
        /// </summary>
        public static void ReadCustomFilterElement(XmlPartManagerBase partManager, out string valValue, out ST_FilterOperator operatorValue)
        {
            operatorValue = ST_FilterOperator.equal;
            valValue = null;
            foreach (var entry in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (entry.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case operator_Attribute:
                        operatorValue = ParseAttributeEnumValue(entry.Value, operatorValue);
                        break;
                    case val_Attribute:
                        valValue = entry.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// val is written on every call, but operator is written only when it is not equal. For
        /// example, an equality filter on 5 produces only val="5", while a filter with any other
        /// operator gets both attributes.
        /// </summary>
        public static void WriteCustomFilterElement(XmlPartManagerBase partManager, string valValue, ST_FilterOperator operatorValue = ST_FilterOperator.equal)
        {
            partManager.XmlWriteManager.WriteStartElement(customFilter);
            string attrValue;
            if (operatorValue != ST_FilterOperator.equal)
            {
                attrValue = GetEnumAttributeString(operatorValue);
                partManager.XmlWriteManager.WriteAttribute(operator_Attribute, attrValue);
            }
            attrValue = valValue;
            partManager.XmlWriteManager.WriteAttribute(val_Attribute, attrValue);
        }

        #endregion

        #region customFilters element

        /// <summary>
        /// Looks up the single and attribute through GetOnlyAttributeValue instead of looping over
        /// all attributes. A null result means the attribute is absent and gives false. Otherwise
        /// the text is parsed with ST_OnOff.ParseBool.
        /// </summary>
        public static void ReadCustomFiltersElement(XmlPartManagerBase partManager, out bool andValue)
        {
            string attrValue = partManager.GetOnlyAttributeValue(and_Attribute);
            if (attrValue == null)
            {
                andValue = false;
                return;
            }

            andValue = ST_OnOff.ParseBool(attrValue);
        }

        /// <summary>
        /// and is written only when true. A false value is left out because the reader already
        /// treats a missing attribute as false.
        /// </summary>
        public static void WriteCustomFiltersElement(XmlPartManagerBase partManager, bool andValue = false)
        {
            partManager.XmlWriteManager.WriteStartElement(customFilters);
            if (andValue)
            {
                string attrValue = ST_OnOff.ToString(andValue);
                partManager.XmlWriteManager.WriteAttribute(and_Attribute, attrValue);
            }
        }

        #endregion

        #region customSheetView element

        /// <summary>
        /// Sets twenty out values before the loop. Most booleans start false, but showGridLines,
        /// showRowCol, outlineSymbols, zeroValues and showRuler start true. state starts visible,
        /// view starts normal, and topLeftCell starts null.
        /// </summary>
        public static void ReadCustomSheetViewElement(XmlPartManagerBase partManager, out ST_Guid guidValue, out uint scaleValue, out uint colorIdValue, out bool showPageBreaksValue, out bool showFormulasValue, out bool showGridLinesValue, out bool showRowColValue, out bool outlineSymbolsValue, out bool zeroValuesValue, out bool fitToPageValue, out bool printAreaValue, out bool filterValue, out bool showAutoFilterValue, out bool hiddenRowsValue, out bool hiddenColumnsValue, out ST_SheetState stateValue, out bool filterUniqueValue, out ST_SheetViewType viewValue, out bool showRulerValue, out string topLeftCellValue)
        {
            guidValue = default;
            // scale is seeded from the same constant that the writer uses to decide whether to
            // omit scale, which keeps an omitted scale stable across a write and a later read.
            scaleValue = defaultIterateCountValue;
            // colorId starts at 64, the same literal the writer compares against before emitting
            // colorId.
            colorIdValue = 64;
            showPageBreaksValue = false;
            showFormulasValue = false;
            showGridLinesValue = true;
            showRowColValue = true;
            outlineSymbolsValue = true;
            zeroValuesValue = true;
            fitToPageValue = false;
            printAreaValue = false;
            filterValue = false;
            showAutoFilterValue = false;
            hiddenRowsValue = false;
            hiddenColumnsValue = false;
            stateValue = ST_SheetState.visible;
            filterUniqueValue = false;
            viewValue = ST_SheetViewType.normal;
            showRulerValue = true;
            topLeftCellValue = null;
            foreach (var entry in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (entry.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case guid_Attribute:
                        guidValue = ST_Guid.Parse(entry.Value);
                        break;
                    case scale_Attribute:
                        scaleValue = uint.Parse(entry.Value, CultureInfo.InvariantCulture);
                        break;
                    case colorId_Attribute:
                        // colorId and scale both use uint.Parse with the invariant culture.
                        // Negative, non-numeric or out-of-range text throws instead of falling
                        // back to the default.
                        colorIdValue = uint.Parse(entry.Value, CultureInfo.InvariantCulture);
                        break;
                    case showPageBreaks_Attribute:
                        showPageBreaksValue = ST_OnOff.ParseBool(entry.Value);
                        break;
                    case showFormulas_Attribute:
                        showFormulasValue = ST_OnOff.ParseBool(entry.Value);
                        break;
                    case showGridLines_Attribute:
                        showGridLinesValue = ST_OnOff.ParseBool(entry.Value);
                        break;
                    case showRowCol_Attribute:
                        showRowColValue = ST_OnOff.ParseBool(entry.Value);
                        break;
                    case outlineSymbols_Attribute:
                        outlineSymbolsValue = ST_OnOff.ParseBool(entry.Value);
                        break;
                    case zeroValues_Attribute:
                        zeroValuesValue = ST_OnOff.ParseBool(entry.Value);
                        break;
                    case fitToPage_Attribute:
                        fitToPageValue = ST_OnOff.ParseBool(entry.Value);
                        break;
                    case printArea_Attribute:
                        printAreaValue = ST_OnOff.ParseBool(entry.Value);
                        break;
                    case filter_Attribute:
                        filterValue = ST_OnOff.ParseBool(entry.Value);
                        break;
                    case showAutoFilter_Attribute:
                        showAutoFilterValue = ST_OnOff.ParseBool(entry.Value);
                        break;
                    case hiddenRows_Attribute:
                        hiddenRowsValue = ST_OnOff.ParseBool(entry.Value);
                        break;
                    case hiddenColumns_Attribute:
                        hiddenColumnsValue = ST_OnOff.ParseBool(entry.Value);
                        break;
                    case state_Attribute:
                        // state and view both go through ParseAttributeEnumValue with their
                        // default values passed in, and the results replace those defaults.
                        stateValue = ParseAttributeEnumValue(entry.Value, stateValue);
                        break;
                    case filterUnique_Attribute:
                        filterUniqueValue = ST_OnOff.ParseBool(entry.Value);
                        break;
                    case view_Attribute:
                        viewValue = ParseAttributeEnumValue(entry.Value, viewValue);
                        break;
                    case showRuler_Attribute:
                        showRulerValue = ST_OnOff.ParseBool(entry.Value);
                        break;
                    case topLeftCell_Attribute:
                        topLeftCellValue = entry.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// guid is written on every call. Each other attribute except topLeftCell is written only
        /// when it differs from its default, so a view with every default becomes an element with
        /// just a guid attribute.
        /// </summary>
        public static void WriteCustomSheetViewElement(XmlPartManagerBase partManager, ST_Guid guidValue, uint scaleValue = 100, uint colorIdValue = 64, bool showPageBreaksValue = false, bool showFormulasValue = false, bool showGridLinesValue = true, bool showRowColValue = true, bool outlineSymbolsValue = true, bool zeroValuesValue = true, bool fitToPageValue = false, bool printAreaValue = false, bool filterValue = false, bool showAutoFilterValue = false, bool hiddenRowsValue = false, bool hiddenColumnsValue = false, ST_SheetState stateValue = ST_SheetState.visible, bool filterUniqueValue = false, ST_SheetViewType viewValue = ST_SheetViewType.normal, bool showRulerValue = true, string topLeftCellValue = null)
        {
            partManager.XmlWriteManager.WriteStartElement(customSheetView);
            string attrValue = guidValue.ToString();
            partManager.XmlWriteManager.WriteAttribute(guid_Attribute, attrValue);
            if (scaleValue != defaultIterateCountValue)
            {
                attrValue = scaleValue.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(scale_Attribute, attrValue);
            }
            // For example, colorId 10 writes colorId="10", while 64 writes nothing and reads back
            // as 64 through the reader's default.
            if (colorIdValue != 64)
            {
                attrValue = colorIdValue.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(colorId_Attribute, attrValue);
            }
            if (showPageBreaksValue)
            {
                attrValue = ST_OnOff.ToString(showPageBreaksValue);
                partManager.XmlWriteManager.WriteAttribute(showPageBreaks_Attribute, attrValue);
            }
            if (showFormulasValue)
            {
                attrValue = ST_OnOff.ToString(showFormulasValue);
                partManager.XmlWriteManager.WriteAttribute(showFormulas_Attribute, attrValue);
            }
            // showGridLines, showRowCol, outlineSymbols and zeroValues default to true, so each is
            // recorded only when it is false.
            if (!showGridLinesValue)
            {
                attrValue = ST_OnOff.ToString(showGridLinesValue);
                partManager.XmlWriteManager.WriteAttribute(showGridLines_Attribute, attrValue);
            }
            if (!showRowColValue)
            {
                attrValue = ST_OnOff.ToString(showRowColValue);
                partManager.XmlWriteManager.WriteAttribute(showRowCol_Attribute, attrValue);
            }
            if (!outlineSymbolsValue)
            {
                attrValue = ST_OnOff.ToString(outlineSymbolsValue);
                partManager.XmlWriteManager.WriteAttribute(outlineSymbols_Attribute, attrValue);
            }
            if (!zeroValuesValue)
            {
                attrValue = ST_OnOff.ToString(zeroValuesValue);
                partManager.XmlWriteManager.WriteAttribute(zeroValues_Attribute, attrValue);
            }
            if (fitToPageValue)
            {
                attrValue = ST_OnOff.ToString(fitToPageValue);
                partManager.XmlWriteManager.WriteAttribute(fitToPage_Attribute, attrValue);
            }
            if (printAreaValue)
            {
                attrValue = ST_OnOff.ToString(printAreaValue);
                partManager.XmlWriteManager.WriteAttribute(printArea_Attribute, attrValue);
            }
            if (filterValue)
            {
                attrValue = ST_OnOff.ToString(filterValue);
                partManager.XmlWriteManager.WriteAttribute(filter_Attribute, attrValue);
            }
            if (showAutoFilterValue)
            {
                attrValue = ST_OnOff.ToString(showAutoFilterValue);
                partManager.XmlWriteManager.WriteAttribute(showAutoFilter_Attribute, attrValue);
            }
            if (hiddenRowsValue)
            {
                attrValue = ST_OnOff.ToString(hiddenRowsValue);
                partManager.XmlWriteManager.WriteAttribute(hiddenRows_Attribute, attrValue);
            }
            if (hiddenColumnsValue)
            {
                attrValue = ST_OnOff.ToString(hiddenColumnsValue);
                partManager.XmlWriteManager.WriteAttribute(hiddenColumns_Attribute, attrValue);
            }
            // state and view are compared with their enum types' default values rather than with a
            // named member, and only other values are written as text.
            if (stateValue != default(ST_SheetState))
            {
                attrValue = GetEnumAttributeString(stateValue);
                partManager.XmlWriteManager.WriteAttribute(state_Attribute, attrValue);
            }
            if (filterUniqueValue)
            {
                attrValue = ST_OnOff.ToString(filterUniqueValue);
                partManager.XmlWriteManager.WriteAttribute(filterUnique_Attribute, attrValue);
            }
            if (viewValue != default(ST_SheetViewType))
            {
                attrValue = GetEnumAttributeString(viewValue);
                partManager.XmlWriteManager.WriteAttribute(view_Attribute, attrValue);
            }
            // showRuler defaults to true, so it is written only when the ruler is hidden.
            if (!showRulerValue)
            {
                attrValue = ST_OnOff.ToString(showRulerValue);
                partManager.XmlWriteManager.WriteAttribute(showRuler_Attribute, attrValue);
            }
            // topLeftCell has no default check, and the value is passed to WriteAttribute as it
            // is, including null.
            attrValue = topLeftCellValue;
            partManager.XmlWriteManager.WriteAttribute(topLeftCell_Attribute, attrValue);
        }

        #endregion

        #region customSheetViews element

        /// <summary>
        /// The customSheetViews element has no attributes to read. Because of the Conditional
        /// attribute, calls to this method remain only in builds that define DEBUG.
        /// </summary>
        [Conditional("DEBUG")]
        public static void ReadCustomSheetViewsElement(XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Only opens the element, with no attributes.
        /// </summary>
        public static void WriteCustomSheetViewsElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(customSheetViews);
        }

        #endregion
    }
}
