namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using System;
    using Infragistics.Documents.OfficeOpenXml.Core;

    // -------------------------------------------------------------------------------
    // <summary>
    // Specifies the writing orientation, header row kind, first column kind, last row kind, last column kind, banded rows used, banded columns used,
    // table style, and extensibility list for this table.
    // </summary>
    // <remarks>
    // <para class="body">
    // In addition to the underlying grid, a table draws its own fill, effects, and text body, which are drawn depending on which features are enabled
    // and what style information is associated with each feature. For more information on this style information, refer to the CT_TablePartStyle complex type.
    // </para>
    // </remarks>
    // -------------------------------------------------------------------------------
    internal partial class CT_TableProperties : ISupportSetProperty
    {
        /// <summary>
        /// Untyped slot. Its runtime type decides how it is interpreted.
        /// </summary>
        private object itemField;
        private CT_OfficeArtExtensionList extLstField;
        /// <summary>
        /// A null flag means the attribute was absent. That is distinct from an explicit false, and
        /// Write relies on the difference so it can omit absent attributes.
        /// </summary>
        private bool? rtlField;
        private bool? firstRowField;
        private bool? firstColField;
        private bool? lastRowField;
        private bool? lastColField;
        private bool? bandRowField;
        private bool? bandColField;

        private EG_FillProperties _group1;
        private EG_EffectProperties _group2;

        public object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        // -------------------------------------------------------------------------------
        // <summary>
        // Specifies additional extensions which have been added to this table data.
        // </summary>
        // -------------------------------------------------------------------------------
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

        // -------------------------------------------------------------------------------
        // <summary>
        // Specifies whether the horizontal ordering of the table should be reversed in right to left (RtL) writing mode.
        // </summary>
        // <remarks>
        // If this attribute is not specified, then a value of false is used.
        // </remarks>
        // -------------------------------------------------------------------------------
        public bool? Rtl
        {
            get
            {
                return this.rtlField;
            }
            set
            {
                this.rtlField = value;
            }
        }

        // -------------------------------------------------------------------------------
        // <summary>
        // Specifies whether the first row has a special set of properties associated with it. If true, then the first row is the header row.
        // </summary>
        // <remarks>
        // When the header row is enabled, the row uses a special set of formatting properties, which often include a different font style
        // (e.g. bolded text), a unique background fill, possible animation or effects, and other possible table style properties.
        // <para class="body">
        // If this attribute is not specified, then a value of false is used.
        // </para>
        // </remarks>
        // -------------------------------------------------------------------------------
        public bool? FirstRow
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

        // -------------------------------------------------------------------------------
        // <summary>
        // Specifies whether the first column has a special set of properties associated with it. If true, then the first column is the very first column in the table.
        // </summary>
        // <remarks>
        // If this attribute is not specified, then a value of false is used.
        // </remarks>
        // -------------------------------------------------------------------------------
        public bool? FirstCol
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

        // -------------------------------------------------------------------------------
        // <summary>
        // Specifies whether the last row has a special set of properties associated with it.
        // </summary>
        // <remarks>
        // If true, then the last row is the last row in the table. When the last row is enabled,
        // the row uses a special set of properties, which often include a different font style
        // (e.g. bolded text), a unique background fill, possible animation or effects, and other possible
        // table style properties.
        // </remarks>
        // -------------------------------------------------------------------------------
        public bool? LastRow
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

        // -------------------------------------------------------------------------------
        // <summary>
        // Specifies whether the last column has a special set of properties associated with it.
        // </summary>
        // <remarks>
        // If true, then the last column is the final column in the table. When the last column is enabled,
        // the column uses a special set of formatting properties, which often include a different font
        // style (e.g. bolded text), a unique background fill, possible animation or effects, and other
        // possible table style properties.
        // </remarks>
        // -------------------------------------------------------------------------------
        public bool? LastCol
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

        // -------------------------------------------------------------------------------
        // <summary>
        // Specifies whether to display row banding.
        // </summary>
        // <remarks>
        // Row banding refers to alternating formatting of rows, often through alternating background colors.
        // Different formatting might also be used, such as differentiating odd rows from even rows, or alternating some other set of formatting properties on the table rows.
        // </remarks>
        // -------------------------------------------------------------------------------
        public bool? BandRow
        {
            get
            {
                return this.bandRowField;
            }
            set
            {
                this.bandRowField = value;
            }
        }

        // -------------------------------------------------------------------------------
        // <summary>
        // Specifies whether to display column banding.
        // </summary>
        // <remarks>
        // Column banding refers to alternating formatting of columns, often through alternating background colors.
        // Other formatting options are also acceptable,
        // such as differentiating the odd vs. even columns, or changing some other set of formatting properties on the columns.
        // </remarks>
        // -------------------------------------------------------------------------------
        public bool? BandCol
        {
            get
            {
                return this.bandColField;
            }
            set
            {
                this.bandColField = value;
            }
        }

        /// <summary>
        /// Created lazily on first access, so this getter never returns null. Reading it also
        /// allocates the group, which means a null check on the property cannot tell whether fill
        /// data was ever parsed.
        /// </summary>
        public EG_FillProperties Group1
        {
            get
            {
                if (_group1 == null)
                {
                    _group1 = new EG_FillProperties();
                }
                return _group1;
            }
        }

        /// <summary>
        /// Also created lazily on first get. The same allocate-on-read rule applies as for Group1.
        /// </summary>
        public EG_EffectProperties Group2
        {
            get
            {
                if (_group2 == null)
                {
                    _group2 = new EG_EffectProperties();
                }
                return _group2;
            }
        }

        /// <summary>
        /// These constants are the values to use when the matching nullable flag is null. Read and
        /// Write do not apply them themselves.
        /// </summary>
        internal const bool DefaultBandCol = false;

        internal const bool DefaultBandRow = false;

        internal const bool DefaultLastCol = false;

        internal const bool DefaultLastRow = false;

        internal const bool DefaultFirstCol = false;

        internal const bool DefaultFirstRow = false;

        internal const bool DefaultRtl = false;

        #region Read

        /// <summary>
        /// Reads the element and its attributes the current element will be a:CT_TableProperties element.
        /// </summary>
        /// <param name="partManager">The part manager.</param>
        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
            out bool? rtl,
            out bool? firstRow,
            out bool? firstCol,
            out bool? lastRow,
            out bool? lastCol,
            out bool? bandRow,
            out bool? bandCol)
        {
            // Every flag starts as null, so any attribute missing from the element is reported as
            // absent rather than as false.
            rtl = null;
            firstRow = null;
            firstCol = null;
            lastRow = null;
            lastCol = null;
            bandRow = null;
            bandCol = null;

            // The last occurrence of a duplicated attribute wins. Names that are not recognized
            // are skipped.
            foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attrib in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string qualifiedName;

                var an = attrib.AttributeName;
                qualifiedName = an.GetStrictQualifiedName(partManager.DocumentManager);

                switch (qualifiedName)
                {
                    // AttrGroup: a:CT_TableProperties
                    // -------------------------------------------------------------------------------
                    // <summary>
                    // Specifies whether the horizontal ordering of the table should be reversed in right to left (RtL) writing mode.
                    // </summary>
                    // -------------------------------------------------------------------------------
                    case "rtl": rtl = ST_OnOff.ParseBool(attrib.Value); break;
                    // -------------------------------------------------------------------------------
                    // <summary>
                    // Specifies whether the first row has a special set of properties associated with it. If true, then the first row is the header row.
                    // </summary>
                    // -------------------------------------------------------------------------------
                    case "firstRow": firstRow = ST_OnOff.ParseBool(attrib.Value); break;
                    // -------------------------------------------------------------------------------
                    // <summary>
                    // Specifies whether the first column has a special set of properties associated with it. If true, then the first column is the very first column in the table.
                    // </summary>
                    // -------------------------------------------------------------------------------
                    case "firstCol": firstCol = ST_OnOff.ParseBool(attrib.Value); break;
                    // -------------------------------------------------------------------------------
                    // <summary>
                    // Specifies whether the last row has a special set of properties associated with it.
                    // </summary>
                    // -------------------------------------------------------------------------------
                    case "lastRow": lastRow = ST_OnOff.ParseBool(attrib.Value); break;
                    // -------------------------------------------------------------------------------
                    // <summary>
                    // Specifies whether the last column has a special set of properties associated with it.
                    // </summary>
                    // -------------------------------------------------------------------------------
                    case "lastCol": lastCol = ST_OnOff.ParseBool(attrib.Value); break;
                    // -------------------------------------------------------------------------------
                    // <summary>
                    // Specifies whether to display row banding.
                    // </summary>
                    // -------------------------------------------------------------------------------
                    case "bandRow": bandRow = ST_OnOff.ParseBool(attrib.Value); break;
                    // -------------------------------------------------------------------------------
                    // <summary>
                    // Specifies whether to display column banding.
                    // </summary>
                    // -------------------------------------------------------------------------------
                    case "bandCol": bandCol = ST_OnOff.ParseBool(attrib.Value); break;
                }
            } // attributes

        } // Read

        #endregion // Read

        #region Write

        /// <summary>
        /// Writes the element and its attributes the current element will be a:CT_TableProperties element.
        /// </summary>
        /// <param name="partManager">The part manager.</param>
        /// <param name="elementName">Name of the element.</param>
        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName,
        bool? bandCol = null,
        bool? bandRow = null,
        bool? firstCol = null,
        bool? firstRow = null,
        bool? lastCol = null,
        bool? lastRow = null,
        bool? rtl = null)
        {
            // The element is always emitted in the "a" prefix, and it is left open for the caller
            // to close.
            const string elementQualifiedName = "a";

            partManager.XmlWriteManager.WriteStartElement(elementName, elementQualifiedName);

            string value = null;
            string attributeName = null;

            // Only flags that have a value are written. A read-then-write round trip therefore
            // keeps an absent attribute absent instead of turning it into an explicit false.
            if (bandCol.HasValue)
            {
                attributeName = "bandCol";
                value = ST_OnOff.ToString(bandCol.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, value);
            }

            if (bandRow.HasValue)
            {
                attributeName = "bandRow";
                value = ST_OnOff.ToString(bandRow.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, value);
            }

            if (firstCol.HasValue)
            {
                attributeName = "firstCol";
                value = ST_OnOff.ToString(firstCol.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, value);
            }

            if (firstRow.HasValue)
            {
                attributeName = "firstRow";
                value = ST_OnOff.ToString(firstRow.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, value);
            }

            if (lastCol.HasValue)
            {
                attributeName = "lastCol";
                value = ST_OnOff.ToString(lastCol.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, value);
            }

            if (lastRow.HasValue)
            {
                attributeName = "lastRow";
                value = ST_OnOff.ToString(lastRow.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, value);
            }

            if (rtl.HasValue)
            {
                attributeName = "rtl";
                value = ST_OnOff.ToString(rtl.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, value);
            }

        } // Write

        #endregion // Write

        #region ToString
        /// <summary>
        /// Returns a string representation of this instance.
        /// </summary>
        public override string ToString()
        {
            Type type = this.GetType();

            return type != null ? type.Name : base.ToString();
        }
        #endregion // ToString
    }
}
