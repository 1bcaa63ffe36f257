/*
 * Holds a single integer val for a point-based bullet size and carries it between the element's
 * val attribute and call arguments. The static Read and Write work apart from the Val property, so
 * callers copy the value across.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using System;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

using System.Globalization;


namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
    /// 
    ///                 Corresponds to CT_TextBulletSizePoint complex type in the DrawingML specification.
    ///             
    /// </summary>
    internal class CT_TextBulletSizePoint
    {

        private int valField;
        #region Constructor

        #endregion //Constructor

        #region Public Properties

        public int Val
        {
            get
            {
                return this.valField;
            }
            set
            {
                this.valField = value;
            }
        }

        #endregion //Public Properties

        #region Methods

        internal static void Read(XmlPartManagerBase partManager, out int val)
        {
            // Stays 0 when the element has no val attribute. Each val found overwrites it, and
            // unmatched names are skipped.
            val = default(int);
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo nameInfo = attribute.AttributeName;
                string localName = nameInfo.GetStrictQualifiedName(partManager.DocumentManager);
                switch (localName)
                {


                    case "val":
                        // Parsed with the invariant culture, so "1200" gives 1200 on any machine.
                        // Text past the Int32 range throws OverflowException.
                        val = int.Parse(attribute.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        internal static void Write(XmlPartManagerBase partManager, string elementName, int val)
        {
            // Opens the element under the caller's name with "a" as the second argument and leaves
            // it without an end tag.
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");

            string attributeValue = null;
            string attributeName = null;

            {
                // Written unconditionally: a val of 0 still produces val="0".
                attributeName = "val";
                attributeValue = val.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }
        }

        #endregion //Methods

        #region ToString

        /// <summary>
        /// Returns the short class name, "CT_TextBulletSizePoint".
        /// </summary>
        public override string ToString()
        {
            Type typeInfo = this.GetType();
            return (typeInfo != null) ? typeInfo.Name : base.ToString();
        }
        #endregion //ToString

    }
}
