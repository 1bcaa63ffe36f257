using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Infragistics.ReportPlus.DataLayer.Engine;

namespace Infragistics.ReportPlus.DataLayer.Providers.Csv
{
    /// <summary>
    /// Reads delimited text: fields may be quoted with double quotes (a doubled quote inside is a
    /// literal quote, and quoted fields may span lines); lines end with LF, CR or CRLF.
    /// </summary>
    public class CsvParser
    {
        private readonly TextReader reader;
        private readonly char delimiter;

        public CsvParser(TextReader reader, char delimiter)
        {
            this.reader = reader;
            this.delimiter = delimiter;
        }

        /// <summary>
        /// The row that loaders fill from CSV text: the values are parsed by the schema's types
        /// and date formats.
        /// </summary>
        public static IDataRow DataRowForCsvLoaders(List<TableSchemaColumn> schema)
        {
            return new DataRow(schema);
        }

        /// <summary>
        /// The delimiter a settings value stands for: "TAB" is the tab character, an empty value
        /// the comma.
        /// </summary>
        public static char GetDelimiter(string separator)
        {
            if (string.IsNullOrEmpty(separator))
                return ',';
            if (separator == "TAB")
                return '\t';
            return separator[0];
        }

        public static Encoding GetEncoding(string name)
        {
            switch (name)
            {
                case null:
                case "":
                case Engine.Util.EncodingUtility.UTF8: return new UTF8Encoding(false);
                case Engine.Util.EncodingUtility.ASCII: return Encoding.ASCII;
                case Engine.Util.EncodingUtility.ISOLatin1: return Encoding.Latin1;
                case Engine.Util.EncodingUtility.UTF16:
                case Engine.Util.EncodingUtility.UTF16LE: return Encoding.Unicode;
                case Engine.Util.EncodingUtility.UTF16BE: return Encoding.BigEndianUnicode;
                case Engine.Util.EncodingUtility.UTF32LE: return Encoding.UTF32;
                case Engine.Util.EncodingUtility.UTF32BE: return new UTF32Encoding(true, true);
                default:
                    try
                    {
                        return Encoding.GetEncoding(name);
                    }
                    catch (ArgumentException)
                    {
                        return new UTF8Encoding(false);
                    }
            }
        }

        /// <summary>
        /// The next row's fields, or null at the end of the text. A blank line gives one empty
        /// field.
        /// </summary>
        public List<string> ReadRow()
        {
            int c = reader.Read();
            if (c < 0)
                return null;
            var fields = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            bool wasQuoted = false;
            while (true)
            {
                if (c < 0)
                {
                    fields.Add(field.ToString());
                    return fields;
                }
                char ch = (char)c;
                if (quoted)
                {
                    if (ch == '"')
                    {
                        if (reader.Peek() == '"')
                        {
                            reader.Read();
                            field.Append('"');
                        }
                        else
                        {
                            quoted = false;
                        }
                    }
                    else
                    {
                        field.Append(ch);
                    }
                }
                else if (ch == '"' && field.Length == 0 && !wasQuoted)
                {
                    quoted = true;
                    wasQuoted = true;
                }
                else if (ch == delimiter)
                {
                    fields.Add(field.ToString());
                    field.Clear();
                    wasQuoted = false;
                }
                else if (ch == '\r' || ch == '\n')
                {
                    if (ch == '\r' && reader.Peek() == '\n')
                        reader.Read();
                    fields.Add(field.ToString());
                    return fields;
                }
                else
                {
                    field.Append(ch);
                }
                c = reader.Read();
            }
        }
    }
}
