/*
 * Five page number styles; Decimal is 0 and so the default.
 */
using System;
namespace Infragistics.Documents.Reports.Report
{
    public enum PageNumberFormat
    {
        Decimal,
        SmallLetters,
        BigLetters,
        SmallRoman,
        BigRoman
    }
}
