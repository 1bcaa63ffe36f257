/*
 * Matches any cell that holds a value, treating null and strings that are empty or whitespace-only
 * as blank.
 */
using System.Collections.Generic;

using System.Diagnostics;

 using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
    /// <summary>
    /// Represents a no blanks conditional format.
    /// </summary>
    public sealed class NoBlanksConditionalFormat : ConditionalFormatBase
    {
        #region Constructor

        /// <summary>
        /// Parameterless form returned by CreateInstance for InitializeFrom to fill.
        /// </summary>
        private NoBlanksConditionalFormat()
        {
        }

        internal NoBlanksConditionalFormat(IList<WorksheetRegion> regions)
            : base(regions, FormatConditionType.NoBlanks)
        {
        }

        #endregion // Constructor

        #region Base Class Overrides

        #region TestsNumbers

        /// <summary>
        /// False because MeetsCriteria below only checks whether a value is present and never
        /// converts it to a number.
        /// </summary>
        internal override bool TestsNumbers
        {
            get { return false; }
        }

        #endregion // TestsNumbers

        #region CreateInstance

        internal override ConditionBase CreateInstance()
        {
            return new NoBlanksConditionalFormat();
        }

        #endregion // CreateInstance

        #region InitializeFrom

        internal override void InitializeFrom(ConditionBase source, bool keepSourceFormatting)
        {
            base.InitializeFrom(source, keepSourceFormatting);

            NoBlanksConditionalFormat sourceNoBlanksCF = source as NoBlanksConditionalFormat;
            // This class has no fields of its own, so beyond the base copy only the source's type
            // is checked, and only in debug builds.
            Debug.Assert(sourceNoBlanksCF != null);
        }

        #endregion // InitializeFrom

        #region MeetsCriteria

        internal override ConditionMatchResult MeetsCriteria(object cellValue, int rowIndex, int columnIndex, RefBase cellRef)
        {
            if (null == cellValue)
                return ConditionMatchResult.NoMatch;

            string str = cellValue as string;
            // "" and "   " count as blank and give NoMatch, while any other value, including 0,
            // false or "0", gives Match.
            if (null != str && string.IsNullOrWhiteSpace(str))
                return ConditionMatchResult.NoMatch;

            return ConditionMatchResult.Match;
        }

        #endregion // MeetsCriteria

        #endregion // Base Class Overrides
    }
}
