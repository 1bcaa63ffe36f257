/*
 * Models DrawingML text body properties: nineteen scalar attributes kept in nullable fields, three
 * child elements, and two lazily created groups, Group1 and Group2. Static Read turns the current
 * element's attributes into nineteen out values, and static Write turns optional arguments back
 * into attributes. Both treat null as "attribute absent". Child elements arrive through
 * SetProperty, which keeps three of them directly and hands any other id to Group1 and then
 * Group2. Read and Write never touch the properties, so callers copy values between an instance
 * and these methods.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

using System.Globalization;


namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// 
    ///                 Corresponds to CT_TextBodyProperties complex type in the DrawingML specification.
    ///             
    /// </summary>
    internal class CT_TextBodyProperties_DML : ISupportSetProperty
    {
        /// <summary>
        /// Read does not substitute this value: a missing upright attribute leaves upright null.
        /// </summary>
        internal const bool DefaultUpright = false;

        /// <summary>
        /// Child elements, set only through SetProperty and null until a matching id arrives.
        /// </summary>
        private CT_PresetTextShape prstTxWarpField;

        private CT_Scene3D scene3dField;

        private CT_OfficeArtExtensionList extLstField;

        /// <summary>
        /// Attribute fields start here. Each is null when its attribute was absent, and Write
        /// likewise omits any attribute whose value is null.
        /// </summary>
        private int? rotField;

        private bool? spcFirstLastParaField;

        private ST_TextVertOverflowType? vertOverflowField;

        private ST_TextHorzOverflowType? horzOverflowField;

        private ST_TextVerticalType? vertField;

        private ST_TextWrappingType? wrapField;

        private int? lInsField;

        private int? tInsField;

        private int? rInsField;

        private int? bInsField;

        private int? numColField;

        private int? spcColField;

        private bool? rtlColField;

        private bool? fromWordArtField;

        private ST_TextAnchoringType? anchorField;

        private bool? anchorCtrField;

        private bool? forceAAField;

        private bool? uprightField;

        private bool? compatLnSpcField;

        /// <summary>
        /// Backing fields for Group1 and Group2. They are created on first access by the getters,
        /// not by the constructor.
        /// </summary>
        private EG_TextAutofit _group1;

        private EG_Text3D _group2;
        /// <summary>
        /// Leaves every field null, including both group fields.
        /// </summary>
        public CT_TextBodyProperties_DML() { }

        public CT_PresetTextShape PrstTxWarp
        {
            get
            {
                return this.prstTxWarpField;
            }
            set
            {
                this.prstTxWarpField = value;
            }
        }


        public CT_Scene3D Scene3d
        {
            get
            {
                return this.scene3dField;
            }
            set
            {
                this.scene3dField = value;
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

        public int? Rot
        {
            get
            {
                return this.rotField;
            }
            set
            {
                this.rotField = value;
            }
        }

        public bool? SpcFirstLastPara
        {
            get
            {
                return this.spcFirstLastParaField;
            }
            set
            {
                this.spcFirstLastParaField = value;
            }
        }

        public ST_TextVertOverflowType? VertOverflow
        {
            get
            {
                return this.vertOverflowField;
            }
            set
            {
                this.vertOverflowField = value;
            }
        }

        public ST_TextHorzOverflowType? HorzOverflow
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

        public ST_TextVerticalType? Vert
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

        public ST_TextWrappingType? Wrap
        {
            get
            {
                return this.wrapField;
            }
            set
            {
                this.wrapField = value;
            }
        }

        public int? LIns
        {
            get
            {
                return this.lInsField;
            }
            set
            {
                this.lInsField = value;
            }
        }

        public int? TIns
        {
            get
            {
                return this.tInsField;
            }
            set
            {
                this.tInsField = value;
            }
        }

        public int? RIns
        {
            get
            {
                return this.rInsField;
            }
            set
            {
                this.rInsField = value;
            }
        }

        public int? BIns
        {
            get
            {
                return this.bInsField;
            }
            set
            {
                this.bInsField = value;
            }
        }

        /// <summary>
        /// No range check is made here or in Read, so any integer the attribute holds, including
        /// zero or a negative number, is stored and written back unchanged.
        /// </summary>
        public int? NumCol
        {
            get
            {
                return this.numColField;
            }
            set
            {
                this.numColField = value;
            }
        }

        public int? SpcCol
        {
            get
            {
                return this.spcColField;
            }
            set
            {
                this.spcColField = value;
            }
        }

        public bool? RtlCol
        {
            get
            {
                return this.rtlColField;
            }
            set
            {
                this.rtlColField = value;
            }
        }

        public bool? FromWordArt
        {
            get
            {
                return this.fromWordArtField;
            }
            set
            {
                this.fromWordArtField = value;
            }
        }

        public ST_TextAnchoringType? Anchor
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

        public bool? ForceAA
        {
            get
            {
                return this.forceAAField;
            }
            set
            {
                this.forceAAField = value;
            }
        }

        /// <summary>
        /// Null stays distinct from false here. DefaultUpright is not applied, and Write omits the
        /// attribute only when the value is null.
        /// </summary>
        public bool? Upright
        {
            get
            {
                return this.uprightField;
            }
            set
            {
                this.uprightField = value;
            }
        }

        public bool? CompatLnSpc
        {
            get
            {
                return this.compatLnSpcField;
            }
            set
            {
                this.compatLnSpcField = value;
            }
        }

        /// <summary>
        /// Never returns null. The first get creates an empty EG_TextAutofit, and later gets return
        /// that same instance. SetProperty can therefore create it just to ask HasProperty.
        /// </summary>
        public EG_TextAutofit Group1
        {
            get
            {
                if (_group1 == null)
                {
                    _group1 = new EG_TextAutofit();
                }
                return _group1;
            }
        }

        /// <summary>
        /// Uses the same lazy creation as Group1, with an EG_Text3D.
        /// </summary>
        public EG_Text3D Group2
        {
            get
            {
                if (_group2 == null)
                {
                    _group2 = new EG_Text3D();
                }
                return _group2;
            }
        }
        #region Methods

        /// <summary>
        /// Reads the nineteen attributes of the element the read manager is positioned on. Callers
        /// receive a value for every attribute, with null for those that were missing.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out int? rot, out bool? spcFirstLastPara, out ST_TextVertOverflowType? vertOverflow,
            out ST_TextHorzOverflowType? horzOverflow, out ST_TextVerticalType? vert, out ST_TextWrappingType? wrap,
            out int? lIns, out int? tIns, out int? rIns, out int? bIns, out int? numCol, out int? spcCol, out bool? rtlCol,
            out bool? fromWordArt, out ST_TextAnchoringType? anchor, out bool? anchorCtr, out bool? forceAA, out bool? upright,
            out bool? compatLnSpc)
        {
            // Every out value starts null so that a missing attribute reads as null. C# also
            // requires each out parameter to be assigned before the method returns.
            rot = null;
            spcFirstLastPara = null;
            vertOverflow = null;
            horzOverflow = null;
            vert = null;
            wrap = null;
            lIns = null;
            tIns = null;
            rIns = null;
            bIns = null;
            numCol = null;
            spcCol = null;
            rtlCol = null;
            fromWordArt = null;
            anchor = null;
            anchorCtr = null;
            forceAA = null;
            upright = null;
            compatLnSpc = null;
            // Makes one pass over the attributes. A repeated name overwrites the earlier value,
            // and names not matched by a case are skipped.
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo nameInfo = attribute.AttributeName;
                string localName = nameInfo.GetStrictQualifiedName(partManager.DocumentManager);
                switch (localName)
                {


                    case "rot":
                        // Integer attributes are parsed with the invariant culture: "-5400000"
                        // gives -5400000. "1.5" throws FormatException, and a value past the Int32
                        // range throws OverflowException; either one ends the read.
                        rot = int.Parse(attribute.Value, CultureInfo.InvariantCulture);
                        break;
                    case "spcFirstLastPara":
                        // Every boolean attribute goes through ST_OnOff.ParseBool, the counterpart
                        // of the ST_OnOff.ToString calls that Write uses.
                        spcFirstLastPara = ST_OnOff.ParseBool(attribute.Value);
                        break;
                    case "vertOverflow":
                        // Each enum attribute passes its own value as the second argument of
                        // ParseAttributeEnumValue: overflow here and for horzOverflow, horz for
                        // vert, none for wrap, and t for anchor.
                        vertOverflow = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(attribute.Value, ST_TextVertOverflowType.overflow);
                        break;
                    case "horzOverflow":
                        horzOverflow = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(attribute.Value, ST_TextHorzOverflowType.overflow);
                        break;
                    case "vert":
                        vert = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(attribute.Value, ST_TextVerticalType.horz);
                        break;
                    case "wrap":
                        wrap = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(attribute.Value, ST_TextWrappingType.none);
                        break;
                    case "lIns":
                        lIns = int.Parse(attribute.Value, CultureInfo.InvariantCulture);
                        break;
                    case "tIns":
                        tIns = int.Parse(attribute.Value, CultureInfo.InvariantCulture);
                        break;
                    case "rIns":
                        rIns = int.Parse(attribute.Value, CultureInfo.InvariantCulture);
                        break;
                    case "bIns":
                        bIns = int.Parse(attribute.Value, CultureInfo.InvariantCulture);
                        break;
                    case "numCol":
                        numCol = int.Parse(attribute.Value, CultureInfo.InvariantCulture);
                        break;
                    case "spcCol":
                        spcCol = int.Parse(attribute.Value, CultureInfo.InvariantCulture);
                        break;
                    case "rtlCol":
                        rtlCol = ST_OnOff.ParseBool(attribute.Value);
                        break;
                    case "fromWordArt":
                        fromWordArt = ST_OnOff.ParseBool(attribute.Value);
                        break;
                    case "anchor":
                        anchor = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(attribute.Value, ST_TextAnchoringType.t);
                        break;
                    case "anchorCtr":
                        anchorCtr = ST_OnOff.ParseBool(attribute.Value);
                        break;
                    case "forceAA":
                        forceAA = ST_OnOff.ParseBool(attribute.Value);
                        break;
                    case "upright":
                        upright = ST_OnOff.ParseBool(attribute.Value);
                        break;
                    case "compatLnSpc":
                        compatLnSpc = ST_OnOff.ParseBool(attribute.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Every parameter after elementName defaults to null, so callers name only the attributes
        /// they have. The parameters are listed alphabetically, and the attributes are written in
        /// that same order, not in the order Read meets them.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_TextAnchoringType? anchor = null, bool? anchorCtr = null,
            int? bIns = null, bool? compatLnSpc = null, bool? forceAA = null, bool? fromWordArt = null, ST_TextHorzOverflowType? horzOverflow = null,
            int? lIns = null, int? numCol = null, int? rIns = null, int? rot = null, bool? rtlCol = null, int? spcCol = null,
            bool? spcFirstLastPara = null, int? tIns = null, bool? upright = null, ST_TextVerticalType? vert = null,
            ST_TextVertOverflowType? vertOverflow = null, ST_TextWrappingType? wrap = null)
        {
            // Starts the element under the caller's name with "a" as the second argument. No end
            // tag is written, and nothing is written here for the child elements or the groups.
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");

            // Scratch variables reused by every block below; each block sets both before writing.
            string attributeValue = null;
            string attributeName = null;

            // Each block writes its attribute only when the argument is non-null. For example,
            // passing only lIns: 91440 and wrap: ST_TextWrappingType.none writes lIns="91440" and
            // then wrap with that enum's text.
            if (anchor != null)
            {
                attributeName = "anchor";
                attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(anchor.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            if (anchorCtr != null)
            {
                attributeName = "anchorCtr";
                // Booleans are formatted through ST_OnOff.ToString so they match what
                // ST_OnOff.ParseBool reads back.
                attributeValue = ST_OnOff.ToString(anchorCtr.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            if (bIns != null)
            {
                attributeName = "bIns";
                // Invariant formatting keeps the digits and minus sign independent of the current
                // culture, so -45 always becomes "-45".
                attributeValue = bIns.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            if (compatLnSpc != null)
            {
                attributeName = "compatLnSpc";
                attributeValue = ST_OnOff.ToString(compatLnSpc.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            if (forceAA != null)
            {
                attributeName = "forceAA";
                attributeValue = ST_OnOff.ToString(forceAA.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            if (fromWordArt != null)
            {
                attributeName = "fromWordArt";
                attributeValue = ST_OnOff.ToString(fromWordArt.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            if (horzOverflow != null)
            {
                attributeName = "horzOverflow";
                attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(horzOverflow.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            if (lIns != null)
            {
                attributeName = "lIns";
                attributeValue = lIns.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            if (numCol != null)
            {
                attributeName = "numCol";
                attributeValue = numCol.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            if (rIns != null)
            {
                attributeName = "rIns";
                attributeValue = rIns.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            // The check is for null, not zero: a rot of 0 is still written as rot="0".
            if (rot != null)
            {
                attributeName = "rot";
                attributeValue = rot.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            if (rtlCol != null)
            {
                attributeName = "rtlCol";
                attributeValue = ST_OnOff.ToString(rtlCol.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            if (spcCol != null)
            {
                attributeName = "spcCol";
                attributeValue = spcCol.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            if (spcFirstLastPara != null)
            {
                attributeName = "spcFirstLastPara";
                attributeValue = ST_OnOff.ToString(spcFirstLastPara.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            if (tIns != null)
            {
                attributeName = "tIns";
                attributeValue = tIns.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            if (upright != null)
            {
                attributeName = "upright";
                attributeValue = ST_OnOff.ToString(upright.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            if (vert != null)
            {
                attributeName = "vert";
                attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(vert.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            if (vertOverflow != null)
            {
                attributeName = "vertOverflow";
                attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(vertOverflow.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            // Wrap is the last attribute. The method returns with the element still open.
            if (wrap != null)
            {
                attributeName = "wrap";
                attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(wrap.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
        }

        /// <summary>
        /// Receives child values by id. The three direct children are stored with an as cast, so a
        /// value of another type stores null.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.PrstTxWarp:
                    PrstTxWarp = value as CT_PresetTextShape;
                    break;
                case ElementPropertyIds.Scene3d:
                    Scene3d = value as CT_Scene3D;
                    break;
                case ElementPropertyIds.ExtLst:
                    ExtLst = value as CT_OfficeArtExtensionList;
                    break;
                // Any other id goes to Group1 if Group1 claims it, otherwise to Group2. An id
                // claimed by both goes only to Group1, and one claimed by neither is dropped.
                // Reading Group1 and Group2 here creates them if they do not exist yet.
                default:
                    if (Group1.HasProperty(propId))
                        Group1.SetProperty(propId, value);
                    else if (Group2.HasProperty(propId))
                        Group2.SetProperty(propId, value);
                    break;
            }
        }
        #endregion //Methods			

        #region ToString


        /// <summary>
        /// Returns the short class name, "CT_TextBodyProperties_DML".
        /// </summary>
        public override string ToString()
        {
            Type typeInfo = this.GetType();
            return (typeInfo != null) ? typeInfo.Name : base.ToString();
        }
        #endregion //ToString

    }
}
