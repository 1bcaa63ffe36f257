/*
 * Reads and writes the attributes of a run of SpreadsheetML elements: print options, protected
 * ranges, cell protection, rich-text runs and fonts, colors, borders, page breaks, rows,
 * selections, sheet calculation settings and sheet data. Each Read method scans the attributes of
 * the element the part manager's reader is positioned on and returns them through out parameters.
 * Each matching Write method opens the same element and emits only the attributes that differ from
 * the defaults the Read method assigns, so reading back what was written gives the same values.
 * Write methods leave the element open; closing it and writing any children is up to the caller.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using PartManagers = Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    internal sealed partial class SpreadsheetMLMain : XmlNamespaceDefinitionBase
    {
        #region ReadPrintOptionsElement

        /// <summary>
        /// Returns the print option flags of the current element. An attribute that is absent keeps
        /// the default assigned below, and attributes this method does not recognise are ignored.
        /// </summary>
        public static void ReadPrintOptionsElement(PartManagers.XmlPartManagerBase partManager,
            out bool horizontalCenteredValue,
            out bool verticalCenteredValue,
            out bool headingsValue,
            out bool gridLinesValue,
            out bool gridLinesSetValue)
        {
            // These defaults match the defaults of WritePrintOptionsElement, which omits any
            // attribute equal to them.
            horizontalCenteredValue = false;
            verticalCenteredValue = false;
            headingsValue = false;
            gridLinesValue = false;
            // gridLinesSet defaults to true, unlike the other flags, so only an explicit false
            // changes it.
            gridLinesSetValue = true;

            // If an attribute name appears more than once, the last occurrence wins, because each
            // case simply overwrites its value.
            foreach (var attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                // Names are compared in the strict qualified form produced for this document
                // manager, which is the form the case labels use.
                switch (attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case SpreadsheetMLMain.horizontalCentered_Attribute:
                        horizontalCenteredValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;

                    case SpreadsheetMLMain.verticalCentered_Attribute:
                        verticalCenteredValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;

                    case SpreadsheetMLMain.headings_Attribute:
                        headingsValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;

                    case SpreadsheetMLMain.gridLines_Attribute:
                        gridLinesValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;

                    case SpreadsheetMLMain.gridLinesSet_Attribute:
                        gridLinesSetValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                }
            }
        }
        #endregion // ReadPrintOptionsElement

        #region WritePrintOptionsElement

        /// <summary>
        /// Opens a printOptions element and writes each flag only when it differs from its default.
        /// For example, the call (true, false, false, false, true) writes just horizontalCentered.
        /// </summary>
        public static void WritePrintOptionsElement(PartManagers.XmlPartManagerBase partManager,
            bool horizontalCenteredValue = false,
            bool verticalCenteredValue = false,
            bool headingsValue = false,
            bool gridLinesValue = false,
            bool gridLinesSetValue = true)
        {
            // The element is started before any attribute is written, because WriteAttribute adds
            // to whichever element was started last.
            partManager.XmlWriteManager.WriteStartElement(printOptions);

            string attributeValue;
            // Defaults are left out of the output because ReadPrintOptionsElement gives an absent
            // attribute the same value.
            if (horizontalCenteredValue)
            {
                attributeValue = ST_OnOff.ToString(horizontalCenteredValue);
                partManager.XmlWriteManager.WriteAttribute(horizontalCentered_Attribute, attributeValue);
            }
            if (verticalCenteredValue)
            {
                attributeValue = ST_OnOff.ToString(verticalCenteredValue);
                partManager.XmlWriteManager.WriteAttribute(verticalCentered_Attribute, attributeValue);
            }
            if (headingsValue)
            {
                attributeValue = ST_OnOff.ToString(headingsValue);
                partManager.XmlWriteManager.WriteAttribute(headings_Attribute, attributeValue);
            }
            if (gridLinesValue)
            {
                attributeValue = ST_OnOff.ToString(gridLinesValue);
                partManager.XmlWriteManager.WriteAttribute(gridLines_Attribute, attributeValue);
            }
            // The test is inverted here because gridLinesSet defaults to true. It is written only
            // when the caller passes false.
            if (!gridLinesSetValue)
            {
                attributeValue = ST_OnOff.ToString(gridLinesSetValue);
                partManager.XmlWriteManager.WriteAttribute(gridLinesSet_Attribute, attributeValue);
            }
        }
        #endregion // WritePrintOptionsElement

        #region ReadProtectedRangeElement

        /// <summary>
        /// Reads a protectedRange element that carries its password as a single hex value, together
        /// with the range, name and security descriptor. Each value stays null when its attribute
        /// is absent.
        /// </summary>
        public static void ReadProtectedRangeElement(PartManagers.XmlPartManagerBase partManager,
                                             out string securityDescriptor,
                                             out string sqref,
                                             out string name,
                                             out ST_UnsignedShortHex? passwordValue)
        {
            // Null lets the caller tell a missing attribute apart from an empty string.
            securityDescriptor = null;
            sqref = null;
            name = null;
            passwordValue = null;

            // Any attribute not matched below, including the hash-based password attributes, is
            // ignored by this overload.
            foreach (var attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    // If ST_UnsignedShortHex.Parse rejects the text, the exception leaves this
                    // method and the remaining out values keep whatever was already assigned.
                    case SpreadsheetMLMain.password_Attribute:
                        passwordValue = ST_UnsignedShortHex.Parse(attributeValue.Value);
                        break;

                    case SpreadsheetMLMain.sqref_Attribute:
                        sqref = attributeValue.Value;
                        break;

                    case SpreadsheetMLMain.name_Attribute:
                        name = attributeValue.Value;
                        break;

                    case SpreadsheetMLMain.securityDescriptor_Attribute:
                        securityDescriptor = attributeValue.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// Reads a protectedRange element that stores its password as an algorithm name, hash, salt
        /// and spin count rather than a single hex value. Each value stays null when its attribute
        /// is absent.
        /// </summary>
        public static void ReadProtectedRangeElement(PartManagers.XmlPartManagerBase partManager,
                                             out string securityDescriptor,
                                             out string sqref,
                                             out string name,
                                             out string algorithmNameValue,
                                             out string hashValueValue,
                                             out string saltValueValue,
                                             out uint? spinCountValue)
        {
            // Every out value starts as null, so an absent attribute can be detected by the
            // caller.
            securityDescriptor = null;
            sqref = null;
            name = null;
            algorithmNameValue = null;
            hashValueValue = null;
            saltValueValue = null;
            spinCountValue = null;

            foreach (var attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case SpreadsheetMLMain.algorithmName_Attribute:
                        algorithmNameValue = attributeValue.Value;
                        break;

                    case SpreadsheetMLMain.hashValue_Attribute:
                        hashValueValue = attributeValue.Value;
                        break;

                    case SpreadsheetMLMain.saltValue_Attribute:
                        saltValueValue = attributeValue.Value;
                        break;

                    // Parsed with the invariant culture, so only plain digits are accepted. A
                    // value above uint.MaxValue makes uint.Parse throw an OverflowException, and
                    // text that is not a number throws a FormatException.
                    case SpreadsheetMLMain.spinCount_Attribute:
                        spinCountValue = uint.Parse(attributeValue.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;

                    case SpreadsheetMLMain.sqref_Attribute:
                        sqref = attributeValue.Value;
                        break;

                    case SpreadsheetMLMain.name_Attribute:
                        name = attributeValue.Value;
                        break;

                    case SpreadsheetMLMain.securityDescriptor_Attribute:
                        securityDescriptor = attributeValue.Value;
                        break;
                }
            }
        }
        #endregion // ReadProtectedRangeElement

        #region WriteProtectedRangeElement

        /// <summary>
        /// Opens a protectedRange element in the hex-password form. Password is written first and
        /// only when non-null, sqref and name are written unconditionally, and the security
        /// descriptor is written only when it is non-empty.
        /// </summary>
        public static void WriteProtectedRangeElement(PartManagers.XmlPartManagerBase partManager,
                                              string securityDescriptor,
                                              string sqref,
                                              string title,
                                              ST_UnsignedShortHex? passwordValue = null)
        {
            partManager.XmlWriteManager.WriteStartElement(protectedRange);

            string attributeValue;

            // A null password leaves out the attribute entirely, which the matching Read overload
            // reports back as null.
            if (passwordValue != null)
            {
                attributeValue = passwordValue.Value.ToString();
                partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.password_Attribute, attributeValue);
            }
            //attribute sqref.
            attributeValue = sqref;
            // sqref and name are written whatever their values; callers are expected to supply
            // both.
            partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.sqref_Attribute, attributeValue);
            //attribute name.
            attributeValue = title;
            partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.name_Attribute, attributeValue);
            //attribute securityDescriptor.
            if (!string.IsNullOrEmpty(securityDescriptor))
            {
                // A null or empty descriptor is skipped, so an empty string written here comes
                // back as null when read.
                attributeValue = securityDescriptor;
                partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.securityDescriptor_Attribute, attributeValue);
            }
        }

        /// <summary>
        /// Opens a protectedRange element in the hash form. Each of the algorithm name, hash and
        /// salt is written only when non-empty, and the spin count only when it has a value.
        /// </summary>
        public static void WriteProtectedRangeElement(PartManagers.XmlPartManagerBase partManager,
                                              string securityDescriptor,
                                              string sqref,
                                              string title,
                                              string algorithmNameValue = null,
                                              string hashValueValue = null,
                                              string saltValueValue = null,
                                              uint? spinCountValue = null)
        {
            partManager.XmlWriteManager.WriteStartElement(protectedRange);

            string attributeValue;
            //attribute securityDescriptor.
            if (!string.IsNullOrEmpty(securityDescriptor))
            {
                // In this overload the security descriptor comes first, followed by sqref and
                // name, then the hash attributes.
                attributeValue = securityDescriptor;
                partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.securityDescriptor_Attribute, attributeValue);
            }
            //attribute sqref.
            attributeValue = sqref;
            partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.sqref_Attribute, attributeValue);
            //attribute name.
            attributeValue = title;
            partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.name_Attribute, attributeValue);
            //attribute algorithmName.
            if (!string.IsNullOrEmpty(algorithmNameValue))
            {
                attributeValue = algorithmNameValue;
                partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.algorithmName_Attribute, attributeValue);
            }
            //attribute hashValue.
            if (!string.IsNullOrEmpty(hashValueValue))
            {
                attributeValue = hashValueValue;
                partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.hashValue_Attribute, attributeValue);
            }
            //attribute saltValue.
            if (!string.IsNullOrEmpty(saltValueValue))
            {
                attributeValue = saltValueValue;
                partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.saltValue_Attribute, attributeValue);
            }
            //attribute spinCount.
            if (spinCountValue != null)
            {
                // Formatted with the invariant culture so that it round-trips through the
                // uint.Parse call in the matching Read overload; for example, 100000 is written as
                // "100000".
                attributeValue = spinCountValue.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.spinCount_Attribute, attributeValue);
            }
        }
        #endregion // WriteProtectedRangeElement

        #region ReadProtectedRangesElement

        /// <summary>
        /// Because of the Conditional attribute, calls to this empty method are dropped unless
        /// DEBUG is defined. The element has no attributes to read.
        /// </summary>
        [Conditional("DEBUG")]
        public static void ReadProtectedRangesElement(PartManagers.XmlPartManagerBase partManager)
        {
        }
        #endregion // ReadProtectedRangesElement

        #region WriteProtectedRangesElement

        /// <summary>
        /// Opens the protectedRanges container element, which has no attributes. The caller writes
        /// each protectedRange child and closes the container.
        /// </summary>
        public static void WriteProtectedRangesElement(PartManagers.XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(protectedRanges);
        }
        #endregion // WriteProtectedRangesElement

        #region ReadProtectionElement

        /// <summary>
        /// Reads the locked and hidden flags of a protection element. Each flag is nullable so the
        /// caller can tell an absent attribute from an explicit false.
        /// </summary>
        public static void ReadProtectionElement(PartManagers.XmlPartManagerBase partManager,
                                         out bool? lockedValue,
                                         out bool? hiddenValue)
        {
            // Null rather than false marks an attribute as absent, and WriteProtectionElement
            // writes it back only when it has a value.
            lockedValue = null;
            hiddenValue = null;

            foreach (var attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case SpreadsheetMLMain.locked_Attribute:
                        lockedValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;

                    case SpreadsheetMLMain.hidden_Attribute:
                        hiddenValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                }
            }
        }
        #endregion // ReadProtectionElement

        #region WriteProtectionElement

        /// <summary>
        /// Opens a protection element and writes each flag only when it has a value. An explicit
        /// false is written, which is different from leaving the attribute out.
        /// </summary>
        public static void WriteProtectionElement(PartManagers.XmlPartManagerBase partManager,
                                          bool? lockedValue = null,
                                          bool? hiddenValue = null)
        {
            partManager.XmlWriteManager.WriteStartElement(protection);

            string attributeValue;

            // This checks for null rather than for true, so the value false is still emitted.
            if (lockedValue != null)
            {
                attributeValue = ST_OnOff.ToString(lockedValue.Value);
                partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.locked_Attribute, attributeValue);
            }
            if (hiddenValue != null)
            {
                attributeValue = ST_OnOff.ToString(hiddenValue.Value);
                partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.hidden_Attribute, attributeValue);
            }
        }
        #endregion // WriteProtectionElement

        #region ReadRElement

        /// <summary>
        /// A no-op outside DEBUG builds because of the Conditional attribute. A run element carries
        /// no attributes of its own.
        /// </summary>
        [Conditional("DEBUG")]
        public static void ReadRElement(PartManagers.XmlPartManagerBase partManager)
        {
        }
        #endregion // ReadRElement

        #region WriteRElement

        /// <summary>
        /// Opens a rich-text run element. Its properties and text are written by the caller as
        /// children before the element is closed.
        /// </summary>
        public static void WriteRElement(PartManagers.XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(r);
        }
        #endregion // WriteRElement

        #region ReadRFontElement

        /// <summary>
        /// Returns the val attribute of an rFont element, or whatever GetOnlyAttributeValue returns
        /// when the attribute is missing.
        /// </summary>
        public static void ReadRFontElement(PartManagers.XmlPartManagerBase partManager,
                                    out string valValue)
        {
            // This element has only the one attribute of interest, so it is looked up directly
            // instead of looping over all attributes.
            valValue = partManager.GetOnlyAttributeValue(SpreadsheetMLMain.val_Attribute);
        }
        #endregion // ReadRFontElement

        #region WriteRFontElement

        /// <summary>
        /// Opens an rFont element and writes val unconditionally, since the font name is the
        /// element's only content.
        /// </summary>
        public static void WriteRFontElement(PartManagers.XmlPartManagerBase partManager,
                                     string valValue)
        {
            partManager.XmlWriteManager.WriteStartElement(rFont);
            //attribute val.
            string attributeValue = valValue;
            partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.val_Attribute, attributeValue);
        }
        #endregion // WriteRFontElement

        #region ReadRgbColorElement

        /// <summary>
        /// Reads the rgb attribute as a hex value and returns null when GetOnlyAttributeValue gives
        /// null.
        /// </summary>
        public static void ReadRgbColorElement(PartManagers.XmlPartManagerBase partManager,
                                              out ST_UnsignedIntHex? rgbValue)
        {
            string attributeValue = partManager.GetOnlyAttributeValue(SpreadsheetMLMain.rgb_Attribute);
            // A null result means the attribute is absent and maps to a null color, so parsing is
            // never attempted on it.
            if (attributeValue == null)
                rgbValue = null;
            else
                rgbValue = ST_UnsignedIntHex.Parse(attributeValue);
        }
        #endregion // ReadRgbColorElement

        #region WriteRgbColorElement

        /// <summary>
        /// Opens an rgbColor element. The rgb attribute is written only when a value is supplied,
        /// matching the null handling in ReadRgbColorElement.
        /// </summary>
        public static void WriteRgbColorElement(PartManagers.XmlPartManagerBase partManager,
                                               ST_UnsignedIntHex? rgbValue = null)
        {
            partManager.XmlWriteManager.WriteStartElement(rgbColor);

            if (rgbValue != null)
            {
                // The value is produced by ST_UnsignedIntHex's own ToString, the counterpart of
                // the Parse call used when reading.
                string attributeValue = rgbValue.ToString();
                partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.rgb_Attribute, attributeValue);
            }
        }
        #endregion // WriteRgbColorElement

        #region ReadRightElement

        /// <summary>
        /// Delegates to the shared border-properties reader, passing the right element name so that
        /// the same code serves every border side.
        /// </summary>
        public static void ReadRightElement(PartManagers.XmlPartManagerBase partManager, out ST_BorderStyle styleValue)
        {
            ReadCT_BorderPrElement(partManager, right, out styleValue);
        }
        #endregion // ReadRightElement

        #region WriteRightElement

        /// <summary>
        /// Delegates to the shared border-properties writer. The default style none is passed on
        /// when the caller gives no style.
        /// </summary>
        public static void WriteRightElement(PartManagers.XmlPartManagerBase partManager, ST_BorderStyle styleValue = ST_BorderStyle.none)
        {
            WriteCT_BorderPrElement(partManager, right, styleValue);
        }
        #endregion // WriteRightElement

        #region ReadRowBreaksElement

        /// <summary>
        /// Passes the rowBreaks element name to the shared page-break reader, which returns the
        /// break count and the manual break count.
        /// </summary>
        public static void ReadRowBreaksElement(PartManagers.XmlPartManagerBase partManager,
                                        out uint countValue,
                                        out uint manualBreakCountValue)
        {
            ReadCT_PageBreakElement(partManager, rowBreaks,
                                         out countValue,
                                         out manualBreakCountValue);
        }
        #endregion // ReadRowBreaksElement

        #region WriteRowBreaksElement

        /// <summary>
        /// Passes the rowBreaks element name to the shared page-break writer. The caller writes the
        /// individual breaks as children.
        /// </summary>
        public static void WriteRowBreaksElement(PartManagers.XmlPartManagerBase partManager,
                                         uint countValue,
                                         uint manualBreakCountValue)
        {
            WriteCT_PageBreakElement(partManager, rowBreaks, countValue, manualBreakCountValue);
        }
        #endregion // WriteRowBreaksElement

        #region ReadRowElement

        /// <summary>
        /// Reads only the r attribute of a row element, returning 0 when it is absent. The fuller
        /// overload below reads every row attribute.
        /// </summary>
        public static void ReadRowElement(PartManagers.XmlPartManagerBase partManager,
                                     out uint rValue)
        {
            // The literal "r" is used here instead of a named attribute constant, and it is also
            // the label the fuller overload matches against.
            string attributeValue = partManager.GetOnlyAttributeValue("r");
            if (attributeValue == null)
                rValue = 0;
            else
                rValue = uint.Parse(attributeValue, System.Globalization.CultureInfo.InvariantCulture);
        }
        #endregion // ReadRowElement

        #region WriteRowElement

        /// <summary>
        /// Opens a row element and always writes r with the invariant culture; for example, 12 is
        /// written as "12".
        /// </summary>
        public static void WriteRowElement(PartManagers.XmlPartManagerBase partManager,
                                      uint rValue)
        {
            partManager.XmlWriteManager.WriteStartElement(row);
            //attribute r.
            string attributeValue = rValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute("r", attributeValue);
        }
        #endregion // WriteRowElement

        #region ReadRowElement

        /// <summary>
        /// Reads every supported attribute of a row element. r and ht are nullable to distinguish
        /// an absent attribute, while the rest default to false or 0. Setting ignoreSpansValue
        /// skips parsing spans, which then stays null.
        /// </summary>
        public static void ReadRowElement(PartManagers.XmlPartManagerBase partManager,
                                     out uint? rValue,
                                     out List<string> spansValue,
                                     out uint sValue,
                                     out bool customFormatValue,
                                     out double? htValue,
                                     out bool hiddenValue,
                                     out bool customHeightValue,
                                     out byte outlineLevelValue,
                                     out bool collapsedValue,
                                     out bool thickTopValue,
                                     out bool thickBotValue,
                                     out bool phValue,
                                     bool ignoreSpansValue = false)
        {
            // These defaults match the values WriteRowElement leaves out, so a row written with
            // defaults reads back the same.
            rValue = null;
            spansValue = null;
            sValue = 0;
            customFormatValue = false;
            htValue = null;
            hiddenValue = false;
            customHeightValue = false;
            outlineLevelValue = 0;
            collapsedValue = false;
            thickTopValue = false;
            thickBotValue = false;
            phValue = false;

            foreach (var attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "r":
                        rValue = uint.Parse(attributeValue.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;

                    case SpreadsheetMLMain.spans_Attribute:
                        // When the caller asks to ignore spans, the attribute is matched but
                        // discarded, which avoids building a list that would not be used.
                        if (ignoreSpansValue)
                            break;
                        // ParseList is given an identity converter, so each space-separated item
                        // is kept as the original string; WriteRowElement joins them back with
                        // single spaces.
                        spansValue = ParseList(attributeValue.Value, (s) => s);
                        break;

                    case "s":
                        sValue = uint.Parse(attributeValue.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;

                    case SpreadsheetMLMain.customFormat_Attribute:
                        customFormatValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;

                    case SpreadsheetMLMain.ht_Attribute:
                        // Height is parsed with the invariant culture, so a period is the decimal
                        // separator whatever the current locale is.
                        htValue = double.Parse(attributeValue.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;

                    case SpreadsheetMLMain.hidden_Attribute:
                        hiddenValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;

                    case SpreadsheetMLMain.customHeight_Attribute:
                        customHeightValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;

                    case SpreadsheetMLMain.outlineLevel_Attribute:
                        // outlineLevel is held in a byte, so byte.Parse throws an
                        // OverflowException for any value above 255.
                        outlineLevelValue = byte.Parse(attributeValue.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;

                    case SpreadsheetMLMain.collapsed_Attribute:
                        collapsedValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;

                    case SpreadsheetMLMain.thickTop_Attribute:
                        thickTopValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;

                    case SpreadsheetMLMain.thickBot_Attribute:
                        thickBotValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;

                    case SpreadsheetMLMain.ph_Attribute:
                        phValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                }
            }
        }
        #endregion // ReadRowElement

        #region WriteRowElement

        /// <summary>
        /// Opens a row element and writes each attribute only when it differs from the default used
        /// by ReadRowElement. For example, the call (rValue: 3, htValue: 20.25, customHeightValue:
        /// true) writes only r, ht and customHeight.
        /// </summary>
        public static void WriteRowElement(PartManagers.XmlPartManagerBase partManager,
                                      uint? rValue = null,
                                      List<string> spansValue = null,
                                      uint sValue = 0,
                                      bool customFormatValue = false,
                                      double? htValue = null,
                                      bool hiddenValue = false,
                                      bool customHeightValue = false,
                                      byte outlineLevelValue = 0,
                                      bool collapsedValue = false,
                                      bool thickTopValue = false,
                                      bool thickBotValue = false,
                                      bool phValue = false)
        {
            partManager.XmlWriteManager.WriteStartElement(row);

            string attributeValue;

            // r is left out when null, which is a different output from the short WriteRowElement
            // overload that always writes it.
            if (rValue != null)
            {
                attributeValue = rValue.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute("r", attributeValue);
            }
            if (spansValue != null)
            {
                // The spans are joined with single spaces; a list ["1:5", "7:9"] becomes "1:5
                // 7:9". An empty list still writes the attribute, as an empty string.
                attributeValue = string.Join(" ", spansValue);
                partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.spans_Attribute, attributeValue);
            }
            // Style index 0 is the default and is left out; ReadRowElement turns an absent s back
            // into 0.
            if (sValue != 0)
            {
                attributeValue = sValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute("s", attributeValue);
            }
            if (customFormatValue)
            {
                attributeValue = ST_OnOff.ToString(customFormatValue);
                partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.customFormat_Attribute, attributeValue);
            }
            if (htValue != null)
            {
                // The round-trip format "R" keeps enough digits that double.Parse in
                // ReadRowElement recovers the same value; for example, 14.4 is written as "14.4"
                // rather than a longer expansion.
                attributeValue = htValue.Value.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.ht_Attribute, attributeValue);
            }
            if (hiddenValue)
            {
                attributeValue = ST_OnOff.ToString(hiddenValue);
                partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.hidden_Attribute, attributeValue);
            }
            if (customHeightValue)
            {
                attributeValue = ST_OnOff.ToString(customHeightValue);
                partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.customHeight_Attribute, attributeValue);
            }
            // Outline level 0 is left out, matching the default of 0 that ReadRowElement assigns.
            if (outlineLevelValue != 0)
            {
                attributeValue = outlineLevelValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.outlineLevel_Attribute, attributeValue);
            }
            if (collapsedValue)
            {
                attributeValue = ST_OnOff.ToString(collapsedValue);
                partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.collapsed_Attribute, attributeValue);
            }
            if (thickTopValue)
            {
                attributeValue = ST_OnOff.ToString(thickTopValue);
                partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.thickTop_Attribute, attributeValue);
            }
            if (thickBotValue)
            {
                attributeValue = ST_OnOff.ToString(thickBotValue);
                partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.thickBot_Attribute, attributeValue);
            }
            if (phValue)
            {
                attributeValue = ST_OnOff.ToString(phValue);
                partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.ph_Attribute, attributeValue);
            }
        }
        #endregion // WriteRowElement

        #region ReadRPrElement

        /// <summary>
        /// A no-op outside DEBUG builds because of the Conditional attribute. The run-properties
        /// element has no attributes to read.
        /// </summary>
        [Conditional("DEBUG")]
        public static void ReadRPrElement(PartManagers.XmlPartManagerBase partManager)
        {
        }
        #endregion // ReadRPrElement

        #region WriteRPrElement

        /// <summary>
        /// Opens the run-properties element. The caller writes the individual font properties as
        /// child elements.
        /// </summary>
        public static void WriteRPrElement(PartManagers.XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(rPr);
        }
        #endregion // WriteRPrElement

        #region ReadSchemeElement

        /// <summary>
        /// Reads the val attribute of a scheme element as an ST_FontScheme, giving none when the
        /// attribute is absent.
        /// </summary>
        public static void ReadSchemeElement(PartManagers.XmlPartManagerBase partManager,
                                       out ST_FontScheme valValue)
        {
            // none is assigned first so that it is both the value used when the attribute is
            // missing and the default passed on to ParseAttributeEnumValue.
            valValue = ST_FontScheme.none;
            string attributeValue = partManager.GetOnlyAttributeValue(SpreadsheetMLMain.val_Attribute);
            if (attributeValue != null)
                valValue = ParseAttributeEnumValue<ST_FontScheme>(attributeValue, valValue);
        }
        #endregion // ReadSchemeElement

        #region WriteSchemeElement

        /// <summary>
        /// Opens a scheme element and always writes val, using the enum's attribute string form,
        /// even when the value is none.
        /// </summary>
        public static void WriteSchemeElement(PartManagers.XmlPartManagerBase partManager,
                                      ST_FontScheme valValue)
        {
            partManager.XmlWriteManager.WriteStartElement(scheme);
            //attribute val.
            string attributeValue = GetEnumAttributeString<ST_FontScheme>(valValue);
            // GetEnumAttributeString is the writing counterpart of ParseAttributeEnumValue used by
            // ReadSchemeElement.
            partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.val_Attribute, attributeValue);
        }
        #endregion // WriteSchemeElement

        #region ReadSelectionElement

        /// <summary>
        /// Reads a selection element: the pane, the active cell reference, the active cell's index
        /// and the list of selected ranges. The pane defaults to topLeft, and the strings and list
        /// stay null when absent.
        /// </summary>
        public static void ReadSelectionElement(PartManagers.XmlPartManagerBase partManager,
                                        out ST_Pane paneValue,
                                        out string activeCellValue,
                                        out uint activeCellIdValue,
                                        out List<string> sqrefValue)
        {
            // topLeft is both the read default and the value WriteSelectionElement leaves out.
            paneValue = ST_Pane.topLeft;
            activeCellValue = null;
            activeCellIdValue = 0;
            sqrefValue = null;


            foreach (var attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case SpreadsheetMLMain.pane_Attribute:
                        // The current value, topLeft, is passed as the second argument of
                        // ParseAttributeEnumValue.
                        paneValue = ParseAttributeEnumValue<ST_Pane>(attributeValue.Value, paneValue);
                        break;

                    case SpreadsheetMLMain.activeCell_Attribute:
                        activeCellValue = attributeValue.Value;
                        break;

                    case SpreadsheetMLMain.activeCellId_Attribute:
                        activeCellIdValue = uint.Parse(attributeValue.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;

                    case SpreadsheetMLMain.sqref_Attribute:
                        // Each space-separated range in sqref becomes one list item, kept as its
                        // original string by the identity converter.
                        sqrefValue = ParseList(attributeValue.Value, (r) => r);
                        break;
                }
            }
        }
        #endregion // ReadSelectionElement

        #region WriteSelectionElement

        /// <summary>
        /// Opens a selection element. pane is written only when it is not topLeft, activeCell is
        /// written unconditionally, activeCellId only when it is non-zero, and sqref only when a
        /// list is given.
        /// </summary>
        public static void WriteSelectionElement(PartManagers.XmlPartManagerBase partManager,
                                      ST_Pane paneValue = ST_Pane.topLeft,
                                      string activeCellValue = null,
                                      uint activeCellIdValue = 0,
                                      List<string> sqrefValue = null)
        {
            partManager.XmlWriteManager.WriteStartElement(selection);

            string attributeValue;

            // Leaving out topLeft keeps the output consistent with ReadSelectionElement's default.
            if (paneValue != ST_Pane.topLeft)
            {
                attributeValue = GetEnumAttributeString<ST_Pane>(paneValue);
                partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.pane_Attribute, attributeValue);
            }
            // activeCell is written whatever its value is, unlike the other selection attributes.
            attributeValue = activeCellValue;
            partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.activeCell_Attribute, attributeValue);

            if (activeCellIdValue != 0)
            {
                attributeValue = activeCellIdValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.activeCellId_Attribute, attributeValue);
            }
            if (sqrefValue != null)
            {
                attributeValue = string.Join(" ", sqrefValue);
                partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.sqref_Attribute, attributeValue);
            }
        }
        #endregion // WriteSelectionElement

        #region ReadShadowElement

        /// <summary>
        /// Reads a shadow element through the shared boolean-property reader, passing the element
        /// name.
        /// </summary>
        public static void ReadShadowElement(PartManagers.XmlPartManagerBase partManager,
                                 out bool valValue)
        {
            ReadCT_BooleanPropertyElement(partManager, shadow, out valValue);
        }
        #endregion // ReadShadowElement

        #region WriteShadowElement

        /// <summary>
        /// Writes a shadow element through the shared boolean-property writer. When no value is
        /// given, true is used.
        /// </summary>
        public static void WriteShadowElement(PartManagers.XmlPartManagerBase partManager,
                                      bool valValue = true)
        {
            WriteCT_BooleanPropertyElement(partManager, shadow, valValue);
        }
        #endregion // WriteShadowElement

        #region ReadSheetCalcPrElement

        /// <summary>
        /// Reads fullCalcOnLoad from a sheetCalcPr element, giving false when the attribute is
        /// absent.
        /// </summary>
        public static void ReadSheetCalcPrElement(PartManagers.XmlPartManagerBase partManager,
                                          out bool fullCalcOnLoadValue)
        {
            // The value is looked up directly because fullCalcOnLoad is the only attribute read
            // from this element.
            string attributeValue = partManager.GetOnlyAttributeValue(SpreadsheetMLMain.fullCalcOnLoad_Attribute);
            if (attributeValue == null)
                fullCalcOnLoadValue = false;
            else
                fullCalcOnLoadValue = ST_OnOff.ParseBool(attributeValue);
        }
        #endregion // ReadSheetCalcPrElement

        #region WriteSheetCalcPrElement

        /// <summary>
        /// Opens a sheetCalcPr element and writes fullCalcOnLoad only when true, since an absent
        /// attribute reads back as false.
        /// </summary>
        public static void WriteSheetCalcPrElement(PartManagers.XmlPartManagerBase partManager,
                                           bool fullCalcOnLoadValue = false)
        {
            partManager.XmlWriteManager.WriteStartElement(sheetCalcPr);

            if (fullCalcOnLoadValue)
            {
                string attributeValue = ST_OnOff.ToString(fullCalcOnLoadValue);
                partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.fullCalcOnLoad_Attribute, attributeValue);
            }
        }
        #endregion // WriteSheetCalcPrElement

        #region ReadSheetDataElement

        /// <summary>
        /// A no-op outside DEBUG builds because of the Conditional attribute. This sheetData form
        /// has no attributes to read.
        /// </summary>
        [Conditional("DEBUG")]
        public static void ReadSheetDataElement(PartManagers.XmlPartManagerBase partManager)
        {
        }
        #endregion // ReadSheetDataElement

        #region WriteSheetDataElement

        /// <summary>
        /// Opens an attribute-free sheetData element, into which the caller writes the row
        /// elements.
        /// </summary>
        public static void WriteSheetDataElement(PartManagers.XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(sheetData);
        }
        #endregion // WriteSheetDataElement

        #region ReadSheetDataElement

        /// <summary>
        /// Reads the sheetId and refreshError attributes of a sheetData element, defaulting them to
        /// 0 and false. This is the attributed form, distinct from the attribute-free overload
        /// above.
        /// </summary>
        public static void ReadSheetDataElement(PartManagers.XmlPartManagerBase partManager,
                                          out uint sheetIdValue,
                                          out bool refreshErrorValue)
        {
            sheetIdValue = 0;
            refreshErrorValue = false;

            foreach (var attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case SpreadsheetMLMain.sheetId_Attribute:
                        sheetIdValue = uint.Parse(attributeValue.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;

                    case SpreadsheetMLMain.refreshError_Attribute:
                        refreshErrorValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                }
            }
        }
        #endregion // ReadSheetDataElement

        #region WriteSheetDataElement

        /// <summary>
        /// Opens a sheetData element carrying sheetId and, when true, refreshError. It pairs with
        /// the two-value ReadSheetDataElement overload.
        /// </summary>
        public static void WriteSheetDataElement(PartManagers.XmlPartManagerBase partManager,
                                           uint sheetIdValue,
                                           bool refreshErrorValue = false)
        {
            partManager.XmlWriteManager.WriteStartElement(sheetData);
            //attribute sheetId.
            string attributeValue = sheetIdValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            // sheetId is always written, using the invariant culture, even when it is 0.
            partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.sheetId_Attribute, attributeValue);
            //attribute refreshError.
            if (refreshErrorValue)
            {
                attributeValue = ST_OnOff.ToString(refreshErrorValue);
                partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.refreshError_Attribute, attributeValue);
            }
        }
        #endregion // WriteSheetDataElement

        #region ReadSheetDataSetElement

        /// <summary>
        /// A no-op outside DEBUG builds because of the Conditional attribute. The sheetDataSet
        /// container has no attributes.
        /// </summary>
        [Conditional("DEBUG")]
        public static void ReadSheetDataSetElement(PartManagers.XmlPartManagerBase partManager)
        {
        }
        #endregion // ReadSheetDataSetElement

        #region WriteSheetDataSetElement

        /// <summary>
        /// Opens the sheetDataSet container element. The caller writes the sheetData children and
        /// closes the container.
        /// </summary>
        public static void WriteSheetDataSetElement(PartManagers.XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(sheetDataSet);
        }
        #endregion // WriteSheetDataSetElement

        #region ReadSheetElement

        /// <summary>
        /// Reads a sheet entry: its name, its numeric id, its visibility state and the relationship
        /// id of the part that holds the sheet's content. state defaults to visible, and name and
        /// id stay null when absent.
        /// </summary>
        public static void ReadSheetElement(PartManagers.XmlPartManagerBase partManager,
                                     out string nameValue,
                                     out uint sheetIdValue,
                                     out ST_SheetState stateValue,
                                     out string idValue)
        {
            nameValue = null;
            sheetIdValue = 0;
            // visible is the value kept when no state attribute is present, and it is also the
            // default passed to ParseAttributeEnumValue.
            stateValue = ST_SheetState.visible;
            idValue = null;

            foreach (var attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case SpreadsheetMLMain.name_Attribute:
                        nameValue = attributeValue.Value;
                        break;

                    case SpreadsheetMLMain.sheetId_Attribute:
                        sheetIdValue = uint.Parse(attributeValue.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;

                    case SpreadsheetMLMain.state_Attribute:
                        stateValue = ParseAttributeEnumValue<ST_SheetState>(attributeValue.Value, stateValue);
                        break;

                    // The relationship id lives in another namespace, so it is matched by the full
                    // strict qualified name of that namespace's id attribute instead of by a
                    // SpreadsheetMLMain constant.
                    case "http://purl.oclc.org/ooxml/officeDocument/relationships/id":
                        idValue = attributeValue.Value;
                        break;
                }
            }
        }
        #endregion // ReadSheetElement
    }
}
