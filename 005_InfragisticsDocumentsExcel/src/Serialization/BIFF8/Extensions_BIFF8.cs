/*
 * Translates conditional-formatting data between the BIFF8 record types (the Cf* enums, CfVo,
 * CfWrapper and CfIconCriterion) and the workbook object model (the FormatCondition* enums,
 * ConditionValue, the criterion classes and the conditional-format classes). On the read side, the
 * To* methods convert enums, and the InitializeFrom and SetFormula extensions fill in existing
 * model objects from record data. Formulas are parsed through
 * ConditionFactory_BIFF8.GetSingleTargetFormula. On the write side, the ToCf* methods turn model
 * values back into record enums and CfVo values. None of the methods throws on an unknown input
 * value; each falls back to a fixed default. No state is kept between calls.
 */
#region Namespaces

using System;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.ConditionalFormatting;

#endregion
namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
    /// <summary>
    /// Stateless holder of extension methods. The only objects changed are the ones passed to
    /// InitializeFrom and SetFormula.
    /// </summary>
    internal static class Extensions_BIFF8
    {
        #region ToFormatConditionType

        /// <summary>
        /// Only six model types can come out of this method. Record types that aren't listed come
        /// back as CellValue, so types such as Average or TextString are never produced here.
        /// </summary>
        public static FormatConditionType ToFormatConditionType(this CfType cfType)
        {
            switch (cfType)
            {
                case CfType.CellValueIs:
                    return FormatConditionType.CellValue;
                case CfType.ColorScale:
                    return FormatConditionType.ColorScale;
                case CfType.DataBar:
                    return FormatConditionType.DataBar;
                case CfType.FilterAKATopTen:
                    return FormatConditionType.Rank;
                case CfType.FormulaIs:
                    return FormatConditionType.Expression;
                case CfType.IconSet:
                    return FormatConditionType.IconSets;
            }

            // Zero is a valid cfType (used by a dummy CF), so fall back to CellValue.
            return FormatConditionType.CellValue;
        }

        #endregion //ToFormatConditionType    

        #region ToFormatConditionAboveBelow

        /// <summary>
        /// isStdDev only splits the strict above and below cases into their standard-deviation
        /// variants. The "or equal" templates ignore it, and any other template becomes
        /// AboveAverage whatever the flag is.
        /// </summary>
        public static FormatConditionAboveBelow ToFormatConditionAboveBelow(this CfTemplate instance, bool isStdDev)
        {
            switch (instance)
            {
                case CfTemplate.AboveAverage:
                    return isStdDev ? FormatConditionAboveBelow.AboveStandardDeviation : FormatConditionAboveBelow.AboveAverage;
                case CfTemplate.AboveOrEqualToAverage:
                    return FormatConditionAboveBelow.EqualAboveAverage;
                case CfTemplate.BelowAverage:
                    return isStdDev ? FormatConditionAboveBelow.BelowStandardDeviation : FormatConditionAboveBelow.BelowAverage;
                case CfTemplate.BelowOrEqualToAverage:
                    return FormatConditionAboveBelow.EqualBelowAverage;
            }

            // Default to AboveAverage.
            return FormatConditionAboveBelow.AboveAverage;
        }

        #endregion //ToFormatConditionAboveBelow

        #region ToFormatConditionOperator

        /// <summary>
        /// Equal has no case of its own. It is reached through the fallback, together with any
        /// unlisted operator value.
        /// </summary>
        public static FormatConditionOperator ToFormatConditionOperator(this CfOperator instance)
        {
            switch (instance)
            {
                case CfOperator.Between:
                    return FormatConditionOperator.Between;
                case CfOperator.GreaterEqual:
                    return FormatConditionOperator.GreaterEqual;
                case CfOperator.GreaterThan:
                    return FormatConditionOperator.Greater;
                case CfOperator.LessEqual:
                    return FormatConditionOperator.LessEqual;
                case CfOperator.LessThan:
                    return FormatConditionOperator.Less;
                case CfOperator.NotBetween:
                    return FormatConditionOperator.NotBetween;
                case CfOperator.NotEqual:
                    return FormatConditionOperator.NotEqual;
            }

            // Default to Equal.
            return FormatConditionOperator.Equal;
        }

        #endregion //ToFormatConditionOperator

        #region ToCfOperator

        /// <summary>
        /// Mirrors ToFormatConditionOperator. Greater and Less map to the record's GreaterThan and
        /// LessThan names, and Equal, along with any unlisted value, goes through default to
        /// CfOperator.Equal.
        /// </summary>
        public static CfOperator ToCfOperator(this FormatConditionOperator instance)
        {
            switch (instance)
            {
                case FormatConditionOperator.Between:
                    return CfOperator.Between;
                case FormatConditionOperator.Greater:
                    return CfOperator.GreaterThan;
                case FormatConditionOperator.GreaterEqual:
                    return CfOperator.GreaterEqual;
                case FormatConditionOperator.Less:
                    return CfOperator.LessThan;
                case FormatConditionOperator.LessEqual:
                    return CfOperator.LessEqual;
                case FormatConditionOperator.NotBetween:
                    return CfOperator.NotBetween;
                case FormatConditionOperator.NotEqual:
                    return CfOperator.NotEqual;
                default:
                    return CfOperator.Equal;
            }
        }

        #endregion // ToCfOperator

        #region ToFormatConditionTextOperator

        /// <summary>
        /// Unlisted text operators become Contains, so an unknown operator still yields a usable
        /// text condition.
        /// </summary>
        public static FormatConditionTextOperator ToFormatConditionTextOperator(this CfTextOperator instance)
        {
            switch (instance)
            {
                case CfTextOperator.BeginsWith:
                    return FormatConditionTextOperator.BeginsWith;
                case CfTextOperator.EndsWith:
                    return FormatConditionTextOperator.EndsWith;
                case CfTextOperator.Contains:
                    return FormatConditionTextOperator.Contains;
                case CfTextOperator.NotContains:
                    return FormatConditionTextOperator.DoesNotContain;
            }

            // Default to Contains.
            return FormatConditionTextOperator.Contains;
        }

        #endregion //ToFormatConditionTextOperator

        #region ToFormatConditionTimePeriod

        /// <summary>
        /// Resolves the period in three stages: first the record's DateParams operator, then the
        /// common template, and finally Today. For example, if DateParams is null and the template
        /// is LastWeek, the result is LastWeek.
        /// </summary>
        public static FormatConditionTimePeriod ToFormatConditionTimePeriod(this CfWrapper instance)
        {
            // Kept nullable so that "no match yet" can be told apart from a matched period, which
            // lets the later stages run only when earlier ones found nothing.
            FormatConditionTimePeriod? retVal = null;

            // Both TemplateParams and DateParams may be absent, so each is checked before the date
            // operator is read.
            if (instance.TemplateParams != null && instance.TemplateParams.DateParams != null)
            {
                switch (instance.TemplateParams.DateParams.DateOperator)
                {
                    case CfDateOperator.Last7Days:
                        retVal = FormatConditionTimePeriod.LastSevenDays;
                        break;
                    case CfDateOperator.LastMonth:
                        retVal = FormatConditionTimePeriod.LastMonth;
                        break;
                    case CfDateOperator.LastWeek:
                        retVal = FormatConditionTimePeriod.LastWeek;
                        break;
                    case CfDateOperator.NextMonth:
                        retVal = FormatConditionTimePeriod.NextMonth;
                        break;
                    case CfDateOperator.NextWeek:
                        retVal = FormatConditionTimePeriod.NextWeek;
                        break;
                    case CfDateOperator.ThisMonth:
                        retVal = FormatConditionTimePeriod.ThisMonth;
                        break;
                    case CfDateOperator.ThisWeek:
                        retVal = FormatConditionTimePeriod.ThisWeek;
                        break;
                    case CfDateOperator.Today:
                        retVal = FormatConditionTimePeriod.Today;
                        break;
                    case CfDateOperator.Tomorrow:
                        retVal = FormatConditionTimePeriod.Tomorrow;
                        break;
                    case CfDateOperator.Yesterday:
                        retVal = FormatConditionTimePeriod.Yesterday;
                        break;
                }
            }

            // This stage also runs when DateParams is present but holds an operator outside the
            // ten listed, not only when it is missing.
            if (!retVal.HasValue)
            {
                // CommonProps is dereferenced without a null check, so callers must pass a wrapper
                // whose CommonProps is set. Template itself is nullable and is tested for a value.
                if (instance.CommonProps.Template.HasValue)
                {
                    switch (instance.CommonProps.Template.Value)
                    {
                        case CfTemplate.Last7Days:
                            retVal = FormatConditionTimePeriod.LastSevenDays;
                            break;
                        case CfTemplate.LastMonth:
                            retVal = FormatConditionTimePeriod.LastMonth;
                            break;
                        case CfTemplate.LastWeek:
                            retVal = FormatConditionTimePeriod.LastWeek;
                            break;
                        case CfTemplate.NextMonth:
                            retVal = FormatConditionTimePeriod.NextMonth;
                            break;
                        case CfTemplate.NextWeek:
                            retVal = FormatConditionTimePeriod.NextWeek;
                            break;
                        case CfTemplate.ThisMonth:
                            retVal = FormatConditionTimePeriod.ThisMonth;
                            break;
                        case CfTemplate.ThisWeek:
                            retVal = FormatConditionTimePeriod.ThisWeek;
                            break;
                        case CfTemplate.Today:
                            retVal = FormatConditionTimePeriod.Today;
                            break;
                        case CfTemplate.Tomorrow:
                            retVal = FormatConditionTimePeriod.Tomorrow;
                            break;
                        case CfTemplate.Yesterday:
                            retVal = FormatConditionTimePeriod.Yesterday;
                            break;
                    }
                }
            }

            if (!retVal.HasValue)
            {
                // Default to Today.
                return FormatConditionTimePeriod.Today;
            }

            return retVal.Value;
        }

        #endregion //ToFormatConditionTimePeriod

        #region ToFormatConditionValueType

        /// <summary>
        /// Max and Min map to HighestValue and LowestValue. Number and any unlisted record value
        /// end up as Number through the fallback.
        /// </summary>
        public static FormatConditionValueType ToFormatConditionValueType(this CfValueType instance)
        {
            switch (instance)
            {
                case CfValueType.Formula:
                    return FormatConditionValueType.Formula;
                case CfValueType.Max:
                    return FormatConditionValueType.HighestValue;
                case CfValueType.Min:
                    return FormatConditionValueType.LowestValue;
                case CfValueType.Percent:
                    return FormatConditionValueType.Percentage;
                case CfValueType.Percentile:
                    return FormatConditionValueType.Percentile;
            }

            // Default to Number.
            return FormatConditionValueType.Number;
        }

        #endregion //ToFormatConditionValueType    

        #region ToFormatConditionIconSet

        /// <summary>
        /// The model enum is numbered one higher than the record enum. A record IconSet whose value
        /// is 0 becomes FormatConditionIconSet 1. No check is made that the shifted value is
        /// defined; ToIconSet does the reverse shift with a check.
        /// </summary>
        public static FormatConditionIconSet ToFormatConditionIconSet(this CfIconSet instance)
        {
            int fciVal = (int)instance.IconSet;
            fciVal++;

            return (FormatConditionIconSet)fciVal;
        }

        #endregion //ToFormatConditionIconSet    

        #region InitializeFrom[CfVo]

        /// <summary>
        /// The record value type decides which setter runs. Formulas are parsed, highest and lowest
        /// carry no number, and every other type stores the record's numeric Value.
        /// </summary>
        public static void InitializeFrom(this ConditionValue instance, CfVo value)
        {
            FormatConditionValueType valueType = value.ValueType.ToFormatConditionValueType();
            if (valueType == FormatConditionValueType.Formula)
            {
                SingleTargetFormula targetFormula = null;
                // isSigned is passed as true when parsing the record formula. The same flag is
                // used in SetThresholdConditionBaseFormula.
                ConditionFactory_BIFF8.GetSingleTargetFormula(value.Formula, out targetFormula, /*isSigned =*/true);
                // The parsed formula is passed with FormatConditionValueType.Formula so that the
                // value type and the formula are set in one call.
                instance.SetFormulaInternal(targetFormula, FormatConditionValueType.Formula);
            }
            else if (valueType == FormatConditionValueType.HighestValue || valueType == FormatConditionValueType.LowestValue)
                instance.SetValue(valueType);
            else
                instance.SetValue(value.Value, valueType);
        }

        #endregion //InitializeFrom[CfVo]    

        #region ToCfVo

        /// <summary>
        /// Writes a fresh CfVo. Only the field that matches the value type is filled, and the
        /// others keep the CfVo defaults.
        /// </summary>
        public static CfVo ToCfVo(this ConditionValue instance)
        {
            CfVo value = new CfVo();
            // ToCfValueType folds AutomaticMaximum and AutomaticMinimum into Max and Min. The
            // switch below then copies nothing for those, or for HighestValue and LowestValue.
            value.ValueType = instance.ValueType.ToCfValueType();
            // Number, Percentage and Percentile all store their threshold in Value, while Formula
            // stores it in Formula. Any other value type writes only ValueType.
            switch (instance.ValueType)
            {
                case FormatConditionValueType.Number:
                case FormatConditionValueType.Percentage:
                case FormatConditionValueType.Percentile:
                    value.Value = instance.Value;
                    break;
                case FormatConditionValueType.Formula:
                    value.Formula = instance.Formula;
                    break;
            }

            return value;
        }

        #endregion //ToCfVo    
        
        #region InitializeFrom[ColorScaleCriterion]

        /// <summary>
        /// The threshold is loaded through InitializeFrom(ConditionValue) on the criterion's
        /// internal value, and then the color is assigned. The two steps are independent of each
        /// other.
        /// </summary>
        public static void InitializeFrom(this ColorScaleCriterion instance, CfVo value, WorkbookColorInfo color)
        {
            instance.InternalConditionValue.InitializeFrom(value);
            instance.FormatColor = color;
        }

        #endregion //InitializeFrom[ColorScaleCriterion]    
    
        #region SetFormula[ColorScaleConditionalFormat]

        /// <summary>
        /// ColorScale, DataBar and IconSet conditions all share ThresholdConditionBase, so each
        /// public overload forwards to the same private routine.
        /// </summary>
        public static void SetFormula(this ColorScaleConditionalFormat condition, CfWrapper cf)
        {
            condition.SetThresholdConditionBaseFormula(cf);
        }

        #endregion //SetFormula[ColorScaleConditionalFormat]    

        #region SetFormula[DataBarConditionalFormat]

        public static void SetFormula(this DataBarConditionalFormat condition, CfWrapper cf)
        {
            condition.SetThresholdConditionBaseFormula(cf);
        }

        #endregion //SetFormula[DataBarConditionalFormat]    
    
        #region SetFormula[IconSetConditionalFormat]

        public static void SetFormula(this IconSetConditionalFormat condition, CfWrapper cf)
        {
            condition.SetThresholdConditionBaseFormula(cf);
        }

        /// <summary>
        /// Leaves the condition untouched when the record has no formula or when parsing yields no
        /// target formula. In either case an existing formula on the condition stays as it was.
        /// </summary>
        private static void SetThresholdConditionBaseFormula(this ThresholdConditionBase condition, CfWrapper cf)
        {
            if (cf.Formula == null)
                return;

            SingleTargetFormula targetFormula = null;
            ConditionFactory_BIFF8.GetSingleTargetFormula(cf.Formula, out targetFormula, /*isSigned =*/true);
            // SetFormulaInternal is called here without a value type, unlike the ConditionValue
            // overload used in InitializeFrom(ConditionValue).
            if (targetFormula != null)
                condition.SetFormulaInternal(targetFormula);
        }

        #endregion //SetFormula[IconSetConditionalFormat]    
    
        #region InitializeFrom[IconSetCriterionCollection]

        /// <summary>
        /// Builds a new array of criteria from the record and then swaps it into the collection
        /// with SetItems. An empty criteria array leaves the collection with no items.
        /// </summary>
        public static void InitializeFrom(this IconSetCriterionCollection instance, CfIconCriterion[] criteria)
        {
            IconCriterion[] icons = new IconCriterion[criteria.Length];
            // The owner's IconSet is read here to pick the icons, so it must already hold the
            // record's icon set before this method is called.
            IconSetConditionalFormat owner = instance.Owner;
            // The icon array is indexed by criterion position below. The record must therefore
            // have no more criteria than this array has icons, or the loop goes out of range.
            FormatConditionIcon[] formatConditionIcons = IconSetConditionalFormat.GetIcons(owner.IconSet, false);
            for (int i = 0; i < criteria.Length; i++)
            {
                // Each criterion is created with its index, the owner's icon set and the icon at
                // the same position, and only then filled from the record.
                icons[i] = new IconCriterion(instance, i, owner.IconSet, formatConditionIcons[i]);
                icons[i].InitializeFrom(criteria[i]);
            }

            // SetItems is called only after every criterion has been created and initialized, so
            // the collection is replaced with complete items.
            instance.SetItems(icons);
        } 

        #endregion //InitializeFrom[IconSetCriterionCollection]    
    
        #region InitializeFrom[IconSetCriterion]

        /// <summary>
        /// A record threshold marked inclusive becomes GreaterEqual, and a non-inclusive one
        /// becomes Greater. For example, ThresholdInclusive true with a percent value gives a
        /// GreaterEqual comparison on that percentage.
        /// </summary>
        public static void InitializeFrom(this IconCriterion instance, CfIconCriterion criterion)
        {
            instance.Comparison = criterion.ThresholdInclusive ? ThresholdComparison.GreaterEqual : ThresholdComparison.Greater;
            instance.InternalConditionValue.InitializeFrom(criterion.Value);
        }

        #endregion //InitializeFrom[IconSetCriterion]    
    
        #region ToCfType

        /// <summary>
        /// Only five model types have record types of their own. Every other type, including
        /// Average, Blanks, TextString and TimePeriod, is written as FormulaIs through default.
        /// </summary>
        public static CfType ToCfType(this ConditionBase condition)
        {
            switch (condition.ConditionType)
            {
                case FormatConditionType.CellValue:
                    return CfType.CellValueIs;
                case FormatConditionType.ColorScale:
                    return CfType.ColorScale;
                case FormatConditionType.DataBar:
                    return CfType.DataBar;
                case FormatConditionType.IconSets:
                    return CfType.IconSet;
                case FormatConditionType.Rank:
                    return CfType.FilterAKATopTen;
                default:
                    return CfType.FormulaIs;
            }
        }

        #endregion //ToCfType    
    
        #region ToCfTemplate

        /// <summary>
        /// Unlike ToCfType, this method gives a separate template to most model types. Unmatched
        /// types, and unmatched sub-values in the nested switches, fall through to CellValue at the
        /// end.
        /// </summary>
        public static CfTemplate ToCfTemplate(this ConditionBase condition)
        {
            switch (condition.ConditionType)
            {
                case FormatConditionType.Average:
                    // The condition must actually be an AverageConditionalFormat when its type is
                    // Average, because the result of the cast is read without a null check.
                    AverageConditionalFormat acf = condition as AverageConditionalFormat;
                    switch (acf.AboveBelow)
                    {
                        // The template records only above or below. The standard-deviation
                        // variants share the plain templates, and on reading,
                        // ToFormatConditionAboveBelow tells them apart through its isStdDev
                        // argument.
                        case FormatConditionAboveBelow.AboveAverage:
                        case FormatConditionAboveBelow.AboveStandardDeviation:
                            return CfTemplate.AboveAverage;
                        case FormatConditionAboveBelow.EqualAboveAverage:
                            return CfTemplate.AboveOrEqualToAverage;
                        case FormatConditionAboveBelow.BelowAverage:
                        case FormatConditionAboveBelow.BelowStandardDeviation:
                            return CfTemplate.BelowAverage;
                        case FormatConditionAboveBelow.EqualBelowAverage:
                            return CfTemplate.BelowOrEqualToAverage;
                    }
                    // Reached only for an AboveBelow value outside the six listed. It leaves the
                    // outer switch and returns CellValue.
                    break;
                case FormatConditionType.Blanks:
                    return CfTemplate.Blanks;
                case FormatConditionType.CellValue:
                    return CfTemplate.CellValue;
                case FormatConditionType.ColorScale:
                    return CfTemplate.ColorScale;
                case FormatConditionType.DataBar:
                    return CfTemplate.DataBar;
                case FormatConditionType.DuplicateValues:
                    return CfTemplate.Duplicate;
                case FormatConditionType.Errors:
                    return CfTemplate.Errors;
                case FormatConditionType.Expression:
                    return CfTemplate.Formula;
                case FormatConditionType.IconSets:
                    return CfTemplate.IconSet;
                case FormatConditionType.NoBlanks:
                    return CfTemplate.NoBlanks;
                case FormatConditionType.NoErrors:
                    return CfTemplate.NoErrors;
                case FormatConditionType.Rank:
                    return CfTemplate.FilterAKATopTen;
                case FormatConditionType.TextString:
                    return CfTemplate.ContainsText;
                case FormatConditionType.TimePeriod:
                    // The same precondition applies as for Average: a TimePeriod condition must be
                    // a DateTimeConditionalFormat, or the cast result is null when it is read.
                    DateTimeConditionalFormat dcf = condition as DateTimeConditionalFormat;
                    switch (dcf.DateOperator)
                    {
                        case FormatConditionTimePeriod.LastMonth:
                            return CfTemplate.LastMonth;
                        case FormatConditionTimePeriod.LastSevenDays:
                            return CfTemplate.Last7Days;
                        case FormatConditionTimePeriod.LastWeek:
                            return CfTemplate.LastWeek;
                        case FormatConditionTimePeriod.NextMonth:
                            return CfTemplate.NextMonth;
                        case FormatConditionTimePeriod.NextWeek:
                            return CfTemplate.NextWeek;
                        case FormatConditionTimePeriod.ThisMonth:
                            return CfTemplate.ThisMonth;
                        case FormatConditionTimePeriod.ThisWeek:
                            return CfTemplate.ThisWeek;
                        case FormatConditionTimePeriod.Today:
                            return CfTemplate.Today;
                        case FormatConditionTimePeriod.Tomorrow:
                            return CfTemplate.Tomorrow;
                        case FormatConditionTimePeriod.Yesterday:
                            return CfTemplate.Yesterday;
                    }
                    // An unlisted period breaks out of the switch here and yields CellValue, not a
                    // date template.
                    break;
                case FormatConditionType.UniqueValues:
                    return CfTemplate.Unique;
            }

            return CfTemplate.CellValue;
        }

        #endregion //ToCfTemplate    

        #region ToCfValueType

        /// <summary>
        /// Two pairs collapse onto one record value each: AutomaticMaximum and HighestValue become
        /// Max, and AutomaticMinimum and LowestValue become Min. The record therefore cannot tell
        /// the automatic variants apart.
        /// </summary>
        public static CfValueType ToCfValueType(this FormatConditionValueType instance)
        {
            switch (instance)
            {
                case FormatConditionValueType.AutomaticMaximum:
                case FormatConditionValueType.HighestValue:
                    return CfValueType.Max;
                case FormatConditionValueType.AutomaticMinimum:
                case FormatConditionValueType.LowestValue:
                    return CfValueType.Min;
                case FormatConditionValueType.Number:
                    return CfValueType.Number;
                case FormatConditionValueType.Percentage:
                    return CfValueType.Percent;
                case FormatConditionValueType.Percentile:
                    return CfValueType.Percentile;
                case FormatConditionValueType.Formula:
                    return CfValueType.Formula;
            }

            return CfValueType.Number;
        }

        #endregion //ToCfValueType    

        #region IsTop

        /// <summary>
        /// Groups the six above/below values by direction. Any value outside them counts as not
        /// top, the same result as the below cases.
        /// </summary>
        public static bool IsTop(this FormatConditionAboveBelow aboveBelow)
        {
            switch (aboveBelow)
            {
                case FormatConditionAboveBelow.AboveAverage:
                case FormatConditionAboveBelow.EqualAboveAverage:
                case FormatConditionAboveBelow.AboveStandardDeviation:
                    return true;
                case FormatConditionAboveBelow.BelowAverage:
                case FormatConditionAboveBelow.EqualBelowAverage:
                case FormatConditionAboveBelow.BelowStandardDeviation:
                    return false;
            }

            return false;
        } 

        #endregion //IsTop

        #region ToCfTextOperator

        /// <summary>
        /// DoesNotContain maps to NotContains. Contains and any unlisted value give Contains.
        /// </summary>
        public static CfTextOperator ToCfTextOperator(this FormatConditionTextOperator instance)
        {
            switch (instance)
            {
                case FormatConditionTextOperator.BeginsWith:
                    return CfTextOperator.BeginsWith;
                case FormatConditionTextOperator.EndsWith:
                    return CfTextOperator.EndsWith;
                case FormatConditionTextOperator.Contains:
                    return CfTextOperator.Contains;
                case FormatConditionTextOperator.DoesNotContain:
                    return CfTextOperator.NotContains;
                default:
                    return CfTextOperator.Contains;
            }
        }

        #endregion // ToCfTextOperator  
  
        #region ToCfDateOperator

        /// <summary>
        /// The default label shares the Today case, so any unlisted period is written as Today.
        /// This matches the Today fallback in ToFormatConditionTimePeriod.
        /// </summary>
        public static CfDateOperator ToCfDateOperator(this FormatConditionTimePeriod instance)
        {
            switch (instance)
            {
                default:
                case FormatConditionTimePeriod.Today:
                    return CfDateOperator.Today;
                case FormatConditionTimePeriod.Tomorrow:
                    return CfDateOperator.Tomorrow;
                case FormatConditionTimePeriod.Yesterday:
                    return CfDateOperator.Yesterday;
                case FormatConditionTimePeriod.LastMonth:
                    return CfDateOperator.LastMonth;
                case FormatConditionTimePeriod.LastSevenDays:
                    return CfDateOperator.Last7Days;
                case FormatConditionTimePeriod.LastWeek:
                    return CfDateOperator.LastWeek;
                case FormatConditionTimePeriod.NextMonth:
                    return CfDateOperator.NextMonth;
                case FormatConditionTimePeriod.NextWeek:
                    return CfDateOperator.NextWeek;
                case FormatConditionTimePeriod.ThisMonth:
                    return CfDateOperator.ThisMonth;
                case FormatConditionTimePeriod.ThisWeek:
                    return CfDateOperator.ThisWeek;
            }
        }

        #endregion // ToCfDateOperator   

        #region ToIconSet

        public static IconSet ToIconSet(this FormatConditionIconSet instance)
        {
            // This undoes the +1 shift in ToFormatConditionIconSet. For example,
            // FormatConditionIconSet 1 becomes IconSet 0.
            IconSet iconSet = (IconSet)((int)instance - 1);
            // A shifted value that IconSet does not define is replaced with _3TrafficLights1. For
            // example, an input of 0 gives -1, which is replaced unless IconSet defines -1.
            if (!Enum.IsDefined(typeof(IconSet), iconSet))
                iconSet = IconSet._3TrafficLights1;

            return iconSet;
        }

        #endregion // ToIconSet 
    }
}
