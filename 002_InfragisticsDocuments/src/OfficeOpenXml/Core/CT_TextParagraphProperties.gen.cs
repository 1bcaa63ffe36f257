namespace Infragistics.Documents.OfficeOpenXml.Core {
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    /// <summary>
    /// Properties that determine the styling properties that shall be applied to a given paragraph of text.
    /// </summary>
    internal  class CT_TextParagraphProperties  {
        /// <summary>
        /// The left margin of the entire text body.
        /// </summary>
        public  ST_TextMargin? MarL {
            get; set;
        }

        /// <summary>
        /// The right margin of the entire text body.
        /// </summary>
        public  ST_TextMargin? MarR {
            get; set;
        }

        /// <summary>
        /// The indent level of the paragraphto which these text properties shall be applied.
        /// </summary>
        public  ST_TextIndentLevelType? Lvl {
            get; set;
        }

        /// <summary>
        /// The indent properties applied to the first line of text in this paragraph. The remaining lines in this paragraph
        /// will inherit the indent.
        /// </summary>
        public  ST_TextIndent? Indent {
            get; set;
        }

        /// <summary>
        /// The paragraph alignment which shall be applied to this paragraph.
        /// </summary>
        public  ST_TextAlignType? Algn {
            get; set;
        }

        /// <summary>
        /// The default tab size which shall be applied to this paragraph.
        /// </summary>
        public  ST_Coordinate32? DefTabSz {
            get; set;
        }

        /// <summary>
        /// Whether the text shall be right to left or left to right in this paragraph.
        /// </summary>
        public  bool? Rtl {
            get; set;
        }

        /// <summary>
        /// Specifies if this paragraph uses East Asian line break rules when determining where this text may wrap in
        /// the text.
        /// </summary>
        public  bool? EaLnBrk {
            get; set;
        }

        /// <summary>
        /// Position of any text in this paragraph with respect to the text baseline for all the runs of text in the
        /// paragraph.
        /// </summary>
        public  ST_TextFontAlignType? FontAlgn {
            get; set;
        }

        /// <summary>
        /// Specifies whether a special East Asian typography text wrapping break shall be allowed for the Latin alphabet.
        /// </summary>
        public  bool? LatinLnBrk {
            get; set;
        }

        /// <summary>
        /// Whether the East Asian Grammar punctuation may be placed outside the paragraph extent when typesetting
        /// lines using East Asian typography.
        /// </summary>
        public  bool? HangingPunct {
            get; set;
        }

        /// <summary>
        /// Default text run properties for text runs of this paragraph.
        /// </summary>
        public  CT_TextCharacterPropertiesBase DefRPr {
            get; set;
        }

        /// <summary>
        /// Reads the attributes of the current element into a new CT_TextParagraphProperties object.
        /// </summary>
        /// <param name="partManager">
        /// The part manager object that contains the element that is associated with this object.
        /// </param>
        /// <returns>
        /// An instance of <see cref="CT_TextParagraphProperties"/>.
        /// </returns>
        public static CT_TextParagraphProperties Read_CT_TextParagraphProperties(
                XmlPartManagerBase partManager) {

            // Each local starts as null and stays null when its attribute is absent, so the
            // matching property on the result is left unset rather than given a value.
            ST_TextAlignType? algn = default(ST_TextAlignType?);

            // Numeric attributes are first held as plain int and only cast to their ST_ wrapper
            // types after the loop, where null is kept as null.
            int? defTabSz = default(int?);
            bool? eaLnBrk = default(bool?);

            ST_TextFontAlignType? fontAlgn = default(ST_TextFontAlignType?);
            bool? hangingPunct = default(bool?);

            int? indent = default(int?);

            bool? latinLnBrk = default(bool?);

            int? lvl = default(int?);

            int? marL = default(int?);

            int? marR = default(int?);

            bool? rtl = default(bool?);

            // Reading element attributes
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes) {
                QualifiedNameInfo qualifiedName = attribute.AttributeName;

                // The switch compares against this strict qualified name, so the case labels must
                // match the form GetStrictQualifiedName returns.
                string qName = qualifiedName.GetStrictQualifiedName(partManager.DocumentManager);

                // There is no default case, so any attribute not listed here is skipped without an
                // error.
                switch (qName) {
                
                case "algn":
                    // The second argument is what this call supplies alongside the raw text.
                    algn = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TextAlignType>(attribute.Value, ST_TextAlignType.l);
                    break;

                case "defTabSz":
                    // InvariantCulture keeps digit parsing the same on every machine locale. Text
                    // that is not an Int32, or is out of its range, makes int.Parse throw, and
                    // that aborts the whole read.
                    defTabSz = int.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture);
                    break;

                case "eaLnBrk":
                    eaLnBrk = ST_OnOff.ParseBool(attribute.Value);
                    break;

                case "fontAlgn":
                    fontAlgn = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TextFontAlignType>(attribute.Value, ST_TextFontAlignType.auto);
                    break;

                case "hangingPunct":
                    hangingPunct = ST_OnOff.ParseBool(attribute.Value);
                    break;

                case "indent":
                    // A negative value such as "-342900" parses as well, since int.Parse accepts a
                    // leading sign.
                    indent = int.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture);
                    break;

                case "latinLnBrk":
                    latinLnBrk = ST_OnOff.ParseBool(attribute.Value);
                    break;

                case "lvl":
                    lvl = int.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture);
                    break;

                case "marL":
                    marL = int.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture);
                    break;

                case "marR":
                    marR = int.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture);
                    break;

                
                case "rtl":
                    rtl = ST_OnOff.ParseBool(attribute.Value);
                    break;

                }
            }
            // DefRPr is never assigned by this reader, so it is always null on the returned
            // object.
            var paragraphProperties = new CT_TextParagraphProperties {
                Algn = algn,
            };
            {
                var value = defTabSz;
                // A null local leaves DefTabSz null. Otherwise the int goes through the explicit
                // conversion to ST_Coordinate32.
                paragraphProperties.DefTabSz = value != null ? (ST_Coordinate32?)(ST_Coordinate32)value : null;
            }
            paragraphProperties.EaLnBrk = eaLnBrk;
            paragraphProperties.FontAlgn = fontAlgn;
            paragraphProperties.HangingPunct = hangingPunct;
            {
                var value = indent;
                // This uses the same null-preserving conversion as DefTabSz, here into
                // ST_TextIndent.
                paragraphProperties.Indent = value != null ? (ST_TextIndent?)(ST_TextIndent)value : null;
            }
            paragraphProperties.LatinLnBrk = latinLnBrk;
            {
                var value = lvl;
                // The level is taken as whatever int was parsed. No range check is made in this
                // method before the conversion.
                paragraphProperties.Lvl = value != null ? (ST_TextIndentLevelType?)(ST_TextIndentLevelType)value : null;
            }
            {
                var value = marL;
                paragraphProperties.MarL = value != null ? (ST_TextMargin?)(ST_TextMargin)value : null;
            }
            {
                var value = marR;
                paragraphProperties.MarR = value != null ? (ST_TextMargin?)(ST_TextMargin)value : null;
            }
            paragraphProperties.Rtl = rtl;
            // The object is returned with only the attributes that were present filled in. All
            // other members stay null.
            return paragraphProperties;
        }

    }
}
