/*
 * Holds a count attribute and the list of pivot-area references beneath it. Read takes count from
 * the current element's attributes, defaulting to 0. Write opens a named element carrying the
 * given count and leaves it open. References are appended one by one through SetProperty. The
 * list's length and Count are independent values, so nothing here keeps them equal.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
    internal class CT_PivotAreaReferences : ISupportSetProperty
    {
        public CT_PivotAreaReferences()
        {
            // Created once; the private setter means the list is never swapped, only filled.
            Reference = new List<CT_PivotAreaReference>();
        }
        // Properties
        public List<CT_PivotAreaReference> Reference { get; private set; }
        /// <summary>
        /// Not recomputed from Reference.Count; Write emits whatever count its caller passes.
        /// </summary>
        public uint Count { get; set; }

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
                        // Negative or non-numeric text makes invariant-culture uint.Parse throw
                        // instead of keeping 0, e.g. "-1" raises OverflowException.
                        count = uint.Parse(attribute.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        internal static void Write(XmlPartManagerBase partManager, string elementName, uint count)
        {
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
            if (propId == (ElementPropertyIds)1336)
            {
                // Appended in call order, so duplicates are kept. A value that is not a
                // CT_PivotAreaReference adds null, and other ids change nothing.
                this.Reference.Add(value as CT_PivotAreaReference);
                return;
            }
        }

        /// <summary>
        /// Returns a string representation of the object instance.
        /// </summary>
        public override string ToString()
        {
            // Gives the runtime type name, such as CT_PivotAreaReferences, as the text form.
            Type t = this.GetType();
            if (t != null)
                return t.Name;
            else
                return base.ToString();
        }
    }
}
