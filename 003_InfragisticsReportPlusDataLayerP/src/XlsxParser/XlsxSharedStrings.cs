/*
 * Holds the workbook's shared string table, which string-type cells index into. It is filled by
 * running XlsxSharedStringsPushParser over the shared strings part. That part is either found in a
 * zip package or given directly as a stream. Once filled, the table serves lookups by position.
 */
using System;
using System.IO;
using System.Linq;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser
{
	/// <summary>
	/// XlsxSharedStrings
	/// </summary>
public class XlsxSharedStrings
{
	#region Members & Methods

		private static readonly string XL_SHARED_STRINGS = "xl/sharedStrings.xml";

		private CPList _strings;

		/// <summary>
		/// Returns an instance even when parsing fails, because the result of Parse is not checked;
		/// a package with no shared strings entry yields an empty table.
		/// </summary>
		public static XlsxSharedStrings Create(ZipStreamReader zipReader, ErrorBlock errorBlock)
		{
			XlsxSharedStrings xlsxSharedStrings = new XlsxSharedStrings();
			xlsxSharedStrings.Parse(zipReader, errorBlock);
			return xlsxSharedStrings;
		}

		/// <summary>
		/// Unlike Create, returns null when the parser reports an error.
		/// </summary>
		public static XlsxSharedStrings CreateFromStream(Stream stream, ErrorBlock errorBlock)
		{
			XlsxSharedStrings xlsxSharedStrings = new XlsxSharedStrings();
			if (xlsxSharedStrings.ParseFromStream(stream, errorBlock))
			{
				return xlsxSharedStrings;
			}

			return null;
		}

		private XlsxSharedStrings()
		{
			this._strings = new CPList();
		}

		private bool Parse(ZipStreamReader zipReader, ErrorBlock errorBlock)
		{
			// A missing shared strings entry is not an error; the table simply stays empty.
			if (!zipReader.ExistsEntry(XL_SHARED_STRINGS))
				return true;

			var stream = zipReader.GetStreamForEntry(XL_SHARED_STRINGS, errorBlock);
			try
			{
				return this.ParseFromStream(stream, errorBlock);
			}
			finally
			{
				NativeDataLayerUtility.CloseStream(stream);
			}
		}

		public bool ParseFromStream(Stream stream, ErrorBlock errorBlock)
		{
			bool error = false;
			XlsxSharedStringsPushParser pushParser = new XlsxSharedStringsPushParser();
			NativeXmlPushParser.ParseFromStream
					( stream
						, pushParser
						, () =>
						{
							// The parser's list replaces the initial empty one only when parsing
							// completes.
							_strings = pushParser.Strings;
						}
						, (e) =>
						{
							error = true;
							XlsxBook.LogError("Error parsing shared strings", e);
							if (errorBlock != null)
								errorBlock(e);
						}
					);

			return !error;
		}

		public string StringAtIndex(int index)
		{
			if (index >= 0 && index < _strings.Count)
				return (string)_strings[index];

			return null;
		}
		#endregion // Members & Methods
}
}
