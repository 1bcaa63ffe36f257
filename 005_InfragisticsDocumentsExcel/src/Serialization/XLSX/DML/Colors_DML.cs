/*
 * Models the DrawingML color elements (sRGB, scRGB, HSL, system, scheme and preset) as objects
 * that are read from and written back to XML. Each concrete class has a static Read that scans the
 * attributes of the element the reader is currently on and builds a new instance from them. Its
 * Save opens that element, writes the attributes, lets the shared EG_ColorTransform group write
 * its own content, and then closes the element. SetProperty on every class passes the id and value
 * straight to that group, so transforms handed in that way are the ones Save later writes. The
 * base class creates the group lazily, and every subclass shares it.
 */
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    #region CT_DMLColorBase

    /// <summary>
    /// Base for the DrawingML color classes. It owns the color transform group that every subclass
    /// uses, and each subclass must write its own element in Save.
    /// </summary>
    internal abstract class CT_DMLColorBase
    {
        /// <summary>
        /// Backing field for Group. It stays null until Group is first read.
        /// </summary>
        private EG_ColorTransform _group;

        /// <summary>
        /// Each override writes one complete element in this order: start tag, attributes, Group's
        /// content, end tag.
        /// </summary>
        public abstract void Save(
            XmlPartManagerBase partManager,
            WorkbookSaveManagerExcel2007 saveManager,
            XmlWriteManager writer);

        protected CT_DMLColorBase()
                : base()
        {
        }

        /// <summary>
        /// Never returns null. The first read creates an empty EG_ColorTransform, and later reads
        /// return that same instance, so simply reading Group (as Save and SetProperty do)
        /// allocates it.
        /// </summary>
        public EG_ColorTransform Group
        {
            get
            {
                if (this._group == null)
                {
                    this._group = new EG_ColorTransform();
                }

                return _group;
            }
        }

        /// <summary>
        /// Returns only the runtime class name, for example CT_HslColor for an HSL color, instead
        /// of the namespace-qualified name that object.ToString would give.
        /// </summary>
        public override string ToString()
        {
            System.Type type = this.GetType();
            if (type == null)
                return base.ToString();

            return type.Name;
        }
    }
    #endregion CT_DMLColorBase


    // EXAMPLE:
    /*
    <a:solidFill>
     <a:srgbClr val="E7F5FE" />
    </a:solidFill>
    */
    internal class CT_SRgbColor_DML : CT_DMLColorBase,
                                        ISupportSetProperty
    {
        /// <summary>
        /// Hex RGB value taken from the val attribute. It is ST_HexColorRGB.Empty when the element
        /// had no val.
        /// </summary>
        public ST_HexColorRGB Val { get; set; }

        #region Read

        /// <summary>
        /// Only val is used and every other attribute is skipped. If val appears more than once,
        /// the last occurrence wins because each match overwrites the local.
        /// </summary>
        internal static CT_SRgbColor_DML Read(XmlPartManagerBase partManager)
        {
            ST_HexColorRGB val = ST_HexColorRGB.Empty;

            foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attrName;
                QualifiedNameInfo attrNameInfo = av.AttributeName;
                attrName = attrNameInfo.GetStrictQualifiedName(partManager.DocumentManager);
                
                if (attrName == "val")
                {
                    // Parsing is left to ST_HexColorRGB.Parse. For the example above, the text
                    // E7F5FE becomes the stored value.
                    val = ST_HexColorRGB.Parse(av.Value);
                }
            }

            CT_SRgbColor_DML result = new CT_SRgbColor_DML
                                          {
                                              Val = val,
                                          };
            return result;
        }
        #endregion // Read

        #region WriteAttributes

        /// <summary>
        /// Writes val every time, using ST_HexColorRGB's ToString, so an instance that was read
        /// without val still gets one on save.
        /// </summary>
        private static void WriteAttributes(XmlPartManagerBase partManager, ST_HexColorRGB val)
        {
            string attr, value;
            attr = "val";
            value = val.ToString();
            partManager.XmlWriteManager.WriteAttribute(attr, value);
        }
        #endregion // WriteAttributes

        #region Save

        /// <summary>
        /// Order matters here. The attributes must go out while the start tag is still open, before
        /// Group.Save adds the transform content, and the WriteEndElement below closes the element
        /// opened on the next line.
        /// </summary>
        public override void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer)
        {
            writer.WriteStartElement(NamespaceDefinitions.DrawingMLMain.srgbClr, NamespaceDefinitions.DrawingMLMain._NamespacePrefix);

            WriteAttributes(partManager, Val);

            // Group creates itself on first read, so this check always passes and Group.Save
            // always runs.
            if (Group != null)
            {
                Group.Save(partManager, saveManager, writer);
            }

            writer.WriteEndElement();
        }
        #endregion // Save
        #region ISupportSetProperty Members

        /// <summary>
        /// Hands every id to the transform group; this class keeps nothing from SetProperty itself.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (Group != null)
            {
                Group.SetProperty(propId, value);
            }
        }
        #endregion //ISupportSetProperty Members
    }

    
    // EXAMPLE:
    /*
    <a:solidFill>
     <a:scrgbClr r="72" g="152" b="213" />
    </a:solidFill>
    */
    internal class CT_ScRgbColor : CT_DMLColorBase,
                                    ISupportSetProperty
    {
        /// <summary>
        /// Red, green and blue components as read from the r, g and b attributes. Each stays 0 when
        /// its attribute is missing.
        /// </summary>
        public int R { get; set; }
        public int G { get; set; }
        public int B { get; set; }

        #region Read

        /// <summary>
        /// Reads r, g and b from the current element and ignores any other attribute. A value that
        /// is not an integer makes int.Parse throw. For the example above this gives R=72, G=152
        /// and B=213.
        /// </summary>
        internal static CT_ScRgbColor Read(XmlPartManagerBase partManager)
        {
            int r = 0;
            int g = 0;
            int b = 0;

            foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attrNameInfo = av.AttributeName;
                string attrName = attrNameInfo.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attrName)
                {
                    case "r":
                        r = int.Parse(av.Value, CultureInfo.InvariantCulture);
                        break;
                    case "g":
                        g = int.Parse(av.Value, CultureInfo.InvariantCulture);
                        break;
                    case "b":
                        b = int.Parse(av.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }

            CT_ScRgbColor result = new CT_ScRgbColor
                                       {
                                           R = r,
                                           G = g,
                                           B = b
                                       };

            return result;
        }
        #endregion // Read

        #region WriteAttributes

        /// <summary>
        /// Always writes all three attributes, in the order r, g, b, even when a component is 0.
        /// </summary>
        private static void WriteAttributes(XmlPartManagerBase partManager, int r, int g, int b)
        {
            string attr, value;
            attr = "r";
            value = r.ToString(CultureInfo.CurrentCulture);
            partManager.XmlWriteManager.WriteAttribute(attr, value);

            attr = "g";
            value = g.ToString(CultureInfo.CurrentCulture);
            partManager.XmlWriteManager.WriteAttribute(attr, value);

            attr = "b";
            value = b.ToString(CultureInfo.CurrentCulture);
            partManager.XmlWriteManager.WriteAttribute(attr, value);
        }
        #endregion //WriteAttributes

        #region Save

        /// <summary>
        /// Uses the same start tag, attributes, group, end tag sequence as the other color classes.
        /// </summary>
        public override void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer)
        {
            writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/main/scrgbClr", NamespaceDefinitions.DrawingMLMain._NamespacePrefix);

            WriteAttributes(partManager, R, G, B);

            if (Group != null)
            {
                Group.Save(partManager, saveManager, writer);
            }

            writer.WriteEndElement();
        }
        #endregion //Save

        #region ISupportSetProperty Members

        /// <summary>
        /// Hands every id to the transform group.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (Group != null)
            {
                Group.SetProperty(propId, value);
            }
        }
        #endregion //ISupportSetProperty Members
    }

    
    // EXAMPLE:
    /*
    <a:hslClr hue="2200000" sat="95000" lum="25000" />
    */
    internal class CT_HslColor : CT_DMLColorBase,
                                ISupportSetProperty
    {
        /// <summary>
        /// H, S and L hold the hue, sat and lum attribute values as raw integers, with no scaling
        /// applied. The example above gives H=2200000, S=95000 and L=25000.
        /// </summary>
        public int H { get; set; }
        public int S { get; set; }
        public int L { get; set; }

        #region Read

        /// <summary>
        /// The attribute names differ from the property names: hue fills H, sat fills S and lum
        /// fills L. A missing attribute leaves 0, and a non-integer value makes int.Parse throw.
        /// </summary>
        internal static CT_HslColor Read(XmlPartManagerBase partManager)
        {
            int h = 0;
            int s = 0;
            int l = 0;

            foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attrNameInfo = av.AttributeName;
                string attrName = attrNameInfo.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attrName)
                {
                    case "hue":
                        h = int.Parse(av.Value, CultureInfo.InvariantCulture);
                        break;
                    case "sat":
                        s = int.Parse(av.Value, CultureInfo.InvariantCulture);
                        break;
                    case "lum":
                        l = int.Parse(av.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }

            CT_HslColor result = new CT_HslColor
                                     {
                                         H = h,
                                         S = s,
                                         L = l
                                     };
            return result;
        }

        #endregion // Read

        #region Save

        /// <summary>
        /// Writes hslClr with its hue, sat and lum attributes, then the transform group, then
        /// closes the element.
        /// </summary>
        public override void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer)
        {
            writer.WriteStartElement(NamespaceDefinitions.DrawingMLMain.hslClr, NamespaceDefinitions.DrawingMLMain._NamespacePrefix);

            WriteAttributes(partManager, H, S, L);

            if (Group != null)
            {
                Group.Save(partManager, saveManager, writer);
            }

            writer.WriteEndElement();
        }
        #endregion // Save

        #region ISupportSetProperty Members

        /// <summary>
        /// Hands every id to the transform group.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (Group != null)
            {
                Group.SetProperty(propId, value);
            }
        }
        #endregion // ISupportSetProperty Members

        #region WriteAttributes

        /// <summary>
        /// Always writes all three attributes, in the order hue, sat, lum.
        /// </summary>
        private static void WriteAttributes(XmlPartManagerBase partManager, int hue, int sat, int lum)
        {
            string attr, value;
            attr = "hue";
            value = hue.ToString(CultureInfo.CurrentCulture);
            partManager.XmlWriteManager.WriteAttribute(attr, value);

            attr = "sat";
            value = sat.ToString(CultureInfo.CurrentCulture);
            partManager.XmlWriteManager.WriteAttribute(attr, value);

            attr = "lum";
            value = lum.ToString(CultureInfo.CurrentCulture);
            partManager.XmlWriteManager.WriteAttribute(attr, value);
        }

        #endregion // WriteAttributes
    }


    // EXAMPLE:
    /*
    <a:sysClr val="windowText" lastClr="FFFFFF" />
    */
    internal class CT_SystemColor : CT_DMLColorBase,
                                    ISupportSetProperty
    {
        /// <summary>
        /// System color name taken from val. It is the enum's default value when the attribute is
        /// missing.
        /// </summary>
        public ST_SystemColorVal Val { get; set; }
        /// <summary>
        /// Optional hex value from lastClr. Null means the attribute was absent, and it is then
        /// left out again on save.
        /// </summary>
        public ST_HexColorRGB? LastClr { get; set; }

        #region Read

        /// <summary>
        /// val is parsed with the enum default passed as the fallback. lastClr is parsed only when
        /// present, so LastClr stays null otherwise.
        /// </summary>
        internal static CT_SystemColor Read(XmlPartManagerBase partManager)
        {
            ST_SystemColorVal val = default(ST_SystemColorVal);
            ST_HexColorRGB? lastClr = null;
            foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attrNameInfo = av.AttributeName;
                string attrName = attrNameInfo.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attrName)
                {
                    case "val":
                        val = NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_SystemColorVal>(av.Value, default(ST_SystemColorVal));
                        break;
                    case "lastClr":
                        lastClr = ST_HexColorRGB.Parse(av.Value);
                        break;
                }
            }

            CT_SystemColor result = new CT_SystemColor
                                        {
                                            Val = val,
                                            LastClr = lastClr,
                                        };

            return result;
        }
        #endregion //Read

        #region WriteAttributes

        /// <summary>
        /// val is always written through the enum's ToString. lastClr is written only when it has a
        /// value.
        /// </summary>
        private static void WriteAttributes(XmlPartManagerBase partManager, ST_SystemColorVal val, ST_HexColorRGB? lastClr)
        {
            string attr, value;
            attr = "val";
            value = val.ToString();
            partManager.XmlWriteManager.WriteAttribute(attr, value);

            if (lastClr.HasValue)
            {
                attr = "lastClr";
                value = lastClr.Value.ToString();
                partManager.XmlWriteManager.WriteAttribute(attr, value);
            }
        }
        #endregion // WriteAttributes
        #region Save

        /// <summary>
        /// Writes sysClr and its attributes, then the transform group, then the end tag.
        /// </summary>
        public override void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer)
        {
            writer.WriteStartElement(NamespaceDefinitions.DrawingMLMain.sysClr, NamespaceDefinitions.DrawingMLMain._NamespacePrefix);

            WriteAttributes(partManager, Val, LastClr);

            if (Group != null)
            {
                Group.Save(partManager, saveManager, writer);
            }

            writer.WriteEndElement();
        }
        #endregion // Save
        #region ISupportSetProperty Members

        /// <summary>
        /// Hands every id to the transform group.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (Group != null)
            {
                Group.SetProperty(propId, value);
            }
        }
        #endregion //ISupportSetProperty Members
    }


    // EXAMPLE:
    /*
    <a:schemeClr val="bg1" />
    */
    internal class CT_SchemeColor_DML : CT_DMLColorBase,
                                        ISupportSetProperty
    {
        /// <summary>
        /// Theme color slot taken from val, such as bg1 in the example above. It is the enum's
        /// default value when the attribute is absent.
        /// </summary>
        public ST_SchemeColorVal Val { get; set; }

        #region Read

        /// <summary>
        /// Reads only val and skips every other attribute. The enum default serves as both the
        /// starting value and the parse fallback.
        /// </summary>
        internal static CT_SchemeColor_DML Read(XmlPartManagerBase partManager)
        {
            ST_SchemeColorVal val = default(ST_SchemeColorVal);

            foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attrName;
                QualifiedNameInfo attrNameInfo = av.AttributeName;
                attrName = attrNameInfo.GetStrictQualifiedName(partManager.DocumentManager);

                if (attrName == "val")
                    val = NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_SchemeColorVal>(av.Value, default(ST_SchemeColorVal));
            }

            CT_SchemeColor_DML result = new CT_SchemeColor_DML
                                            {
                                                Val = val,
                                            };

            return result;
        }
        #endregion // Read

        #region WriteAttributes

        /// <summary>
        /// Public, so code outside this class can write val onto a schemeClr element it has already
        /// opened.
        /// </summary>
        public static void WriteAttributes(XmlPartManagerBase partManager, ST_SchemeColorVal val)
        {
            string attr, value;
            attr = "val";
            value = val.ToString();
            partManager.XmlWriteManager.WriteAttribute(attr, value);
        }
        #endregion //WriteAttributes

        #region Save

        /// <summary>
        /// Writes schemeClr with val, then the transform group, then the end tag.
        /// </summary>
        public override void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer)
        {
            writer.WriteStartElement(NamespaceDefinitions.DrawingMLMain.schemeClr, NamespaceDefinitions.DrawingMLMain._NamespacePrefix);

            WriteAttributes(partManager, Val);

            if (Group != null)
            {
                Group.Save(partManager, saveManager, writer);
            }

            writer.WriteEndElement();
        }
        #endregion //Save
        #region ISupportSetProperty Members

        /// <summary>
        /// Hands every id to the transform group.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (Group != null)
            {
                Group.SetProperty(propId, value);
            }
        }
        #endregion //ISupportSetProperty Members

        /// <summary>
        /// Builds a scheme color and optionally places luminance modulate and offset transforms in
        /// its Group. A null argument leaves that transform untouched. For example, Create(val,
        /// 0.75) sets only Group.LumMod, using 0.75 converted by ST_Percentage's explicit
        /// conversion, and does not touch LumOff.
        /// </summary>
        public static CT_SchemeColor_DML Create(
            ST_SchemeColorVal val,
            double? lumMod = null,
            double? lumOff = null)
        {
            CT_SchemeColor_DML schemeColor = new CT_SchemeColor_DML() { Val = val };
            if (lumMod != null)
            {
                schemeColor.Group.LumMod = new CT_Percentage()
                {
                    Value = (ST_Percentage)lumMod.Value
                };
            }
            if (lumOff != null)
            {
                schemeColor.Group.LumOff = new CT_Percentage()
                {
                    Value = (ST_Percentage)lumOff.Value
                };
            }
            return schemeColor;
        }
    }


    // EXAMPLE:
    /*
    <a:prstClr val="blue" />
    */

    /// <summary>
    /// Specifies a preset color choice validated to work with DrawingML consumers.
    /// </summary>
    /// <remarks>
    /// This simple type specifies a DrawingML preset color as a replacement for a fully specified RGB value.
    /// </remarks>
    /// <example>
    /// <a:prstClr val="blue" />
    /// </example>
    internal class CT_PresetColor : CT_DMLColorBase,
                                    ISupportSetProperty
    {
        /// <summary>
        /// Preset color name taken from val. It is aliceBlue when the attribute is missing.
        /// </summary>
        public ST_PresetColorVal Val { get; set; }

        #region Read

        /// <summary>
        /// aliceBlue is both the starting value and the fallback passed to ParseAttributeEnumValue,
        /// so an element without val yields aliceBlue.
        /// </summary>
        internal static CT_PresetColor Read(XmlPartManagerBase partManager)
        {
            ST_PresetColorVal val = ST_PresetColorVal.aliceBlue;

            foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attrName;

                QualifiedNameInfo attrNameInfo = av.AttributeName;
                attrName = attrNameInfo.GetStrictQualifiedName(partManager.DocumentManager);

                if (attrName == "val")
                    val = NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PresetColorVal>(av.Value, ST_PresetColorVal.aliceBlue);
            }


            CT_PresetColor result = new CT_PresetColor
            {
                Val = val,
            };

            return result;
        }
        #endregion // Read

        #region WriteAttributes

        public static void WriteAttributes(XmlPartManagerBase partManager, ST_PresetColorVal val)
        {
            string attr, value;
            attr = "val";
            value = val.ToString();
            partManager.XmlWriteManager.WriteAttribute(attr, value);
        }
        #endregion //WriteAttributes

        #region Save

        /// <summary>
        /// Writes prstClr with val, then the transform group, then the end tag.
        /// </summary>
        public override void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer)
        {
            writer.WriteStartElement(NamespaceDefinitions.DrawingMLMain.prstClr, NamespaceDefinitions.DrawingMLMain._NamespacePrefix);

            WriteAttributes(partManager, Val);

            if (Group != null)
            {
                Group.Save(partManager, saveManager, writer);
            }

            writer.WriteEndElement();
        }
        #endregion // Save
        #region ISupportSetProperty Members

        /// <summary>
        /// Hands every id to the transform group.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (Group != null)
            {
                Group.SetProperty(propId, value);
            }
        }
        #endregion //ISupportSetProperty Members
    }
}
