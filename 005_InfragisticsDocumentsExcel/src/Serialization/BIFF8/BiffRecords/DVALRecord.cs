/*
 * Writes and reads the header record for a worksheet's data validation. Save emits a payload only
 * for a worksheet that has rules: zero flags, two zero 32-bit values, -1 in the object id field
 * and the rule count. Load reads the same five fields in the same order when a worksheet is
 * current.
 */
using System;
using System.Linq;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	#region Class DVALRecord

	internal class DVALRecord : Biff8RecordBase
	{
		#region Methods

		#region Public methods

		#region Serialization [Import]

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
            if (worksheet == null)
                return;

			ushort flags = loadManager.CurrentRecordStream.ReadUInt16();
			int hCheck = loadManager.CurrentRecordStream.ReadInt32();
			int vCheck = loadManager.CurrentRecordStream.ReadInt32();
			int oid = loadManager.CurrentRecordStream.ReadInt32();
			int countDv = loadManager.CurrentRecordStream.ReadInt32();
		}
        
		#endregion // Serialization [Import]

		#region Serialization [Export]

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			Worksheet worksheet = saveManager.ContextStack.Get<Worksheet>( );
			if ( worksheet == null )
				return;

            // Returning before any write leaves the record with no payload when the worksheet has
            // no rules.
            if (false == worksheet.HasDataValidationRules)
                return;
		
			saveManager.CurrentRecordStream.Write( (ushort)0 );
			saveManager.CurrentRecordStream.Write( (int)0 );
			saveManager.CurrentRecordStream.Write( (int)0 );
			saveManager.CurrentRecordStream.Write( (int)-1 );
			saveManager.CurrentRecordStream.Write( (int)worksheet.DataValidationRules.Count );
		}

		#endregion // Serialization [Export]

		#endregion // Public methods

		#endregion // Methods


		#region Properties

		#region Type

		public override BIFF8RecordType Type { get { return BIFF8RecordType.DVAL; } }

		#endregion // Type

		#endregion // Properties

	}

	#endregion
}
