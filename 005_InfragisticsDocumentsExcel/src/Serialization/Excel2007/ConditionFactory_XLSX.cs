/*
 * Turns rule records read from an XLSX conditional-formatting block into condition objects for a
 * worksheet. Create picks a builder by the rule's resolved condition type. Each builder constructs
 * the condition over the rule's regions and copies pivot, priority and stop-if-true through
 * SetBaseProps. Rule kinds that use a differential format also call SetCellFormat. Formula text
 * goes through ParseCfFormula, which anchors it at the condition's upper-left cell, so the regions
 * must be set before any formula is parsed. Color scales, icon sets and data bars read their
 * thresholds from wrapper objects built from the rule.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.ConditionalFormatting;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// Stateless; every builder works only from the ConditionalFormatInfo and CfRuleInfo it is
    /// given, plus the load manager reached through the info.
    /// </summary>
    internal static class ConditionFactory_XLSX
    {
        #region Create condition types

        /// <summary>
        /// Returns null for a condition type that has no case below, and also when the color-scale
        /// builder rejects its rule, so callers must be ready for a null result.
        /// </summary>
        public static ConditionBase Create(ConditionalFormatInfo cfi, CfRuleInfo rule)
        {
            ConditionBase condition = null;

            switch (rule.Resolved.ConditionType)
            {
                case FormatConditionType.Average:
                    condition = CreateAverageConditionalFormat(cfi, rule);
                    break;

                case FormatConditionType.Blanks:
                    condition = CreateBlanksConditionalFormat(cfi, rule);
                    break;

                case FormatConditionType.CellValue:
                    condition = CreateOperatorConditionalFormat(cfi, rule);
                    break;

                case FormatConditionType.DuplicateValues:
                    condition = CreateDuplicateConditionalFormat(cfi, rule);
                    break;

                case FormatConditionType.Errors:
                    condition = CreateErrorsConditionalFormat(cfi, rule);
                    break;

                case FormatConditionType.Expression:
                    condition = CreateFormulaConditionalFormat(cfi, rule);
                    break;

                case FormatConditionType.NoBlanks:
                    condition = CreateNoBlanksConditionalFormat(cfi, rule);
                    break;

                case FormatConditionType.NoErrors:
                    condition = CreateNoErrorsConditionalFormat(cfi, rule);
                    break;

                case FormatConditionType.Rank:
                    condition = CreateRankConditionalFormat(cfi, rule);
                    break;

                case FormatConditionType.TextString:
                    condition = CreateTextOperatorConditionalFormat(cfi, rule);
                    break;

                case FormatConditionType.TimePeriod:
                    condition = CreateDateTimeConditionalFormat(cfi, rule);
                    break;

                case FormatConditionType.UniqueValues:
                    condition = CreateUniqueConditionalFormat(cfi, rule);
                    break;

                case FormatConditionType.ColorScale:
                    condition = CreateColorScaleConditionalFormat(cfi, rule);
                    break;

                case FormatConditionType.IconSets:
                    condition = CreateIconSetConditionalFormat(cfi, rule);
                    break;

                case FormatConditionType.DataBar:
                    condition = CreateDatabarConditionalFormat(cfi, rule);
                    break;

            }
            return condition;
        }

        private static OperatorConditionalFormat CreateOperatorConditionalFormat(ConditionalFormatInfo cfi, CfRuleInfo rule)
        {
            // The operator comes from the resolved rule and is fixed at construction; only the
            // operands are filled in afterwards.
            OperatorConditionalFormat ocf = new OperatorConditionalFormat(rule.Regions, rule.Resolved.Operator.Value);

            SetBaseProps(cfi, rule, ocf);
            SetCellFormat(cfi, rule, ocf);

            CellReferenceMode crfm = cfi.CellReferenceMode;

            // The first formula becomes Operand1 and an optional second becomes Operand2, so a
            // rule with formulas "1" and "10" yields two operands, while a single formula leaves
            // Operand2 unset. Empty entries are skipped rather than parsed.
            if (rule.Formulas.Count > 0)
            {
                string f1 = rule.Formulas[0];
                string f2 = rule.Formulas.Count > 1 ? rule.Formulas[1] : null;

                if (string.IsNullOrEmpty(f1) == false)
                    ocf.Operand1Internal = ParseCfFormula(f1, cfi, ocf);

                if (string.IsNullOrEmpty(f2) == false)
                    ocf.Operand2Internal = ParseCfFormula(f2, cfi, ocf);
            }
            return ocf;
        }

        private static FormulaConditionalFormat CreateFormulaConditionalFormat(ConditionalFormatInfo cfi, CfRuleInfo rule)
        {
            FormulaConditionalFormat ocf = new FormulaConditionalFormat(rule.Regions, null);

            SetBaseProps(cfi, rule, ocf);
            SetCellFormat(cfi, rule, ocf);

            CellReferenceMode crfm = cfi.CellReferenceMode;

            // Only the first formula is used; with no formula or an empty one, FormulaInternal
            // keeps the null given to the constructor.
            string s = rule.Formulas.Count > 0 ? rule.Formulas[0] : null;

            if (string.IsNullOrEmpty(s) == false)
                ocf.FormulaInternal = ParseCfFormula(s, cfi, ocf);

            return ocf;
        }

        private static RankConditionalFormat CreateRankConditionalFormat(ConditionalFormatInfo cfi, CfRuleInfo rule)
        {
            // Top and 10 are only defaults; TopBottom and IsPercent are always overwritten, but
            // Rank is replaced only when the rule carries one, so a missing rank stays 10.
            RankConditionalFormat rules = new RankConditionalFormat(rule.Regions, FormatConditionTopBottom.Top, 10);

            SetBaseProps(cfi, rule, rules);
            SetCellFormat(cfi, rule, rules);

            if (rule.Rank != null)
                rules.Rank = (int)rule.Rank.Value;
            rules.TopBottom = rule.Bottom ? FormatConditionTopBottom.Bottom : FormatConditionTopBottom.Top;
            rules.IsPercent = rule.Percent;

            return rules;
        }

        private static AverageConditionalFormat CreateAverageConditionalFormat(ConditionalFormatInfo cfi, CfRuleInfo rule)
        {
            // the aboveBelow constructor parameter doesn't matter
            // since it is set from the rule below
            AverageConditionalFormat rules = new AverageConditionalFormat(rule.Regions, FormatConditionAboveBelow.AboveAverage);

            SetBaseProps(cfi, rule, rules);
            SetCellFormat(cfi, rule, rules);

            // EqualAverage is tested before StdDev, so a rule with both set maps to an
            // equal-or-above or equal-or-below variant. The standard deviation is still stored at
            // the end.
            FormatConditionAboveBelow ab = FormatConditionAboveBelow.AboveAverage;

            // Any value other than true takes the below branch. For example, AboveAverage false,
            // EqualAverage false and StdDev 2 gives BelowStandardDeviation with
            // NumericStandardDeviation 2.
            if (rule.AboveAverage == true)
            {
                if (rule.EqualAverage == true)
                    ab = FormatConditionAboveBelow.EqualAboveAverage;
                else if (rule.StdDev != null)
                    ab = FormatConditionAboveBelow.AboveStandardDeviation;
                else
                    ab = FormatConditionAboveBelow.AboveAverage;
            }
            else
            {
                if (rule.EqualAverage == true)
                    ab = FormatConditionAboveBelow.EqualBelowAverage;
                else if (rule.StdDev != null)
                    ab = FormatConditionAboveBelow.BelowStandardDeviation;
                else
                    ab = FormatConditionAboveBelow.BelowAverage;
            }
            rules.AboveBelow = ab;
            // Set independently of the branch chosen above, so the count is kept even when an
            // equal-average variant won.
            if (rule.StdDev != null)
                rules.NumericStandardDeviation = rule.StdDev.Value;

            return rules;
        }

        private static UniqueConditionalFormat CreateUniqueConditionalFormat(ConditionalFormatInfo cfi, CfRuleInfo rule)
        {
            UniqueConditionalFormat rules = new UniqueConditionalFormat(rule.Regions);

            SetBaseProps(cfi, rule, rules);
            SetCellFormat(cfi, rule, rules);

            return rules;
        }

        private static DuplicateConditionalFormat CreateDuplicateConditionalFormat(ConditionalFormatInfo cfi, CfRuleInfo rule)
        {
            DuplicateConditionalFormat rules = new DuplicateConditionalFormat(rule.Regions);

            SetBaseProps(cfi, rule, rules);
            SetCellFormat(cfi, rule, rules);

            return rules;
        }

        private static BlanksConditionalFormat CreateBlanksConditionalFormat(ConditionalFormatInfo cfi, CfRuleInfo rule)
        {
            BlanksConditionalFormat rules = new BlanksConditionalFormat(rule.Regions);

            SetBaseProps(cfi, rule, rules);
            SetCellFormat(cfi, rule, rules);

            return rules;
        }

        private static NoBlanksConditionalFormat CreateNoBlanksConditionalFormat(ConditionalFormatInfo cfi, CfRuleInfo rule)
        {
            NoBlanksConditionalFormat rules = new NoBlanksConditionalFormat(rule.Regions);

            SetBaseProps(cfi, rule, rules);
            SetCellFormat(cfi, rule, rules);

            return rules;
        }

        private static ErrorsConditionalFormat CreateErrorsConditionalFormat(ConditionalFormatInfo cfi, CfRuleInfo rule)
        {
            ErrorsConditionalFormat rules = new ErrorsConditionalFormat(rule.Regions);

            SetBaseProps(cfi, rule, rules);
            SetCellFormat(cfi, rule, rules);

            return rules;
        }

        private static NoErrorsConditionalFormat CreateNoErrorsConditionalFormat(ConditionalFormatInfo cfi, CfRuleInfo rule)
        {
            NoErrorsConditionalFormat rules = new NoErrorsConditionalFormat(rule.Regions);

            SetBaseProps(cfi, rule, rules);
            SetCellFormat(cfi, rule, rules);

            return rules;
        }

        private static TextOperatorConditionalFormat CreateTextOperatorConditionalFormat(ConditionalFormatInfo cfi, CfRuleInfo rule)
        {
            // Null text and Contains are placeholders replaced from the rule just below.
            TextOperatorConditionalFormat ocf = new TextOperatorConditionalFormat(rule.Regions, null, FormatConditionTextOperator.Contains);

            SetBaseProps(cfi, rule, ocf);
            SetCellFormat(cfi, rule, ocf);

            ocf.Text = rule.Text;
            // The rule's operator is carried across by its integer value, so the two enums must
            // agree numerically. A rule with no resolved text operator falls back to Contains.
            ocf.TextOperator = (FormatConditionTextOperator)(rule.Resolved.TextOperator != null ? (int)rule.Resolved.TextOperator.Value : (int)FormatConditionTextOperator.Contains);
            return ocf;
        }

        private static DateTimeConditionalFormat CreateDateTimeConditionalFormat(ConditionalFormatInfo cfi, CfRuleInfo rule)
        {
            // Today is replaced by the rule's time period, converted through EnumConverter.
            DateTimeConditionalFormat ocf = new DateTimeConditionalFormat(rule.Regions, FormatConditionTimePeriod.Today);

            SetBaseProps(cfi, rule, ocf);
            SetCellFormat(cfi, rule, ocf);

            ocf.DateOperator = EnumConverter.ToFormatConditionTimePeriod(rule.TimePeriod);
            return ocf;
        }

        private static ColorScaleConditionalFormat CreateColorScaleConditionalFormat(ConditionalFormatInfo cfi, CfRuleInfo rule)
        {
            // The builder gives up with null rather than building a partial scale when the rule
            // fails CfRuleInfo.AssertColorValueParity.
            if (CfRuleInfo.AssertColorValueParity(rule) == false)
                return null;

            // Exactly three colors make a three-color scale. Any other count is treated as
            // two-color, which reads only entries 0 and 1.
            ColorScaleType colorScaleType = (rule.Colors.Count == 3) ? ColorScaleType.ThreeColor : ColorScaleType.TwoColor;

            ColorScaleConditionalFormat cscf = new ColorScaleConditionalFormat(rule.Regions, colorScaleType);

            // No SetCellFormat here: the look of a color scale comes from the threshold colors,
            // not from a differential format.
            SetBaseProps(cfi, rule, cscf);

            string f1 = rule.Formulas.Count > 0 ? rule.Formulas[0] : null;

            if (string.IsNullOrEmpty(f1) == false)
                cscf.FormulaInternal = ParseCfFormula(f1, cfi, cscf);

            // Value i is paired with color i. Entry 0 is the minimum and the last entry is the
            // maximum; in a three-color scale entry 1 is the midpoint.
            Tuple<CfvoWrapper, ColorInfo> min = null, mid = null, max = null;

            Worksheet worksheet = cfi.Worksheet;
            Workbook workbook = worksheet.Workbook;

            switch (colorScaleType)
            {
                case ColorScaleType.TwoColor:
                    min = new Tuple<CfvoWrapper, ColorInfo>(rule.Values[0], rule.Colors[0]);
                    max = new Tuple<CfvoWrapper, ColorInfo>(rule.Values[1], rule.Colors[1]);
                    cscf.MinimumThreshold.InternalConditionValue.InitializeFromWrapper(min.Item1, worksheet);
                    cscf.MinimumThreshold.FormatColor = min.Item2.ToWorkbookColorInfo(cfi);
                    cscf.MaximumThreshold.InternalConditionValue.InitializeFromWrapper(max.Item1, worksheet);
                    cscf.MaximumThreshold.FormatColor = max.Item2.ToWorkbookColorInfo(cfi);
                    break;

                case ColorScaleType.ThreeColor:
                    min = new Tuple<CfvoWrapper, ColorInfo>(rule.Values[0], rule.Colors[0]);
                    mid = new Tuple<CfvoWrapper, ColorInfo>(rule.Values[1], rule.Colors[1]);
                    max = new Tuple<CfvoWrapper, ColorInfo>(rule.Values[2], rule.Colors[2]);
                    cscf.MinimumThreshold.InternalConditionValue.InitializeFromWrapper(min.Item1, worksheet);
                    cscf.MinimumThreshold.FormatColor = min.Item2.ToWorkbookColorInfo(cfi);
                    cscf.MidpointThreshold.InternalConditionValue.InitializeFromWrapper(mid.Item1, worksheet);
                    cscf.MidpointThreshold.FormatColor = mid.Item2.ToWorkbookColorInfo(cfi);
                    cscf.MaximumThreshold.InternalConditionValue.InitializeFromWrapper(max.Item1, worksheet);
                    cscf.MaximumThreshold.FormatColor = max.Item2.ToWorkbookColorInfo(cfi);
                    break;
            }
            return cscf;
        }

        private static IconSetConditionalFormat CreateIconSetConditionalFormat(ConditionalFormatInfo cfi, CfRuleInfo rule)
        {
            // The wrapper merges the rule's icon-set settings. Its Type, Percentile, Reverse and
            // ShowValue are read with .Value, so Resolve is expected to supply them.
            IconSetWrapper wrapper = IconSetWrapper.Resolve(rule);
            FormatConditionIconSet icFormat = Utilities.ToFormatConditionIconSet(wrapper.Type.Value);

            IconSetConditionalFormat iscf = new IconSetConditionalFormat(rule.Regions, icFormat);

            SetBaseProps(cfi, rule, iscf);

            // ResolveFormula prefers a formula from an attached x14 extension over the rule's own.
            string f1 = ResolveFormula(rule);

            if (string.IsNullOrEmpty(f1) == false)
                iscf.FormulaInternal = ParseCfFormula(f1, cfi, iscf);

            iscf.IsPercentile = wrapper.Percentile.Value;
            iscf.IsReverseOrder = wrapper.Reverse.Value;
            iscf.ShowValue = wrapper.ShowValue.Value;

            // The per-icon thresholds are filled last, after the icon set type and flags are in
            // place.
            wrapper.ResolveIconCriteriaCollection(rule, iscf);

            return iscf;
        }

        private static DataBarConditionalFormat CreateDatabarConditionalFormat(ConditionalFormatInfo cfi, CfRuleInfo rule)
        {
            DataBarConditionalFormat dbcf = new DataBarConditionalFormat(rule.Regions);

            SetBaseProps(cfi, rule, dbcf);

            string f1 = ResolveFormula(rule);

            if (string.IsNullOrEmpty(f1) == false)
                dbcf.FormulaInternal = ParseCfFormula(f1, cfi, dbcf);

            // Uses the attached x14 extension rule if there is one, otherwise the rule itself when
            // it is an x14 rule, otherwise null. A null here also drives the fallback at the end
            // of this method.
            CfRuleInfo x14Rule = rule.X14Rule != null ? rule.X14Rule : rule.IsX14 ? rule : null;

            // The x14 values are used only when there are exactly two of them; otherwise the base
            // rule's list is used. Either way entries 0 and 1 become the min and max points, so
            // the chosen list needs at least two entries.
            List<CfvoWrapper> values = (x14Rule != null && x14Rule.Values.Count == 2) ? x14Rule.Values : rule.Values;

            dbcf.MinPoint.InitializeFromWrapper(values[0], cfi.Worksheet);
            dbcf.MaxPoint.InitializeFromWrapper(values[1], cfi.Worksheet);

            DatabarWrapper wrapper = DatabarWrapper.Resolve(rule);

            // Each color is copied only when present, so absent colors keep whatever
            // DataBarConditionalFormat starts with.
            if (wrapper.FillColor != null)
                dbcf.BarColor = wrapper.FillColor.ToWorkbookColorInfo(cfi);

            if (wrapper.BorderColor != null)
                dbcf.BarBorderColor = wrapper.BorderColor.ToWorkbookColorInfo(cfi);

            if (wrapper.NegativeBorderColor != null)
                dbcf.NegativeBarFormat.BarBorderColor = wrapper.NegativeBorderColor.ToWorkbookColorInfo(cfi);

            if (wrapper.NegativeFillColor != null)
                dbcf.NegativeBarFormat.BarColor = wrapper.NegativeFillColor.ToWorkbookColorInfo(cfi);

            if (wrapper.AxisColor != null)
                dbcf.AxisColor = wrapper.AxisColor.ToWorkbookColorInfo(cfi);

            dbcf.BarFillType = EnumConverter.ToDataBarFillType(wrapper.HasGradient.Value);
            // True means negative bars reuse the positive fill; false means they use
            // NegativeFillColor set above.
            dbcf.NegativeBarFormat.BarColorType = wrapper.NegativeBarColorSameAsPositive.Value
                ? DataBarNegativeBarColorType.SameAsPositive
                : DataBarNegativeBarColorType.Color;

            dbcf.NegativeBarFormat.BarBorderColorType = wrapper.NegativeBarBorderColorSameAsPositive.Value
                ? DataBarNegativeBarColorType.SameAsPositive
                : DataBarNegativeBarColorType.Color;

            dbcf.Direction = EnumConverter.ToDataBarDirection(wrapper.Direction.Value);
            dbcf.AxisPosition = EnumConverter.ToDataBarAxisPosition(wrapper.AxisPosition.Value);

            // Bar lengths are truncated to int when assigned.
            dbcf.FillPercentMin = (int)(wrapper.MinLength.Value);
            dbcf.FillPercentMax = (int)(wrapper.MaxLength.Value);
            dbcf.ShowValue = wrapper.ShowValue.Value;
            dbcf.ShowBorder = wrapper.HasBorder.Value;

            // If there wasn't an x14 conditional formatting extension 
            // force the axis position to none and the color to the 
            // same as positive colors
            bool hasX14Rule = x14Rule != null;
            // Must come after the assignments above because it overrides AxisPosition and the
            // negative bar color type. Without an x14 rule, a plain data bar gets no axis and
            // negative bars drawn like positive ones.
            if (hasX14Rule == false)
            {
                dbcf.AxisPosition = DataBarAxisPosition.None;
                dbcf.NegativeBarFormat.BarColorType = DataBarNegativeBarColorType.SameAsPositive;
            }

            return dbcf;
        }

        #endregion //Create condition types

        #region Helpers

        private static void SetBaseProps(ConditionalFormatInfo cfi, CfRuleInfo rule, ConditionBase condition)
        {
            // Applied to every condition kind, including those that skip SetCellFormat.
            condition.IsPivotTable = cfi.IsPivotTable;
            condition.Priority = rule.PriorityResolved;
            condition.StopIfTrue = rule.StopIfTrueResolved;
        }

        private static void SetCellFormat(ConditionalFormatInfo cfi, CfRuleInfo rule, ConditionalFormatBase condition)
        {
            // DxfId is an index into the differential formats already held by the load manager, so
            // those must be loaded before conditions are built. A rule without a DxfId gets a null
            // cell format.
            condition.CellFormatData = rule.DxfId != null
                ? cfi.LoadManager.Dxfs[(int)rule.DxfId.Value]
                : null;
        }

        // Public so it's accessible in other places.
        public static SingleTargetFormula ParseCfFormula(string formula, ConditionalFormatInfo cfi, ConditionBase condition)
        {
            // The formula text is adjusted in place before parsing.
            WorkbookLoadManagerExcel2007.PreprocessLoadedFormula(ref formula);

            // The workbook is reached through the first region, so the condition needs at least
            // one region. The formula is parsed in A1 mode as a conditional-format formula, with
            // relative references anchored at the upper-left cell of the condition's regions. The
            // load manager's ordered external references let references to other workbooks
            // resolve.
            WorksheetRegion reg0 = condition.Regions[0];
            WorksheetCellAddress upperLeft = condition.GetUpperLeftCell();
            return ConditionBase.ParseSingleTargetFormula(formula, reg0.Worksheet.Workbook, CellReferenceMode.A1, FormulaType.ConditionalFormatFormula, upperLeft.RowIndex, upperLeft.ColumnIndex, cfi.LoadManager.OrderedExternalReferences);
        }

        public static string PrependEqualsSign(string formula)
        {
            // Delegates to FormulaConditionalFormat so there is a single implementation of the
            // prefixing.
            return FormulaConditionalFormat.PrependEqualsSign(formula);
        }

        private static string ResolveFormula(CfRuleInfo rule)
        {
            // Checks the x14 extension first, then the rule itself, and returns null when neither
            // has a formula. An empty string is returned as is, and callers skip it through their
            // IsNullOrEmpty checks.
            if (rule.X14Rule != null && rule.X14Rule.Formulas.Count > 0)
                return rule.X14Rule.Formulas[0];

            if (rule.Formulas.Count > 0)
                return rule.Formulas[0];

            return null;
        }

        #endregion //Helpers
    }
}
