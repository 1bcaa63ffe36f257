/*
 * Pairs an edited pivot value's text with its ST_PivotEditValueType and has no Read or Write of
 * its own. Both fields start at their defaults until set: null for Value and the enum's zero value
 * for ValueType.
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

    internal class CT_PivotEditValue
    {
        private ST_PivotEditValueType valueTypeField;
        /// <summary>
        /// Kept as raw text, and nothing here converts it according to ValueType.
        /// </summary>
        private string valueField;
        public ST_PivotEditValueType ValueType
        {
            get
            {
                return this.valueTypeField;
            }
            set
            {
                this.valueTypeField = value;
            }
        }
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
}
