/*
 * Handles the index over the shared string table. Save writes a bucket size of 8 and then, when
 * any shared strings exist, one entry per item in ExtSstData: an absolute position, an offset in
 * the record block and a zero word. Load either only notes where the record starts, when the
 * shared string record was deferred, or steps over the entries.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	#region EXTSSTRecord Class

	internal class EXTSSTRecord : Biff8RecordBase
	{
		private const ushort BucketSize = 8;


		#region Methods

		#region Public Methods

		#region Serialization [Import]

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			// When the shared string record's position was deferred, this record's start is
			// remembered as well and its body is left unread.
			if ( loadManager.DeferredSstRecordPosition != null )
			{
				loadManager.DeferredExtSstRecordPosition = loadManager.CurrentRecordStream.GetStartOfRecord( );
				return;
			}

			// read bucket size
			ushort cbBlock = loadManager.CurrentRecordStream.ReadUInt16( );
			// A zero bucket size would divide by zero below, so the body is left unread.
			if ( cbBlock == 0 )
				return;

			// skip this record
			int numSi = loadManager.SharedStringTable.Count;
			if ( numSi > 0 )
			{
				// The entry count is the ceiling of the string count over the bucket size; for
				// example, 20 strings in buckets of 8 give 19 / 8 + 1 = 3.
				int cbStreamNum = ( numSi - 1 ) / cbBlock + 1;
				for ( int i = 0; i < cbStreamNum; i++ )
				{
					// Stops early when the record ends before the computed count, so a short
					// record is not read past its end.
					if ( loadManager.CurrentRecordStream.Position == loadManager.CurrentRecordStream.Length )
						break;

					loadManager.CurrentRecordStream.ReadUInt32( );
					loadManager.CurrentRecordStream.ReadUInt16( );
					loadManager.CurrentRecordStream.ReadUInt16( );
				}
			}
		}

		#endregion // Serialization [Import]

		#region Serialization [Export]

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			saveManager.CurrentRecordStream.Write( BucketSize );

			if ( saveManager.TotalSharedStringCount > 0 )
			{
				for ( int i = 0; i < saveManager.ExtSstData.Count; i++ )
				{
					var extSstData = saveManager.ExtSstData[ i ];
					saveManager.CurrentRecordStream.Write( (uint)extSstData.AbsolutePosition );
					saveManager.CurrentRecordStream.Write( (ushort)extSstData.OffsetInRecordBlock );
					saveManager.CurrentRecordStream.Write( (ushort)0 );
				}
			}
		}

		#endregion // Serialization [Export]

		#endregion // Public Methods

		#endregion // Methods




		#region Base Class Overrides

		#region Type

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.EXTSST; }
		}

		#endregion  // Type

		#endregion  // Base Class Overrides

	}

	#endregion  // EXTSSTRecord class

}
