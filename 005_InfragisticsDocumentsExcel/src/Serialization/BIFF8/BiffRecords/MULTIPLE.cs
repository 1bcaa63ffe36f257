using System;


namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    #region CellDefinition

    /// <summary>
    /// One cell of a multi-cell record: its format index and its value (null for blank cells).
    /// </summary>
    internal struct CellDefinition
    {
        public readonly object Value;
        public readonly ushort FormatIndex;

        public CellDefinition(ushort formatIndex, object value)
        {
            this.Value = value;
            this.FormatIndex = formatIndex;
        }
    }
    #endregion // CellDefinition

    #region MultipleCellValueRecordBase

    /// <summary>
    /// Layout shared by the multi-cell records: row, first column, one entry per cell, then the
    /// last column as the final 2 bytes.
    /// </summary>
    internal abstract class MultipleCellValueRecordBase : Biff8RecordBase
    {
        #region Methods

        protected abstract CellDefinition[] LoadCellValues(WorkbookLoadManagerExcel2003 loadManager, int numberOfCells, ref byte[] data, ref int dataIndex);
        protected abstract void SaveCellValues(WorkbookSaveManagerExcel2003 saveManager, CellDefinition[] value);

        /// <summary>
        /// Gives the record a chance to load the serialized data into the model.
        /// </summary>
        /// <remarks>
        /// <p class="body">The record can assume that the <see cref="LoadManager.CurrentRecordHeader"/> is set to its BIFF header
        /// and that the <see cref="LoadManager.CurrentRecordStream"/> is ready to be read from at the beginning of its data.</p></remarks>
        /// <param name="loadManager">An object that can be used to store data while loading.</param>
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
            if (worksheet == null)
                return;

            // Starts empty, and the FromBuffer readers fill it from the stream as needed.
            byte[] bytesRead = new byte[0];
            int dataIndex = 0;

            ushort row = loadManager.CurrentRecordStream.ReadUInt16FromBuffer(ref bytesRead, ref dataIndex);
            short firstColumn = loadManager.CurrentRecordStream.ReadInt16FromBuffer(ref bytesRead, ref dataIndex);

            ushort lastColumn;
            // The last column sits at the end of the record. When the whole record is already
            // buffered it is read from there; otherwise the stream seeks to the final 2 bytes.
            if (bytesRead.Length == loadManager.CurrentRecordStream.Length)
            {
                lastColumn = BitConverter.ToUInt16(bytesRead, bytesRead.Length - 2);
            }
            else
            {
                long position = loadManager.CurrentRecordStream.Position;
                loadManager.CurrentRecordStream.Position = loadManager.CurrentRecordStream.Length - 2;
                lastColumn = loadManager.CurrentRecordStream.ReadUInt16();
                loadManager.CurrentRecordStream.Position = position;
            }

            // The cell count is inclusive. For example, columns 3 through 7 give 7 - 3 + 1 = 5
            // cells.
            CellDefinition[] cellDefinitions = this.LoadCellValues(loadManager, lastColumn - firstColumn + 1, ref bytesRead, ref dataIndex);

            WorksheetRow wsRow = loadManager.GetRow(worksheet, row);

            short i = 0;
            // col is a short, so a last column above short.MaxValue would wrap.
            for (short col = firstColumn; col <= lastColumn; col++)
            {
                // Each cell index maps straight into the format table that was loaded earlier.
                WorksheetCellFormatData formatData = loadManager.Formats[cellDefinitions[i].FormatIndex];
                wsRow.SetCellFormatWhileLoading(col, formatData);

                wsRow.SetCellValueRaw(col, cellDefinitions[i].Value, true);
                i++;
            }
        }

        /// <summary>
        /// Gives the record a chance to save its data from the model.
        /// </summary>
        /// <remarks>
        /// <p class="body">The record can assume that the <see cref="LoadManager.CurrentRecordStream"/> is ready to be written to.
        /// The record does not have to set any values on the <see cref="LoadManager.CurrentRecordHeader"/>.</p></remarks>
        /// <param name="saveManager">An object that can be used to store data while saving.</param>
        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            MultipleCellValueInfo cellInfo = saveManager.ContextStack.Get<MultipleCellValueInfo>();

            if (cellInfo == null)
                return;

            saveManager.CurrentRecordStream.Write((ushort) cellInfo.RowIndex);
            saveManager.CurrentRecordStream.Write((ushort) cellInfo.FirstColumnIndex);

            CellDefinition[] cellDefinitions = new CellDefinition[cellInfo.NumberOfCells];

            for (int i = 0; i < cellInfo.NumberOfCells; i++)
            {
                ushort formatIndex = saveManager.GetCellFormatIndex(cellInfo.GetCellFormat(i));

                cellDefinitions[i] = new CellDefinition(formatIndex, cellInfo.GetValue(i));
            }

            this.SaveCellValues(saveManager, cellDefinitions);

            // The last column is written after the cell data so that it lands as the final 2
            // bytes, where Load expects it.
            saveManager.CurrentRecordStream.Write((ushort) cellInfo.LastColumnIndex);
        }
        #endregion // Methods
    }
    #endregion // MultipleCellValueRecordBase
}
