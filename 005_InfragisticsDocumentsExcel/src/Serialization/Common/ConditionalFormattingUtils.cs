/*
 * Turns conditional formatting rules into the Excel formula text stored for them, in Excel 2007
 * format with A1 references. A threshold condition that carries a Formula object is rendered
 * through a FormulaContext and FormulaStringGenerator. The other overloads build text by placing
 * the rule's upper-left cell reference into fixed formula templates. The template is chosen by the
 * rule's condition type, text operator or time period, and unique or duplicate rules also use the
 * rule's regions. Each overload returns null when it has nothing to build from, and no state is
 * kept between calls.
 */
namespace Infragistics.Documents.Excel.Serialization.Common
{
    using System;
    using System.Collections.Generic;
    using Infragistics.Documents.Excel.ConditionalFormatting;
    using Infragistics.Documents.Excel.FormulaUtilities;

    internal static class ConditionalFormattingUtils
    {
        #region GetFormula
        /// <summary>
        /// Gets formula.
        /// </summary>
        /// <param name="condition">The condition.</param>
        public static string GetFormula(ThresholdConditionBase condition)
        {
            // A threshold with no formula object yields null rather than text.
            Formula formula = condition.Formula;
            if (formula == null)
            {
                return null;
            }
            WorksheetCellAddress cellReference = formula.OwningCellAddress;
            // The context is placed at the formula's owning cell, so the generator is given the
            // row and column of the cell the formula belongs to.
            FormulaContext context = new FormulaContext((Sheet)condition.Worksheet, cellReference.RowIndex, cellReference.ColumnIndex,
                    WorkbookFormat.Excel2007, formula, null, CellReferenceMode.A1);
            FormulaStringGenerator formulaStringGenerator = FormulaStringGenerator.Initialize(context);
            EvaluationResult<string> result = formulaStringGenerator.Evaluate();
            return FormulaConditionalFormat.RemoveEqualsSign(result.Result);
        }

        /// <summary>
        /// Gets formula.
        /// </summary>
        /// <param name="condition">The condition.</param>
        public static string GetFormula(ConditionalFormatBase condition)
        {
            // Every template below uses only this one reference text, written for the upper-left
            // cell of the condition's area.
            string referenceString = condition.GetUpperLeftCell().ToString(true, true, WorkbookFormat.Excel2007, CellReferenceMode.A1);

            // A null or empty reference leaves nothing to build, so null is returned before any
            // template is chosen.
            if (string.IsNullOrEmpty(referenceString))
            {
                return null;
            }

            string formula = null;
            string regionsString = null;
            switch (condition.ConditionType)
            {
                case FormatConditionType.Blanks:
                    // TRIM makes a cell holding only spaces count as blank: with three spaces in
                    // the cell, LEN(TRIM(...)) is 0 and the formula is true.
                    formula = string.Format("LEN(TRIM({0}))=0", referenceString);
                    break;
                case FormatConditionType.NoBlanks:
                    formula = string.Format("LEN(TRIM({0}))>0", referenceString);
                    break;
                case FormatConditionType.Errors:
                    // ISERROR is true for any Excel error value in the cell, such as #N/A or
                    // #DIV/0!.
                    formula = string.Format("ISERROR({0})", referenceString);
                    break;
                case FormatConditionType.NoErrors:
                    formula = string.Format("NOT(ISERROR({0}))", referenceString);
                    break;
                case FormatConditionType.UniqueValues:
                case FormatConditionType.DuplicateValues:
                    // All regions are written out, so COUNTIF counts matches of the upper-left
                    // value across every region of the condition.
                    regionsString = ConditionBase.RegionsToStringHelper(condition.Worksheet, condition.Regions, CellReferenceMode.A1, false, false);
                    string op = (condition.ConditionType == FormatConditionType.DuplicateValues) ? ">" : "=";
                    // For regions A1:A10 and reference R this gives AND(COUNTIF(A1:A10,
                    // R)=1,NOT(ISBLANK(R))) for unique values and the same with >1 for duplicates.
                    // The ISBLANK test keeps empty cells from matching either rule.
                    formula = string.Format("AND(COUNTIF({0}, {1}){2}1,NOT(ISBLANK({1})))", regionsString, referenceString, op);
                    break;
                case FormatConditionType.Average:
                    formula = string.Format("AVERAGE({0})", referenceString);
                    break;
                // Any condition type not listed above gives null.
                default:
                    formula = null;
                    break;
            }

            return formula;
        }

        public static string GetFormula(TextOperatorConditionalFormat condition)
        {
            string referenceString = condition.GetUpperLeftCell().ToString(true, true, WorkbookFormat.Excel2007, CellReferenceMode.A1);

            if (string.IsNullOrEmpty(referenceString))
            {
                return null;
            }

            string formula = null;
            // Null text is treated as empty. The text is placed between double quotes in the
            // formula, with each double quote in it doubled.
            string text = condition.Text != null ? condition.Text.Replace("\"", "\"\"") : string.Empty;
            switch (condition.TextOperator)
            {
                case FormatConditionTextOperator.Contains:
                    // SEARCH returns an error when the text is not found, so NOT(ISERROR(...)) is
                    // true exactly when the text occurs. SEARCH ignores case, so this test does
                    // too.
                    formula = string.Format("NOT(ISERROR(SEARCH(\"{0}\",{1})))", text, referenceString);
                    break;
                case FormatConditionTextOperator.DoesNotContain:
                    // The inverse of Contains: true when SEARCH fails to find the text.
                    formula = string.Format("ISERROR(SEARCH(\"{0}\",{1}))", text, referenceString);
                    break;
                case FormatConditionTextOperator.BeginsWith:
                    // Compares the first LEN(text) characters of the cell with the text. For text
                    // ab this is LEFT(R,LEN("ab"))="ab", with the escaped text used both inside
                    // LEN and as the literal.
                    formula = string.Format("LEFT({1},LEN(\"{0}\"))=\"{0}\"", text, referenceString);
                    break;
                case FormatConditionTextOperator.EndsWith:
                    // Same as BeginsWith, but RIGHT takes the last LEN(text) characters.
                    formula = string.Format("RIGHT({1},LEN(\"{0}\"))=\"{0}\"", text, referenceString);
                    break;
                default:
                    formula = null;
                    break;
            }

            return formula;
        }

        public static string GetFormula(DateTimeConditionalFormat condition)
        {
            string referenceString = condition.GetUpperLeftCell().ToString(true, true, WorkbookFormat.Excel2007, CellReferenceMode.A1);
            if (string.IsNullOrEmpty(referenceString))
            {
                return null;
            }

            string formula = null;
            switch (condition.DateOperator)
            {
                case FormatConditionTimePeriod.Yesterday:
                    // FLOOR(...,1) drops the time-of-day fraction of the date serial. A value of
                    // 45000.75 counts as day 45000 and matches Yesterday when TODAY() is 45001.
                    formula = string.Format("FLOOR({0},1)=TODAY()-1", referenceString);
                    break;
                case FormatConditionTimePeriod.Today:
                    formula = string.Format("FLOOR({0},1)=TODAY()", referenceString);
                    break;
                case FormatConditionTimePeriod.Tomorrow:
                    formula = string.Format("FLOOR({0},1)=TODAY()+1", referenceString);
                    break;
                case FormatConditionTimePeriod.LastMonth:
                    // EDATE(TODAY(),0-1) steps back one calendar month. Month and year are both
                    // compared, so the same month of another year does not match, and in January
                    // the year test picks December of the year before.
                    formula = string.Format("AND(MONTH({0})=MONTH(EDATE(TODAY(),0-1)),YEAR({0})=YEAR(EDATE(TODAY(),0-1)))", referenceString);
                    break;
                case FormatConditionTimePeriod.NextMonth:
                    formula = string.Format("AND(MONTH({0})=MONTH(EDATE(TODAY(),0+1)),YEAR({0})=YEAR(EDATE(TODAY(),0+1)))", referenceString);
                    break;
                case FormatConditionTimePeriod.ThisMonth:
                    formula = string.Format("AND(MONTH({0})=MONTH(TODAY()),YEAR({0})=YEAR(TODAY()))", referenceString);
                    break;
                case FormatConditionTimePeriod.LastSevenDays:
                    // Matches from six days ago through today: the difference must be at most 6
                    // and the date no later than today, which gives seven days in all.
                    formula = string.Format("AND(TODAY()-FLOOR({0},1)<=6,FLOOR({0},1)<=TODAY())", referenceString);
                    break;
                case FormatConditionTimePeriod.LastWeek:
                    // By default WEEKDAY gives 1 for Sunday through 7 for Saturday. With today a
                    // Wednesday (4), dates 4 to 10 days back match, which are the Sunday through
                    // Saturday before this week.
                    formula = string.Format("AND(TODAY()-ROUNDDOWN({0},0)>=(WEEKDAY(TODAY())),TODAY()-ROUNDDOWN({0},0)<(WEEKDAY(TODAY())+7))", referenceString);
                    break;
                case FormatConditionTimePeriod.NextWeek:
                    // With today a Wednesday (4), the difference must be above 3 and below 11, so
                    // dates 4 to 10 days ahead match, which are next week's Sunday through
                    // Saturday.
                    formula = string.Format("AND(ROUNDDOWN({0},0)-TODAY()>(7-WEEKDAY(TODAY())),ROUNDDOWN({0},0)-TODAY()<(15-WEEKDAY(TODAY())))", referenceString);
                    break;
                case FormatConditionTimePeriod.ThisWeek:
                    // With today a Wednesday (4), dates up to 3 days back and up to 3 days ahead
                    // match, covering this week's Sunday through Saturday.
                    formula = string.Format("AND(TODAY()-ROUNDDOWN({0},0)<=WEEKDAY(TODAY())-1,ROUNDDOWN({0},0)-TODAY()<=7-WEEKDAY(TODAY()))", referenceString);
                    break;
                default:
                    formula = null;
                    break;
            }
            return formula;
        }

        #region GetCellReferenceString

        /// <summary>
        /// Reference text for the first cell of a condition's first region, or null when the
        /// condition has no regions.
        /// </summary>
        private static string GetCellReferenceString(ConditionBase condition)
        {
            return GetCellReferenceString(condition.Regions);
        }

        private static string GetCellReferenceString(IList<WorksheetRegion> regions)
        {
            // An empty region list gives null instead of indexing past the end.
            if (regions.Count <= 0)
            {
                return null;
            }
            // Only the first region is used, even when there are several.
            return GetCellReferenceString(regions[0]);
        }

        private static string GetCellReferenceString(WorksheetRegion region)
        {
            // The row and column come from the region's FirstRow and FirstColumn, written in Excel
            // 2007 format with A1 style.
            return CellAddress.GetCellReferenceString(region.FirstRow, region.FirstColumn, WorkbookFormat.Excel2007,
                    true, true, -1, -1, false, CellReferenceMode.A1);
        }
        #endregion
        #endregion
    }
}
