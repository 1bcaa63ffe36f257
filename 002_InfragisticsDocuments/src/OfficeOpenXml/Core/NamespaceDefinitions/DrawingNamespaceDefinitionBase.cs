/*
 * Reads and writes the attributes of a family of DrawingML drawing elements (sp, pic, cxnSp,
 * grpSp, graphicFrame, their non-visual, locking and property children, connections and xfrm) for
 * a namespace whose strict and transitional URIs a subclass supplies. Most Read methods walk the
 * current element's attributes from the part manager's XmlReadManager. They start each output at a
 * default and overwrite it from matching attributes, so a missing attribute yields that default.
 * Each Write method opens its element through XmlWriteManager.WriteStartElement and writes an
 * attribute only when the value differs from the same default, so omitted attributes read back as
 * the values they matched. No Write method closes its element, so the caller adds any child
 * content and closes it afterwards.
 */
using System.Diagnostics;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
    /// <summary>
    /// Abstract: a subclass passes its two namespace URIs to the protected constructor, and
    /// NamespacePrefix, ParseAttributeEnumValue and GetEnumAttributeString come from
    /// XmlNamespaceDefinitionBase.
    /// </summary>
    internal abstract class DrawingNamespaceDefinitionBase : XmlNamespaceDefinitionBase
    {
        #region Constants

        #region Attribute Names

        /// <summary>
        /// Bare local attribute names: the read loops compare them with each attribute's
        /// GetStrictQualifiedName result, and the write methods pass them to WriteAttribute
        /// unchanged, so renaming one changes both the name that is parsed and the name that is
        /// emitted.
        /// </summary>
        private const string bwMode_Attribute = "bwMode";
        private const string dpi_Attribute = "dpi";
        private const string flipH_Attribute = "flipH";
        private const string flipV_Attribute = "flipV";
        private const string fLocksText_Attribute = "fLocksText";
        private const string fPublished_Attribute = "fPublished";
        private const string id_Attribute = "id";
        private const string idx_Attribute = "idx";
        private const string macro_Attribute = "macro";
        private const string noAdjustHandles_Attribute = "noAdjustHandles";
        private const string noChangeArrowheads_Attribute = "noChangeArrowheads";
        private const string noChangeAspect_Attribute = "noChangeAspect";
        private const string noChangeShapeType_Attribute = "noChangeShapeType";
        private const string noEditPoints_Attribute = "noEditPoints";
        private const string noGrp_Attribute = "noGrp";
        private const string noMove_Attribute = "noMove";
        private const string noResize_Attribute = "noResize";
        private const string noRot_Attribute = "noRot";
        private const string noSelect_Attribute = "noSelect";
        private const string noUngrp_Attribute = "noUngrp";
        private const string preferRelativeResize_Attribute = "preferRelativeResize";
        private const string rot_Attribute = "rot";
        private const string rotWithShape_Attribute = "rotWithShape";
        private const string textlink_Attribute = "textlink";
        private const string txBox_Attribute = "txBox";

        #endregion Attribute Names

        #endregion // Constants        

        #region Protected Fields

        /// <summary>
        /// NamespaceStrict also prefixes every element-name field below, while
        /// NamespaceTransitional is used only by GetNamespaceUri.
        /// </summary>
        protected readonly string NamespaceStrict;
        protected readonly string NamespaceTransitional;

        #endregion Protected Fields

        #region Public Fields
        
        /// <summary>
        /// Full element names of the form strict URI, slash, local name, each paired with
        /// NamespacePrefix when passed to WriteStartElement; because they are built from the strict
        /// URI, the conformance class never changes these strings.
        /// </summary>
        public readonly string blipFill;
        public readonly string cNvCxnSpPr;
        public readonly string cNvGraphicFramePr;
        public readonly string cNvGrpSpPr;
        public readonly string cNvPicPr;
        public readonly string cNvPr;
        public readonly string cNvSpPr;
        public readonly string cxnSp;
        public readonly string cxnSpLocks;
        public readonly string endCxn;
        public readonly string graphicFrame;
        public readonly string grpSp;
        public readonly string grpSpLocks;
        public readonly string grpSpPr;
        public readonly string nvCxnSpPr;
        public readonly string nvGraphicFramePr;
        public readonly string nvGrpSpPr;
        public readonly string nvPicPr;
        public readonly string nvSpPr;
        public readonly string pic;
        public readonly string sp;
        public readonly string spPr;
        public readonly string stCxn;
        public readonly string style;
        public readonly string txBody;
        public readonly string xfrm;

        #endregion // Public Fields

        #region Constructor

        /// <summary>
        /// The parameter names shadow the fields, which is why the assignments use this.
        /// explicitly. With a strict URI written as S, blipFill becomes "S/blipFill" and xfrm
        /// becomes "S/xfrm"; the fields are readonly, so these values are fixed for the life of the
        /// instance.
        /// </summary>
        protected DrawingNamespaceDefinitionBase(string NamespaceStrict, string NamespaceTransitional)
        {
            this.NamespaceStrict = NamespaceStrict;
            this.NamespaceTransitional = NamespaceTransitional;

            // Every entry follows the same pattern, so adding an element takes a field above and a
            // matching line here with the exact local name.
            this.blipFill = NamespaceStrict + "/blipFill";
            this.cNvCxnSpPr = NamespaceStrict + "/cNvCxnSpPr";
            this.cNvGraphicFramePr = NamespaceStrict + "/cNvGraphicFramePr";
            this.cNvGrpSpPr = NamespaceStrict + "/cNvGrpSpPr";
            this.cNvPicPr = NamespaceStrict + "/cNvPicPr";
            this.cNvPr = NamespaceStrict + "/cNvPr";
            this.cNvSpPr = NamespaceStrict + "/cNvSpPr";
            this.cxnSp = NamespaceStrict + "/cxnSp";
            this.cxnSpLocks = NamespaceStrict + "/cxnSpLocks";
            this.endCxn = NamespaceStrict + "/endCxn";
            this.graphicFrame = NamespaceStrict + "/graphicFrame";
            this.grpSp = NamespaceStrict + "/grpSp";
            this.grpSpLocks = NamespaceStrict + "/grpSpLocks";
            this.grpSpPr = NamespaceStrict + "/grpSpPr";
            this.nvCxnSpPr = NamespaceStrict + "/nvCxnSpPr";
            this.nvGraphicFramePr = NamespaceStrict + "/nvGraphicFramePr";
            this.nvGrpSpPr = NamespaceStrict + "/nvGrpSpPr";
            this.nvPicPr = NamespaceStrict + "/nvPicPr";
            this.nvSpPr = NamespaceStrict + "/nvSpPr";
            this.pic = NamespaceStrict + "/pic";
            this.sp = NamespaceStrict + "/sp";
            this.spPr = NamespaceStrict + "/spPr";
            this.stCxn = NamespaceStrict + "/stCxn";
            this.style = NamespaceStrict + "/style";
            this.txBody = NamespaceStrict + "/txBody";
            this.xfrm = NamespaceStrict + "/xfrm";
        }

        #endregion Constructor

        #region Public Methods

        #region Base Class Overrides

        /// <summary>
        /// Maps the document's conformance class to a URI. Strict gets the strict URI, while
        /// transitional and any other value get the transitional one. The method is sealed, so
        /// subclasses cannot change this mapping.
        /// </summary>
        public sealed override string GetNamespaceUri(ST_ConformanceClass conformance)
        {
            switch (conformance)
            {
                case ST_ConformanceClass.transitional:
                    return NamespaceTransitional;
                case ST_ConformanceClass.strict:
                    return NamespaceStrict;
                default:
                    // Any value outside the two named cases, such as an integer cast to
                    // ST_ConformanceClass, falls back to the transitional URI.
                    return NamespaceTransitional;
            }
        }

        #endregion Base Class Overrides
        #endregion Public Methods

        #region Non-Public Methods
        #region General

        /// <summary>
        /// Shared by ReadStCxnElement and ReadEndCxnElement. Both outputs start at 0, which is also
        /// the value WriteCT_ConnectionElement leaves out, so an absent id or idx reads back as 0.
        /// </summary>
        private void ReadCT_ConnectionElement(XmlPartManagerBase partManager, string elementName, out uint idValue, out uint idxValue)
        {
            idValue = 0;
            idxValue = 0;

            // Attributes other than id and idx fall through the switch and are ignored; if one
            // appears twice, the later occurrence wins because each match overwrites the output.
            foreach (var currentAttribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var attributeName = currentAttribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attributeName)
                {
                    case id_Attribute:
                        // Parsed with the invariant culture: "17" gives 17, "-1" or "4294967296"
                        // throw OverflowException, and "abc" throws FormatException. None of these
                        // exceptions is caught here, so a bad value aborts the read in the caller.
                        idValue = uint.Parse(currentAttribute.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case idx_Attribute:
                        idxValue = uint.Parse(currentAttribute.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        /// <summary>
        /// Opens elementName and writes id and idx only when they are non-zero. For example,
        /// idValue 5 and idxValue 0 yield only id="5", and the default call yields a start tag with
        /// neither attribute. The element is left open for the caller.
        /// </summary>
        private void WriteCT_ConnectionElement(XmlPartManagerBase partManager, string elementName, uint idValue = 0, uint idxValue = 0)
        {
            // NamespacePrefix comes from the base class; every write in this class pairs a full
            // element name with it.
            partManager.XmlWriteManager.WriteStartElement(elementName, this.NamespacePrefix);
            
            string attributeValue;

            // Zero doubles as absent here, so an id of 0 is never written and still reads back as
            // 0 through ReadCT_ConnectionElement.
            if (idValue != 0)
            {
                attributeValue = idValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(id_Attribute, attributeValue);
            }

            if (idxValue != 0)
            {
                attributeValue = idxValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(idx_Attribute, attributeValue);
            }
        }

        /// <summary>
        /// Static and shared by the sp, cxnSp, graphicFrame and pic writers. Null and empty both
        /// skip the attribute, so the null default of three writers and the empty default of
        /// WritePicElement behave the same. It must run while the start tag is still open, before
        /// any child content.
        /// </summary>
        public static void WriteMacroAttribute(XmlPartManagerBase partManager, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            partManager.XmlWriteManager.WriteAttribute(macro_Attribute, value);
        }

        #endregion General
        #region CT_BlipFillProperties

        /// <summary>
        /// dpi and rotWithShape stay null when absent, so callers can tell a missing attribute from
        /// an explicit value such as rotWithShape="false".
        /// </summary>
        public void ReadBlipFillElement(XmlPartManagerBase partManager, out uint? dpiValue, out bool? rotWithShapeValue)
        {
            dpiValue = null;
            rotWithShapeValue = null;

            foreach (var currentAttribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var attributeName = currentAttribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attributeName)
                {
                    case dpi_Attribute:
                        // The same uint.Parse rules as in ReadCT_ConnectionElement apply:
                        // negative, oversized or non-numeric text throws.
                        dpiValue = uint.Parse(currentAttribute.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case rotWithShape_Attribute:
                        // ST_OnOff.ParseBool is the converter every on/off attribute in this class
                        // uses; the text forms it accepts are defined there.
                        rotWithShapeValue = ST_OnOff.ParseBool(currentAttribute.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes each attribute exactly when the nullable has a value, mirroring
        /// ReadBlipFillElement. A dpi of 0 is therefore still written as "0", unlike the
        /// zero-skipping connection writer.
        /// </summary>
        public void WriteBlipFillElement(XmlPartManagerBase partManager, uint? dpiValue, bool? rotWithShapeValue)
        {
            // dpi and rotWithShape belong to this start tag, so they must be written before the
            // caller adds any child of blipFill.
            partManager.XmlWriteManager.WriteStartElement(this.blipFill, NamespacePrefix);

            string attributeValue;

            if (dpiValue.HasValue)
            {
                attributeValue = dpiValue.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(dpi_Attribute, attributeValue);
            }

            if (rotWithShapeValue.HasValue)
            {
                attributeValue = ST_OnOff.ToString(rotWithShapeValue.Value);
                partManager.XmlWriteManager.WriteAttribute(rotWithShape_Attribute, attributeValue);
            }
        }

        #endregion CT_BlipFillProperties
        #region CT_NonVisualConnectorProperties

        /// <summary>
        /// Conditional("DEBUG") makes the compiler drop every call to this method in builds without
        /// the DEBUG symbol, and its body reads nothing. The same applies to each empty Read method
        /// below that carries this attribute.
        /// </summary>
        [Conditional("DEBUG")]
        public void ReadCNvCxnSpPrElement(XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Opens cNvCxnSpPr with no attributes; the caller writes its children and closes it.
        /// </summary>
        public void WriteCNvCxnSpPrElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(this.cNvCxnSpPr, NamespacePrefix);
        }

        #endregion CT_NonVisualConnectorProperties
        #region CT_NonVisualGraphicFrameProperties

        [Conditional("DEBUG")]
        public void ReadCNvGraphicFramePrElement(XmlPartManagerBase partManager)
        {
        }

        public void WriteCNvGraphicFramePrElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(this.cNvGraphicFramePr, NamespacePrefix);
        }

        #endregion CT_NonVisualGraphicFrameProperties
        #region CT_NonVisualGroupDrawingShapeProps

        [Conditional("DEBUG")]
        public void ReadCNvGrpSpPrElement(XmlPartManagerBase partManager)
        {
        }

        public void WriteCNvGrpSpPrElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(this.cNvGrpSpPr, NamespacePrefix);
        }

        #endregion CT_NonVisualGroupDrawingShapeProps
        #region CT_NonVisualPictureProperties

        /// <summary>
        /// preferRelativeResize defaults to true when absent, the reverse of most flags in this
        /// class. WriteCNvPicPrElement omits it only when it is true, which keeps the two in step.
        /// </summary>
        public void ReadCNvPicPrElement(XmlPartManagerBase partManager, out bool preferRelativeResizeValue)
        {
            // One lookup by name replaces the attribute loop used elsewhere, and a null result is
            // treated as the attribute being absent.
            var preferRelativeResizeString = partManager.GetOnlyAttributeValue(preferRelativeResize_Attribute);
            if (preferRelativeResizeString == null)
            {
                preferRelativeResizeValue = true;
            }
            else
            {
                preferRelativeResizeValue = ST_OnOff.ParseBool(preferRelativeResizeString);
            }
        }

        public void WriteCNvPicPrElement(XmlPartManagerBase partManager, bool preferRelativeResizeValue = true)
        {
            partManager.XmlWriteManager.WriteStartElement(this.cNvPicPr, NamespacePrefix);

            // Only false is written. Passing false emits the attribute with the text of
            // ST_OnOff.ToString(false), while passing true emits nothing and reads back as true.
            if (preferRelativeResizeValue == false)
            {
                string attributeValue = ST_OnOff.ToString(preferRelativeResizeValue);
                partManager.XmlWriteManager.WriteAttribute(preferRelativeResize_Attribute, attributeValue);
            }
        }

        #endregion CT_NonVisualPictureProperties
        #region CT_NonVisualDrawingProps

        /// <summary>
        /// Delegates to DrawingMLMain, passing this namespace's cNvPr name, so the attribute
        /// handling is shared while the element name belongs to this definition.
        /// </summary>
        public void ReadCNvPrElement(XmlPartManagerBase partManager, out ST_DrawingElementId idValue, out string nameValue, out string descrValue, out bool hiddenValue, out string titleValue)
        {
            DrawingMLMain.ReadCT_NonVisualDrawingPropsElement(partManager, this.cNvPr, out idValue, out nameValue, out descrValue, out hiddenValue, out titleValue);
        }

        /// <summary>
        /// descr, hidden and title have defaults so callers can pass only id and name; how each of
        /// them is emitted is decided by DrawingMLMain.WriteCT_NonVisualDrawingPropsElement.
        /// </summary>
        public void WriteCNvPrElement(XmlPartManagerBase partManager, ST_DrawingElementId idValue, string nameValue, string descrValue = null, bool hiddenValue = false, string titleValue = null)
        {
            DrawingMLMain.WriteCT_NonVisualDrawingPropsElement(partManager, this.cNvPr, idValue, nameValue, descrValue, hiddenValue, titleValue);
        }

        #endregion CT_NonVisualDrawingProps
        #region CT_NonVisualDrawingShapeProps

        /// <summary>
        /// txBox reads as false when GetOnlyAttributeValue returns null, and the writer emits it
        /// only when true, so the default never appears in the output.
        /// </summary>
        public void ReadCNvSpPrElement(XmlPartManagerBase partManager, out bool txBoxValue)
        {
            var txBoxString = partManager.GetOnlyAttributeValue(txBox_Attribute);
            if (txBoxString == null)
            {
                txBoxValue = false;
            }
            else
            {
                txBoxValue = ST_OnOff.ParseBool(txBoxString);
            }
        }

        public void WriteCNvSpPrElement(XmlPartManagerBase partManager, bool txBoxValue = false)
        {
            partManager.XmlWriteManager.WriteStartElement(this.cNvSpPr, NamespacePrefix);

            if (txBoxValue)
            {
                string attributeValue = ST_OnOff.ToString(txBoxValue);
                partManager.XmlWriteManager.WriteAttribute(txBox_Attribute, attributeValue);
            }
        }

        #endregion CT_NonVisualDrawingShapeProps
        #region CT_Connector

        /// <summary>
        /// macro stays null and fPublished stays false when absent; these are the same values
        /// WriteCxnSpElement leaves out.
        /// </summary>
        public void ReadCxnSpElement(XmlPartManagerBase partManager, out string macroValue, out bool fPublishedValue)
        {
            macroValue = null;
            fPublishedValue = false;

            // Unknown attributes are skipped, and a repeated one overwrites the earlier value.
            foreach (var currentAttribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var attributeName = currentAttribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attributeName)
                {
                    case macro_Attribute:
                        macroValue = currentAttribute.Value;
                        break;
                    case fPublished_Attribute:
                        fPublishedValue = ST_OnOff.ParseBool(currentAttribute.Value);
                        break;
                }
            }
        }

        public void WriteCxnSpElement(XmlPartManagerBase partManager, string macroValue = null, bool fPublishedValue = false)
        {
            partManager.XmlWriteManager.WriteStartElement(this.cxnSp, NamespacePrefix);

            // macro goes through WriteMacroAttribute, which drops null and empty values;
            // fPublished is written only when true.
            string attributeValue = macroValue;
            WriteMacroAttribute(partManager, attributeValue);

            if (fPublishedValue)
            {
                attributeValue = ST_OnOff.ToString(fPublishedValue);
                partManager.XmlWriteManager.WriteAttribute(fPublished_Attribute, attributeValue);
            }
        }

        #endregion CT_Connector
        #region CT_ConnectorLocking

        /// <summary>
        /// All ten lock flags default to false and are set only by matching attributes, so a lock
        /// given as "false" reads the same as an absent one.
        /// </summary>
        public void ReadCxnSpLocksElement(XmlPartManagerBase partManager, out bool noGrpValue, out bool noSelectValue, out bool noRotValue, out bool noChangeAspectValue, out bool noMoveValue, out bool noResizeValue, out bool noEditPointsValue, out bool noAdjustHandlesValue, out bool noChangeArrowheadsValue, out bool noChangeShapeTypeValue)
        {
            // These false defaults must match the parameter defaults of WriteCxnSpLocksElement,
            // because that writer omits false flags.
            noGrpValue = false;
            noSelectValue = false;
            noRotValue = false;
            noChangeAspectValue = false;
            noMoveValue = false;
            noResizeValue = false;
            noEditPointsValue = false;
            noAdjustHandlesValue = false;
            noChangeArrowheadsValue = false;
            noChangeShapeTypeValue = false;

            foreach (var currentAttribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var attributeName = currentAttribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attributeName)
                {
                    case noGrp_Attribute:
                        noGrpValue = ST_OnOff.ParseBool(currentAttribute.Value);
                        break;
                    case noSelect_Attribute:
                        noSelectValue = ST_OnOff.ParseBool(currentAttribute.Value);
                        break;
                    case noRot_Attribute:
                        noRotValue = ST_OnOff.ParseBool(currentAttribute.Value);
                        break;
                    case noChangeAspect_Attribute:
                        noChangeAspectValue = ST_OnOff.ParseBool(currentAttribute.Value);
                        break;
                    case noMove_Attribute:
                        noMoveValue = ST_OnOff.ParseBool(currentAttribute.Value);
                        break;
                    case noResize_Attribute:
                        noResizeValue = ST_OnOff.ParseBool(currentAttribute.Value);
                        break;
                    case noEditPoints_Attribute:
                        noEditPointsValue = ST_OnOff.ParseBool(currentAttribute.Value);
                        break;
                    case noAdjustHandles_Attribute:
                        noAdjustHandlesValue = ST_OnOff.ParseBool(currentAttribute.Value);
                        break;
                    case noChangeArrowheads_Attribute:
                        noChangeArrowheadsValue = ST_OnOff.ParseBool(currentAttribute.Value);
                        break;
                    case noChangeShapeType_Attribute:
                        noChangeShapeTypeValue = ST_OnOff.ParseBool(currentAttribute.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Each lock is written only when true, in a fixed order; XML attribute order carries no
        /// meaning, so reading back gives the same flags. A call with all defaults writes a bare
        /// cxnSpLocks start tag.
        /// </summary>
        public void WriteCxnSpLocksElement(XmlPartManagerBase partManager, bool noGrpValue = false, bool noSelectValue = false, bool noRotValue = false, bool noChangeAspectValue = false, bool noMoveValue = false, bool noResizeValue = false, bool noEditPointsValue = false, bool noAdjustHandlesValue = false, bool noChangeArrowheadsValue = false, bool noChangeShapeTypeValue = false)
        {
            partManager.XmlWriteManager.WriteStartElement(this.cxnSpLocks, NamespacePrefix);

            string attributeValue;

            if (noGrpValue)
            {
                attributeValue = ST_OnOff.ToString(noGrpValue);
                partManager.XmlWriteManager.WriteAttribute(noGrp_Attribute, attributeValue);
            }

            if (noSelectValue)
            {
                attributeValue = ST_OnOff.ToString(noSelectValue);
                partManager.XmlWriteManager.WriteAttribute(noSelect_Attribute, attributeValue);
            }

            if (noRotValue)
            {
                attributeValue = ST_OnOff.ToString(noRotValue);
                partManager.XmlWriteManager.WriteAttribute(noRot_Attribute, attributeValue);
            }

            if (noChangeAspectValue)
            {
                attributeValue = ST_OnOff.ToString(noChangeAspectValue);
                partManager.XmlWriteManager.WriteAttribute(noChangeAspect_Attribute, attributeValue);
            }

            if (noMoveValue)
            {
                attributeValue = ST_OnOff.ToString(noMoveValue);
                partManager.XmlWriteManager.WriteAttribute(noMove_Attribute, attributeValue);
            }

            if (noResizeValue)
            {
                attributeValue = ST_OnOff.ToString(noResizeValue);
                partManager.XmlWriteManager.WriteAttribute(noResize_Attribute, attributeValue);
            }

            if (noEditPointsValue)
            {
                attributeValue = ST_OnOff.ToString(noEditPointsValue);
                partManager.XmlWriteManager.WriteAttribute(noEditPoints_Attribute, attributeValue);
            }

            if (noAdjustHandlesValue)
            {
                attributeValue = ST_OnOff.ToString(noAdjustHandlesValue);
                partManager.XmlWriteManager.WriteAttribute(noAdjustHandles_Attribute, attributeValue);
            }

            if (noChangeArrowheadsValue)
            {
                attributeValue = ST_OnOff.ToString(noChangeArrowheadsValue);
                partManager.XmlWriteManager.WriteAttribute(noChangeArrowheads_Attribute, attributeValue);
            }

            if (noChangeShapeTypeValue)
            {
                attributeValue = ST_OnOff.ToString(noChangeShapeTypeValue);
                partManager.XmlWriteManager.WriteAttribute(noChangeShapeType_Attribute, attributeValue);
            }
        }

        #endregion CT_ConnectorLocking
        #region CT_Connection

        /// <summary>
        /// Shares ReadCT_ConnectionElement with ReadStCxnElement; only the element name passed in
        /// differs.
        /// </summary>
        public void ReadEndCxnElement(XmlPartManagerBase partManager, out uint idValue, out uint idxValue)
        {
            this.ReadCT_ConnectionElement(partManager, this.endCxn, out idValue, out idxValue);
        }

        /// <summary>
        /// A zero id or idx leaves that attribute out, as described in WriteCT_ConnectionElement.
        /// </summary>
        public void WriteEndCxnElement(XmlPartManagerBase partManager, uint idValue = 0, uint idxValue = 0)
        {
            this.WriteCT_ConnectionElement(partManager, this.endCxn, idValue, idxValue);
        }

        #endregion CT_Connection
        #region CT_GraphicalObjectFrame

        /// <summary>
        /// Uses the same attribute handling as ReadCxnSpElement: macro is null and fPublished is
        /// false unless the attributes are present.
        /// </summary>
        public void ReadGraphicFrameElement(XmlPartManagerBase partManager, out string macroValue, out bool fPublishedValue)
        {
            macroValue = null;
            fPublishedValue = false;

            foreach (var currentAttribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var attributeName = currentAttribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attributeName)
                {
                    case macro_Attribute:
                        macroValue = currentAttribute.Value;
                        break;
                    case fPublished_Attribute:
                        fPublishedValue = ST_OnOff.ParseBool(currentAttribute.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Mirrors WriteCxnSpElement for the graphicFrame element, with the same omission rules.
        /// </summary>
        public void WriteGraphicFrameElement(XmlPartManagerBase partManager, string macroValue = null, bool fPublishedValue = false)
        {
            partManager.XmlWriteManager.WriteStartElement(this.graphicFrame, NamespacePrefix);

            string attributeValue = macroValue;
            WriteMacroAttribute(partManager, attributeValue);

            if (fPublishedValue)
            {
                attributeValue = ST_OnOff.ToString(fPublishedValue);
                partManager.XmlWriteManager.WriteAttribute(fPublished_Attribute, attributeValue);
            }
        }

        #endregion CT_GraphicalObjectFrame
        #region CT_GroupShape

        /// <summary>
        /// Like the other empty Read methods, calls to this one vanish from non-DEBUG builds.
        /// </summary>
        [Conditional("DEBUG")]
        public void ReadGrpSpElement(XmlPartManagerBase partManager)
        {
        }

        public void WriteGrpSpElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(this.grpSp, NamespacePrefix);
        }

        #endregion CT_GroupShape
        #region CT_GroupLocking

        /// <summary>
        /// The group set adds noUngrp and lacks the connector-only flags such as noEditPoints and
        /// noChangeArrowheads. If those appear here, they fall through the switch and are ignored.
        /// </summary>
        public void ReadGrpSpLocksElement(XmlPartManagerBase partManager, out bool noGrpValue, out bool noUngrpValue, out bool noSelectValue, out bool noRotValue, out bool noChangeAspectValue, out bool noMoveValue, out bool noResizeValue)
        {
            noGrpValue = false;
            noUngrpValue = false;
            noSelectValue = false;
            noRotValue = false;
            noChangeAspectValue = false;
            noMoveValue = false;
            noResizeValue = false;

            foreach (var currentAttribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var attributeName = currentAttribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attributeName)
                {
                    case noGrp_Attribute:
                        noGrpValue = ST_OnOff.ParseBool(currentAttribute.Value);
                        break;
                    case noUngrp_Attribute:
                        noUngrpValue = ST_OnOff.ParseBool(currentAttribute.Value);
                        break;
                    case noSelect_Attribute:
                        noSelectValue = ST_OnOff.ParseBool(currentAttribute.Value);
                        break;
                    case noRot_Attribute:
                        noRotValue = ST_OnOff.ParseBool(currentAttribute.Value);
                        break;
                    case noChangeAspect_Attribute:
                        noChangeAspectValue = ST_OnOff.ParseBool(currentAttribute.Value);
                        break;
                    case noMove_Attribute:
                        noMoveValue = ST_OnOff.ParseBool(currentAttribute.Value);
                        break;
                    case noResize_Attribute:
                        noResizeValue = ST_OnOff.ParseBool(currentAttribute.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Mirrors ReadGrpSpLocksElement: each flag is written only when true, so an all-false call
        /// emits only the start tag.
        /// </summary>
        public void WriteGrpSpLocksElement(XmlPartManagerBase partManager, bool noGrpValue = false, bool noUngrpValue = false, bool noSelectValue = false, bool noRotValue = false, bool noChangeAspectValue = false, bool noMoveValue = false, bool noResizeValue = false)
        {
            partManager.XmlWriteManager.WriteStartElement(this.grpSpLocks, NamespacePrefix);

            string attributeValue;

            if (noGrpValue)
            {
                attributeValue = ST_OnOff.ToString(noGrpValue);
                partManager.XmlWriteManager.WriteAttribute(noGrp_Attribute, attributeValue);
            }

            if (noUngrpValue)
            {
                attributeValue = ST_OnOff.ToString(noUngrpValue);
                partManager.XmlWriteManager.WriteAttribute(noUngrp_Attribute, attributeValue);
            }

            if (noSelectValue)
            {
                attributeValue = ST_OnOff.ToString(noSelectValue);
                partManager.XmlWriteManager.WriteAttribute(noSelect_Attribute, attributeValue);
            }

            if (noRotValue)
            {
                attributeValue = ST_OnOff.ToString(noRotValue);
                partManager.XmlWriteManager.WriteAttribute(noRot_Attribute, attributeValue);
            }

            if (noChangeAspectValue)
            {
                attributeValue = ST_OnOff.ToString(noChangeAspectValue);
                partManager.XmlWriteManager.WriteAttribute(noChangeAspect_Attribute, attributeValue);
            }

            if (noMoveValue)
            {
                attributeValue = ST_OnOff.ToString(noMoveValue);
                partManager.XmlWriteManager.WriteAttribute(noMove_Attribute, attributeValue);
            }

            if (noResizeValue)
            {
                attributeValue = ST_OnOff.ToString(noResizeValue);
                partManager.XmlWriteManager.WriteAttribute(noResize_Attribute, attributeValue);
            }
        }

        #endregion CT_GroupLocking
        #region CT_GroupShapeProperties

        /// <summary>
        /// bwMode stays null when absent; a present value is handed to the enum parser below.
        /// </summary>
        public void ReadGrpSpPrElement(XmlPartManagerBase partManager, out ST_BlackWhiteMode? bwModeValue)
        {
            var bwModeString = partManager.GetOnlyAttributeValue(bwMode_Attribute);
            if (bwModeString == null)
            {
                bwModeValue = null;
            }
            else
            {
                // Calls the base helper ParseAttributeEnumValue with ST_BlackWhiteMode.clr as its
                // second argument; how text that matches no member is handled is decided by that
                // helper.
                bwModeValue = ParseAttributeEnumValue<ST_BlackWhiteMode>(bwModeString, ST_BlackWhiteMode.clr);
            }
        }

        /// <summary>
        /// Writes bwMode only for a non-null value, taking the text from GetEnumAttributeString,
        /// the write-side counterpart of the helper ReadGrpSpPrElement uses.
        /// </summary>
        public void WriteGrpSpPrElement(XmlPartManagerBase partManager, ST_BlackWhiteMode? bwModeValue = null)
        {
            partManager.XmlWriteManager.WriteStartElement(this.grpSpPr, NamespacePrefix);

            if (bwModeValue != null)
            {
                var bwModeString = GetEnumAttributeString(bwModeValue.Value);
                partManager.XmlWriteManager.WriteAttribute(bwMode_Attribute, bwModeString);
            }
        }

        #endregion CT_GroupShapeProperties
        #region CT_ConnectorNonVisual

        /// <summary>
        /// The body is empty, and calls are removed from builds without DEBUG.
        /// </summary>
        [Conditional("DEBUG")]
        public void ReadNvCxnSpPrElement(XmlPartManagerBase partManager)
        {
        }

        public void WriteNvCxnSpPrElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(this.nvCxnSpPr, NamespacePrefix);
        }

        #endregion CT_ConnectorNonVisual
        #region CT_GraphicalObjectFrameNonVisual

        [Conditional("DEBUG")]
        public void ReadNvGraphicFramePrElement(XmlPartManagerBase partManager)
        {
        }

        public void WriteNvGraphicFramePrElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(this.nvGraphicFramePr, NamespacePrefix);
        }

        #endregion CT_GraphicalObjectFrameNonVisual
        #region CT_GroupShapeNonVisual

        [Conditional("DEBUG")]
        public void ReadNvGrpSpPrElement(XmlPartManagerBase partManager)
        {
        }

        public void WriteNvGrpSpPrElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(this.nvGrpSpPr, NamespacePrefix);
        }

        #endregion CT_GroupShapeNonVisual
        #region CT_PictureNonVisual

        [Conditional("DEBUG")]
        public void ReadNvPicPrElement(XmlPartManagerBase partManager)
        {
        }

        public void WriteNvPicPrElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(this.nvPicPr, NamespacePrefix);
        }

        #endregion CT_PictureNonVisual
        #region CT_ShapeNonVisual

        [Conditional("DEBUG")]
        public void ReadNvSpPrElement(XmlPartManagerBase partManager)
        {
        }

        public void WriteNvSpPrElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(this.nvSpPr, NamespacePrefix);
        }

        #endregion CT_ShapeNonVisual
        #region CT_Picture

        /// <summary>
        /// Unlike the other macro readers, this one starts macro as the empty string rather than
        /// null, matching the empty default of WritePicElement. Callers never receive null from
        /// this method for macro.
        /// </summary>
        public void ReadPicElement(XmlPartManagerBase partManager, out string macroValue, out bool fPublishedValue)
        {
            macroValue = "";
            fPublishedValue = false;

            foreach (var currentAttribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var attributeName = currentAttribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attributeName)
                {
                    case macro_Attribute:
                        macroValue = currentAttribute.Value;
                        break;
                    case fPublished_Attribute:
                        fPublishedValue = ST_OnOff.ParseBool(currentAttribute.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Both the empty default and null lead WriteMacroAttribute to skip the macro attribute.
        /// </summary>
        public void WritePicElement(XmlPartManagerBase partManager, string macroValue = "", bool fPublishedValue = false)
        {
            partManager.XmlWriteManager.WriteStartElement(this.pic, NamespacePrefix);

            string attributeValue = macroValue;
            WriteMacroAttribute(partManager, attributeValue);

            if (fPublishedValue)
            {
                attributeValue = ST_OnOff.ToString(fPublishedValue);
                partManager.XmlWriteManager.WriteAttribute(fPublished_Attribute, attributeValue);
            }
        }

        #endregion CT_Picture
        #region CT_Shape

        /// <summary>
        /// fLocksText starts as true and fPublished as false. WriteSpElement emits fLocksText only
        /// when false and fPublished only when true, so default values round-trip as absent
        /// attributes.
        /// </summary>
        public void ReadSpElement(XmlPartManagerBase partManager, out string macroValue, out string textlinkValue, out bool fLocksTextValue, out bool fPublishedValue)
        {
            // These starting values must stay equal to the parameter defaults of WriteSpElement;
            // otherwise an omitted attribute would read back differently from what was passed in.
            macroValue = null;
            textlinkValue = null;
            fLocksTextValue = true;
            fPublishedValue = false;

            foreach (var currentAttribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var attributeName = currentAttribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attributeName)
                {
                    case macro_Attribute:
                        macroValue = currentAttribute.Value;
                        break;
                    case textlink_Attribute:
                        textlinkValue = currentAttribute.Value;
                        break;
                    case fLocksText_Attribute:
                        fLocksTextValue = ST_OnOff.ParseBool(currentAttribute.Value);
                        break;
                    case fPublished_Attribute:
                        fPublishedValue = ST_OnOff.ParseBool(currentAttribute.Value);
                        break;
                }
            }
        }

        public void WriteSpElement(XmlPartManagerBase partManager, string macroValue = null, string textlinkValue = null, bool fLocksTextValue = true, bool fPublishedValue = false)
        {
            partManager.XmlWriteManager.WriteStartElement(this.sp, NamespacePrefix);

            string attributeValue = macroValue;
            WriteMacroAttribute(partManager, attributeValue);

            // Unlike macro, textlink goes to WriteAttribute directly, without the null or empty
            // check that WriteMacroAttribute applies.
            attributeValue = textlinkValue;
            partManager.XmlWriteManager.WriteAttribute(textlink_Attribute, attributeValue);

            // fLocksText is written only in its non-default false state, using the text of
            // ST_OnOff.ToString(false).
            if (fLocksTextValue == false)
            {
                attributeValue = ST_OnOff.ToString(fLocksTextValue);
                partManager.XmlWriteManager.WriteAttribute(fLocksText_Attribute, attributeValue);
            }

            if (fPublishedValue)
            {
                attributeValue = ST_OnOff.ToString(fPublishedValue);
                partManager.XmlWriteManager.WriteAttribute(fPublished_Attribute, attributeValue);
            }
        }

        #endregion CT_Shape
        #region CT_ShapeProperties

        /// <summary>
        /// Uses the same bwMode handling as ReadGrpSpPrElement, applied to the spPr element.
        /// </summary>
        public void ReadSpPrElement(XmlPartManagerBase partManager, out ST_BlackWhiteMode? bwModeValue)
        {
            var bwModeString = partManager.GetOnlyAttributeValue(bwMode_Attribute);
            if (bwModeString == null)
            {
                bwModeValue = null;
            }
            else
            {
                bwModeValue = ParseAttributeEnumValue<ST_BlackWhiteMode>(bwModeString, ST_BlackWhiteMode.clr);
            }
        }

        /// <summary>
        /// Mirrors WriteGrpSpPrElement for spPr: bwMode is written only when non-null.
        /// </summary>
        public void WriteSpPrElement(XmlPartManagerBase partManager, ST_BlackWhiteMode? bwModeValue = null)
        {
            partManager.XmlWriteManager.WriteStartElement(this.spPr, NamespacePrefix);

            if (bwModeValue != null)
            {
                var bwModeString = GetEnumAttributeString(bwModeValue.Value);
                partManager.XmlWriteManager.WriteAttribute(bwMode_Attribute, bwModeString);
            }
        }

        #endregion CT_ShapeProperties
        #region CT_Connection

        /// <summary>
        /// Start connection: it shares parsing with ReadEndCxnElement, so the same uint.Parse
        /// failures apply.
        /// </summary>
        public void ReadStCxnElement(XmlPartManagerBase partManager, out uint idValue, out uint idxValue)
        {
            this.ReadCT_ConnectionElement(partManager, this.stCxn, out idValue, out idxValue);
        }

        /// <summary>
        /// A zero id or idx is omitted, as for the end connection.
        /// </summary>
        public void WriteStCxnElement(XmlPartManagerBase partManager, uint idValue = 0, uint idxValue = 0)
        {
            this.WriteCT_ConnectionElement(partManager, this.stCxn, idValue, idxValue);
        }

        #endregion CT_Connection
        #region CT_ShapeStyle

        [Conditional("DEBUG")]
        public void ReadStyleElement(XmlPartManagerBase partManager)
        {
        }

        public void WriteStyleElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(this.style, NamespacePrefix);
        }

        #endregion CT_ShapeStyle
        #region CT_TextBody

        [Conditional("DEBUG")]
        public void ReadTxBodyElement(XmlPartManagerBase partManager)
        {
        }

        public void WriteTxBodyElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(this.txBody, NamespacePrefix);
        }

        #endregion CT_TextBody
        #region CT_Transform2D

        /// <summary>
        /// rot starts at ST_Angle.FromDegrees(0) and both flips at false; the rot text is handed to
        /// ST_Angle.Parse, whose own rules decide what it accepts.
        /// </summary>
        public void ReadXfrmElement(XmlPartManagerBase partManager, out ST_Angle rotValue, out bool flipHValue, out bool flipVValue)
        {
            rotValue = ST_Angle.FromDegrees(0);
            flipHValue = false;
            flipVValue = false;

            // Unknown attributes are skipped, and a later duplicate overwrites an earlier one.
            foreach (var currentAttribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var attributeName = currentAttribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attributeName)
                {
                    case rot_Attribute:
                        rotValue = ST_Angle.Parse(currentAttribute.Value);
                        break;
                    case flipH_Attribute:
                        flipHValue = ST_OnOff.ParseBool(currentAttribute.Value);
                        break;
                    case flipV_Attribute:
                        flipVValue = ST_OnOff.ParseBool(currentAttribute.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// default(ST_Angle) as the parameter default lets callers leave out the angle. rot is
        /// written only when ToDegrees() is non-zero, so a 0-degree angle, however it was built,
        /// emits no rot attribute and reads back as FromDegrees(0).
        /// </summary>
        public void WriteXfrmElement(XmlPartManagerBase partManager, ST_Angle rotValue = default(ST_Angle), bool flipHValue = false, bool flipVValue = false)
        {
            partManager.XmlWriteManager.WriteStartElement(this.xfrm, NamespacePrefix);

            string attributeValue;

            if (rotValue.ToDegrees() != 0)
            {
                // The attribute text comes from ST_Angle's own ToString, not from an
                // invariant-culture number format as dpi, id and idx use.
                attributeValue = rotValue.ToString();
                partManager.XmlWriteManager.WriteAttribute(rot_Attribute, attributeValue);
            }

            if (flipHValue)
            {
                attributeValue = ST_OnOff.ToString(flipHValue);
                partManager.XmlWriteManager.WriteAttribute(flipH_Attribute, attributeValue);
            }

            if (flipVValue)
            {
                attributeValue = ST_OnOff.ToString(flipVValue);
                partManager.XmlWriteManager.WriteAttribute(flipV_Attribute, attributeValue);
            }
        }

        #endregion CT_Transform2D
        #endregion Non-Public Methods
    }
}
