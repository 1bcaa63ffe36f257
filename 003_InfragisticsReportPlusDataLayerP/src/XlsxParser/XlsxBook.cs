/*
 * Loads an xlsx package from a stream and answers workbook-level questions about it. The
 * constructor reads four parts in a fixed order: the workbook, its relationships, the styles and
 * the shared strings. Each part comes from its own zip entry, and a failure in one part does not
 * stop the later ones. Sheets and defined names come from the workbook part, and sheet part paths
 * come from the relationships. Style indexes are mapped to number format ids and codes to decide
 * whether a cell holds a date. Reading the cells of one sheet is handed to the XlsxStreamReader
 * built by GetStreamReader.
 */
using System;
using System.IO;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser
{
	/// <summary>
	/// XlsxBook
	/// </summary>
public class XlsxBook
{
	#region Members & Methods

			/// <summary>
			/// Returned by GetFormatId for an out-of-range style index, and passed to ConvertToInt
			/// as the fallback for a numFmtId that is not a number.
			/// </summary>
			private static readonly int FormatIdNotFound = -1;
		/// <summary>
		/// Cache values for _xfIndex2IsCustomDateFormatCache, which stores strings rather than
		/// booleans.
		/// </summary>
		private static readonly string TrueValue = "1";
		private static readonly string FalseValue = "0";

		private ZipStreamReader _zipReader;

		/// <summary>
		/// XlsxSheet entries in workbook order; stays null when there is no workbook stream, and
		/// SheetCount then reports 0.
		/// </summary>
		private CPList _sheets;

		private XlsxSharedStrings _sharedStrings;

		/// <summary>
		/// XlsxWorkbookRelationship values keyed by relationship id, looked up with
		/// XlsxSheet.RelationshipId.
		/// </summary>
		private CPDictionary _workbookRelationships;
		

		// Empty until the styles part is read, so a book without one treats every cell as unstyled.
		private CPList _xfIndexToNumFmtId = new CPList();

		/// <summary>
		/// Format code strings keyed by numFmtId string, holding only ids declared in the styles
		/// part.
		/// </summary>
		private CPDictionary _formatCodes;

		/// <summary>
		/// Custom-date answers keyed by the style index as a string, holding TrueValue or
		/// FalseValue.
		/// </summary>
		private CPDictionary _xfIndex2IsCustomDateFormatCache;

		private CPList _definedNames;

		internal static readonly ILogger Logger = LoggerFactory.Instance.GetLogger("XlsxBook");
		
		/// <summary>
		/// Set from the workbookPr element of the workbook part; XlsxSheetStreamReader passes it to
		/// XlsxDateParser to pick the date system.
		/// </summary>
		public bool IsDate1904Based { get; private set; }

		public static XlsxBook CreateFromStream(string cacheKey, DateTime? cacheCreatedAfter, Stream stream, ErrorBlock errorBlock)
		{
			// The wrapper lets the constructor call its error block without a null check, even
			// when the caller passes null.
			return new XlsxBook(stream, (e) => { if (errorBlock != null) errorBlock(e); });
		}

		internal static void LogError(string message, CPError e)
		{
			XlsxBook.Logger.Error(message + " | ErrorMessage: " + e.ErrorMessage + " | ErrorDetail: " + e.ErrorDetail);
		}

		private XlsxBook(Stream stream, ErrorBlock errorBlock)
		{
			_zipReader = new ZipStreamReader(stream);

			_xfIndex2IsCustomDateFormatCache = new CPDictionary();

			// Each part reports through myErrorBlock, which keeps only the latest error. Parsing
			// goes on after a failure, and the caller's errorBlock runs at most once, after every
			// part has been tried.
			CPError parseError = null;
			ErrorBlock myErrorBlock = (e) =>
			{
				parseError = e;
			};

			ParseWorkbook(myErrorBlock);
			ParseWorkbookRelationships(myErrorBlock);
			ParseStyles(myErrorBlock);
			_sharedStrings = XlsxSharedStrings.Create(_zipReader, myErrorBlock);

			if (parseError != null)
				errorBlock(parseError);
		}

		private void ParseWorkbook(ErrorBlock errorBlock)
		{
			// With no stream the fields keep their defaults: _sheets and _definedNames stay null
			// and IsDate1904Based stays false.
			Stream stream = _zipReader.GetStreamForEntry("xl/workbook.xml", errorBlock);
			if (stream == null)
				return;
			try
			{
				XlsxWorkbookPushParser pushParser = new XlsxWorkbookPushParser();
				NativeXmlPushParser.ParseFromStream
					( stream
					  , pushParser
					  , () =>
					  {
						// Results are copied only in the completion callback, once the whole part
						// has been parsed.
						_sheets = pushParser.Sheets;
						_definedNames = pushParser.DefinedNames;
						this.IsDate1904Based = pushParser.IsDate1904Based;
					}
					  , (e) =>
					  {
						XlsxBook.LogError("Error parsing workbook", e);
						if (errorBlock != null)
							errorBlock(e);
					}
					);
			}
			finally
			{
				// The entry stream is closed whether parsing succeeds, reports an error or throws.
				NativeDataLayerUtility.CloseStream(stream);
			}
		}

		private void ParseWorkbookRelationships(ErrorBlock errorBlock)
		{
			 Stream stream = _zipReader.GetStreamForEntry("xl/_rels/workbook.xml.rels", errorBlock);
			if (stream == null)
				return;

			try
			{
				XlsxWorkbookRelationshipsPushParser pushParser = new XlsxWorkbookRelationshipsPushParser();
				NativeXmlPushParser.ParseFromStream
					( stream
					  , pushParser
					  , () =>
					  {
						_workbookRelationships = pushParser.Relationships;
					}
					  , (e) =>
					  {
						XlsxBook.LogError("Error parsing workbook relationships", e);
						if (errorBlock != null)
							errorBlock(e);
					}
					);
			}
			finally
			{
				NativeDataLayerUtility.CloseStream(stream);
			}
		}

		private void ParseStyles(ErrorBlock errorBlock)
		{
			Stream stream = _zipReader.GetStreamForEntry("xl/styles.xml", errorBlock);
			// Without a styles entry _xfIndexToNumFmtId stays empty, so the range guards in the
			// style lookups below reject every index.
			if (stream == null)
				return;

            try
			{
				XlsxStylesPushParser pushParser = new XlsxStylesPushParser();
				NativeXmlPushParser.ParseFromStream
				( stream
				  , pushParser
				  , () =>
				  {
					_xfIndexToNumFmtId = pushParser.XfIndexToNumFmtId;
					_formatCodes = pushParser.FormatCodes;
				}
				  , (e) =>
				  {
					XlsxBook.LogError("Error parsing styles", e);
					if (errorBlock != null)
						errorBlock(e);
				}
				);
			}
			finally
			{
				NativeDataLayerUtility.CloseStream(stream);
			}
		}

		/// <summary>
		/// Returns null for an index outside the shared string table.
		/// </summary>
		public string GetSharedString(int index)
		{
			return _sharedStrings.StringAtIndex(index);
		}

		public int SheetCount
		{
			get
			{
				if (_sheets != null)
					return _sheets.Count;
				else
					return 0;
			}
		}

		public int GetIndexOfSheetWithName(string sheetName)
		{
			for (int i = 0; i < _sheets.Count; i++)
			{
				XlsxSheet sheet = (XlsxSheet)_sheets[i];
				if (sheet.Name == sheetName)
					return i;
			}
			return -1;
		}

		public string GetNameOfSheetAtIndex(int sheetIndex)
		{
			XlsxSheet sheet = (XlsxSheet)_sheets[sheetIndex];
			return sheet.Name;
		}


		/// <summary>
		/// Relationship targets are taken as relative to "xl/", so "worksheets/sheet1.xml" becomes
		/// "xl/worksheets/sheet1.xml", and a target starting with "/" from the package root.
		/// Returns null when the sheet's relationship id has no entry.
		/// </summary>
		public XlsxStreamReader GetStreamReader(int sheetIndex)
		{
			XlsxSheet sheet = (XlsxSheet)_sheets[sheetIndex];
			if (sheet != null)
			{
				XlsxWorkbookRelationship relationship = (XlsxWorkbookRelationship)_workbookRelationships[sheet.RelationshipId];
				if (relationship != null)
					return new XlsxStreamReader(_zipReader, relationship.Target.StartsWith("/") ? relationship.Target.Substring(1) : "xl/" + relationship.Target, this);
			}
			return null;
		}

		public bool IsStandardDateFormatCellStyle(int xfIndex)
		{
			// -1 stands for a cell with no style; an index past the cellXfs count is treated as
			// not a date.
			if (xfIndex == -1 || xfIndex >= _xfIndexToNumFmtId.Count)
				return false;

			return XlsxUtility.IsStandardDateFormatCellStyle(this.GetFormatId(xfIndex));
		}

		public bool IsStandardDateTimeFormatCellStyle(int xfIndex)
		{
			if (xfIndex == -1 || xfIndex >= _xfIndexToNumFmtId.Count)
				return false;

			return XlsxUtility.IsStandardDateTimeFormatCellStyle(this.GetFormatId(xfIndex));
		}

		public bool IsCustomDateFormatCellStyle(int xfIndex)
		{
			if (xfIndex == -1 || xfIndex >= _xfIndexToNumFmtId.Count)
				return false;

			// A cached answer skips the format lookup; on a cache miss Get returns null.
			string cachedIsCustomDateFormat = (string)_xfIndex2IsCustomDateFormatCache.Get(xfIndex.ToString());
			if (cachedIsCustomDateFormat != null)
				return cachedIsCustomDateFormat == TrueValue;
			
			
			// Example: style 3 maps to numFmtId "164". If the styles part declared a code for 164,
			// XlsxUtility judges that code and the answer is cached as "1" or "0". An id with no
			// declared code returns false without caching, so it repeats this lookup on every
			// call.
			string numFmtId = (string)_xfIndexToNumFmtId[xfIndex];
			string formatCode = this.GetFormatCodeWithId(numFmtId);

			if (formatCode != null)
			{
				bool isCustom = XlsxUtility.IsCustomDateFormatCellStyle(formatCode);
				_xfIndex2IsCustomDateFormatCache[xfIndex.ToString()] = isCustom ? TrueValue : FalseValue;
				return isCustom;
			}

			return false;
		}

		public string GetCustomDateFormatWithCellStyle(int xfIndex)
		{
			if (xfIndex == -1 || xfIndex >= _xfIndexToNumFmtId.Count)
				return null;

			string numFmtId = (string)_xfIndexToNumFmtId[xfIndex];
			return this.GetFormatCodeWithId(numFmtId);
		}

		public int GetFormatId(int xfIndex)
		{
			// Example: a style index whose numFmtId is "14" gives 14. An id that is not a number,
			// or an index outside the list, gives -1.
			if (xfIndex >= 0 && xfIndex < _xfIndexToNumFmtId.Count)
				return NativeStringUtility.ConvertToInt((string)_xfIndexToNumFmtId[xfIndex], FormatIdNotFound);

			return FormatIdNotFound;
		}

		private string GetFormatCodeWithId(string numFmtId)
		{
			return (string)_formatCodes.Get(numFmtId);
		}


		/// <summary>
		/// Linear search by exact, case-sensitive name; returns the first match or null.
		/// </summary>
		public XlsxDefinedName GetNamedRange(string name)
		{
			for (int i = 0; i < _definedNames.Count; i++)
			{
				XlsxDefinedName definedName = (XlsxDefinedName)_definedNames[i];
				if (definedName.Name == name)
					return definedName;
			}

			return null;
		}

		public CPList GetNamedRanges()
		{
			return NativeDataLayerUtility.CopyList(_definedNames);
		}

		public bool IsStandardFormatCellStyle(int xfIndex)
		{
			return XlsxUtility.IsStandardFormatCellStyle(this.GetFormatId(xfIndex));
		}

		public bool IsDateFormatCellStyle(int xfidex)
		{
			// A standard format id is judged by the id alone; any other id is judged by its
			// declared format code.
			return !this.IsStandardFormatCellStyle(xfidex) ? this.IsCustomDateFormatCellStyle(xfidex) : this.IsStandardDateFormatCellStyle(xfidex);
		}
		#endregion // Members & Methods
}
}
