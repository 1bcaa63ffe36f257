/*
 * A dynamic date filter whose range runs from January 1 of the current year up to midnight after
 * today. ReinitializeRangeHelper rebuilds that range from the system clock, and Clone carries over
 * a range only once one has been set. When saving, it maps to the yearToDate dynamic filter type.
 */
namespace Infragistics.Documents.Excel.Filtering
{
	#region YearToDateFilter


























public class YearToDateFilter : DateRangeFilter
{
		#region Constructor

				#region YearToDateFilter

		/// <summary>
		/// Leaves the range unset; the dates come from ReinitializeRangeHelper.
		/// </summary>
		internal YearToDateFilter( IFilterable owner ) : base( owner ) { }
				#endregion 	// YearToDateFilter

				#region YearToDateFilter

		internal YearToDateFilter( IFilterable owner, System.DateTime start, System.DateTime end ) : base( owner, start, end ) { }
				#endregion 	// YearToDateFilter

		#endregion 	// Constructor

		#region Base class overrides

				#region Clone

		internal override Filter Clone( IFilterable owner )
		{
			// An uninitialized filter is cloned without dates, so Start and End are not read
			// before a range exists.
			if ( this.IsInitialized )
				return new YearToDateFilter( owner, this.Start, this.End );
			else
				return new YearToDateFilter( owner );
		}
				#endregion 	// Clone

				#region HasSameData

		internal override bool HasSameData(Filter filter)
		{
			if (this == filter)
				return true; 
			
			// Only another YearToDateFilter can hold the same data; the base then compares the
			// dates.
			YearToDateFilter otherFilter = filter as YearToDateFilter;
			if (otherFilter == null)
				return false;
			return base.HasSameData(otherFilter);
		}
				#endregion 	// HasSameData

				#region ReinitializeRangeHelper





		internal override void ReinitializeRangeHelper( out System.DateTime start, out System.DateTime end )
		{
			
			System.DateTime referenceDate = System.DateTime.Now;

			
			// Dropping the time of day means the end bound is exactly midnight after today.
			// Example: on March 5 at 10:30 the range is January 1 to March 6 at 00:00.
			referenceDate = referenceDate.Date;

			end   = referenceDate.AddDays( 1 );
			// The year is taken from today, so on December 31 the range still starts on January 1
			// of the current year.
			start = new System.DateTime( referenceDate.Year, 1, 1 );
		}

				#endregion 	// ReinitializeRangeHelper

				#region Type2007

		internal override Infragistics.Documents.OfficeOpenXml.Excel.ST_DynamicFilterType Type2007
		{
			get { return Infragistics.Documents.OfficeOpenXml.Excel.ST_DynamicFilterType.yearToDate; }
		}
				#endregion 	// Type2007

		#endregion 	// Base class overrides
	}
	#endregion 	// YearToDateFilter
}
