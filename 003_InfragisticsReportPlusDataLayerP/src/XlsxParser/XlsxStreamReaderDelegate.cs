/*
 * Callbacks that XlsxSheetPushParser drives while streaming a sheet: row start, each cell with its
 * value, type and style index, row end and sheet end.
 */
using System;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser
{
    public interface XlsxStreamReaderDelegate
    {
        void DidStartSheet(String sheetName, XlsxBiDimRange dimension);
        void DidStartRow(int sheetRow);
        void DidFindCell(int sheetCol, Object value, XlsxCellType cellType, int styleIndex);
        void DidEndRow(int row);
        void DidEndSheet(String sheetName);
    }
}
