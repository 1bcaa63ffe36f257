namespace Infragistics.Documents.OfficeOpenXml.Word.NamespaceDefinitions
{
    using System.Diagnostics;

    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    /// <summary>
    /// Describes the http://schemas.openxmlformats.org/wordprocessingml/2006/main namespace.
    /// </summary>
    internal sealed partial class WordProcessingMLMain : XmlNamespaceDefinitionBase
    {
        #region Element Read/Write Methods
        /// <summary>
        /// Reads the data stored within in element 'kern'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">If read is successful, contains the value of attribute 'val'.</param>
        public static void ReadKernElement(XmlPartManagerBase partManager, out ST_HpsMeasure valValue)
        {
            // The 'kern' element uses the shared half-point measure layout, with a single 'val'
            // attribute. Reading and writing are handed to the CT_HpsMeasure helpers, with the
            // element name passed in.
            WordProcessingMLMain.ReadCT_HpsMeasureElement(partManager, WordProcessingMLMain.kern, out valValue);
        }

        /// <summary>
        /// Writes the data indicated to the element 'kern'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">Value of the attribute: 'val'.</param>
        public static void WriteKernElement(XmlPartManagerBase partManager, ST_HpsMeasure valValue)
        {
            WordProcessingMLMain.WriteCT_HpsMeasureElement(partManager, WordProcessingMLMain.kern, valValue);
        }

        /// <summary>
        /// Reads the data stored within in element 'lang'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">If read is successful, contains the value of attribute 'val'.</param>
        /// <param name="eastAsiaValue">If read is successful, contains the value of attribute 'eastAsia'.</param>
        /// <param name="bidiValue">If read is successful, contains the value of attribute 'bidi'.</param>
        public static void ReadLangElement(XmlPartManagerBase partManager, out string valValue, out string eastAsiaValue, out string bidiValue)
        {
            // The 'lang' element uses the shared language layout, with the 'val', 'eastAsia' and
            // 'bidi' attributes.
            WordProcessingMLMain.ReadCT_LanguageElement(partManager, WordProcessingMLMain.lang, out valValue, out eastAsiaValue, out bidiValue);
        }

        /// <summary>
        /// Writes the data indicated to the element 'lang'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">Value of the attribute: 'val'.</param>
        /// <param name="eastAsiaValue">Value of the attribute: 'eastAsia'.</param>
        /// <param name="bidiValue">Value of the attribute: 'bidi'.</param>
        public static void WriteLangElement(XmlPartManagerBase partManager, string valValue, string eastAsiaValue, string bidiValue)
        {
            WordProcessingMLMain.WriteCT_LanguageElement(partManager, WordProcessingMLMain.lang, valValue, eastAsiaValue, bidiValue);
        }

        /// <summary>
        /// Reads the data stored within in element 'left'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">If read is successful, contains the value of attribute 'val'.</param>
        /// <param name="colorValue">If read is successful, contains the value of attribute 'color'.</param>
        /// <param name="themeColorValue">If read is successful, contains the value of attribute 'themeColor'.</param>
        /// <param name="themeTintValue">If read is successful, contains the value of attribute 'themeTint'.</param>
        /// <param name="themeShadeValue">If read is successful, contains the value of attribute 'themeShade'.</param>
        /// <param name="szValue">If read is successful, contains the value of attribute 'sz'.</param>
        /// <param name="spaceValue">If read is successful, contains the value of attribute 'space'.</param>
        /// <param name="shadowValue">If read is successful, contains the value of attribute 'shadow'.</param>
        /// <param name="frameValue">If read is successful, contains the value of attribute 'frame'.</param>
        public static void ReadLeftElement(XmlPartManagerBase partManager, out ST_Border valValue, out ST_HexColor? colorValue, out ST_ThemeColor? themeColorValue, out ST_UcharHexNumber? themeTintValue, out ST_UcharHexNumber? themeShadeValue, out ST_EighthPointMeasure? szValue, out ST_PointMeasure? spaceValue, out bool? shadowValue, out bool? frameValue)
        {
            // The trailing true is passed to the shared border reader. Its effect is set by
            // ReadCT_BorderElement, not by this method.
            WordProcessingMLMain.ReadCT_BorderElement(partManager, WordProcessingMLMain.left, out valValue, out colorValue, out themeColorValue, out themeTintValue, out themeShadeValue, out szValue, out spaceValue, out shadowValue, out frameValue, true);
        }

        /// <summary>
        /// Writes the data indicated to the element 'left'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">Value of the attribute: 'val'.</param>
        /// <param name="colorValue">Value of the attribute: 'color'.</param>
        /// <param name="themeColorValue">Value of the attribute: 'themeColor'.</param>
        /// <param name="themeTintValue">Value of the attribute: 'themeTint'.</param>
        /// <param name="themeShadeValue">Value of the attribute: 'themeShade'.</param>
        /// <param name="szValue">Value of the attribute: 'sz'.</param>
        /// <param name="spaceValue">Value of the attribute: 'space'.</param>
        /// <param name="shadowValue">Value of the attribute: 'shadow'.</param>
        /// <param name="frameValue">Value of the attribute: 'frame'.</param>
        public static void WriteLeftElement(XmlPartManagerBase partManager, ST_Border valValue, ST_HexColor? colorValue, ST_ThemeColor? themeColorValue, ST_UcharHexNumber? themeTintValue, ST_UcharHexNumber? themeShadeValue, ST_EighthPointMeasure? szValue, ST_PointMeasure? spaceValue, bool? shadowValue, bool? frameValue)
        {
            WordProcessingMLMain.WriteCT_BorderElement(partManager, WordProcessingMLMain.left, valValue, colorValue, themeColorValue, themeTintValue, themeShadeValue, szValue, spaceValue, shadowValue, frameValue);
        }

        /// <summary>
        /// Reads the data stored within in element 'link'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">If read is successful, contains the value of attribute 'val'.</param>
        public static void ReadLinkElement(XmlPartManagerBase partManager, out string valValue)
        {
            // Several elements share the single-string CT_String layout, including 'link', 'name',
            // 'next', 'numStyleLink' and 'pStyle'.
            WordProcessingMLMain.ReadCT_StringElement(partManager, WordProcessingMLMain.link, out valValue);
        }

        /// <summary>
        /// Writes the data indicated to the element 'link'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">Value of the attribute: 'val'.</param>
        public static void WriteLinkElement(XmlPartManagerBase partManager, string valValue)
        {
            WordProcessingMLMain.WriteCT_StringElement(partManager, WordProcessingMLMain.link, valValue);
        }

        /// <summary>
        /// Reads the data stored within in element 'locked'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">If read is successful, contains the value of attribute 'val'.</param>
        public static void ReadLockedElement(XmlPartManagerBase partManager, out bool valValue)
        {
            // The on/off elements share the CT_OnOff helpers, which turn the attribute into a
            // bool.
            WordProcessingMLMain.ReadCT_OnOffElement(partManager, WordProcessingMLMain.locked, out valValue);
        }

        /// <summary>
        /// Writes the data indicated to the element 'locked'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">Value of the attribute: 'val'.</param>
        public static void WriteLockedElement(XmlPartManagerBase partManager, bool valValue)
        {
            WordProcessingMLMain.WriteCT_OnOffElement(partManager, WordProcessingMLMain.locked, valValue);
        }

        /// <summary>
        /// Reads the data stored within in element 'lvl'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="ilvlValue">If read is successful, contains the value of attribute 'ilvl'.</param>
        /// <param name="tplcValue">If read is successful, contains the value of attribute 'tplc'.</param>
        /// <param name="tentativeValue">If read is successful, contains the value of attribute 'tentative'.</param>
        public static void ReadLvlElement(XmlPartManagerBase partManager, out ST_DecimalNumber ilvlValue, out ST_LongHexNumber? tplcValue, out bool? tentativeValue)
        {
            // Every output is given a value before the attribute loop, so a missing 'ilvl' leaves
            // ST_DecimalNumber.Empty and a missing 'tplc' or 'tentative' leaves null. Callers can
            // tell an absent attribute from one that is present.
            ilvlValue = ST_DecimalNumber.Empty;
            tplcValue = null;
            tentativeValue = null;
            // Attributes are matched by their strict qualified name, so a name the switch does not
            // list falls through to the default case and is ignored. If an attribute appears
            // twice, the value read last is the one kept.
            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case WordProcessingMLMain.ilvl:
                        ilvlValue = ST_DecimalNumber.Parse(attributeValue.Value);
                        break;
                    case WordProcessingMLMain.tplc:
                        tplcValue = ST_LongHexNumber.Parse(attributeValue.Value);
                        break;
                    case WordProcessingMLMain.tentative:
                        tentativeValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the data indicated to the element 'lvl'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="ilvlValue">Value of the attribute: 'ilvl'.</param>
        /// <param name="tplcValue">Value of the attribute: 'tplc'.</param>
        /// <param name="tentativeValue">Value of the attribute: 'tentative'.</param>
        public static void WriteLvlElement(XmlPartManagerBase partManager, ST_DecimalNumber ilvlValue, ST_LongHexNumber? tplcValue = null, bool? tentativeValue = null)
        {
            XmlWriteManager xmlWriteManager = partManager.XmlWriteManager;
            xmlWriteManager.WriteStartElement(WordProcessingMLMain.lvl, "w");
            // The 'ilvl' attribute is always written. The two optional attributes are written only
            // when they are not null, which matches what ReadLvlElement reports for an absent
            // attribute.
            string attributeValue = ilvlValue.ToString();
            xmlWriteManager.WriteAttribute(WordProcessingMLMain.ilvl, attributeValue);
            if (tplcValue != null)
            {
                attributeValue = tplcValue.ToString();
                xmlWriteManager.WriteAttribute(WordProcessingMLMain.tplc, attributeValue);
            }

            if (tentativeValue != null)
            {
                attributeValue = ST_OnOff.ToString((bool)tentativeValue);
                xmlWriteManager.WriteAttribute(WordProcessingMLMain.tentative, attributeValue);
            }
        }

        /// <summary>
        /// Reads the data stored within in element 'lvlJc'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">If read is successful, contains the value of attribute 'val'.</param>
        public static void ReadLvlJcElement(XmlPartManagerBase partManager, out ST_Jc valValue)
        {
            // ST_Jc.start is the value returned when the element has no 'val' attribute. The same
            // value is passed to ParseST_JcText, so it is also the value that parser is given for
            // text it cannot use.
            valValue = ST_Jc.start;
            string attributeValue = partManager.GetOnlyAttributeValue(WordProcessingMLMain.val);
            if (attributeValue != null)
            {
                valValue = ParseST_JcText(attributeValue, valValue, partManager);
            }
        }

        /// <summary>
        /// Writes the data indicated to the element 'lvlJc'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">Value of the attribute: 'val'.</param>
        public static void WriteLvlJcElement(XmlPartManagerBase partManager, ST_Jc valValue)
        {
            XmlWriteManager xmlWriteManager = partManager.XmlWriteManager;
            xmlWriteManager.WriteStartElement(WordProcessingMLMain.lvlJc, "w");
            string attributeValue = GetST_JcText(partManager, valValue);
            xmlWriteManager.WriteAttribute(WordProcessingMLMain.val, attributeValue);
        }

        /// <summary>
        /// Reads the data stored within in element 'lvlOverride'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="ilvlValue">If read is successful, contains the value of attribute 'ilvl'.</param>
        public static void ReadLvlOverrideElement(XmlPartManagerBase partManager, out ST_DecimalNumber ilvlValue)
        {
            // This read looks for a single attribute named 'ilvl'. When that attribute is absent,
            // ST_DecimalNumber.Empty is returned and Parse is not called.
            string attributeValue = partManager.GetOnlyAttributeValue(WordProcessingMLMain.ilvl);
            if (attributeValue == null)
            {
                ilvlValue = ST_DecimalNumber.Empty;
                return;
            }

            ilvlValue = ST_DecimalNumber.Parse(attributeValue);
        }

        /// <summary>
        /// Writes the data indicated to the element 'lvlOverride'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="ilvlValue">Value of the attribute: 'ilvl'.</param>
        public static void WriteLvlOverrideElement(XmlPartManagerBase partManager, ST_DecimalNumber ilvlValue)
        {
            XmlWriteManager xmlWriteManager = partManager.XmlWriteManager;
            xmlWriteManager.WriteStartElement(WordProcessingMLMain.lvlOverride, "w");
            string attributeValue = ilvlValue.ToString();
            xmlWriteManager.WriteAttribute(WordProcessingMLMain.ilvl, attributeValue);
        }

        /// <summary>
        /// Reads the data stored within in element 'lvlRestart'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">If read is successful, contains the value of attribute 'val'.</param>
        public static void ReadLvlRestartElement(XmlPartManagerBase partManager, out ST_DecimalNumber valValue)
        {
            // The 'lvlRestart' element uses the shared CT_DecimalNumber helpers.
            WordProcessingMLMain.ReadCT_DecimalNumberElement(partManager, WordProcessingMLMain.lvlRestart, out valValue);
        }

        /// <summary>
        /// Writes the data indicated to the element 'lvlRestart'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">Value of the attribute: 'val'.</param>
        public static void WriteLvlRestartElement(XmlPartManagerBase partManager, ST_DecimalNumber valValue)
        {
            WordProcessingMLMain.WriteCT_DecimalNumberElement(partManager, WordProcessingMLMain.lvlRestart, valValue);
        }

        /// <summary>
        /// Reads the data stored within in element 'lvlText'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">If read is successful, contains the value of attribute 'val'.</param>
        public static void ReadLvlTextElement(XmlPartManagerBase partManager, out string valValue)
        {
            // The 'null' flag is read in the same pass as 'val' but is applied only after the loop
            // ends. Because of that, 'null' wins even when it comes before 'val' in the element.
            bool isNullValue = false;
            valValue = null;
            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case WordProcessingMLMain.val:
                        valValue = attributeValue.Value;
                        break;
                    case WordProcessingMLMain._null:
                        isNullValue = ST_OnOff.ParseBool(attributeValue.Value);
                        break;
                    default:
                        break;
                }
            }

            // A true 'null' flag throws away any 'val' that was read, so the caller gets null
            // rather than the text. This is how a level with no text is told apart from one whose
            // text is empty.
            if (isNullValue)
            {
                valValue = null;
            }
        }

        /// <summary>
        /// Writes the data indicated to the element 'lvlText'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">Value of the attribute: 'val'.</param>
        public static void WriteLvlTextElement(XmlPartManagerBase partManager, string valValue)
        {
            XmlWriteManager xmlWriteManager = partManager.XmlWriteManager;
            xmlWriteManager.WriteStartElement(WordProcessingMLMain.lvlText, "w");
            // A null string is written as 'null' set to true with no 'val' attribute, and the
            // method returns early. This is the opposite of ReadLvlTextElement, so null survives a
            // save and reload. An empty string still goes through as 'val'.
            if (valValue == null)
            {
                string attributeValue = ST_OnOff.True.ToString();
                xmlWriteManager.WriteAttribute(WordProcessingMLMain._null, attributeValue);
                return;
            }

            xmlWriteManager.WriteAttribute(WordProcessingMLMain.val, valValue);
        }

        /// <summary>
        /// Reads the data stored within in element 'mirrorIndents'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">If read is successful, contains the value of attribute 'val'.</param>
        public static void ReadMirrorIndentsElement(XmlPartManagerBase partManager, out bool valValue)
        {
            WordProcessingMLMain.ReadCT_OnOffElement(partManager, WordProcessingMLMain.mirrorIndents, out valValue);
        }

        /// <summary>
        /// Writes the data indicated to the element 'mirrorIndents'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">Value of the attribute: 'val'.</param>
        public static void WriteMirrorIndentsElement(XmlPartManagerBase partManager, bool valValue)
        {
            WordProcessingMLMain.WriteCT_OnOffElement(partManager, WordProcessingMLMain.mirrorIndents, valValue);
        }

        /// <summary>
        /// Reads the data stored within in element 'multiLevelType'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="multiLevelTypeValue">If read is successful, contains the value of attribute 'val'.</param>
        public static void ReadMultiLevelTypeElement(XmlPartManagerBase partManager, out ST_MultiLevelType multiLevelTypeValue)
        {
            // ST_MultiLevelType.multilevel is the value returned when 'val' is missing. It is also
            // the value passed to ParseAttributeEnumValue for text that does not parse.
            multiLevelTypeValue = ST_MultiLevelType.multilevel;
            string attributeValue = partManager.GetOnlyAttributeValue(WordProcessingMLMain.val);
            if (attributeValue != null)
            {
                multiLevelTypeValue = ParseAttributeEnumValue<ST_MultiLevelType>(attributeValue, multiLevelTypeValue);
            }
        }

        /// <summary>
        /// Writes the data indicated to the element 'multiLevelType'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="multiLevelTypeValue">Value of the attribute: 'val'.</param>
        public static void WriteMultiLevelTypeElement(XmlPartManagerBase partManager, ST_MultiLevelType multiLevelTypeValue)
        {
            XmlWriteManager xmlWriteManager = partManager.XmlWriteManager;
            // Unlike most writers in this class, this WriteStartElement call passes no "w" prefix
            // argument.
            xmlWriteManager.WriteStartElement(WordProcessingMLMain.multiLevelType);
            string attributeValue = GetEnumAttributeString<ST_MultiLevelType>(multiLevelTypeValue);
            xmlWriteManager.WriteAttribute(WordProcessingMLMain.val, attributeValue);
        }

        /// <summary>
        /// Reads the data stored within in element 'name'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">If read is successful, contains the value of attribute 'val'.</param>
        public static void ReadNameElement(XmlPartManagerBase partManager, out string valValue)
        {
            WordProcessingMLMain.ReadCT_StringElement(partManager, WordProcessingMLMain.name, out valValue);
        }

        /// <summary>
        /// Writes the data indicated to the element 'name'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">Value of the attribute: 'val'.</param>
        public static void WriteNameElement(XmlPartManagerBase partManager, string valValue)
        {
            WordProcessingMLMain.WriteCT_StringElement(partManager, WordProcessingMLMain.name, valValue);
        }

        /// <summary>
        /// Reads the data stored within in element 'next'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">If read is successful, contains the value of attribute 'val'.</param>
        public static void ReadNextElement(XmlPartManagerBase partManager, out string valValue)
        {
            WordProcessingMLMain.ReadCT_StringElement(partManager, WordProcessingMLMain.next, out valValue);
        }

        /// <summary>
        /// Writes the data indicated to the element 'next'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">Value of the attribute: 'val'.</param>
        public static void WriteNextElement(XmlPartManagerBase partManager, string valValue)
        {
            WordProcessingMLMain.WriteCT_StringElement(partManager, WordProcessingMLMain.next, valValue);
        }

        /// <summary>
        /// Reads the data stored within in element 'noProof'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">If read is successful, contains the value of attribute 'val'.</param>
        public static void ReadNoProofElement(XmlPartManagerBase partManager, out bool valValue)
        {
            WordProcessingMLMain.ReadCT_OnOffElement(partManager, WordProcessingMLMain.noProof, out valValue);
        }

        /// <summary>
        /// Writes the data indicated to the element 'noProof'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">Value of the attribute: 'val'.</param>
        public static void WriteNoProofElement(XmlPartManagerBase partManager, bool valValue)
        {
            WordProcessingMLMain.WriteCT_OnOffElement(partManager, WordProcessingMLMain.noProof, valValue);
        }

        /// <summary>
        /// Reads the data stored within in element 'noWrap'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">If read is successful, contains the value of attribute 'val'.</param>
        public static void ReadNoWrapElement(XmlPartManagerBase partManager, out bool valValue)
        {
            WordProcessingMLMain.ReadCT_OnOffElement(partManager, WordProcessingMLMain.noWrap, out valValue);
        }

        /// <summary>
        /// Writes the data indicated to the element 'noWrap'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">Value of the attribute: 'val'.</param>
        public static void WriteNoWrapElement(XmlPartManagerBase partManager, bool valValue)
        {
            WordProcessingMLMain.WriteCT_OnOffElement(partManager, WordProcessingMLMain.noWrap, valValue);
        }

        /// <summary>
        /// Reads the data stored within in element 'numbering'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        [Conditional("DEBUG")]
        public static void ReadNumberingElement(XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Writes the data indicated to the element 'numbering'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        public static void WriteNumberingElement(XmlPartManagerBase partManager)
        {
            XmlWriteManager xmlWriteManager = partManager.XmlWriteManager;
            xmlWriteManager.WriteStartElement(WordProcessingMLMain.numbering, "w");
            // The main namespace and the extension namespace are declared on the root 'numbering'
            // element so that child elements written under it can use them. The two calls pass
            // different boolean flags.
            xmlWriteManager.WriteNamespaceDeclaration(WordProcessingMLMain.Instance, false);
            // IGOfficeExtensions is the only declaration here made with the flag set to true.
            xmlWriteManager.WriteNamespaceDeclaration(IGOfficeExtensions.Instance, true);
        }

        /// <summary>
        /// Reads the data stored within in element 'num'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="numIdValue">If read is successful, contains the value of attribute 'numId'.</param>
        public static void ReadNumElement(XmlPartManagerBase partManager, out ST_DecimalNumber numIdValue)
        {
            // When 'numId' is absent, ST_DecimalNumber.Empty is returned instead of calling Parse.
            string attributeValue = partManager.GetOnlyAttributeValue(WordProcessingMLMain.numId);
            if (attributeValue == null)
            {
                numIdValue = ST_DecimalNumber.Empty;
                return;
            }

            numIdValue = ST_DecimalNumber.Parse(attributeValue);
        }

        /// <summary>
        /// Writes the data indicated to the element 'num'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="numIdValue">Value of the attribute: 'numId'.</param>
        public static void WriteNumElement(XmlPartManagerBase partManager, ST_DecimalNumber numIdValue)
        {
            XmlWriteManager xmlWriteManager = partManager.XmlWriteManager;
            xmlWriteManager.WriteStartElement(WordProcessingMLMain.num, "w");
            string attributeValue = numIdValue.ToString();
            xmlWriteManager.WriteAttribute(WordProcessingMLMain.numId, attributeValue);
        }

        /// <summary>
        /// Reads the data stored within in element 'numFmt'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">If read is successful, contains the value of attribute 'val'.</param>
        /// <param name="formatValue">If read is successful, contains the value of attribute 'format'.</param>
        public static void ReadNumFmtElement(XmlPartManagerBase partManager, out ST_NumberFormat valValue, out string formatValue)
        {
            // ST_NumberFormat.bullet is the value returned when 'val' is absent, and it is also
            // the value passed to ParseAttributeEnumValue for text that does not parse. 'format'
            // stays null unless the attribute is present.
            valValue = ST_NumberFormat.bullet;
            formatValue = null;
            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case WordProcessingMLMain.val:
                        valValue = ParseAttributeEnumValue(attributeValue.Value, valValue);
                        break;
                    case WordProcessingMLMain.format:
                        formatValue = attributeValue.Value;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the data indicated to the element 'numFmt'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">Value of the attribute: 'val'.</param>
        /// <param name="formatValue">Value of the attribute: 'format'.</param>
        public static void WriteNumFmtElement(XmlPartManagerBase partManager, ST_NumberFormat valValue, string formatValue)
        {
            XmlWriteManager xmlWriteManager = partManager.XmlWriteManager;
            xmlWriteManager.WriteStartElement(WordProcessingMLMain.numFmt, "w");
            // 'val' comes from the enum and is always written. 'format' is passed to
            // WriteAttribute even when it is null, with no check here.
            string attributeValue = GetEnumAttributeString(valValue);
            xmlWriteManager.WriteAttribute(WordProcessingMLMain.val, attributeValue);
            attributeValue = formatValue;
            xmlWriteManager.WriteAttribute(WordProcessingMLMain.format, attributeValue);
        }

        /// <summary>
        /// Reads the data stored within in element 'numId'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">If read is successful, contains the value of attribute 'val'.</param>
        public static void ReadNumIdElement(XmlPartManagerBase partManager, out ST_DecimalNumber valValue)
        {
            WordProcessingMLMain.ReadCT_DecimalNumberElement(partManager, WordProcessingMLMain.numId, out valValue);
        }

        /// <summary>
        /// Writes the data indicated to the element 'numId'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">Value of the attribute: 'val'.</param>
        public static void WriteNumIdElement(XmlPartManagerBase partManager, ST_DecimalNumber valValue)
        {
            WordProcessingMLMain.WriteCT_DecimalNumberElement(partManager, WordProcessingMLMain.numId, valValue);
        }

        /// <summary>
        /// Reads the data stored within in element 'numPr'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        [Conditional("DEBUG")]
        public static void ReadNumPrElement(XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Writes the data indicated to the element 'numPr'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        public static void WriteNumPrElement(XmlPartManagerBase partManager)
        {
            XmlWriteManager xmlWriteManager = partManager.XmlWriteManager;
            xmlWriteManager.WriteStartElement(WordProcessingMLMain.numPr, "w");
        }

        /// <summary>
        /// Reads the data stored within in element 'numStyleLink'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">If read is successful, contains the value of attribute 'val'.</param>
        public static void ReadNumStyleLinkElement(XmlPartManagerBase partManager, out string valValue)
        {
            WordProcessingMLMain.ReadCT_StringElement(partManager, WordProcessingMLMain.numStyleLink, out valValue);
        }

        /// <summary>
        /// Writes the data indicated to the element 'numStyleLink'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">Value of the attribute: 'val'.</param>
        public static void WriteNumStyleLinkElement(XmlPartManagerBase partManager, string valValue)
        {
            WordProcessingMLMain.WriteCT_StringElement(partManager, WordProcessingMLMain.numStyleLink, valValue);
        }

        /// <summary>
        /// Reads the data stored within in element 'object'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="dxaOrigValue">If read is successful, contains the value of attribute 'dxaOrig'.</param>
        /// <param name="dyaOrigValue">If read is successful, contains the value of attribute 'dyaOrig'.</param>
        public static void ReadObjectElement(XmlPartManagerBase partManager, out string dxaOrigValue, out string dyaOrigValue)
        {
            // Both outputs start as null, and each is replaced only if its attribute is present.
            // The values are kept as the raw attribute text and are not parsed.
            dxaOrigValue = null;
            dyaOrigValue = null;
            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case WordProcessingMLMain.dxaOrig:
                        dxaOrigValue = attributeValue.Value;
                        break;
                    case WordProcessingMLMain.dyaOrig:
                        dyaOrigValue = attributeValue.Value;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the data indicated to the element 'object'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="dxaOrigValue">Value of the attribute: 'dxaOrig'.</param>
        /// <param name="dyaOrigValue">Value of the attribute: 'dyaOrig'.</param>
        public static void WriteObjectElement(XmlPartManagerBase partManager, string dxaOrigValue = null, string dyaOrigValue = null)
        {
            XmlWriteManager xmlWriteManager = partManager.XmlWriteManager;
            xmlWriteManager.WriteStartElement(WordProcessingMLMain._object, "w");
            // Both attributes are passed on even when they are null, which is also their default
            // value. These writes are not guarded by null checks the way the optional attributes
            // in WritePElement are.
            string attributeValue = dxaOrigValue;
            xmlWriteManager.WriteAttribute(WordProcessingMLMain.dxaOrig, attributeValue);
            attributeValue = dyaOrigValue;
            xmlWriteManager.WriteAttribute(WordProcessingMLMain.dyaOrig, attributeValue);
        }

        /// <summary>
        /// Reads the data stored within in element 'oMath'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">If read is successful, contains the value of attribute 'val'.</param>
        public static void ReadOMathElement(XmlPartManagerBase partManager, out bool valValue)
        {
            WordProcessingMLMain.ReadCT_OnOffElement(partManager, WordProcessingMLMain.oMath, out valValue);
        }

        /// <summary>
        /// Writes the data indicated to the element 'oMath'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">Value of the attribute: 'val'.</param>
        public static void WriteOMathElement(XmlPartManagerBase partManager, bool valValue)
        {
            WordProcessingMLMain.WriteCT_OnOffElement(partManager, WordProcessingMLMain.oMath, valValue);
        }

        /// <summary>
        /// Reads the data stored within in element 'outline'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">If read is successful, contains the value of attribute 'val'.</param>
        public static void ReadOutlineElement(XmlPartManagerBase partManager, out bool valValue)
        {
            WordProcessingMLMain.ReadCT_OnOffElement(partManager, WordProcessingMLMain.outline, out valValue);
        }

        /// <summary>
        /// Writes the data indicated to the element 'outline'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">Value of the attribute: 'val'.</param>
        public static void WriteOutlineElement(XmlPartManagerBase partManager, bool valValue)
        {
            WordProcessingMLMain.WriteCT_OnOffElement(partManager, WordProcessingMLMain.outline, valValue);
        }

        /// <summary>
        /// Reads the data stored within in element 'overflowPunct'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">If read is successful, contains the value of attribute 'val'.</param>
        public static void ReadOverflowPunctElement(XmlPartManagerBase partManager, out bool valValue)
        {
            WordProcessingMLMain.ReadCT_OnOffElement(partManager, WordProcessingMLMain.overflowPunct, out valValue);
        }

        /// <summary>
        /// Writes the data indicated to the element 'overflowPunct'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">Value of the attribute: 'val'.</param>
        public static void WriteOverflowPunctElement(XmlPartManagerBase partManager, bool valValue)
        {
            WordProcessingMLMain.WriteCT_OnOffElement(partManager, WordProcessingMLMain.overflowPunct, valValue);
        }

        /// <summary>
        /// Reads the data stored within in element 'pageBreakBefore'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">If read is successful, contains the value of attribute 'val'.</param>
        public static void ReadPageBreakBeforeElement(XmlPartManagerBase partManager, out bool valValue)
        {
            WordProcessingMLMain.ReadCT_OnOffElement(partManager, WordProcessingMLMain.pageBreakBefore, out valValue);
        }

        /// <summary>
        /// Writes the data indicated to the element 'pageBreakBefore'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">Value of the attribute: 'val'.</param>
        public static void WritePageBreakBeforeElement(XmlPartManagerBase partManager, bool valValue)
        {
            WordProcessingMLMain.WriteCT_OnOffElement(partManager, WordProcessingMLMain.pageBreakBefore, valValue);
        }

        /// <summary>
        /// Reads the data stored within in element 'pBdr'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        [Conditional("DEBUG")]
        public static void ReadPBdrElement(XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Writes the data indicated to the element 'pBdr'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        public static void WritePBdrElement(XmlPartManagerBase partManager)
        {
            XmlWriteManager xmlWriteManager = partManager.XmlWriteManager;
            xmlWriteManager.WriteStartElement(WordProcessingMLMain.pBdr, "w");
        }

        /// <summary>
        /// Reads the data stored within in element 'p'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="rsidRPrValue">If read is successful, contains the value of attribute 'rsidRPr'.</param>
        /// <param name="rsidRValue">If read is successful, contains the value of attribute 'rsidR'.</param>
        /// <param name="rsidDelValue">If read is successful, contains the value of attribute 'rsidDel'.</param>
        /// <param name="rsidPValue">If read is successful, contains the value of attribute 'rsidP'.</param>
        /// <param name="rsidRDefaultValue">If read is successful, contains the value of attribute 'rsidRDefault'.</param>
        public static void ReadPElement(XmlPartManagerBase partManager, out ST_LongHexNumber? rsidRPrValue, out ST_LongHexNumber? rsidRValue, out ST_LongHexNumber? rsidDelValue, out ST_LongHexNumber? rsidPValue, out ST_LongHexNumber? rsidRDefaultValue)
        {
            // All five revision attributes start as null. Only the ones present in the element are
            // parsed with ST_LongHexNumber.Parse.
            rsidRPrValue = null;
            rsidRValue = null;
            rsidDelValue = null;
            rsidPValue = null;
            rsidRDefaultValue = null;
            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case WordProcessingMLMain.rsidRPr:
                        rsidRPrValue = ST_LongHexNumber.Parse(attributeValue.Value);
                        break;
                    case WordProcessingMLMain.rsidR:
                        rsidRValue = ST_LongHexNumber.Parse(attributeValue.Value);
                        break;
                    case WordProcessingMLMain.rsidDel:
                        rsidDelValue = ST_LongHexNumber.Parse(attributeValue.Value);
                        break;
                    case WordProcessingMLMain.rsidP:
                        rsidPValue = ST_LongHexNumber.Parse(attributeValue.Value);
                        break;
                    case WordProcessingMLMain.rsidRDefault:
                        rsidRDefaultValue = ST_LongHexNumber.Parse(attributeValue.Value);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the data indicated to the element 'p'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="rsidRPrValue">Value of the attribute: 'rsidRPr'.</param>
        /// <param name="rsidRValue">Value of the attribute: 'rsidR'.</param>
        /// <param name="rsidDelValue">Value of the attribute: 'rsidDel'.</param>
        /// <param name="rsidPValue">Value of the attribute: 'rsidP'.</param>
        /// <param name="rsidRDefaultValue">Value of the attribute: 'rsidRDefault'.</param>
        public static void WritePElement(XmlPartManagerBase partManager, ST_LongHexNumber? rsidRPrValue = null, ST_LongHexNumber? rsidRValue = null, ST_LongHexNumber? rsidDelValue = null, ST_LongHexNumber? rsidPValue = null, ST_LongHexNumber? rsidRDefaultValue = null)
        {
            XmlWriteManager xmlWriteManager = partManager.XmlWriteManager;
            // Unlike most writers in this class, this WriteStartElement call passes no "w" prefix
            // argument.
            xmlWriteManager.WriteStartElement(WordProcessingMLMain.p);
            string attributeValue;
            // Each revision attribute is written only when it is not null. The write order is
            // rsidRPr, rsidR, rsidDel, rsidP, rsidRDefault, and this order does not affect how
            // ReadPElement reads them back.
            if (rsidRPrValue != null)
            {
                attributeValue = rsidRPrValue.ToString();
                xmlWriteManager.WriteAttribute(WordProcessingMLMain.rsidRPr, attributeValue);
            }

            if (rsidRValue != null)
            {
                attributeValue = rsidRValue.ToString();
                xmlWriteManager.WriteAttribute(WordProcessingMLMain.rsidR, attributeValue);
            }

            if (rsidDelValue != null)
            {
                attributeValue = rsidDelValue.ToString();
                xmlWriteManager.WriteAttribute(WordProcessingMLMain.rsidDel, attributeValue);
            }

            if (rsidPValue != null)
            {
                attributeValue = rsidPValue.ToString();
                xmlWriteManager.WriteAttribute(WordProcessingMLMain.rsidP, attributeValue);
            }

            if (rsidRDefaultValue != null)
            {
                attributeValue = rsidRDefaultValue.ToString();
                xmlWriteManager.WriteAttribute(WordProcessingMLMain.rsidRDefault, attributeValue);
            }
        }

        /// <summary>
        /// Reads the data stored within in element 'pict'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        [Conditional("DEBUG")]
        public static void ReadPictElement(XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Writes the data indicated to the element 'pict'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        public static void WritePictElement(XmlPartManagerBase partManager)
        {
            XmlWriteManager xmlWriteManager = partManager.XmlWriteManager;
            xmlWriteManager.WriteStartElement(WordProcessingMLMain.pict, "w");
        }

        /// <summary>
        /// Reads the data stored within in element 'position'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">If read is successful, contains the value of attribute 'val'.</param>
        public static void ReadPositionElement(XmlPartManagerBase partManager, out ST_SignedHpsMeasure valValue)
        {
            // The 'position' element uses the signed half-point measure type, so unlike 'kern' it
            // can hold a negative value.
            WordProcessingMLMain.ReadCT_SignedHpsMeasureElement(partManager, WordProcessingMLMain.position, out valValue);
        }

        /// <summary>
        /// Writes the data indicated to the element 'position'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">Value of the attribute: 'val'.</param>
        public static void WritePositionElement(XmlPartManagerBase partManager, ST_SignedHpsMeasure valValue)
        {
            WordProcessingMLMain.WriteCT_SignedHpsMeasureElement(partManager, WordProcessingMLMain.position, valValue);
        }

        /// <summary>
        /// Reads the data stored within in element 'pPrDefault'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        [Conditional("DEBUG")]
        public static void ReadPPrDefaultElement(XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Writes the data indicated to the element 'pPrDefault'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        public static void WritePPrDefaultElement(XmlPartManagerBase partManager)
        {
            XmlWriteManager xmlWriteManager = partManager.XmlWriteManager;
            xmlWriteManager.WriteStartElement(WordProcessingMLMain.pPrDefault, "w");
        }

        /// <summary>
        /// Reads the data stored within in element 'pPr'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        [Conditional("DEBUG")]
        public static void ReadPPrElement(XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Writes the data indicated to the element 'pPr'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        public static void WritePPrElement(XmlPartManagerBase partManager)
        {
            XmlWriteManager xmlWriteManager = partManager.XmlWriteManager;
            xmlWriteManager.WriteStartElement(WordProcessingMLMain.pPr, "w");
        }

        /// <summary>
        /// Reads the data stored within in element 'pStyle'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">If read is successful, contains the value of attribute 'val'.</param>
        public static void ReadPStyleElement(XmlPartManagerBase partManager, out string valValue)
        {
            WordProcessingMLMain.ReadCT_StringElement(partManager, WordProcessingMLMain.pStyle, out valValue);
        }

        /// <summary>
        /// Writes the data indicated to the element 'pStyle'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">Value of the attribute: 'val'.</param>
        public static void WritePStyleElement(XmlPartManagerBase partManager, string valValue)
        {
            WordProcessingMLMain.WriteCT_StringElement(partManager, WordProcessingMLMain.pStyle, valValue);
        }

        /// <summary>
        /// Reads the data stored within in element 'qFormat'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">If read is successful, contains the value of attribute 'val'.</param>
        public static void ReadQFormatElement(XmlPartManagerBase partManager, out bool valValue)
        {
            WordProcessingMLMain.ReadCT_OnOffElement(partManager, WordProcessingMLMain.qFormat, out valValue);
        }

        /// <summary>
        /// Writes the data indicated to the element 'qFormat'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="valValue">Value of the attribute: 'val'.</param>
        public static void WriteQFormatElement(XmlPartManagerBase partManager, bool valValue)
        {
            WordProcessingMLMain.WriteCT_OnOffElement(partManager, WordProcessingMLMain.qFormat, valValue);
        }

        /// <summary>
        /// Reads the data stored within in element 'r'.
        /// </summary>
        /// <param name="partManager">Indicates the package part manager.</param>
        /// <param name="rsidRPrValue">If read is successful, contains the value of attribute 'rsidRPr'.</param>
        /// <param name="rsidDelValue">If read is successful, contains the value of attribute 'rsidDel'.</param>
        /// <param name="rsidRValue">If read is successful, contains the value of attribute 'rsidR'.</param>
        public static void ReadRElement(XmlPartManagerBase partManager, out ST_LongHexNumber? rsidRPrValue, out ST_LongHexNumber? rsidDelValue, out ST_LongHexNumber? rsidRValue)
        {
            // The same pattern as ReadPElement is used here, limited to the three revision
            // attributes allowed on a run. Absent attributes stay null.
            rsidRPrValue = null;
            rsidDelValue = null;
            rsidRValue = null;
            foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (attributeValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case WordProcessingMLMain.rsidRPr:
                        rsidRPrValue = ST_LongHexNumber.Parse(attributeValue.Value);
                        break;
                    case WordProcessingMLMain.rsidDel:
                        rsidDelValue = ST_LongHexNumber.Parse(attributeValue.Value);
                        break;
                    case WordProcessingMLMain.rsidR:
                        rsidRValue = ST_LongHexNumber.Parse(attributeValue.Value);
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion // Element Read/Write Methods
    }
}
