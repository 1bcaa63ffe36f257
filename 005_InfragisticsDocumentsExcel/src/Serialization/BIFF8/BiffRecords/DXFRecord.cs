using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	#region Class DXFRecord

	/// <summary>
	/// Record holding one differential format, used for instance by conditional formats and tables.
	/// </summary>
	internal class DXFRecord : Biff8RecordBase
	{
		#region Methods

		#region Public methods

		#region Serialization [Import]

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			loadManager.CurrentRecordStream.ReadFrtHeader( );
			DXFRecordInfo info = new DXFRecordInfo();

            ushort grbit = loadManager.CurrentRecordStream.ReadUInt16();
			info.fUIFill = Utilities.TestBit( grbit, 0 );

			bool alcH = Utilities.TestBit( grbit, 1 );
			int reserved = Utilities.GetBits( grbit, 3, 15 );

			info.props = loadManager.CurrentRecordStream.ReadXFProps( );
            
            // Formats are only queued here; LoadHelper builds them later, once the workbook's
            // other formats are available.
            loadManager.DeferredDXFRecords.Add(info);
        }

        /// <summary>
        /// Creates the differential format and appends it, so its index in the list follows record
        /// order.
        /// </summary>
        public static void LoadHelper(WorkbookLoadManagerExcel2003 loadManager, DXFRecordInfo info)
        {
            // create new differential format and add it to the loaded formats
			WorksheetCellFormatData format = loadManager.Workbook.CreateNewWorksheetCellFormatInternal( WorksheetCellFormatType.DifferentialFormat );
			Biff8RecordStream.ApplyXFProps( loadManager.Workbook, format, info.fUIFill, info.props );

			loadManager.Dxfs.Add( format );
        }

		#endregion // Serialization [Import]

		#region Serialization [Export]

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			// get the last added format
			WorksheetCellFormatData format = saveManager.ContextStack.Get<WorksheetCellFormatData>( ); ;
			if ( format == null )
				return;

			saveManager.CurrentRecordStream.WriteFrtHeader( );

			// Excel always sets these flags, even though the attributes overridden by the format might not be set
			// we also have to do the same, otherwise we get a repair prompt
			bool fUIFill = true;
			ushort grbit = 0;
			Utilities.SetBit( ref grbit, fUIFill, 0 );
			// Bit 1 is always set on save as well, whatever the format overrides.
			Utilities.SetBit( ref grbit, true, 1 );
			saveManager.CurrentRecordStream.Write( grbit );

			saveManager.CurrentRecordStream.WriteXFProps( format );
		}

		#endregion // Serialization [Export]

		#endregion // Public methods

		#endregion // Methods


		#region Properties

		#region Type

		public override BIFF8RecordType Type { get { return BIFF8RecordType.DXF; } }

		#endregion // Type

		#endregion // Properties

	}

    /// <summary>
    /// Holds the parsed fill flag and properties of a DXF record until it is applied.
    /// </summary>
    internal class DXFRecordInfo
    {
        public bool fUIFill;
        public XFProp[] props;
    }

	#endregion
}
