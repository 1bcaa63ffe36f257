/*
 * Wraps one child of a pivot user edit in an Item typed as object and has no Read or Write
 * methods.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using Common = Infragistics.Documents.Excel.Serialization.Common;
    using SML = Infragistics.Documents.Excel.Serialization.XLSX.SML;
    using SML2009 = Infragistics.Documents.Excel.Serialization.XLSX.SML2009;

    internal class CT_PivotUserEdit
    {
        /// <summary>
        /// Typed as object, so any value can be stored, and readers must check its runtime type
        /// before they use it.
        /// </summary>
        private object itemField;
        public object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }
    }
}
