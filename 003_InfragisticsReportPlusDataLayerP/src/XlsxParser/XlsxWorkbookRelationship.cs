/*
 * Plain holder for one workbook relationship entry: its Id, Type and Target strings, all settable.
 */
using System;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser
{
    public class XlsxWorkbookRelationship
    {
        public String Id { get; set; }
        public String Type { get; set; }
        public String Target { get; set; }

        public XlsxWorkbookRelationship()
        {
        }
    }
}
