/*
 * Converts the attributes of a pivot cache definition element: slicerData, pivotCacheId and the
 * flags supportAddCalcMems, supportSubqueryCalcMem and supportSubqueryNonVisual. Read scans the
 * current element's attributes into five nullable out values. Write opens an element under a name
 * the caller gives and writes whichever of those values are set. The matching properties hold the
 * same five values on an instance. Read and Write are static and never read or set those
 * properties.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
    using System;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Common = Infragistics.Documents.Excel.Serialization.Common;
    using SML = Infragistics.Documents.Excel.Serialization.XLSX.SML;
    using SML2009 = Infragistics.Documents.Excel.Serialization.XLSX.SML2009;

    internal class CT_PivotCacheDefinition_SML2009
    {
        /// <summary>
        /// Read does not apply these false defaults, because it returns null for a missing flag.
        /// Write does not apply them either, because it writes only flags that have a value.
        /// </summary>
        internal const bool DefaultSupportAddCalcMems = false;
        internal const bool DefaultSupportSubqueryCalcMem = false;
        internal const bool DefaultSupportSubqueryNonVisual = false;
        internal const bool DefaultSlicerData = false;
        /// <summary>
        /// Each field is nullable so that an absent attribute can be told apart from one written as
        /// false.
        /// </summary>
        private Nullable<bool> slicerDataField;
        private Nullable<uint> pivotCacheIdField;
        private Nullable<bool> supportSubqueryNonVisualField;
        private Nullable<bool> supportSubqueryCalcMemField;
        private Nullable<bool> supportAddCalcMemsField;
        public CT_PivotCacheDefinition_SML2009()
        {
        }
        public Nullable<bool> SlicerData
        {
            get
            {
                return this.slicerDataField;
            }
            set
            {
                this.slicerDataField = value;
            }
        }
        public Nullable<uint> PivotCacheId
        {
            get
            {
                return this.pivotCacheIdField;
            }
            set
            {
                this.pivotCacheIdField = value;
            }
        }
        public Nullable<bool> SupportSubqueryNonVisual
        {
            get
            {
                return this.supportSubqueryNonVisualField;
            }
            set
            {
                this.supportSubqueryNonVisualField = value;
            }
        }
        public Nullable<bool> SupportSubqueryCalcMem
        {
            get
            {
                return this.supportSubqueryCalcMemField;
            }
            set
            {
                this.supportSubqueryCalcMemField = value;
            }
        }
        public Nullable<bool> SupportAddCalcMems
        {
            get
            {
                return this.supportAddCalcMemsField;
            }
            set
            {
                this.supportAddCalcMemsField = value;
            }
        }    
#region Read/Write methods
        /// <summary>
        /// Each out parameter starts as null and is set only when its attribute appears, so an
        /// element with only pivotCacheId="5" gives 5 and four nulls. Names are matched ordinally
        /// and with case. Other attributes are ignored, and a repeated name keeps its last value.
        /// The output order differs from Write's parameter order.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out Nullable<bool> slicerData, out Nullable<uint> pivotCacheId, out Nullable<bool> supportSubqueryNonVisual, out Nullable<bool> supportSubqueryCalcMem, out Nullable<bool> supportAddCalcMems)
        {
            slicerData = default(Nullable<bool>);
            pivotCacheId = default(Nullable<uint>);
            supportSubqueryNonVisual = default(Nullable<bool>);
            supportSubqueryCalcMem = default(Nullable<bool>);
            supportAddCalcMems = default(Nullable<bool>);
            foreach (var item in partManager.XmlReadManager.CurrentElementAttributes)
            {
                var attributeName = item.AttributeName;
                switch (attributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "slicerData":
                        slicerData = ST_OnOff.ParseBool(item.Value);
                        break;
                    case "pivotCacheId":
                        // The value is parsed with invariant culture, so "12" gives 12. A negative
                        // value or one above 4294967295 throws OverflowException, and non-digits
                        // throw FormatException, so one bad id ends the whole read.
                        pivotCacheId = uint.Parse(item.Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "supportSubqueryNonVisual":
                        supportSubqueryNonVisual = ST_OnOff.ParseBool(item.Value);
                        break;
                    case "supportSubqueryCalcMem":
                        supportSubqueryCalcMem = ST_OnOff.ParseBool(item.Value);
                        break;
                    case "supportAddCalcMems":
                        supportAddCalcMems = ST_OnOff.ParseBool(item.Value);
                        break;
                }
            }
        }
        /// <summary>
        /// Every value parameter defaults to null, so callers can pass by name only what they have.
        /// For example, Write(pm, name, pivotCacheId: 3) writes only pivotCacheId="3". Attributes
        /// are written in the order pivotCacheId, slicerData, supportAddCalcMems,
        /// supportSubqueryCalcMem, supportSubqueryNonVisual, and the element is left open for the
        /// caller to close.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, Nullable<uint> pivotCacheId = default(Nullable<uint>), Nullable<bool> slicerData = default(Nullable<bool>), Nullable<bool> supportAddCalcMems = default(Nullable<bool>), Nullable<bool> supportSubqueryCalcMem = default(Nullable<bool>), Nullable<bool> supportSubqueryNonVisual = default(Nullable<bool>))
        {
            partManager.XmlWriteManager.WriteStartElement(elementName);
            string attrValue = null;
            string attrName = null;
            if (pivotCacheId.HasValue)
            {
                attrName = "pivotCacheId";
                attrValue = pivotCacheId.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
            // A value of false is still written through ST_OnOff.ToString, and only null leaves
            // the attribute out.
            if (slicerData.HasValue)
            {
                attrName = "slicerData";
                attrValue = ST_OnOff.ToString(slicerData.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
            if (supportAddCalcMems.HasValue)
            {
                attrName = "supportAddCalcMems";
                attrValue = ST_OnOff.ToString(supportAddCalcMems.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
            if (supportSubqueryCalcMem.HasValue)
            {
                attrName = "supportSubqueryCalcMem";
                attrValue = ST_OnOff.ToString(supportSubqueryCalcMem.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
            if (supportSubqueryNonVisual.HasValue)
            {
                attrName = "supportSubqueryNonVisual";
                attrValue = ST_OnOff.ToString(supportSubqueryNonVisual.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrValue);
            }
        }
#endregion
    }
}
