/*
 * Turns one conditional-format rule read from a BIFF8 or BIFF12 record (a CondFmtWrapper carrying
 * the shared cell regions and a CfWrapper carrying the rule's data) into a worksheet condition
 * object. GetFormatConditionType picks the condition kind from the record's template, falling back
 * to its CfType, and Create dispatches on such a kind to one builder per kind. Each builder
 * constructs its condition over condFmt.Regions with placeholder defaults, then copies priority
 * and stop-if-true through SetBaseProps. Rules that format cells then take their differential
 * format through SetCellFormat, while data bars, color scales and icon sets call
 * Extensions_BIFF8.SetFormula instead. Finally the builder overwrites the defaults with whichever
 * optional parameter blocks the record carries; an absent block leaves the constructor's defaults
 * in place.
 */
using System;
using System.Linq;

using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.Serialization.Excel2007;

namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
    #region ConditionFactory_BIFF8 Class

    /// <summary>
    /// Factory class for instantiating/deserializing CF's 
    /// </summary>
    internal static class ConditionFactory_BIFF8
    {
        #region GetFormatConditionType

        /// <summary>
        /// Returns the appropriate <see cref="FormatConditionType"/> based on the <see cref="CfType"/>
        /// and <see cref="CfTemplate"/> passed in.
        /// </summary>
        /// <param name="cfType"></param>
        /// <param name="cfTemplate"></param>
        public static FormatConditionType GetFormatConditionType(CfType cfType, CfTemplate? cfTemplate)
        {
            // Kept nullable so "no template match yet" can be told apart from a real kind; the
            // switch below has no default branch, so a missing template or one matching no case
            // leaves this null.
            FormatConditionType? conditionalType = null;

            //convert the template, which only gets set in BIFF12, to a CF type
            if (cfTemplate != null)
            {
                // The mapping is many-to-one: the four average templates all become Average and
                // the ten relative-date templates all become TimePeriod, so the exact variant has
                // to be read again from the record by the builder (the average builder, for
                // example, re-reads the template).
                switch (cfTemplate.Value)
                {
                    case CfTemplate.AboveAverage:
                    case CfTemplate.AboveOrEqualToAverage:
                    case CfTemplate.BelowAverage:
                    case CfTemplate.BelowOrEqualToAverage:
                        conditionalType = FormatConditionType.Average; break;
                    case CfTemplate.Blanks:
                        conditionalType = FormatConditionType.Blanks; break;
                    case CfTemplate.CellValue:
                        conditionalType = FormatConditionType.CellValue; break;
                    case CfTemplate.ColorScale:
                        conditionalType = FormatConditionType.ColorScale; break;
                    case CfTemplate.ContainsText:
                        conditionalType = FormatConditionType.TextString; break;
                    case CfTemplate.DataBar:
                        conditionalType = FormatConditionType.DataBar; break;
                    case CfTemplate.Duplicate:
                        conditionalType = FormatConditionType.DuplicateValues; break;
                    case CfTemplate.Errors:
                        conditionalType = FormatConditionType.Errors; break;
                    // The top/bottom filter template maps to Rank, so CreateRankConditionalFormat
                    // is the builder that handles it.
                    case CfTemplate.FilterAKATopTen:
                        conditionalType = FormatConditionType.Rank; break;
                    case CfTemplate.Formula:
                        conditionalType = FormatConditionType.Expression; break;
                    case CfTemplate.IconSet:
                        conditionalType = FormatConditionType.IconSets; break;
                    case CfTemplate.Last7Days:
                    case CfTemplate.LastMonth:
                    case CfTemplate.LastWeek:
                    case CfTemplate.NextMonth:
                    case CfTemplate.NextWeek:
                    case CfTemplate.Today:
                    case CfTemplate.Tomorrow:
                    case CfTemplate.ThisMonth:
                    case CfTemplate.ThisWeek:
                    case CfTemplate.Yesterday:
                        conditionalType = FormatConditionType.TimePeriod; break;
                    case CfTemplate.NoBlanks:
                        conditionalType = FormatConditionType.NoBlanks; break;
                    case CfTemplate.NoErrors:
                        conditionalType = FormatConditionType.NoErrors; break;
                    case CfTemplate.Unique:
                        conditionalType = FormatConditionType.UniqueValues; break;
                }
            }

            // A template match always wins; the CfType conversion is consulted only when the
            // template was absent or unmapped, e.g. template Formula yields Expression whatever
            // cfType says.
            if (conditionalType == null)
            {
                //template was missing or not convertible, set it based on cf type
                conditionalType = cfType.ToFormatConditionType();
            }

            //if cf template couldn't be converted and cf type is unavailable
            //as a fall back just make the type a value compare
            if (conditionalType == null)
                return FormatConditionType.CellValue;

            // Non-null here because the null case has already returned CellValue above.
            return conditionalType.Value;
        }
        #endregion GetFormatConditionType
    
        #region Create
        /// <summary>
        /// Create a <see cref="ConditionalFormatBase"/> subclass instance based on the <see cref="FormatConditionType"/>
        /// that is passed in.
        /// </summary>
        /// <param name="conditionType"></param>
        /// <param name="condFmt"></param>
        /// <param name="cf"></param>
        /// <param name="ws"></param>
        /// <returns></returns>
        public static ConditionBase Create(FormatConditionType conditionType, CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            // Stays null for any kind the switch does not list, so Create returns null for such
            // kinds instead of throwing.
            ConditionBase cb = null;
            switch (conditionType)
            {
                case FormatConditionType.Average:
                    cb = CreateAverageConditionalFormat(condFmt, cf, ws); break;
                case FormatConditionType.Blanks:
                    cb = CreateBlanksConditionalFormat(condFmt, cf, ws); break;
                case FormatConditionType.CellValue:
                    cb = CreateOperatorConditionalFormat(condFmt, cf, ws); break;
                case FormatConditionType.ColorScale:
                    cb = CreateColorScaleConditionalFormat(condFmt, cf, ws); break;
                case FormatConditionType.DataBar:
                    cb = CreateDataBarConditionalFormat(condFmt, cf, ws); break;
                case FormatConditionType.DuplicateValues:
                    cb = CreateDuplicateConditionalFormat(condFmt, cf, ws); break;
                case FormatConditionType.Errors:
                    cb = CreateErrorsConditionalFormat(condFmt, cf, ws); break;
                case FormatConditionType.Expression:
                    cb = CreateFormulaConditionalFormat(condFmt, cf, ws); break;
                case FormatConditionType.IconSets:
                    cb = CreateIconSetConditionalFormat(condFmt, cf, ws); break;
                case FormatConditionType.NoBlanks:
                    cb = CreateNoBlanksConditionalFormat(condFmt, cf, ws); break;
                case FormatConditionType.NoErrors:
                    cb = CreateNoErrorsConditionalFormat(condFmt, cf, ws); break;
                case FormatConditionType.Rank:
                    cb = CreateRankConditionalFormat(condFmt, cf, ws); break;
                case FormatConditionType.TextString:
                    cb = CreateTextOperatorConditionalFormat(condFmt, cf, ws); break;
                case FormatConditionType.TimePeriod:
                    cb = CreateDateTimeOperatorConditionalFormat(condFmt, cf, ws); break;
                case FormatConditionType.UniqueValues:
                    cb = CreateUniqueConditionalFormat(condFmt, cf, ws); break;
            }

            return cb;
        }
        #endregion Create

        #region CreateAverageConditionalFormat

        private static AverageConditionalFormat CreateAverageConditionalFormat(CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            // AboveAverage is only a placeholder; it survives when the record has no average
            // parameters.
            AverageConditionalFormat acf = new AverageConditionalFormat(
                condFmt.Regions,
                FormatConditionAboveBelow.AboveAverage);

            SetBaseProps(acf, cf);

            SetCellFormat(acf, cf);

            // Average settings come only from TemplateParams; when it or its AverageParams is
            // null, the placeholder direction is kept and NumericStandardDeviation is not
            // assigned.
            CFExAveragesTemplateParams avgParams = cf.TemplateParams != null ? cf.TemplateParams.AverageParams : null;
            if (avgParams != null)
            {
                // Any count above zero marks the standard-deviation variant, e.g.
                // NumericStandardDeviation 2 passes true and 0 passes false to the conversion
                // below.
                bool isNumericStdDev = avgParams.NumericStandardDeviation > 0;
                // A record without a template is treated as plain above-average when choosing the
                // direction.
                CfTemplate cfTemplate = cf.CommonProps.Template.HasValue ? cf.CommonProps.Template.Value : CfTemplate.AboveAverage;
                acf.AboveBelow = cfTemplate.ToFormatConditionAboveBelow(isNumericStdDev);
                acf.NumericStandardDeviation = avgParams?.NumericStandardDeviation ?? 0;
            }

            return acf;
        }
        #endregion CreateAverageConditionalFormat
    
        #region CreateRankConditionalFormat
        private static RankConditionalFormat CreateRankConditionalFormat(CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            // Top 10 is the placeholder used when the record carries no filter parameters.
            RankConditionalFormat rcf = new RankConditionalFormat(
                condFmt.Regions,
                FormatConditionTopBottom.Top,
                10);

            SetBaseProps(rcf, cf);

            SetCellFormat(rcf, cf);

            // TemplateParams.RankParams takes precedence; cf.Rank is used only when TemplateParams
            // itself is null, so a non-null TemplateParams with null RankParams leaves the Top 10
            // default.
            CFExFilterParams filterParams = cf.TemplateParams != null ? cf.TemplateParams.RankParams : cf.Rank != null ? cf.Rank : null;
            if (filterParams != null)
            {
                // Top false means the rule picks from the bottom, e.g. Top false, Percent true,
                // Rank 5 gives bottom 5 percent.
                rcf.TopBottom = filterParams.Top ? FormatConditionTopBottom.Top : FormatConditionTopBottom.Bottom;
                rcf.IsPercent = filterParams.Percent;
                rcf.Rank = filterParams.Rank;
            }

            return rcf;
        }
        #endregion CreateRankConditionalFormat
    
        #region CreateOperatorConditionalFormat
        private static OperatorConditionalFormat CreateOperatorConditionalFormat(CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            // Equal is only a constructor argument; the operator is always replaced from the
            // record a few lines below.
            OperatorConditionalFormat ocf = new OperatorConditionalFormat(
                condFmt.Regions,
                FormatConditionOperator.Equal);

            SetBaseProps(ocf, cf);

            SetCellFormat(ocf, cf);

            // Assigned unconditionally, so the record's operator always replaces the Equal
            // placeholder.
            ocf.Operator = cf.Operator.ToFormatConditionOperator();

            //set formulas - could be NamedReferences, could include cell ranges
            //initialize a reference if so, cause no other way to get the references 
            //to update on worksheet updates.
            SingleTargetFormula formula1 = null;
            SingleTargetFormula formula2 = null;

            // Each operand is kept only when the stored formula is a SingleTargetFormula; a null
            // formula or any other formula type yields null and leaves that operand as the
            // constructor set it.
            GetSingleTargetFormula(cf.Formula1, out formula1, true);
            GetSingleTargetFormula(cf.Formula2, out formula2, true);

            // Assigning only non-null results means a missing second operand (for single-operand
            // operators) does not overwrite anything.
            if (formula1 != null)
                ocf.Operand1Internal = formula1;

            if (formula2 != null)
                ocf.Operand2Internal = formula2;

            return ocf;
        }
        #endregion CreateOperatorConditionalFormat
    
        #region CreateFormulaConditionalFormat
        private static FormulaConditionalFormat CreateFormulaConditionalFormat(CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            // Starts with no formula; it is filled in only when Formula1 turns out to be a
            // SingleTargetFormula.
            FormulaConditionalFormat fcf = new FormulaConditionalFormat(
                condFmt.Regions,
                null);

            SetBaseProps(fcf, cf);

            SetCellFormat(fcf, cf);

            SingleTargetFormula formula = null;
            GetSingleTargetFormula(cf.Formula1, out formula, true);

            if (formula != null)
                fcf.FormulaInternal = formula;

            return fcf;
        }
        #endregion CreateFormulaConditionalFormat
    
        #region CreateTextOperatorConditionalFormat

        private static TextOperatorConditionalFormat CreateTextOperatorConditionalFormat(CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            // Null text and Contains are placeholders; the text is always reassigned below and the
            // operator only when text parameters exist.
            TextOperatorConditionalFormat tcf = new TextOperatorConditionalFormat(
                condFmt.Regions,
                null,
                FormatConditionTextOperator.Contains);

            SetBaseProps(tcf, cf);

            SetCellFormat(tcf, cf);

            // The text operator is read only from TemplateParams.TextParams; without it the rule
            // stays Contains.
            CFExTextTemplateParams textParams = cf.TemplateParams != null ? cf.TemplateParams.TextParams : null;
            if (textParams != null)
                tcf.TextOperator = textParams.TextOperator.ToFormatConditionTextOperator();

            //parse Text value from first fml - we can just grab it and set it in our string property.
            string text = null;
            // The search text is not stored separately, so it is taken from the first string token
            // in Formula1's postfix token list, e.g. tokens [cell reference, "abc", function] give
            // "abc"; any later string tokens are ignored.
            NamedReferenceFormula namedRefFml = cf.Formula1 as NamedReferenceFormula;
            if (namedRefFml != null)
            {
                foreach (var token in namedRefFml.PostfixTokenList)
                {
                    StrToken strToken = token as StrToken;
                    if (strToken != null)
                    {
                        text = strToken.Value;
                        break;
                    }
                }
            }

            // Assigned even when null, so a Formula1 that is not a NamedReferenceFormula, or has
            // no string token, clears the text.
            tcf.Text = text;

            return tcf;
        }
        #endregion CreateTextOperatorConditionalFormat
    
        #region CreateDateTimeOperatorConditionalFormat

        private static DateTimeConditionalFormat CreateDateTimeOperatorConditionalFormat(CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            // Today is a placeholder; the record's period always replaces it just below.
            DateTimeConditionalFormat dcf = new DateTimeConditionalFormat(
                condFmt.Regions,
                FormatConditionTimePeriod.Today);

            SetBaseProps(dcf, cf);

            SetCellFormat(dcf, cf);

            // The time period is derived from the whole wrapper rather than from TemplateParams,
            // unlike the average and text builders.
            dcf.DateOperator = cf.ToFormatConditionTimePeriod();

            return dcf;
        }
        #endregion CreateDateTimeOperatorConditionalFormat
    
        #region CreateDataBarConditionalFormat
        private static DataBarConditionalFormat CreateDataBarConditionalFormat(CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            // Data bars draw a bar rather than apply a cell format, so SetCellFormat is not called
            // for them.
            DataBarConditionalFormat dbcf = new DataBarConditionalFormat(
                condFmt.Regions);

            SetBaseProps(dbcf, cf);

            // Gradient fill and left-to-right apply when the record has no data-bar block; with a
            // block, the direction is reset from RightToLeft but the fill type stays gradient.
            dbcf.BarFillType = DataBarFillType.Gradient;
            dbcf.Direction = DataBarDirection.LeftToRight;

            //set formula
            Extensions_BIFF8.SetFormula(dbcf, cf);

            // Every data-bar field below comes from this block; without it the bar color, points
            // and fill percentages keep the constructor's values.
            CfDataBar cfDataBar = cf.DataBar;
            if (cfDataBar != null)
            {
                dbcf.BarColor = cfDataBar.FillColor;
                // MinPoint and MaxPoint are existing objects on the condition and are initialized
                // in place from the record's value objects.
                dbcf.MinPoint.InitializeFrom(cfDataBar.MinPoint);
                dbcf.MaxPoint.InitializeFrom(cfDataBar.MaxPoint);
                dbcf.Direction = cfDataBar.RightToLeft ? DataBarDirection.RightToLeft : DataBarDirection.LeftToRight;
                dbcf.FillPercentMin = cfDataBar.PercentMin;
                dbcf.FillPercentMax = cfDataBar.PercentMax;
                // The record stores "show bar only", the inverse of ShowValue, e.g. ShowBarOnly
                // true gives ShowValue false.
                dbcf.ShowValue = !cfDataBar.ShowBarOnly;
            }

            return dbcf;
        }
        #endregion CreateDataBarConditionalFormat

        #region CreateColorScaleConditionalFormat
        
        private static ColorScaleConditionalFormat CreateColorScaleConditionalFormat(CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            CfColorScale colorscale = cf.ColorScale;

            // The number of colors decides the scale type; with no color-scale block or no color
            // array the count defaults to 2.
            int colorCount = colorscale != null && colorscale.Colors != null ? colorscale.Colors.Length : 2;
            // Only a count of exactly 3 gives a three-color scale; any other count, including 1 or
            // 4, is treated as two-color.
            ColorScaleType type = colorCount == 3 ? ColorScaleType.ThreeColor : ColorScaleType.TwoColor;
            ColorScaleConditionalFormat ccf = new ColorScaleConditionalFormat(condFmt.Regions, type);

            SetBaseProps(ccf, cf);
            Extensions_BIFF8.SetFormula(ccf, cf);

            if (colorscale != null && colorscale.Colors != null)
            {
                // Values and Colors are read as parallel arrays by index, so Values must be
                // non-null and hold an entry for each color index read below; index 0 is always
                // the minimum.
                ccf.MinimumThreshold.InitializeFrom(colorscale.Values[0], colorscale.Colors[0]);
                // Index 1 is the maximum in a two-color scale but the midpoint in a three-color
                // one, where index 2 is the maximum, e.g. colors [c0, c1, c2] give min c0, mid c1,
                // max c2.
                switch (type)
                {
                    case ColorScaleType.TwoColor:
                        {
                            ccf.MaximumThreshold.InitializeFrom(colorscale.Values[1], colorscale.Colors[1]);
                        } break;
                    case ColorScaleType.ThreeColor:
                        {
                            ccf.MidpointThreshold.InitializeFrom(colorscale.Values[1], colorscale.Colors[1]);
                            ccf.MaximumThreshold.InitializeFrom(colorscale.Values[2], colorscale.Colors[2]);
                        } break;
                }
            }

            return ccf;
        }
        #endregion CreateColorScaleConditionalFormat

        #region CreateIconSetConditionalFormat
        
        private static IconSetConditionalFormat CreateIconSetConditionalFormat(CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            // The traffic-light set is a placeholder kept only when the record has no icon-set
            // block.
            IconSetConditionalFormat icf = new IconSetConditionalFormat(
                condFmt.Regions,
                FormatConditionIconSet.IconSet3TrafficLights1);

            SetBaseProps(icf, cf);
            Extensions_BIFF8.SetFormula(icf, cf);

            CfIconSet cfIconSet = cf.IconSet;
            if (cfIconSet != null)
            {
                icf.IconSet = cfIconSet.ToFormatConditionIconSet();
                // The criteria array is passed whole to the condition's criteria collection, which
                // initializes its entries from it.
                icf.IconCriteria.InitializeFrom(cfIconSet.Criteria);
                icf.IsReverseOrder = cfIconSet.Reverse;
                // The record stores "show icon only", the inverse of ShowValue.
                icf.ShowValue = !cfIconSet.ShowIconOnly;
            }

            return icf;
        }
        #endregion CreateIconSetConditionalFormat
    
        #region CreateBlanksConditionalFormat

        private static BlanksConditionalFormat CreateBlanksConditionalFormat(CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            // Blank, non-blank, error, non-error, unique and duplicate rules carry no parameters
            // of their own, so these builders only apply the base properties and the cell format.
            BlanksConditionalFormat bcf = new BlanksConditionalFormat(condFmt.Regions);
            SetBaseProps(bcf, cf);
            SetCellFormat(bcf, cf);
            return bcf;
        }
        #endregion CreateBlanksConditionalFormat
    
        #region CreateNoBlanksConditionalFormat

        private static NoBlanksConditionalFormat CreateNoBlanksConditionalFormat(CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            NoBlanksConditionalFormat bcf = new NoBlanksConditionalFormat(condFmt.Regions);
            SetBaseProps(bcf, cf);
            SetCellFormat(bcf, cf);
            return bcf;
        }
        #endregion CreateNoBlanksConditionalFormat
    
        #region CreateErrorsConditionalFormat
        private static ErrorsConditionalFormat CreateErrorsConditionalFormat(CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            // Named cf_e because cf is already taken by the record parameter.
            ErrorsConditionalFormat cf_e = new ErrorsConditionalFormat(condFmt.Regions);
            SetBaseProps(cf_e, cf);
            SetCellFormat(cf_e, cf);
            return cf_e;
        }
        #endregion CreateErrorsConditionalFormat
    
        #region CreateNoErrorsConditionalFormat

        private static NoErrorsConditionalFormat CreateNoErrorsConditionalFormat(CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            NoErrorsConditionalFormat cf_e = new NoErrorsConditionalFormat(condFmt.Regions);
            SetBaseProps(cf_e, cf);
            SetCellFormat(cf_e, cf);
            return cf_e;
        }
        #endregion CreateNoErrorsConditionalFormat
    
        #region CreateUniqueConditionalFormat

        /// <summary>
        /// Same pattern as the other parameterless builders: regions, base properties, cell format.
        /// </summary>
        private static UniqueConditionalFormat CreateUniqueConditionalFormat(CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            UniqueConditionalFormat ucf = new UniqueConditionalFormat(condFmt.Regions);
            SetBaseProps(ucf, cf);
            SetCellFormat(ucf, cf);
            return ucf;
        }
        #endregion CreateUniqueConditionalFormat
    
        #region CreateDuplicateConditionalFormat
        /// <summary>
        /// Duplicate rules likewise take nothing beyond regions, base properties and cell format.
        /// </summary>
        private static DuplicateConditionalFormat CreateDuplicateConditionalFormat(CondFmtWrapper condFmt, CfWrapper cf, Worksheet ws)
        {
            DuplicateConditionalFormat duplcf = new DuplicateConditionalFormat(condFmt.Regions);
            SetBaseProps(duplcf, cf);
            SetCellFormat(duplcf, cf);
            return duplcf;
        }
        #endregion CreateDuplicateConditionalFormat
    
        #region Helpers

        /// <summary>
        /// Sets the <see cref="Priority"/> and <see cref="StopIfTrue"/> properties off the CF on the
        /// <see cref="ConditionalFormatBase"/>.
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="cf"></param>
        private static void SetBaseProps(ConditionBase condition, CfWrapper cf)
        {
            // CommonProps is dereferenced without a check, so every record reaching a builder
            // needs non-null common properties.
            condition.Priority = cf.CommonProps.Priority;
            condition.StopIfTrue = cf.CommonProps.StopIfTrue;
        }

        /// <summary>
        /// Identifies and sets the <see cref="CellFormatData"/> on the <see cref="ConditionalFormatBase"/>.
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="cf"></param>
        private static void SetCellFormat(ConditionalFormatBase condition, CfWrapper cf)
        {
            // The format in the non-CF12 part wins; otherwise the record's Dxf is used, and when
            // neither exists the condition's format is set to null.
            condition.CellFormatData = cf.NonCf12 != null && cf.NonCf12.Format != null ?
                cf.NonCf12.Format :
                cf.Dxf != null ? cf.Dxf : null;
        }

        /// <summary>
        /// Returns a <see cref="SingleTargetFormula"/> if possible for a fml with regions.
        /// </summary>
        /// <param name="formula"></param>
        /// <param name="singleTargetFormula"></param>
        /// <param name="assert"></param>
        internal static void GetSingleTargetFormula(Formula formula, out SingleTargetFormula singleTargetFormula, bool assert = true)
        {
            // The out parameter is assigned before the early return because C# requires it on
            // every path.
            singleTargetFormula = null;
            if (formula == null)
                return;

            // The as-cast gives null for any formula that is not a SingleTargetFormula, so callers
            // simply skip assigning it.
            singleTargetFormula = formula as SingleTargetFormula;
        }
        #endregion Helpers
    }
    #endregion ConditionFactory_BIFF8 Class
}
