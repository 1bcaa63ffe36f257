/*
 * Models a DrawingML automatic-numbering bullet, which holds a numbering scheme and an optional
 * starting number, and moves those two values between XML attributes and call arguments. Read and
 * Write are static and pass values through out parameters and arguments rather than through the
 * Type and StartAt properties, so a caller copies values into or out of an instance itself.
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
    ///                 Corresponds to CT_TextAutonumberBullet complex type in the DrawingML specification.
    ///             
    /// </summary>
    internal class CT_TextAutonumberBullet
    {
        /// <summary>
        /// Read does not apply this value: a missing startAt attribute leaves startAt null.
        /// </summary>
        internal const int DefaultStartAt = 1;
        #region Constructor
        public CT_TextAutonumberBullet() { }

        #endregion //Constructor

        #region Public Properties

        public ST_TextAutonumberScheme Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        public int? StartAt
        {
            get
            {
                return this.startAtField;
            }
            set
            {
                this.startAtField = value;
            }
        }

        #endregion //Public Properties

        #region Methods
        internal static void Read(XmlPartManagerBase partManager, out ST_TextAutonumberScheme type, out int? startAt)
        {
            // With no type attribute the scheme stays alphaLcParenBoth and startAt stays null.
            // Each attribute that is found overwrites these, so a repeated attribute keeps its
            // last value.
            type = ST_TextAutonumberScheme.alphaLcParenBoth;
            startAt = null;
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo nameInfo = attribute.AttributeName;
                string localName = nameInfo.GetStrictQualifiedName(partManager.DocumentManager);
                // Names not matched by a case are skipped without error.
                switch (localName)
                {


                    case "type":
                        type = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(attribute.Value, ST_TextAutonumberScheme.alphaLcParenBoth);
                        break;
                    case "startAt":
                        // int.Parse with the invariant culture accepts text such as "3" or "-2".
                        // It throws FormatException on "2.5" and OverflowException past the Int32
                        // range, which ends the read.
                        startAt = int.Parse(attribute.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        internal static void Write(XmlPartManagerBase partManager, string elementName, int? startAt, ST_TextAutonumberScheme type)
        {
            // Starts the element under the caller's name with "a" as the second argument and then
            // writes attributes. No end tag is written here.
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");

            string attributeValue = null;
            string attributeName = null;

            // A null startAt writes no attribute, so an absent attribute stays absent when the
            // value is read and written back.
            if (startAt != null)
            {
                attributeName = "startAt";
                attributeValue = startAt.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            {
                // The scheme is written on every call, after startAt when that was written.
                attributeName = "type";
                attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(type);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
        }

        #endregion //Methods

        #region ToString


        /// <summary>
        /// Returns the short class name, "CT_TextAutonumberBullet", without its namespace.
        /// </summary>
        public override string ToString()
        {
            Type typeInfo = this.GetType();
            return (typeInfo != null) ? typeInfo.Name : base.ToString();
        }

        private ST_TextAutonumberScheme typeField;

        private int? startAtField;

        #endregion //ToString

    }
}
