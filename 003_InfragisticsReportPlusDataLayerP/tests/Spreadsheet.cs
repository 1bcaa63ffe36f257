/*
 * Builds the single fixture the provider tests run against. It combines a data layer context with
 * the spreadsheet provider, a temporary folder served by the local file provider, and an in-memory
 * cache. The constructor writes sales.xlsx from hand-built XML parts and copies two prepared
 * workbooks beside it. FileItem makes local file items, and Load runs the provider's LoadData to
 * completion into a Rows instance. Rows acts as both loader and row: the provider sets the cells
 * of one current array, and each AppendRow keeps a copy of it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Providers.Excel;
using Reveal.Sdk.Data.Excel;
using Xunit;

// The tests share one data layer (see Spreadsheet.Shared) and its file cache: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel.Tests
{
    /// <summary>
    /// A data layer with the spreadsheet provider registered and a local folder holding
    /// sales.xlsx: sheet "Notes" (one text cell) and sheet "Sales" with a title in A1 and a table
    /// at B3:D6 (Region, Amount, Day as dates), plus the name Block = Sales!$B$3:$D$6.
    /// </summary>
    internal class Spreadsheet
    {
        /// <summary>
        /// One data layer for all tests, as the program has one: contexts register their data
        /// source factories in a process-wide table.
        /// </summary>
        public static readonly Spreadsheet Shared = new Spreadsheet();

        public readonly DataLayerContext Context = new DataLayerContext(false, new EditorSupportService());
        /// <summary>
        /// The provider is public so tests can call it directly as well as through the context it
        /// is registered with.
        /// </summary>
        public readonly AsyncExcelDataProvider Provider = new AsyncExcelDataProvider();

        /// <summary>
        /// The constructor is private, so Shared is the only instance and this setup runs once per
        /// process.
        /// </summary>
        private Spreadsheet()
        {
            // A new Guid names the folder, so each process gets an empty folder; nothing here
            // deletes it afterwards.
            string dir = Path.Combine(Path.GetTempPath(), "003tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllBytes(Path.Combine(dir, "sales.xlsx"), SalesXlsx());
            // data/sales.xls (BIFF8, written by Perl Spreadsheet::WriteExcel): sheet "Sales" with
            // Region, Amount and the rows East 10, West 5, East 2.5.
            File.Copy(Path.Combine(AppContext.BaseDirectory, "data", "sales.xls"), Path.Combine(dir, "sales.xls"));
            // data/types.xlsx (written by openpyxl, parts named from the package root): sheet
            // "Types" with Region, Amount and 150 rows, Amount 1 to 150.
            File.Copy(Path.Combine(AppContext.BaseDirectory, "data", "types.xlsx"), Path.Combine(dir, "types.xlsx"));
            // Items with local: uris, such as local:sales.xlsx from FileItem, name files in this
            // folder.
            Context.Settings.GetProviderSettings(ProviderKeys.LocalFileProviderKey).SetProperty("RootDirectory", dir);
            // Datasets are cached by item id; a cache of its own keeps other test runs' sheets out.
            Context.Settings.General.CachePath = Path.Combine(dir, "cache");
            // Cached data is kept in memory under the name "tests", so no cache survives the
            // process.
            Context.SetCachingService(new CachingService(Context, new InMemoryCacheStorage("tests")));
            // Registration pairs the provider with its data source factory; per the comment on
            // Shared, that pairing lands in a process-wide table.
            Context.RegisterProvider(Provider, new RVExcelDataSourceFactory());
        }

        /// <summary>
        /// The default uri names the generated workbook; the xls test passes "local:sales.xls"
        /// instead.
        /// </summary>
        public static DataSourceItem FileItem(string uri = "local:sales.xlsx")
        {
            return DashboardModelUtils.GetLocalExcelDataSourceItem(uri);
        }

        public Rows Load(BaseDataSourceItem item)
        {
            var rows = new Rows();
            var done = new ManualResetEvent(false);
            // Skip-cache settings force every Load to read the file.
            var request = new ProviderDataRequest(new RequestContext(), null, DashboardModelUtils.GetExcelDataSource(), item, RequestCacheSettings.CreateSkipCacheSettings(), null, null);
            // An error is stored as text in rows.Error and still sets the event, so callers check
            // Error instead of catching an exception.
            Provider.LoadData(Context, request, rows, () => done.Set(), e => { rows.Error = e.ToString(); done.Set(); });
            // The 20-second wait turns a provider that never calls back into a failed test rather
            // than a hang.
            Assert.True(done.WaitOne(20000));
            return rows;
        }

        /// <summary>
        /// Writes a minimal package: content types, relationships, a workbook with the sheets Notes
        /// and Sales and the name Block, styles, shared strings and the two sheets.
        /// </summary>
        private static byte[] SalesXlsx()
        {
            const string main = "xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"";
            var ms = new MemoryStream();
            using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            {
                Add(zip, "[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/>"
                    + "<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/>"
                    + "<Override PartName=\"/xl/worksheets/sheet2.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/><Override PartName=\"/xl/styles.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.styles+xml\"/>"
                    + "<Override PartName=\"/xl/sharedStrings.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sharedStrings+xml\"/></Types>");
                Add(zip, "_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
                Add(zip, "xl/workbook.xml", "<workbook " + main + " xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets><sheet name=\"Notes\" sheetId=\"1\" r:id=\"rId1\"/><sheet name=\"Sales\" sheetId=\"2\" r:id=\"rId2\"/></sheets>"
                    + "<definedNames><definedName name=\"Block\">Sales!$B$3:$D$6</definedName></definedNames></workbook>");
                Add(zip, "xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/>"
                    + "<Relationship Id=\"rId2\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet2.xml\"/><Relationship Id=\"rId3\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/styles\" Target=\"styles.xml\"/>"
                    + "<Relationship Id=\"rId4\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/sharedStrings\" Target=\"sharedStrings.xml\"/></Relationships>");
                // Cell format 0 is General, and format 1 uses built-in number format 14, a date
                // format. Cells with s="1" are therefore read as dates.
                Add(zip, "xl/styles.xml", "<styleSheet " + main + "><fonts count=\"1\"><font/></fonts><fills count=\"1\"><fill/></fills><borders count=\"1\"><border/></borders><cellXfs count=\"2\"><xf numFmtId=\"0\"/><xf numFmtId=\"14\" applyNumberFormat=\"1\"/></cellXfs></styleSheet>");
                // Shared string indexes are 0 Region, 1 Amount, 2 Day, 3 East, 4 West and 5 Sales
                // report; a t="s" cell stores such an index in v.
                Add(zip, "xl/sharedStrings.xml", "<sst " + main + "><si><t>Region</t></si><si><t>Amount</t></si><si><t>Day</t></si><si><t>East</t></si><si><t>West</t></si><si><t>Sales report</t></si></sst>");
                // Notes uses an inline string, so it needs no shared strings.
                Add(zip, "xl/worksheets/sheet1.xml", "<worksheet " + main + "><sheetData><row r=\"1\"><c r=\"A1\" t=\"inlineStr\"><is><t>notes</t></is></c></row></sheetData></worksheet>");
                // A1 holds the title (string 5) and row 2 is empty. B3:D3 is the header, and rows
                // 4 to 6 are East 10.5, West 7 and East 2. Their day values are consecutive serial
                // numbers, and the dimension A1:D6 includes the title.
                Add(zip, "xl/worksheets/sheet2.xml", "<worksheet " + main + "><dimension ref=\"A1:D6\"/><sheetData><row r=\"1\"><c r=\"A1\" t=\"s\"><v>5</v></c></row>"
                    + "<row r=\"3\"><c r=\"B3\" t=\"s\"><v>0</v></c><c r=\"C3\" t=\"s\"><v>1</v></c><c r=\"D3\" t=\"s\"><v>2</v></c></row>"
                    + "<row r=\"4\"><c r=\"B4\" t=\"s\"><v>3</v></c><c r=\"C4\"><v>10.5</v></c><c r=\"D4\" s=\"1\"><v>45000</v></c></row>"
                    + "<row r=\"5\"><c r=\"B5\" t=\"s\"><v>4</v></c><c r=\"C5\"><v>7</v></c><c r=\"D5\" s=\"1\"><v>45001</v></c></row>"
                    + "<row r=\"6\"><c r=\"B6\" t=\"s\"><v>3</v></c><c r=\"C6\"><v>2</v></c><c r=\"D6\" s=\"1\"><v>45002</v></c></row></sheetData></worksheet>");
            }
            // The archive was opened with leaveOpen true and has been disposed, which writes its
            // directory, so ms now holds the complete file.
            return ms.ToArray();
        }

        private static void Add(ZipArchive zip, string name, string xml)
        {
            // UTF8Encoding(false) writes no byte order mark, so the XML declaration is the first
            // thing in each part.
            using (var writer = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false)))
                writer.Write("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" + xml);
        }
    }

    /// <summary>
    /// Keeps what the provider hands the engine: the schema and a copy of every appended row.
    /// </summary>
    internal class Rows : IDataLoader, IDataRow
    {
        public List<TableSchemaColumn> Columns;
        public readonly List<object[]> Values = new List<object[]>();
        public string Error;
        private object[] current;

        /// <summary>
        /// Prepare records the schema, sizes the current row to one slot per column, and returns
        /// this object as the row the provider fills.
        /// </summary>
        public IDataRow Prepare(List<TableSchemaColumn> schema, IDataLayerContext context, DataLayerErrorBlock errorHandler) { Columns = schema; current = new object[schema.Count]; return this; }
        /// <summary>
        /// A copy is stored because current is reused for the next row; cells not set again keep
        /// their previous value unless Clear runs.
        /// </summary>
        public bool AppendRow(DataLayerErrorBlock errorHandler) { Values.Add((object[])current.Clone()); return true; }
        /// <summary>
        /// Returning true tells the provider the load finished without error, whether or not
        /// moreRows is set.
        /// </summary>
        public bool Finished(bool moreRows, DataLayerErrorBlock errorHandler) { return true; }
        public void Flush() { }
        /// <summary>
        /// There is no dataset to return, so tests read Columns, Values and Error directly.
        /// </summary>
        public IDataset GetDataset() { return null; }
        public int GetRowCount() { return Values.Count; }
        public DatasetStats GetDatasetStats() { return null; }
        /// <summary>
        /// No secondary loaders are offered, so CreateSecondaryLoader returns null and the merge
        /// does nothing.
        /// </summary>
        public bool SupportsSecondaryLoaders() { return false; }
        public IDataLoader CreateSecondaryLoader() { return null; }
        public void MergeSecondaryLoaders(List<object> secondaryLoaders) { }
        public IDataRow PreparedRow => this;

        public void SetStringValue(int field, string value) { current[field] = value; }
        public void SetStringValue(int field, char[] buffer, int from, int length) { current[field] = new string(buffer, from, length); }
        public void SetNullValue(int field) { current[field] = null; }
        public void SetNumericValue(int field, double value) { current[field] = value; }
        public void SetDateValue(int field, DateTime value) { current[field] = value; }
        public void Clear() { Array.Clear(current, 0, current.Length); }
        public int FieldCount => current.Length;
        public object GetObjectValue(int field) { return current[field]; }
        /// <summary>
        /// The cell is unboxed as a double, so a string, date or null cell throws here.
        /// </summary>
        public double GetNumericValue(int index) { return (double)current[index]; }
        public List<TableSchemaColumn> Schema => Columns;
    }
}
