/*
 * Reads and writes SpreadsheetML elements as typed values, for a namespace definition whose URI
 * depends on the conformance class. Most Read methods work on the element the part manager's read
 * manager is positioned on. They set every output to a default, then walk the current attributes
 * and overwrite only the ones they recognise. Most Write methods open the element through
 * XmlWriteManager, write only attributes whose values differ from those same defaults, and write
 * any content last, so omitted values read back as the same defaults. EscapeVString and
 * UnescapeVString convert text to and from the _xHHHH_ escape form and share
 * AppendPreviousCharBlock to build their results lazily.
 */
using System;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Text;
using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
    internal sealed partial class SpreadsheetMLMain : XmlNamespaceDefinitionBase
    {
        #region Constructor

        /// <summary>
        /// Private, so only code within SpreadsheetMLMain itself can create an instance.
        /// </summary>
        private SpreadsheetMLMain()
        { }

        #endregion // Constructor

        #region Base Overrides

        public override string GetNamespaceUri(ST_ConformanceClass conformance)
        {
            // Strict maps to NamespaceStrict. Transitional and any other enum value map to
            // NamespaceTransitional, so an unexpected conformance value still gets the
            // transitional URI.
            switch(conformance)
            {
                case ST_ConformanceClass.transitional:
                    return NamespaceTransitional;

                case ST_ConformanceClass.strict:
                    return NamespaceStrict;

                default:
                    return NamespaceTransitional;
            }
        }

        public override string NamespacePrefix
        {
            // Returns null, so this definition supplies no namespace prefix of its own.
            get { return null; }
        }

        #endregion // Base Overrides

        #region Methods

        #region EscapeVString

        /// <summary>
        /// Appends all the characters from value starting at firstCharIndexToAppend up to, but not including, 
        /// currentCharIndex and updates firstCharIndexToAppend to currentCharIndex+1 so that the character 
        /// at currentCharIndex is skipped.
        /// </summary>
        private static void AppendPreviousCharBlock(ref StringBuilder result, string value, int currentCharIndex, ref int firstCharIndexToAppend)
        {
            // The builder is created only on the first change, with the input length as its
            // starting capacity. It is handed back through the ref parameter, so the caller keeps
            // appending to the same instance.
            if (result == null)
                result = new StringBuilder(value.Length);

            result.Append(value, firstCharIndexToAppend, currentCharIndex - firstCharIndexToAppend);
            // Moving the start past currentCharIndex drops that character from the copy, and the
            // caller appends its replacement if it needs one. In the example above the start
            // becomes 3, so the next block begins at "c".
            firstCharIndexToAppend = currentCharIndex + 1;
        }

        /// <summary>
        /// Escapes any characters in the string that cannot be used in the V literal.
        /// </summary>
        private static string EscapeVString(string value)
        {
            // A null input passes straight through as null.
            if (value == null)
                return null;

            // sb stays null until the first character needs escaping, so a string with nothing to
            // escape allocates no builder.
            StringBuilder sb = null;
            int firstCharIndexToAppend = 0;

            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];

                #region _xHHHH_ in the input

                // a literal '_xHHHH_' sequence in the input gets its leading underscore escaped
                // so that it is not read back as an escaped character
                //
                if (c == '_')
                {
                    // A match needs seven characters: '_' at i, 'x' at i+1, four hex digits at i+2
                    // to i+5 and '_' at i+6. The i + 6 < value.Length test keeps every one of
                    // those indexes in range.
                    if ( i + 6 < value.Length && 
                        value[i + 1] == 'x' && value[i + 6] == '_' &&
                        Utilities.IsHexDigit(value[i+2]) &&
                        Utilities.IsHexDigit(value[i+3]) &&
                        Utilities.IsHexDigit(value[i+4]) &&
                        Utilities.IsHexDigit(value[i+5]))
                    {
                        // The '_' at i is replaced by "_x005F_", and the rest of the sequence is
                        // copied later as ordinary text. Example: input "_x0041_" becomes
                        // "_x005F_x0041_", which UnescapeVString turns back into "_x0041_" rather
                        // than a single decoded character.
                        AppendPreviousCharBlock(ref sb, value, i, ref firstCharIndexToAppend);
                        sb.Append("_x005F_");
                    }
                    // don't break because we still need to test it below!!!
                }
                #endregion // _xHHHH_ in the input

                #region Test characters

                // don't bother testing against the tab, line feed and carriage return 
                // since we know those are allowed and don't need to be escaped
                if (c != '\t' &&
                    c != '\n' &&
                    c != '\r')
                {

                    // All control characters from 0-1F and all characters above D7FF are to be escaped,
                    // except for the range E000-FFFD and the character FFFF
                    if (c < ' ' || c > '\uD7FF')
                    {
                        // A character that got this far is below space or above D7FF. Of those,
                        // E000 to FFFD are left alone, which leaves control characters other than
                        // tab, LF and CR, the range D800 to DFFF, FFFE and FFFF.
                        if (c < '\uE000' || c > '\uFFFD')
                        {
                            // FFFF fails this test and is copied unchanged with its surrounding
                            // block, so FFFE is the highest character that gets escaped.
                            if (c < '\uFFFF')
                            {
                                AppendPreviousCharBlock(ref sb, value, i, ref firstCharIndexToAppend);
                                // The character becomes "_x", four uppercase hex digits and "_";
                                // for example, U+0001 becomes "_x0001_".
                                sb.AppendFormat("_x{0:X4}_", (int)c);
                            }
                        }
                    }
                }
                #endregion // Test characters
            }

            // if we didn't escape anything then just return the original value
            if (firstCharIndexToAppend == 0)
                return value;

            // Appends the tail after the last escaped character. Passing value.Length as the index
            // copies everything through the end of the string.
            AppendPreviousCharBlock(ref sb, value, value.Length, ref firstCharIndexToAppend);
            return sb.ToString();        
        }

        #endregion // EscapeVString

        #region UnescapeVString

        /// <summary>
        /// Converts any encoded character's back to their unencoded values in the string.
        /// </summary>
        /// <param name="value">The input string.</param>
        /// <param name="removeNewLines">If true, then CR or NL are removed from the string.</param>
        /// <returns>The unencoded string.</returns>
        private static string UnescapeVString(string value, bool removeNewLines = false)
        {
            // Null passes through unchanged.
            if (value == null)
                return null;

            // Uses the same lazy-builder scheme as EscapeVString: nothing is allocated unless a
            // newline is dropped or a sequence is decoded.
            StringBuilder sb = null;
            int firstCharIndexToAppend = 0;

            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];

                // the only chars we care about are the new lines and the '_' char
                if (c != '_')
                {
                    // When removeNewLines is set, CR and LF are deleted rather than replaced, so
                    // "a\r\nb" and "a\nb" both become "ab".
                    if (removeNewLines)
                    {
                        if (c == '\n')
                        {
                            // Appending the block up to i and advancing the start past i drops the
                            // LF.
                            AppendPreviousCharBlock(ref sb, value, i, ref firstCharIndexToAppend);
                        }
                        else if (c == '\r')
                        {
                            AppendPreviousCharBlock(ref sb, value, i, ref firstCharIndexToAppend);
                            // if this is a CR/NL pair, then we don't want the NL to be addend to the string, which requires skipping it
                            if (i + 1 < value.Length && value[i + 1] == '\n')
                            {
                                // Stepping both i and the block start past the LF drops the pair
                                // together. A CR with no LF after it is dropped on its own.
                                i++;
                                firstCharIndexToAppend++;
                            }
                        }
                    }
                }
                else if (value.Length > i + 6 && value[i + 1] == 'x' && value[i + 6] == '_')
                {
                    int charValue;
                    // Only the '_' at i, the 'x' after it and the '_' six places on were checked,
                    // so the four characters between are checked here by the hex parse. If parsing
                    // fails, the text stays as it is and scanning goes on at the next character.
                    if (int.TryParse(value.Substring(i + 2, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out charValue))
                    {
                        // Example: for "A_x0042_C" at i 1, this appends "A", then the parsed char,
                        // and the block start ends at 8, so "C" is copied at the end.
                        AppendPreviousCharBlock(ref sb, value, i, ref firstCharIndexToAppend);

                        // Scanning resumes after the decoded sequence, so in "_x005F_x0041_" only
                        // the first seven characters are decoded and "x0041_" is copied literally,
                        // giving back "_x0041_".
                        sb.Append((char)charValue);

                        // skip the chars we just unescaped
                        i += 6;
                        // i lands on the closing '_' and the loop's increment moves past it. The
                        // block start moves by the same amount, so none of the seven escape
                        // characters are copied.
                        firstCharIndexToAppend += 6;
                    }
                }
            }

            // if we didn't escape anything then just return the original value
            if (firstCharIndexToAppend == 0)
                return value;

            // Copies whatever follows the last change through to the end of the string.
            AppendPreviousCharBlock(ref sb, value, value.Length, ref firstCharIndexToAppend);
            return sb.ToString();
        }

        #endregion // UnescapeVString

        #region Read/WriteCT_BooleanPropertyElement

        /// <summary>
        /// Reads a boolean property element whose value is in its val attribute. An element without
        /// val reads as true.
        /// </summary>
        private static void ReadCT_BooleanPropertyElement(XmlPartManagerBase partManager, string elementName,
            out bool valValue)
        {
            string valString = partManager.GetOnlyAttributeValue(val_Attribute);
            if (valString == null)
                valValue = true; // By default, the boolean value is true
            else
                valValue = ST_OnOff.ParseBool(valString);
        }

        private static void WriteCT_BooleanPropertyElement(XmlPartManagerBase partManager, string elementName,
            bool valValue = true)
        {
            // Opens the element but writes no end tag. Because true is the read default, val is
            // written only for false, so both values survive a write and read.
            partManager.XmlWriteManager.WriteStartElement(elementName);

            if (valValue == false) // Don't write out the val attribute if it's true (since that's the default)
            {
                string valString = ST_OnOff.ToString(valValue);
                partManager.XmlWriteManager.WriteAttribute(val_Attribute, valString);
            }
        }

        #endregion // Read/WriteCT_BooleanPropertyElement

        #region Read/WriteCT_BorderPrElement

        /// <summary>
        /// Reads the style of one border side. Without a style attribute the style stays none,
        /// which WriteCT_BorderPrElement also leaves out, so none round-trips as an absent
        /// attribute.
        /// </summary>
        public static void ReadCT_BorderPrElement(XmlPartManagerBase partManager, string elementName,
            out ST_BorderStyle styleValue)
        {
            // Default element values
            styleValue = ST_BorderStyle.none;

            // Attributes
            string styleString = partManager.GetOnlyAttributeValue(style_Attribute);
            if (styleString != null)
                styleValue = ParseAttributeEnumValue(styleString, styleValue);
        }

        public static void WriteCT_BorderPrElement(XmlPartManagerBase partManager, string elementName,
            ST_BorderStyle styleValue = ST_BorderStyle.none)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName);

            // Attributes
            if (styleValue != ST_BorderStyle.none) // Don't write out the attribute if it's the default value
            {
                string styleString = GetEnumAttributeString(styleValue);
                partManager.XmlWriteManager.WriteAttribute(style_Attribute, styleString);
            }

            // Content none;
        }

        #endregion // Read/WriteCT_BorderPrElement

        #region Read/WriteCT_ColorElement

        /// <summary>
        /// Each output starts at its absent value, which is null, or 0.0 for tint, and is set only
        /// by a matching attribute, so the caller can tell which color form was given. Attributes
        /// with other names are ignored. Malformed numbers make UInt32.Parse or Double.Parse throw,
        /// and the exception leaves this method.
        /// </summary>
        internal static void ReadCT_ColorElement(XmlPartManagerBase partManager, string elementName,
            out bool? autoValue,
            out uint? indexedValue,
            out ST_UnsignedIntHex? rgbValue,
            out uint? themeValue,
            out double tintValue)
        {
            // Default element values
            autoValue = null;
            indexedValue = null;
            rgbValue = null;
            themeValue = null;
            tintValue = 0.0;

            // Attributes
            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                // Each attribute name is converted with GetStrictQualifiedName before matching, so
                // the cases compare against that form of the name.
                switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case auto_Attribute:
                        autoValue = ST_OnOff.ParseBool(attr.Value);
                        break;

                    case indexed_Attribute:
                        indexedValue = UInt32.Parse(attr.Value, CultureInfo.InvariantCulture);
                        break;

                    case rgb_Attribute:
                        ST_UnsignedIntHex rgb = ST_UnsignedIntHex.Parse(attr.Value);
                        // The length test uses the raw attribute text, so only six-digit values
                        // are widened and eight-digit values keep the alpha they carry. Example:
                        // "FF0000" parses to 0x00FF0000 and becomes 0xFFFF0000.
                        if (attr.Value != null && attr.Value.Length == 6)
                        {
                            // A color written in RGB format is missing the alpha channel. We need ARGB format, 
                            // so in that case the color is made fully opaque.
                            rgb = new ST_UnsignedIntHex((uint)rgb | 0xFF000000U);
                        }

                        rgbValue = rgb;
                        break;

                    case theme_Attribute:
                        themeValue = UInt32.Parse(attr.Value, CultureInfo.InvariantCulture);
                        break;

                    case tint_Attribute:
                        tintValue = Double.Parse(attr.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }

            // Content none;
        }

        internal static void WriteCT_ColorElement(XmlPartManagerBase partManager, string elementName,
            bool? autoValue = null,
            uint? indexedValue = null,
            ST_UnsignedIntHex? rgbValue = null,
            uint? themeValue = null,
            double tintValue = 0.0)
        {
            // Writes only attributes that differ from the reader's defaults: null values and a
            // tint of 0.0 are left out, so reading the output gives the same nulls and zero.
            partManager.XmlWriteManager.WriteStartElement(elementName);

            // Attributes
            string attrString;

            if (autoValue != null)
            {
                attrString = ST_OnOff.ToString(autoValue.Value);
                partManager.XmlWriteManager.WriteAttribute(auto_Attribute, attrString);
            }

            if (indexedValue != null)
            {
                attrString = indexedValue.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(indexed_Attribute, attrString);
            }

            if (rgbValue != null)
            {
                attrString = rgbValue.Value.ToString();
                partManager.XmlWriteManager.WriteAttribute(rgb_Attribute, attrString);
            }

            if (themeValue != null)
            {
                attrString = themeValue.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(theme_Attribute, attrString);
            }

            if (tintValue != 0.0)
            {
                // The "R" format gives text that Double.Parse in ReadCT_ColorElement turns back
                // into the same double.
                attrString = tintValue.ToString("R", CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(tint_Attribute, attrString);
            }

            // Content none;
        }

        #endregion // Read/WriteCT_ColorElement

        #region Read/WriteCT_FormulaElement

        private static void ReadCT_FormulaElement(XmlPartManagerBase partManager, string elementName,
            out string value)
        {
            // Delegates to the shared string-element reader with PreserveSpaceMode.None, the same
            // mode WriteCT_FormulaElement passes when writing.
            value = ReadXmlStringElement(partManager, elementName, PreserveSpaceMode.None);
        }

        private static void WriteCT_FormulaElement(XmlPartManagerBase partManager, string elementName,
            string value)
        {
            WriteXmlStringElement(partManager, elementName, null/*elementValue*/, value, null, PreserveSpaceMode.None);
        }

        #endregion // Read/WriteCT_FormulaElement

        #region Read/WriteCT_PageBreakElement

        /// <summary>
        /// Both counts default to 0 and are replaced only when their attribute is present. The
        /// writer omits zeros, so 0 and a missing attribute read the same.
        /// </summary>
        private static void ReadCT_PageBreakElement(XmlPartManagerBase partManager, string elementName,
            out uint countValue,
            out uint manualBreakCountValue)
        {
            // Default element values
            countValue = 0;
            manualBreakCountValue = 0;

            // Attributes
            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case count_Attribute:
                        // A negative or non-numeric count makes UInt32.Parse throw.
                        countValue = UInt32.Parse(attr.Value, CultureInfo.InvariantCulture);
                        break;

                    case manualBreakCount_Attribute:
                        manualBreakCountValue = UInt32.Parse(attr.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }

            // Content none;
        }

        private static void WriteCT_PageBreakElement(XmlPartManagerBase partManager, string elementName,
            uint countValue = 0,
            uint manualBreakCountValue = 0)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName);

            // Attributes
            string attrValue;

            if (countValue != 0) // Don't write out the attribute if it's the default value
            {
                attrValue = countValue.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(count_Attribute, attrValue);
            }

            if (manualBreakCountValue != 0) // Don't write out the attribute if it's the default value
            {
                attrValue = manualBreakCountValue.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(manualBreakCount_Attribute, attrValue);
            }

            // Content none;
        }

        #endregion // Read/WriteCT_PageBreakElement

        #region Read/WriteCT_TableFormulaElement

        /// <summary>
        /// array is false when its attribute is absent. The content is taken directly as
        /// CurrentElementValue, without the string-element helper that CT_Formula uses.
        /// </summary>
        private static void ReadCT_TableFormulaElement(XmlPartManagerBase partManager, string elementName,
            out string value,
            out bool arrayValue)
        {
            // Attributes
            string arrayString = partManager.GetOnlyAttributeValue(array_Attribute);
            if (arrayString == null)
                arrayValue = false; // By default, this attribute is false
            else
                arrayValue = ST_OnOff.ParseBool(arrayString);

            // Content
            value = partManager.XmlReadManager.CurrentElementValue;
        }

        private static void WriteCT_TableFormulaElement(XmlPartManagerBase partManager, string elementName,
            string value,
            bool arrayValue = false)
        {
            // The array attribute goes out before WriteValue, because in XML an element's
            // attributes come before its content.
            partManager.XmlWriteManager.WriteStartElement(elementName);

            // Attributes
            if (arrayValue != false) // Don't write out the attribute if it's false since that's the default value
            {
                string arrayString = ST_OnOff.ToString(arrayValue);
                partManager.XmlWriteManager.WriteAttribute(array_Attribute, arrayString);
            }

            // Content
            partManager.XmlWriteManager.WriteValue(value);
        }

        #endregion // Read/WriteCT_TableFormulaElement

        #region Read/WriteAlignmentElement

        /// <summary>
        /// The nullable outputs stay null when their attribute is absent, while the three flags
        /// default to false. textRotation, indent and readingOrder are parsed as unsigned, so
        /// negative text throws; only relativeIndent is parsed as Int32 and may be negative.
        /// </summary>
        public static void ReadAlignmentElement(XmlPartManagerBase partManager,
            out ST_HorizontalAlignment? horizontalValue,
            out ST_VerticalAlignment? verticalValue,
            out uint? textRotationValue,
            out bool wrapTextValue,
            out uint? indentValue,
            out int? relativeIndentValue,
            out bool justifyLastLineValue,
            out bool shrinkToFitValue,
            out uint? readingOrderValue)
        {
            // Default element values
            horizontalValue = null;
            verticalValue = null;
            textRotationValue = null;
            wrapTextValue = false;
            indentValue = null;
            relativeIndentValue = null;
            justifyLastLineValue = false;
            shrinkToFitValue = false;
            readingOrderValue = null;

            // Attributes
            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case horizontal_Attribute:
                        horizontalValue = ParseAttributeEnumValue(attr.Value, ST_HorizontalAlignment.general);
                        break;

                    case vertical_Attribute:
                        verticalValue = ParseAttributeEnumValue(attr.Value, ST_VerticalAlignment.top);
                        break;

                    case textRotation_Attribute:
                        textRotationValue = UInt32.Parse(attr.Value, CultureInfo.InvariantCulture);
                        break;

                    case wrapText_Attribute:
                        wrapTextValue = ST_OnOff.ParseBool(attr.Value);
                        break;

                    case indent_Attribute:
                        indentValue = UInt32.Parse(attr.Value, CultureInfo.InvariantCulture);
                        break;

                    case relativeIndent_Attribute:
                        relativeIndentValue = Int32.Parse(attr.Value, CultureInfo.InvariantCulture);
                        break;

                    case justifyLastLine_Attribute:
                        justifyLastLineValue = ST_OnOff.ParseBool(attr.Value);
                        break;

                    case shrinkToFit_Attribute:
                        shrinkToFitValue = ST_OnOff.ParseBool(attr.Value);
                        break;

                    case readingOrder_Attribute:
                        readingOrderValue = UInt32.Parse(attr.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        public static void WriteAlignmentElement(XmlPartManagerBase partManager,
            ST_HorizontalAlignment? horizontalValue = null,
            ST_VerticalAlignment? verticalValue = null,
            uint? textRotationValue = null,
            bool wrapTextValue = false,
            uint? indentValue = null,
            int? relativeIndentValue = null,
            bool justifyLastLineValue = false,
            bool shrinkToFitValue = false,
            uint? readingOrderValue = null)
        {
            // Always opens an alignment element, even when every argument has its default. A null
            // nullable or a false flag writes nothing, which matches the reader's defaults, so
            // each value survives a write and read.
            partManager.XmlWriteManager.WriteStartElement(alignment);

            // Attributes
            string attrString;

            if (horizontalValue != null)
            {
                attrString = GetEnumAttributeString(horizontalValue.Value);
                partManager.XmlWriteManager.WriteAttribute(horizontal_Attribute, attrString);
            }

            if (verticalValue != null)
            {
                attrString = GetEnumAttributeString(verticalValue.Value);
                partManager.XmlWriteManager.WriteAttribute(vertical_Attribute, attrString);
            }

            if (textRotationValue != null)
            {
                attrString = textRotationValue.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(textRotation_Attribute, attrString);
            }

            if (wrapTextValue != false) // Don't write out the attribute if it's the default value
            {
                attrString = ST_OnOff.ToString(wrapTextValue);
                partManager.XmlWriteManager.WriteAttribute(wrapText_Attribute, attrString);
            }

            if (indentValue != null)
            {
                attrString = indentValue.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(indent_Attribute, attrString);
            }

            if (relativeIndentValue != null)
            {
                attrString = relativeIndentValue.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(relativeIndent_Attribute, attrString);
            }

            if (justifyLastLineValue != false) // Don't write out the attribute if it's the default value
            {
                attrString = ST_OnOff.ToString(justifyLastLineValue);
                partManager.XmlWriteManager.WriteAttribute(justifyLastLine_Attribute, attrString);
            }

            if (shrinkToFitValue != false) // Don't write out the attribute if it's the default value
            {
                attrString = ST_OnOff.ToString(shrinkToFitValue);
                partManager.XmlWriteManager.WriteAttribute(shrinkToFit_Attribute, attrString);
            }

            if (readingOrderValue != null)
            {
                attrString = readingOrderValue.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(readingOrder_Attribute, attrString);
            }

            // Content none;
        }

        #endregion // Read/WriteAlignmentElement

        #region Read/WriteAnchorElement

        /// <summary>
        /// Both flags default to false and change only when their attribute is present.
        /// </summary>
        public static void ReadAnchorElement(XmlPartManagerBase partManager,
            out bool moveWithCellsValue,
            out bool sizeWithCellsValue)
        {
            // Default element values
            moveWithCellsValue = false;
            sizeWithCellsValue = false;

            // Attributes
            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case moveWithCells_Attribute:
                        moveWithCellsValue = ST_OnOff.ParseBool(attr.Value);
                        break;

                    case sizeWithCells_Attribute:
                        sizeWithCellsValue = ST_OnOff.ParseBool(attr.Value);
                        break;
                }
            }
        }

        public static void WriteAnchorElement(XmlPartManagerBase partManager,
            bool moveWithCellsValue = false,
            bool sizeWithCellsValue = false)
        {
            // Writes only the flags that are true, matching the false defaults in
            // ReadAnchorElement.
            partManager.XmlWriteManager.WriteStartElement(anchor);

            // Attributes
            string attrString;

            if (moveWithCellsValue != false) // Don't write out the attribute if it's the default value
            {
                attrString = ST_OnOff.ToString(moveWithCellsValue);
                partManager.XmlWriteManager.WriteAttribute(moveWithCells_Attribute, attrString);
            }

            if (sizeWithCellsValue != false) // Don't write out the attribute if it's the default value
            {
                attrString = ST_OnOff.ToString(sizeWithCellsValue);
                partManager.XmlWriteManager.WriteAttribute(sizeWithCells_Attribute, attrString);
            }

            // Content none;
        }

        #endregion // Read/WriteAnchorElement

        #region Read/WriteAuthorElement

        public static void ReadAuthorElement(XmlPartManagerBase partManager,
            out string value)
        {
            // Author names are plain string elements, read with PreserveSpaceMode.None, the same
            // mode WriteAuthorElement uses.
            value = ReadXmlStringElement(partManager, author, PreserveSpaceMode.None);
        }

        public static void WriteAuthorElement(XmlPartManagerBase partManager,
            string value)
        {
            WriteXmlStringElement(partManager, author, null/*elementValue*/, value, null, PreserveSpaceMode.None);
        }

        #endregion // Read/WriteAuthorElement

        #region Read/WriteAuthorsElement

        /// <summary>
        /// Because of Conditional("DEBUG"), calls to this empty method are compiled away unless
        /// DEBUG is defined. There are no attributes to read.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        public static void ReadAuthorsElement(XmlPartManagerBase partManager)
        {
            // Content none;
        }

        public static void WriteAuthorsElement(XmlPartManagerBase partManager)
        {
            // Opens the authors element, which has no attributes of its own.
            partManager.XmlWriteManager.WriteStartElement(authors);

            // Content none;
        }

        #endregion // Read/WriteAuthorsElement

        #region Read/WriteAutoFilterElement

        public static void ReadAutoFilterElement(XmlPartManagerBase partManager,
            out string refValue)
        {
            // Attributes
            refValue = partManager.GetOnlyAttributeValue(ref_Attribute);

            // Content skip;
        }

        public static void WriteAutoFilterElement(XmlPartManagerBase partManager,
            string refValue)
        {
            partManager.XmlWriteManager.WriteStartElement(autoFilter);

            // Attributes
            string attrValue;

            // Unlike the other writers here, ref is written unconditionally, with no null or
            // default check.
            attrValue = refValue;
            partManager.XmlWriteManager.WriteAttribute(ref_Attribute, attrValue);

            // Content skip;
        }

        #endregion // Read/WriteAutoFilterElement

        #region Read/WriteBElement

        public static void ReadBElement(XmlPartManagerBase partManager,
            out bool valValue)
        {
            // b is read as a CT_BooleanProperty, so an element without val means true.
            ReadCT_BooleanPropertyElement(partManager, b, out valValue);
        }

        public static void WriteBElement(XmlPartManagerBase partManager,
            bool valValue = true)
        {
            WriteCT_BooleanPropertyElement(partManager, b, valValue);
        }

        #endregion // Read/WriteBElement

        #region Read/WriteBgColorElement

        public static void ReadBgColorElement(XmlPartManagerBase partManager,
            out bool? autoValue,
            out uint? indexedValue,
            out ST_UnsignedIntHex? rgbValue,
            out uint? themeValue,
            out double tintValue)
        {
            // bgColor shares the CT_Color layout, including widening a six-digit rgb value to
            // opaque ARGB.
            ReadCT_ColorElement(partManager, bgColor, out autoValue, out indexedValue, out rgbValue, out themeValue, out tintValue);
        }

        public static void WriteBgColorElement(XmlPartManagerBase partManager,
            bool? autoValue = null,
            uint? indexedValue = null,
            ST_UnsignedIntHex? rgbValue = null,
            uint? themeValue = null,
            double tintValue = 0.0)
        {
            WriteCT_ColorElement(partManager, bgColor, autoValue, indexedValue, rgbValue, themeValue, tintValue);
        }

        #endregion // Read/WriteBgColorElement

        #region Read/WriteBookViewsElement

        /// <summary>
        /// Compiled away outside DEBUG builds, like ReadAuthorsElement, and there is nothing to
        /// read.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        public static void ReadBookViewsElement(XmlPartManagerBase partManager)
        {
            // Content none;
        }

        public static void WriteBookViewsElement(XmlPartManagerBase partManager)
        {
            // Opens bookViews, which has no attributes.
            partManager.XmlWriteManager.WriteStartElement(bookViews);

            // Content none;
        }

        #endregion // Read/WriteBookViewsElement

        #region Read/WriteBorderElement

        /// <summary>
        /// outline defaults to true while both diagonal flags default to false; only attributes
        /// that are present change them.
        /// </summary>
        public static void ReadBorderElement(XmlPartManagerBase partManager,
            out bool diagonalUpValue,
            out bool diagonalDownValue,
            out bool outlineValue)
        {
            // Default element values
            diagonalUpValue = false;
            diagonalDownValue = false;
            outlineValue = true;

            // Attributes
            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case diagonalUp_Attribute:
                        diagonalUpValue = ST_OnOff.ParseBool(attr.Value);
                        break;

                    case diagonalDown_Attribute:
                        diagonalDownValue = ST_OnOff.ParseBool(attr.Value);
                        break;

                    case outline_Attribute:
                        outlineValue = ST_OnOff.ParseBool(attr.Value);
                        break;
                }
            }
        }

        public static void WriteBorderElement(XmlPartManagerBase partManager,
            bool diagonalUpValue = false,
            bool diagonalDownValue = false,
            bool outlineValue = true)
        {
            partManager.XmlWriteManager.WriteStartElement(border);

            // Attributes
            string attrString;

            if (diagonalUpValue != false) // Don't write out the attribute if it's the default value
            {
                attrString = ST_OnOff.ToString(diagonalUpValue);
                partManager.XmlWriteManager.WriteAttribute(diagonalUp_Attribute, attrString);
            }

            if (diagonalDownValue != false) // Don't write out the attribute if it's the default value
            {
                attrString = ST_OnOff.ToString(diagonalDownValue);
                partManager.XmlWriteManager.WriteAttribute(diagonalDown_Attribute, attrString);
            }

            // outline is written only when it is false, the opposite of the other two flags,
            // because its default is true.
            if (outlineValue != true) // Don't write out the attribute if it's the default value
            {
                attrString = ST_OnOff.ToString(outlineValue);
                partManager.XmlWriteManager.WriteAttribute(outline_Attribute, attrString);
            }

            // Content skip;
        }

        #endregion // Read/WriteBorderElement

        #region Read/WriteBordersElement

        /// <summary>
        /// count stays null when absent; otherwise it is parsed as unsigned, so a negative or
        /// non-numeric count throws.
        /// </summary>
        public static void ReadBordersElement(XmlPartManagerBase partManager,
            out uint? countValue)
        {
            // Attributes
            string attrValue = partManager.GetOnlyAttributeValue(count_Attribute);
            if (attrValue == null)
                countValue = null;
            else
                countValue = UInt32.Parse(attrValue, CultureInfo.InvariantCulture);

            // Content skip;
        }

        public static void WriteBordersElement(XmlPartManagerBase partManager,
            uint? countValue = null)
        {
            partManager.XmlWriteManager.WriteStartElement(borders);

            // Attributes
            string attrValue;

            // count is written only when supplied, so null round-trips as an absent attribute.
            if (countValue != null)
            {
                attrValue = countValue.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(count_Attribute, attrValue);
            }

            // Content skip;
        }

        #endregion // Read/WriteBordersElement

        #region Read/WriteBottomElement

        public static void ReadBottomElement(XmlPartManagerBase partManager,
            out ST_BorderStyle styleValue)
        {
            // bottom is a CT_BorderPr, so its style reads as none when the attribute is missing.
            ReadCT_BorderPrElement(partManager, bottom, out styleValue);
        }

        public static void WriteBottomElement(XmlPartManagerBase partManager,
            ST_BorderStyle styleValue = ST_BorderStyle.none)
        {
            // A none style writes a bare bottom element with no style attribute.
            WriteCT_BorderPrElement(partManager, bottom, styleValue);
        }

        #endregion // Read/WriteBottomElement

        #region Read/WriteBrkElement

        /// <summary>
        /// Reads one break. id defaults to 0, min and max stay null unless present, and man and pt
        /// default to false. Every numeric value goes through UInt32.Parse with the invariant
        /// culture, so malformed or negative text throws.
        /// </summary>
        public static void ReadBrkElement(XmlPartManagerBase partManager,
            out uint idValue,
            out uint? minValue,
            out uint? maxValue,
            out bool manValue,
            out bool ptValue)
        {
            // Default element values
            idValue = 0;
            minValue = null;
            maxValue = null;
            manValue = false;
            ptValue = false;

            // Attributes
            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case id_Attribute:
                        idValue = UInt32.Parse(attr.Value, CultureInfo.InvariantCulture);
                        break;

                    case min_Attribute:
                        minValue = UInt32.Parse(attr.Value, CultureInfo.InvariantCulture);
                        break;

                    case max_Attribute:
                        maxValue = UInt32.Parse(attr.Value, CultureInfo.InvariantCulture);
                        break;

                    case man_Attribute:
                        manValue = ST_OnOff.ParseBool(attr.Value);
                        break;

                    case pt_Attribute:
                        ptValue = ST_OnOff.ParseBool(attr.Value);
                        break;
                }
            }

            // Content skip;
        }

        #endregion // Read/WriteBrkElement

        #endregion // Methods
    }
}
