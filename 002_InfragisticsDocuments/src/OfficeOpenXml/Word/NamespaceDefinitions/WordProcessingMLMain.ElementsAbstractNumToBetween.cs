/*
 * Converts between WordprocessingML markup and typed values. It parses attribute text into enum
 * values for tab justification and text direction, and it holds one read/write helper pair per
 * shared complex type: border, decimal number, on/off, language, half-point and twips measures,
 * string, table width and text. Each element-specific public method passes its own element name to
 * the helper for its type. Readers read the attributes of the part manager's current element and
 * compare their names in strict qualified form, so transitional and strict names land on the same
 * case. Writers start the element with the "w" prefix and then add attributes; none of the writers
 * here ends the element it starts.
 */
using System;
using System.Diagnostics;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Word.NamespaceDefinitions
{
    internal sealed partial class WordProcessingMLMain : XmlNamespaceDefinitionBase
    {
        #region Parser Methods

        /// <summary>
        /// Maps tab justification text to ST_TabJc. Both "left" and "start" become start, and both
        /// "right" and "end" become end, so either spelling reads the same. Null, empty or unknown
        /// text returns defaultValue, and partManager is not used.
        /// </summary>
        private static ST_TabJc ParseST_TabJcText( string value, ST_TabJc defaultValue, XmlPartManagerBase partManager )
        {
            if ( string.IsNullOrEmpty( value ) ) { return defaultValue; }
            switch ( value )
            {
                case "bar": return ST_TabJc.bar;
                case "center": return ST_TabJc.center;
                case "clear": return ST_TabJc.clear;
                // The enum member needs a leading underscore because "decimal" is a C# keyword.
                // The attribute text itself is plain "decimal".
                case "decimal": return ST_TabJc._decimal;
                case "num": return ST_TabJc.num;
                case "left": return ST_TabJc.start;
                case "start": return ST_TabJc.start;
                case "right": return ST_TabJc.end;
                case "end": return ST_TabJc.end;
                default: return defaultValue;
            }
        }

        /// <summary>
        /// Produces the attribute text for a text direction. A strict document writes the enum name
        /// unchanged. Any other conformance maps each of the six strict names to its transitional
        /// spelling. For example, lr is written as "btLr" in a transitional document and as "lr" in
        /// a strict one.
        /// </summary>
        private static string GetST_TextDirectionText( XmlPartManagerBase partManager, ST_TextDirection value )
        {
            // The enum members already carry the strict names, so strict output needs no mapping.
            if ( partManager.DocumentManager.Conformance == ST_ConformanceClass.strict ) { return value.ToString(); }
            switch (value)
            {
                case ST_TextDirection.tb: return "lrTb";
                case ST_TextDirection.tbV: return "lrTbV";
                case ST_TextDirection.lr: return "btLr";
                case ST_TextDirection.lrV: return "tbLrV";
                case ST_TextDirection.rl: return "tbRl";
                case ST_TextDirection.rlV: return "tbRlV";
                // Any member outside the six mapped cases is written by its enum name in every
                // conformance class.
                default: return value.ToString();
            }
        }

        /// <summary>
        /// Accepts both the transitional and the strict spelling of each direction and returns the
        /// strict enum member. This makes the method the inverse of GetST_TextDirectionText in
        /// either conformance: "btLr" and "lr" both read as lr. Unlike the writer, it never checks
        /// the conformance class. Null, empty or unknown text returns defaultValue.
        /// </summary>
        private static ST_TextDirection ParseST_TextDirectionText( string value, ST_TextDirection defaultValue, XmlPartManagerBase partManager )
        {
            if (string.IsNullOrEmpty(value)) { return defaultValue; }
            switch (value)
            {
                case "btLr": return ST_TextDirection.lr; // transitional -> strict form
                case "lr": return ST_TextDirection.lr;
                case "tbLrV": return ST_TextDirection.lrV; // transitional -> strict form
                case "lrV": return ST_TextDirection.lrV;
                case "tbRl": return ST_TextDirection.rl; // transitional -> strict form
                case "rl": return ST_TextDirection.rl;
                case "tbRlV": return ST_TextDirection.rlV; // transitional -> strict form
                case "rlV": return ST_TextDirection.rlV;
                case "lrTb": return ST_TextDirection.tb; // transitional -> strict form
                case "tb": return ST_TextDirection.tb;
                case "lrTbV": return ST_TextDirection.tbV; // transitional -> strict form
                case "tbV": return ST_TextDirection.tbV;
                default: return defaultValue;
            }
        }

        #endregion Parser Methods

        #region Read/Write Element Methods

        /// <summary>
        /// Fills every output from the current element's attributes, and each output keeps its
        /// preset value when its attribute is absent. val starts at nil; all the other outputs
        /// start as null, meaning "not specified". If an attribute appears more than once, the last
        /// occurrence wins because the loop overwrites. Parsing is delegated to each value type's
        /// Parse or ParseBool.
        /// </summary>
        private static void ReadCT_BorderElement(XmlPartManagerBase partManager, string elementName, out ST_Border valValue, out ST_HexColor? colorValue, out ST_ThemeColor? themeColorValue, out ST_UcharHexNumber? themeTintValue, out ST_UcharHexNumber? themeShadeValue, out ST_EighthPointMeasure? szValue, out ST_PointMeasure? spaceValue, out bool? shadowValue, out bool? frameValue, bool verifyElementName = true)
        {
            valValue = ST_Border.nil;
            colorValue = null;
            themeColorValue = null;
            themeTintValue = null;
            themeShadeValue = null;
            szValue = null;
            spaceValue = null;
            shadowValue = null;
            frameValue = null;
            // The switch compares strict qualified names, so an attribute is matched by its strict
            // name whatever conformance the document uses.
            foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (av.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    // The current valValue, which is nil unless val was already read, is passed as
                    // the fallback for text that ParseAttributeEnumValue does not map.
                    case WordProcessingMLMain.val: valValue = ParseAttributeEnumValue<ST_Border>(av.Value, valValue); break;
                    case WordProcessingMLMain.color: colorValue = ST_HexColor.Parse(av.Value); break;
                    // The border reader supplies none as the fallback theme color, while
                    // ReadBackgroundElement supplies dark1.
                    case WordProcessingMLMain.themeColor: themeColorValue = ParseAttributeEnumValue<ST_ThemeColor>(av.Value, ST_ThemeColor.none); break;
                    case WordProcessingMLMain.themeTint: themeTintValue = ST_UcharHexNumber.Parse(av.Value); break;
                    case WordProcessingMLMain.themeShade: themeShadeValue = ST_UcharHexNumber.Parse(av.Value); break;
                    case WordProcessingMLMain.sz: szValue = ST_EighthPointMeasure.Parse(av.Value); break;
                    case WordProcessingMLMain.space: spaceValue = ST_PointMeasure.Parse(av.Value); break;
                    case WordProcessingMLMain.shadow: shadowValue = ST_OnOff.ParseBool(av.Value); break;
                    case WordProcessingMLMain.frame: frameValue = ST_OnOff.ParseBool(av.Value); break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Writes a border element. val is always written. Each other attribute is written only
        /// when its nullable argument has a value, so a border read with missing attributes is
        /// written back without them. For example, a border with only val and sz set produces just
        /// those two attributes.
        /// </summary>
        private static void WriteCT_BorderElement(XmlPartManagerBase partManager, string elementName, ST_Border valValue, ST_HexColor? colorValue, ST_ThemeColor? themeColorValue, ST_UcharHexNumber? themeTintValue, ST_UcharHexNumber? themeShadeValue, ST_EighthPointMeasure? szValue, ST_PointMeasure? spaceValue, bool? shadowValue, bool? frameValue)
        {
            partManager.XmlWriteManager.WriteStartElement( elementName, "w" );
            // One string variable is reused for every attribute. Each conditional line assigns it
            // before writing, so a stale value is never written.
            string value = GetEnumAttributeString<ST_Border>(valValue);
            partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.val, value );
            if ( colorValue != null ) { value = colorValue.ToString(); partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.color, value ); }
            if ( themeColorValue != null ) { value = GetEnumAttributeString<ST_ThemeColor>(themeColorValue.Value); partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.themeColor, value ); }
            if ( themeTintValue != null ) { value = themeTintValue.ToString(); partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.themeTint, value ); }
            if ( themeShadeValue != null ) { value = themeShadeValue.ToString(); partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.themeShade, value ); }
            if ( szValue != null ) { value = szValue.ToString(); partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.sz, value ); }
            if ( spaceValue != null ) { value = spaceValue.ToString(); partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.space, value ); }
            if ( shadowValue != null ) { value = ST_OnOff.ToString( shadowValue.Value ); partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.shadow, value ); }
            if ( frameValue != null ) { value = ST_OnOff.ToString( frameValue.Value ); partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.frame, value ); }
        }

        /// <summary>
        /// A missing val attribute yields ST_DecimalNumber.Empty rather than a parsed number.
        /// Otherwise the attribute text goes to ST_DecimalNumber.Parse.
        /// </summary>
        private static void ReadCT_DecimalNumberElement(XmlPartManagerBase partManager, string elementName, out ST_DecimalNumber valValue)
        {
            string value = partManager.GetOnlyAttributeValue(val);
            if (value == null) { valValue = ST_DecimalNumber.Empty; return; }
            valValue = ST_DecimalNumber.Parse(value);
        }

        /// <summary>
        /// Writes val unconditionally from valValue.ToString(), including when valValue is Empty.
        /// </summary>
        private static void WriteCT_DecimalNumberElement(XmlPartManagerBase partManager, string elementName, ST_DecimalNumber valValue)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "w");
            partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.val, valValue.ToString() );
        }

        /// <summary>
        /// Because of the Conditional attribute, calls to this method are kept only in builds that
        /// define DEBUG. The body is empty, so an element of this type carries no data to read.
        /// </summary>
        [Conditional("DEBUG")]
        private static void ReadCT_EmptyElement(XmlPartManagerBase partManager, string elementName)
        {
        }

        /// <summary>
        /// An empty-typed element is written as a bare start element with no attributes.
        /// </summary>
        private static void WriteCT_EmptyElement(XmlPartManagerBase partManager, string elementName)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "w");
        }

        /// <summary>
        /// Collects the three language attributes as raw strings with no parsing. Each one stays
        /// null when absent, and a repeated attribute keeps its last value.
        /// </summary>
        private static void ReadCT_LanguageElement(XmlPartManagerBase partManager, string elementName, out string valValue, out string eastAsiaValue, out string bidiValue)
        {
            valValue = null;
            eastAsiaValue = null;
            bidiValue = null;
            foreach (var av in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (av.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case WordProcessingMLMain.val: valValue =  av.Value; break;
                    case WordProcessingMLMain.eastAsia: eastAsiaValue =  av.Value; break;
                    case WordProcessingMLMain.bidi: bidiValue =  av.Value; break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Unlike the border writer, this method has no null checks. Each of the three values goes
        /// to WriteAttribute as is, so whatever WriteAttribute does with null decides whether an
        /// absent value appears in the output.
        /// </summary>
        private static void WriteCT_LanguageElement(XmlPartManagerBase partManager, string elementName, string valValue, string eastAsiaValue, string bidiValue)
        {
            partManager.XmlWriteManager.WriteStartElement( elementName, "w" );
            var value = valValue;
            partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.val, value );
            value = eastAsiaValue;
            partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.eastAsia, value );
            value = bidiValue;
            partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.bidi, value );
        }

        /// <summary>
        /// A missing val attribute yields default(ST_HpsMeasure) rather than a parsed value.
        /// Callers cannot tell "absent" apart from a parsed value equal to the default.
        /// </summary>
        private static void ReadCT_HpsMeasureElement(XmlPartManagerBase partManager, string elementName, out ST_HpsMeasure valValue)
        {
            string value = partManager.GetOnlyAttributeValue(val);
            if (value == null){ valValue = default(ST_HpsMeasure); return; }
            valValue = ST_HpsMeasure.Parse(value);
        }

        private static void WriteCT_HpsMeasureElement(XmlPartManagerBase partManager, string elementName, ST_HpsMeasure valValue)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "w");
            partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.val, valValue.ToString() );
        }

        /// <summary>
        /// For on/off elements, presence alone means on. A missing val attribute reads as true, and
        /// any given text is parsed by ST_OnOff.ParseBool.
        /// </summary>
        private static void ReadCT_OnOffElement(XmlPartManagerBase partManager, string elementName, out bool valValue)
        {
            string value = partManager.GetOnlyAttributeValue(val);
            if (value == null){ valValue = true; return; }
            valValue = ST_OnOff.ParseBool(value);
        }

        /// <summary>
        /// This writer mirrors the reader. true is written as a bare element, and val is added only
        /// for false. For example, true becomes &lt;w:b/&gt;, which the reader turns back into
        /// true; false carries an explicit val, which ParseBool reads back as false.
        /// </summary>
        private static void WriteCT_OnOffElement(XmlPartManagerBase partManager, string elementName, bool valValue = true)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "w");
            if (valValue == false) { partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.val, ST_OnOff.ToString( valValue ) ); }
        }

        /// <summary>
        /// Same rule as the unsigned half-point reader: an absent val gives
        /// default(ST_SignedHpsMeasure).
        /// </summary>
        private static void ReadCT_SignedHpsMeasureElement(XmlPartManagerBase partManager, string elementName, out ST_SignedHpsMeasure valValue)
        {
            string value = partManager.GetOnlyAttributeValue(val);
            if (value == null){ valValue = default(ST_SignedHpsMeasure); return; }
            valValue = ST_SignedHpsMeasure.Parse(value);
        }

        private static void WriteCT_SignedHpsMeasureElement(XmlPartManagerBase partManager, string elementName, ST_SignedHpsMeasure valValue)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "w");
            partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.val, valValue.ToString() );
        }

        /// <summary>
        /// An absent val gives default(ST_SignedTwipsMeasure). Otherwise the text is parsed by
        /// ST_SignedTwipsMeasure.Parse.
        /// </summary>
        private static void ReadCT_SignedTwipsMeasureElement(XmlPartManagerBase partManager, string elementName, out ST_SignedTwipsMeasure valValue)
        {
            string value = partManager.GetOnlyAttributeValue(val);
            if (value == null){ valValue = default(ST_SignedTwipsMeasure); return; }
            valValue = ST_SignedTwipsMeasure.Parse(value);
        }

        private static void WriteCT_SignedTwipsMeasureElement(XmlPartManagerBase partManager, string elementName, ST_SignedTwipsMeasure valValue)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "w");
            partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.val, valValue.ToString() );
        }

        /// <summary>
        /// The raw val text is returned without parsing. The result is null when
        /// GetOnlyAttributeValue finds no val attribute.
        /// </summary>
        private static void ReadCT_StringElement(XmlPartManagerBase partManager, string elementName, out string valValue)
        {
            valValue = partManager.GetOnlyAttributeValue(val);
        }

        /// <summary>
        /// valValue goes to WriteAttribute unchanged, with no null check.
        /// </summary>
        private static void WriteCT_StringElement(XmlPartManagerBase partManager, string elementName, string valValue)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "w");
            partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.val, valValue );
        }

        /// <summary>
        /// Reads a table width. When attributes are absent, w defaults to a zero percentage and
        /// type defaults to dxa. w is parsed with the document's conformance class because
        /// ST_MeasurementOrPercent.Parse takes it as an argument. The two attributes are parsed
        /// independently, so their order in the markup does not matter.
        /// </summary>
        private static void ReadCT_TblWidthElement(XmlPartManagerBase partManager, string elementName, out ST_MeasurementOrPercent wValue, out ST_TblWidth typeValue, bool verifyElementName = true)
        {
            // A zero ST_Percentage is wrapped in ST_DecimalNumberOrPercent and then cast to the
            // measurement-or-percent type. The true flag is passed to that constructor.
            wValue = (ST_MeasurementOrPercent)new ST_DecimalNumberOrPercent( (ST_Percentage)0d, true );
            typeValue = ST_TblWidth.dxa;
            ST_ConformanceClass conformance = partManager.DocumentManager.Conformance;
            foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (av.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case WordProcessingMLMain.w: wValue = ST_MeasurementOrPercent.Parse(av.Value, conformance); break;
                    // The current typeValue, which is dxa unless type was already read, is passed
                    // as the fallback for unrecognized type text.
                    case WordProcessingMLMain.type: typeValue = ParseAttributeEnumValue<ST_TblWidth>(av.Value, typeValue); break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Both attributes are always written. w is formatted with the same conformance class that
        /// the reader uses for parsing.
        /// </summary>
        private static void WriteCT_TblWidthElement(XmlPartManagerBase partManager, string elementName, ST_MeasurementOrPercent wValue, ST_TblWidth typeValue)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "w");
            string value = wValue.ToString( partManager.DocumentManager.Conformance );
            partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.w, value );
            value = GetEnumAttributeString<ST_TblWidth>(typeValue);
            partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.type, value );
        }

        /// <summary>
        /// Reads the element's text content through ReadXmlStringElement instead of an attribute.
        /// PreserveSpaceMode.None is passed to it.
        /// </summary>
        private static void ReadCT_TextElement(XmlPartManagerBase partManager, string elementName, out string value)
        {
            value = ReadXmlStringElement( partManager, elementName, PreserveSpaceMode.None );
        }

        /// <summary>
        /// beforeWriteValueCallback is handed to WriteXmlStringElement together with the text. The
        /// null argument fills its parameter between the element name and the value.
        /// </summary>
        private static void WriteCT_TextElement(XmlPartManagerBase partManager, string elementName, string value, Action beforeWriteValueCallback)
        {
            WriteXmlStringElement( partManager, elementName, null, value, beforeWriteValueCallback, PreserveSpaceMode.None );
        }

        #endregion Read/Write Element Methods

        #region Elements

        /// <summary>
        /// Reads the abstractNumId attribute from the current element. When the attribute is
        /// missing, the result is ST_DecimalNumber.Empty; otherwise it is parsed.
        /// </summary>
        public static void ReadAbstractNumElement(XmlPartManagerBase partManager, out ST_DecimalNumber abstractNumIdValue)
        {
            string value = partManager.GetOnlyAttributeValue(WordProcessingMLMain.abstractNumId);
            if (value == null){ abstractNumIdValue = ST_DecimalNumber.Empty; return; }
            abstractNumIdValue = ST_DecimalNumber.Parse(value);
        }

        /// <summary>
        /// Starts an abstractNum element and always writes abstractNumId, even when the value is
        /// Empty.
        /// </summary>
        public static void WriteAbstractNumElement( XmlPartManagerBase partManager, ST_DecimalNumber abstractNumIdValue )
        {
            partManager.XmlWriteManager.WriteStartElement(WordProcessingMLMain.abstractNum, "w");
            string value = abstractNumIdValue.ToString();
            partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.abstractNumId, value );
        }

        /// <summary>
        /// The abstractNumId child element stores its number in val, so it uses the shared
        /// decimal-number reader. The abstractNum element instead carries abstractNumId as an
        /// attribute.
        /// </summary>
        public static void ReadAbstractNumIdElement(XmlPartManagerBase partManager, out ST_DecimalNumber valValue)
        {
            ReadCT_DecimalNumberElement( partManager, elementName:WordProcessingMLMain.abstractNumId, valValue:out valValue );
        }

        public static void WriteAbstractNumIdElement( XmlPartManagerBase partManager, ST_DecimalNumber valValue )
        {
            WriteCT_DecimalNumberElement( partManager, elementName:WordProcessingMLMain.abstractNumId, valValue:valValue );
        }

        /// <summary>
        /// adjustRightInd follows the on/off rule, so a bare element reads as true.
        /// </summary>
        public static void ReadAdjustRightIndElement(XmlPartManagerBase partManager, out bool valValue)
        {
            ReadCT_OnOffElement( partManager, elementName:WordProcessingMLMain.adjustRightInd, valValue:out valValue );
        }

        public static void WriteAdjustRightIndElement( XmlPartManagerBase partManager, bool valValue )
        {
            WriteCT_OnOffElement( partManager, elementName:WordProcessingMLMain.adjustRightInd, valValue:valValue );
        }

        /// <summary>
        /// aliases is read as raw val text, which is null when val is absent.
        /// </summary>
        public static void ReadAliasesElement(XmlPartManagerBase partManager, out string valValue)
        {
            ReadCT_StringElement( partManager, elementName:WordProcessingMLMain.aliases, valValue:out valValue );
        }

        public static void WriteAliasesElement( XmlPartManagerBase partManager, string valValue )
        {
            WriteCT_StringElement( partManager, elementName:WordProcessingMLMain.aliases, valValue:valValue );
        }

        public static void ReadAutoRedefineElement(XmlPartManagerBase partManager, out bool valValue)
        {
            ReadCT_OnOffElement( partManager, elementName:WordProcessingMLMain.autoRedefine, valValue:out valValue );
        }

        public static void WriteAutoRedefineElement( XmlPartManagerBase partManager, bool valValue )
        {
            WriteCT_OnOffElement( partManager, elementName:WordProcessingMLMain.autoRedefine, valValue:valValue );
        }

        /// <summary>
        /// Reads the four background color attributes. Each output stays null when its attribute is
        /// absent. Unlike the border reader, this method supplies dark1 as the fallback for
        /// unrecognized themeColor text.
        /// </summary>
        public static void ReadBackgroundElement(XmlPartManagerBase partManager, out ST_HexColor? colorValue, out ST_ThemeColor? themeColorValue, out ST_UcharHexNumber? themeTintValue, out ST_UcharHexNumber? themeShadeValue)
        {
            colorValue = null;
            themeColorValue = null;
            themeTintValue = null;
            themeShadeValue = null;
            foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (av.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case WordProcessingMLMain.color: colorValue = ST_HexColor.Parse(av.Value); break;
                    case WordProcessingMLMain.themeColor: themeColorValue = ParseAttributeEnumValue<ST_ThemeColor>(av.Value, ST_ThemeColor.dark1); break;
                    case WordProcessingMLMain.themeTint: themeTintValue = ST_UcharHexNumber.Parse(av.Value); break;
                    case WordProcessingMLMain.themeShade: themeShadeValue = ST_UcharHexNumber.Parse(av.Value); break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Every parameter is optional and nullable. An attribute is written only when its value is
        /// present, so a call with no values writes a bare background element.
        /// </summary>
        public static void WriteBackgroundElement( XmlPartManagerBase partManager, ST_HexColor? colorValue = null, ST_ThemeColor? themeColorValue = null, ST_UcharHexNumber? themeTintValue = null, ST_UcharHexNumber? themeShadeValue = null )
        {
            partManager.XmlWriteManager.WriteStartElement(WordProcessingMLMain.background, "w");
            string value;
            if ( colorValue != null ) { value = colorValue.Value.ToString(); partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.color, value ); }
            if ( themeColorValue != null ) { value = GetEnumAttributeString<ST_ThemeColor>(themeColorValue.Value); partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.themeColor, value ); }
            if ( themeTintValue != null ) { value = themeTintValue.Value.ToString(); partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.themeTint, value ); }
            if ( themeShadeValue != null ) { value = themeShadeValue.Value.ToString(); partManager.XmlWriteManager.WriteAttribute( WordProcessingMLMain.themeShade, value ); }
        }

        /// <summary>
        /// basedOn is a string-typed element, so its val text passes through unparsed.
        /// </summary>
        public static void ReadBasedOnElement(XmlPartManagerBase partManager, out string valValue)
        {
            ReadCT_StringElement( partManager, elementName:WordProcessingMLMain.basedOn, valValue:out valValue );
        }

        public static void WriteBasedOnElement( XmlPartManagerBase partManager, string valValue )
        {
            WriteCT_StringElement( partManager, elementName:WordProcessingMLMain.basedOn, valValue:valValue );
        }

        /// <summary>
        /// bdr shares the border reader with between, and the same defaults apply: val is nil and
        /// all other outputs are null when their attributes are missing.
        /// </summary>
        public static void ReadBdrElement(XmlPartManagerBase partManager, out ST_Border valValue, out ST_HexColor? colorValue, out ST_ThemeColor? themeColorValue, out ST_UcharHexNumber? themeTintValue, out ST_UcharHexNumber? themeShadeValue, out ST_EighthPointMeasure? szValue, out ST_PointMeasure? spaceValue, out bool? shadowValue, out bool? frameValue)
        {
            ReadCT_BorderElement( partManager, elementName:WordProcessingMLMain.bdr, valValue:out valValue, colorValue:out colorValue, themeColorValue:out themeColorValue, themeTintValue:out themeTintValue, themeShadeValue:out themeShadeValue, szValue:out szValue, spaceValue:out spaceValue, shadowValue:out shadowValue, frameValue:out frameValue );
        }

        /// <summary>
        /// Only the element name differs from the other border writers. Optional attributes with no
        /// value are left out.
        /// </summary>
        public static void WriteBdrElement( XmlPartManagerBase partManager, ST_Border valValue, ST_HexColor? colorValue, ST_ThemeColor? themeColorValue, ST_UcharHexNumber? themeTintValue, ST_UcharHexNumber? themeShadeValue, ST_EighthPointMeasure? szValue, ST_PointMeasure? spaceValue, bool? shadowValue, bool? frameValue )
        {
            WriteCT_BorderElement( partManager, elementName:WordProcessingMLMain.bdr, valValue:valValue, colorValue:colorValue, themeColorValue:themeColorValue, themeTintValue:themeTintValue, themeShadeValue:themeShadeValue, szValue:szValue, spaceValue:spaceValue, shadowValue:shadowValue, frameValue:frameValue );
        }

        /// <summary>
        /// bCs is on/off-typed, so a bare element reads as true.
        /// </summary>
        public static void ReadBCsElement(XmlPartManagerBase partManager, out bool valValue)
        {
            ReadCT_OnOffElement( partManager, elementName:WordProcessingMLMain.bCs, valValue:out valValue );
        }

        public static void WriteBCsElement( XmlPartManagerBase partManager, bool valValue )
        {
            WriteCT_OnOffElement( partManager, elementName:WordProcessingMLMain.bCs, valValue:valValue );
        }

        /// <summary>
        /// b is on/off-typed in the same way as bCs and is written back as a bare element when
        /// true.
        /// </summary>
        public static void ReadBElement(XmlPartManagerBase partManager, out bool valValue)
        {
            ReadCT_OnOffElement( partManager, elementName:WordProcessingMLMain.b, valValue:out valValue );
        }

        public static void WriteBElement( XmlPartManagerBase partManager, bool valValue )
        {
            WriteCT_OnOffElement( partManager, elementName:WordProcessingMLMain.b, valValue:valValue );
        }

        /// <summary>
        /// The between border is read through the same border reader as bdr, so both get identical
        /// parsing and defaults.
        /// </summary>
        public static void ReadBetweenElement(XmlPartManagerBase partManager, out ST_Border valValue, out ST_HexColor? colorValue, out ST_ThemeColor? themeColorValue, out ST_UcharHexNumber? themeTintValue, out ST_UcharHexNumber? themeShadeValue, out ST_EighthPointMeasure? szValue, out ST_PointMeasure? spaceValue, out bool? shadowValue, out bool? frameValue)
        {
            ReadCT_BorderElement( partManager, elementName:WordProcessingMLMain.between, valValue:out valValue, colorValue:out colorValue, themeColorValue:out themeColorValue, themeTintValue:out themeTintValue, themeShadeValue:out themeShadeValue, szValue:out szValue, spaceValue:out spaceValue, shadowValue:out shadowValue, frameValue:out frameValue );
        }
        #endregion Elements
    }
}
