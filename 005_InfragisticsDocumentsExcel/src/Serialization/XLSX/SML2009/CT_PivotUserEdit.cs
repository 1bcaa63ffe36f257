namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.Excel.Serialization.XLSX;
    using ST_Incomplete = Infragistics.Documents.OfficeOpenXml.Core.Incomplete;
    using Common = Infragistics.Documents.Excel.Serialization.Common;
    using XLSX_Common = Infragistics.Documents.Excel.Serialization.XLSX.Common;
    using SML = Infragistics.Documents.Excel.Serialization.XLSX.SML;
    using SML2009 = Infragistics.Documents.Excel.Serialization.XLSX.SML2009;
    using CustPro = Infragistics.Documents.Excel.Serialization.XLSX.SML2006;
    using VML = Infragistics.Documents.Excel.Serialization.XLSX.VML;
    using DrawingML2006Main = Infragistics.Documents.Excel.Serialization.XLSX.DrawingML.Main2006;
    using RichText = Infragistics.Documents.Excel.Serialization.XLSX.DrawingML.WordprocessingML2006.RichText;

    /// <summary>
    /// Holds one user edit item typed as object, so the concrete kind of edit has to be checked by
    /// whoever reads it.
    /// </summary>
    internal class CT_PivotUserEdit
    {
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
