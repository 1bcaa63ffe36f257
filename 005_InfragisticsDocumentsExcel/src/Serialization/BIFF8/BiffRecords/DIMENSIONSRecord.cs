/*
 * Describes a worksheet's bounds as two 32-bit row fields, two 16-bit column fields and a reserved
 * word. Save takes the bounds from the save manager's per-worksheet serialization cache and writes
 * the first row, the first row in the undefined tail, the first column and the first column in the
 * undefined tail, then a zero word. Load steps over the same layout.
 */
using Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords;
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	#region Class DIMENSIONSRecord

	internal class DIMENSIONSRecord : Biff8RecordBase
	{
		#region Methods

		#region Public methods

		#region Serialization [Import]

		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			// The reads must keep this order and these widths, 32-bit rows before 16-bit columns,
			// to consume the record in step.
			loadManager.CurrentRecordStream.ReadUInt32( );
			loadManager.CurrentRecordStream.ReadUInt32( );
			ushort col_first = loadManager.CurrentRecordStream.ReadUInt16( );
			ushort col_last = loadManager.CurrentRecordStream.ReadUInt16( );
			ushort reserved = loadManager.CurrentRecordStream.ReadUInt16( );
		}

		#endregion // Serialization [Import]

		#region Serialization [Export]

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			Worksheet worksheet = saveManager.ContextStack.Get<Worksheet>( );
			if ( worksheet == null )
				return;

			// The bounds come from the save manager's cache for this worksheet rather than being
			// recomputed here.
			WorksheetSerializationCache cache = saveManager.GetSerializationCache( worksheet );

			saveManager.CurrentRecordStream.Write( cache.FirstRow );
			saveManager.CurrentRecordStream.Write( cache.FirstRowInUndefinedTail );
			saveManager.CurrentRecordStream.Write( cache.FirstColumn );
			saveManager.CurrentRecordStream.Write( cache.FirstColumnInUndefinedTail );
			saveManager.CurrentRecordStream.Write( (ushort)0 );
		}

		#endregion // Serialization [Export]

		#endregion // Public methods

		#endregion // Methods

		#region Properties

		#region Type

		public override BIFF8RecordType Type { get { return BIFF8RecordType.DIMENSIONS; } }

		#endregion // Type

		#endregion // Properties

	}

	#endregion
}
