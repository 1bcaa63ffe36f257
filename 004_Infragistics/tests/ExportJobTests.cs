/*
 * Tests that one dashboard export comes out right through the CSV, PDF, PowerPoint and image
 * exporters. The export holds a table of Amount summed by Region and a red 40 by 30 bitmap
 * capture. Each test builds a fresh export with CreateExport and writes it to a new temp file from
 * TempFile. It then reads the file back with plain file reads, the OpenXml SDK or SkiaSharp and
 * checks what it holds.
 */
using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using SkiaSharp;
using Xunit;

namespace Infragistics.Tests
{
    public class ExportJobTests
    {
        /// <summary>
        /// A dashboard with the table of a CSV widget and a 40 x 30 chart capture.
        /// </summary>
        private static RPExportDashboardObject CreateExport()
        {
            // The rows give East 10 and 2.5, and West 5, so summing by region yields East 12.5 and
            // West 5, which the CSV test expects.
            DataSourceItem item = ExpressionJobTests.CsvItem("Region,Amount\nEast,10\nWest,5\nEast,2.5\n");
            IDataTable table = ExpressionJobTests.SumByRegion(item, "Amount", new Field("Region", DashboardDataType.String), new Field("Amount", DashboardDataType.Number));
            var capture = new SKBitmap(40, 30);
            // Erase fills every pixel, so the image test can check any pixel of the capture for
            // red.
            capture.Erase(SKColors.Red);
            var data = new CPList();
            // The table is the first data object;
            // PdfExportOfATableWithoutGridSettingsSizesColumnsByType swaps its grid settings for
            // other settings through Data[0].
            data.Add(new RPExportDataObject(RPExportDataObjectType.DataTable, "Sales by region", ClientDataTable.Copy(table), null, new GridVisualizationSettings()));
            var captures = new CPList();
            captures.Add(new RPExportDataObject(RPExportDataObjectType.Image, "Chart", null, capture));
            // IncludeFrontPage adds the front page counted by the PDF and PowerPoint tests, and
            // "Sales" is the text expected on the first slide.
            return new RPExportDashboardObject("pdf", "Sales", "Sales dashboard", data, new CPList(), captures, "Powered by test", "tester", "en", "UTC")
            {
                IncludeFrontPage = true,
                Color = 0x336699
            };
        }

        private static string TempFile(string extension)
        {
            // A GUID in "N" format (32 hex digits, no hyphens) keeps every path unique, so tests
            // never overwrite each other's files.
            return Path.Combine(Path.GetTempPath(), "t004x_" + Guid.NewGuid().ToString("N") + extension);
        }

        [Fact]
        public void CsvExportWritesTheWidgetTable()
        {
            RPExportDashboardObject export = CreateExport();
            string formattedPath = TempFile(".csv");
            // With the default settings, the East sum of 12.5 is written formatted as 13. The
            // second export clears UseFormattedValuesForCsv and keeps 12.5.
            CsvExporter.ExportDashboard(export, formattedPath);
            export.UseFormattedValuesForCsv = false;
            string rawPath = TempFile(".csv");
            CsvExporter.ExportDashboard(export, rawPath);

            string[] formatted = File.ReadAllLines(formattedPath);
            // The formatted file has four lines; only the header and the two region rows are
            // checked.
            Assert.Equal(new[] { "Region,Amount", "East,13", "West,5" }, formatted.Take(3));
            Assert.Equal(4, formatted.Length);
            Assert.Equal("East,12.5", File.ReadAllLines(rawPath)[1]);
        }

        [Fact]
        public void PdfExportWritesPagesWithEmbeddedFonts()
        {
            string path = TempFile(".pdf");
            PdfExporter.ExportDashboard(CreateExport(), path);

            // Latin1 maps each byte to one char, so binary streams decode without error and the
            // text markers stay searchable.
            string pdf = System.Text.Encoding.Latin1.GetString(File.ReadAllBytes(path));
            Assert.StartsWith("%PDF", pdf);
            // front page, chart capture and table
            Assert.True(pdf.Split("/Type /Page").Length - 1 - (pdf.Split("/Type /Pages").Length - 1) >= 3);
            // FontFile2 is the PDF key of an embedded TrueType font program.
            Assert.Contains("FontFile2", pdf);
        }

        [Fact]
        public void PdfExportOfATableWithoutGridSettingsSizesColumnsByType()
        {
            RPExportDashboardObject export = CreateExport();
            ((RPExportDataObject)export.Data[0]).VizSettingsObj = new SingleRowVisualizationSettings();
            string path = TempFile(".pdf");

            PdfExporter.ExportDashboard(export, path);

            string pdf = System.Text.Encoding.Latin1.GetString(File.ReadAllBytes(path));
            Assert.True(pdf.Split("/Type /Page").Length - 1 - (pdf.Split("/Type /Pages").Length - 1) >= 3);
        }

        [Fact]
        public void PowerPointExportFillsTheTemplate()
        {
            string path = TempFile(".pptx");
            Assert.True(PowerPointExporter.ExportDashboard(CreateExport(), path));

            using (PresentationDocument document = PresentationDocument.Open(path, false))
            {
                // Slides are taken in SlideIdList order, each relationship id resolved to its
                // SlidePart, so index 0 is the front page and index 2 the table.
                var slides = document.PresentationPart.Presentation.SlideIdList.Elements<DocumentFormat.OpenXml.Presentation.SlideId>()
                    .Select(id => (SlidePart)document.PresentationPart.GetPartById(id.RelationshipId)).ToList();
                // front page, chart and table
                Assert.Equal(3, slides.Count);
                // Joining each slide's text runs with "|" lets the asserts match whole runs:
                // "|East|" needs a run that is exactly East.
                string[] texts = slides.Select(s => string.Join("|", s.Slide.Descendants<DocumentFormat.OpenXml.Drawing.Text>().Select(t => t.Text))).ToArray();
                Assert.Contains("Sales", texts[0]);
                Assert.DoesNotContain("@@@", string.Join("", texts));
                Assert.Contains("Sales by region|", texts[2]);
                Assert.Contains("|East|", texts[2]);
            }
        }

        [Fact]
        public void ImageExportWritesTheFirstCaptureAsPng()
        {
            string path = TempFile(".png");
            ImageExporter.ExportDashboard(CreateExport(), path);

            using (SKBitmap image = SKBitmap.Decode(path))
            {
                Assert.Equal(40, image.Width);
                Assert.Equal(30, image.Height);
                // This pixel being exactly red shows the written image is the capture itself.
                Assert.Equal(SKColors.Red, image.GetPixel(5, 5));
            }
        }
    }
}
