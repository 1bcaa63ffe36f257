using System;
using Infragistics.Documents.Excel.Filtering;
namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    #region AUTOFILTERRecordBase

    // Common base class for the autofilter records
    //
    internal abstract class AUTOFILTERRecordBase : Biff8RecordBase
    {
        public const int CFTNotCustom = 0;
        public const int CFTAboveAverage = 1;
        public const int CFTBelowAverage = 2;
        public const int CFTTomorrow = 8;
        public const int CFTToday = 9;
        public const int CFTYesterday = 10;
        public const int CFTNextWeek = 11;
        public const int CFTThisWeek = 12;
        public const int CFTLastWeek = 13;
        public const int CFTNextMonth = 14;
        public const int CFTThisMonth = 15;
        public const int CFTLastMonth = 16;
        public const int CFTNextQuarter = 17;
        public const int CFTThisQuarter = 18;
        public const int CFTLastQuarter = 19;
        public const int CFTNextYear = 20;
        public const int CFTThisYear = 21;
        public const int CFTLastYear = 22;
        public const int CFTYearToDate = 23;
        public const int CFT1stQuarter = 24;
        public const int CFT2ndQuarter = 25;
        public const int CFT3rdQuarter = 26;
        public const int CFT4thQuarter = 27;
        public const int CFT1stMonth = 28;
        public const int CFT2ndMonth = 29;
        public const int CFT3rdMonth = 30;
        public const int CFT4thMonth = 31;
        public const int CFT5thMonth = 32;
        public const int CFT6thMonth = 33;
        public const int CFT7thMonth = 34;
        public const int CFT8thMonth = 35;
        public const int CFT9thMonth = 36;
        public const int CFT10thMonth = 37;
        public const int CFT11thMonth = 38;
        public const int CFT12thMonth = 39;
        public const double DatePeriodFilterCondition1Value = 6.5012e-319;
        public const double DatePeriodFilterCondition2Value = 1.6643104e-316; 
    }

    #endregion AUTOFILTERRecordBase

    #region AUTOFILTERRecord

    // http://msdn.microsoft.com/en-us/library/dd922698.aspx

    internal class AUTOFILTERRecord : AUTOFILTERRecordBase
    {
        #region Type

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.AUTOFILTER; }
        }

        #endregion Type

        #region Load/Save

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();

            if ( worksheet == null )
                return;


            CustomView curCustomView = loadManager.ContextStack.Get<CustomView>( );
            WorksheetFilterSettings filterSettings = curCustomView != null ? curCustomView.GetFilterSettings( worksheet, true ) : worksheet.FilterSettings;


            if ( filterSettings.Region == null )
                return;


            WorksheetColumnFilter filterable = new WorksheetColumnFilter( filterSettings );
            Filter filter = loadManager.CurrentRecordStream.ReadAutoFilter( worksheet, filterable );
            if ( filter != null )
            {
                filterable.InitializeFilter( filter );
                filterSettings.AddFilter( filterable );
            }
        }

        public override void Save( WorkbookSaveManagerExcel2003 saveManager )
        {
            var tableColumnSaveData = saveManager.ContextStack.Get<TableColumnFilterData>( );
            if ( tableColumnSaveData == null )
                return;

            saveManager.CurrentRecordStream.WriteAutoFilter( tableColumnSaveData );
        }

        #endregion Load/Save
    }

    #endregion AUTOFILTERRecord
}
