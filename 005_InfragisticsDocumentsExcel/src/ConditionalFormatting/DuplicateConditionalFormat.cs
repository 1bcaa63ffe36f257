/*
 * Highlights cells whose value the shared DuplicateValueHolder reports as a duplicate within the
 * condition's regions. The holder is built lazily from Regions on the first MeetsCriteria call and
 * reused for the cells evaluated after it. A change to any cell in the regions, or removal of the
 * condition, discards the holder, so the next evaluation rebuilds it from the current contents.
 */
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	/// <summary>
	/// A format condition that specifies duplicate values should be highlighted.
	/// </summary>
	public sealed class DuplicateConditionalFormat : ConditionalFormatBase
	{
		/// <summary>
		/// Cached lookup shared by every MeetsCriteria call; null means it must be built again
		/// before the next test.
		/// </summary>
		private UniqueConditionalFormat.DuplicateValueHolder _duplicateValues;
		private DuplicateConditionalFormat() { }

		#region Constructor

		internal DuplicateConditionalFormat( IList<WorksheetRegion> regions )
			: base( regions, FormatConditionType.DuplicateValues )
		{

		}

		#endregion //Constructor

		#region Properties

		#region NotificationType

		/// <summary>
		/// Pairs with OnCellInRegionChanged, which clears the cached duplicate values so they are
		/// recomputed.
		/// </summary>
		internal override FormatConditionNotificationType NotificationType { get { return FormatConditionNotificationType.WhenCellInRegionChanges; } }

		#endregion //NotificationType

		#region TestsNumbers

		internal override bool TestsNumbers { get { return false; } }

		#endregion //TestsNumbers	
	
		#region TestsStrings

		internal override bool TestsStrings { get { return true; } }

		#endregion //TestsStrings

		#endregion //Properties

		#region Methods

		internal override ConditionBase CreateInstance()
		{
			return new DuplicateConditionalFormat();
		}

		internal override void InitializeFrom( ConditionBase source, bool keepSourceFormatting )
		{
			base.InitializeFrom( source, keepSourceFormatting );

			var s = source as DuplicateConditionalFormat;			
		}

		internal override ConditionMatchResult MeetsCriteria( object cellValue, int rowIndex, int columnIndex, Documents.Excel.FormulaUtilities.CalcEngine.RefBase cellRef )
		{
			// Empty cells never match and do not cause the cache to be built.
			if ( cellValue == null )
				return ConditionMatchResult.NoMatch;

			if ( _duplicateValues == null )
				_duplicateValues = new UniqueConditionalFormat.DuplicateValueHolder( Regions );

			if ( !_duplicateValues.IsDuplicate( cellValue ) )
				return ConditionMatchResult.NoMatch;

			return ConditionMatchResult.Match;
		}

		internal override void OnCellInRegionChanged()
		{
			base.OnCellInRegionChanged();
			_duplicateValues = null;
		}

		internal override void OnRemoved()
		{
			base.OnRemoved();
			_duplicateValues = null;
		}
		#endregion //Methods
	}
}
