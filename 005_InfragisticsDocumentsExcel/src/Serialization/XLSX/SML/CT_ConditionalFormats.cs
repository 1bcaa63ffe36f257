/*
 * Holds a count attribute and the list of conditional-format entries beneath it. Read takes count
 * from the current element's attributes. Write opens a named element carrying the count the caller
 * passes and leaves it open. Entries are appended one by one through SetProperty. The Count value
 * and the list length are kept separately, so nothing here makes the written count agree with the
 * number of entries.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
    internal class CT_ConditionalFormats : ISupportSetProperty
    {
        public CT_ConditionalFormats()
        {
            // The list is created once here; the private setter means it is only filled
            // afterwards, never replaced.
            ConditionalFormat = new List<CT_ConditionalFormat>();
        }
        // Properties
        public List<CT_ConditionalFormat> ConditionalFormat { get; private set; }
        public uint Count { get; set; }

        #region Defaults

        /// <summary>
        /// Matches Read's starting value, so a missing count attribute reads as 0.
        /// </summary>
        internal const uint DefaultCount = 0;

        #endregion //Defaults

        // Methods

        internal static void Read(XmlPartManagerBase partManager, out uint count)
        {
            count = 0;

            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attributeName = attribute.AttributeName;
                string strictQualifiedName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);

                switch (strictQualifiedName)
                {
                    case "count":
                        // Invariant-culture parsing throws on text such as "-3"
                        // (OverflowException) or "abc" (FormatException) rather than keeping 0.
                        count = uint.Parse(attribute.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        internal static void Write(XmlPartManagerBase partManager, string elementName, uint count)
        {
            // The element stays open after its single count attribute.
            partManager.XmlWriteManager.WriteStartElement(elementName);

            string attributeValue;
            string attributeName;

            attributeName = "count";
            attributeValue = count.ToString(CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
        }

        /// <summary>
        /// Sets the value of a property.
        /// </summary>
        /// <param name="propId">An <see cref="ElementPropertyIds"/> value representing the id of the property being set.</param>
        /// <param name="value">The property value.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if (propId == (ElementPropertyIds)333)
            {
                // Each call appends in call order, so repeated entries are all kept. A value that
                // is not a CT_ConditionalFormat is added as null, and other ids change nothing.
                this.ConditionalFormat.Add(value as CT_ConditionalFormat);
                return;
            }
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
