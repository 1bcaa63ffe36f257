/*
 * Escher record that also carries a settable uint shape id.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords;

internal interface ICalloutRule : IEscherRecord
{
    uint ShapeId { get; set; }
}
