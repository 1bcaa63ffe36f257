/*
 * Holds one pivot-area reference: an optional field number, a count, fifteen on/off flags for
 * selection, positioning and subtotal kinds, the CT_Index children in X and an extension list.
 * Read starts every value at its default and overwrites only the attributes that appear. Write
 * opens the named element and writes field only when it has a value, but writes count and every
 * flag unconditionally. Children are attached through SetProperty, which appends each index in
 * call order and replaces the extension list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
    internal class CT_PivotAreaReference : ISupportSetProperty
    {
        public CT_PivotAreaReference()
        {
            // X is created once and only grows through SetProperty, since its setter is private.
            X = new List<CT_Index>();
        }
        // Properties
        public List<CT_Index> X { get; private set; }
        public CT_ExtensionList ExtLst { get; set; }
        /// <summary>
        /// Field is nullable so an absent attribute differs from field="0": Read yields null for
        /// the first and 0 for the second, and Write omits the attribute only for null.
        /// </summary>
        public uint? Field { get; set; }
        /// <summary>
        /// Count comes from the count attribute; nothing here ties it to X.Count, so it can differ
        /// from the number of indexes collected.
        /// </summary>
        public uint Count { get; set; }
        public bool Selected { get; set; }
        public bool ByPosition { get; set; }
        public bool Relative { get; set; }
        public bool DefaultSubtotal { get; set; }
        public bool SumSubtotal { get; set; }
        public bool CountASubtotal { get; set; }
        public bool AvgSubtotal { get; set; }
        public bool MaxSubtotal { get; set; }
        public bool MinSubtotal { get; set; }
        public bool ProductSubtotal { get; set; }
        public bool CountSubtotal { get; set; }
        public bool StdDevSubtotal { get; set; }
        public bool StdDevPSubtotal { get; set; }
        public bool VarSubtotal { get; set; }
        public bool VarPSubtotal { get; set; }

        #region Defaults

        /// <summary>
        /// Read starts each of these flags at a literal false rather than through these constants,
        /// so editing a value here would not change what Read produces.
        /// </summary>
        internal const bool DefaultVarPSubtotal = false;
        internal const bool DefaultVarSubtotal = false;
        internal const bool DefaultStdDevPSubtotal = false;
        internal const bool DefaultStdDevSubtotal = false;
        internal const bool DefaultCountSubtotal = false;
        internal const bool DefaultProductSubtotal = false;
        internal const bool DefaultMinSubtotal = false;
        internal const bool DefaultMaxSubtotal = false;
        internal const bool DefaultAvgSubtotal = false;
        internal const bool DefaultCountASubtotal = false;
        internal const bool DefaultSumSubtotal = false;
        internal const bool DefaultDefaultSubtotal = false;
        internal const bool DefaultRelative = false;
        internal const bool DefaultByPosition = false;
        /// <summary>
        /// Selected is the only default that is true, and Read starts it at this value. A missing
        /// "selected" attribute therefore reads as this default.
        /// </summary>
        internal const bool DefaultSelected = true;

        #endregion //Defaults

        // Methods

        internal static void Read(XmlPartManagerBase partManager, out uint? field, out uint count, out bool selected, out bool byPosition, out bool relative, out bool defaultSubtotal, out bool sumSubtotal, out bool countASubtotal, out bool avgSubtotal, out bool maxSubtotal, out bool minSubtotal, out bool productSubtotal, out bool countSubtotal, out bool stdDevSubtotal, out bool stdDevPSubtotal, out bool varSubtotal, out bool varPSubtotal)
        {
            // Every out value is given a starting value first because the loop below sets only
            // those attributes that are present. Field stays null when there is no "field"
            // attribute, and every flag stays at its default.
            field = null;
            // count has no null state, so an absent count reads as 0 and is written back as 0.
            count = 0;
            selected = DefaultSelected;
            byPosition = false;
            relative = false;
            defaultSubtotal = false;
            sumSubtotal = false;
            countASubtotal = false;
            avgSubtotal = false;
            maxSubtotal = false;
            minSubtotal = false;
            productSubtotal = false;
            countSubtotal = false;
            stdDevSubtotal = false;
            stdDevPSubtotal = false;
            varSubtotal = false;
            varPSubtotal = false;

            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                QualifiedNameInfo attributeName = attribute.AttributeName;
                string strictQualifiedName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);

                switch (strictQualifiedName)
                {
                    case "field":
                        // Invariant-culture uint.Parse turns field="3" into 3. Text like "-1"
                        // throws OverflowException and "x" FormatException, ending the read.
                        field = uint.Parse(attribute.Value, CultureInfo.InvariantCulture);
                        break;
                    case "count":
                        count = uint.Parse(attribute.Value, CultureInfo.InvariantCulture);
                        break;
                    case "selected":
                        // Only a present selected attribute can replace its true starting value.
                        selected = ST_OnOff.ParseBool(attribute.Value);
                        break;
                    case "byPosition":
                        byPosition = ST_OnOff.ParseBool(attribute.Value);
                        break;
                    case "relative":
                        relative = ST_OnOff.ParseBool(attribute.Value);
                        break;
                    case "defaultSubtotal":
                        defaultSubtotal = ST_OnOff.ParseBool(attribute.Value);
                        break;
                    case "sumSubtotal":
                        sumSubtotal = ST_OnOff.ParseBool(attribute.Value);
                        break;
                    case "countASubtotal":
                        countASubtotal = ST_OnOff.ParseBool(attribute.Value);
                        break;
                    case "avgSubtotal":
                        avgSubtotal = ST_OnOff.ParseBool(attribute.Value);
                        break;
                    case "maxSubtotal":
                        maxSubtotal = ST_OnOff.ParseBool(attribute.Value);
                        break;
                    case "minSubtotal":
                        minSubtotal = ST_OnOff.ParseBool(attribute.Value);
                        break;
                    case "productSubtotal":
                        productSubtotal = ST_OnOff.ParseBool(attribute.Value);
                        break;
                    case "countSubtotal":
                        countSubtotal = ST_OnOff.ParseBool(attribute.Value);
                        break;
                    case "stdDevSubtotal":
                        stdDevSubtotal = ST_OnOff.ParseBool(attribute.Value);
                        break;
                    case "stdDevPSubtotal":
                        stdDevPSubtotal = ST_OnOff.ParseBool(attribute.Value);
                        break;
                    case "varSubtotal":
                        varSubtotal = ST_OnOff.ParseBool(attribute.Value);
                        break;
                    case "varPSubtotal":
                        varPSubtotal = ST_OnOff.ParseBool(attribute.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// The parameter order differs from Read's: after field it is alphabetical. Arguments
        /// therefore have to be matched to names with care.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, uint? field, bool avgSubtotal, bool byPosition, uint count, bool countASubtotal, bool countSubtotal, bool defaultSubtotal, bool maxSubtotal, bool minSubtotal, bool productSubtotal, bool relative, bool selected, bool stdDevPSubtotal, bool stdDevSubtotal, bool sumSubtotal, bool varPSubtotal, bool varSubtotal)
        {
            // The element is opened here and left open after the last attribute.
            partManager.XmlWriteManager.WriteStartElement(elementName);

            string attributeValue;
            string attributeName;

            // field is the only optional attribute: a null field writes nothing, while 0 is
            // written as field="0".
            if (field != null)
            {
                attributeName = "field";
                attributeValue = field.Value.ToString(CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
            }

            // From here every flag is written each time, even at its default, in ordinal name
            // order (stdDevP before stdDev, varP before var). An element read with no attributes
            // is written back with count and all fifteen flags spelled out.
            attributeName = "avgSubtotal";
            attributeValue = ST_OnOff.ToString(avgSubtotal);
            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

            attributeName = "byPosition";
            attributeValue = ST_OnOff.ToString(byPosition);
            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

            // count is written even when 0.
            attributeName = "count";
            attributeValue = count.ToString(CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

            attributeName = "countASubtotal";
            attributeValue = ST_OnOff.ToString(countASubtotal);
            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

            attributeName = "countSubtotal";
            attributeValue = ST_OnOff.ToString(countSubtotal);
            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

            attributeName = "defaultSubtotal";
            attributeValue = ST_OnOff.ToString(defaultSubtotal);
            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

            attributeName = "maxSubtotal";
            attributeValue = ST_OnOff.ToString(maxSubtotal);
            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

            attributeName = "minSubtotal";
            attributeValue = ST_OnOff.ToString(minSubtotal);
            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

            attributeName = "productSubtotal";
            attributeValue = ST_OnOff.ToString(productSubtotal);
            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

            attributeName = "relative";
            attributeValue = ST_OnOff.ToString(relative);
            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

            // selected is written from the passed value like the others, so its true default
            // appears explicitly in the output.
            attributeName = "selected";
            attributeValue = ST_OnOff.ToString(selected);
            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

            attributeName = "stdDevPSubtotal";
            attributeValue = ST_OnOff.ToString(stdDevPSubtotal);
            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

            attributeName = "stdDevSubtotal";
            attributeValue = ST_OnOff.ToString(stdDevSubtotal);
            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

            attributeName = "sumSubtotal";
            attributeValue = ST_OnOff.ToString(sumSubtotal);
            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

            attributeName = "varPSubtotal";
            attributeValue = ST_OnOff.ToString(varPSubtotal);
            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

            attributeName = "varSubtotal";
            attributeValue = ST_OnOff.ToString(varSubtotal);
            partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
        }

        /// <summary>
        /// Sets the value of a property.
        /// </summary>
        /// <param name="propId">An <see cref="ElementPropertyIds"/> value representing the id of the property being set.</param>
        /// <param name="value">The property value.</param>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // A later extension list replaces an earlier one, while index children accumulate in
            // X. Values of another type become null through the as cast, and other ids are
            // ignored.
            if (propId == (ElementPropertyIds)601)
            {
                this.ExtLst = value as CT_ExtensionList;
            }
            else if (propId == (ElementPropertyIds)1888)
            {
                this.X.Add(value as CT_Index);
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
