/*
 * Plain holder for three settable strings: delimiter, date format and encoding.
 */
namespace Infragistics.ReportPlus.DataLayer.Providers.Csv
{
    public class CsvParserSettings
    {
        public string Delimiter { get; set; }
        public string DateFormat { get; set; }
        public string Encoding { get; set; }
    }
}
