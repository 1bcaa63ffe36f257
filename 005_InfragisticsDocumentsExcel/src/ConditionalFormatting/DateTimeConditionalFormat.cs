 /*
  * Decides whether a cell's date falls in a chosen period measured from today's local date, such
  * as today, the last seven days, a calendar month or a Sunday-based week. MeetsCriteria reads the
  * date from the worksheet row and drops the time of day. It then compares the date with
  * DateTime.Today according to DateOperator, which defaults to Today when no operator is given.
  * InitializeFrom copies the operator onto a blank instance made by CreateInstance.
  */
 using System;

using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	/// <summary>
	/// A format condition that specifies a date based matching behaviour.
	/// </summary>
	public sealed class DateTimeConditionalFormat : ConditionalFormatBase
	{
		internal const string DateOperatorPropertyName = "DateOperator";

		private FormatConditionTimePeriod _dateOperator;

		private DateTimeConditionalFormat()
		{
		}

		#region Constructor
		internal DateTimeConditionalFormat( IList<WorksheetRegion> regions )
			: this( regions, FormatConditionTimePeriod.Today ) { }

		internal DateTimeConditionalFormat( IList<WorksheetRegion> regions, FormatConditionTimePeriod dateOperator )
			: base( regions, FormatConditionType.TimePeriod )
		{
			_dateOperator = dateOperator;
		}
		#endregion //Constructor

		#region Properties

		#region DateOperator

		/// <summary>
		/// Gets or sets the time period that this condition uses when evaluating cells.
		/// </summary>
		public FormatConditionTimePeriod DateOperator
		{
			get
			{
				return _dateOperator;
			}
			set
			{
				if ( value != _dateOperator )
				{
					_dateOperator = value;
				}
			}
		}

		#endregion //DateOperator

		#region RequiresWorksheetRow

		/// <summary>
		/// True because MeetsCriteria looks the date up through Worksheet.Rows[rowIndex] instead of
		/// using the passed cell value.
		/// </summary>
		internal override bool RequiresWorksheetRow { get { return true; } }

		#endregion //RequiresWorksheetRow

		#endregion //Properties

		#region Methods

		internal override ConditionBase CreateInstance()
		{
			return new DateTimeConditionalFormat();
		}

		/// <summary>
		/// Returns the Sunday that starts the week of date and keeps its time of day. For a
		/// Wednesday, DayOfWeek is 3, so three days are subtracted; a Sunday is returned unchanged.
		/// </summary>
		private static DateTime GetFirstDayOfWeek( DateTime date )
		{
			var dayWeek = (Int32)date.DayOfWeek;
			if ( dayWeek == 0 )
			{
				return date;
			}
			else
			{
				return date.AddDays( -dayWeek );
			}
		}

		internal override void InitializeFrom( ConditionBase source, bool keepSourceFormatting )
		{
			base.InitializeFrom( source, keepSourceFormatting );

			var s = source as DateTimeConditionalFormat;
			_dateOperator = s._dateOperator;
		}

		internal override ConditionMatchResult MeetsCriteria( object cellValue, int rowIndex, int columnIndex, Documents.Excel.FormulaUtilities.CalcEngine.RefBase cellRef )
		{
			if ( cellValue == null )
				return ConditionMatchResult.NoMatch;

			DateTime date;

			// The date comes from the cell in the row, not from cellValue, and a cell that cannot
			// be read as a date never matches. The column index is narrowed to Int16 for the
			// lookup.
			if ( !this.Worksheet.TryGetDateTimeFromCell( this.Worksheet.Rows[ rowIndex ], (Int16)columnIndex, out date ) )
				return ConditionMatchResult.NoMatch;

			DateTime parsed = date.Date;
			var temp = DateTime.Today.Date;
			Boolean match = false;

			// take the current date as context for the dates
			switch ( this.DateOperator )
			{
				case FormatConditionTimePeriod.Today:
					match = parsed == temp;
					break;

				case FormatConditionTimePeriod.Yesterday:
					match = parsed == temp.AddDays( -1 );
					break;

				case FormatConditionTimePeriod.Tomorrow:
					match = parsed == temp.AddDays( 1 );
					break;

				case FormatConditionTimePeriod.LastSevenDays:
					// Covers today and the six days before it. With today on the 10th, the 4th
					// through the 10th match, but the 3rd and the 11th do not.
					match = parsed <= temp && parsed > temp.AddDays( -7 );
					break;

				case FormatConditionTimePeriod.ThisMonth:
					match = parsed.Month == temp.Month && parsed.Year == temp.Year;
					break;

				case FormatConditionTimePeriod.NextMonth:
					{
						// AddMonths clamps the day, so January 31 moves to a day in February, and
						// December moves to January of the next year. Only month and year are
						// compared afterwards.
						var next = temp.AddMonths( 1 );
						match = parsed.Month == next.Month && parsed.Year == next.Year;
					}
					break;

				case FormatConditionTimePeriod.LastMonth:
					{
						var last = temp.AddMonths( -1 );
						match = parsed.Month == last.Month && parsed.Year == last.Year;
					}
					break;

				case FormatConditionTimePeriod.ThisWeek:
				case FormatConditionTimePeriod.NextWeek:
				case FormatConditionTimePeriod.LastWeek:
					{
						DateTime firstDate = GetFirstDayOfWeek( temp );

						switch ( this.DateOperator )
						{
							case FormatConditionTimePeriod.NextWeek:
								firstDate = firstDate.AddDays( 7 );
								break;
							case FormatConditionTimePeriod.LastWeek:
								firstDate = firstDate.AddDays( -7 );
								break;
						}

						// A week is the half-open range from a Sunday up to, but not including,
						// the next Sunday. If this week starts on Sunday the 7th, ThisWeek covers
						// the 7th through the 13th and NextWeek the 14th through the 20th.
						if ( parsed >= firstDate )
						{
							DateTime lastDate = firstDate.AddDays( 7 );

							match = parsed < lastDate;
						}
					}
					break;
			}

			if ( !match )
			{
				return ConditionMatchResult.NoMatch;
			}

			return ConditionMatchResult.Match;
		}
		#endregion //Methods
	}
}
