/*
 * Decides for each cell whether its numeric value lies above or below the mean of all values in
 * the condition's regions, optionally moved by a multiple of the standard deviation. MeetsCriteria
 * computes that threshold once and stores it in the inherited CachedValue, where NaN means "not
 * computed yet", so later cells reuse it. Changing AboveBelow or NumericStandardDeviation resets
 * the cache to NaN. The format asks to be notified whenever a cell in its regions changes, so a
 * stale mean can be dropped and rebuilt on the next evaluation.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	#region AverageConditionalFormat

	/// <summary>
	/// A class representing a conditional formatting criterion that applies formatting to cells that are above or below the average value for all values in the range, including above or below 1, 2, or 3 standard deviations.
	/// </summary>
	public sealed class AverageConditionalFormat : ConditionalFormatBase
	{
		internal const string AboveBelowPropertyName = "AboveBelow";
		internal const string NumericStandardDeviationPropertyName = "NumericStandardDeviation";

		private FormatConditionAboveBelow _aboveBelow;
		private int _numericStandardDeviation;

		#region Constructor

		/// <summary>
		/// Parameterless form used only by CreateInstance; the clone's settings are then filled in
		/// by InitializeFrom.
		/// </summary>
		private AverageConditionalFormat()
		{
		}


		/// <summary>
		/// NumericStandardDeviation starts at zero, so a new instance compares against the plain
		/// mean until a deviation count is set.
		/// </summary>
		internal AverageConditionalFormat( System.Collections.Generic.IList<WorksheetRegion> regions, FormatConditionAboveBelow aboveBelow  = FormatConditionAboveBelow.AboveAverage )
			: base( regions, FormatConditionType.Average )
		{
			this._aboveBelow = aboveBelow;
		}

		#endregion //Constructor

		#region Base Class Overrides

		#region CreateInstance

		internal override ConditionBase CreateInstance()
		{
			// Returns an empty instance of the same type so the base cloning path can copy
			// settings into it.
			return new AverageConditionalFormat();
		}

		#endregion //CreateInstance

		#region InitializeFrom

		internal override void InitializeFrom( ConditionBase source, bool keepSourceFormatting )
		{
			base.InitializeFrom( source, keepSourceFormatting );
			AverageConditionalFormat averageConditionalFormat = source as AverageConditionalFormat;
			this._aboveBelow = averageConditionalFormat._aboveBelow;
			this._numericStandardDeviation = averageConditionalFormat._numericStandardDeviation;
		}

		#endregion //InitializeFrom

		#region MeetsCriteria

        internal override ConditionMatchResult MeetsCriteria(object cellValue, int rowIndex, int columnIndex, Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.RefBase cellRef)
		{
			// Values that cannot be compared as numbers come back as NaN and never match, whatever
			// the mode.
			double comparable = ConditionBase.GetComparableCellValue(this.Workbook, cellValue);

			if (double.IsNaN(comparable))
				return ConditionMatchResult.NoMatch;

			// A non-NaN cached value is the final threshold, with the deviation shift already
			// applied, so it is used as is.
			double value = this.CachedValue;
			if (double.IsNaN(value))
			{
				value = Utilities.CalculateAverage(this.Workbook, this.Regions);

				// Only the two standard deviation modes read NumericStandardDeviation; every other
				// mode, and a count of zero, keeps the threshold at the mean.
				int numStdDev = 0;
				switch (this.AboveBelow)
				{
					#region BelowStandardDeviation


					#endregion //BelowStandardDeviation
					#region AboveStandardDeviation
					case FormatConditionAboveBelow.AboveStandardDeviation:
					case FormatConditionAboveBelow.BelowStandardDeviation:
						numStdDev = this.NumericStandardDeviation;
						break;
					#endregion //AboveStandardDeviation
				}

				if (0 != numStdDev)
				{
					double stdDev = Utilities.CalculateStandardDeviation(this.Workbook, this.Regions);
					// Example: mean 10, standard deviation 2, count 1 gives 10 + 1 * (-1) * 2 = 8
					// for BelowStandardDeviation and 10 + 1 * 1 * 2 = 12 for
					// AboveStandardDeviation.
					int factor = this.AboveBelow == FormatConditionAboveBelow.BelowStandardDeviation ? -1 : 1;
					value += numStdDev * factor * stdDev;
				}

				this.CachedValue = value;
			}

			// A threshold of negative infinity makes every cell fail, so no comparison is
			// attempted.
			if (double.IsNegativeInfinity(value))
				return ConditionMatchResult.NoMatch;
			
			bool meetsCriteria;
			switch (this.AboveBelow)
			{
				#region AboveAverage
				case FormatConditionAboveBelow.AboveAverage:
				case FormatConditionAboveBelow.AboveStandardDeviation:
				// Any unlisted mode falls through to the strict "greater than" test used for
				// AboveAverage.
				default:
					meetsCriteria = comparable > value;
					break;
				#endregion //AboveAverage
				#region BelowAverage


				case FormatConditionAboveBelow.BelowAverage:
				case FormatConditionAboveBelow.BelowStandardDeviation:
					meetsCriteria = comparable < value;
					break;

				#endregion //BelowAverage
				#region EqualAboveAverage

				// The Equal modes are inclusive, so a cell exactly at the mean matches
				// EqualAboveAverage but not AboveAverage.
				case FormatConditionAboveBelow.EqualAboveAverage:
					meetsCriteria = comparable >= value;
					break;

				#endregion //EqualAboveAverage
				#region EqualBelowAverage

				case FormatConditionAboveBelow.EqualBelowAverage:
					meetsCriteria = comparable <= value;
					break;

				#endregion //EqualBelowAverage
			}

			if (meetsCriteria == false)
				return ConditionMatchResult.NoMatch;

			return ConditionMatchResult.Match;
		}

		#endregion //MeetsCriteria

		#endregion //Base Class Overrides

		#region Properties

			#region AboveBelow

		/// <summary>
		/// Returns/sets whether cell values above or below the average value should be matched.
		/// </summary>
		public FormatConditionAboveBelow AboveBelow
		{
			get { return this._aboveBelow; }
			set
			{
				if ( value != this._aboveBelow )
				{
					this._aboveBelow = value;
					// Resetting to NaN makes the next MeetsCriteria call rebuild the threshold for
					// the new mode instead of reusing the old one.
					this.CachedValue = double.NaN;
					
				}
			}
		}

			#endregion //AboveBelow

            #region NotificationType
            internal override FormatConditionNotificationType NotificationType
            {
                // An edit anywhere in the regions can move the mean and standard deviation, so the
                // cached threshold must be dropped after every such change.
                get { return FormatConditionNotificationType.WhenCellInRegionChanges; }
            }
            #endregion //NotificationType

            #region NumericStandardDeviation

		/// <summary>
		/// Returns/sets the number of standard deviations considered above or below the average when evaluating cell values.
		/// </summary>
		/// <remarks>
		/// <p class="note">Note: This value is only relevant when the <see cref="AboveBelow"/> property is set to a StandardDeviation value.</p>
		/// </remarks>
		public int NumericStandardDeviation
		{
			get { return this._numericStandardDeviation; }
			set
			{
				if ( value != this._numericStandardDeviation )
				{
					this._numericStandardDeviation = value;
					// The deviation count is folded into the cached threshold, so the cache has to
					// be reset here as well.
					this.CachedValue = double.NaN;
					
				}
			}
		}

			#endregion //NumericStandardDeviation

		#endregion //Properties
	}
	#endregion //AverageConditionalFormat
}
