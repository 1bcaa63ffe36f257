/*
 * Models a pivot change with an edited value, tuple items, an extension list and two attributes,
 * allocationMethod and weightExpression. Read takes the two attributes from the current element
 * through out parameters, and Write opens an element and writes them. The child members are only
 * held in the properties. allocationMethod is a plain enum rather than a nullable one, so it
 * always has a value and Write always writes it.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
    using System.Collections.Generic;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Common = Infragistics.Documents.Excel.Serialization.Common;
    using SML = Infragistics.Documents.Excel.Serialization.XLSX.SML;
    using SML2009 = Infragistics.Documents.Excel.Serialization.XLSX.SML2009;

    internal class CT_PivotChange
    {
        /// <summary>
        /// Read starts allocationMethod at this value, so an element without the attribute gives
        /// equalAllocation.
        /// </summary>
        internal const ST_AllocationMethod DefaultAllocationMethod = ST_AllocationMethod.equalAllocation;
        private CT_PivotEditValue editValueField;
        private List<string> tupleItemsField;
        private CT_ExtensionList extLstField;
        /// <summary>
        /// This is not nullable. The constructor assigns nothing, so a new instance holds the
        /// enum's zero value until it is set.
        /// </summary>
        private ST_AllocationMethod allocationMethodField;
        private string weightExpressionField;
        public CT_PivotChange()
        {
        }
        public CT_PivotEditValue EditValue
        {
            get
            {
                return this.editValueField;
            }
            set
            {
                this.editValueField = value;
            }
        }
        public List<string> TupleItems
        {
            get
            {
                return this.tupleItemsField;
            }
            set
            {
                this.tupleItemsField = value;
            }
        }
        public CT_ExtensionList ExtLst
        {
            get
            {
                return this.extLstField;
            }
            set
            {
                this.extLstField = value;
            }
        }
        public ST_AllocationMethod AllocationMethod
        {
            get
            {
                return this.allocationMethodField;
            }
            set
            {
                this.allocationMethodField = value;
            }
        }
        public string WeightExpression
        {
            get
            {
                return this.weightExpressionField;
            }
            set
            {
                this.weightExpressionField = value;
            }
        }     
#region Read/Write methods
        /// <summary>
        /// Attributes other than these two are ignored, and a repeated one keeps its last value.
        /// Outputs come back as allocationMethod then weightExpression, the reverse of Write's
        /// parameter order.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out ST_AllocationMethod allocationMethod, out string weightExpression)
        {
            allocationMethod = ST_AllocationMethod.equalAllocation;
            weightExpression = default(string);
            foreach (var item in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var attributeName = item.AttributeName;
                switch (attributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "allocationMethod":
                        allocationMethod = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_AllocationMethod>(item.Value, ST_AllocationMethod.equalAllocation);
                        break;
                    case "weightExpression":
                        weightExpression = item.Value;
                        break;
                }
            }
        }
        /// <summary>
        /// weightExpression is written first and only when it is not null. allocationMethod is then
        /// written every time, so even the default appears as an explicit attribute. The element
        /// stays open for the caller to close.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, string weightExpression, ST_AllocationMethod allocationMethod)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName);
            string attrValue = null;
            string attrName = null;
            if (weightExpression != null)
            {
                attrName = "weightExpression";
                attrValue = weightExpression;
                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
            attrName = "allocationMethod";
            attrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_AllocationMethod>(allocationMethod);
            partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
        }
#endregion
    }
}
