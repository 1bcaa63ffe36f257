/*
 * Reads and writes the attributes of a group of SpreadsheetML elements: conditional-format rules
 * and their value objects, chartsheet root, view, properties and protection, column breaks and
 * column definitions, colours and colour filters, and comments. Each reader first sets every out
 * value to a default, then walks the current element's attributes and overwrites only the ones it
 * recognises, ignoring unknown attributes. Each writer opens an element through XmlWriteManager,
 * writes attributes in a fixed order and leaves the element open for the caller to fill and close.
 * Most writers skip a value equal to the reader's default, so it reads back unchanged. Readers
 * marked Conditional("DEBUG") have empty bodies, and several pairs hand their element name to
 * shared CT_ helpers.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
    sealed internal partial class SpreadsheetMLMain : XmlNamespaceDefinitionBase
    {
		/// <summary>
		/// Writes a cfRule-shaped element under whatever name the caller passes, so one writer
		/// serves more than one element name. Non-nullable arguments use a sentinel (priority 0,
		/// stopIfTrue false) to mean "omit", while nullable arguments are omitted only when null.
		/// When a nullable value is set, it is written even if it is false. No reader for this
		/// element is defined here, so the defaults that match these omissions live elsewhere.
		/// </summary>
		public static void WriteCfRuleElement(XmlPartManagerBase partManager, string strictElementName, ST_CfType? typeValue = null, uint? dxfIdValue = null, int priorityValue = 0, bool stopIfTrueValue = false, bool? aboveAverageValue = null, bool? percentValue = null, bool? bottomValue = null, ST_ConditionalFormattingOperator? operatorValue = null, string textValue = null, ST_TimePeriod? timePeriodValue = null, uint? rankValue = null, int? stdDevValue = null, bool? equalAverageValue = null, string id = null, bool? activePresent = null)
        {
            // The element is opened but not ended here, so child elements written next land inside
            // it.
            partManager.XmlWriteManager.WriteStartElement(strictElementName, null);
            // One scratch string is reused for every attribute below.
            string attributeStringValue;
          if (typeValue != null)
          {
              attributeStringValue = GetEnumAttributeString(typeValue.Value);
              partManager.XmlWriteManager.WriteAttribute(type_Attribute, attributeStringValue);
          }
          if (dxfIdValue != null)
          {
              attributeStringValue = dxfIdValue.Value.ToString(CultureInfo.InvariantCulture);
              partManager.XmlWriteManager.WriteAttribute(dxfId_Attribute, attributeStringValue);
          }
          // A priority of 0 doubles as "not given". For example, priority 3 writes "3", while 0
          // writes no priority attribute at all.
          if (priorityValue != 0)
          {
              attributeStringValue = priorityValue.ToString(CultureInfo.InvariantCulture);
              partManager.XmlWriteManager.WriteAttribute(priority_Attribute, attributeStringValue);
          }
          // stopIfTrue is written only when true; false is the implied default and is left out.
          if (stopIfTrueValue)
          {
              attributeStringValue = ST_OnOff.ToString(stopIfTrueValue);
              partManager.XmlWriteManager.WriteAttribute(stopIfTrue_Attribute, attributeStringValue);
          }
          // These nullable flags are three-state: null omits the attribute, while true and false
          // are both written explicitly through ST_OnOff.
          if (aboveAverageValue != null)
          {
              attributeStringValue = ST_OnOff.ToString(aboveAverageValue.Value);
              partManager.XmlWriteManager.WriteAttribute(aboveAverage_Attribute, attributeStringValue);
          }
          if (percentValue != null)
          {
              attributeStringValue = ST_OnOff.ToString(percentValue.Value);
              partManager.XmlWriteManager.WriteAttribute(percent_Attribute, attributeStringValue);
          }
          if (bottomValue != null)
          {
              attributeStringValue = ST_OnOff.ToString(bottomValue.Value);
              partManager.XmlWriteManager.WriteAttribute(bottom_Attribute, attributeStringValue);
          }
          if (operatorValue != null)
          {
              attributeStringValue = GetEnumAttributeString(operatorValue.Value);
              partManager.XmlWriteManager.WriteAttribute(operator_Attribute, attributeStringValue);
          }
          // Unlike its neighbours, text has no null check here, so it is handed to WriteAttribute
          // as given, and what a null produces is up to WriteAttribute.
          attributeStringValue = textValue;
          partManager.XmlWriteManager.WriteAttribute(text_Attribute, attributeStringValue);
          if (timePeriodValue != null)
          {
              attributeStringValue = GetEnumAttributeString(timePeriodValue.Value);
              partManager.XmlWriteManager.WriteAttribute(timePeriod_Attribute, attributeStringValue);
          }
          if (rankValue != null)
          {
              attributeStringValue = rankValue.Value.ToString(CultureInfo.InvariantCulture);
              partManager.XmlWriteManager.WriteAttribute(rank_Attribute, attributeStringValue);
          }
          if (stdDevValue != null)
          {
              attributeStringValue = stdDevValue.Value.ToString(CultureInfo.InvariantCulture);
              partManager.XmlWriteManager.WriteAttribute(stdDev_Attribute, attributeStringValue);
          }
          if (equalAverageValue != null)
          {
              attributeStringValue = ST_OnOff.ToString(equalAverageValue.Value);
              partManager.XmlWriteManager.WriteAttribute(equalAverage_Attribute, attributeStringValue);
          }
          // The id is skipped both when it is null and when it is an empty string.
          if (!String.IsNullOrEmpty(id))
          {
              attributeStringValue = id;
              partManager.XmlWriteManager.WriteAttribute(id_Attribute, attributeStringValue);
          }
          // activePresent is written only when it is set and true; a null or false value writes
          // nothing.
          if (activePresent != null && activePresent.Value)
          {
              // In debug builds this asserts that the flag is never put on the cfRule name spelled
              // out in the assertion; release builds drop the check.
              Debug.Assert(strictElementName != "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/cfRule");
              attributeStringValue = ST_OnOff.ToString(activePresent.Value);
              partManager.XmlWriteManager.WriteAttribute(activePresent_Attribute, attributeStringValue);
          }
        }

        /// <summary>
        /// Reads a cfvo element by passing the cfvo name to the shared helper, which does all the
        /// attribute parsing.
        /// </summary>
        public static void ReadCfvoElement(XmlPartManagerBase partManager, out ST_CfvoType typeValue, out string valValue, out bool gteValue)
        {
            ReadCfvoElementHelper(partManager, cfvo, out typeValue, out valValue, out gteValue);
        }

		/// <summary>
		/// If an attribute is absent, its default stays: type num, val null and gte true. If an
		/// attribute appears twice, the last one wins, and unrecognised attributes are ignored.
		/// </summary>
		internal static void ReadCfvoElementHelper(XmlPartManagerBase partManager, string strictElementName, out ST_CfvoType typeValue, out string valValue, out bool gteValue)
        {
            typeValue = ST_CfvoType.num;
            valValue = null;
            gteValue = true;
            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                // The attribute's qualified name is turned into its strict form through the
                // DocumentManager, so the switch can match it against the strict attribute
                // constants whatever prefix the file used.
                string attributeStrictName = attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attributeStrictName)
                {
                    case type_Attribute:
                        // The type value held so far (num unless type appeared earlier) is passed
                        // along with the text to the enum parser.
                        typeValue = ParseAttributeEnumValue<ST_CfvoType>(attributeValue.Value, typeValue);
                        break;
                    case val_Attribute:
                        valValue = attributeValue.Value;
                        break;
                    case gte_Attribute:
                        gteValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                }
            }
        }
        /// <summary>
        /// Writes a cfvo element. type is always written and val is handed over without a null
        /// check. gte is written only when false, mirroring the reader's default of true, so
        /// gte=true writes nothing and still reads back as true.
        /// </summary>
        public static void WriteCfvoElement(XmlPartManagerBase partManager, ST_CfvoType typeValue, string valValue = null, bool gteValue = true)
        {
            partManager.XmlWriteManager.WriteStartElement(cfvo, null);
            string attributeStringValue;
          attributeStringValue = GetEnumAttributeString(typeValue);
          partManager.XmlWriteManager.WriteAttribute(type_Attribute, attributeStringValue);
          attributeStringValue = valValue;
          partManager.XmlWriteManager.WriteAttribute(val_Attribute, attributeStringValue);
          if (gteValue == false)
          {
              attributeStringValue = ST_OnOff.ToString(gteValue);
              partManager.XmlWriteManager.WriteAttribute(gte_Attribute, attributeStringValue);
          }
        }

		/// <summary>
		/// With Conditional("DEBUG"), calls to this method are removed from builds where DEBUG is
		/// not defined, and the body is empty, so even debug builds read nothing here.
		/// </summary>
		[Conditional( "DEBUG" )]
        public static void ReadChartsheetElement(XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Opens the chartsheet root and declares the relationships namespace and this
        /// SpreadsheetML namespace on it, so the attributes and children written next can use those
        /// prefixes.
        /// </summary>
        public static void WriteChartsheetElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(chartsheet, null);
            ST_ConformanceClass conformance = partManager.DocumentManager.Conformance;
          partManager.XmlWriteManager.WriteNamespaceDeclaration(OfficeDocumentRelationships.Instance, false);
          partManager.XmlWriteManager.WriteNamespaceDeclaration(Instance, false);
        }

        /// <summary>
        /// Starting values: tabSelected false, zoomScale defaultIterateCountValue, workbookViewId 0
        /// and zoomToFit false. Any attribute left out of the XML keeps its starting value.
        /// </summary>
        public static void ReadChartsheetViewElement(XmlPartManagerBase partManager, out uint workbookViewIdValue, out bool tabSelectedValue, out uint zoomScaleValue, out bool zoomToFitValue)
        {
            tabSelectedValue = false;
            zoomScaleValue = defaultIterateCountValue;
            workbookViewIdValue = 0;
            zoomToFitValue = false;
            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attributeStrictName = attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attributeStrictName)
                {
                    case tabSelected_Attribute:
                        tabSelectedValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case zoomScale_Attribute:
                        // UInt32.Parse throws on text that is not an unsigned number or exceeds
                        // 4294967295, and nothing here catches it, so a bad zoomScale or
                        // workbookViewId aborts the read in the caller.
                        zoomScaleValue = UInt32.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case workbookViewId_Attribute:
                        workbookViewIdValue = UInt32.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case zoomToFit_Attribute:
                        zoomToFitValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                }
            }
        }
        /// <summary>
        /// Writes the view under the sheetView element name. zoomScale is omitted when it equals
        /// defaultIterateCountValue, the same constant the reader starts from, so an omitted value
        /// reads back unchanged. Note that the parameter's own default is the literal 100.
        /// </summary>
        public static void WriteChartsheetViewElement(XmlPartManagerBase partManager, uint workbookViewIdValue, bool tabSelectedValue = false, uint zoomScaleValue = 100, bool zoomToFitValue = false)
        {
            partManager.XmlWriteManager.WriteStartElement(sheetView, null);
            string attributeStringValue;
          if (tabSelectedValue)
          {
              attributeStringValue = ST_OnOff.ToString(tabSelectedValue);
              partManager.XmlWriteManager.WriteAttribute(tabSelected_Attribute, attributeStringValue);
          }
          if (zoomScaleValue != defaultIterateCountValue)
          {
              attributeStringValue = zoomScaleValue.ToString(CultureInfo.InvariantCulture);
              partManager.XmlWriteManager.WriteAttribute(zoomScale_Attribute, attributeStringValue);
          }
          // workbookViewId has no omission rule and is always written, even when it is 0.
          attributeStringValue = workbookViewIdValue.ToString(CultureInfo.InvariantCulture);
          partManager.XmlWriteManager.WriteAttribute(workbookViewId_Attribute, attributeStringValue);
          if (zoomToFitValue)
          {
              attributeStringValue = ST_OnOff.ToString(zoomToFitValue);
              partManager.XmlWriteManager.WriteAttribute(zoomToFit_Attribute, attributeStringValue);
          }
        }

        /// <summary>
        /// Defaults are published true and codeName null, and absent attributes keep them.
        /// </summary>
        public static void ReadChartsheetPrElement(XmlPartManagerBase partManager, out bool publishedValue, out string codeNameValue)
        {
            publishedValue = true;
            codeNameValue = null;
            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attributeStrictName = attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attributeStrictName)
                {
                    case published_Attribute:
                        publishedValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case codeName_Attribute:
                        codeNameValue = attributeValue.Value;
                        break;
                }
            }
        }
        /// <summary>
        /// published is written only when false, matching the reader's default of true. codeName is
        /// written whenever it is not null, so an empty string is still emitted.
        /// </summary>
        public static void WriteChartsheetPrElement(XmlPartManagerBase partManager, bool publishedValue = true, string codeNameValue = null)
        {
            partManager.XmlWriteManager.WriteStartElement(sheetPr, null);
            string attributeStringValue;
          if (publishedValue == false)
          {
              attributeStringValue = ST_OnOff.ToString(publishedValue);
              partManager.XmlWriteManager.WriteAttribute(published_Attribute, attributeStringValue);
          }
          if (codeNameValue != null)
          {
              attributeStringValue = codeNameValue;
              partManager.XmlWriteManager.WriteAttribute(codeName_Attribute, attributeStringValue);
          }
        }

        /// <summary>
        /// This overload reads the short-hex password form of sheet protection. Absent attributes
        /// leave the password null and both flags false.
        /// </summary>
        public static void ReadChartSheetProtectionElement(XmlPartManagerBase partManager, out ST_UnsignedShortHex? passwordValue, out bool objectsValue, out bool contentsValue)
        {
            passwordValue = null;
            objectsValue = false;
            contentsValue = false;
            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attributeStrictName = attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attributeStrictName)
                {
                    case password_Attribute:
                        // The hex text is parsed by ST_UnsignedShortHex, and any failure there is
                        // not caught in this method.
                        passwordValue = ST_UnsignedShortHex.Parse(attributeValue.Value);
                        break;
                    case objects_Attribute:
                        objectsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    // The content attribute feeds the contentsValue out parameter.
                    case content_Attribute:
                        contentsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the short-hex password form under the sheetProtection name. The password is
        /// written through its own ToString only when set, and the two flags only when true.
        /// </summary>
        public static void WriteChartSheetProtectionElement(XmlPartManagerBase partManager, ST_UnsignedShortHex? passwordValue = null, bool objectsValue = false, bool contentsValue = false)
        {
            partManager.XmlWriteManager.WriteStartElement(sheetProtection, null);
            string attributeStringValue;
          if (passwordValue != null)
          {
              attributeStringValue = passwordValue.Value.ToString();
              partManager.XmlWriteManager.WriteAttribute(password_Attribute, attributeStringValue);
          }
          if (objectsValue)
          {
              attributeStringValue = ST_OnOff.ToString(objectsValue);
              partManager.XmlWriteManager.WriteAttribute(objects_Attribute, attributeStringValue);
          }
          if (contentsValue)
          {
              attributeStringValue = ST_OnOff.ToString(contentsValue);
              partManager.XmlWriteManager.WriteAttribute(content_Attribute, attributeStringValue);
          }
        }

        /// <summary>
        /// This overload reads the hashed form of sheet protection: algorithm name, hash, salt and
        /// spin count. The caller picks it over the password overload by the out parameters it
        /// supplies. All values start null or false.
        /// </summary>
        public static void ReadChartSheetProtectionElement(XmlPartManagerBase partManager, out string algorithmNameValue, out string hashValueValue, out string saltValueValue, out uint? spinCountValue, out bool objectsValue, out bool contentsValue)
        {
            algorithmNameValue = null;
            hashValueValue = null;
            saltValueValue = null;
            spinCountValue = null;
            objectsValue = false;
            contentsValue = false;
            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attributeStrictName = attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attributeStrictName)
                {
                    case algorithmName_Attribute:
                        algorithmNameValue = attributeValue.Value;
                        break;
                    case hashValue_Attribute:
                        hashValueValue = attributeValue.Value;
                        break;
                    case saltValue_Attribute:
                        saltValueValue = attributeValue.Value;
                        break;
                    case spinCount_Attribute:
                        // spinCount becomes non-null only when the attribute is present and parses
                        // as a UInt32.
                        spinCountValue = UInt32.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case objects_Attribute:
                        objectsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case content_Attribute:
                        contentsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the hashed form under the sheetProtection name. The algorithm, hash and salt
        /// strings are handed over without null checks, spinCount is written only when set, and the
        /// flags only when true.
        /// </summary>
        public static void WriteChartSheetProtectionElement(XmlPartManagerBase partManager, string algorithmNameValue = null, string hashValueValue = null, string saltValueValue = null, uint? spinCountValue = null, bool objectsValue = false, bool contentsValue = false)
        {
            partManager.XmlWriteManager.WriteStartElement(sheetProtection, null);
            string attributeStringValue;
          attributeStringValue = algorithmNameValue;
          partManager.XmlWriteManager.WriteAttribute(algorithmName_Attribute, attributeStringValue);
          attributeStringValue = hashValueValue;
          partManager.XmlWriteManager.WriteAttribute(hashValue_Attribute, attributeStringValue);
          attributeStringValue = saltValueValue;
          partManager.XmlWriteManager.WriteAttribute(saltValue_Attribute, attributeStringValue);
          if (spinCountValue != null)
          {
              attributeStringValue = spinCountValue.Value.ToString(CultureInfo.InvariantCulture);
              partManager.XmlWriteManager.WriteAttribute(spinCount_Attribute, attributeStringValue);
          }
          if (objectsValue)
          {
              attributeStringValue = ST_OnOff.ToString(objectsValue);
              partManager.XmlWriteManager.WriteAttribute(objects_Attribute, attributeStringValue);
          }
          if (contentsValue)
          {
              attributeStringValue = ST_OnOff.ToString(contentsValue);
              partManager.XmlWriteManager.WriteAttribute(content_Attribute, attributeStringValue);
          }
        }

        /// <summary>
        /// Page-break parsing is shared through ReadCT_PageBreakElement, and only the colBreaks
        /// element name differs from other break lists.
        /// </summary>
        public static void ReadColBreaksElement(XmlPartManagerBase partManager, out uint countValue, out uint manualBreakCountValue)
        {
            ReadCT_PageBreakElement(partManager, colBreaks, out countValue, out manualBreakCountValue);
        }

        /// <summary>
        /// Writing mirrors the read, with the shared CT_PageBreak writer given the colBreaks name.
        /// </summary>
        public static void WriteColBreaksElement(XmlPartManagerBase partManager, uint countValue, uint manualBreakCountValue)
        {
            WriteCT_PageBreakElement(partManager, colBreaks, countValue, manualBreakCountValue);
        }

        /// <summary>
        /// Every column value starts at zero, false or null, so an attribute missing from the XML
        /// reads as that value. If width is missing, widthValue stays null rather than 0, which
        /// keeps "no width" distinct from a zero width.
        /// </summary>
        public static void ReadColElement(XmlPartManagerBase partManager, out uint minValue, out uint maxValue, out double? widthValue, out uint styleValue, out bool hiddenValue, out bool bestFitValue, out bool customWidthValue, out bool phoneticValue, out byte outlineLevelValue, out bool collapsedValue)
        {
            minValue = 0;
            maxValue = 0;
            widthValue = null;
            styleValue = 0;
            hiddenValue = false;
            bestFitValue = false;
            customWidthValue = false;
            phoneticValue = false;
            outlineLevelValue = 0;
            collapsedValue = false;
            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attributeStrictName = attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attributeStrictName)
                {
                    case min_Attribute:
                        minValue = UInt32.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case max_Attribute:
                        maxValue = UInt32.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case width_Attribute:
                        widthValue = Double.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case style_Attribute:
                        styleValue = UInt32.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case hidden_Attribute:
                        hiddenValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case bestFit_Attribute:
                        bestFitValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case customWidth_Attribute:
                        customWidthValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case phonetic_Attribute:
                        phoneticValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    case outlineLevel_Attribute:
                        // outlineLevel is parsed into a byte, so only 0 to 255 is accepted. For
                        // example, "3" gives 3, while "300" makes Byte.Parse throw an
                        // OverflowException.
                        outlineLevelValue = Byte.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case collapsed_Attribute:
                        collapsedValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                }
            }
        }
        /// <summary>
        /// min and max are always written. The other attributes are written only when they differ
        /// from the reader's defaults (null width, style 0, false flags, outline level 0).
        /// </summary>
        public static void WriteColElement(XmlPartManagerBase partManager, uint minValue, uint maxValue, double? widthValue = null, uint styleValue = 0, bool hiddenValue = false, bool bestFitValue = false, bool customWidthValue = false, bool phoneticValue = false, byte outlineLevelValue = 0, bool collapsedValue = false)
        {
            partManager.XmlWriteManager.WriteStartElement(col, null);
            string attributeStringValue;
          attributeStringValue = minValue.ToString(CultureInfo.InvariantCulture);
          partManager.XmlWriteManager.WriteAttribute(min_Attribute, attributeStringValue);
          attributeStringValue = maxValue.ToString(CultureInfo.InvariantCulture);
          partManager.XmlWriteManager.WriteAttribute(max_Attribute, attributeStringValue);
          if (widthValue != null)
          {
              // The "R" round-trip format writes enough digits for Double.Parse in the reader to
              // recover the exact same double. For example, 9.140625 is written as "9.140625"
              // rather than being rounded.
              attributeStringValue = widthValue.Value.ToString("R", CultureInfo.InvariantCulture);
              partManager.XmlWriteManager.WriteAttribute(width_Attribute, attributeStringValue);
          }
          if (styleValue != 0)
          {
              attributeStringValue = styleValue.ToString(CultureInfo.InvariantCulture);
              partManager.XmlWriteManager.WriteAttribute(style_Attribute, attributeStringValue);
          }
          if (hiddenValue)
          {
              attributeStringValue = ST_OnOff.ToString(hiddenValue);
              partManager.XmlWriteManager.WriteAttribute(hidden_Attribute, attributeStringValue);
          }
          if (bestFitValue)
          {
              attributeStringValue = ST_OnOff.ToString(bestFitValue);
              partManager.XmlWriteManager.WriteAttribute(bestFit_Attribute, attributeStringValue);
          }
          if (customWidthValue)
          {
              attributeStringValue = ST_OnOff.ToString(customWidthValue);
              partManager.XmlWriteManager.WriteAttribute(customWidth_Attribute, attributeStringValue);
          }
          if (phoneticValue)
          {
              attributeStringValue = ST_OnOff.ToString(phoneticValue);
              partManager.XmlWriteManager.WriteAttribute(phonetic_Attribute, attributeStringValue);
          }
          if (outlineLevelValue != 0)
          {
              attributeStringValue = outlineLevelValue.ToString(CultureInfo.InvariantCulture);
              partManager.XmlWriteManager.WriteAttribute(outlineLevel_Attribute, attributeStringValue);
          }
          if (collapsedValue)
          {
              attributeStringValue = ST_OnOff.ToString(collapsedValue);
              partManager.XmlWriteManager.WriteAttribute(collapsed_Attribute, attributeStringValue);
          }
        }

        /// <summary>
        /// Colour parsing is shared through ReadCT_ColorElement, and only the color element name is
        /// supplied here.
        /// </summary>
        public static void ReadColorElement(XmlPartManagerBase partManager, out bool? autoValue, out uint? indexedValue, out ST_UnsignedIntHex? rgbValue, out uint? themeValue, out double tintValue)
        {
            ReadCT_ColorElement(partManager, color, out autoValue, out indexedValue, out rgbValue, out themeValue, out tintValue);
        }

        /// <summary>
        /// The shared CT_Color writer does the work; a tint of 0 and null parts are its defaults.
        /// </summary>
        public static void WriteColorElement(XmlPartManagerBase partManager, bool? autoValue = null, uint? indexedValue = null, ST_UnsignedIntHex? rgbValue = null, uint? themeValue = null, double tintValue = 0)
        {
            WriteCT_ColorElement(partManager, color, autoValue, indexedValue, rgbValue, themeValue, tintValue);
        }

        /// <summary>
        /// Defaults are dxfId null and cellColor true, and absent attributes keep them.
        /// </summary>
        public static void ReadColorFilterElement(XmlPartManagerBase partManager, out uint? dxfIdValue, out bool cellColorValue)
        {
            dxfIdValue = null;
            cellColorValue = true;
            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attributeStrictName = attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attributeStrictName)
                {
                    case dxfId_Attribute:
                        dxfIdValue = UInt32.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case cellColor_Attribute:
                        cellColorValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                }
            }
        }
        /// <summary>
        /// dxfId is written only when set. cellColor has no omission rule and is always written,
        /// even when it equals the reader's default of true.
        /// </summary>
        public static void WriteColorFilterElement(XmlPartManagerBase partManager, uint? dxfIdValue = null, bool cellColorValue = true)
        {
            partManager.XmlWriteManager.WriteStartElement(colorFilter, null);
            string attributeStringValue;
          if (dxfIdValue != null)
          {
              attributeStringValue = dxfIdValue.Value.ToString(CultureInfo.InvariantCulture);
              partManager.XmlWriteManager.WriteAttribute(dxfId_Attribute, attributeStringValue);
          }
          attributeStringValue = ST_OnOff.ToString(cellColorValue);
          partManager.XmlWriteManager.WriteAttribute(cellColor_Attribute, attributeStringValue);
        }

        /// <summary>
        /// Opens colorScale with no attributes; its child elements are written afterwards by the
        /// caller.
        /// </summary>
        public static void WriteColorScaleElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(colorScale, null);
        }

		[Conditional( "DEBUG" )]
        public static void ReadColorsElement(XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Opens colors with no attributes, leaving the element open for its children.
        /// </summary>
        public static void WriteColorsElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(colors, null);
        }

		[Conditional( "DEBUG" )]
        public static void ReadColsElement(XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Opens cols with no attributes; col elements written next become its children.
        /// </summary>
        public static void WriteColsElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(cols, null);
        }

        /// <summary>
        /// Defaults are ref null, authorId 0, guid null and shapeId null. An absent authorId
        /// therefore cannot be told apart from an explicit 0.
        /// </summary>
        public static void ReadCommentElement(XmlPartManagerBase partManager, out string refValue, out uint authorIdValue, out ST_Guid? guidValue, out uint? shapeIdValue)
        {
            refValue = null;
            authorIdValue = 0;
            guidValue = null;
            shapeIdValue = null;
            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attributeStrictName = attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attributeStrictName)
                {
                    case ref_Attribute:
                        refValue = attributeValue.Value;
                        break;
                    case authorId_Attribute:
                        authorIdValue = UInt32.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                    case guid_Attribute:
                        // The guid text is parsed by ST_Guid, and any failure there is not caught
                        // in this method.
                        guidValue = ST_Guid.Parse(attributeValue.Value);
                        break;
                    case shapeId_Attribute:
                        shapeIdValue = UInt32.Parse(attributeValue.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }
        }
        /// <summary>
        /// ref and authorId are always written, and ref is passed without a null check. guid and
        /// shapeId are written only when they have values.
        /// </summary>
        public static void WriteCommentElement(XmlPartManagerBase partManager, string refValue, uint authorIdValue, ST_Guid? guidValue = null, uint? shapeIdValue = null)
        {
            partManager.XmlWriteManager.WriteStartElement(comment, null);
            string attributeStringValue;
          attributeStringValue = refValue;
          partManager.XmlWriteManager.WriteAttribute(ref_Attribute, attributeStringValue);
          attributeStringValue = authorIdValue.ToString(CultureInfo.InvariantCulture);
          partManager.XmlWriteManager.WriteAttribute(authorId_Attribute, attributeStringValue);
          if (guidValue != null)
          {
              attributeStringValue = guidValue.Value.ToString();
              partManager.XmlWriteManager.WriteAttribute(guid_Attribute, attributeStringValue);
          }
          if (shapeIdValue != null)
          {
              attributeStringValue = shapeIdValue.Value.ToString(CultureInfo.InvariantCulture);
              partManager.XmlWriteManager.WriteAttribute(shapeId_Attribute, attributeStringValue);
          }
        }

		[Conditional( "DEBUG" )]
        public static void ReadCommentListElement(XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Opens commentList with no attributes, leaving it open for the comment elements that
        /// follow.
        /// </summary>
        public static void WriteCommentListElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(commentList, null);
        }

		[Conditional( "DEBUG" )]
        public static void ReadCommentsElement(XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Opens the comments element with no attributes.
        /// </summary>
        public static void WriteCommentsElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(comments, null);
        }

        /// <summary>
        /// condense is a boolean property element, so the shared CT_BooleanProperty reader parses
        /// its val under the condense name.
        /// </summary>
        public static void ReadCondenseElement(XmlPartManagerBase partManager, out bool valValue)
        {
            ReadCT_BooleanPropertyElement(partManager, condense, out valValue);
        }

        /// <summary>
        /// The default argument true matches a boolean property's usual default, and the shared
        /// writer decides whether val is written.
        /// </summary>
        public static void WriteCondenseElement(XmlPartManagerBase partManager, bool valValue = true)
        {
            WriteCT_BooleanPropertyElement(partManager, condense, valValue);
        }
    }
}
