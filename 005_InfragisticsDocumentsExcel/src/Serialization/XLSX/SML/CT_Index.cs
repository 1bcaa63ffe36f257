/*
 * Reads and writes one unsigned index held in attribute v of an element. Read gives 0 when the
 * attribute is absent. Write opens the named element with v always present and leaves it open.
 * Unlike the other types here it takes no child values, so it does not implement
 * ISupportSetProperty.
 */
using System;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
    internal class CT_Index
    {
        // Properties
        public uint V { get; set; }

        // Methods

        internal static void Read(XmlPartManagerBase partManager, out uint v)
        {
            // A missing v yields 0, so an element read without v is written back as v="0".
            v = 0;

            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attributeName = attribute.AttributeName;
                string strictQualifiedName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);

                switch (strictQualifiedName)
                {
                    case "v":
                        // Invariant-culture parsing throws for negative or too large text such as
                        // "4294967296", instead of keeping 0.
                        v = uint.Parse(attribute.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        internal static void Write(XmlPartManagerBase partManager, string elementName, uint v)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName);

            string attributeValue;
            string attributeName;

            attributeName = "v";
            attributeValue = v.ToString(CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
        }

        /// <summary>
        /// Returns a string representation of the object instance.
        /// </summary>
        public override string ToString()
        {
            Type t = this.GetType();
            if (t != null)
                return t.Name;
            else
                return base.ToString();
        }
    }
}
