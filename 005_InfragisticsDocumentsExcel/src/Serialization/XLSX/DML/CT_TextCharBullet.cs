/*
 * Holds the text used as a bullet character and moves it between the element's char attribute and
 * call arguments. Read and Write are static and separate from the Char property, so a caller
 * copies the value across.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using System;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;



namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// 
    ///                 Corresponds to CT_TextCharBullet complex type in the DrawingML specification.
    ///             
    /// </summary>
    internal class CT_TextCharBullet
    {
        #region Constructor

        #endregion //Constructor
        private string charField;

        #region Public Properties

        public string Char
        {
            get
            {
                return this.charField;
            }
            set
            {
                this.charField = value;
            }
        }

        #endregion //Public Properties

        #region Methods

        internal static void Read(XmlPartManagerBase partManager, out string @char)
        {
            // Stays null when the element has no char attribute, and Write treats null as "omit
            // the attribute".
            @char = default(string);
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo nameInfo = attribute.AttributeName;
                string localName = nameInfo.GetStrictQualifiedName(partManager.DocumentManager);
                switch (localName)
                {


                    case "char":
                        // The attribute text is kept verbatim with no length check, so it may hold
                        // more than one character. A repeated char keeps the last one.
                        @char = attribute.Value;
                        break;
                }
            }
        }

        internal static void Write(XmlPartManagerBase partManager, string elementName, string @char)
        {
            // Starts the element under the caller's name with "a" as the second argument. No end
            // tag is written here.
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");

            string attributeValue = null;
            string attributeName = null;

            // Only a null value skips the attribute; any other string is written as given.
            if (@char != null)
            {
                attributeName = "char";
                attributeValue = @char;
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
        }

        #endregion //Methods

        #region ToString

        /// <summary>
        /// Returns the short class name, "CT_TextCharBullet".
        /// </summary>
        public override string ToString()
        {
            Type typeInfo = this.GetType();
            return (typeInfo != null) ? typeInfo.Name : base.ToString();
        }

        #endregion //ToString

    }
}
