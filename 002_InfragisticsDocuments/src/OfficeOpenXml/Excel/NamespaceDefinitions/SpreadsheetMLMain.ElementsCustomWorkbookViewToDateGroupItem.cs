/*
 * Reads and writes the attributes of SpreadsheetML custom workbook view, custom workbook views,
 * data bar, data validation and data validations elements, and reads date group item elements.
 * Each reader first seeds every out parameter with the value that stands when its attribute is
 * absent. It then walks the current element's attributes from XmlReadManager, matches each one by
 * its strict qualified name, and parses the text with the invariant culture. Each writer opens its
 * element through XmlWriteManager and then writes attributes, skipping values that equal the
 * reader's seed, so an omitted attribute reads back as the same value. No writer here ends the
 * element it starts.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Packaging;
namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
    internal sealed partial class SpreadsheetMLMain
        : XmlNamespaceDefinitionBase
    {
        #region Methods

        #region Static Methods

        #region Read Excel Custom Workbook View Element

        /// <summary>
        /// Fills every out parameter from the current customWorkbookView element. Unlike the
        /// optional ones, name, guid, activeSheetId, windowWidth and windowHeight are always
        /// emitted by WriteCustomWorkbookViewElement. If they are missing on read, they come back
        /// as null or zero rather than raising an error.
        /// </summary>
        public static void ReadCustomWorkbookViewElement(XmlPartManagerBase partManager, out string nameValue, out ST_Guid guidValue, out uint activeSheetIdValue, out uint windowWidthValue, out uint windowHeightValue, out bool autoUpdateValue, out System.Nullable<uint> mergeIntervalValue, out bool changesSavedWinValue, out bool onlySyncValue, out bool personalViewValue, out bool includePrintSettingsValue, out bool includeHiddenRowColValue, out bool maximizedValue, out bool minimizedValue, out bool showHorizontalScrollValue, out bool showVerticalScrollValue, out bool showSheetTabsValue, out int xWindowValue, out int yWindowValue, out uint tabRatioValue, out bool showFormulaBarValue, out bool showStatusbarValue, out ST_Comments showCommentsValue, out ST_Objects showObjectsValue)
        {
            #region Parse Attributes

            // The seeds are not all default: the true seeds, commIndicator and all match the cases
            // in which WriteCustomWorkbookViewElement leaves the attribute out. This lets a
            // written element that omits, say, showSheetTabs read back as true instead of false.
            nameValue = default;
            guidValue = default;
            autoUpdateValue = default;
            mergeIntervalValue = default;
            changesSavedWinValue = default;
            onlySyncValue = default;
            personalViewValue = default;
            includePrintSettingsValue = true;
            includeHiddenRowColValue = true;
            maximizedValue = default;
            minimizedValue = default;
            showHorizontalScrollValue = true;
            showVerticalScrollValue = true;
            showSheetTabsValue = true;
            xWindowValue = default;
            yWindowValue = default;
            windowWidthValue = default;
            windowHeightValue = default;
            // The tab ratio is seeded from defaultTabRatioValue, the same constant the writer
            // compares against before omitting the attribute.
            tabRatioValue = defaultTabRatioValue;
            activeSheetIdValue = default;
            showFormulaBarValue = true;
            showStatusbarValue = true;
            showCommentsValue = ST_Comments.commIndicator;
            showObjectsValue = ST_Objects.all;
            // The switch has no default case, so attributes with unrecognized names are skipped.
            // If the same name appears twice, the later assignment wins.
            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                // The name is resolved through DocumentManager before matching, so the case labels
                // compare against the *_Attribute constants rather than the raw prefix written in
                // the file.
                switch (attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case name_Attribute:
                        nameValue = attributeValue.Value;
                        break;
                    case guid_Attribute:
                        guidValue = ST_Guid.Parse(attributeValue.Value);
                        break;
                    case autoUpdate_Attribute:
                        autoUpdateValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case mergeInterval_Attribute:
                        // mergeInterval is nullable, so an absent attribute stays null and is not
                        // confused with an explicit "0". uint.Parse throws FormatException on text
                        // such as "abc" and OverflowException on "-1".
                        mergeIntervalValue = uint.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case changesSavedWin_Attribute:
                        changesSavedWinValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case onlySync_Attribute:
                        onlySyncValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case personalView_Attribute:
                        personalViewValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case includePrintSettings_Attribute:
                        includePrintSettingsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case includeHiddenRowCol_Attribute:
                        includeHiddenRowColValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case maximized_Attribute:
                        maximizedValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case minimized_Attribute:
                        minimizedValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case showHorizontalScroll_Attribute:
                        showHorizontalScrollValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case showVerticalScroll_Attribute:
                        showVerticalScrollValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case showSheetTabs_Attribute:
                        showSheetTabsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case xWindow_Attribute:
                        // xWindow and yWindow are signed here, so a value such as "-120" parses to
                        // -120. The xWindow of dataValidations is a uint and would throw on the
                        // same text.
                        xWindowValue = int.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case yWindow_Attribute:
                        yWindowValue = int.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case windowWidth_Attribute:
                        // Width and height are unsigned. A text like "-5" throws OverflowException
                        // instead of being clamped.
                        windowWidthValue = uint.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case windowHeight_Attribute:
                        windowHeightValue = uint.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case tabRatio_Attribute:
                        tabRatioValue = uint.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case activeSheetId_Attribute:
                        activeSheetIdValue = uint.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case showFormulaBar_Attribute:
                        showFormulaBarValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case showStatusbar_Attribute:
                        showStatusbarValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case showComments_Attribute:
                        // The seed already held in showCommentsValue is passed in along with the
                        // attribute text. showObjects is handled the same way two cases below.
                        showCommentsValue = ParseAttributeEnumValue<ST_Comments>(attributeValue.Value, showCommentsValue);
                        break;
                    case showObjects_Attribute:
                        showObjectsValue = ParseAttributeEnumValue<ST_Objects>(attributeValue.Value, showObjectsValue);
                        break;
                }
            }

            #endregion //Parse Attributes
        }

        #endregion //Read Excel Custom Workbook View Element
        #region Write Excel Custom Workbook View Element

        /// <summary>
        /// Writes one customWorkbookView element. The optional parameter defaults equal the
        /// reader's seeds, so callers only need to name values that differ. name, guid,
        /// windowWidth, windowHeight and activeSheetId are written on every call, while every other
        /// attribute appears only when it departs from its default.
        /// </summary>
        public static void WriteCustomWorkbookViewElement(XmlPartManagerBase partManager, string nameValue, ST_Guid guidValue, uint activeSheetIdValue, uint windowWidthValue, uint windowHeightValue, bool autoUpdateValue = false, System.Nullable<uint> mergeIntervalValue = default, bool changesSavedWinValue = false, bool onlySyncValue = false, bool personalViewValue = false, bool includePrintSettingsValue = true, bool includeHiddenRowColValue = true, bool maximizedValue = false, bool minimizedValue = false, bool showHorizontalScrollValue = true, bool showVerticalScrollValue = true, bool showSheetTabsValue = true, int xWindowValue = 0, int yWindowValue = 0, uint tabRatioValue = 600U, bool showFormulaBarValue = true, bool showStatusbarValue = true, ST_Comments showCommentsValue = ST_Comments.commIndicator, ST_Objects showObjectsValue = ST_Objects.all)
        {
            #region Write Start Element

            // The start element must be written before any attribute call, because WriteAttribute
            // is called with only a name and value and has nothing else to attach them to.
            partManager.XmlWriteManager.WriteStartElement(customWorkbookView);

            #endregion //Write Start Element
            #region Write Attributes

            {
                // name is handed to WriteAttribute without a null check. What a null name produces
                // therefore depends on WriteAttribute.
                string value = nameValue;
                partManager.XmlWriteManager.WriteAttribute(name_Attribute, value);
            }
            {
                string value = guidValue.ToString();
                partManager.XmlWriteManager.WriteAttribute(guid_Attribute, value);
            }
            // Flags whose default is false are written only when true. For example,
            // autoUpdateValue false leaves the attribute out, and true writes ST_OnOff's text for
            // true.
            if (autoUpdateValue == true)
            {
                string value = ST_OnOff.ToString(autoUpdateValue);
                partManager.XmlWriteManager.WriteAttribute(autoUpdate_Attribute, value);
            }
            // The test is on presence, not on zero. A mergeInterval of 0 is written as "0", and
            // only null omits the attribute, so presence survives a read and write pass.
            if (mergeIntervalValue.HasValue == true)
            {
                string value = mergeIntervalValue.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(mergeInterval_Attribute, value);
            }
            if (changesSavedWinValue == true)
            {
                string value = ST_OnOff.ToString(changesSavedWinValue);
                partManager.XmlWriteManager.WriteAttribute(changesSavedWin_Attribute, value);
            }
            if (onlySyncValue == true)
            {
                string value = ST_OnOff.ToString(onlySyncValue);
                partManager.XmlWriteManager.WriteAttribute(onlySync_Attribute, value);
            }
            if (personalViewValue == true)
            {
                string value = ST_OnOff.ToString(personalViewValue);
                partManager.XmlWriteManager.WriteAttribute(personalView_Attribute, value);
            }
            // The test is inverted for flags whose default is true. includePrintSettings is
            // written only when false, because an absent attribute reads back as true.
            if (includePrintSettingsValue == false)
            {
                string value = ST_OnOff.ToString(includePrintSettingsValue);
                partManager.XmlWriteManager.WriteAttribute(includePrintSettings_Attribute, value);
            }
            if (includeHiddenRowColValue == false)
            {
                string value = ST_OnOff.ToString(includeHiddenRowColValue);
                partManager.XmlWriteManager.WriteAttribute(includeHiddenRowCol_Attribute, value);
            }
            if (maximizedValue == true)
            {
                string value = ST_OnOff.ToString(maximizedValue);
                partManager.XmlWriteManager.WriteAttribute(maximized_Attribute, value);
            }
            if (minimizedValue == true)
            {
                string value = ST_OnOff.ToString(minimizedValue);
                partManager.XmlWriteManager.WriteAttribute(minimized_Attribute, value);
            }
            if (showHorizontalScrollValue == false)
            {
                string value = ST_OnOff.ToString(showHorizontalScrollValue);
                partManager.XmlWriteManager.WriteAttribute(showHorizontalScroll_Attribute, value);
            }
            if (showVerticalScrollValue == false)
            {
                string value = ST_OnOff.ToString(showVerticalScrollValue);
                partManager.XmlWriteManager.WriteAttribute(showVerticalScroll_Attribute, value);
            }
            if (showSheetTabsValue == false)
            {
                string value = ST_OnOff.ToString(showSheetTabsValue);
                partManager.XmlWriteManager.WriteAttribute(showSheetTabs_Attribute, value);
            }
            // Zero is the omitted value for both window offsets. xWindowValue -120 is written as
            // "-120", while 0 writes nothing and reads back as 0.
            if (xWindowValue != 0)
            {
                string value = xWindowValue.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(xWindow_Attribute, value);
            }
            if (yWindowValue != 0)
            {
                string value = yWindowValue.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(yWindow_Attribute, value);
            }
            {
                // Window width and height are written even when zero. Reading them back therefore
                // gives the same number whether or not the attribute was present.
                string value = windowWidthValue.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(windowWidth_Attribute, value);
            }
            {
                string value = windowHeightValue.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(windowHeight_Attribute, value);
            }
            // The attribute is skipped when the ratio equals defaultTabRatioValue, which is the
            // reader's seed. Any other value, for example 250, is written as "250".
            if (tabRatioValue != defaultTabRatioValue)
            {
                string value = tabRatioValue.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(tabRatio_Attribute, value);
            }
            {
                string value = activeSheetIdValue.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(activeSheetId_Attribute, value);
            }
            if (showFormulaBarValue == false)
            {
                string value = ST_OnOff.ToString(showFormulaBarValue);
                partManager.XmlWriteManager.WriteAttribute(showFormulaBar_Attribute, value);
            }
            if (showStatusbarValue == false)
            {
                string value = ST_OnOff.ToString(showStatusbarValue);
                partManager.XmlWriteManager.WriteAttribute(showStatusbar_Attribute, value);
            }
            // Enum attributes are omitted at their seed values, commIndicator and all. Other
            // members are turned into attribute text by GetEnumAttributeString.
            if (showCommentsValue != ST_Comments.commIndicator)
            {
                string value = GetEnumAttributeString(showCommentsValue);
                partManager.XmlWriteManager.WriteAttribute(showComments_Attribute, value);
            }
            if (showObjectsValue != ST_Objects.all)
            {
                string value = GetEnumAttributeString(showObjectsValue);
                partManager.XmlWriteManager.WriteAttribute(showObjects_Attribute, value);
            }

            #endregion //Write Attributes
        }

        #endregion //Write Excel Custom Workbook View Element
        #region Read Excel Custom Workbook Views Element

        /// <summary>
        /// The Conditional attribute keeps calls to this method only in builds that define DEBUG.
        /// Its body is empty, so it reads no attributes of the customWorkbookViews element.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        public static void ReadCustomWorkbookViewsElement(XmlPartManagerBase partManager)
        {
        }

        #endregion //Read Excel Custom Workbook Views Element
        #region Write Excel Custom Workbook Views Element

        /// <summary>
        /// Opens the customWorkbookViews element and writes no attributes. Whatever the caller
        /// writes next goes inside the still-open element.
        /// </summary>
        public static void WriteCustomWorkbookViewsElement(XmlPartManagerBase partManager)
        {
            #region Write Start Element

            partManager.XmlWriteManager.WriteStartElement(customWorkbookViews);

            #endregion //Write Start Element
        }

        #endregion //Write Excel Custom Workbook Views Element
        #region Read Data Bar Element

        /// <summary>
        /// All three outputs are nullable, so an absent attribute stays null and the caller can
        /// tell it apart from 0 or false. The out parameters list maxLength before minLength, while
        /// WriteDatabarElement takes minLength first, so callers using positional arguments must
        /// match them by name.
        /// </summary>
        public static void ReadDatabarElement(XmlPartManagerBase partManager, out System.Nullable<uint> maxLength, out System.Nullable<uint> minLength, out System.Nullable<bool> showValue)
        {
            #region Parse Attributes

            minLength = default;
            maxLength = default;
            showValue = default;
            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case minLength_Attribute:
                        // The lengths parse as uint. "10" gives 10, while "-1" or "4294967296"
                        // throws OverflowException.
                        minLength = uint.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case maxLength_Attribute:
                        maxLength = uint.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case showValue_Attribute:
                        // The bool from ParseBool is stored into a nullable, so any showValue
                        // attribute that is present, even one that reads as false, makes HasValue
                        // true.
                        showValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                }
            }

            #endregion //Parse Attributes
        }

        #endregion //Read Data Bar Element
        #region Write Data Bar Element

        /// <summary>
        /// Each attribute is written only when its nullable has a value. Null omits it, while an
        /// explicit 0 or false is still written, so this mirrors ReadDatabarElement's null seeds.
        /// </summary>
        public static void WriteDatabarElement(XmlPartManagerBase partManager, System.Nullable<uint> minLength, System.Nullable<uint> maxLength, System.Nullable<bool> showValue)
        {
            #region Write Start Element

            partManager.XmlWriteManager.WriteStartElement(dataBar);

            #endregion //Write Start Element
            #region Write Attributes

            if (minLength.HasValue == true)
            {
                string value = minLength.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(minLength_Attribute, value);
            }
            if (maxLength.HasValue == true)
            {
                string value = maxLength.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(maxLength_Attribute, value);
            }
            if (showValue.HasValue == true)
            {
                string value = ST_OnOff.ToString(showValue.Value);
                partManager.XmlWriteManager.WriteAttribute(showValue_Attribute, value);
            }

            #endregion //Write Attributes
        }

        #endregion //Write Data Bar Element
        #region Read Excel Data Validation Element

        /// <summary>
        /// Reads a dataValidation element with sqref returned as a list. The text is read by the
        /// string overload, and then the sqref string is turned into a list.
        /// </summary>
        public static void ReadDataValidationElement(XmlPartManagerBase partManager, out List<string> sqrefValue, out ST_DataValidationType typeValue, out ST_DataValidationErrorStyle errorStyleValue, out ST_DataValidationImeMode imeModeValue, out ST_DataValidationOperator operatorValue, out bool allowBlankValue, out bool showDropDownValue, out bool showInputMessageValue, out bool showErrorMessageValue, out string errorTitleValue, out string errorValue, out string promptTitleValue, out string promptValue)
        {
            #region Parse Attributes

            string splitSqrefValue;
            // splitSqrefValue is declared as string, so this call binds to the string overload
            // below rather than calling this method again.
            ReadDataValidationElement(partManager, out splitSqrefValue, out typeValue, out errorStyleValue, out imeModeValue, out operatorValue, out allowBlankValue, out showDropDownValue, out showInputMessageValue, out showErrorMessageValue, out errorTitleValue, out errorValue, out promptTitleValue, out promptValue);

            #endregion //Parse Attributes
            #region Split Attributes

            {
                // ParseList is given an identity selector, so each item of the sqref text is kept
                // as the same string.
                sqrefValue = ParseList(splitSqrefValue, (item) => { return item; });
            }

            #endregion //Split Attributes
        }

        #endregion //Read Excel Data Validation Element
        #region Write Excel Data Validation Element

        /// <summary>
        /// Joins the sqref list with single spaces and passes everything else through. For example,
        /// ["A1:B2", "D4"] becomes "A1:B2 D4". A null list gives a null string instead of throwing.
        /// </summary>
        public static void WriteDataValidationElement(XmlPartManagerBase partManager, List<string> sqrefValue, ST_DataValidationType typeValue = ST_DataValidationType.none, ST_DataValidationErrorStyle errorStyleValue = ST_DataValidationErrorStyle.stop, ST_DataValidationImeMode imeModeValue = ST_DataValidationImeMode.noControl, ST_DataValidationOperator operatorValue = ST_DataValidationOperator.between, bool allowBlankValue = false, bool showDropDownValue = false, bool showInputMessageValue = false, bool showErrorMessageValue = false, string errorTitleValue = null, string errorValue = null, string promptTitleValue = null, string promptValue = null)
        {
            #region Call Delegate Overload

            string str_SqrefValue;
            {
                str_SqrefValue = sqrefValue == null ? null : string.Join(" ", sqrefValue);
            }

            // str_SqrefValue is typed string, so overload resolution picks the string writer below
            // instead of this list overload.
            WriteDataValidationElement(partManager, str_SqrefValue, typeValue, errorStyleValue, imeModeValue, operatorValue, allowBlankValue, showDropDownValue, showInputMessageValue, showErrorMessageValue, errorTitleValue, errorValue, promptTitleValue, promptValue);

            #endregion //Call Delegate Overload
        }

        #region Read Excel Data Validation Element

        /// <summary>
        /// Reads the dataValidation attributes with sqref kept as raw text. Every output is seeded
        /// with its default: enums get their zero value, the four flags false, and the text
        /// attributes null.
        /// </summary>
        public static void ReadDataValidationElement(XmlPartManagerBase partManager, out string sqrefValue, out ST_DataValidationType typeValue, out ST_DataValidationErrorStyle errorStyleValue, out ST_DataValidationImeMode imeModeValue, out ST_DataValidationOperator operatorValue, out bool allowBlankValue, out bool showDropDownValue, out bool showInputMessageValue, out bool showErrorMessageValue, out string errorTitleValue, out string errorValue, out string promptTitleValue, out string promptValue)
        {
            #region Parse Attributes

            sqrefValue = default;
            typeValue = default;
            errorStyleValue = default;
            imeModeValue = default;
            operatorValue = default;
            allowBlankValue = default;
            showDropDownValue = default;
            showInputMessageValue = default;
            showErrorMessageValue = default;
            errorTitleValue = default;
            errorValue = default;
            promptTitleValue = default;
            promptValue = default;
            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                // As in the other readers, unknown names fall through the switch, and a repeated
                // attribute keeps its last value.
                switch (attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case sqref_Attribute:
                        sqrefValue = attributeValue.Value;
                        break;
                    case type_Attribute:
                        // The enum parser receives the value held so far, which is the default
                        // seed unless the type attribute was already read.
                        typeValue = ParseAttributeEnumValue<ST_DataValidationType>(attributeValue.Value, typeValue);
                        break;
                    case errorStyle_Attribute:
                        errorStyleValue = ParseAttributeEnumValue<ST_DataValidationErrorStyle>(attributeValue.Value, errorStyleValue);
                        break;
                    case imeMode_Attribute:
                        imeModeValue = ParseAttributeEnumValue<ST_DataValidationImeMode>(attributeValue.Value, imeModeValue);
                        break;
                    case operator_Attribute:
                        operatorValue = ParseAttributeEnumValue<ST_DataValidationOperator>(attributeValue.Value, operatorValue);
                        break;
                    case allowBlank_Attribute:
                        allowBlankValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case showDropDown_Attribute:
                        showDropDownValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case showInputMessage_Attribute:
                        showInputMessageValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case showErrorMessage_Attribute:
                        showErrorMessageValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case errorTitle_Attribute:
                        errorTitleValue = attributeValue.Value;
                        break;
                    case error_Attribute:
                        errorValue = attributeValue.Value;
                        break;
                    case promptTitle_Attribute:
                        promptTitleValue = attributeValue.Value;
                        break;
                    case prompt_Attribute:
                        promptValue = attributeValue.Value;
                        break;
                }
            }

            #endregion //Parse Attributes
        }

        #endregion //Read Excel Data Validation Element
        #region Write Excel Data Validation Element

        /// <summary>
        /// Writes one dataValidation element. sqref and the four text attributes errorTitle, error,
        /// promptTitle and prompt are passed to WriteAttribute on every call. The four enum
        /// attributes are skipped at none, stop, noControl and between, and the four flags are
        /// skipped when false.
        /// </summary>
        public static void WriteDataValidationElement(XmlPartManagerBase partManager, string sqrefValue, ST_DataValidationType typeValue = ST_DataValidationType.none, ST_DataValidationErrorStyle errorStyleValue = ST_DataValidationErrorStyle.stop, ST_DataValidationImeMode imeModeValue = ST_DataValidationImeMode.noControl, ST_DataValidationOperator operatorValue = ST_DataValidationOperator.between, bool allowBlankValue = false, bool showDropDownValue = false, bool showInputMessageValue = false, bool showErrorMessageValue = false, string errorTitleValue = null, string errorValue = null, string promptTitleValue = null, string promptValue = null)
        {
            #region Write Start Element

            partManager.XmlWriteManager.WriteStartElement(dataValidation);

            #endregion //Write Start Element
            #region Write Attributes

            {
                string value = sqrefValue;
                // sqref is written unconditionally. If the list overload was handed a null list, a
                // null reaches WriteAttribute here.
                partManager.XmlWriteManager.WriteAttribute(sqref_Attribute, value);
            }
            // Each enum is compared with its parameter default, not with the reader's default
            // seed. Only a value other than none, stop, noControl or between produces an
            // attribute.
            if (typeValue != ST_DataValidationType.none)
            {
                string value = GetEnumAttributeString(typeValue);
                partManager.XmlWriteManager.WriteAttribute(type_Attribute, value);
            }
            if (errorStyleValue != ST_DataValidationErrorStyle.stop)
            {
                string value = GetEnumAttributeString(errorStyleValue);
                partManager.XmlWriteManager.WriteAttribute(errorStyle_Attribute, value);
            }
            if (imeModeValue != ST_DataValidationImeMode.noControl)
            {
                string value = GetEnumAttributeString(imeModeValue);
                partManager.XmlWriteManager.WriteAttribute(imeMode_Attribute, value);
            }
            if (operatorValue != ST_DataValidationOperator.between)
            {
                string value = GetEnumAttributeString(operatorValue);
                partManager.XmlWriteManager.WriteAttribute(operator_Attribute, value);
            }
            // The four flags default to false on both sides, so only true is written, and an
            // absent attribute reads back as false.
            if (allowBlankValue == true)
            {
                string value = ST_OnOff.ToString(allowBlankValue);
                partManager.XmlWriteManager.WriteAttribute(allowBlank_Attribute, value);
            }
            if (showDropDownValue == true)
            {
                string value = ST_OnOff.ToString(showDropDownValue);
                partManager.XmlWriteManager.WriteAttribute(showDropDown_Attribute, value);
            }
            if (showInputMessageValue == true)
            {
                string value = ST_OnOff.ToString(showInputMessageValue);
                partManager.XmlWriteManager.WriteAttribute(showInputMessage_Attribute, value);
            }
            if (showErrorMessageValue == true)
            {
                string value = ST_OnOff.ToString(showErrorMessageValue);
                partManager.XmlWriteManager.WriteAttribute(showErrorMessage_Attribute, value);
            }
            {
                // The text attributes go to WriteAttribute without a null check. A null title,
                // message or prompt is therefore handled however WriteAttribute treats null.
                string value = errorTitleValue;
                partManager.XmlWriteManager.WriteAttribute(errorTitle_Attribute, value);
            }
            {
                string value = errorValue;
                partManager.XmlWriteManager.WriteAttribute(error_Attribute, value);
            }
            {
                string value = promptTitleValue;
                partManager.XmlWriteManager.WriteAttribute(promptTitle_Attribute, value);
            }
            {
                string value = promptValue;
                partManager.XmlWriteManager.WriteAttribute(prompt_Attribute, value);
            }

            #endregion //Write Attributes
        }

        #endregion //Write Excel Data Validation Element

        #endregion //Write Excel Data Validation Element
        #region Read Data Validations Element

        /// <summary>
        /// Reads the dataValidations container. disablePrompts falls back to false, and xWindow,
        /// yWindow and count are nullable, so an absent attribute stays null.
        /// </summary>
        public static void ReadDataValidationsElement(XmlPartManagerBase partManager, out bool disablePromptsValue, out System.Nullable<uint> xWindowValue, out System.Nullable<uint> yWindowValue, out System.Nullable<uint> countValue)
        {
            #region Parse Attributes

            disablePromptsValue = default;
            xWindowValue = default;
            yWindowValue = default;
            countValue = default;
            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case disablePrompts_Attribute:
                        disablePromptsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case xWindow_Attribute:
                        // These window offsets are unsigned, unlike the int offsets of a custom
                        // workbook view. "-120" throws OverflowException here.
                        xWindowValue = uint.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case yWindow_Attribute:
                        yWindowValue = uint.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case count_Attribute:
                        // count is taken as written and is not compared with the number of
                        // dataValidation children that follow.
                        countValue = uint.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }

            #endregion //Parse Attributes
        }

        #endregion //Read Data Validations Element
        #region Write Data Validations Element

        /// <summary>
        /// Writes the dataValidations start element. disablePrompts appears only when true, and
        /// each nullable appears only when it has a value, so an explicit count of 0 is still
        /// written as "0".
        /// </summary>
        public static void WriteDataValidationsElement(XmlPartManagerBase partManager, bool disablePromptsValue = false, System.Nullable<uint> xWindowValue = default, System.Nullable<uint> yWindowValue = default, System.Nullable<uint> countValue = default)
        {
            #region Write Start Element

            partManager.XmlWriteManager.WriteStartElement(dataValidations);

            #endregion //Write Start Element
            #region Write Attributes

            if (disablePromptsValue == true)
            {
                string value = ST_OnOff.ToString(disablePromptsValue);
                partManager.XmlWriteManager.WriteAttribute(disablePrompts_Attribute, value);
            }
            if (xWindowValue.HasValue == true)
            {
                string value = xWindowValue.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(xWindow_Attribute, value);
            }
            if (yWindowValue.HasValue == true)
            {
                string value = yWindowValue.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(yWindow_Attribute, value);
            }
            if (countValue.HasValue == true)
            {
                string value = countValue.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(count_Attribute, value);
            }

            #endregion //Write Attributes
        }

        #endregion //Write Data Validations Element
        #region Read Date Group Item Element

        /// <summary>
        /// Reads a dateGroupItem element. yearValue is a plain ushort, so a missing year reads as
        /// 0. The finer parts are nullable, so a missing month, day, hour, minute or second stays
        /// null, and the caller can see how deep the item goes.
        /// </summary>
        public static void ReadDateGroupItemElement(XmlPartManagerBase partManager, out ST_DateTimeGrouping dateTimeGroupingValue, out ushort yearValue, out System.Nullable<ushort> monthValue, out System.Nullable<ushort> dayValue, out System.Nullable<ushort> hourValue, out System.Nullable<ushort> minuteValue, out System.Nullable<ushort> secondValue)
        {
            #region Parse Attributes

            yearValue = default;
            monthValue = default;
            dayValue = default;
            hourValue = default;
            minuteValue = default;
            secondValue = default;
            // The grouping seed is year, so an element without dateTimeGrouping is treated as a
            // year-level item.
            dateTimeGroupingValue = ST_DateTimeGrouping.year;
            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case year_Attribute:
                        // ushort.Parse accepts 0 to 65535, and "70000" throws OverflowException.
                        // No calendar range is checked, so a month of "13" or an hour of "99" is
                        // returned unchanged.
                        yearValue = ushort.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case month_Attribute:
                        monthValue = ushort.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case day_Attribute:
                        dayValue = ushort.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case hour_Attribute:
                        hourValue = ushort.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case minute_Attribute:
                        minuteValue = ushort.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case second_Attribute:
                        secondValue = ushort.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case dateTimeGrouping_Attribute:
                        // The grouping parser is handed the year seed along with the attribute
                        // text, so the result still rests on that seed when the attribute is
                        // present.
                        dateTimeGroupingValue = ParseAttributeEnumValue<ST_DateTimeGrouping>(attributeValue.Value, dateTimeGroupingValue);
                        break;
                }
            }

            #endregion //Parse Attributes
        }

        #endregion //Read Date Group Item Element

        #endregion //Static Methods

        #endregion //Methods
    }
}
