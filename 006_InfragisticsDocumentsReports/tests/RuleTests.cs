/*
 * Each test builds a report, publishes it through the JobTests helpers and inspects either the
 * extracted text or the raw PDF bytes. The checks cover table paging, AES password protection, the
 * outline count and a polygon that survives a save-and-load round trip.
 */
using System.Linq;
using System.Text;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Text;
using Xunit;

namespace Infragistics.Documents.Reports.Tests
{
    public class RuleTests
    {
        [Fact]
        public void TableRowsBreakAcrossPagesWithoutLosingRows()
        {
            var report = new Infragistics.Documents.Reports.Report.Report();
            var table = report.AddSection().AddTable();
            for (int i = 0; i < 120; i++)
            {
                var row = table.AddRow();
                row.AddCell().AddQuickText("Row" + i);
            }
            string text = JobTests.PdfToText(JobTests.Publish(report, FileFormat.PDF));
            // Trailing form feeds are trimmed first, so any feed still present must separate two
            // pages, proving the 120 rows were split across at least two pages.
            Assert.Contains("\f", text.TrimEnd('\f'));
            // Counting distinct labels requires every one of Row0 to Row119 to appear while
            // tolerating a label repeated across pages.
            Assert.Equal(120, System.Text.RegularExpressions.Regex.Matches(text, @"Row\d+").Select(m => m.Value).Distinct().Count());
        }

        [Fact]
        public void AesEncryptedPdfOpensOnlyWithPassword()
        {
            var report = JobTests.BuildReport();
            report.Preferences.PDF.Encryptor.Cipher = Infragistics.Documents.Reports.PDF.CipherType.AES;
            report.Preferences.PDF.Encryptor.Password.User = "pw";
            byte[] pdf = JobTests.Publish(report, FileFormat.PDF);
            // /AESV2 in the raw bytes confirms the AES cipher was used. Text extracted without the
            // password must not reveal the body, and "pw" must unlock it.
            Assert.Contains("/AESV2", Encoding.ASCII.GetString(pdf));
            Assert.DoesNotContain("Quarterly", JobTests.PdfToText(pdf));
            Assert.Contains("Quarterly summary", JobTests.PdfToText(pdf, "pw"));
        }

        [Fact]
        public void OutlineCountsEveryOpenBookmark()
        {
            var report = new Infragistics.Documents.Reports.Report.Report();
            var section = report.AddSection();
            foreach (var heading in new[] { TextHeading.H1, TextHeading.H2, TextHeading.H3 })
            {
                // Each pass opens one more bookmark level before its heading, so H1, H2 and H3
                // give three entries and the outline's Count must be 3.
                report.Bookmarks.AddLevel(true);
                var text = section.AddText();
                text.Heading = heading;
                text.AddContent(heading.ToString());
            }
            string pdf = Encoding.Latin1.GetString(JobTests.Publish(report, FileFormat.PDF));
            Assert.Matches(@"/Type /Outlines[^>]*/Count 3\b", pdf);
        }

        [Fact]
        public void PolygonWithNegativePointsLoadsBack()
        {
            var report = new Infragistics.Documents.Reports.Report.Report();
            var header = report.AddSection().AddHeader();
            header.Height = 60;
            var polygon = header.Shapes.AddPolygon();
            polygon.Brush = new SolidColorBrush(Colors.Red);
            polygon.Points = new[] { new Point(10, 10), new Point(60, -5), new Point(60, 40) };

            // The drawing operators must carry the points unchanged after SavedAndLoaded,
            // including the -5 y value, closed by h and filled with the even-odd rule f*.
            Assert.Contains(JobTests.PdfStreams(JobTests.Publish(JobTests.SavedAndLoaded(report), FileFormat.PDF)), content => content.Contains("10 10 m 60 -5 l 60 40 l h f*"));
        }
    }
}
