namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using System;
    using Infragistics.Documents.OfficeOpenXml.Core;

    // -------------------------------------------------------------------------------
    // <summary>
    // Specifies the width of a column within a table.
    // </summary>
    // -------------------------------------------------------------------------------
    internal class CT_TableCol : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        /// <summary>
        /// Remains null unless SetProperty receives an OfficeArtExtensionList value.
        /// </summary>
        private CT_OfficeArtExtensionList extLstField;
        /// <summary>
        /// The width in EMUs. A value of 914400 is one inch, so 1828800 would be a two-inch column.
        /// </summary>
        private long wField;

        // -------------------------------------------------------------------------------
        // <summary>
        // Specifies additional extensions which have been added to this cell.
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
        // Specifies the width of the table column (also referred to as a table grid column, or a tblGrid column) within a table.
        // </summary>
        // <remarks>
        // The width is measured in EMUs (English Metric Units) since the majority of spreadsheet authors work in the English coordinate space as opposed to the metric coordinate space.
        // </remarks>
        // -------------------------------------------------------------------------------
        public long W
        {
            get
            {
                return this.wField;
            }
            set
            {
                this.wField = value;
            }
        }

        #region Read

        /// <summary>
        /// Reads the element and its attributes the current element will be a:tblGrid element.
        /// </summary>
        /// <param name="partManager">The part manager.</param>
        internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out long w)
        {
            // A column element without a "w" attribute reads as a width of 0.
            w = 0L;

            foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attrib in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string qualifiedName;

                var an = attrib.AttributeName;
                qualifiedName = an.GetStrictQualifiedName(partManager.DocumentManager);

                switch (qualifiedName)
                {
                    // AttrGroup: a:CT_TableCol
                    // -------------------------------------------------------------------------------
                    // <summary>
                    // Specifies the width of the table column (also referred to as a table grid column, or a tblGrid column) within a table.
                    // </summary>
                    // -------------------------------------------------------------------------------
                    case "w": w = long.Parse(attrib.Value, System.Globalization.CultureInfo.InvariantCulture); break;
                }
            } // attributes
        } // Read

        #endregion // Read

        #region Write

        /// <summary>
        /// Writes the element and its attributes the current element will be a:tblGrid element.
        /// </summary>
        /// <param name="partManager">The part manager.</param>
        /// <param name="elementName">Name of the element.</param>
        internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, long w)
        {
            const string elementQualifiedName = "a";

            partManager.XmlWriteManager.WriteStartElement(elementName, elementQualifiedName);

            string value = null;
            string attributeName = null;

            // The width is always written, even when it is 0, and it uses the invariant culture to
            // match Read.
            attributeName = "w";
            value = w.ToString(System.Globalization.CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(attributeName, value);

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

        #region ISupportSetProperty

        /// <summary>
        /// Only the extension list arrives here. The width comes from the attribute in Read.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.OfficeArtExtensionList: this.ExtLst = value as CT_OfficeArtExtensionList; break;
            }
        } // SetProperty

        #endregion // ISupportSetProperty
    }
}
