namespace Infragistics.Documents.Excel.Serialization.XLSX.SML {
    using System;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Excel;

    /// <summary>
    /// This class is used to deserialize/serialize a CT_CustomFilter object.
    /// </summary>
    internal class CT_CustomFilter {
        #region Constructor.
        
        /// <summary>
        /// The read and write methods are static and take their values as parameters, so they never
        /// touch this instance state.
        /// </summary>
        private string valField;
        private ST_FilterOperator DefaultOperator = ST_FilterOperator.equal;
        /// <summary>
        /// Initializes a new instance of the <see cref="CT_CustomFilter"/> class.
        /// </summary>
        public CT_CustomFilter() {
        }

        #endregion // Constructor.

        #region Public Properties.


        /// <summary>
        /// Gets or sets the operator attribute value.
        /// </summary>
        public ST_FilterOperator? Operator { get; set; }


        /// <summary>
        /// Gets or sets the val attribute value.
        /// </summary>
        public string Val { get; set; }

        #endregion // Public Properties.
        
        #region Corresponding XML Element Methods.

        /// <summary>
        /// Deserialize a CT_CustomFilter object.
        /// </summary>
        /// <param name="partManager"></param>
        /// <param name="operator"></param>
        /// <param name="val"></param>
        internal static void Read(XmlPartManagerBase partManager, out ST_FilterOperator? @operator, out string val) {
            // Both outputs start as null, so an attribute that is missing stays null and can be
            // told apart from a present value.
            @operator = null;
            val = null;

            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes) {
                QualifiedNameInfo qualifiedNameInfo = attr.AttributeName;
                // Matching uses the strict qualified name, so an attribute carries the same name
                // here whatever prefix the document gave it.
                string attributeStrictQualifiedName = qualifiedNameInfo.GetStrictQualifiedName(((PartManagerBase)partManager).DocumentManager);

                switch (attributeStrictQualifiedName) {
                    case "operator":
                        // An operator text that fails to parse yields ST_FilterOperator.none and
                        // not null, so null means only that the attribute was absent.
                        @operator = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_FilterOperator>(attr.Value, ST_FilterOperator.none);
                        break;
                    // The val text is kept exactly as read, with no parsing, trimming or type
                    // conversion.
                    case "val":
                        val = attr.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// Method that starts the serialization of a CT_CustomFilter element.
        /// </summary>
        /// <param name="partManager"></param>
        /// <param name="elementName"></param>
        /// <param name="operator"></param>
        /// <param name="val"></param>
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_FilterOperator? @operator, string val) {
            // This opens the element but never closes it, so the caller must end the element after
            // this call returns.
            partManager.XmlWriteManager.WriteStartElement(elementName, (string)null);

            string attributeValue = null;
            string attributeName = null;
            // A null operator writes no attribute, which keeps absence different from an explicit
            // value when the file is read back.
            if (@operator != null) {
                attributeName = "operator";
                attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_FilterOperator>(@operator.Value);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            // A null val is left out, but an empty string is still written as an attribute.
            if (val != null) {
                attributeName = "val";
                attributeValue = val;
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
        }
        #endregion //Corresponding XML Element Methods.

        /// <summary>
        /// Returns the name of the class as the string representation.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            Type t = GetType();
            // GetType never returns null, so in practice this always returns the class name, for
            // example "CT_CustomFilter".
            return t != null ? t.Name : base.ToString();
        }
    }
}
