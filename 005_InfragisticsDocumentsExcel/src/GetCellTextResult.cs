/*
 * Holds the text produced for a cell plus details of how it was formatted, with properties that
 * test whether a date or a number section was used. The text-only constructor sets NumericValue to
 * NaN, FormattedAs to Text and PaddingStart to -1. A default-initialized struct instead has 0 in
 * NumericValue and PaddingStart, so it does not match one built by the constructor.
 */
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel
{
    struct GetCellTextResult
    {
        public string Text;
        public double NumericValue;
        public ValueFormatter.SectionType FormattedAs;
        public string Color;
        public ValueFormatterFlags Flags;
        public int PaddingStart;
        public int PaddingLength;
        public string MeasureText;
        

        public GetCellTextResult(string text)
        {
            Text = text;
            NumericValue = double.NaN;
            FormattedAs = ValueFormatter.SectionType.Text;
            Color = null;
            Flags = ValueFormatterFlags.None;
            PaddingStart = -1;
            PaddingLength = 0;
            MeasureText = null;
        }

        internal bool IsFormattedAsDate
        {
            get { return FormattedAs == ValueFormatter.SectionType.Date; }
        }

        internal bool IsFormattedAsNumber
        {
            get { return FormattedAs == ValueFormatter.SectionType.Number; }
        }

      
    }
}
