/*
 * Holds the scope, type and priority attributes of one conditional-format element, plus its pivot
 * areas and extension list children. Read pulls the three attributes from the element the part
 * manager's reader is positioned on. Write opens an element under a given name and writes them
 * back. SetProperty receives child objects one at a time by numeric id. The static methods work
 * through out and explicit parameters rather than an instance, so the caller moves values between
 * them and the properties.
 */
using System;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
    internal class CT_ConditionalFormat : ISupportSetProperty
    {
        public CT_ConditionalFormat()
        {
        }
        // Properties
        public CT_PivotAreas PivotAreas { get; set; }
        /// <summary>
        /// PivotAreas and ExtLst are filled only through SetProperty; Read and Write deal with the
        /// three attributes alone.
        /// </summary>
        public CT_ExtensionList ExtLst { get; set; }
        public ST_Scope Scope { get; set; }
        public ST_Type Type { get; set; }
        /// <summary>
        /// Priority is a plain uint, so an element without a priority attribute reads as 0.
        /// </summary>
        public uint Priority { get; set; }

        #region Defaults

        /// <summary>
        /// These equal the starting values Read assigns, so an absent type or scope attribute
        /// yields them.
        /// </summary>
        internal const ST_Type DefaultType = ST_Type.none;
        internal const ST_Scope DefaultScope = ST_Scope.selection;

        #endregion //Defaults

        // Methods

        internal static void Read(XmlPartManagerBase partManager, out ST_Scope scope, out ST_Type type, out uint priority)
        {
            // Start from the defaults because the loop assigns only attributes that are present;
            // attributes with any other name fall through the switch untouched.
            scope = ST_Scope.selection;
            type = ST_Type.none;
            priority = 0;

            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attributeName = attribute.AttributeName;
                string strictQualifiedName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);

                switch (strictQualifiedName)
                {
                    case "scope":
                        // An unrecognised scope text is handed to ParseAttributeEnumValue with
                        // selection as its fallback, the same value as the starting default.
                        scope = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_Scope>(attribute.Value, ST_Scope.selection);
                        break;
                    case "type":
                        type = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_Type>(attribute.Value, ST_Type.none);
                        break;
                    case "priority":
                        // Invariant-culture uint.Parse throws for text outside 0 to 4294967295 or
                        // not a whole number, e.g. "-1" gives OverflowException and "high"
                        // FormatException, so a bad priority ends the read.
                        priority = uint.Parse(attribute.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }
        }

        internal static void Write(XmlPartManagerBase partManager, string elementName, uint priority, ST_Scope scope, ST_Type type)
        {
            // All three attributes are written every time, even at their defaults. The element is
            // not ended here and stays open after the type attribute.
            partManager.XmlWriteManager.WriteStartElement(elementName);

            string attributeValue;
            string attributeName;

            attributeName = "priority";
            attributeValue = priority.ToString(CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

            attributeName = "scope";
            attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(scope);
            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

            attributeName = "type";
            attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(type);
            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
        }

        /// <summary>
        /// Sets the value of a property.
        /// </summary>
        /// <param name="propId">An <see cref="ElementPropertyIds"/> value representing the id of the property being set.</param>
        /// <param name="value">The property value.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Children arrive by numeric id. The as cast stores null if the value has another
            // type, a repeated id replaces the earlier value, and any other id is ignored.
            if (propId == (ElementPropertyIds)601)
            {
                this.ExtLst = value as CT_ExtensionList;
            }
            else if (propId == (ElementPropertyIds)1204)
            {
                this.PivotAreas = value as CT_PivotAreas;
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
