/*
 * Matches cells that hold no value, or whose value is a string that is empty or contains only
 * whitespace. Every other value, numbers included, fails. The format adds no settings of its own,
 * says it can match blank cells, and says it does not test numbers.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
    /// <summary>
	/// A class representing a conditional formatting criterion that applies formatting to cells that are blank (i.e., contain no value).
	/// </summary>
	#region BlanksConditionalFormat

	public sealed class BlanksConditionalFormat : ConditionalFormatBase
	{
		#region Constructor

		/// <summary>
		/// Used only by CreateInstance; the base InitializeFrom then copies the shared data.
		/// </summary>
		private BlanksConditionalFormat()
		{
		}


		internal BlanksConditionalFormat( System.Collections.Generic.IList<WorksheetRegion> regions )
			: base( regions, FormatConditionType.Blanks )
		{
		}

		#endregion //Constructor

		#region Base Class Overrides

		#region CanMatchOnBlanks

		internal override bool CanMatchOnBlanks
		{
			get { return true; }
		}

		#endregion //CanMatchOnBlanks

		#region CreateInstance

		internal override ConditionBase CreateInstance()
		{
			return new BlanksConditionalFormat();
		}

		#endregion //CreateInstance

		#region InitializeFrom

		internal override void InitializeFrom(ConditionBase source, bool keepSourceFormatting)
		{
			base.InitializeFrom(source, keepSourceFormatting);
		}

		#endregion //InitializeFrom

		#region MeetsCriteria

        internal override ConditionMatchResult MeetsCriteria(object cellValue, int rowIndex, int columnIndex, Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.RefBase cellRef)
		{

			// A missing value counts as blank and matches at once.
			if ( null == cellValue )
				return ConditionMatchResult.Match;

			// Example: null and "   " match, while "x", 0 and true fail, because only strings are
			// checked for whitespace.
			string cellValueAsString = cellValue as string;
			if ( null == cellValueAsString || false == string.IsNullOrWhiteSpace(cellValueAsString) )
				return ConditionMatchResult.NoMatch;

			return ConditionMatchResult.Match;
		}

		#endregion //MeetsCriteria

		#region TestsNumbers

		internal override bool TestsNumbers
		{
			get { return false; }
		}

		#endregion //TestsNumbers

		#endregion //Base Class Overrides

	}
	#endregion //BlanksConditionalFormat
}
