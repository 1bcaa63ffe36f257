/*
 * Creates a chart deserializer bound to the workbook reached through the given part manager's
 * document manager.
 */
using Infragistics.Documents.Excel.Serialization.Excel2007;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal partial class ChartExDeserializer
    {
        public ChartExDeserializer(XLSX.PartManagers.ObjectModelChartExPartManager partManager)
        {
            // A null partManager or ExcelDocumentManager throws NullReferenceException here.
            this.Workbook = partManager.ExcelDocumentManager.Workbook;
        }
    }
}
