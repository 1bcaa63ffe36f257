/*
 * Builds reports through the public report API, publishes them as PDF, XPS and plain text, and
 * checks what comes out. PDF output is read back in two ways: the external pdftotext command runs
 * on a temporary file, and the raw content streams are inflated. XPS output is opened as a zip
 * package and its page XML is parsed. Other tests feed hand-built WMF and RTF input to the
 * metafile and RTF readers, and round-trip reports through report XML save and load. Several tests
 * need the DejaVu font files at fixed Linux paths.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Report.Text;
using Xunit;

namespace Infragistics.Documents.Reports.Tests
{
    public class JobTests
    {
        internal const string DejaVu = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";

        /// <summary>
        /// A report with text in a TTF font, a table, a grid and an image.
        /// </summary>
        internal static Infragistics.Documents.Reports.Report.Report BuildReport()
        {
            var report = new Infragistics.Documents.Reports.Report.Report();
            ISection section = report.AddSection();

            // The 14-point DejaVu font is the one whose name must appear in the raw PDF and whose
            // .odttf part must appear in the XPS package.
            var font = new Font("DejaVu Sans", 14, FontStyle.Regular, DejaVu);
            IText text = section.AddText();
            text.Style = new Style(font, new SolidColorBrush(Colors.Black));
            text.AddContent("Quarterly summary");

            // The table gets no column widths, while the grid below gives each of its two columns
            // a fixed width of 150.
            var table = section.AddTable();
            table.Borders = new Borders(new Pen(Colors.Black, 1));
            var row = table.AddRow();
            row.AddCell().AddQuickText("TableLeft");
            row.AddCell().AddQuickText("TableRight");

            var grid = section.AddGrid();
            grid.Borders = new Borders(new Pen(Colors.Blue, 1));
            grid.AddColumn().Width = new FixedWidth(150);
            grid.AddColumn().Width = new FixedWidth(150);
            var gridRow = grid.AddRow();
            gridRow.AddCell().AddQuickText("GridAlpha");
            gridRow.AddCell().AddQuickText("GridBeta");

            // 8 by 8 pixels at 3 bytes each is 192 bytes, filled as R=200, G=30, B=30 per pixel.
            // The image produces the PDF image XObject and the XPS image resource that the format
            // tests look for.
            var pixels = new byte[8 * 8 * 3];
            for (int i = 0; i < pixels.Length; i += 3) { pixels[i] = 200; pixels[i + 1] = 30; pixels[i + 2] = 30; }
            section.AddImage(new Image(8, 8, pixels));
            return report;
        }

        /// <summary>
        /// Writes the PDF to a temporary file and runs pdftotext on it. The final "-" argument
        /// sends the extracted text to standard output. "-upw" passes a user password for encrypted
        /// files.
        /// </summary>
        internal static string PdfToText(byte[] pdf, string password = null)
        {
            string path = System.IO.Path.GetTempFileName();
            File.WriteAllBytes(path, pdf);
            var info = new ProcessStartInfo("pdftotext") { RedirectStandardOutput = true, RedirectStandardError = true };
            if (password != null) { info.ArgumentList.Add("-upw"); info.ArgumentList.Add(password); }
            info.ArgumentList.Add(path);
            info.ArgumentList.Add("-");
            using (var process = Process.Start(info))
            {
                // Standard output is read to the end before WaitForExit, so the child process
                // cannot block on a full pipe while the test waits for it to exit.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                File.Delete(path);
                return output;
            }
        }

        /// <summary>
        /// The PDF's streams, inflated.
        /// </summary>
        internal static System.Collections.Generic.IEnumerable<string> PdfStreams(byte[] pdf)
        {
            // Latin1 maps each byte to one char and back, so binary stream bodies survive the
            // string round trip. The lazy group with Singleline takes each body up to the first
            // "endstream" that follows it, across line breaks.
            foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(Encoding.Latin1.GetString(pdf), @"stream\r?\n(.*?)\r?\nendstream", System.Text.RegularExpressions.RegexOptions.Singleline))
            {
                var inflated = new MemoryStream();
                // Each body is inflated as zlib data. A matched stream that is not zlib-compressed
                // makes ZLibStream throw, which ends the enumeration with that exception.
                new ZLibStream(new MemoryStream(Encoding.Latin1.GetBytes(m.Groups[1].Value)), CompressionMode.Decompress).CopyTo(inflated);
                yield return Encoding.Latin1.GetString(inflated.ToArray());
            }
        }

        /// <summary>
        /// ToArray copies the whole buffer whatever the stream position is after publishing, so no
        /// rewind is needed.
        /// </summary>
        internal static byte[] Publish(Infragistics.Documents.Reports.Report.Report report, FileFormat format)
        {
            var stream = new MemoryStream();
            report.Publish(stream, format);
            return stream.ToArray();
        }

        [Fact]
        public void ReportWithTextTableGridImageAndFontPublishesPdf()
        {
            byte[] pdf = Publish(BuildReport(), FileFormat.PDF);
            string text = PdfToText(pdf);
            Assert.Contains("Quarterly summary", text);
            Assert.Contains("TableLeft", text);
            Assert.Contains("GridBeta", text);
            string raw = System.Text.Encoding.ASCII.GetString(pdf);
            // Replace turns the spelling with no space into the spaced one, so the check passes
            // whichever spacing the writer uses for the image subtype.
            Assert.Contains("/Subtype /Image", raw.Replace("/Subtype/Image", "/Subtype /Image"));
            Assert.Contains("DejaVu", raw);
        }

        [Fact]
        public void SameReportPublishesXps()
        {
            byte[] xps = Publish(BuildReport(), FileFormat.XPS);
            using (var zip = new ZipArchive(new MemoryStream(xps)))
            {
                // Only the first fixed page part is checked, and this report's text is expected to
                // be on it.
                var page = zip.Entries.First(e => e.FullName.EndsWith(".fpage"));
                string xml = new StreamReader(page.Open()).ReadToEnd();
                Assert.Contains("Quarterly summary", xml);
                Assert.Contains("GridBeta", xml);
                // Both the font and the image have to be written as separate parts under the first
                // document's resource folders.
                Assert.Contains(zip.Entries, e => e.FullName.StartsWith("Documents/1/Resources/Fonts/") && e.FullName.EndsWith(".odttf"));
                Assert.Contains(zip.Entries, e => e.FullName.StartsWith("Documents/1/Resources/Images/"));
            }
        }

        [Fact]
        public void SameReportPublishesPlainText()
        {
            // The plain text output lists the document information, then the text elements;
            // a line break starts a line of its own.
            var report = BuildReport();
            // A second section is added after the built report, so its lines come after the first
            // section's text.
            IText broken = report.AddSection().AddText();
            broken.AddContent("First line");
            broken.AddLineBreak();
            broken.AddContent("Second line");
            string text = Encoding.UTF8.GetString(Publish(report, FileFormat.PlainText));
            Assert.StartsWith("Title : ", text);
            Assert.Contains("Quarterly summary", text);
            // Splitting on '\n' and trimming '\r' accepts either line ending. Assert.Contains on
            // the array needs a whole-line match, so each part of the broken text has to stand
            // alone on its own line.
            var lines = text.Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
            Assert.Contains("First line", lines);
            Assert.Contains("Second line", lines);
        }

        /// <summary>
        /// The report saved as report XML and loaded into a new report.
        /// </summary>
        internal static Infragistics.Documents.Reports.Report.Report SavedAndLoaded(Infragistics.Documents.Reports.Report.Report report)
        {
            var saved = new MemoryStream();
            // After Save the stream position is at the end, so the bytes are copied into a fresh
            // stream that Load reads from its start.
            report.Save(saved);
            var loaded = new Infragistics.Documents.Reports.Report.Report();
            loaded.Load(new MemoryStream(saved.ToArray()));
            return loaded;
        }

        [Fact]
        public void ReportSavedAsXmlLoadsBack()
        {
            string text = PdfToText(Publish(SavedAndLoaded(BuildReport()), FileFormat.PDF));
            Assert.Contains("Quarterly summary", text);
            Assert.Contains("TableLeft", text);
            Assert.Contains("GridBeta", text);
        }

        [Fact]
        public void ReportWithFilledShapeWithoutPenSavesAndLoadsBack()
        {
            var report = new Infragistics.Documents.Reports.Report.Report();
            ISection section = report.AddSection();
            ISectionHeader header = section.AddHeader();
            header.Height = 60;
            // The rectangle gets a brush but no pen, which is the case the save and load path has
            // to keep.
            var rectangle = header.Shapes.AddRectangle();
            rectangle.Brush = new SolidColorBrush(Colors.Red);
            rectangle.Width = 200;
            rectangle.Height = 40;
            section.AddText().AddContent("Body");

            byte[] pdf = Publish(SavedAndLoaded(report), FileFormat.PDF);
            Assert.Contains("Body", PdfToText(pdf));
            // In PDF operators, "1 0 0 rg" sets the fill colour to red, the four points trace the
            // 200 by 40 rectangle, and "f*" fills with the even-odd rule. No stroke operator
            // follows, because the shape has no pen.
            Assert.Contains(PdfStreams(pdf), content => content.Contains("1 0 0 rg 0 0 m 200 0 l 200 40 l 0 40 l h f*"));
        }

        [Fact]
        public void RichHtmlTextKeepsWordsAndDropsTags()
        {
            var report = new Infragistics.Documents.Reports.Report.Report();
            IText text = report.AddSection().AddText();
            text.AddRichContent("<b>Bold</b> words and <i>italic</i> words<br/>second line");
            string pdf = PdfToText(Publish(report, FileFormat.PDF));
            // The tags have to go while the spaces between the tags and the words stay, so the
            // words read as one phrase.
            Assert.Contains("Bold words and italic words", pdf);
            Assert.Contains("second line", pdf);
            Assert.DoesNotContain("<b>", pdf);
        }

        [Fact]
        public void WmfMetafileIsDrawnInReport()
        {
            var report = new Infragistics.Documents.Reports.Report.Report();
            report.AddSection().AddMetafile(new Metafile(new MemoryStream(WmfWithRectangleAndText("MetaText"))));
            byte[] pdf = Publish(report, FileFormat.PDF);
            // The TEXTOUT record's string has to reach the PDF as extractable text, not only as
            // drawn shapes.
            Assert.Contains("MetaText", PdfToText(pdf));
        }

        [Fact]
        public void WmfRecordsAfterARestoreWithNothingSavedAreDrawn()
        {
            var report = new Infragistics.Documents.Reports.Report.Report();
            // Here the metafile restores a device context state that was never saved. The records
            // after the restore still have to be drawn.
            report.AddSection().AddMetafile(new Metafile(new MemoryStream(WmfWithRectangleAndText("MetaText", true))));
            Assert.Contains("MetaText", PdfToText(Publish(report, FileFormat.PDF)));
        }

        [Fact]
        public void MonospacedTtfFontIsMarkedFixedPitchInPdf()
        {
            var report = new Infragistics.Documents.Reports.Report.Report();
            IText text = report.AddSection().AddText();
            text.Style = new Style(new Font("DejaVu Sans Mono", 12, FontStyle.Regular, "/usr/share/fonts/truetype/dejavu/DejaVuSansMono.ttf"), Brushes.Black);
            text.AddContent("Mono");
            string raw = Encoding.ASCII.GetString(Publish(report, FileFormat.PDF));
            // Font descriptor flag 33 is 1 (fixed pitch) plus 32 (nonsymbolic). "\s*" allows a
            // missing space, and "\b" keeps values such as 330 from matching.
            Assert.Matches(@"/Flags\s*33\b", raw);
        }

        [Fact]
        public void CloneOfTheSealedGlassBrushTakesNewColourStops()
        {
            var glass = LinearGradientBrush.CreateGlassBrush(Colors.Red, Colors.Blue, GlassGradientStyle.GlassTop20);
            // The glass brush starts with four blend stops. Adding one to the clone must give
            // five, while the original keeps four, so the clone's Blend has to be a separate
            // collection.
            var copy = (LinearGradientBrush)glass.Clone();
            copy.Blend.Add(Colors.Green, 0.5f);
            Assert.Equal(5, copy.Blend.Count);
            Assert.Equal(4, glass.Blend.Count);
        }

        [Fact]
        public void PdfEncryptedWithUserPasswordNeedsIt()
        {
            var report = BuildReport();
            report.Preferences.PDF.Encryptor.Password.User = "secret";
            byte[] pdf = Publish(report, FileFormat.PDF);
            Assert.Contains("/Encrypt", Encoding.ASCII.GetString(pdf));
            Assert.DoesNotContain("Quarterly", PdfToText(pdf));
            Assert.Contains("Quarterly summary", PdfToText(pdf, "secret"));
        }

        [Fact]
        public void RtfReaderReportsTextAndKeywords()
        {
            // The colour table opens with an empty entry, so red is entry 1. "\b0  RTF" has two
            // spaces: the first ends the keyword, and the second is text.
            string rtf = @"{\rtf1\ansi{\fonttbl{\f0\froman Times;}}{\colortbl;\red255\green0\blue0;}\f0\fs24 Hello \b bold\b0  RTF\par}";
            var callback = new RtfCollector();
            var reader = new Infragistics.Documents.Reports.RTF.Reader(new MemoryStream(Encoding.ASCII.GetBytes(rtf)), callback);
            reader.Read();
            Assert.True(callback.Started && callback.Ended);
            // Each keyword swallows its one delimiting space, which gives "Hello bold RTF". The
            // "\par" adds a '|' after it.
            Assert.Contains("Hello bold RTF", callback.Text.ToString());
            Assert.Equal("Times", reader.Fonts[0].Name.Trim());
            Assert.Equal(255, reader.Colors[1].R);
        }

        [Fact]
        public void RtfReaderDoesNotTakeAnotherReadersParameter()
        {
            Infragistics.Documents.Reports.RTF.Reader reader = null;
            // The first document gives \red the parameter 255. The second uses \red with no
            // parameter.
            foreach (string rtf in new[] { @"{\rtf1{\colortbl;\red255;}}", @"{\rtf1{\colortbl;\red;}}" })
            {
                reader = new Infragistics.Documents.Reports.RTF.Reader(new MemoryStream(Encoding.ASCII.GetBytes(rtf)), new RtfCollector());
                reader.Read();
            }
            // Only the last reader is checked. Its red value must be 0, so a keyword without a
            // parameter must not pick up 255 from the earlier reader.
            Assert.Equal(0, reader.Colors[1].R);
        }

        [Fact]
        public void LinksAreasTocResetSaveAndRtfCodePagesWork()
        {
            var report = new Infragistics.Documents.Reports.Report.Report();
            ISection section = report.AddSection();
            var rectangle = section.AddHeader().Shapes.AddRectangle();
            rectangle.Pen = new Pen(Colors.Black, 1);
            rectangle.Width = 50;
            rectangle.Height = 10;
            section.AddTOC().AddLevel().Leader = LeaderFormat.Dots;
            section.AddText().AddContent("Link", new Hyperlink("https://example.com/page"));
            section.AddQuickText("Quick line");
            section.AddText().AddContent("Hidden body text");
            section.AddPageBreak();
            IText heading = section.AddText();
            heading.Heading = TextHeading.H1;
            heading.AddContent("Chapter One");

            // XPS pages are well-formed, and every link area (the TOC page number's too) lies on the 612 pt page.
            using (var zip = new ZipArchive(new MemoryStream(Publish(report, FileFormat.XPS))))
            {
                foreach (var page in zip.Entries.Where(e => e.FullName.EndsWith(".fpage")))
                {
                    var xml = System.Xml.Linq.XDocument.Load(page.Open());
                    foreach (var link in xml.Descendants().Where(e => e.Attribute("FixedPage.NavigateUri") != null))
                    {
                        // The path data is split on spaces and on M, L and Z, and tokens ending in
                        // a comma are taken as x values. This fits data that writes each point as
                        // x, a comma, then a space and y.
                        var xs = link.Attribute("Data").Value.Split(' ', 'M', 'L', 'Z').Where(v => v.EndsWith(",")).Select(v => float.Parse(v.TrimEnd(','), System.Globalization.CultureInfo.InvariantCulture));
                        // The largest x of each link area is compared with the 612 page width, and
                        // the element is printed if the check fails.
                        Assert.True(xs.Max() <= 612, link.ToString());
                    }
                }
            }

            // Areas clip their content: no path of the PDF pages is filled.
            foreach (string content in PdfStreams(Publish(report, FileFormat.PDF)))
            {
                // Only content streams that show text with Tj are checked. The pattern catches the
                // fill operators f, b and B, with or without a star, when no letter comes before
                // them, so operators such as Tf do not match.
                if (content.Contains(" Tj"))
                    Assert.DoesNotMatch(@"(?<![A-Za-z])[fbB]\*?\s", content);
            }

            section.AddText().AddContent("More");
            // Content is added after a publish and then Reset is called. The next publish must
            // include "More" and show the heading exactly twice: once as the TOC entry and once as
            // the heading itself.
            report.Reset();
            string text = PdfToText(Publish(report, FileFormat.PDF));
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(text, "Chapter One").Count);
            Assert.Contains("More", text);

            // Saving after publishing and resetting only has to finish without throwing.
            report.Save(new MemoryStream());

            // "\ansicpg1252" selects code page 1252, where the escaped byte 0xE9 is é, so the text
            // reads "café".
            string rtf = @"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl{\f0\fswiss\fcharset0 Arial;}}\f0 caf\'e9}";
            Assert.Equal("café", RtfText(rtf));
        }

        [Fact]
        public void RtfHeaderAndFootnoteParagraphsDoNotReachTheCallback()
        {
            // Paragraphs inside the header and footnote groups must give neither text nor a '|',
            // which leaves Body, its "\par" and End.
            string rtf = @"{\rtf1\ansi{\header\pard Head\par}Body\par{\footnote\pard Note\par}End}";
            Assert.Equal("Body|End", RtfText(rtf));
        }

        [Fact]
        public void RtfCodePageComesBackAfterAGroupInAnotherCharset()
        {
            // Font f1 has charset 204, read as code page 1251, where 0xE9 is й. When the group
            // closes, f0 applies again with code page 1252, where the same byte is é.
            string rtf = @"{\rtf1\ansi\deff0{\fonttbl{\f0\fcharset0 Arial;}{\f1\fcharset204 Cyr;}}\f0 {\f1 \'e9}caf\'e9}";
            Assert.Equal("йcafé", RtfText(rtf));
        }

        /// <summary>
        /// Reads the RTF and returns its text, with | for each paragraph mark.
        /// </summary>
        private static string RtfText(string rtf)
        {
            var callback = new RtfCollector();
            new Infragistics.Documents.Reports.RTF.Reader(new MemoryStream(Encoding.ASCII.GetBytes(rtf)), callback).Read();
            return callback.Text.ToString();
        }

        /// <summary>
        /// Collects every character and marks each paragraph keyword with '|'. Start and end are
        /// recorded as flags, and info and images are ignored.
        /// </summary>
        private class RtfCollector : Infragistics.Documents.Reports.RTF.ICallback
        {
            public readonly StringBuilder Text = new StringBuilder();
            public bool Started, Ended;
            public void OnStart() { Started = true; }
            public void OnChar(char ch) { Text.Append(ch); }
            public void OnKeyword(Infragistics.Documents.Reports.RTF.Keyword keyword) { if (keyword.Symbol == Infragistics.Documents.Reports.RTF.Defs.Symbols.PAR) Text.Append('|'); }
            public void OnInfo(Infragistics.Documents.Reports.RTF.Info info) { }
            public void OnImage(Image image, int width, int height) { }
            public void OnEnd() { Ended = true; }
        }

        /// <summary>
        /// A placeable WMF (one inch = 1440 units, 2 x 1 inch) with a red rectangle and a text.
        /// </summary>
        internal static byte[] WmfWithRectangleAndText(string text, bool restoreFirst = false)
        {
            var body = new MemoryStream();
            var w = new BinaryWriter(body);
            // Each record is its size in 16-bit words, written as a 4-byte int, then the function
            // number and the arguments. The 3 counts the two words of the size and one of the
            // function. For example, SELECTOBJECT with one argument is 4 words, or 8 bytes.
            void Record(short function, params short[] args)
            {
                w.Write(3 + args.Length);
                w.Write(function);
                foreach (short a in args) w.Write(a);
            }
            // WMF stores the arguments in reverse order, so this is height 1440 and width 2880,
            // matching the 2 by 1 inch bounding box written below.
            Record(0x020C, 1440, 2880);             // SETWINDOWEXT
            Record(0x020B, 0, 0);                   // SETWINDOWORG
            // An argument of -1 asks to restore the state saved just before, and nothing has been
            // saved at this point.
            if (restoreFirst) Record(0x0127, -1);   // RESTOREDC with no saved state
            // Arguments are style 0, the colour as two words (0x00FF and 0x0000, which read back
            // as R=255, G=0, B=0), and hatch 0. This matches the order in which the brush loader
            // reads style, colour and hatch.
            Record(0x02FC, 0, 0x00FF, 0x0000, 0);   // CREATEBRUSHINDIRECT solid red
            // Index 0 selects the brush just created, the first object in the metafile's object
            // table.
            Record(0x012D, 0);                      // SELECTOBJECT
            Record(0x041B, 700, 1400, 100, 100);    // RECTANGLE bottom right top left
            // Odd-length text is padded with a space so the characters fill whole 16-bit words.
            // The length argument still holds the unpadded count.
            byte[] chars = Encoding.ASCII.GetBytes(text.Length % 2 == 0 ? text : text + " ");
            // The arguments are the length, the packed characters, then y and x.
            var textArgs = new short[1 + chars.Length / 2 + 2];
            textArgs[0] = (short)text.Length;
            // Two ASCII bytes go into each word, low byte first, so "Me" becomes 'M' | 'e' << 8.
            for (int i = 0; i < chars.Length / 2; i++) textArgs[1 + i] = (short)(chars[2 * i] | (chars[2 * i + 1] << 8));
            textArgs[textArgs.Length - 2] = 1000;   // y
            textArgs[textArgs.Length - 1] = 200;    // x
            Record(0x0521, textArgs);               // TEXTOUT
            Record(0x0000);                         // EOF
            w.Flush();

            var file = new MemoryStream();
            var f = new BinaryWriter(file);
            // The placeable header comes before the standard header and is not counted in the size
            // written below.
            f.Write(0x9AC6CDD7u); f.Write((short)0);
            // The bounding box runs from 0,0 to 2880,1440 units, followed by 1440 units per inch.
            f.Write((short)0); f.Write((short)0); f.Write((short)2880); f.Write((short)1440);
            f.Write((short)1440); f.Write(0);
            f.Write((short)0);                      // checksum (not checked)
            // Standard header: type 1, a header size of 9 words, and version 0x300.
            f.Write((short)1); f.Write((short)9); f.Write((short)0x300);
            // The file size is in words: an 18-byte header plus the records. For "MetaText" the
            // records take 82 bytes, so the size is (18 + 82) / 2 = 50. One object is declared,
            // for the brush.
            f.Write((int)((18 + body.Length) / 2)); f.Write((short)1); f.Write(0); f.Write((short)0);
            f.Write(body.ToArray());
            f.Flush();
            return file.ToArray();
        }

        /// <summary>
        /// Publishes as PDF, failing instead of waiting for ever when layout does not end.
        /// </summary>
        internal static string PublishedText(Infragistics.Documents.Reports.Report.Report report)
        {
            // If the 30 seconds run out, the assertion fails, but the publishing task cannot be
            // stopped and keeps running in the background.
            var publish = System.Threading.Tasks.Task.Run(() => Publish(report, FileFormat.PDF));
            Assert.True(publish.Wait(TimeSpan.FromSeconds(30)), "layout does not end");
            return PdfToText(publish.Result);
        }

        [Fact]
        public void SiteOnExplicitPageIsPlaced()
        {
            var report = new Infragistics.Documents.Reports.Report.Report();
            ISection section = report.AddSection();
            // The explicit Letter page holds a site at 20,20, and the text sits at 10,10 inside
            // that site.
            section.AddPage(PageSizes.Letter).AddSite(20, 20).AddText(10, 10).AddContent("Placed site");
            Assert.Contains("Placed site", PublishedText(report));
        }

        [Fact]
        public void FlowMovesAnImageThatDoesNotFitToTheNextPage()
        {
            var report = new Infragistics.Documents.Reports.Report.Report();
            ISection section = report.AddSection();
            // The thirty lines of text move the flow down the first page before the 400-high image
            // is laid out.
            for (int i = 0; i < 30; i++)
                section.AddText().AddContent("Line " + i);
            var flow = section.AddFlow();
            IImage image = flow.AddImage(new Image(8, 8, new byte[8 * 8 * 3]));
            image.Width = new FixedWidth(100);
            image.Height = new FixedHeight(400);
            flow.AddText().AddContent("Beside the image");
            Assert.Contains("Beside the image", PublishedText(report));
        }

        [Fact]
        public void KeptSolidFlowEndingWithPageBreakPublishes()
        {
            var report = new Infragistics.Documents.Reports.Report.Report();
            ISection section = report.AddSection();
            // Forty lines come before the kept-solid flow. The flow's last item is a page break,
            // and the text after the flow must still be published.
            for (int i = 0; i < 40; i++)
                section.AddText().AddContent("Line " + i);
            var flow = section.AddFlow();
            flow.KeepSolid = true;
            flow.AddText().AddContent("Flow text");
            flow.AddPageBreak();
            section.AddText().AddContent("After the flow");
            string text = PublishedText(report);
            Assert.Contains("Flow text", text);
            Assert.Contains("After the flow", text);
        }

        [Fact]
        public void KeptSolidGroupStartingWithAnImageTallerThanAPageKeepsTheRest()
        {
            var report = new Infragistics.Documents.Reports.Report.Report();
            ISection section = report.AddSection();
            section.AddText().AddContent("Before the group");
            IGroup group = section.AddGroup();
            group.KeepSolid = true;
            IImage image = group.AddImage(new Image(8, 8, new byte[8 * 8 * 3]));
            image.Width = new FixedWidth(100);
            // The first item of the kept-solid group is 2000 high. The text under it must still be
            // laid out, and PublishedText guards against a layout that never ends.
            image.Height = new FixedHeight(2000);
            group.AddText().AddContent("Under the image");
            Assert.Contains("Under the image", PublishedText(report));
        }

        [Fact]
        public void RoundedCornersWithoutCornerPensAreSavedAndLoaded()
        {
            var report = new Infragistics.Documents.Reports.Report.Report();
            IGroup group = report.AddSection().AddGroup();
            group.Borders = new Borders(new Pen(Colors.Black, 1));
            // Each corner is given no pen and the value 10. After save and load, the PDF must
            // still draw curves.
            group.Borders.Corners.All = new Corner(null, 10);
            group.AddText().AddContent("Rounded");

            // The pattern needs a number followed by the "c" operator, which means at least one
            // cubic curve segment in a content stream.
            Assert.Contains(PdfStreams(Publish(SavedAndLoaded(report), FileFormat.PDF)), content => System.Text.RegularExpressions.Regex.IsMatch(content, @"\d c\s"));
        }

        [Fact]
        public void GlyphMadeOfAnotherCompositeKeepsItsOutlinesInTheSubset()
        {
            // U+01C4 is built from the composite U+017D (Z with caron) and D.
            var report = new Infragistics.Documents.Reports.Report.Report();
            IText text = report.AddSection().AddText();
            text.Style = new Style(new Font("DejaVu Sans", 14, FontStyle.Regular, DejaVu), new SolidColorBrush(Colors.Black));
            text.AddContent("\u01C4");
            int composites = 0;
            // Streams that start with the TrueType version 1.0 signature are taken to be the
            // embedded font subsets.
            foreach (string font in PdfStreams(Publish(report, FileFormat.PDF)).Where(content => content.StartsWith("\0\u0001\0\0", StringComparison.Ordinal)))
            {
                byte[] f = Encoding.Latin1.GetBytes(font);
                // TrueType data is big-endian, so the local helpers build 16-bit and 32-bit values
                // with the high byte first.
                int U16(int p) => f[p] << 8 | f[p + 1];
                int U32(int p) => U16(p) << 16 | U16(p + 2);
                // The table count is at offset 4. Directory records start at byte 12 and are 16
                // bytes each, with the tag first, the offset at byte 8 and the length at byte 12
                // of the record.
                var tables = Enumerable.Range(0, U16(4)).ToDictionary(i => Encoding.ASCII.GetString(f, 12 + 16 * i, 4), i => (Offset: U32(20 + 16 * i), Length: U32(24 + 16 * i)));
                // The head table's indexToLocFormat at offset 50 is 0 for short loca entries.
                // Those store offsets divided by 2, which Start doubles back.
                bool shortLoca = U16(tables["head"].Offset + 50) == 0;
                int Start(int g) => shortLoca ? 2 * U16(tables["loca"].Offset + 2 * g) : U32(tables["loca"].Offset + 4 * g);
                int glyf = tables["glyf"].Offset;
                // The loca table holds one more entry than there are glyphs, so the loop stops one
                // short of the entry count.
                for (int g = 0; g < tables["loca"].Length / (shortLoca ? 2 : 4) - 1; g++)
                {
                    // Empty glyphs, whose start equals the next glyph's start, are skipped, as are
                    // simple glyphs with a contour count of zero or more. Only a negative count
                    // marks a composite.
                    if (Start(g + 1) == Start(g) || (short)U16(glyf + Start(g)) >= 0)
                        continue;
                    composites++;
                    // The component records begin after the glyph's 10-byte header, which holds
                    // the contour count and the bounding box.
                    int flags, p = glyf + Start(g) + 10;
                    do
                    {
                        flags = U16(p);
                        int component = U16(p + 2);
                        Assert.True(Start(component + 1) > Start(component), "component " + component + " of glyph " + g + " is empty");
                        // Flags and the glyph index take 4 bytes. The arguments take 4 bytes when
                        // flag 1 is set and 2 otherwise, and the scale adds 2, 4 or 8 bytes for
                        // flags 8, 64 or 128. For flags 0x21 the record is 8 bytes long, and the
                        // loop goes on because flag 32 marks more components.
                        p += 4 + ((flags & 1) != 0 ? 4 : 2) + ((flags & 8) != 0 ? 2 : (flags & 64) != 0 ? 4 : (flags & 128) != 0 ? 8 : 0);
                    } while ((flags & 32) != 0);
                }
            }
            // Two composites are expected: U+01C4 and the U+017D it is built from. That means the
            // nested composite's components also have to be present in the subset.
            Assert.Equal(2, composites);
        }

        [Fact]
        public void UnderlinedCanvasTextKeepsPlaceAndUnderlineInXps()
        {
            // A string joining the underlined one before it stays where it is drawn, and text
            // after a restored state with the same font is still underlined.
            var report = new Infragistics.Documents.Reports.Report.Report();
            ICanvas canvas = report.AddSection().AddCanvas();
            canvas.Font = new Font("DejaVu Sans", 14, FontStyle.Underline, DejaVu);
            canvas.Brush = new SolidColorBrush(Colors.Black);
            canvas.DrawString(20, 10, "Alpha");
            // Beta starts one space width after Alpha's measured width, which places it where a
            // joined string would continue.
            canvas.DrawString(20 + canvas.GetStringWidth("Alpha") + canvas.GetCharWidth(' '), 10, "Beta");
            canvas.SaveState();
            canvas.RestoreState();
            canvas.DrawString(20, 40, "Gamma");
            using (var zip = new ZipArchive(new MemoryStream(Publish(report, FileFormat.XPS))))
            {
                var xml = System.Xml.Linq.XDocument.Load(zip.Entries.First(e => e.FullName.EndsWith(".fpage")).Open());
                // Glyph runs are keyed by their trimmed text, so two runs with the same text would
                // make ToDictionary throw.
                var glyphs = xml.Descendants().Where(e => e.Name.LocalName == "Glyphs").ToDictionary(e => e.Attribute("UnicodeString").Value.Trim(), e => e);
                Assert.True(float.Parse(glyphs["Beta"].Attribute("OriginX").Value, System.Globalization.CultureInfo.InvariantCulture) > 60);
                float gammaY = float.Parse(glyphs["Gamma"].Attribute("OriginY").Value, System.Globalization.CultureInfo.InvariantCulture);
                // Stroked paths are taken as underlines. Token 2 of the space-split data is read
                // as the first point's y, which fits data that starts with "M x, y".
                var lineYs = xml.Descendants().Where(e => e.Name.LocalName == "Path" && e.Attribute("Stroke") != null)
                    .Select(e => float.Parse(e.Attribute("Data").Value.Split(' ')[2], System.Globalization.CultureInfo.InvariantCulture));
                // XPS y grows downward, so Gamma's underline has to lie within 5 units below its
                // baseline.
                Assert.Contains(lineYs, y => y > gammaY && y < gammaY + 5);
            }
        }

        [Fact]
        public void XpsCreationDateIsWrittenInTheInvariantForm()
        {
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            try
            {
                // The th-TH culture uses the Thai Buddhist calendar by default, so a year
                // formatted with the current culture would not match. The creation date has to
                // come out in invariant ISO form with a Z.
                System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("th-TH");
                var report = new Infragistics.Documents.Reports.Report.Report();
                report.AddSection().AddText().AddContent("Dated");
                report.Info.Created = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc);
                using (var zip = new ZipArchive(new MemoryStream(Publish(report, FileFormat.XPS))))
                    Assert.Contains(">2024-05-06T07:08:09Z<", new StreamReader(zip.GetEntry("docProps/core.xml").Open()).ReadToEnd());
            }
            finally
            {
                // The previous culture is put back even when the test fails, so later tests on the
                // same thread are not affected.
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
