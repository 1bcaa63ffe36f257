using System;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Text;
using Infragistics.Documents.Excel.Sorting;
using Infragistics.Documents.OfficeOpenXml.Excel;
using System.Drawing;
using Infragistics.Documents.Excel.ConditionalFormatting;

namespace Infragistics.Documents.Excel.Filtering
{
    /// <summary>
    /// Specifies autofiltering and autosorting options for the worksheet's region.
    /// </summary>
    public class WorksheetFilterSettings : ISortSettingsOwner, IWorkbookProvider, IWorksheetProvider
    {
        #region Member Variables

        private Worksheet _owner;
        private WorksheetRegionAddress? _regionAddress;

        private SortedList<WorksheetColumnFilter, WorksheetColumnFilter> _filters;

        private int _suspendFilteringCount;
        private WorksheetFilterFlags _flags;

        private RelativeIndexSortSettings _sortSettings;
        private bool _isOwnedByCustomView;

        private bool _isUpdatingNamedReference;
        private bool _isSynchronizingFromNamedReference;

        #endregion Member Variables

        #region Static Constructor

        static WorksheetFilterSettings()
        {
        }

        #endregion Static Constructor

        #region Constructor

        internal WorksheetFilterSettings(Worksheet owner, bool isOwnedByCustomView)
        {
            _owner = owner;
            _isOwnedByCustomView = isOwnedByCustomView;
        } 

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Gets the <see cref="WorksheetRegion"/> to autofilter and autosort. Positive row indices only.
        /// </summary>
        /// <seealso cref="WorksheetFilterSettings.SetRegion(string)"/>
        /// <example>
        /// <para class="body">
        /// This code example demonstrates the usage of this API.
        /// </para>
        /// <para class="code">
        /// For C#:
        /// </para>
        /// <code lang = "cs">
        /// Workbook workbook = new Workbook( WorkbookFormat.Excel2007 );
        /// Worksheet worksheet = workbook.Worksheets[ 0 ];
        /// worksheet.FilterSettings.SetRegion( worksheet.Rows[1].Columns[3], worksheet.Rows[5].Columns[9] );
        /// // the worksheet filter settings region was changed
        /// System.Diagnostics.Debug.WriteLine( String.Format( "{0}", worksheet.FilterSettings.Region.ToString( CellReferenceMode.A1, true ) ) );
        ///
        /// Normal Output:
        /// Sheet1!$D$2:$J$6
        /// </code>
        /// </example>
        public WorksheetRegion Region
        {
            get
            {
                if ( !_regionAddress.HasValue )
                {
                    return null;
                }

                return _owner.GetCachedRegion( _regionAddress.Value );
            }
        }

        

        /// <summary>
        /// Gets a worksheet region (<see cref="Sorting.RelativeIndexSortSettings.SortRegion"/>) to autofilter and
        /// autosort relative to the upper-left corner of the  worksheet region (<see cref="WorksheetFilterSettings.Region"/>).
        /// </summary>
        /// <value>
        /// The worksheet regions whose first row is one below the first row of the <see cref="WorksheetFilterSettings.Region"/>
        /// or null when no <see cref="WorksheetFilterSettings.Region"/> was set. Positive row indices only.
        /// </value>
        /// <remarks>
        /// <para class="body">
        /// When there is a region associated with the settings (<see cref="WorksheetFilterSettings.Region"/> is not null)
        /// the property will return the same region minus the top row
        /// </para>
        /// </remarks>
        /// <seealso cref="WorksheetFilterSettings.SetRegion(string)"/>
        /// <example>
        /// <para class="body">
        /// This code example demonstrates the usage of this API.
        /// </para>
        /// <para class="code">
        /// For C#:
        /// </para>
        /// <code lang = "cs">
        /// Workbook workbook = new Workbook( WorkbookFormat.Excel2007 );
        /// Worksheet worksheet = workbook.Worksheets[ 0 ];
        /// worksheet.FilterSettings.SetRegion( worksheet.Rows[1].Columns[3], worksheet.Rows[5].Columns[9] ); 
        ///
        /// // the worksheet filter settings region was changed
        ///
        /// System.Diagnostics.Debug.WriteLine( String.Format( "{0}", worksheet.FilterSettings.Region.ToString( CellReferenceMode.A1, true ) ) );
        ///
        /// // For normal output see the next debug output
        ///
        /// // the auto filter navigation area is one row lower
        ///
        /// System.Diagnostics.Debug.WriteLine( String.Format( "{0}", worksheet.FilterSettings.SortAndFilterAreaRegion.ToString( CellReferenceMode.A1, true ) ) );
        ///
        /// <b>Normal Output:</b>
        /// Sheet1!$D$2:$J$6
        /// Sheet1!$D$3:$J$6
        /// </code>
        /// </example>
        public WorksheetRegion SortAndFilterAreaRegion
        {
            get
            {
                // Don't return worksheet regions whose top row is equal to the bottom row. This should be an invalid region.
                if ( _regionAddress.HasValue && _regionAddress.Value.Height >= 2 )
                {
                    // Drops the header row. For region D2:J6 the result is D3:J6.
                    return _owner.GetCachedRegion( _regionAddress.Value.WithFirstRowIndex( _regionAddress.Value.FirstRowIndex + 1 ) );
                }

                return null;
            }
        }



        /// <summary>
        /// Gets a <see cref="Sorting.RelativeIndexSortSettings"/> object.
        /// </summary>
        /// <value>
        /// The <see cref="Sorting.RelativeIndexSortSettings"/> object that holds the sort settings (sort conditions) for the
        /// current worksheet region (<see cref="WorksheetFilterSettings.Region"/>).
        /// </value>
        public RelativeIndexSortSettings SortSettings
        {
            get
            {
                if ( _sortSettings == null )
                {
                    // Each sort index is checked against the full region as it is added. Indexes
                    // are relative to the first column.
                    _sortSettings = new RelativeIndexSortSettings( this, delegate( RelativeIndex item )
                    {
                        item.ValidateInRegion( this.Region, WorksheetSortType.Rows );
                    } );
                }

                return _sortSettings;
            }
        }

        #endregion Public Properties

        #region Internal Properties

        internal int FiltersCount
        {
            get 
            { 
                if (_filters != null)
                {
                    return _filters.Count;
                }

                return 0; 
            }
        }

        private SortedList<WorksheetColumnFilter, WorksheetColumnFilter> Filters
        {
            get 
            {
                if (_filters == null)
                {
                    _filters = new SortedList<WorksheetColumnFilter, WorksheetColumnFilter>();
                }

                return _filters; 
            }
        }

        private WorksheetRegionAddress RegionAddress
        {
            get 
            {
                if ( !_regionAddress.HasValue )
                {
                    return WorksheetRegionAddress.InvalidReference;
                }

                return _regionAddress.Value; 
            }
            set
            {
                if ( value.IsValid )
                {
                    // An equal valid address, or an invalid value when no region is set, is a
                    // no-op. That way the named reference is not rewritten without need.
                    if ( _regionAddress.HasValue && _regionAddress.Value == value )
                    {
                        return;
                    }
                }
                else
                {
                    if ( !_regionAddress.HasValue )
                    {
                        return;
                    }
                }

                if ( value.IsValid == false )
                    _regionAddress = null;
                else
                    _regionAddress = value;

                // While synchronizing from the named reference, notifications are suppressed so
                // that updating the name does not start another sync back into these settings.
                UpdateFilterAreaNamedReference( _isSynchronizingFromNamedReference );
            }
        }

        #endregion Internal Properties

        #region Public Methods


        /// <summary>
        /// Applies a computed filter to the filter settings.
        /// </summary>
        /// <param name="relativeColumnIndex">The relative column index</param>
        /// <param name="type">The computation type.</param>
        /// <returns>The filter instance.</returns>
        public AverageFilter ApplyAverageFilter( int relativeColumnIndex, AverageFilterType type )
        {
            this.ValidateRelativeColumnIndex( relativeColumnIndex );
            WorksheetColumnFilter columnFilter = new WorksheetColumnFilter( this, relativeColumnIndex );
            AverageFilter filter = new AverageFilter( columnFilter, type );

            ApplyColumnFilter( columnFilter, filter );
            return filter;
        }

        /// <summary>
        /// Applies a custom filter to the filter settings.
        /// </summary>
        /// <overloads>Applies a custom filter to the filter settings.</overloads>
        /// <example>
        /// <para class="body">
        /// This code example demonstrates the usage of this API.
        /// </para>
        /// <para class="code">
        /// For C#:
        /// </para>
        /// <code lang="cs">
        /// void DemoApplyCustomFilter( Worksheet worksheet )
        /// {
        ///     worksheet.Rows[0].Cells[0].SetValue( "Yearly Sales", false );
        ///     worksheet.Rows[1].Cells[0].SetValue( 30122.43, false );
        ///     worksheet.Rows[2].Cells[0].SetValue( 42411.67, false );
        ///     worksheet.Rows[3].Cells[0].SetValue( 11123.76, false );
        ///     worksheet.Rows[4].Cells[0].SetValue( 67422.98, false );
        ///
        ///     worksheet.FilterSettings.SetRegion( worksheet.Rows[0], worksheet.Rows[4] );
        ///     worksheet.FilterSettings.ApplyCustomFilter( 0, CustomFilterCondition.CreateGreaterThanFilterCondition( 40000 ) );
        ///
        /// //  And you will get:
        ///
        ///     Rows[0].Columns[0]
        ///     Yearly Sales
        ///     Rows[1].Columns[0]
        ///     
        ///     Rows[2].Columns[0]
        ///     42411.67
        ///     Rows[3].Columns[0]
        ///     
        ///     Rows[4].Columns[0]
        ///     67422.98
        /// }
        /// </code>
        /// </example>
        /// <param name="relativeColumnIndex">The relative column index.</param>
        /// <param name="condition">A custom filter condition.</param>
        /// <returns>The filter instance.</returns>
        public CustomFilter ApplyCustomFilter( int relativeColumnIndex, CustomFilterCondition condition )
        {
            return this.ApplyCustomFilter( relativeColumnIndex, condition, null, ConditionalOperator.And );
        }

        /// <summary>
        /// Applies a custom filter to the filter settings.
        /// </summary>
        /// <param name="relativeColumnIndex">The relative column index.</param>
        /// <param name="condition1">First custom filter condition.</param>
        /// <param name="condition2">Second custom filter condition.</param>
        /// <param name="conditionalOperator">Conditional operator between condition1 and condition2.</param>
        /// <returns>The filter instance.</returns>
        public CustomFilter ApplyCustomFilter( int relativeColumnIndex, CustomFilterCondition condition1, CustomFilterCondition condition2, ConditionalOperator conditionalOperator )
        {
            this.ValidateRelativeColumnIndex( relativeColumnIndex );
            WorksheetColumnFilter columnFilter = new WorksheetColumnFilter( this, relativeColumnIndex );
            CustomFilter filter = new CustomFilter( columnFilter, condition1, condition2, conditionalOperator );

            ApplyColumnFilter( columnFilter, filter );
            return filter;
        }

        /// <summary>
        /// Applies a dynamic date filter.
        /// </summary>
        /// <param name="relativeColumnIndex">The relative column index.</param>
        /// <param name="type">The dynamic date type.</param>
        /// <param name="value">For M1..M12, this value represents the 1-based month ordinal.</param>
        /// <returns>The filter instance.</returns>
        public DatePeriodFilter ApplyDatePeriodFilter( int relativeColumnIndex, DatePeriodFilterType type, int value )
        {
            this.ValidateRelativeColumnIndex( relativeColumnIndex );
            WorksheetColumnFilter columnFilter = new WorksheetColumnFilter( this, relativeColumnIndex );
            DatePeriodFilter filter = new DatePeriodFilter( columnFilter, type, value );

            ApplyColumnFilter( columnFilter, filter );
            return filter;
        }

        /// <summary>
        /// Applies a fill format filter.
        /// </summary>
        /// <param name="relativeColumnIndex">The relative column index.</param>
        /// <param name="fill">The cell fill.</param>
        /// <returns>The filter instance.</returns>
        public FillFilter ApplyFillFilter( int relativeColumnIndex, CellFill fill )
        {
            this.ValidateRelativeColumnIndex( relativeColumnIndex );
            WorksheetColumnFilter columnFilter = new WorksheetColumnFilter( this, relativeColumnIndex );
            FillFilter filter = new FillFilter( columnFilter, fill );

            ApplyColumnFilter( columnFilter, filter );
            return filter;
        }

        /// <summary>
        /// Applies a fixed values filter.
        /// </summary>
        /// <param name="relativeColumnIndex">The relative column index.</param>
        /// <param name="includeBlanks">Will blanks be included in the filter result.</param>
        /// <param name="displayValues">The list of display values to include in the filter result.</param>
        /// <returns>The filter instance.</returns>
        public FixedValuesFilter ApplyFixedValuesFilter( int relativeColumnIndex, bool includeBlanks, params string[] displayValues )
        {
            return this.ApplyFixedValuesFilter( relativeColumnIndex, includeBlanks, (IEnumerable<string>)displayValues );
        }

        /// <summary>
        /// Applies a fixed values filter.
        /// </summary>
        /// <param name="relativeColumnIndex">The relative column index.</param>
        /// <param name="includeBlanks">Will blanks be included in the filter result.</param>
        /// <param name="displayValues">The <see cref="IEnumerable<string>" /> object that contains the display values to include in the filter result.</param>
        /// <returns>The filter instance.</returns>
        public FixedValuesFilter ApplyFixedValuesFilter( int relativeColumnIndex, bool includeBlanks, IEnumerable<string> displayValues )
        {
            // Checked before the column index, so a null list throws ArgumentNullException even
            // when no region is set.
            if (displayValues == null)
                throw new ArgumentNullException( "displayValues" );

            this.ValidateRelativeColumnIndex( relativeColumnIndex );
            WorksheetColumnFilter columnFilter = new WorksheetColumnFilter( this, relativeColumnIndex );
            FixedValuesFilter filter = new FixedValuesFilter( columnFilter );
            filter.IncludeBlanks = includeBlanks;

            foreach (string val in displayValues)
                filter.DisplayValues.Add( val );
            
            // A fixed values filter that includes no values and no blanks would hide every row, so
            // it is rejected before it is applied.
            if ( filter.IsEmpty )
            {
                throw new InvalidOperationException( Utilities.GetString( "LE_InvalidOperationException_FixedValuesFilterMustAcceptAValue" ) );
            }
            
            this.ApplyColumnFilter( columnFilter, filter );

            return filter;
        }

        /// <summary>
        /// Applies a fixed values filter.
        /// </summary>
        /// <param name="relativeColumnIndex">The relative column index.</param>
        /// <param name="includeBlanks">Will blanks be included in the filter result.</param>
        /// <param name="dateGroups">The list of date groups to include in the filter result.</param>
        /// <returns>The filter instance.</returns>
        public FixedValuesFilter ApplyFixedValuesFilter( int relativeColumnIndex, bool includeBlanks, IEnumerable<FixedDateGroup> dateGroups )
        {
            return this.ApplyFixedValuesFilter( relativeColumnIndex, includeBlanks, CalendarType.Gregorian, dateGroups );
        }

        /// <summary>
        /// Applies a fixed values filter.
        /// </summary>
        /// <param name="relativeColumnIndex">The relative column index.</param>
        /// <param name="includeBlanks">Will blanks be included in the filter result.</param>
        /// <param name="calendarType">The calendar type to use when translating dates to dateGroups.</param>
        /// <param name="dateGroups">The list of date groups to include in the filter result.</param>
        /// <returns>The filter instance.</returns>
        public FixedValuesFilter ApplyFixedValuesFilter( int relativeColumnIndex, bool includeBlanks, CalendarType calendarType, params FixedDateGroup[] dateGroups )
        {
            return this.ApplyFixedValuesFilter( relativeColumnIndex, includeBlanks, calendarType, (IEnumerable<FixedDateGroup>)dateGroups );
        }

        /// <summary>
        /// Applies a fixed values filter.
        /// </summary>
        /// <param name="relativeColumnIndex">The relative column index.</param>
        /// <param name="includeBlanks">Will blanks be included in the filter result.</param>
        /// <param name="calendarType">The calendar type to use when translating dates to dateGroups.</param>
        /// <param name="dateGroups">The <see cref="IEnumerable<FixedDateGroup>" /> object that contains the date groups to include in the filter result.</param>
        /// <returns>The filter instance.</returns>
        public FixedValuesFilter ApplyFixedValuesFilter( int relativeColumnIndex, bool includeBlanks, CalendarType calendarType, IEnumerable<FixedDateGroup> dateGroups )
        {
            if (dateGroups == null)
                throw new ArgumentNullException( "dateGroups" );

            this.ValidateRelativeColumnIndex( relativeColumnIndex );
            WorksheetColumnFilter columnFilter = new WorksheetColumnFilter( this, relativeColumnIndex );
            FixedValuesFilter filter = new FixedValuesFilter( columnFilter );
            filter.CalendarType = calendarType;
            filter.IncludeBlanks = includeBlanks;

            foreach (FixedDateGroup group in dateGroups)
                filter.DateGroups.Add( group );

            // Rejected for the same reason as the string overload when no date group is given and
            // blanks are left out.
            if ( filter.IsEmpty )
            {
                throw new InvalidOperationException( Utilities.GetString( "LE_InvalidOperationException_FixedValuesFilterMustAcceptAValue" ) );
            }
            
            this.ApplyColumnFilter( columnFilter, filter );

            return filter;
        }
        
        /// <summary>
        /// Applies a <see cref="Color"/> font color filter.
        /// </summary>
        /// <overloads>Applies a font color filter.</overloads>
        /// <example>
        /// <para class="body">
        /// This code example demonstrates the usage of this API.
        /// </para>
        /// <para class="code">
        /// For C#:
        /// </para>
        /// <code lang="cs">
        /// void DemoApplyFontColorFilter( Workbook workbook )
        /// {
        ///     Worksheet worksheet = workbook.Worksheets[0];
        ///     worksheet.Rows[0].Cells[0].SetValue( 2400.00, false );
        ///     FormatConditionFont font = worksheet.Rows[0].Cells[0].ApplyConditionalFormatting( CellValueCondition.CreateEqualToFormula( 2400.00 ) ).Styles.Font;
        ///     font.Color = Color.Blue;
        ///
        ///     worksheet.Rows[1].Cells[0].SetValue( 40000.00, false );
        ///     font = worksheet.Rows[1].Cells[0].ApplyConditionalFormatting( CellValueCondition.CreateEqualToFormula( 40000.00 ) ).Styles.Font;
        ///     font.Color = Color.Navy;
        ///
        ///     worksheet.Rows[2].Cells[0].SetValue( 54472.00, false );
        ///     font = worksheet.Rows[2].Cells[0].ApplyConditionalFormatting( CellValueCondition.CreateEqualToFormula( 54472.00 ) ).Styles.Font;
        ///     font.Color = Color.Navy;
        ///
        ///     worksheet.FilterSettings.SetRegion( worksheet.Rows[0], worksheet.Rows[2] );
        ///     worksheet.FilterSettings.ApplyFontColorFilter( 0, Color.Navy );
        ///
        /// //  And you will get:
        ///
        ///     Rows[0].Columns[0]
        ///     
        ///     Rows[1].Columns[0]
        ///     40000
        ///     Rows[2].Columns[0]
        ///     54472
        /// }
        /// </code>
        /// </example>
        /// <param name="relativeColumnIndex">The relative index of the column.</param>
        /// <param name="fontColor">The font color to apply.</param>
        /// <returns>The instance of the font color filter.</returns>
        public FontColorFilter ApplyFontColorFilter( int relativeColumnIndex, Color fontColor )
        {
            return this.ApplyFontColorFilter( relativeColumnIndex, Utilities.ToColorInfo( fontColor ) );
        }
        /// <summary>
        /// Applies a <see cref="WorkbookColorInfo"/> font color filter.
        /// </summary>
        /// <param name="relativeColumnIndex">The relative index of the column.</param>
        /// <param name="fontColorInfo">The info for the font color to apply.</param>
        /// <returns>The instance of the font color filter.</returns>
        public FontColorFilter ApplyFontColorFilter( int relativeColumnIndex, WorkbookColorInfo fontColorInfo )
        {
            this.ValidateRelativeColumnIndex( relativeColumnIndex );
            WorksheetColumnFilter columnFilter = new WorksheetColumnFilter( this, relativeColumnIndex );
            FontColorFilter filter = new FontColorFilter( columnFilter, fontColorInfo );

            ApplyColumnFilter( columnFilter, filter );
            return filter;
        }

        /// <summary>
        /// Applies an icon filter.
        /// </summary>
        /// <param name="relativeColumnIndex">The relative column index.</param>
        /// <param name="iconSet">The icon set.</param>
        /// <param name="iconIndex">The icon from the <paramref name="iconSet"/> which is applied to the cells to filter.</param>
        /// <returns>The icon filter.</returns>
        public IconFilter ApplyIconFilter( int relativeColumnIndex, FormatConditionIconSet iconSet, int? iconIndex )
        {
            // The index is checked against the icon count of the chosen set before the set is
            // converted to its file-format type.
            Utilities.VerifyEnumValue( iconSet );

            if ( iconIndex != null )
            {
                FormatConditionIcon[] icons = IconSetConditionalFormat.GetIcons( iconSet, false );

                if ( iconIndex.Value < 0 || iconIndex.Value >= icons.Length )
                    throw new ArgumentOutOfRangeException( "iconIndex" );
            }

            ST_IconSetType apiIconSet = Utilities.FromFormatConditionIconSet( iconSet );

            // Non-negative after the check above, so the cast to uint cannot wrap.
            uint? apiIconIndex = iconIndex != null ? (uint)iconIndex.Value : (uint?)null;
            return this.ApplyIconFilter( relativeColumnIndex, apiIconSet, apiIconIndex );
        }

        internal IconFilter ApplyIconFilter( int relativeColumnIndex, ST_IconSetType iconSet, uint? iconIndex )
        {
            this.ValidateRelativeColumnIndex( relativeColumnIndex );
            WorksheetColumnFilter columnFilter = new WorksheetColumnFilter( this, relativeColumnIndex );
            IconFilter filter = new IconFilter( columnFilter, iconSet, iconIndex );

            ApplyColumnFilter( columnFilter, filter );
            return filter;
        }

        /// <summary>
        /// Applies a relative date range filter.
        /// </summary>
        /// <example>
        /// <para class="body">
        /// This code example demonstrates the usage of this API.
        /// </para>
        /// <para class="code">
        /// For C#:
        /// </para>
        /// <code lang="cs">
        /// void DemoApplyRelativeDateRangeFilter( Worksheet worksheet )
        /// {
        ///     worksheet.Rows[0].Cells[0].SetValue( "Order Number", false );
        ///     worksheet.Rows[1].Cells[0].SetValue( 236, false );
        ///     worksheet.Rows[2].Cells[0].SetValue( 258, false );
        ///     worksheet.Rows[3].Cells[0].SetValue( 486, false );
        ///     worksheet.Rows[4].Cells[0].SetValue( 398, false );
        ///
        ///     worksheet.FilterSettings.SetRegion( worksheet.Rows[0], worksheet.Rows[4] );
        ///     worksheet.FilterSettings.ApplyRelativeDateRangeFilter( 0, RelativeDateRangeOffset.Last, RelativeDateRangeDuration.Week );
        ///
        /// //  And you will get:
        ///
        ///     Rows[0].Columns[0]
        ///     Order Number
        ///     Rows[1].Columns[0]
        ///     
        ///     Rows[2].Columns[0]
        ///     
        ///     Rows[3].Columns[0]
        ///     
        ///     Rows[4].Columns[0]
        ///
        /// }
        /// </code>
        /// <para class="code">
        /// For Visual Basic:
        /// </para>
        /// <code lang="vb">
        /// Private Sub DemoApplyRelativeDateRangeFilter(ByVal worksheet As Worksheet)
        ///     worksheet.Rows(0).Cells(0).SetValue("Order Number", False)
        ///     worksheet.Rows(1).Cells(0).SetValue(236, False)
        ///     worksheet.Rows(2).Cells(0).SetValue(258, False)
        ///     worksheet.Rows(3).Cells(0).SetValue(486, False)
        ///     worksheet.Rows(4).Cells(0).SetValue(398, False)
        /// 
        ///     worksheet.FilterSettings.SetRegion(worksheet.Rows(0), worksheet.Rows(4))
        ///     worksheet.FilterSettings.ApplyRelativeDateRangeFilter(0, RelativeDateRangeOffset.Last, RelativeDateRangeDuration.Week)
        /// 
        /// '    And you will get:
        /// 
        ///     Rows(0).Columns(0)
        ///     Order Number
        ///     Rows(1).Columns(0)
        ///     
        ///     Rows(2).Columns(0)
        ///     
        ///     Rows(3).Columns(0)
        ///     
        ///     Rows(4).Columns(0)
        ///
        /// End Sub
        /// </code>
        /// </example>
        /// <param name="relativeColumnIndex">The relative column index.</param>
        /// <param name="offset">The relative date range offset.</param>
        /// <param name="duration">The relative date range duration.</param>
        /// <returns>The relative date range filter.</returns>
        public RelativeDateRangeFilter ApplyRelativeDateRangeFilter( int relativeColumnIndex, RelativeDateRangeOffset offset, RelativeDateRangeDuration duration )
        {
            this.ValidateRelativeColumnIndex( relativeColumnIndex );
            WorksheetColumnFilter columnFilter = new WorksheetColumnFilter( this, relativeColumnIndex );
            RelativeDateRangeFilter filter = new RelativeDateRangeFilter( columnFilter, offset, duration );

            ApplyColumnFilter( columnFilter, filter );
            return filter;
        }

        /// <summary>
        /// Applies a top or bottom filter.
        /// </summary>
        /// <example>
        /// <para class="body">
        /// This code example demonstrates the usage of this API.
        /// </para>
        /// <para class="code">
        /// For C#:
        /// </para>
        /// <code lang="cs">
        /// void DemoApplyTopOrBottomFilter( Worksheet worksheet )
        /// {
        ///     worksheet.Rows[0].Cells[0].SetValue( "Sales", false );
        ///     worksheet.Rows[1].Cells[0].SetValue( 5232.23, false );
        ///     worksheet.Rows[2].Cells[0].SetValue( 3456.28, false );
        ///     worksheet.Rows[3].Cells[0].SetValue( 7898.41, false );
        ///     worksheet.Rows[4].Cells[0].SetValue( 16792.34, false );
        ///     worksheet.Rows[5].Cells[0].SetValue( 2212.26, false );
        ///     worksheet.Rows[6].Cells[0].SetValue( 9885.11, false );
        /// 
        ///     worksheet.FilterSettings.SetRegion( worksheet.Rows[0], worksheet.Rows[6] );
        ///     worksheet.FilterSettings.ApplyTopOrBottomFilter( 0, TopOrBottomFilterType.BottomPercent, 20 );
        ///
        /// //  And you will get:
        ///
        ///     Rows[0].Columns[0]
        ///     Sales
        ///     
        ///     Rows[1].Columns[0]
        ///     
        ///     Rows[2].Columns[0]
        ///     
        ///     Rows[3].Columns[0]
        ///     
        ///     Rows[4].Columns[0]
        ///     
        ///     Rows[5].Columns[0]
        ///     2212.26
        ///     Rows[6].Columns[0]
        ///     
        ///
        /// }
        /// </code>
        /// </example>
        /// <overloads>Applies a top or bottom filter.</overloads>
        /// <param name="relativeColumnIndex">The relative column index.</param>
        /// <returns>The filter instance.</returns>
        public TopOrBottomFilter ApplyTopOrBottomFilter( int relativeColumnIndex )
        {
            return this.ApplyTopOrBottomFilter( relativeColumnIndex, TopOrBottomFilterType.TopValues, 10 );
        }

        /// <summary>
        /// Applies a top or bottom filter.
        /// </summary>
        /// <param name="relativeColumnIndex">The relative column index.</param>
        /// <param name="type">The top or bottom filter type.</param>
        /// <param name="value">The top or bottom value limit.</param>
        /// <returns>The filter instance.</returns>
        public TopOrBottomFilter ApplyTopOrBottomFilter( int relativeColumnIndex, TopOrBottomFilterType type, int value )
        {
            this.ValidateRelativeColumnIndex( relativeColumnIndex );
            WorksheetColumnFilter columnFilter = new WorksheetColumnFilter( this, relativeColumnIndex );
            TopOrBottomFilter filter = new TopOrBottomFilter( columnFilter, type, value );

            ApplyColumnFilter( columnFilter, filter );
            return filter;
        }

        /// <summary>
        /// Applies a year-to-date filter.
        /// </summary>
        /// <example>
        /// <para class="body">
        /// This code example demonstrates the usage of this API.
        /// </para>
        /// <para class="code">
        /// For C#:
        /// </para>
        /// <code lang="cs">
        /// void DemoApplyYearToDateFilter( Worksheet worksheet )
        /// {
        ///     worksheet.Rows[0].Cells[0].SetValue( "Order Number", false );
        ///     worksheet.Rows[1].Cells[0].SetValue( 236, false );
        ///     worksheet.Rows[2].Cells[0].SetValue( 258, false );
        ///     worksheet.Rows[3].Cells[0].SetValue( 486, false );
        ///     worksheet.Rows[4].Cells[0].SetValue( 398, false );
        ///
        ///     worksheet.FilterSettings.SetRegion( worksheet.Rows[0], worksheet.Rows[4] );
        ///     worksheet.FilterSettings.ApplyYearToDateFilter( 0 );
        ///
        /// //  And you will get:
        ///
        ///     Rows[0].Columns[0]
        ///     Order Number
        ///     Rows[1].Columns[0]
        ///     
        ///     Rows[2].Columns[0]
        ///     
        ///     Rows[3].Columns[0]
        ///     
        ///     Rows[4].Columns[0]
        ///
        /// }
        /// </code>
        /// </example>
        /// <param name="relativeColumnIndex">The relative column index.</param>
        /// <returns>The year-to-date filter instance.</returns>
        public YearToDateFilter ApplyYearToDateFilter( int relativeColumnIndex )
        {
            this.ValidateRelativeColumnIndex( relativeColumnIndex );
            WorksheetColumnFilter columnFilter = new WorksheetColumnFilter( this, relativeColumnIndex );
            YearToDateFilter filter = new YearToDateFilter( columnFilter );

            this.ApplyColumnFilter( columnFilter, filter );
            return filter;
        }
        /// <summary>
        /// Removes the filter for the specified column.
        /// </summary>
        /// <param name="relativeColumnIndex">The relative column index.</param>
        /// <seealso cref="WorksheetFilterSettings.ReapplyFilters"/>
        /// <seealso cref="WorksheetFilterSettings.ClearFilters"/>
        /// <seealso cref="Filter.RowsToHideCount"/>
        public void ClearFilter( int relativeColumnIndex )
        {
            WorksheetColumnFilter columnFilter = this.GetColumnFilter( relativeColumnIndex );
            if ( columnFilter == null )
                return;

            this.ClearColumnFilterHelper( columnFilter, false );
        }

        /// <summary>
        /// Removes all filters from the columns of the current worksheet region.
        /// </summary>        
        /// <seealso cref="WorksheetFilterSettings.ReapplyFilters"/>
        /// <seealso cref="WorksheetFilterSettings.ClearFilter"/>
        public void ClearFilters()
        {
            if ( _filters == null || _filters.Count == 0 )
                return;

            // Filtering is suspended so that removing every filter leads to a single refilter when
            // this method returns, not one refilter per column.
            try
            {
                this.SuspendFiltering();
                // The values are copied first because ClearColumnFilterHelper removes each entry
                // from _filters, and an enumerator over the live list would fail.
                List<WorksheetColumnFilter> filters = new List<WorksheetColumnFilter>( _filters.Values );
                foreach ( WorksheetColumnFilter filter in filters )
                {
                    ClearColumnFilterHelper( filter, true );

                }
            }
            finally
            {
                this.ResumeFiltering();
            }
        }

        /// <summary>
        /// Removes the <see cref="WorksheetFilterSettings.Region"/> data for the worksheet.
        /// </summary>
        /// <example>
        /// <para class="body">
        /// This code example demonstrates the usage of this API.
        /// </para>
        /// <para class="code">
        /// For C#:
        /// </para>
        /// <code lang="cs">
        /// void DemoClearRegion( Workbook workbook )
        /// {
        ///     Worksheet worksheet = workbook.Worksheets[0];
        ///     worksheet.FilterSettings.SetRegion( worksheet.Rows[1].Cells[1], worksheet.Rows[5].Cells[4] );
        ///     System.Diagnostics.Debug.WriteLine( worksheet.FilterSettings.Region );
        ///     worksheet.FilterSettings.ClearRegion();
        ///     System.Diagnostics.Debug.WriteLine( worksheet.FilterSettings.Region == null );
        /// //    Debug output:
        ///     Sheet1!$B$2:$E$6
        ///     True
        /// }
        /// </code>
        /// </example>
        /// <seealso cref="WorksheetFilterSettings.Region"/>
        /// <seealso cref="WorksheetFilterSettings.SetRegion(string)"/>
        public void ClearRegion()
        {
            this.SetRegionInternal( null );
        }


        /// <summary>
        /// Gets the <see cref="Infragistics.Documents.Excel.Filtering.Filter"/> applied to the specified column.
        /// </summary>
        /// <param name="relativeColumnIndex">The relative column index.</param>
        /// <returns>The filter applied to the column, or null when there is no region or no filter for the column.</returns>
        public Filter GetFilter( int relativeColumnIndex )
        {
            if ( !_regionAddress.HasValue )
                return null;

            WorksheetColumnFilter columnFilter = this.GetColumnFilter( relativeColumnIndex );
            if ( columnFilter == null )
                return null;

            return columnFilter.Filter;
        }

        /// <summary>
        /// Applies the <see cref="Infragistics.Documents.Excel.Filtering.Filter"/>s on the current worksheet region specified in the collection. This will 
        /// autorow-hide (<see cref="Infragistics.Documents.Excel.WorksheetRow.HiddenInternal"/>) rows that do not meet the filter 
        /// criteria. An autorow-hidden row can be shown through the <see cref="Infragistics.Documents.Excel.WorksheetRow.HiddenInternal"/>
        /// property.
        /// </summary>
        public void ReapplyFilters()
        {
            // Filtering needs a header row plus at least one data row. With rows 1 to 5 set as the
            // region, rows 2 to 5 are filtered and row 1 stays visible.
            if ( !this._regionAddress.HasValue || this._filters == null )
                return;

            // To be able to filter the worksheet region the region must have a height of two
            // rows at least - a header row and a single row to filter
            if ( this._regionAddress.Value.Height < 2 )
            {
                return;
            }

            Workbook workbook = this._owner.Workbook;
            // Nothing is filtered during loading or without a workbook. Row visibility then stays
            // as it was read from the file.
            if ( workbook == null || workbook.IsLoading )
                return;

            if ( _isOwnedByCustomView )
            {
                return;
            }

            // need to suspend each column's filtering until we are ready to reapply the filter
            if ( 0 < this._suspendFilteringCount )
            {
                this.RefilterRequired = true;
                return;
            }
            ReapplyFiltersHelper();
        }

        private void ReapplyFiltersHelper()
        {
            if ( _isOwnedByCustomView )
            {
                return;
            }

            // The pending flag is cleared before filtering runs, so a refilter recorded earlier is
            // not run a second time.
            _flags &= ~WorksheetFilterFlags.RefilterRequired;

            if ( this._filters == null )
                return;

            // The filters are copied to a list so that the worksheet works on a snapshot, even if
            // the filter collection changes while filtering runs.
            List<WorksheetColumnFilter> filters = new List<WorksheetColumnFilter>( this._filters.Values );

            // the filters are applied from the SortSettings column range which is smaller
            this._owner.ReapplyFilters( this._regionAddress.Value.FirstRowIndex + 1, this._regionAddress.Value.LastRowIndex, filters );
        }

        /// <summary>
        /// Re-applies sort conditions currently defined on <see cref="WorksheetFilterSettings"/> to cells in the region.
        /// Will do no sort operation if the worksheet has no region.
        /// </summary>
        public void ReapplySortConditions()
        {
            if ( _isOwnedByCustomView )
            {
                return;
            }

            // there is no valid table to sort or there are no sort conditions
            if ( !this._regionAddress.HasValue
                || this._regionAddress.Value.Height < 2
                || this._sortSettings == null
                || this._sortSettings.SortConditions.Count == 0 )
            {
                return;
            }

            this.SortSettings.ReapplySortConditionsToCells();
        }

        /// <summary>
        /// Sets the filter and autosort region.
        /// </summary>
        /// <param name="address">The range of cells on the worksheet to which filters will be applied.</param>
        /// <remarks>
        /// <para class="body">
        /// The address should be specified in A1 format. Absolute and relative references are processed the same way.
        /// </para>
        /// <para class="body">
        /// Note that the <paramref name="address"/> parameter does not support a reference to an external workbook and will be processed as a regular reference to the worksheet.
        /// </para>
        /// </remarks>
        /// <seealso cref="WorksheetFilterSettings.Region"/>
        /// <seealso cref="WorksheetFilterSettings.ClearFilter"/>
        /// <seealso cref="WorksheetFilterSettings.ClearFilters"/>
        public void SetRegion( string address )
        {
            this.SetRegion( address, this._owner.CellReferenceMode );
        }

        public void SetRegion( string address, CellReferenceMode cellReferenceMode )
        {
            this.SetRegionInternal( _owner.GetRegion( address, cellReferenceMode ) );
        }
        #endregion Public Methods

        #region Internal Methods

        #region Utilities


        /// <summary>
        /// Sets the worksheet region (<see cref="WorksheetFilterSettings.Region"/>) to autofilter and autosort. Positive row indices only.
        /// </summary>
        /// <param name="region">The new worksheet region (<see cref="WorksheetFilterSettings.Region"/>) to autofilter and autosort. Positive row indices only.</param>
        internal void SetRegionInternal( WorksheetRegion region )
        {
            WorksheetRegionAddress address;
            if ( region != null )
            {
                address = region.Address;

                if ( this._regionAddress.HasValue == true )
                {
                    if ( this._regionAddress.Value == address )
                    {
                        return;
                    }
                }
            }
            else
            {
                if ( this._regionAddress.HasValue == false )
                {
                    return;
                }

                address = WorksheetRegionAddress.InvalidReference;
            }

            // These checks apply only to a non-null region. Clearing the region always succeeds.
            if ( region != null )
            {
                if ( this._owner != region.Worksheet )
                {
                    throw new InvalidOperationException( Utilities.GetString( "LE_ArgumentException_RegionMustBeOnSameWorksheet" ) );
                }

                // A filter region may not overlap any worksheet table, either through a table's
                // whole region or through a single cell that belongs to a table.
                foreach ( WorksheetTable table in _owner.Tables )
                {
                    if ( region.IntersectsWith( table.WholeTableRegion ) )
                        throw new InvalidOperationException( Utilities.GetString( "LE_InvalidOperationException_OverlappingTable" ) );
                }

                WorksheetRowCollection rows = _owner.Rows;

                foreach ( WorksheetRow row in rows.GetItemsInRange( region.FirstRow, region.LastRow ) )
                {
                    // Column indexes are narrowed to short for the cell lookups, matching the
                    // short column indexes used across this class.
                    for ( int j = region.FirstColumnInternal; j <= region.LastColumnInternal; ++j )
                    {
                        if ( row.GetCellAssociatedTableInternal( (short)j ) != null )
                        {
                            throw new InvalidOperationException( Utilities.GetString( "LE_InvalidOperationException_OverlappingTable" ) );
                        }

                        // We only need to throw an exception if there is a cell value. The presence of a WorksheetCell doesn't mean anything.
                        IRegionBlockingSingleCellComponent cell = row.GetCellValueInternal( (short)j ) as IRegionBlockingSingleCellComponent;
                        if ( cell != null )
                        {
                            cell.OwningValue.ThrowBlockingException();
                        }
                    }
                }
            }

            // Setting a filter region should not lead to filtering.
            try
            {
                this.SuspendFiltering();

                this.ClearFilters();

                this.ClearSortCriteria();
            }
            finally
            {
                this.ResumeFiltering();
            }

            // The address is assigned last, after every validation has passed, so a throw leaves
            // the previous region in place. Filters and sort conditions, however, have already
            // been cleared by then.
            this.RegionAddress = address;
        }

        internal void OnWorkbookLoaded()
        {
            // Sort settings are finished first, before the region may be cleared below.
            if ( _sortSettings != null ) 
            {
                _sortSettings.OnWorkbookLoaded();
            }

            // Once loading finishes, a filter region that overlaps a table is dropped together
            // with its filters, because tables keep their own filtering. The hidden name is not
            // touched here.
            if ( _regionAddress.HasValue )
            {
                bool wasTableRemoved = false;
                foreach ( WorksheetTable table in _owner.Tables )
                {
                    if ( _regionAddress.Value.IntersectsWith( table.WholeTableRegion.Address ) )
                    {
                        wasTableRemoved = true;
                        break;
                    }
                }

                if ( wasTableRemoved )
                {
                    _regionAddress = null;
                    _filters = null;
                }
            }
        }

        private void ApplyColumnFilter( WorksheetColumnFilter columnFilter, Filter filter )
        {
            columnFilter.InitializeFilter( filter );

            if ( _filters == null )
            {
                _filters = new SortedList<WorksheetColumnFilter, WorksheetColumnFilter>();
            }
            else
            {
                // remove a filter which is already applied to the same column
                short columnIndex = columnFilter.ColumnIndex;
                // _filters is a SortedList ordered by the column filters, and the scan treats it
                // as ascending by ColumnIndex: it stops at the first entry at or past the target
                // column, so at most one existing filter for that column is cleared.
                for ( int i = 0, count = _filters.Count; i < count; ++i )
                {
                    WorksheetColumnFilter existingFilter = _filters.Keys[ i ];
                    short existingColumnIndex = existingFilter.ColumnIndex;
                    if ( existingColumnIndex >= columnIndex )
                    {
                        if ( existingColumnIndex == columnIndex )
                        {
                            // The old filter is cleared before the new one is added because both
                            // would sit at the same column; clearing it reapplies filtering once
                            // with the column unfiltered, and adding the new one reapplies again.
                            ClearColumnFilterHelper( existingFilter, true );
                        }

                        // Leaving the loop right away matters as well as saving time:
                        // ClearColumnFilterHelper has just taken an entry out of _filters, so
                        // count and the later indexes no longer match.
                        break;
                    }
                }
            }

            AddColumnFilterHelper( columnFilter, true );
        }

        private void AddColumnFilterHelper( WorksheetColumnFilter columnFilter, bool wasTransactionStarted )
        {
            // The indexer replaces an equal key rather than throwing. AddFilter below uses Add,
            // which throws on a duplicate column.
            this._filters[ columnFilter ] = columnFilter;

            this.ReapplyFilters();
        }

        private void ClearColumnFilterHelper( WorksheetColumnFilter columnFilter, bool wasTransactionStarted )
        {
            this._filters.Remove( columnFilter );

            this.ReapplyFilters();
        }

        /// <summary>
        /// Clears the sort conditions of the sort settings.
        /// </summary>
        private void ClearSortCriteria()
        {
            if ( this._sortSettings != null )
                this._sortSettings.SortConditions.Clear();
        }

        private WorksheetColumnFilter GetColumnFilter( int relativeColumnIndex )
        {
            // Throws when there is no region or the index is outside the region's width, so
            // ClearFilter and GetFilter reject bad indexes even when no filters exist yet.
            this.ValidateRelativeColumnIndex( relativeColumnIndex );

            // return if there are no filters on the table
            if ( this._filters == null || this._filters.Count == 0 
                || !this._regionAddress.HasValue )
            {
                return null;
            }

            // Filters keep absolute worksheet column indexes, while callers pass indexes relative
            // to the region's first column.
            int filterColIndex = relativeColumnIndex + this._regionAddress.Value.FirstColumnIndex;
            int upperBound = _filters.Count;

            // Same ascending-column scan as in ApplyColumnFilter. With the region starting at
            // column 3 and relativeColumnIndex 2, the loop looks for ColumnIndex 5 and stops at
            // the first key whose column is 5 or more.
            for ( int i = 0; i < upperBound; ++i )
            {
                WorksheetColumnFilter filter = this._filters.Keys[ i ];
                int filterColumnIndex = filter.ColumnIndex;
                if ( filterColumnIndex >= filterColIndex )
                {
                    if ( filterColumnIndex != filterColIndex )
                    {
                        break;
                    }

                    return filter;
                }
            }

            return null;
        }

        private bool GetFlag( WorksheetFilterFlags flag )
        {
            return ( (_flags & flag) == flag );
        }

        private void SetFlag( WorksheetFilterFlags flag, bool value )
        {
            if ( value )
            {
                this._flags |= flag;
            }
            else
            {
                // Clears only the given bits; the byte casts keep the complement inside the enum's
                // byte range, so with RefilterRequired = 1 the mask is 0xFE and every other bit of
                // _flags is kept.
                this._flags = (WorksheetFilterFlags)( (byte)_flags & ( (byte)~( (byte)flag ) ) );
            }
        }

        /// <summary>
        /// Gets or sets whether the filters have changed and need to be refiltered before displaying the table.
        /// </summary>
        private bool RefilterRequired
        {
            get { return this.GetFlag( WorksheetFilterFlags.RefilterRequired ); }
            set { this.SetFlag( WorksheetFilterFlags.RefilterRequired, value ); }
        }

        /// <summary>
        /// Resumes filtering the <see cref="WorksheetFilterSettings"/>.
        /// </summary>
        internal void ResumeFiltering()
        {
            // Every SuspendFiltering must be paired with exactly one ResumeFiltering, usually in a
            // finally block. An extra resume drives the count below zero.
            --_suspendFilteringCount;

            // Counts of zero or less both resume. A pending refilter runs only after the outermost
            // suspension ends.
            if ( 0 >= _suspendFilteringCount && this.RefilterRequired )
            {
                this.RefilterRequired = false;
                this.ReapplyFilters();
            }
        }

        /// <summary>
        /// Suspends the <see cref="WorksheetFilterSettings"/> from filtering.
        /// </summary>
        internal void SuspendFiltering()
        {
            ++_suspendFilteringCount;
        }

        internal ShiftAddressResult ShiftRegion( CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride )
        {
            Workbook workbook = _owner.Workbook;

            WorksheetRegionAddress affectedRegion = shiftOperation.RegionAddressBeforeShift;

            WorksheetRegionAddress region = this.RegionAddress;

            // Exits early unless the affected area covers whole columns, covers whole rows, or
            // contains the filter region. Any other shift leaves this region where it is.
            if ( affectedRegion.IsFullColumnAddress( workbook ) == false &&
                 affectedRegion.IsFullRowAddress( workbook ) == false &&
                 affectedRegion.Contains( region ) == false )
            {
                return ShiftAddressResult.NoShiftResult;
            }

            WorksheetRegionAddress newRegionAddress = region;

            bool wereRemoved = false;

            // The address read above is InvalidReference when no region is set, so this check
            // makes sure nothing is shifted without a real region.
            if ( !this._regionAddress.HasValue )
            {
                return ShiftAddressResult.NoShiftResult;
            }

            shiftOperation.ShiftRegionAddress( ref newRegionAddress, false );

            if ( region == newRegionAddress )
            {
                return ShiftAddressResult.NoShiftResult;
            }

            // A shift that leaves no width or no height means the region's cells were deleted.
            // Filters and sort conditions go away, and filtering is reapplied without them.
            bool isDeletedRegion = newRegionAddress.Width < 1 ||
                                   newRegionAddress.Height < 1;

            if ( isDeletedRegion )
            {
                this.ClearFilters();
                this.ClearSortCriteria();
                // Uses the helper rather than ReapplyFilters so that rows are re-evaluated even
                // while filtering is suspended. ClearFilters has already emptied the list.
                this.ReapplyFiltersHelper();
            }
            else if ( newRegionAddress.Width != region.Width )
            {
                // need to offset the sort regions first column
                if ( this._sortSettings != null )
                {
                    this._sortSettings.OnShiftRegion( newRegionAddress, region, shiftOperation );
                }

                // merge the shifted filters with the already shifted ones
                List<WorksheetColumnFilter> adjusted = new List<WorksheetColumnFilter>();

                if ( shiftOperation.InsertedRegionAddress != null && this._filters != null )
                {
                    foreach ( KeyValuePair<WorksheetColumnFilter, WorksheetColumnFilter> entry in this._filters )
                    {
                        WorksheetColumnFilter colFilter = entry.Key;
                        // Filters at or right of the first inserted column move right with the
                        // inserted cells. They are only collected here and are moved after the
                        // deletion pass.
                        if ( colFilter.Region.FirstColumnIndex >= shiftOperation.InsertedRegionAddress.Value.FirstColumnIndex )
                        {
                            adjusted.Add( colFilter );
                        }
                    }
                }

                // if the deleted col area is between the region table the first and last column remove all removed columns' filters
                if ( shiftOperation.DeletedRegionAddress != null )
                {
                    List<WorksheetColumnFilter> removed = new List<WorksheetColumnFilter>();

                    if ( this._filters != null )
                    {
                        foreach ( KeyValuePair<WorksheetColumnFilter, WorksheetColumnFilter> entry in this._filters )
                        {
                            WorksheetColumnFilter colFilter = entry.Key;
                            WorksheetRegionAddress colReg = colFilter.Region;

                            // check for range intersection
                            if ( colReg.FirstColumnIndex >= shiftOperation.DeletedRegionAddress.Value.FirstColumnIndex
                                && colReg.FirstColumnIndex <= shiftOperation.DeletedRegionAddress.Value.LastColumnIndex )
                            {
                                // remove any (intersection) adjusted ones
                                if ( adjusted.Count > 0 )
                                {
                                    adjusted.Remove( entry.Value );
                                }
                                removed.Add( entry.Value );
                                continue;
                            }

                            // Filters right of the deleted columns are collected so they can move
                            // left with the remaining cells.
                            if ( colFilter.Region.FirstColumnIndex >= shiftOperation.DeletedRegionAddress.Value.FirstColumnIndex )
                            {
                                adjusted.Add( colFilter );
                            }
                        }
                    }

                    if ( removed.Count > 0 )
                    {
                        wereRemoved = true;
                        foreach ( WorksheetColumnFilter colFilter in removed )
                        {
                            this._filters.Remove( colFilter );
                        }
                    }
                }

                // Each moved filter is taken out before its column changes and added back
                // afterwards, because the SortedList key order depends on the column. Changing a
                // key while it is in the list would break lookups.
                if ( adjusted.Count > 0 )
                {
                    // get the adjusted to position
                    foreach ( WorksheetColumnFilter adj  in adjusted )
                    {
                        // remove the prev entry
                        this._filters.Remove( adj );
                        adj.ShiftRegion( shiftOperation, operationOverride );
                        this._filters.Add( adj, adj );
                    }
                }
            }

            // Setting RegionAddress also updates the hidden filter-database name unless this runs
            // during synchronization.
            this.RegionAddress = isDeletedRegion ? WorksheetRegionAddress.InvalidReference : newRegionAddress;

            // Filtering is reapplied only when filters were removed. Shifted filters keep their
            // results because their rows moved together with them.
            if ( wereRemoved == true )
            {
                this.ReapplyFiltersHelper();
            }

            // Called directly as well, so the hidden name is refreshed even though the property
            // setter may already have done so.
            UpdateFilterAreaNamedReference( false );

            return ShiftAddressResult.DidShiftResult;
        }

        #endregion Utilities

        #region AddFilter

        /// <summary>
        /// Adds a column filter to the FilterSettings filters list.
        /// </summary>
        /// <param name="colFilter">The column filter to be added.</param>
        internal void AddFilter( WorksheetColumnFilter colFilter )
        {
            // Does no reapply and no duplicate check. Adding a filter whose key equals an existing
            // one throws.
            this.Filters.Add( colFilter, colFilter );
        }

        #endregion AddFilter

        #region GetSortRegion

        /// <summary>
        /// Gets the specified worksheet region in the current region.
        /// </summary>
        /// <param name="index">The specified worksheet column.</param>
        /// <returns>Returns the specified worksheet region.</returns>
        internal WorksheetRegion GetSortRegion( RelativeIndex index )
        {
            // there is no valid table to sort
            if ( !this._regionAddress.HasValue
                || this._regionAddress.Value.Height < 2 )
            {
                return null;
            }

            // The sort column is relative to the region. The header row is left out, so with
            // region D2:J6 and index 1 the result is E3:E6.
            short columnIndex = (short)( this._regionAddress.Value.FirstColumnIndex + index.Index );
            int firstRowIndex = this._regionAddress.Value.FirstRowIndex + 1;
            WorksheetRegionAddress sortRegionAddress = new WorksheetRegionAddress( firstRowIndex, this._regionAddress.Value.LastRowIndex, columnIndex, columnIndex );

            return _owner.GetCachedRegion( sortRegionAddress );
        }

        #endregion GetSortRegion

        #region InitializeFrom

        /// <summary>
        /// Initializes the WorksheetFilterSettings instance from specified WorksheetFilterSettings object.
        /// </summary>
        /// <param name="filterSettings">The specified WorksheetFilterSettings instance.</param>
        internal void InitializeFrom( WorksheetFilterSettings filterSettings )
        {
            // the two filter setting objects are in the same worksheet
            if ( filterSettings._owner != this._owner )
            {
                throw new InvalidOperationException();
            }

            // This clears the current filters and sort conditions and takes over the source region
            // before the clones are added.
            this.SetRegionInternal( filterSettings.Region );

            // clone the filters
            if ( filterSettings.FiltersCount > 0 )
            {
                foreach ( KeyValuePair<WorksheetColumnFilter, WorksheetColumnFilter> entry in filterSettings.Filters )
                {
                    WorksheetColumnFilter colFilter = entry.Key;
                    // Each clone is rebuilt from the relative column index, so it belongs to this
                    // object and falls into the region just set.
                    WorksheetColumnFilter clonedFilter = new WorksheetColumnFilter( this, colFilter.RelativeColumnIndex );

                    Filter filter = entry.Value.Filter.Clone( clonedFilter );
                    this.ApplyColumnFilter( clonedFilter, filter );
                }
            }

            // clone the auto filter navigation object
            if ( filterSettings.SortAndFilterAreaRegion != null )
            {
                RelativeIndexSortSettings srcSortSettings = filterSettings.SortSettings;
                RelativeIndexSortSettings curSortSettings = this.SortSettings;                

                curSortSettings.InitializeFrom( srcSortSettings );

                if ( srcSortSettings.SortConditions.Count > 0 )
                {
                    List<KeyValuePair<RelativeIndex, SortCondition>> entriesForAdd = new List<KeyValuePair<RelativeIndex, SortCondition>>();
                    foreach ( KeyValuePair<RelativeIndex, SortCondition> entry in srcSortSettings.SortConditions )
                    {
                        int absColIndex = entry.Key.Index;
                        SortCondition condition = entry.Value.Clone();
                        // RelativeIndex keeps the index relative to the region despite the local
                        // name, so the cloned conditions line up with the same columns.
                        entriesForAdd.Add( new KeyValuePair<RelativeIndex, SortCondition>( new RelativeIndex( absColIndex ), condition ) );
                    }

                    curSortSettings.SortConditions.AddRange( entriesForAdd );
                }
            }
        }

        #endregion InitializeFrom

        #region OnCurrentFormatChanged

        internal void OnCurrentFormatChanged( WorkbookFormat oldFormat )
        {
            // No need to adjust anything if there is no region
            if ( !_regionAddress.HasValue )
                return;

            // If the old format already had the smaller limits, the region fits
            if ( (uint)(int)oldFormat < (uint)WorkbookFormat.Excel2007 )
            {
                return;
            }

            // The region only needs clipping when going to a format with smaller limits
            WorkbookFormat newFormat = _owner.CurrentFormat;
            if ( (uint)(int)newFormat >= (uint)WorkbookFormat.Excel2007 )
            {
                return;
            }

            int maxRows = _owner.Rows.MaxCount;
            int maxCols = _owner.Columns.MaxCount;

            // If the region starts outside the new limits, it is removed
            WorksheetRegionAddress filterRegionRef = _regionAddress.Value;
            // A region that starts at the second-to-last allowed row or later is dropped, because
            // clipping could not keep both a header row and a data row.
            if ( filterRegionRef.FirstRowIndex >= maxRows - 1 || filterRegionRef.FirstColumnIndex >= maxCols )
            {
                _regionAddress = null;
                _sortSettings = null;
                _filters = null;
                return;
            }

            // If the end doesn't go past the region that we were in, then we don't have
            // to do anything.
            else if ( filterRegionRef.LastRowIndex < maxRows && filterRegionRef.LastColumnIndex < maxCols )
                return;

            // Otherwise, the region needs to be clipped
            if ( filterRegionRef.LastRowIndex >= maxRows )
                filterRegionRef = filterRegionRef.WithLastRowIndex( maxRows - 1 );

            if ( filterRegionRef.LastColumnIndex >= maxCols )
                filterRegionRef = filterRegionRef.WithLastColumnIndex( (short)( maxCols - 1 ) );

            // The field is set directly, not through RegionAddress, so the hidden name is not
            // rewritten here.
            _regionAddress = filterRegionRef;

            if ( _sortSettings != null )
                _sortSettings.OnWidthChanged( filterRegionRef.Width );

            // Remove any filters that are no longer in the region
            if ( _filters != null && _filters.Count > 0 )
            {
                List<WorksheetColumnFilter> filtersToRemove = new List<WorksheetColumnFilter>();

                foreach ( WorksheetColumnFilter filter in _filters.Keys )
                {
                    // Filters whose absolute column is now past the clipped last column are
                    // collected and removed after the loop, because the key list cannot be changed
                    // while it is enumerated.
                    if ( filter.ColumnIndex > filterRegionRef.LastColumnIndex )
                        filtersToRemove.Add( filter );
                }

                foreach ( WorksheetColumnFilter filter in filtersToRemove )
                    _filters.Remove( filter );
            }
        }

        #endregion // OnCurrentFormatChanged

        #region SynchronizeWithNamedReference

        /// <summary>
        /// A guard keeps this from running again while these settings are themselves updating the
        /// name. Otherwise the change this object made to the name would be read back in a loop.
        /// </summary>
        internal void SynchronizeWithNamedReference( NamedReference reference, bool clearExisting )
        {
            if ( _isUpdatingNamedReference )
                return;

            // During loading, a name that refers to another worksheet is ignored, so the region
            // stays on the owning worksheet.
            if ( _owner != null && _owner.Workbook != null && _owner.Workbook.IsLoading )
            {
                WorksheetRegion referencedRegion = reference.ReferencedRegion;
                if ( referencedRegion != null && referencedRegion.Worksheet != _owner )
                    return;
            }

            // This flag is reset in finally, so a throw from SetRegionInternal, such as an
            // overlapping table, cannot leave it set.
            _isSynchronizingFromNamedReference = true;
            try
            {
                // Clearing first makes SetRegionInternal treat the referenced region as new, so
                // filters and sort conditions are reset even when the address is unchanged.
                if ( clearExisting )
                {
                    this.SetRegionInternal( null );
                }

                this.SetRegionInternal( reference.ReferencedRegion );
            }
            finally
            {
                _isSynchronizingFromNamedReference = false;
            }
        }

        #endregion // SynchronizeWithNamedReference

        #region UpdateFilterDataBaseNamedReference

        internal void UpdateFilterDataBaseNamedReference( bool suppressNotifications, ref NamedReference namedRef, out bool shouldAdd )
        {
            // If we don't have a NamedReference we need to create one
            shouldAdd = namedRef == null;

            // With no region the formula stays "=" with nothing after it. Only the call from
            // UpdateFilterAreaNamedReference is shown, and that call always has a region.
            string formula = "=";

            if ( _regionAddress.HasValue )
            {
                WorksheetRegion region = this.Region;

                // So that we produce a properly-readable formula, use A1 mode.
                formula += region.ToString( CellReferenceMode.A1, true, false, false );
            }

            UpdateSyncedNamedReference( formula, suppressNotifications, ref namedRef );
        }

        private void UpdateSyncedNamedReference( string formula, bool suppressNotifications, ref NamedReference namedRef )
        {
            string refName = NamedReferenceBase.NameFromBuiltInName( BuiltInName.FilterDatabase );

            if ( namedRef == null )
            {
                NamedReferenceCollection namedReferences = null;
                if ( _owner.Workbook != null )
                {
                    namedReferences = _owner.Workbook.NamedReferences;
                }

                // A new name is built with IsInitializing set, so setting its formula, name and
                // hidden flag raises no notifications before it has been added to the collection.
                namedRef = new NamedReference( namedReferences, _owner );
                namedRef.IsInitializing = true;
                namedRef.SetFormula( formula, CellReferenceMode.A1 );
                namedRef.Name = refName;
                namedRef.Hidden = true;
                namedRef.IsInitializing = false;
                return;
            }

            if ( suppressNotifications )
            {
                namedRef.IsInitializing = true;
            }

            namedRef.SetFormula( formula, CellReferenceMode.A1 );

            if ( suppressNotifications )
            {
                namedRef.IsInitializing = false;
            }
        }

        private void UpdateFilterAreaNamedReference( bool suppressNotifications )
        {
            if ( _isOwnedByCustomView )
                return;

            // Marks the update so that SynchronizeWithNamedReference, when the name raises change
            // notifications, returns without acting.
            _isUpdatingNamedReference = true;

            try
            {
                // Keep a reference to the workbook in a local variable since the worksheet
                // does not have a reference to it when it is within a custom view.
                Workbook workbook = _owner.Workbook;

                if ( workbook != null )
                {
                    string refName = NamedReferenceBase.NameFromBuiltInName( BuiltInName.FilterDatabase );
                    NamedReference namedRef = workbook.GetNormalNamedItem( refName, _owner ) as NamedReference;

                    // When no region is set, the hidden filter-database name is removed. Otherwise
                    // it is created or updated to point at the region.
                    if ( _regionAddress.HasValue == false )
                    {
                        if ( namedRef != null )
                        {
                            workbook.HiddenNamedReferences.Remove( namedRef );
                        }
                    }
                    else
                    {
                        bool shouldAdd;
                        UpdateFilterDataBaseNamedReference( false, ref namedRef, out shouldAdd );

                        if ( shouldAdd )
                        {
                            workbook.HiddenNamedReferences.AddInternal( namedRef );
                        }
                    }
                }
            }
            finally
            {
                _isUpdatingNamedReference = false;
            }
        }

        #endregion // UpdateFilterDataBaseNamedReference

        #region ValidateRelativeColumnIndex

        private void ValidateRelativeColumnIndex( int relativeColumnIndex )
        {
            if ( !_regionAddress.HasValue )
            {
                throw new InvalidOperationException( "No region specified." );
            }

            if ( relativeColumnIndex < 0 || relativeColumnIndex >= _regionAddress.Value.Width )
            {
                throw new ArgumentOutOfRangeException( "relativeColumnIndex" );
            }
        }

        #endregion // ValidateRelativeColumnIndex

        #endregion Internal Methods

        #region ISortSettingsOwner Members

        /// <summary>
        /// Any change to the sort conditions re-sorts the cells right away. This does nothing when
        /// the settings belong to a custom view.
        /// </summary>
        void ISortSettingsOwner.OnSortSettingsModified()
        {
            // whenever sort settings are modified we need to reapply the sort conditions
            this.ReapplySortConditions();
        }        

        CultureInfo ISortSettingsOwner.Culture
        {
            get { return _owner.Culture; }
        }

        /// <summary>
        /// Sort settings act on the data rows only, never on the header row.
        /// </summary>
        WorksheetRegion ISortSettingsOwner.SortRegion
        {
            get { return this.SortAndFilterAreaRegion; }
        }

        #endregion // ISortSettingsOwner Members

        #region IWorkbookProvider Members

        Workbook IWorkbookProvider.Workbook
        {
            get { return _owner.Workbook; }
        }

        #endregion IWorkbookProvider Members

        #region IWorksheetProvider Members

        Worksheet IWorksheetProvider.Worksheet
        {
            get { return _owner; }
        }

        #endregion // IWorksheetProvider Members

        #region WorksheetFilterFlags enum

        private enum WorksheetFilterFlags : byte
        {
            RefilterRequired                        = 1

        } 

        #endregion WorksheetFilterFlags enum
    }
}
