namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    /// <summary>
    /// Represents the XML element 'dr:CT_Grouping'.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// The Infragistics implementation of this type may require you to set additional properties on this object to guarantee a valid serialization.
    /// </para>
    /// </remarks>
    internal class CT_Grouping
    {
        #region Constants
        /// <summary>
        /// This is the value the class names as its default; the chart type logic also treats it as
        /// plain, unstacked grouping.
        /// </summary>
        internal const ST_Grouping DefaultVal = ST_Grouping.standard;
        #endregion // Constants

        #region Fields
        private ST_Grouping valField;
        #endregion // Fields

        #region Properties
        /// <remarks>
        /// <para class="body">
        /// This member specifies an attribute.
        /// The specified enumerated value is defined by the <see cref="ST_Grouping"/> type.
        /// </para>
        /// </remarks>
        public ST_Grouping Val
        {
            get { return this.valField; }
            set { this.valField = value; }
        }
        #endregion // Properties

        #region ToString
        /// <summary>
        /// Returns the string representation of the element.
        /// </summary>
        /// <returns>String representation of the element.</returns>
        public override string ToString()
        {
            System.Type type = this.GetType();
            return (null != type)
                ? type.Name
                : base.ToString();
        }
        #endregion // ToString

        #region Internal

        /// <summary>
        /// Reads the val attribute of the current element. Attributes other than val are ignored.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out ST_Grouping val)
        {
            // If no val attribute is present, DefaultVal is what gets returned.
            val = DefaultVal;// default

            //Get Attributes
            foreach (AttributeValue item in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attrName = item.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

                if (attrName == "val") //  required, enum, 1 occurs
                {
                    // A value that cannot be parsed also falls back to DefaultVal.
                    val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_Grouping>(item.Value, 
                        DefaultVal);
                }
            }            
        }

        /// <summary>
        /// Writes the start of the element with the c prefix and its val attribute.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_Grouping val)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "c");
            // Attributes
            string attrValue = null;
            string attrName = null;
            
            attrName = "val";
            attrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(val);
            partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
        }
        #endregion //Internal
    }
}
