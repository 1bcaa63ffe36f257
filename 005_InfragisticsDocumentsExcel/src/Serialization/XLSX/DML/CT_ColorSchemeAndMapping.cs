namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using System;

    // -------------------------------------------------------------------------------
    // <summary>
    // Specifies a color scheme and a mapping which specifies what theme colors are mapped to what colors in the preceding color scheme.
    // </summary>
    // <remarks>
    // <para class="body">
    // This element  specifies what color should be used for a given theme index value, by detailing a 12 element array containing
    // each of the different color types which are available to be used in the document. This color scheme is introduced
    // to the document via the theme part in the document. The positional index into the color scheme array should be
    // given by the ST_ColorSchemeIndex simple type.
    // </para>
    // </remarks>
    // -------------------------------------------------------------------------------
    internal class CT_ColorSchemeAndMapping : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        /// <summary>
        /// Holds the theme color scheme; stays null until SetProperty receives a
        /// DrawingCustomColorPalette value.
        /// </summary>
        private CT_ColorScheme clrSchemeField;
        /// <summary>
        /// Holds the theme color mapping; stays null until SetProperty receives a DrawingColorMap
        /// value.
        /// </summary>
        private CT_ColorMapping clrMapField;

        public CT_ColorScheme ClrScheme
        {
            get
            {
                return this.clrSchemeField;
            }
            set
            {
                this.clrSchemeField = value;
            }
        }

        // -------------------------------------------------------------------------------
        // <summary>
        // Specifies the mapping between theme colors and the final colors to be used in the document.
        // </summary>
        // -------------------------------------------------------------------------------
        public CT_ColorMapping ClrMap
        {
            get
            {
                return this.clrMapField;
            }
            set
            {
                this.clrMapField = value;
            }
        }

        #region ISupportSetProperty

        /// <summary>
        /// Routes a parsed child element to its property by id. An id not listed here is ignored.
        /// Because "as" is used, a value of the wrong type sets the property to null instead of
        /// throwing.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.DrawingColorMap: this.ClrMap = value as CT_ColorMapping; break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.DrawingCustomColorPalette: this.ClrScheme = value as CT_ColorScheme; break;
            }
        }

        #endregion // ISupportSetProperty

        #region ToString
        /// <summary>
        /// Returns a string representation of this instance.
        /// </summary>
        public override string ToString()
        {
            Type type = this.GetType();

            // GetType never returns null on an instance, so this always yields the bare class
            // name.
            return type != null ? type.Name : base.ToString();
        }
        #endregion // ToString
    }

    // -------------------------------------------------------------------------------
    // <summary>
    // Specifies the mapping between theme colors and the final colors to be used in the document.
    // </summary>
    // -------------------------------------------------------------------------------
    internal class CT_ColorMapping : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        /// <summary>
        /// Remains null unless an OfficeArtExtensionList value is handed to SetProperty.
        /// </summary>
        private CT_OfficeArtExtensionList extLstField;
        /// <summary>
        /// Each of the twelve mapping fields defaults to dk1, which is the enum's zero value. A
        /// mapping that was never read or set therefore sends every slot to the first dark color.
        /// </summary>
        private ST_ColorSchemeIndex bg1Field;
        private ST_ColorSchemeIndex tx1Field;
        private ST_ColorSchemeIndex bg2Field;
        private ST_ColorSchemeIndex tx2Field;
        private ST_ColorSchemeIndex accent1Field;
        private ST_ColorSchemeIndex accent2Field;
        private ST_ColorSchemeIndex accent3Field;
        private ST_ColorSchemeIndex accent4Field;
        private ST_ColorSchemeIndex accent5Field;
        private ST_ColorSchemeIndex accent6Field;
        private ST_ColorSchemeIndex hlinkField;
        private ST_ColorSchemeIndex folHlinkField;

        // -------------------------------------------------------------------------------
        // <summary>
        // Specifies additional extensions which have been added to this Color Mapping.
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

        public ST_ColorSchemeIndex Bg1
        {
            get
            {
                return this.bg1Field;
            }
            set
            {
                this.bg1Field = value;
            }
        }

        public ST_ColorSchemeIndex Tx1
        {
            get
            {
                return this.tx1Field;
            }
            set
            {
                this.tx1Field = value;
            }
        }

        public ST_ColorSchemeIndex Bg2
        {
            get
            {
                return this.bg2Field;
            }
            set
            {
                this.bg2Field = value;
            }
        }

        public ST_ColorSchemeIndex Tx2
        {
            get
            {
                return this.tx2Field;
            }
            set
            {
                this.tx2Field = value;
            }
        }

        public ST_ColorSchemeIndex Accent1
        {
            get
            {
                return this.accent1Field;
            }
            set
            {
                this.accent1Field = value;
            }
        }

        public ST_ColorSchemeIndex Accent2
        {
            get
            {
                return this.accent2Field;
            }
            set
            {
                this.accent2Field = value;
            }
        }

        public ST_ColorSchemeIndex Accent3
        {
            get
            {
                return this.accent3Field;
            }
            set
            {
                this.accent3Field = value;
            }
        }

        public ST_ColorSchemeIndex Accent4
        {
            get
            {
                return this.accent4Field;
            }
            set
            {
                this.accent4Field = value;
            }
        }

        public ST_ColorSchemeIndex Accent5
        {
            get
            {
                return this.accent5Field;
            }
            set
            {
                this.accent5Field = value;
            }
        }

        public ST_ColorSchemeIndex Accent6
        {
            get
            {
                return this.accent6Field;
            }
            set
            {
                this.accent6Field = value;
            }
        }

        public ST_ColorSchemeIndex Hlink
        {
            get
            {
                return this.hlinkField;
            }
            set
            {
                this.hlinkField = value;
            }
        }

        public ST_ColorSchemeIndex FolHlink
        {
            get
            {
                return this.folHlinkField;
            }
            set
            {
                this.folHlinkField = value;
            }
        }

        #region Read

        /// <summary>
        /// Reads the element and its attributes the current element will be a: element.
        /// </summary>
        /// <param name="partManager">The part manager.</param>
        internal static CT_ColorMapping Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            // These initial values are overwritten by the out call below. They exist only because
            // the locals need definite assignment before the call.
            ST_ColorSchemeIndex bg1 = ST_ColorSchemeIndex.dk1;
            ST_ColorSchemeIndex tx1 = ST_ColorSchemeIndex.dk1;
            ST_ColorSchemeIndex bg2 = ST_ColorSchemeIndex.dk1;
            ST_ColorSchemeIndex tx2 = ST_ColorSchemeIndex.dk1;
            ST_ColorSchemeIndex accent1 = ST_ColorSchemeIndex.dk1;
            ST_ColorSchemeIndex accent2 = ST_ColorSchemeIndex.dk1;
            ST_ColorSchemeIndex accent3 = ST_ColorSchemeIndex.dk1;
            ST_ColorSchemeIndex accent4 = ST_ColorSchemeIndex.dk1;
            ST_ColorSchemeIndex accent5 = ST_ColorSchemeIndex.dk1;
            ST_ColorSchemeIndex accent6 = ST_ColorSchemeIndex.dk1;
            ST_ColorSchemeIndex hlink = ST_ColorSchemeIndex.dk1;
            ST_ColorSchemeIndex folHlink = ST_ColorSchemeIndex.dk1;

            // The parse logic lives in the out-parameter overload, so callers that do not want a
            // CT_ColorMapping object can reuse it.
            Read(partManager,
                out bg1,
                out tx1,
                out bg2,
                out tx2,
                out accent1,
                out accent2,
                out accent3,
                out accent4,
                out accent5,
                out accent6,
                out hlink,
                out folHlink);

            // The out overload assigns every property, so no slot in the result is left at an
            // unread state.
            var result = new CT_ColorMapping()
            {
                Accent1 = accent1,
                Accent2 = accent2,
                Accent3 = accent3,
                Accent4 = accent4,
                Accent5 = accent5,
                Accent6 = accent6,
                Bg1 = bg1,
                Bg2 = bg2,
                Hlink = hlink,
                FolHlink = folHlink,
                Tx1 = tx1,
                Tx2 = tx2,
            };

            return result;
        }

        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
            out ST_ColorSchemeIndex bg1,
            out ST_ColorSchemeIndex tx1,
            out ST_ColorSchemeIndex bg2,
            out ST_ColorSchemeIndex tx2,
            out ST_ColorSchemeIndex accent1,
            out ST_ColorSchemeIndex accent2,
            out ST_ColorSchemeIndex accent3,
            out ST_ColorSchemeIndex accent4,
            out ST_ColorSchemeIndex accent5,
            out ST_ColorSchemeIndex accent6,
            out ST_ColorSchemeIndex hlink,
            out ST_ColorSchemeIndex folHlink)
        {
            // Out parameters must be assigned before the attribute loop. An attribute that is
            // missing from the element therefore stays at dk1.
            bg1 = ST_ColorSchemeIndex.dk1;
            tx1 = ST_ColorSchemeIndex.dk1;
            bg2 = ST_ColorSchemeIndex.dk1;
            tx2 = ST_ColorSchemeIndex.dk1;
            accent1 = ST_ColorSchemeIndex.dk1;
            accent2 = ST_ColorSchemeIndex.dk1;
            accent3 = ST_ColorSchemeIndex.dk1;
            accent4 = ST_ColorSchemeIndex.dk1;
            accent5 = ST_ColorSchemeIndex.dk1;
            accent6 = ST_ColorSchemeIndex.dk1;
            hlink = ST_ColorSchemeIndex.dk1;
            folHlink = ST_ColorSchemeIndex.dk1;

            // Attributes are matched by name, so their order in the XML does not matter. If a name
            // appears twice, the last occurrence wins. Names that are not recognized are skipped
            // without error.
            foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attrib in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string qualifiedName;

                var an = attrib.AttributeName;
                // The switch matches the strict qualified name. A prefix or namespace that
                // resolves differently would fall through to no case and leave that slot at dk1.
                qualifiedName = an.GetStrictQualifiedName(partManager.DocumentManager);

                switch (qualifiedName)
                {
                    // AttrGroup: a:CT_ColorMapping
                    // -------------------------------------------------------------------------------
                    // <summary>
                    // Specifies the first background color which should be used in the document. This is mapped to the first"light" color.
                    // </summary>
                    // -------------------------------------------------------------------------------
                    case "bg1": bg1 = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ColorSchemeIndex>(attrib.Value, ST_ColorSchemeIndex.dk1); break;
                    // -------------------------------------------------------------------------------
                    // <summary>
                    // Specifies the first text color which should be used in the document. This color is mapped to the first "dark" color.
                    // </summary>
                    // -------------------------------------------------------------------------------
                    case "tx1": tx1 = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ColorSchemeIndex>(attrib.Value, ST_ColorSchemeIndex.dk1); break;
                    // -------------------------------------------------------------------------------
                    // <summary>
                    // Specifies the second background color which should be used in the document. This color is mapped to the second "light" color.
                    // </summary>
                    // -------------------------------------------------------------------------------
                    case "bg2": bg2 = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ColorSchemeIndex>(attrib.Value, ST_ColorSchemeIndex.dk1); break;
                    // -------------------------------------------------------------------------------
                    // <summary>
                    // Specifies the second text color which should be used in the document. This color is mapped to the second "dark" color.
                    // </summary>
                    // -------------------------------------------------------------------------------
                    case "tx2": tx2 = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ColorSchemeIndex>(attrib.Value, ST_ColorSchemeIndex.dk1); break;
                    // -------------------------------------------------------------------------------
                    // <summary>
                    // Specifies the color theme index which should be given to accent color 1. This color is mapped to the first "accent color."
                    // </summary>
                    // -------------------------------------------------------------------------------
                    case "accent1": accent1 = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ColorSchemeIndex>(attrib.Value, ST_ColorSchemeIndex.dk1); break;
                    // -------------------------------------------------------------------------------
                    // <summary>
                    // Specifies the color theme index which should be given to accent color 2. This color is mapped to the second "accent color."
                    // </summary>
                    // -------------------------------------------------------------------------------
                    case "accent2": accent2 = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ColorSchemeIndex>(attrib.Value, ST_ColorSchemeIndex.dk1); break;
                    // -------------------------------------------------------------------------------
                    // <summary>
                    // Specifies the color theme index which should be given to accent color 3. This color is mapped to the third "accent color."
                    // </summary>
                    // -------------------------------------------------------------------------------
                    case "accent3": accent3 = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ColorSchemeIndex>(attrib.Value, ST_ColorSchemeIndex.dk1); break;
                    // -------------------------------------------------------------------------------
                    // <summary>
                    // Specifies the color theme index which should be given to accent color 4. This color is mapped to the fourth "accent color."
                    // </summary>
                    // -------------------------------------------------------------------------------
                    case "accent4": accent4 = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ColorSchemeIndex>(attrib.Value, ST_ColorSchemeIndex.dk1); break;
                    // -------------------------------------------------------------------------------
                    // <summary>
                    // Specifies the color theme index which should be given to accent color 5. This color is mapped to the fifth "accent color."
                    // </summary>
                    // -------------------------------------------------------------------------------
                    case "accent5": accent5 = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ColorSchemeIndex>(attrib.Value, ST_ColorSchemeIndex.dk1); break;
                    // -------------------------------------------------------------------------------
                    // <summary>
                    // Specifies the color theme index which should be given to accent color 6. This color is mapped to the sixth "accent color."
                    // </summary>
                    // -------------------------------------------------------------------------------
                    case "accent6": accent6 = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ColorSchemeIndex>(attrib.Value, ST_ColorSchemeIndex.dk1); break;
                    // -------------------------------------------------------------------------------
                    // <summary>
                    // Specifies the color theme index which should be given to the hyperlink color. This color is mapped to the "hyperlink color."
                    // </summary>
                    // -------------------------------------------------------------------------------
                    case "hlink": hlink = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ColorSchemeIndex>(attrib.Value, ST_ColorSchemeIndex.dk1); break;
                    // -------------------------------------------------------------------------------
                    // <summary>
                    // Specifies the color theme index which should be given to the followed hyperlink color. This color is mapped to the "followed hyperlink color."
                    // </summary>
                    // -------------------------------------------------------------------------------
                    case "folHlink": folHlink = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ColorSchemeIndex>(attrib.Value, ST_ColorSchemeIndex.dk1); break;
                }
            } // attributes
        } // Read

        #endregion // Read

        #region Write

        /// <summary>
        /// The parameter order here is alphabetical, which differs from the property order in Read.
        /// Callers must pass the arguments by position with care, because every parameter has the
        /// same enum type and a swap would not be caught at compile time.
        /// </summary>
        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName,
            ST_ColorSchemeIndex accent1,
            ST_ColorSchemeIndex accent2,
            ST_ColorSchemeIndex accent3,
            ST_ColorSchemeIndex accent4,
            ST_ColorSchemeIndex accent5,
            ST_ColorSchemeIndex accent6,
            ST_ColorSchemeIndex bg1,
            ST_ColorSchemeIndex bg2,
            ST_ColorSchemeIndex folHlink,
            ST_ColorSchemeIndex hlink,
            ST_ColorSchemeIndex tx1,
            ST_ColorSchemeIndex tx2)
        {
            // The element is always written in the "a" drawing namespace prefix.
            const string elementQualifiedName = "a";

            // This opens the start element but never closes it. The caller is responsible for
            // ending the element after this returns.
            partManager.XmlWriteManager.WriteStartElement(elementName, elementQualifiedName);

            string value = null;
            string attributeName = null;

            // All twelve attributes are always written, including those still at dk1, so a written
            // mapping always spells out every slot.
            attributeName = "accent1";
            value = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ColorSchemeIndex>(accent1);
            partManager.XmlWriteManager.WriteAttribute(attributeName, value);

            attributeName = "accent2";
            value = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ColorSchemeIndex>(accent2);
            partManager.XmlWriteManager.WriteAttribute(attributeName, value);

            attributeName = "accent3";
            value = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ColorSchemeIndex>(accent3);
            partManager.XmlWriteManager.WriteAttribute(attributeName, value);

            attributeName = "accent4";
            value = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ColorSchemeIndex>(accent4);
            partManager.XmlWriteManager.WriteAttribute(attributeName, value);

            attributeName = "accent5";
            value = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ColorSchemeIndex>(accent5);
            partManager.XmlWriteManager.WriteAttribute(attributeName, value);

            attributeName = "accent6";
            value = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ColorSchemeIndex>(accent6);
            partManager.XmlWriteManager.WriteAttribute(attributeName, value);

            attributeName = "bg1";
            value = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ColorSchemeIndex>(bg1);
            partManager.XmlWriteManager.WriteAttribute(attributeName, value);

            attributeName = "bg2";
            value = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ColorSchemeIndex>(bg2);
            partManager.XmlWriteManager.WriteAttribute(attributeName, value);

            attributeName = "folHlink";
            value = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ColorSchemeIndex>(folHlink);
            partManager.XmlWriteManager.WriteAttribute(attributeName, value);

            attributeName = "hlink";
            value = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ColorSchemeIndex>(hlink);
            partManager.XmlWriteManager.WriteAttribute(attributeName, value);

            attributeName = "tx1";
            value = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ColorSchemeIndex>(tx1);
            partManager.XmlWriteManager.WriteAttribute(attributeName, value);

            attributeName = "tx2";
            value = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ColorSchemeIndex>(tx2);
            partManager.XmlWriteManager.WriteAttribute(attributeName, value);
        } // Write

        #endregion // Write

        #region Misc Member

        /// <summary>
        /// Only the extension list arrives through this path. The mapping slots themselves come
        /// from attributes in Read.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.OfficeArtExtensionList: this.ExtLst = value as CT_OfficeArtExtensionList; break;
            }
        } // ISupportSetProperty.SetProperty
        #endregion // Misc Member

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
    } // CT_ColorMapping
} // namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
