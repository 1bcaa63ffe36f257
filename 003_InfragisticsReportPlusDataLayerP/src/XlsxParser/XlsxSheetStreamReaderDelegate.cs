/*
 * Receives a sheet's dimension and then whole rows as object arrays with their index.
 */
using System;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser
{
    public interface XlsxSheetStreamReaderDelegate
    {
        void DidStartSheet(XlsxBiDimRange dimension);
        void DidFindRow(int rowIndex, Object[] rowData);
    }
}
