/*
 * Holds DrawingML table rows, cells, cell properties, the column grid and table style lists and
 * styles as in-memory objects, with static helpers that move their XML attributes in and out. On
 * read, each static Read scans the current element's attributes from partManager.XmlReadManager,
 * matches them by strict qualified name and hands the parsed values back through out parameters,
 * leaving absent attributes as null (or zero for row height). Child elements arrive separately
 * through ISupportSetProperty.SetProperty, keyed by ElementPropertyIds, which either fills a
 * single slot or appends to a list. On write, each static Write starts an element with the "a"
 * prefix and emits only the attributes it is given non-null values for. Fill and effect ids that a
 * class does not name itself are forwarded to group objects that are created the first time they
 * are touched.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using TextAnchoringType = Infragistics.Documents.OfficeOpenXml.Core.ST_TextAnchoringType;
using TextVerticalType = Infragistics.Documents.OfficeOpenXml.Core.ST_TextVerticalType;
using TextHorzOverflowType = Infragistics.Documents.OfficeOpenXml.Core.ST_TextHorzOverflowType;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// A table row: its cells in arrival order, an optional extension list and the row height.
    /// SetProperty appends cells to Tc, so Tc must already hold a list before the first cell is
    /// passed in; the constructor leaves it null.
    /// </summary>
    internal class CT_TableRow : ISupportSetProperty

    {
        private System.Collections.Generic.List<CT_TableCell> tcField;
        private CT_OfficeArtExtensionList extLstField;
        /// <summary>
        /// Row height as parsed from the "h" attribute; it is a plain long, so "not set" and zero
        /// cannot be told apart.
        /// </summary>
        private long hField;

        public CT_TableRow()
        {
        }

        public System.Collections.Generic.List<CT_TableCell> Tc
        {
            get
            {
                return this.tcField;
            }
            set
            {
                this.tcField = value;
            }
        }

        public CT_OfficeArtExtensionList ExtLst
        {
            get
            {
                return this.extLstField;
            }
            set
            {
                this.extLstField = value;
            }
        }

        public long H
        {
            get
            {
                return this.hField;
            }
            set
            {
                this.hField = value;
            }
        }

        #region CT_TableRow Read Write Code
        /// <summary>
        /// Scans the current element's attributes and parses "h" into h. h starts at 0, so a row
        /// with no "h" attribute reports zero, and any other attribute is skipped. For h="370840"
        /// the result is 370840; long.Parse throws on text that is not a whole number or does not
        /// fit in a long.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out long h)
        {
            h = 0;

            foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
            {
                // Names are compared after GetStrictQualifiedName, against plain names such as
                // "h", so only the name that call returns decides the match.
                string strictName = av.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

                switch (strictName)
                {
                    case "h":
                        // Invariant culture keeps parsing the same whatever culture the current
                        // thread uses.
                        h = long.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        /// <summary>
        /// Starts the row element under the "a" prefix and always writes "h", even when it is zero,
        /// because the height is not nullable here, unlike the optional attributes of the other
        /// Write methods.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName,
            long h)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");
            string attrVal = null;
            string attrName = null;

            attrName = "h";
            // Formatted with the invariant culture so it round-trips with the invariant parse in
            // Read.
            attrVal = h.ToString(System.Globalization.CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);

        }
        #endregion // CT_TableRow Read Write Code

        #region ISupportSetProperty


        /// <summary>
        /// Tc adds to the list, so several cell ids build up the row's cells in the order they
        /// arrive; ExtLst replaces any earlier value. Because of the "as" casts, a value of the
        /// wrong type becomes null: it is added as a null cell, or it clears ExtLst. Any other id
        /// is ignored.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Tc:
                    Tc.Add(value as CT_TableCell);
                    break;
                case ElementPropertyIds.ExtLst:
                    ExtLst = value as CT_OfficeArtExtensionList;
                    break;
                default:
                    break;
            }
        }
        #endregion // ISupportSetProperty

        #region Overrides

        /// <summary>
        /// Provides a string representation of the object.
        /// </summary>
        /// <returns>Returns name of the object's class.</returns>
        public override string ToString()
        {
            // Returns the runtime class name, so a derived instance reports its own name rather
            // than "CT_TableRow".
            Type t = this.GetType();

            if (t == null)
                return base.ToString();

            return t.Name;
        }
        #endregion // Overrides

    }



    /// <summary>
    /// A table cell: text body, cell properties, extension list and the span and merge attributes.
    /// The attributes are nullable so that "absent in the XML" stays distinct from an explicit
    /// value; the Default constants give the value paired with each one.
    /// </summary>
    internal class CT_TableCell : ISupportSetProperty

    {
        /// <summary>
        /// Paired with the nullable VMerge. Read leaves vMerge null when the attribute is absent
        /// rather than putting this value in.
        /// </summary>
        internal const bool DefaultVMerge = false;

        internal const bool DefaultHMerge = false;

        /// <summary>
        /// Paired with the nullable GridSpan. Write does not compare against it, so an explicit 1
        /// is still written out.
        /// </summary>
        internal const int DefaultGridSpan = 1;

        internal const int DefaultRowSpan = 1;

        private CT_TextBody_DML txBodyField;

        private CT_TableCellProperties tcPrField;

        private CT_OfficeArtExtensionList extLstField;

        /// <summary>
        /// Null means the rowSpan attribute was not present.
        /// </summary>
        private int? rowSpanField;

        private int? gridSpanField;

        /// <summary>
        /// Nullable so that an explicit off value read from the XML is kept apart from a missing
        /// attribute.
        /// </summary>
        private bool? hMergeField;

        private bool? vMergeField;

        public CT_TableCell()
        {
        }

        public CT_TextBody_DML TxBody
        {
            get
            {
                return this.txBodyField;
            }
            set
            {
                this.txBodyField = value;
            }
        }

        public CT_TableCellProperties TcPr
        {
            get
            {
                return this.tcPrField;
            }
            set
            {
                this.tcPrField = value;
            }
        }

        public CT_OfficeArtExtensionList ExtLst
        {
            get
            {
                return this.extLstField;
            }
            set
            {
                this.extLstField = value;
            }
        }

        public int? RowSpan
        {
            get
            {
                return this.rowSpanField;
            }
            set
            {
                this.rowSpanField = value;
            }
        }

        public int? GridSpan
        {
            get
            {
                return this.gridSpanField;
            }
            set
            {
                this.gridSpanField = value;
            }
        }

        public bool? HMerge
        {
            get
            {
                return this.hMergeField;
            }
            set
            {
                this.hMergeField = value;
            }
        }

        public bool? VMerge
        {
            get
            {
                return this.vMergeField;
            }
            set
            {
                this.vMergeField = value;
            }
        }

        #region CT_TableCell Read Write
        /// <summary>
        /// All four outputs start null, and each is set only when its attribute appears. Integers
        /// go through int.Parse with the invariant culture and flags through ST_OnOff.ParseBool.
        /// For an element with gridSpan="2" and hMerge="1", gridSpan becomes 2, hMerge takes
        /// ParseBool's result, and rowSpan and vMerge stay null.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out int? rowSpan, out int? gridSpan,
            out bool? hMerge, out bool? vMerge)
        {
            rowSpan = null;
            gridSpan = null;
            hMerge = null;
            vMerge = null;

            foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string strictName = av.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

                // If an attribute name appears twice, the later one overwrites the earlier because
                // the loop simply assigns again. Unknown names fall through to the empty default.
                switch (strictName)
                {
                    case "rowSpan":
                        rowSpan = int.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "gridSpan":
                        gridSpan = int.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "hMerge":
                        hMerge = ST_OnOff.ParseBool(av.Value);
                        break;
                    case "vMerge":
                        vMerge = ST_OnOff.ParseBool(av.Value);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Every attribute parameter is optional and defaults to null, and a null value is left
        /// out. The attributes are written in a fixed order (gridSpan, hMerge, rowSpan, vMerge)
        /// whatever order the caller names them in. Passing rowSpan: 1 writes rowSpan="1"; no value
        /// is dropped for matching a Default constant.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName,
            int? gridSpan = null, bool? hMerge = null, int? rowSpan = null, bool? vMerge = null)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");

            string attrVal = null;
            string attrName = null;

            if (gridSpan != null)
            {
                attrName = "gridSpan";
                attrVal = gridSpan.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (hMerge != null)
            {
                attrName = "hMerge";
                // Flags are turned into text by ST_OnOff.ToString, the counterpart of the
                // ParseBool used in Read.
                attrVal = ST_OnOff.ToString(hMerge.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (rowSpan != null)
            {
                attrName = "rowSpan";
                attrVal = rowSpan.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (vMerge != null)
            {
                attrName = "vMerge";
                attrVal = ST_OnOff.ToString(vMerge.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }
        }
        #endregion // CT_TableCell Read Write

        #region ISupportSetProperty


        /// <summary>
        /// Sets the specified property.
        /// </summary>
        /// <param name="propId">The id of the property.</param>
        /// <param name="value">Value of the property.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Each of the three child ids replaces its single slot, so a repeated id keeps only
            // the last value. A value of the wrong type becomes null through "as", and any other
            // id is ignored.
            switch (propId)
            {
                case ElementPropertyIds.TxBody:
                    TxBody = value as CT_TextBody_DML;
                    break;
                case ElementPropertyIds.TcPr:
                    TcPr = value as CT_TableCellProperties;
                    break;
                case ElementPropertyIds.ExtLst:
                    ExtLst = value as CT_OfficeArtExtensionList;
                    break;
                default:
                    break;
            }
        }


        #endregion // ISupportSetProperty

        #region Overrides

        /// <summary>
        /// Provides a string representation of the object.
        /// </summary>
        /// <returns>Returns name of the object's class.</returns>
        public override string ToString()
        {
            // Runtime class name; the base fallback applies only if GetType yields null.
            Type t = this.GetType();

            if (t == null)
                return base.ToString();

            return t.Name;
        }
        #endregion // Overrides

    }

    /// <summary>
    /// Cell properties: line settings for the four edges and two diagonals, 3D settings, extension
    /// list, the four margins, text direction, anchoring, centring and horizontal overflow. Fill
    /// ids that this class does not list itself are handed on to the lazily created Group.
    /// </summary>
    internal class CT_TableCellProperties : ISupportSetProperty

    {
        /// <summary>
        /// Paired with the nullable AnchorCtr; null is kept on read and not swapped for this value.
        /// </summary>
        internal const bool DefaultAnchorCtr = false;

        /// <summary>
        /// Margin fallbacks paired with the nullable Mar properties. The left and right values
        /// (91440) are twice the top and bottom ones (45720).
        /// </summary>
        internal const int DefaultMarB = 45720;

        internal const int DefaultMarT = 45720;

        internal const int DefaultMarR = 91440;

        internal const int DefaultMarL = 91440;

        private CT_LineProperties_DML lnLField;

        private CT_LineProperties_DML lnRField;

        private CT_LineProperties_DML lnTField;

        private CT_LineProperties_DML lnBField;

        private CT_LineProperties_DML lnTlToBrField;

        private CT_LineProperties_DML lnBlToTrField;

        private CT_Cell3D cell3DField;

        private CT_OfficeArtExtensionList extLstField;

        /// <summary>
        /// The four margins are nullable ints so that a margin of 0 read from the XML differs from
        /// an absent one.
        /// </summary>
        private int? marLField;

        private int? marRField;

        private int? marTField;

        private int? marBField;

        private TextVerticalType? vertField;

        private TextAnchoringType? anchorField;

        private bool? anchorCtrField;

        private TextHorzOverflowType? horzOverflowField;
        /// <summary>
        /// Backing store for Group. It stays null until Group is first read.
        /// </summary>
        private EG_FillProperties _group;

        public CT_TableCellProperties()
        {
        }

        public CT_LineProperties_DML LnL
        {
            get
            {
                return this.lnLField;
            }
            set
            {
                this.lnLField = value;
            }
        }

        public CT_LineProperties_DML LnR
        {
            get
            {
                return this.lnRField;
            }
            set
            {
                this.lnRField = value;
            }
        }

        public CT_LineProperties_DML LnT
        {
            get
            {
                return this.lnTField;
            }
            set
            {
                this.lnTField = value;
            }
        }

        public CT_LineProperties_DML LnB
        {
            get
            {
                return this.lnBField;
            }
            set
            {
                this.lnBField = value;
            }
        }

        public CT_LineProperties_DML LnTlToBr
        {
            get
            {
                return this.lnTlToBrField;
            }
            set
            {
                this.lnTlToBrField = value;
            }
        }

        public CT_LineProperties_DML LnBlToTr
        {
            get
            {
                return this.lnBlToTrField;
            }
            set
            {
                this.lnBlToTrField = value;
            }
        }

        public CT_Cell3D Cell3D
        {
            get
            {
                return this.cell3DField;
            }
            set
            {
                this.cell3DField = value;
            }
        }

        public CT_OfficeArtExtensionList ExtLst
        {
            get
            {
                return this.extLstField;
            }
            set
            {
                this.extLstField = value;
            }
        }

        public int? MarL
        {
            get
            {
                return this.marLField;
            }
            set
            {
                this.marLField = value;
            }
        }

        public int? MarR
        {
            get
            {
                return this.marRField;
            }
            set
            {
                this.marRField = value;
            }
        }

        public int? MarT
        {
            get
            {
                return this.marTField;
            }
            set
            {
                this.marTField = value;
            }
        }

        public int? MarB
        {
            get
            {
                return this.marBField;
            }
            set
            {
                this.marBField = value;
            }
        }

        public TextVerticalType? Vert
        {
            get
            {
                return this.vertField;
            }
            set
            {
                this.vertField = value;
            }
        }

        public TextAnchoringType? Anchor
        {
            get
            {
                return this.anchorField;
            }
            set
            {
                this.anchorField = value;
            }
        }

        public bool? AnchorCtr
        {
            get
            {
                return this.anchorCtrField;
            }
            set
            {
                this.anchorCtrField = value;
            }
        }

        public TextHorzOverflowType? HorzOverflow
        {
            get
            {
                return this.horzOverflowField;
            }
            set
            {
                this.horzOverflowField = value;
            }
        }

        /// <summary>
        /// Created on the first read and reused after that, so every fill id that SetProperty
        /// forwards lands on one shared object. Reading it allocates the object even when the
        /// caller only wants to check it, and there is no setter to replace it.
        /// </summary>
        public EG_FillProperties Group
        {
            get
            {
                if (_group == null)
                {
                    _group = new EG_FillProperties();
                }
                return _group;
            }
        }

        #region CT_TableCellProperties Read Write

        /// <summary>
        /// All eight outputs start null and are set only for the attributes present. Margins are
        /// parsed as invariant-culture ints; vert, anchor and horzOverflow go through
        /// ParseAttributeEnumValue, each with its own enum member as the second argument; anchorCtr
        /// goes through ST_OnOff.ParseBool. For marL="0" the result is marL = 0, while the other
        /// margins stay null.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out int? marL, out int? marR,
            out int? marT, out int? marB, out TextVerticalType? vert, out TextAnchoringType? anchor,
            out bool? anchorCtr, out TextHorzOverflowType? horzOverflow)
        {
            marL = null;
            marR = null;
            marT = null;
            marB = null;
            vert = null;
            anchor = null;
            anchorCtr = null;
            horzOverflow = null;

            foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
            {
                // Names are compared after GetStrictQualifiedName, so the plain names in the cases
                // below are what must match.
                string strictName = av.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

                switch (strictName)
                {
                    case "marL":
                        marL = int.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "marR":
                        marR = int.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "marT":
                        marT = int.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "marB":
                        marB = int.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "vert":
                        // The second argument is the member handed to ParseAttributeEnumValue for
                        // this attribute (horz here); what it does with it is up to that method.
                        vert = NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<TextVerticalType>(av.Value, TextVerticalType.horz);
                        break;
                    case "anchor":
                        anchor = NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<TextAnchoringType>(av.Value, TextAnchoringType.t);
                        break;
                    case "anchorCtr":
                        anchorCtr = ST_OnOff.ParseBool(av.Value);
                        break;
                    case "horzOverflow":
                        horzOverflow = NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<TextHorzOverflowType>(av.Value, TextHorzOverflowType.overflow);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Null parameters are left out. The rest are written in the fixed order anchor, anchorCtr,
        /// horzOverflow, marB, marL, marR, marT, vert, which is alphabetical and not the order Read
        /// lists them. Enums are turned into text by GetEnumAttributeString, flags by
        /// ST_OnOff.ToString and margins by invariant-culture formatting.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName,
            TextAnchoringType? anchor = null, bool? anchorCtr = null, TextHorzOverflowType? horzOverflow = null,
            int? marB = null, int? marL = null, int? marR = null, int? marT = null, TextVerticalType? vert = null)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");

            string attrVal = null;
            string attrName = null;

            if (anchor != null)
            {
                attrName = "anchor";
                // GetEnumAttributeString is the write-side pair of ParseAttributeEnumValue in
                // Read.
                attrVal = NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<TextAnchoringType>(anchor.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (anchorCtr != null)
            {
                attrName = "anchorCtr";
                attrVal = ST_OnOff.ToString(anchorCtr.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (horzOverflow != null)
            {
                attrName = "horzOverflow";
                attrVal = NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<TextHorzOverflowType>(horzOverflow.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (marB != null)
            {
                attrName = "marB";
                attrVal = marB.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (marL != null)
            {
                attrName = "marL";
                attrVal = marL.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (marR != null)
            {
                attrName = "marR";
                attrVal = marR.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (marT != null)
            {
                attrName = "marT";
                attrVal = marT.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (vert != null)
            {
                attrName = "vert";
                attrVal = NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<TextVerticalType>(vert.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }
        }

        #endregion CT_TableCellProperties Read Write

        #region ISupportSetProperty


        /// <summary>
        /// Sets the specified property.
        /// </summary>
        /// <param name="propId">The id of the property.</param>
        /// <param name="value">Value of the property.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // The eight named child ids each replace their own slot, and the "as" casts turn a
            // wrong-typed value into null. Any other id falls to the default branch and is passed
            // to Group only when Group.HasProperty claims it; ids it does not claim are dropped
            // quietly.
            switch (propId)
            {
                case ElementPropertyIds.LnL:
                    LnL = value as CT_LineProperties_DML;
                    break;
                case ElementPropertyIds.LnR:
                    LnR = value as CT_LineProperties_DML;
                    break;
                case ElementPropertyIds.LnT:
                    LnT = value as CT_LineProperties_DML;
                    break;
                case ElementPropertyIds.LnB:
                    LnB = value as CT_LineProperties_DML;
                    break;
                case ElementPropertyIds.LnTlToBr:
                    LnTlToBr = value as CT_LineProperties_DML;
                    break;
                case ElementPropertyIds.LnBlToTr:
                    LnBlToTr = value as CT_LineProperties_DML;
                    break;
                case ElementPropertyIds.Cell3D:
                    Cell3D = value as CT_Cell3D;
                    break;
                case ElementPropertyIds.ExtLst:
                    ExtLst = value as CT_OfficeArtExtensionList;
                    break;
                default:
                    // Reading Group here creates the fill group on the first unmatched id, even if
                    // HasProperty then turns that id down.
                    if (Group.HasProperty(propId))
                    {
                        Group.SetProperty(propId, value);
                    }
                    break;
            }
        }
        #endregion // ISupportSetProperty

        #region Overrides

        /// <summary>
        /// Provides a string representation of the object.
        /// </summary>
        /// <returns>Returns name of the object's class.</returns>
        public override string ToString()
        {
            // Runtime class name, as with the other table types here.
            Type t = this.GetType();

            if (t == null)
                return base.ToString();

            return t.Name;
        }
        #endregion // Overrides

    }

    /// <summary>
    /// The table's column grid: a list of column definitions in arrival order. SetProperty appends
    /// to GridCol, so GridCol must already hold a list before the first column arrives; the
    /// constructor leaves it null.
    /// </summary>
    internal class CT_TableGrid : ISupportSetProperty

    {
        private System.Collections.Generic.List<CT_TableCol> gridColField;

        public CT_TableGrid()
        {
        }

        public System.Collections.Generic.List<CT_TableCol> GridCol
        {
            get
            {
                return this.gridColField;
            }
            set
            {
                this.gridColField = value;
            }
        }

        #region ISupportSetProperty


        /// <summary>
        /// Each GridCol id adds one more column, so the list order is the order columns are passed
        /// in. A wrong-typed value is added as null, and other ids are ignored.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.GridCol:
                    GridCol.Add(value as CT_TableCol);
                    break;
                default:
                    break;
            }
        }
        #endregion // ISupportSetProperty

        #region Overrides

        /// <summary>
        /// Provides a string representation of the object.
        /// </summary>
        /// <returns>Returns name of the object's class.</returns>
        public override string ToString()
        {
            // Runtime class name.
            Type t = this.GetType();

            if (t == null)
                return base.ToString();

            return t.Name;
        }
        #endregion // Overrides


    }

    /// <summary>
    /// A list of table styles together with the "def" attribute string, which is read and written
    /// unchanged. SetProperty appends to TblStyle, so TblStyle must already hold a list before the
    /// first style is passed in.
    /// </summary>
    internal class CT_TableStyleList : ISupportSetProperty

    {
        private System.Collections.Generic.List<CT_TableStyle> tblStyleField;

        private string defField;

        public CT_TableStyleList()
        {
        }

        public System.Collections.Generic.List<CT_TableStyle> TblStyle
        {
            get
            {
                return this.tblStyleField;
            }
            set
            {
                this.tblStyleField = value;
            }
        }

        public string Def
        {
            get
            {
                return this.defField;
            }
            set
            {
                this.defField = value;
            }
        }

        #region CT_TableStyleList Read Write
        /// <summary>
        /// def starts null and takes the raw attribute text when "def" is present. No parsing or
        /// checking is done, and other attributes are ignored.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out string def)
        {
            def = null;

            foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string strictName = av.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

                switch (strictName)
                {
                    case "def":
                        def = av.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// Starts the element under the "a" prefix and writes "def" only when it is non-null, so a
        /// list read without "def" is written back without it.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName,
            string def)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");

            string attrVal = null;
            string attrName = null;

            if (def != null)
            {
                attrName = "def";
                attrVal = def;
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }
        }
        #endregion // CT_TableStyleList Read Write

        #region ISupportSetProperty


        /// <summary>
        /// Each TblStyle id adds one more style in arrival order; other ids are ignored.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.TblStyle:
                    TblStyle.Add(value as CT_TableStyle);
                    break;
                default:
                    break;
            }
        }
        #endregion // ISupportSetProperty

        #region Overrides

        /// <summary>
        /// Provides a string representation of the object.
        /// </summary>
        /// <returns>Returns name of the object's class.</returns>
        public override string ToString()
        {
            // Runtime class name.
            Type t = this.GetType();

            if (t == null)
                return base.ToString();

            return t.Name;
        }
        #endregion // Overrides
    }

    /// <summary>
    /// A single table style: a background style, thirteen part styles (whole table, two horizontal
    /// and two vertical bands, first and last row and column, and four corner cells), an extension
    /// list, and the styleId and styleName attributes. Each part has its own slot, filled by
    /// SetProperty.
    /// </summary>
    internal class CT_TableStyle : ISupportSetProperty

    {
        private CT_TableBackgroundStyle tblBgField;

        private CT_TablePartStyle wholeTblField;

        private CT_TablePartStyle band1HField;

        private CT_TablePartStyle band2HField;

        private CT_TablePartStyle band1VField;

        private CT_TablePartStyle band2VField;

        private CT_TablePartStyle lastColField;

        private CT_TablePartStyle firstColField;

        private CT_TablePartStyle lastRowField;

        private CT_TablePartStyle seCellField;

        private CT_TablePartStyle swCellField;

        private CT_TablePartStyle firstRowField;

        private CT_TablePartStyle neCellField;

        private CT_TablePartStyle nwCellField;

        private CT_OfficeArtExtensionList extLstField;

        /// <summary>
        /// Held as the raw attribute text; nothing here checks its format.
        /// </summary>
        private string styleIdField;

        private string styleNameField;

        public CT_TableStyle()
        {
        }

        public CT_TableBackgroundStyle TblBg
        {
            get
            {
                return this.tblBgField;
            }
            set
            {
                this.tblBgField = value;
            }
        }

        public CT_TablePartStyle WholeTbl
        {
            get
            {
                return this.wholeTblField;
            }
            set
            {
                this.wholeTblField = value;
            }
        }

        public CT_TablePartStyle Band1H
        {
            get
            {
                return this.band1HField;
            }
            set
            {
                this.band1HField = value;
            }
        }

        public CT_TablePartStyle Band2H
        {
            get
            {
                return this.band2HField;
            }
            set
            {
                this.band2HField = value;
            }
        }

        public CT_TablePartStyle Band1V
        {
            get
            {
                return this.band1VField;
            }
            set
            {
                this.band1VField = value;
            }
        }

        public CT_TablePartStyle Band2V
        {
            get
            {
                return this.band2VField;
            }
            set
            {
                this.band2VField = value;
            }
        }

        public CT_TablePartStyle LastCol
        {
            get
            {
                return this.lastColField;
            }
            set
            {
                this.lastColField = value;
            }
        }

        public CT_TablePartStyle FirstCol
        {
            get
            {
                return this.firstColField;
            }
            set
            {
                this.firstColField = value;
            }
        }

        public CT_TablePartStyle LastRow
        {
            get
            {
                return this.lastRowField;
            }
            set
            {
                this.lastRowField = value;
            }
        }

        public CT_TablePartStyle SeCell
        {
            get
            {
                return this.seCellField;
            }
            set
            {
                this.seCellField = value;
            }
        }

        public CT_TablePartStyle SwCell
        {
            get
            {
                return this.swCellField;
            }
            set
            {
                this.swCellField = value;
            }
        }

        public CT_TablePartStyle FirstRow
        {
            get
            {
                return this.firstRowField;
            }
            set
            {
                this.firstRowField = value;
            }
        }

        public CT_TablePartStyle NeCell
        {
            get
            {
                return this.neCellField;
            }
            set
            {
                this.neCellField = value;
            }
        }

        public CT_TablePartStyle NwCell
        {
            get
            {
                return this.nwCellField;
            }
            set
            {
                this.nwCellField = value;
            }
        }

        public CT_OfficeArtExtensionList ExtLst
        {
            get
            {
                return this.extLstField;
            }
            set
            {
                this.extLstField = value;
            }
        }

        public string StyleId
        {
            get
            {
                return this.styleIdField;
            }
            set
            {
                this.styleIdField = value;
            }
        }

        public string StyleName
        {
            get
            {
                return this.styleNameField;
            }
            set
            {
                this.styleNameField = value;
            }
        }

        #region CT_TableStyle Read Write Code

        /// <summary>
        /// Both outputs start null and take the raw text of "styleId" and "styleName" when present.
        /// Any other attribute is ignored, and a repeated name keeps its last value.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out string styleId,
            out string styleName)
        {
            styleId = null;
            styleName = null;

            foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string strictName = av.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

                switch (strictName)
                {
                    case "styleId":
                        styleId = av.Value;
                        break;
                    case "styleName":
                        styleName = av.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// Writes styleId and then styleName, each only when it is non-null. Both are copied
        /// through without conversion, the inverse of Read.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName,
            string styleId, string styleName)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");

            string attrVal = null;
            string attrName = null;

            if (styleId != null)
            {
                attrName = "styleId";
                attrVal = styleId;
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (styleName != null)
            {
                attrName = "styleName";
                attrVal = styleName;
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }
        }

        #endregion // CT_TableStyle Read Write Code

        #region ISupportSetProperty


        /// <summary>
        /// Each id maps to exactly one slot, and a later value for the same id replaces the earlier
        /// one. The "as" casts turn a value of the wrong type into null, which clears that slot,
        /// and ids not listed are ignored.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.TblBg:
                    TblBg = value as CT_TableBackgroundStyle;
                    break;
                case ElementPropertyIds.WholeTbl:
                    WholeTbl = value as CT_TablePartStyle;
                    break;
                case ElementPropertyIds.Band1H:
                    Band1H = value as CT_TablePartStyle;
                    break;
                case ElementPropertyIds.Band2H:
                    Band2H = value as CT_TablePartStyle;
                    break;
                case ElementPropertyIds.Band1V:
                    Band1V = value as CT_TablePartStyle;
                    break;
                case ElementPropertyIds.Band2V:
                    Band2V = value as CT_TablePartStyle;
                    break;
                case ElementPropertyIds.LastCol:
                    LastCol = value as CT_TablePartStyle;
                    break;
                case ElementPropertyIds.FirstCol:
                    FirstCol = value as CT_TablePartStyle;
                    break;
                case ElementPropertyIds.LastRow:
                    LastRow = value as CT_TablePartStyle;
                    break;
                case ElementPropertyIds.SeCell:
                    SeCell = value as CT_TablePartStyle;
                    break;
                case ElementPropertyIds.SwCell:
                    SwCell = value as CT_TablePartStyle;
                    break;
                case ElementPropertyIds.FirstRow:
                    FirstRow = value as CT_TablePartStyle;
                    break;
                case ElementPropertyIds.NeCell:
                    NeCell = value as CT_TablePartStyle;
                    break;
                case ElementPropertyIds.NwCell:
                    NwCell = value as CT_TablePartStyle;
                    break;
                case ElementPropertyIds.ExtLst:
                    ExtLst = value as CT_OfficeArtExtensionList;
                    break;
                default:
                    break;
            }
        }
        #endregion // ISupportSetProperty

        #region Overrides

        /// <summary>
        /// Provides a string representation of the object.
        /// </summary>
        /// <returns>Returns name of the object's class.</returns>
        public override string ToString()
        {
            // Runtime class name.
            Type t = this.GetType();

            if (t == null)
                return base.ToString();

            return t.Name;
        }
        #endregion // Overrides
    }

    /// <summary>
    /// A table background style with no fields of its own beyond two lazily created groups, one for
    /// themeable fill and one for themeable effect. Every child id is routed to whichever group
    /// claims it.
    /// </summary>
    internal class CT_TableBackgroundStyle : ISupportSetProperty

    {
        private EG_ThemeableFillStyle _group1;

        private EG_ThemeableEffectStyle _group2;

        public CT_TableBackgroundStyle()
        {
        }

        /// <summary>
        /// Created on the first read and reused after that. SetProperty reads it on every call, so
        /// it always exists after the first call.
        /// </summary>
        public EG_ThemeableFillStyle Group1
        {
            get
            {
                if (_group1 == null)
                {
                    _group1 = new EG_ThemeableFillStyle();
                }
                return _group1;
            }
        }

        /// <summary>
        /// Created the first time it is read, which SetProperty does only when Group1 has turned an
        /// id down.
        /// </summary>
        public EG_ThemeableEffectStyle Group2
        {
            get
            {
                if (_group2 == null)
                {
                    _group2 = new EG_ThemeableEffectStyle();
                }
                return _group2;
            }
        }

        #region ISupportSetProperty


        /// <summary>
        /// Group1 is asked first, so an id claimed by both groups goes only to Group1. Group2 is
        /// consulted only when Group1 declines, and an id that neither group claims is dropped
        /// without error.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (Group1.HasProperty(propId))
            {
                Group1.SetProperty(propId, value);
            }
            else if (Group2.HasProperty(propId))
            {
                Group2.SetProperty(propId, value);
            }

        }
        #endregion // ISupportSetProperty

        #region Overrides

        /// <summary>
        /// Provides a string representation of the object.
        /// </summary>
        /// <returns>Returns name of the object's class.</returns>
        public override string ToString()
        {
            // Runtime class name.
            Type t = this.GetType();

            if (t == null)
                return base.ToString();

            return t.Name;
        }
        #endregion // Overrides

    }
}
