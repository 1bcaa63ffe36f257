/*
 * Loads a delimited text file for a data source item. LoadData resolves the item's resource item
 * and that item's data source, then asks the ResourceManager for the file stream. In the callback
 * it decodes the stream with the configured encoding and hands it to Load. Load reads all rows
 * into memory with CsvParser, names the columns from the header, and infers a type and date format
 * per column from at most the first 1000 rows. It then feeds the rows to the loader through
 * Prepare, AppendRow and Finished, in that order. Errors go to errorHandler, and the success
 * handler runs only when Load returns true.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;

namespace Infragistics.ReportPlus.DataLayer.Providers.Csv
{
    /// <summary>
    /// Data provider for delimited text files. The file is the data source item's resource
    /// item; the first row holds the column names, and the column types are inferred from the
    /// rows (the item parameters DateFormat, Encoding and Separator may set the date format,
    /// the text encoding and the delimiter).
    /// </summary>
    public class CsvDataProvider : BaseFileDataProvider
    {
        /// <summary>
        /// Upper bound on the rows examined for type inference; it is also reported as the number
        /// of rows a schema request needs.
        /// </summary>
        private const int RowsToInferTypes = 1000;

        private readonly ResourceManager resourceManager;
        private readonly CsvMetadataProvider metadataProvider;

        public CsvDataProvider()
            : base()
        {
            resourceManager = new ResourceManager();
            metadataProvider = new CsvMetadataProvider();
        }

        public override string ProviderKey => ProviderKeys.CSVProviderKey;

        public override IMetadataProvider GetMetadataProvider()
        {
            return metadataProvider;
        }

        public override List<string> GetSupportedContentTypes()
        {
            return new List<string> { "text/csv", "text/comma-separated-values", "application/csv" };
        }

        protected override int GetRequiredRowsForSchema()
        {
            // Types are inferred from the loaded rows, so the schema reads them too.
            return RowsToInferTypes;
        }

        /// <summary>
        /// Each parameter value is cast to string, so a non-string value throws. A null value
        /// leaves the setting null, which later maps to the comma delimiter and UTF-8.
        /// </summary>
        public static CsvParserSettings GetSettings(BaseDataSourceItem dsItem)
        {
            var settings = new CsvParserSettings();
            NativeTypedDictionary parameters = dsItem.Parameters;
            if (parameters != null)
            {
                settings.DateFormat = (string)parameters.GetObjectValue("DateFormat");
                settings.Encoding = (string)parameters.GetObjectValue("Encoding");
                settings.Delimiter = (string)parameters.GetObjectValue("Separator");
            }
            return settings;
        }

        public override TaskHandle LoadData(IDataLayerContext context, ProviderDataRequest request, IDataLoader loader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // The file comes from the item's ResourceItem; the item itself only supplies the
            // parser settings and the row limit.
            BaseDataSourceItem resourceItem = request.DataSourceItem.ResourceItem;
            if (resourceItem == null)
            {
                errorHandler(new ReportPlusError("No file specified for the CSV data source item"));
                // After an error an empty handle is returned and the success handler is never
                // called.
                return new TaskHandle();
            }
            BaseDataSource ds = DashboardModelUtils.GetDataSource(resourceItem, request.RequestContext);
            if (ds == null)
            {
                errorHandler(new ReportPlusError("DataSource not found: " + resourceItem.DataSourceId));
                return new TaskHandle();
            }
            CsvParserSettings settings = GetSettings(request.DataSourceItem);
            // When no MaxRows is set this gives 0, which Load treats as no limit.
            int maxRows = NativeDataLayerUtility.UnwrapInt(request.MaxRows, 0);
            var resourceRequest = new ProviderResourceRequest(request.RequestContext, null, ds, resourceItem, request.CacheSettings);
            return resourceManager.LoadResource(context, resourceRequest, delegate (ResourceInfo resourceInfo, NativeStreamableResource streamableResource)
            {
                try
                {
                    // The final true lets a byte-order mark in the file override the configured
                    // encoding; for example, a UTF-16 mark wins over a UTF-8 setting.
                    using (var reader = new StreamReader(streamableResource.Stream, CsvParser.GetEncoding(settings.Encoding), true))
                    {
                        // On false, Load has already reported the error, so returning here keeps
                        // handler from also running.
                        if (!Load(context, reader, settings, maxRows, loader, errorHandler))
                            return;
                    }
                }
                catch (Exception e)
                {
                    // Read and parse exceptions become an Other error that carries the original
                    // exception.
                    errorHandler(new ReportPlusError(ReportPlusErrorCode.Other, e.Message, e));
                    return;
                }
                handler();
            }, errorHandler);
        }

        /// <summary>
        /// Reads the text, infers the schema, prepares the loader and appends every row (at most
        /// maxRows when it is above 0).
        /// </summary>
        public static bool Load(IDataLayerContext context, TextReader reader, CsvParserSettings settings, int maxRows, IDataLoader loader, DataLayerErrorBlock errorHandler)
        {
            var parser = new CsvParser(reader, CsvParser.GetDelimiter(settings.Delimiter));
            // The first row is the header; null means the text had no characters at all.
            List<string> header = parser.ReadRow();
            if (header == null)
            {
                errorHandler(new ReportPlusError("The CSV file is empty"));
                return false;
            }
            var columnNames = new CPList();
            for (int i = 0; i < header.Count; i++)
            {
                string name = header[i].Trim();
                // Blank or whitespace-only header cells get a 1-based placeholder, so an empty
                // third cell becomes "Column3". Duplicate names are kept as they are.
                columnNames.Add(string.IsNullOrEmpty(name) ? "Column" + (i + 1) : name);
            }

            var rows = new CPList();
            List<string> fields;
            while ((fields = parser.ReadRow()) != null)
            {
                // A blank line parses as one empty field and is skipped rather than loaded as a
                // row of nulls; in a one-column file this also drops rows whose only value is
                // empty.
                if (fields.Count == 1 && fields[0].Length == 0)
                    continue;
                var row = new CPList();
                for (int i = 0; i < columnNames.Count; i++)
                    row.Add(i < fields.Count ? fields[i] : string.Empty);
                rows.Add(row);
                // Reading stops once maxRows rows are kept; with 0 every row is read.
                if (maxRows > 0 && rows.Count == maxRows)
                    break;
            }

            var rawData = new RawData(rows, columnNames, false);
            // Inference looks at min(rows, 1000) rows: a 250-row file uses all 250, a 5000-row
            // file its first 1000. The DateFormat setting is passed along as the date format to
            // try.
            InferTypesResult types = InferTypesTool.InferTypes(rawData, Math.Min(rows.Count, RowsToInferTypes), settings.DateFormat);
            var schema = new List<TableSchemaColumn>();
            for (int i = 0; i < columnNames.Count; i++)
            {
                var inferred = (InferTypesResultColumn)types.Columns[i];
                // The header name is passed for both of the first two arguments, and the inferred
                // date format travels with the column so values can be parsed later.
                var column = new TableSchemaColumn((string)columnNames[i], (string)columnNames[i], inferred.Type);
                column.DateFormat = inferred.DateFormat;
                schema.Add(column);
            }

            // A null row means the loader refused the schema; Load then returns false and appends
            // nothing.
            IDataRow dataRow = loader.Prepare(schema, context, errorHandler);
            if (dataRow == null)
                return false;
            for (int r = 0; r < rows.Count; r++)
            {
                var row = (CPList)rows[r];
                // The same row object is reused for every row, so it is cleared before being
                // filled.
                dataRow.Clear();
                for (int c = 0; c < schema.Count; c++)
                {
                    string value = (string)row[c];
                    // An empty cell becomes null rather than an empty string, in text columns too.
                    if (value.Length == 0)
                        dataRow.SetNullValue(c);
                    else
                        dataRow.SetStringValue(c, value);
                }
                // Loading stops at the first row the loader rejects, and Finished is not called.
                if (!loader.AppendRow(errorHandler))
                    return false;
            }
            // The result of Finished becomes Load's result, and so decides whether LoadData calls
            // its success handler.
            return loader.Finished(false, errorHandler);
        }
    }
}
