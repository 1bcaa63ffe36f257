/*
 * Reads one worksheet part from the package in two passes over its zip entry. The first pass only
 * extracts the sheet dimension, which goes to the delegate's DidStartSheet. The second pass runs
 * XlsxSheetPushParser, which passes rows and cells to the same delegate. AbortReading stops
 * whichever parser is running.
 */
using System;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser
{
	/// <summary>
	/// XlsxStreamReader
	/// </summary>
public class XlsxStreamReader
{
	#region Members & Methods

					public CPError ReadError { get; private set; }

		private ZipStreamReader _zipReader;
		private string _sheetEntryPath;
		private XlsxBook _book;
		private XmlPushEventHandler _currentParser;
		private bool _aborted;

		public XlsxStreamReaderDelegate Delegate;
		
		public XlsxStreamReader(ZipStreamReader zipReader, string sheetEntryPath, XlsxBook book)
		{
			_zipReader = zipReader;
			_sheetEntryPath = sheetEntryPath;
			_book = book;
		}

		public bool Read()
		{
			// The flag is reset so a reader can run again after an abort.
			_aborted = false;
			bool success = false;
			XlsxBiDimRange dimension = this.ReadSheetDimension();
			
			if (Delegate != null)
			{
				// The sheet name is passed as null; a null dimension tells the delegate that the
				// part could not be read.
				Delegate.DidStartSheet(null, dimension);
				// An abort raised inside DidStartSheet skips the cell pass entirely.
				if (_aborted)
					return false;
			}

			var stream = _zipReader.GetStreamForEntry(_sheetEntryPath, (e) =>
			{
				XlsxBook.LogError("Error parsing sheet", e);
				this.ReadError = e;
			});
			
			if (stream != null)
			{
				try
				{
					XlsxSheetPushParser pushParser = new XlsxSheetPushParser(_book, this.Delegate);
					// Kept so that AbortReading can stop this parse from within a delegate
					// callback.
					_currentParser = pushParser;
					NativeXmlPushParser.ParseFromStream
						( stream
						  , pushParser
						  , () =>
							{
								success = true;
							}
						  , (e) =>
							{
								XlsxBook.LogError("Error parsing sheet", e);
								this.ReadError = e;
							}
						);
					_currentParser = null;
				}
				finally
				{
					NativeDataLayerUtility.CloseStream(stream);
				}
			}

			// True only when the cell pass completed and nothing aborted it.
			return success && !_aborted;
		}

		private XlsxBiDimRange ReadSheetDimension()
		{
			XlsxBiDimRange dimension = null;
			var stream = _zipReader.GetStreamForEntry(_sheetEntryPath, (e) =>
			{
				XlsxBook.LogError("Error reading sheet dimension", e);
				this.ReadError = e;
			});
			
			if (stream != null)
			{
				try
				{
					XlsxSheetDimensionPushParser pushParser = new XlsxSheetDimensionPushParser();
					_currentParser = pushParser;
					NativeXmlPushParser.ParseFromStream
						( stream
						  , pushParser
						  , () =>
							{
								dimension = pushParser.Dimension;
							}
						  , (e) =>
							{
								XlsxBook.LogError("Error reading sheet dimension", e);
								this.ReadError = e;
							}
						);
					_currentParser = null;
				}
				finally
				{
					NativeDataLayerUtility.CloseStream(stream);
				}
			}

			return dimension;
		}

		public void AbortReading()
		{
			_aborted = true;
			if (_currentParser != null)
				_currentParser.StopParsing();
		}

		public bool IsAborted { get { return _aborted; } }
		#endregion // Members & Methods
}
}
