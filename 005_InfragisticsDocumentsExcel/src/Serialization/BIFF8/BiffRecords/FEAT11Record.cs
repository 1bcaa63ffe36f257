/*
 * Reads and writes a shared-feature record that describes a worksheet table. Load needs a current
 * worksheet. It reads a header holding the table's overall region, then the feature type, the
 * reserved fields, the range count, the data size and the ranges, and passes a region to the
 * table-feature reader. Any table the reader returns is added to the worksheet. Save needs both a
 * table and its column filter data on the context stack, and writes one range, the whole table
 * region, with a data size of zero.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	#region FEAT11Record Class

	internal class FEAT11Record : Biff8RecordBase
	{
		#region Methods

		#region Public Methods

		#region Serialization [Import]

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>( );
			if ( worksheet == null )
				return;

			WorksheetRegion globalRegion = loadManager.CurrentRecordStream.ReadFrtHeaderU( worksheet );

			SharedFeatureType type = (SharedFeatureType)loadManager.CurrentRecordStream.ReadUInt16( );
			byte reserved1 = (byte)loadManager.CurrentRecordStream.ReadByte( );

			uint reserved2 = loadManager.CurrentRecordStream.ReadUInt32( );

			ushort cref = loadManager.CurrentRecordStream.ReadUInt16( );
			uint cbFeatData = loadManager.CurrentRecordStream.ReadUInt32( );

			// The specification may be wrong: cbFeatData can be 0, in which case the size of the feature data
			// is computed relative to the end of the record.
			uint actualcbFeatData = cbFeatData;
			if ( actualcbFeatData == 0 )
				actualcbFeatData = (uint)( loadManager.CurrentRecordStream.Length - 8 * cref - 27 );

			ushort reserved3 = loadManager.CurrentRecordStream.ReadUInt16( );

			WorksheetRegion[] regions = new WorksheetRegion[ cref ];
			for ( int i = 0; i < cref; i++ )
			{
				regions[ i ] = loadManager.CurrentRecordStream.ReadRef8U( worksheet );
			}

			// A single range takes precedence over the header's region; with zero ranges or
			// several, the header region is used.
			WorksheetRegion region = globalRegion;
			if ( regions.Length == 1 )
				region = regions[ 0 ];

			WorksheetTable listReference = loadManager.CurrentRecordStream.ReadTableFeatureType( worksheet, region );
			
			// A null result from the reader adds nothing.
			if(listReference != null)
				worksheet.Tables.InternalAdd(listReference);
		}

		#endregion // Serialization [Import]

		#region Serialization [Export]

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			WorksheetTable table = saveManager.ContextStack.Get<WorksheetTable>( );
			SortedList<int, TableColumnFilterData> filteredColumnData = saveManager.ContextStack.Get<SortedList<int, TableColumnFilterData>>( );
			if ( table == null || filteredColumnData == null )
				return;

			WorksheetRegion globalRegion = table.WholeTableRegion;
			saveManager.CurrentRecordStream.WriteFrtHeaderU( globalRegion );

			ushort type = (ushort)SharedFeatureType.List;
			byte reserved1 = 0;
			uint reserved2 = 0;

			// Exactly one range is written, so on reload Load picks it over the header region.
			ushort cref = 1;

			// Zero is a size that Load accepts, as its comment on cbFeatData explains.
			uint cbFeatData = 0;
			ushort reserved4 = 0;



			saveManager.CurrentRecordStream.Write( type );
			saveManager.CurrentRecordStream.WriteByte( reserved1 );
			saveManager.CurrentRecordStream.Write( reserved2 );
			saveManager.CurrentRecordStream.Write( cref );
			saveManager.CurrentRecordStream.Write( cbFeatData );
			saveManager.CurrentRecordStream.Write( reserved4 );


			saveManager.CurrentRecordStream.WriteRef8U( globalRegion );
			// The table-feature body follows the range, the position from which Load reads it.
			saveManager.CurrentRecordStream.WriteTableFeatureType(table, filteredColumnData);
		}

		#endregion // Serialization [Export]

		#endregion // Public Methods

		#endregion // Methods

		#region Properties

		#region Type

		public override BIFF8RecordType Type { get { return BIFF8RecordType.FEAT11; } }

		#endregion // Type

		#endregion // Properties
	}

	#endregion
}
