/*
 * PDF info settings: an AuthorType choice and a ShowCreator flag.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Preferences.PDF
{
    public interface IPdfInfo
    {
        AuthorType AuthorType { get; set; }
        Boolean ShowCreator { get; set; }
    }
}
