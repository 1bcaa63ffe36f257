/*
 * Matches a cell only when its value is an ErrorValue, and adds no settings of its own beyond
 * those the base class copies and stores.
 */
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	/// <summary>
	/// A format condition that specifies cells containing errors should be highlighted.
	/// </summary>
	public sealed class ErrorsConditionalFormat : ConditionalFormatBase
	{
		private ErrorsConditionalFormat() { }

		#region Constructor

		internal ErrorsConditionalFormat( IList<WorksheetRegion> regions )
			: base( regions, FormatConditionType.Errors )
		{

		}

		#endregion //Constructor

		#region Properties

		#region TestsNumbers

		internal override bool TestsNumbers { get { return false; } }

		#endregion //TestsNumbers

		#endregion //Properties

		#region Methods

		internal override ConditionBase CreateInstance()
		{
			return new ErrorsConditionalFormat();
		}

		internal override void InitializeFrom( ConditionBase source, bool keepSourceFormatting )
		{
			base.InitializeFrom( source, keepSourceFormatting );

			var s = source as ErrorsConditionalFormat;			
		}

		internal override ConditionMatchResult MeetsCriteria( object cellValue, int rowIndex, int columnIndex, Documents.Excel.FormulaUtilities.CalcEngine.RefBase cellRef )
		{
			// An is-test is false for null, so empty cells fall through to NoMatch along with
			// every non-error value.
			if ( !( cellValue is ErrorValue ) )
				return ConditionMatchResult.NoMatch;

			return ConditionMatchResult.Match;
		}
		#endregion //Methods
	}
}
