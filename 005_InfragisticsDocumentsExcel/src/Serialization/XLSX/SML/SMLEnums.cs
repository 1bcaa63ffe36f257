/*
 * Enumerations for SpreadsheetML simple types with schema-spelled members; each counts from 0, so
 * its first member is the default.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
    internal enum ST_Type
    {
        none,
        all,
        row,
        column,
    }

    internal enum ST_Axis
    {
        axisRow,
        axisCol,
        axisPage,
        axisValues,
    }

    internal enum ST_DdeValueType
    {
        /// <summary>
        /// nil is 0, so an unset value type reads as nil.
        /// </summary>
        nil,
        b,
        n,
        e,
        str,
    }

    internal enum ST_PivotAreaType
    {
        none,
        normal,
        data,
        all,
        origin,
        button,
        topRight,
    }

    internal enum ST_Scope
    {
        selection,
        data,
        field,
    }
}
