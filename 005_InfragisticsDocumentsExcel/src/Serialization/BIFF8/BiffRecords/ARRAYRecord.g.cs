using System;
using System.Collections.Generic;
namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    #region ARRAYRecord

    // http://msdn.microsoft.com/en-us/library/dd908426.aspx

    internal class ARRAYRecord : Biff8RecordBase
    {
        #region Type

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.ARRAY; }
        }

        #endregion Type

        #region Load/Save

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();

            if ( worksheet == null )
                return;

            byte[] buffer = new byte[0];
            int offset = 0;

            ushort rwFirst = loadManager.CurrentRecordStream.ReadUInt16FromBuffer( ref buffer, ref offset );
            ushort rwLast = loadManager.CurrentRecordStream.ReadUInt16FromBuffer( ref buffer, ref offset );
            byte colFirst = loadManager.CurrentRecordStream.ReadByteFromBuffer( ref buffer, ref offset );
            byte colLast = loadManager.CurrentRecordStream.ReadByteFromBuffer( ref buffer, ref offset );
            ushort flags = loadManager.CurrentRecordStream.ReadUInt16FromBuffer( ref buffer, ref offset );
            bool recalculateAlways = ( flags & 0x0001 ) == 0x0001;

            bool isDirtyOnLoad = ( flags & 0x0002 ) == 0x0002;

            loadManager.CurrentRecordStream.ReadUInt32FromBuffer( ref buffer, ref offset );
            ArrayFormula arrayFormula = loadManager.LoadArrayFormula( ref buffer, ref offset );

            arrayFormula.IsDirtyOnLoad = isDirtyOnLoad;

            arrayFormula.ApplyTo( worksheet.GetCachedRegion( rwFirst, colFirst, rwLast, colLast ) );

            // Apply the cached values of all shared formula roots in the region now that we have created the array formula.
            List<KeyValuePair<WorksheetCellAddress, Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue>> sharedFormulasRootsCopy =
                new List<KeyValuePair<WorksheetCellAddress, Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue>>( loadManager.PendingSharedFormulaRoots );

            foreach ( KeyValuePair<WorksheetCellAddress, Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue> sharedFormulaRootPair in sharedFormulasRootsCopy )
            {
                WorksheetCellAddress location = sharedFormulaRootPair.Key;
                Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue value = sharedFormulaRootPair.Value;

                int locationRowIndex = location.RowIndex;
                short locationColumnIndex = location.ColumnIndex;

                if ( rwFirst <= locationRowIndex && locationRowIndex <= rwLast &&
                     colFirst <= locationColumnIndex && locationColumnIndex <= colLast )
                {
                    loadManager.PendingSharedFormulaRoots.Remove( location );

                    worksheet.Rows[ locationRowIndex ].SetCachedCalculatedValue( locationColumnIndex, value, false );
                }
            }
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            CellContext cellContext = saveManager.CurrentCellContext;
            ArrayInteriorFormula arrayInteriorFormula = cellContext.Value as ArrayInteriorFormula;

            if ( arrayInteriorFormula == null )
                return;

            ArrayFormula arrayFormula = arrayInteriorFormula.ArrayFormula;


            saveManager.CurrentRecordStream.Write( ( ushort )arrayFormula.CellRange.FirstRow );
            saveManager.CurrentRecordStream.Write( ( ushort )arrayFormula.CellRange.LastRow );
            saveManager.CurrentRecordStream.Write( ( byte )arrayFormula.CellRange.FirstColumn );
            saveManager.CurrentRecordStream.Write( ( byte )arrayFormula.CellRange.LastColumn );

            ushort reservedFLAG = 0x0000;

            if ( arrayFormula.RecalculateAlways )
                reservedFLAG |= 0x0001;


            if ( cellContext.Row.GetCellCalcReference( saveManager.CurrentCellDataContext.ColumnIndex ).ShouldBeRecalculatedOnNextLoad() )
                reservedFLAG |= 0x0002;

            saveManager.CurrentRecordStream.Write( reservedFLAG );


            saveManager.CurrentRecordStream.Write( 0x00000000U );

            saveManager.SaveFormula( arrayFormula, true, false, true );
        }

        #endregion Load/Save
    }

    #endregion ARRAYRecord
}
