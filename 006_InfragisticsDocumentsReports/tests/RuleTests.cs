using System.Linq;
using System.Text;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report;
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
            Assert.Contains("\f", text.TrimEnd('\f'));
            Assert.Equal(120, System.Text.RegularExpressions.Regex.Matches(text, @"Row\d+").Select(m => m.Value).Distinct().Count());
        }

        [Fact]
        public void AesEncryptedPdfOpensOnlyWithPassword()
        {
            var report = JobTests.BuildReport();
            report.Preferences.PDF.Encryptor.Cipher = Infragistics.Documents.Reports.PDF.CipherType.AES;
            report.Preferences.PDF.Encryptor.Password.User = "pw";
            byte[] pdf = JobTests.Publish(report, FileFormat.PDF);
            Assert.Contains("/AESV2", Encoding.ASCII.GetString(pdf));
            Assert.DoesNotContain("Quarterly", JobTests.PdfToText(pdf));
            Assert.Contains("Quarterly summary", JobTests.PdfToText(pdf, "pw"));
        }
    }
}
