/*
 * Matches every cell whose value is not an ErrorValue, so blank, numeric, text and other values
 * all get the format while error results do not. The class keeps no state of its own, so copying
 * and evaluation rest on ConditionalFormatBase.
 */
using System.Collections.Generic;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
    /// <summary>
    /// Represents a conditional formatting object that applies differential formatting to cells
    /// where the value contains no errors.
    /// </summary>
    /// <seealso cref="Infragistics.Documents.Excel.ConditionalFormatting.IConditionalFormattingObject" />
    /// <seealso cref="Infragistics.Documents.Excel.ConditionalFormatting.ConditionalFormatBase" />
    public sealed class NoErrorsConditionalFormat : ConditionalFormatBase
    {
        #region Private/Internal Constructors/Members

        /// <summary>
        /// Parameterless constructor called by CreateInstance, which makes an empty instance for
        /// InitializeFrom to fill.
        /// </summary>
        private NoErrorsConditionalFormat()
        {
        }

        internal NoErrorsConditionalFormat(IList<WorksheetRegion> regions)
            : base(regions, FormatConditionType.NoErrors)
        {
        }
        #endregion //Private/Internal Constructors/Members

        #region Base class overrides

        #region TestsNumbers

        /// <summary>
        /// Reports that this condition does not test numbers, because the check only asks whether
        /// the value is an error.
        /// </summary>
        internal override bool TestsNumbers
        {
            get { return false; }
        }

        #endregion //TestsNumbers

        #region CreateInstance

        internal override ConditionBase CreateInstance()
        {
            return new NoErrorsConditionalFormat();
        }

        #endregion //CreateInstance

        #region InitializeFrom

        internal override void InitializeFrom(ConditionBase source, bool keepSourceFormatting)
        {
            base.InitializeFrom(source, keepSourceFormatting);

            NoErrorsConditionalFormat typedSource = source as NoErrorsConditionalFormat;
        }

        #endregion //InitializeFrom

        #region MeetsCriteria

        /// <summary>
        /// A null or blank cell value is not an ErrorValue, so it matches.
        /// </summary>
        internal override ConditionMatchResult MeetsCriteria(object cellValue, int rowIndex, int columnIndex, RefBase cellRef)
        {
            if (cellValue is ErrorValue)
                return ConditionMatchResult.NoMatch;

            return ConditionMatchResult.Match;
        }
        #endregion //MeetsCriteria

        #endregion //Base class overrides
    }
}
