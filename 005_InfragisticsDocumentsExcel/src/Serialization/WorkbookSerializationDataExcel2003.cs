/*
 * Holds the state used while reading a BIFF8 workbook: a seekable buffered wrapper over the input
 * stream, a context stack, the cell formats and images collected so far, and cached XF record
 * bytes. One instance of each of seven common cell and row record types is created up front, and
 * GetBiffRecord returns those instances instead of going to the shared record factory.
 * CacheXFRecordData must be called with the stream positioned just past the XF records, because it
 * reads from the given start up to the current position.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Infragistics.Documents.Excel.Serialization.BIFF8;
using Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords;
using Infragistics.Documents.Core;
using ContextStack = Infragistics.Documents.Core.ContextStack;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// As a struct, copies share the same lists, stream and record objects, but reassigning
	/// CurrentRecordStream or XfRecordData on a copy does not change the original.
	/// </summary>
	internal struct WorkbookSerializationDataExcel2003
	{
		public const bool DebugWriteLoadedCellValues = false;
		public const bool DebugWriteRecords = false;
		public const bool DebugWriteFullRecords = false;
		public const int DefaultCellFormatXfId = 15;

		private readonly BOOLERRRecord _boolerrRecord;
		private readonly BLANKRecord _blankRecord;
		private readonly LABELSSTRecord _labelsstRecord;
		private readonly FORMULARecord _formulaRecord;
		private readonly NUMBERRecord _numberRecord;
		private readonly RKRecord _rkRecord;
		private readonly ROWRecord _rowRecord;

		public readonly ContextStack ContextStack;
		public Biff8RecordStream CurrentRecordStream;
		public readonly List<WorksheetCellFormatData> Formats;
		public readonly List<ImageHolder> Images;
		public readonly SeekableBufferedStream WorkbookStream;
		public byte[] XfRecordData;

		public WorkbookSerializationDataExcel2003( Stream workbookStream )
		{
			this.ContextStack = new ContextStack();
			this.CurrentRecordStream = null;
			this.Formats = new List<WorksheetCellFormatData>();
			this.Images = new List<ImageHolder>();
			this.WorkbookStream = new SeekableBufferedStream( workbookStream );
			this.XfRecordData = null;

			// I cached these here because they might be better than doing a Biff8RecordBase.GetBiffRecord after every record.
			_boolerrRecord = new BOOLERRRecord();
			_blankRecord = new BLANKRecord();
			_labelsstRecord = new LABELSSTRecord();
			_formulaRecord = new FORMULARecord();
			_numberRecord = new NUMBERRecord();
			_rkRecord = new RKRecord();
			_rowRecord = new ROWRecord();
		}

		/// <summary>
		/// Reads everything from xfRecordsStart up to the current position as back-to-back 24-byte
		/// records and keeps only their 20-byte bodies. Each record is a 2-byte type, a 2-byte
		/// length and the body. The stream position is restored afterwards, even if reading throws.
		/// </summary>
		public void CacheXFRecordData( long xfRecordsStart )
		{
			long pos = this.WorkbookStream.Position;

			try
			{
				byte[] data = new byte[(int)( this.WorkbookStream.Position - xfRecordsStart )];
				this.WorkbookStream.Position = xfRecordsStart;

				this.WorkbookStream.Read( data, 0, data.Length );

				// And now save off the section of each record that is saveable.
				const int COPY_DATA_SIZE = 20;
				const int RECORD_SIZE = 24;

				// For example, 245 bytes read gives 10 entries and 200 bytes of XfRecordData, and
				// the 5 trailing bytes are dropped.
				int numEntries = data.Length / RECORD_SIZE;
				this.XfRecordData = new byte[COPY_DATA_SIZE * numEntries];

				for ( int i = 0; i < numEntries; i++ )
				{
					int dataIdx = i * RECORD_SIZE + 2 /* skip over type-id */ + 2 /* skip over data-length */;
					int copyDataIdx = i * COPY_DATA_SIZE;
					Buffer.BlockCopy( data, dataIdx, this.XfRecordData, copyDataIdx, COPY_DATA_SIZE );
				}
			}
			finally
			{
				this.WorkbookStream.Position = pos;
			}
		}

		/// <summary>
		/// Every call for one of the seven cached types returns the same instance. Any other type
		/// goes through the generic GetBiffRecord with the BIFF8 creation callback.
		/// </summary>
		public Biff8RecordBase GetBiffRecord( BIFF8RecordType type )
		{
			switch ( type )
			{
				case BIFF8RecordType.BOOLERR:
					return _boolerrRecord;
				case BIFF8RecordType.BLANK:
					return _blankRecord;
				case BIFF8RecordType.LABELSST:
					return _labelsstRecord;
				case BIFF8RecordType.FORMULA:
					return _formulaRecord;
				case BIFF8RecordType.NUMBER:
					return _numberRecord;
				case BIFF8RecordType.RK:
					return _rkRecord;
				case BIFF8RecordType.ROW:
					return _rowRecord;
				default:
					return (Biff8RecordBase)BiffRecordBase<BIFF8RecordType, WorkbookLoadManagerExcel2003, WorkbookSaveManagerExcel2003>.GetBiffRecord( type, Biff8RecordBase.CreateBiffRecordCallback );
			}
		}

		#region Class ImageHolder
		public class ImageHolder
		{
			public ImageHolder( ExcelImage image, uint referenceCount = 1 )
			{
				this.Image = image;
				this.ReferenceCount = referenceCount;
			}

			public ExcelImage Image { get; private set; }

			public uint ReferenceCount { get; set; }

			/// <summary>
			/// Equality and the hash code depend only on Image and ignore ReferenceCount. Both
			/// calls require Image to be non-null.
			/// </summary>
			public override bool Equals( object obj )
			{
				ImageHolder other = obj as ImageHolder;
				return other != null && this.Image.Equals( other.Image );
			}

			public override int GetHashCode()
			{
				return this.Image.GetHashCode();
			}
		}
		#endregion Class ImageHolder
	}
}
