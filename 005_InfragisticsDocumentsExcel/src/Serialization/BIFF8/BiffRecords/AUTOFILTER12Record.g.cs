using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.Filtering;
using Biff8RecordStream = Infragistics.Documents.Excel.Serialization.BIFF8.Biff8RecordStream;

using Infragistics.Documents.OfficeOpenXml.Excel;
namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    #region AUTOFILTER12Record

    // http://msdn.microsoft.com/en-us/library/gg482808.aspx

    internal class AUTOFILTER12Record : AUTOFILTERRecordBase
    {
        #region Type

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.AUTOFILTER12; }
        }

        #endregion Type

        #region Load/Save

        public override void Load( WorkbookLoadManagerExcel2003 loadManager )
        {
            Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();

            if ( worksheet == null )
                return;


            // Record Header
            //
            WorksheetRegion filterRegion = loadManager.CurrentRecordStream.ReadFrtRefHeader( worksheet );


            // Common Autofilter Data
            //
            ushort iEntry = loadManager.CurrentRecordStream.ReadUInt16( );
            uint iMac = loadManager.CurrentRecordStream.ReadUInt32( );
            uint grbitCriteriaType = loadManager.CurrentRecordStream.ReadUInt32( );
            uint conditionOneOperator = loadManager.CurrentRecordStream.ReadUInt32( );
            uint cobj = loadManager.CurrentRecordStream.ReadUInt32( );
            uint citmFormula = loadManager.CurrentRecordStream.ReadUInt32( );

            ushort flags = loadManager.CurrentRecordStream.ReadUInt16( );
            bool isColumn = Utilities.TestBit( flags, 3 );

            uint currentTableColumnId = loadManager.CurrentRecordStream.ReadUInt32( );
            uint parentTableColumnCount = loadManager.CurrentRecordStream.ReadUInt32( );


            // Get the column this filter is for
            //
            WorksheetTableColumn column = null;
            
            IFilterable filterable;
            if ( parentTableColumnCount == uint.MaxValue )
            {
                CustomView customView = loadManager.ContextStack.Get<CustomView>( );
                WorksheetFilterSettings filterSettings = customView != null ? customView.GetFilterSettings( worksheet, true ) : worksheet.FilterSettings;
                if ( filterSettings.Region == null )
                    filterSettings.SetRegionInternal( filterRegion );

                filterable = new WorksheetColumnFilter( filterSettings, iEntry );
            }
            else
            {
                WorksheetTable parentTable = worksheet.Tables.GetTableById( parentTableColumnCount );
                if ( parentTable == null )
                    return;

                if ( parentTable.Columns.Count <= iEntry )
                    return;

                column = parentTable.Columns[ iEntry ];
                filterable = column;
            }


            // Encrypted Filter Data
            //
            // Read the encryption info, but don't do anything with it, since this feature is not supported
            byte[] encryptedFilterData = loadManager.CurrentRecordStream.ReadBytes( 16 );


            // Filter Criteria
            //
            Filter filter = null;


            // Read the date filters if needed
            double? dateFilterDouble1 = null;
            double? dateFilterDouble2 = null;

            switch ( conditionOneOperator )
            {
                case CFTAboveAverage:
                case CFTBelowAverage:
                    {
                        Biff8RecordStream.AFDOper filterValue = null;
                        if ( cobj >= 1 )
                        {
                            filterValue = loadManager.CurrentRecordStream.ReadAF12Criteria( worksheet );
                        }

                        ST_FilterOperator filterCompareOperator;
                        if ( conditionOneOperator == CFTAboveAverage )
                        {
                            filterCompareOperator = ST_FilterOperator.greaterThan;
                        }
                        else
                        {
                            filterCompareOperator = ST_FilterOperator.lessThan;
                        }

                        if ( filterValue != null &&
                             filterValue.vt == 4 &&
                             filterValue.grbitSign == filterCompareOperator )
                        {
                            dateFilterDouble1 = filterValue.vtValue;
                        }

                        break;
                    }

                case CFTTomorrow:
                case CFTToday:
                case CFTYesterday:
                case CFTNextWeek:
                case CFTThisWeek:
                case CFTLastWeek:
                case CFTNextMonth:
                case CFTThisMonth:
                case CFTLastMonth:
                case CFTNextQuarter:
                case CFTThisQuarter:
                case CFTLastQuarter:
                case CFTNextYear:
                case CFTThisYear:
                case CFTLastYear:
                case CFTYearToDate:
                    {
                        Biff8RecordStream.AFDOper period1FilterValue = null;
                        Biff8RecordStream.AFDOper period2FilterValue = null;
                        if ( cobj >= 1 )
                        {
                            period1FilterValue = loadManager.CurrentRecordStream.ReadAF12Criteria( worksheet );
                            if ( cobj >= 2 )
                            {
                                period2FilterValue = loadManager.CurrentRecordStream.ReadAF12Criteria( worksheet );
                            }
                        }

                        if ( period1FilterValue != null &&
                             period1FilterValue.vt == 4 &&
                             period1FilterValue.grbitSign == ST_FilterOperator.greaterThanOrEqual )
                        {
                            dateFilterDouble1 = period1FilterValue.vtValue;
                        }

                        if ( period2FilterValue != null &&
                             period2FilterValue.vt == 4 &&
                             period2FilterValue.grbitSign == ST_FilterOperator.lessThan )
                        {
                            dateFilterDouble2 = period2FilterValue.vtValue;
                        }

                        break;
                    }

                case CFT1stQuarter:
                case CFT2ndQuarter:
                case CFT3rdQuarter:
                case CFT4thQuarter:
                case CFT1stMonth:
                case CFT2ndMonth:
                case CFT3rdMonth:
                case CFT4thMonth:
                case CFT5thMonth:
                case CFT6thMonth:
                case CFT7thMonth:
                case CFT8thMonth:
                case CFT9thMonth:
                case CFT10thMonth:
                case CFT11thMonth:
                case CFT12thMonth:
                    {
                        // This filter type does not require any extra parameters
                        if ( cobj >= 1 )
                        {
                            Biff8RecordStream.AFDOper qmequal1 = loadManager.CurrentRecordStream.ReadAF12Criteria( worksheet );
                            if ( cobj >= 2 )
                            {
                                Biff8RecordStream.AFDOper qmequal2 = loadManager.CurrentRecordStream.ReadAF12Criteria( worksheet );
                            }
                        }
                        break;
                    }

                case CFTNotCustom:
                    break;
            }

            filter = DynamicValuesFilter.CreateDynamicValuesFilter( loadManager, filterable, DynamicValuesFilter.FromCft( (int)conditionOneOperator ), dateFilterDouble1, dateFilterDouble2 );


            // Read the general filters if needed
            if ( filter == null )
            {
                switch ( grbitCriteriaType )
                {
                    case 0:
                        {
                            FixedValuesFilter fixedValueFilter = null;

                            if ( cobj != 0 )
                            {
                                if ( fixedValueFilter == null )
                                {
                                    fixedValueFilter = new FixedValuesFilter( filterable );
                                }

                                for ( int i = 0; i < cobj; i++ )
                                {
                                    Biff8RecordStream.AFDOper value = loadManager.CurrentRecordStream.ReadAF12Criteria( worksheet );

                                    if ( value.vt == ( byte )Biff8RecordStream.AFDOperValueType.NoValue )
                                    {
                                        fixedValueFilter.IncludeBlanks = true;
                                    }
                                    else
                                    {
                                        object formattedValue = value.ResolvedValue;

                                        if ( formattedValue != null )
                                            fixedValueFilter.DisplayValues.Add( formattedValue.ToString() );
                                    }
                                }
                            }

                            if ( citmFormula != 0 )
                            {
                                if ( fixedValueFilter == null )
                                {
                                    fixedValueFilter = new FixedValuesFilter( filterable );
                                }

                                for ( int i = 0; i < citmFormula; i++ )
                                {
                                    FixedDateGroup dateGroup = loadManager.CurrentRecordStream.ReadAF12DateInfo( worksheet );

                                    if ( dateGroup != null )
                                    {
                                        fixedValueFilter.DateGroups.Add( dateGroup );
                                    }
                                }
                            }

                            filter = fixedValueFilter;
                            break;
                        }

                    case 1:
                        {
                            WorksheetCellFormatData cellFormat = loadManager.CurrentRecordStream.ReadDXFN12NoCB( );
                            filter = FillFilter.CreateFillFilter( column, cellFormat );
                            break;
                        }

                    case 2:
                        {
                            WorksheetCellFormatData fontFormat = loadManager.CurrentRecordStream.ReadDXFN12NoCB( );
                            filter = FontColorFilter.CreateFontColorFilter( column, fontFormat );
                            break;
                        }

                    case 3:
                        {
                            // Read the icon filter parameters
                            ST_IconSetType? filterIconSet;
                            uint filterIconIndex;
                            loadManager.CurrentRecordStream.ReadAF12CellIcon( out filterIconSet, out filterIconIndex );

                            if ( filterIconSet != null )
                                filter = new IconFilter( column, filterIconSet.Value, filterIconIndex );

                            break;
                        }
                }
            }

            // Add the Filter to the Worksheet if it was loaded
            if ( filter == null )
                return;

            if ( column != null )
            {
                column.Filter = filter;
                return;
            }

            CustomView curCustomView = loadManager.ContextStack.Get<CustomView>( );
            WorksheetFilterSettings sheetFilterSettings = curCustomView != null ? curCustomView.GetFilterSettings( worksheet, true ) : worksheet.FilterSettings;

            WorksheetColumnFilter colFilter = filterable as WorksheetColumnFilter;
            colFilter.InitializeFilter( filter );
            sheetFilterSettings.AddFilter( colFilter );
        }

        public override void Save( WorkbookSaveManagerExcel2003 saveManager )
        {
            var tableColumnSaveData = saveManager.ContextStack.Get<TableColumnFilterData>( );
            if ( tableColumnSaveData == null )
                return;

            var worksheet = saveManager.ContextStack.Get<Worksheet>( );
            if ( worksheet == null )
                return;

            CustomView curCustomView = saveManager.ContextStack.Get<CustomView>( );
            WorksheetFilterSettings filterSettings = curCustomView != null ? curCustomView.GetFilterSettings( worksheet, true ) : worksheet.FilterSettings;


            Filter filter = tableColumnSaveData.Filter;


            // Figure out the table this filter is pointing at
            WorksheetRegion filterRegion = tableColumnSaveData.Column != null ? tableColumnSaveData.Column.Table.FilterRegion : filterSettings.Region;


            // Figure out the filter type
            uint filterType = 0;

            var colorFilter = filter as IColorFilter;
            if ( colorFilter != null )
            {
                if ( colorFilter.IsCellColorFilter == true )
                    filterType = 1;
                else
                    filterType = 2;
            }

            var iconFilter = filter as IconFilter;
            if ( iconFilter != null )
                filterType = 3;

            uint dynamicFilterType = 0;


            // Collect the filter operators
            var operators = new List< Biff8RecordStream.AFDOper >( );
            uint oper1Count = 0;
            uint oper2Count = 0;


            // Collect the additional filter options
            IList< FixedDateGroup > dateGroupObjects;

            var fixedValueFilter = filter as FixedValuesFilter;
            if ( fixedValueFilter != null )
            {
                // Write the allowed text values first.
                if ( tableColumnSaveData.AllowedTextValues != null )
                {
                    for ( int i = 0; i < tableColumnSaveData.AllowedTextValues.Count; i++ )
                    {
                        operators.Add( new Biff8RecordStream.AFDOper( tableColumnSaveData.AllowedTextValues[ i ] ) );
                    }
                }

                if ( fixedValueFilter.IncludeBlanks == true )
                {
                    var oper = new Biff8RecordStream.AFDOper( );
                    oper.vt = ( byte )Biff8RecordStream.AFDOperValueType.NoValue;
                    operators.Add( oper );
                }

                dateGroupObjects = fixedValueFilter.DateGroups;
            }
            else
            {
                dateGroupObjects = new FixedDateGroup[ 0 ];

                var dynamicFilter = filter as DynamicValuesFilter;
                if ( dynamicFilter != null )
                {
                    dynamicFilterType = ( uint )dynamicFilter.Type2003;

                    var averageFilter = filter as AverageFilter;
                    var periodFilter = filter as DatePeriodFilter;
                    var dateRangeFilter = filter as DateRangeFilter;
                    if ( averageFilter != null )
                    {
                        ST_FilterOperator filterOperator = averageFilter.Type == AverageFilterType.AboveAverage ?
                            ST_FilterOperator.greaterThan : ST_FilterOperator.lessThan;

                        operators.Add( new Biff8RecordStream.AFDOper( averageFilter.Average, filterOperator ) );
                    }
                    else if ( periodFilter != null )
                    {
                        operators.Add( new Biff8RecordStream.AFDOper( DatePeriodFilterCondition1Value, ST_FilterOperator.greaterThanOrEqual ) );
                        operators.Add( new Biff8RecordStream.AFDOper( DatePeriodFilterCondition2Value, ST_FilterOperator.lessThan ) );
                    }
                    else if ( dateRangeFilter != null )
                    {
                        double? startDouble = CalcEngine.ExcelCalcValue.DateTimeToExcelDate( saveManager.Workbook, dateRangeFilter.Start );
                        double? endDouble = CalcEngine.ExcelCalcValue.DateTimeToExcelDate( saveManager.Workbook, dateRangeFilter.End );

                        if ( startDouble.HasValue && endDouble.HasValue )
                        {
                            operators.Add( new Biff8RecordStream.AFDOper( startDouble.Value, ST_FilterOperator.greaterThanOrEqual ) );
                            operators.Add( new Biff8RecordStream.AFDOper( endDouble.Value, ST_FilterOperator.lessThan ) );
                        }
                    }
                }
            }


            // Figure out the destination of the filter
            bool isWorksheetFilter = tableColumnSaveData.Column == null;
            uint parentTableColumnCount = uint.MaxValue;

            if ( isWorksheetFilter == false )
                parentTableColumnCount = tableColumnSaveData.Column.Table.Id;


            // Write the record
            saveManager.CurrentRecordStream.WriteFrtRefHeader( filterRegion );

            saveManager.CurrentRecordStream.Write( isWorksheetFilter ? ( ushort )tableColumnSaveData.Index.Index : ( ushort )tableColumnSaveData.Column.Index );
            saveManager.CurrentRecordStream.Write( ( uint )0x00000000 );
            saveManager.CurrentRecordStream.Write( filterType );
            saveManager.CurrentRecordStream.Write( dynamicFilterType );
            saveManager.CurrentRecordStream.Write( ( uint )operators.Count );
            saveManager.CurrentRecordStream.Write( ( uint )dateGroupObjects.Count );

            ushort flags = 0;
            Utilities.SetBit( ref flags, isWorksheetFilter, 3 );

            saveManager.CurrentRecordStream.Write( flags );

            saveManager.CurrentRecordStream.Write( ( uint )0x00000000 );
            saveManager.CurrentRecordStream.Write( parentTableColumnCount );

            // The encrypted filter data - this feature is not supported
            saveManager.CurrentRecordStream.Write( new byte[ 16 ] );


            switch ( filterType )
            {
                case 0:
                    {
                        for ( int i = 0; i < operators.Count; i++ )
                        {
                            saveManager.CurrentRecordStream.CapCurrentBlock( );
                            saveManager.CurrentRecordStream.WriteAF12Criteria( filterRegion, operators[ i ] );
                        }

                        for ( int i = 0; i < dateGroupObjects.Count; i++ )
                        {
                            saveManager.CurrentRecordStream.CapCurrentBlock( );
                            saveManager.CurrentRecordStream.WriteAF12DateInfo( filterRegion, dateGroupObjects[ i ] );
                        }

                        break;
                    }

                case 1:
                case 2:
                    {
                        WorksheetCellFormatData cellFormat = saveManager.CreateDxf( colorFilter );
                        saveManager.CurrentRecordStream.WriteDXFN12NoCB( cellFormat );
                        break;
                    }

                case 3:
                    {
                        var filter12 = iconFilter as IconFilter;
                        saveManager.CurrentRecordStream.WriteAF12CellIcon( filter12.IconSetInternal, filter12.IconIndexInternal.GetValueOrDefault() );
                        break;
                    }
            }
        }

        #endregion Load/Save
    }

    #endregion AUTOFILTER12Record
}
