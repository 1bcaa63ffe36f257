/*
 * Models a legend with three optional attributes (pos, align, overlay) kept as nullables, plus
 * shape properties, text properties and extension children stored through SetProperty.
 * Read(partManager) parses only the attributes, through the out-parameter overload, and returns a
 * new instance whose children are still unset. Write opens a "cx" element and emits each attribute
 * only when it has a value; child elements and the end tag are left to the caller. The Default
 * constants are not applied anywhere in this class, so a null property simply means the attribute
 * was absent.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Collections.Generic;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// This element specifies the legend of the chart.
    /// </summary>
    ///<remarks>
    ///!SupportsProperty MappedName=txPr_el Since=7.1.20071.2004
    ///</remarks>
    /// <seealso cref="Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.CT_LegendEx"/>
    /// <seealso cref="Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx.CT_LegendEx"/>
    internal class CT_LegendEx : ISupportSetProperty
    {
        #region Constants

        /// <summary>
        /// Default value for overlay
        /// </summary>
        internal const bool DefaultOverlay = false;

        /// <summary>
        /// Default value for align
        /// </summary>
        internal const ST_PosAlign DefaultAlign = ST_PosAlign.ctr;

        /// <summary>
        /// Default value for pos
        /// </summary>
        internal const ST_SidePos DefaultPos = ST_SidePos.r;

        #endregion // Constants

        #region Member Variables

        /// <summary>
        /// A null value means no pos attribute; DefaultPos is not substituted.
        /// </summary>
        private ST_SidePos? posField;

        private ST_PosAlign? alignField;

        private bool? overlayField;

        #endregion // Member Variables    

        #region Constructor

        public CT_LegendEx()
        {
            // Creating the list up front lets SetProperty append extensions straight away.
            this.ExtLst = new List<CT_Extension>();
        }

        #endregion Constructor

        #region Properties

        #region SpPr

        /// <summary>
        /// Gets or sets the SpPr
        /// </summary>
        public CT_ShapeProperties_DML SpPr
        {
            get;
            set;
        }

        #endregion SpPr

        #region TxPr

        /// <summary>
        /// Gets or sets the TxPr
        /// </summary>
        public CT_TextBody_DML TxPr
        {
            get;
            set;
        }

        #endregion TxPr

        #region ExtLst

        /// <summary>
        /// Gets or sets the ExtLst
        /// </summary>
        public List<CT_Extension> ExtLst
        {
            // Unlike the get-only lists on similar types, this list can be replaced by callers,
            // and SetProperty appends to whichever list is current.
            get;
            set;
        }

        #endregion ExtLst

        #region Pos

        /// <summary>
        /// Gets or sets the Pos
        /// </summary>
        public ST_SidePos? Pos
        {
            get
            {
                return this.posField;
            }
            set
            {
                this.posField = value;
            }
        }

        #endregion Pos

        #region Align

        /// <summary>
        /// Gets or sets the Align
        /// </summary>
        public ST_PosAlign? Align
        {
            get
            {
                return this.alignField;
            }
            set
            {
                this.alignField = value;
            }
        }

        #endregion Align

        #region Overlay

        /// <summary>
        /// Gets or sets the Overlay
        /// </summary>
        public bool? Overlay
        {
            get
            {
                return this.overlayField;
            }
            set
            {
                this.overlayField = value;
            }
        }

        #endregion Overlay

        #endregion Properties

        #region Methods

        #region Read

        #region Read(XmlPartManagerBase partManager)

        internal static CT_LegendEx Read(XmlPartManagerBase partManager)
        {
            ST_SidePos? pos;
            pos = default(ST_SidePos?);

            ST_PosAlign? align;
            align = default(ST_PosAlign?);

            bool? overlay;
            overlay = default(bool?);

            // The out parameters overwrite the null values assigned above.
            CT_LegendEx.Read(partManager, out pos, out align, out overlay);
            // Only the attributes are set here. SpPr and TxPr stay null, and ExtLst is the empty
            // list from the constructor.
            return new CT_LegendEx()
            {
                Align = align,
                Overlay = overlay,
                Pos = pos,
            };
        }

        #endregion // Read(XmlPartManagerBase partManager)

        #region Read(XmlPartManagerBase partManager, out ST_SidePos? pos, out ST_PosAlign? align, out bool? overlay)

        internal static void Read(XmlPartManagerBase partManager, out ST_SidePos? pos, out ST_PosAlign? align, out bool? overlay)
        {
            // All three start null, so an attribute missing from the element stays null rather
            // than taking a Default constant.
            pos = default(ST_SidePos?);

            align = default(ST_PosAlign?);

            overlay = default(bool?);

            foreach (AttributeValue attrInfo in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var attrQualifiedNameInfo = attrInfo.AttributeName;
                string attributeName;

                // Unrecognised attribute names fall through the switch. A repeated name overwrites
                // the earlier value.
                attributeName = attrQualifiedNameInfo.GetStrictQualifiedName(partManager.DocumentManager);

                switch (attributeName)
                {
                    case "pos":
                        {
                            // l is passed as the default argument to the enum parse, which differs
                            // from DefaultPos (r).
                            pos = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_SidePos>(attrInfo.Value, ST_SidePos.l);
                            break;
                        }

                    case "align":
                        {
                            // min is passed as the default argument to the enum parse, which
                            // differs from DefaultAlign (ctr).
                            align = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PosAlign>(attrInfo.Value, ST_PosAlign.min);
                            break;
                        }

                    case "overlay":
                        {
                            overlay = ST_OnOff.ParseBool(attrInfo.Value);
                            break;
                        }
                }
            }
            return;
        }

        #endregion // Read(XmlPartManagerBase partManager, out ST_SidePos? pos, out ST_PosAlign? align, out bool? overlay)

        #endregion // Read

        #region Write

        #region Write(XmlPartManagerBase partManager, string elementName, ST_PosAlign? align, bool? overlay, ST_SidePos? pos)

        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_PosAlign? align = default(ST_PosAlign?), bool? overlay = default(bool?), ST_SidePos? pos = default(ST_SidePos?))
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

            string attrValue = null;

            string attrName = null;

            // Attributes are written in the order align, overlay, pos, which differs from Read's
            // parameter order. Each null argument is skipped, so a legend read with no attributes
            // writes back as a bare element.
            if (align.HasValue)
            {
                attrName = "align";

                attrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_PosAlign>(align.Value);

                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }

            if (overlay.HasValue)
            {
                attrName = "overlay";

                attrValue = ST_OnOff.ToString(overlay.Value);

                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }

            if (pos.HasValue)
            {
                attrName = "pos";

                attrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_SidePos>(pos.Value);

                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
            return;
        }

        #endregion // Write(XmlPartManagerBase partManager, string elementName, ST_PosAlign? align, bool? overlay, ST_SidePos? pos)

        #endregion // Write

        #region SetProperty

        /// <summary>
        /// This method is to be called by the read managers to set element property values. What the method does exactly with the specified value depends on the implementing class.
        /// </summary>
        /// <param name="propId">Property identifier. Identifies element’s property that is to be set.</param>
        /// <param name="value">Property value. The method implementation can allow either specific or any object type as property value.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Extensions accumulate in the order they arrive, while a repeated SpPr or TxPr
            // replaces the earlier one. A value of the wrong type is stored as null by the "as"
            // cast, and unlisted ids are ignored.
            switch (propId)
            {
                case ElementPropertyIds.CT_Extension:
                    this.ExtLst.Add(value as CT_Extension);
                    break;

                case ElementPropertyIds.CT_ShapeProperties_DML:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    break;

                case ElementPropertyIds.CT_TextBody_DML:
                    this.TxPr = value as CT_TextBody_DML;
                    break;
            }
        }

        #endregion SetProperty

        #region ToString

        /// <summary>
        /// Returns the string representation of this instance.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // The result is the runtime type name, for example "CT_LegendEx".
            Type thisType = this.GetType();
            if (thisType != null)
            {
                return thisType.Name;
            }

            return base.ToString();
        }

        #endregion ToString

        #endregion Methods
    }
}
