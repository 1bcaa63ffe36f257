/*
 * Merges the data bar settings of a conditional formatting rule into one fully populated
 * DatabarWrapper. Resolve reads up to two sources from the rule: the x14 bar, taken from X14Rule
 * or from the rule itself when IsX14 is set, and the rule's plain DataBar. For most settings it
 * takes the x14 value first, then the plain value, then a Default constant. Bar lengths follow a
 * separate rule that compares the two length pairs. Colors fall back to null instead of a
 * constant, except the fill, which may be taken from the rule's color list.
 */
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// Null in any property means the setting was not given. The same type holds each source's
    /// settings read from a rule and the merged output of Resolve.
    /// </summary>
    internal class DatabarWrapper
    {
        /// <summary>
        /// After Resolve both lengths are always set, either to one of the default pairs or to
        /// values taken from the plain bar.
        /// </summary>
        public uint? MinLength { get; set; }
        public uint? MaxLength { get; set; }
        public bool? ShowValue { get; set; }
        public bool? HasBorder { get; set; }
        public bool? HasGradient { get; set; }
        public ST_DataBarDirection? Direction { get; set; }
        public bool? NegativeBarColorSameAsPositive { get; set; }
        public bool? NegativeBarBorderColorSameAsPositive { get; set; }
        public ST_DataBarAxisPosition? AxisPosition { get; set; }
        /// <summary>
        /// Colors have no Default constant, so after Resolve any of them except possibly FillColor
        /// can still be null.
        /// </summary>
        public ColorInfo AxisColor { get; set; }
        public ColorInfo BorderColor { get; set; }
        public ColorInfo FillColor { get; set; }
        public ColorInfo NegativeFillColor { get; set; }
        public ColorInfo NegativeBorderColor { get; set; }

        /// <summary>
        /// There are two default length pairs: 10/90 for the plain bar and 0/100 for the x14 bar.
        /// Resolve checks values against both pairs to decide which pair is used.
        /// </summary>
        public const int DefaultMinLength = 10;
        public const int DefaultMaxLength = 90;
        public const int DefaultMinLengthX14 = 0;
        public const int DefaultMaxLengthX14 = 100;
        public const bool DefaultShowValue = true;
        public const bool DefaultHasBorder = false;
        public const bool DefaultHasGradient = true;
        public const ST_DataBarDirection DefaultDirection = ST_DataBarDirection.context;
        public const bool DefaultNegativeBarColorSameAsPositive = false;
        public const bool DefaultNegativeBarBorderColorSameAsPositive = true;
        public const ST_DataBarAxisPosition DefaultAxisPosition = ST_DataBarAxisPosition.automatic;

        /// <summary>
        /// Builds a new object and leaves the rule's own bars unchanged. The rule and its Colors
        /// list must be non-null, because both are dereferenced.
        /// </summary>
        public static DatabarWrapper Resolve(CfRuleInfo rule)
        {
            DatabarWrapper result = new DatabarWrapper();
            // If X14Rule is null but IsX14 is true, x14DataBar and normalDataBar are the same
            // object. In that case the x14 branch of each fallback reads the same values as the
            // plain branch.
            DatabarWrapper x14DataBar = rule.X14Rule != null ? rule.X14Rule.DataBar : rule.IsX14 ? rule.DataBar : null;
            DatabarWrapper normalDataBar = rule.DataBar;

            // Null-conditional reads give null lengths when a source bar is absent, so the length
            // logic below handles missing bars and missing attributes the same way.
            uint? normalMinLength = normalDataBar?.MinLength;
            uint? normalMaxLength = normalDataBar?.MaxLength;
            uint? x14MinLength = x14DataBar?.MinLength;
            uint? x14MaxLength = x14DataBar?.MaxLength;
            // These locals are uint constants, so they compare with the uint? lengths and assign
            // to them without casts.
            const uint defaultMinLength = DefaultMinLength;
            const uint defaultMaxLength = DefaultMaxLength;
            const uint defaultMinLengthx14 = DefaultMinLengthX14;
            const uint defaultMaxLengthx14 = DefaultMaxLengthX14;

            // MinLength/MaxLength
            if (normalMinLength == null || normalMaxLength == null ||
                normalMinLength.Value == defaultMinLength && normalMaxLength.Value == defaultMaxLength)
            {
                // check if it's x14 dataBar rule, and if so check if it has default values for minLength maxLength
                if (x14MinLength != null && x14MinLength.Value == defaultMinLengthx14 && x14MaxLength != null && x14MaxLength.Value == defaultMaxLengthx14)
                {
                    // Example: plain lengths null/null or 10/90 and x14 lengths 0/100 give 0/100.
                    // x14 lengths other than exactly 0 and 100 are never copied into the result.
                    result.MinLength = defaultMinLengthx14;
                    result.MaxLength = defaultMaxLengthx14;
                }
                else
                {
                    // This branch is reached when the plain lengths are missing or equal 10/90 and
                    // the x14 pair is not 0/100. Each missing length is filled on its own, so
                    // plain 15/null with no x14 bar gives 15/90.
                    result.MinLength = normalMinLength ?? defaultMinLength;
                    result.MaxLength = normalMaxLength ?? defaultMaxLength;
                }
            }
            else
            {
                // The plain lengths were both present and not 10/90, so they win no matter what
                // the x14 bar holds. For example, plain 20/80 gives 20/80.
                result.MinLength = normalMinLength ?? defaultMinLength;
                result.MaxLength = normalMaxLength ?? defaultMaxLength;
            }

            // ShowValue
            if (x14DataBar != null && x14DataBar.ShowValue != null)
                result.ShowValue = x14DataBar.ShowValue.Value;
            else if (normalDataBar != null && normalDataBar.ShowValue != null)
                result.ShowValue = normalDataBar.ShowValue.Value;
            else
                result.ShowValue = DefaultShowValue;

            // HasBorder
            if (x14DataBar != null && x14DataBar.HasBorder != null)
                result.HasBorder = x14DataBar.HasBorder.Value;
            else if (normalDataBar != null && normalDataBar.HasBorder != null)
                result.HasBorder = normalDataBar.HasBorder.Value;
            else
                result.HasBorder = DefaultHasBorder;

            // HasGradient
            if (x14DataBar != null && x14DataBar.HasGradient != null)
                result.HasGradient = x14DataBar.HasGradient.Value;
            else if (normalDataBar != null && normalDataBar.HasGradient != null)
                result.HasGradient = normalDataBar.HasGradient.Value;
            else
                result.HasGradient = DefaultHasGradient;

            // Direction
            if (x14DataBar != null && x14DataBar.Direction != null)
                result.Direction = x14DataBar.Direction.Value;
            else if (normalDataBar != null && normalDataBar.Direction != null)
                result.Direction = normalDataBar.Direction.Value;
            else
                result.Direction = DefaultDirection;

            // NegativeBarColorSameAsPositive
            if (x14DataBar != null && x14DataBar.NegativeBarColorSameAsPositive != null)
                result.NegativeBarColorSameAsPositive = x14DataBar.NegativeBarColorSameAsPositive.Value;
            else if (normalDataBar != null && normalDataBar.NegativeBarColorSameAsPositive != null)
                result.NegativeBarColorSameAsPositive = normalDataBar.NegativeBarColorSameAsPositive.Value;
            else
                result.NegativeBarColorSameAsPositive = DefaultNegativeBarColorSameAsPositive;

            // NegativeBarBorderColorSameAsPositive
            if (x14DataBar != null && x14DataBar.NegativeBarBorderColorSameAsPositive != null)
                result.NegativeBarBorderColorSameAsPositive = x14DataBar.NegativeBarBorderColorSameAsPositive.Value;
            else if (normalDataBar != null && normalDataBar.NegativeBarBorderColorSameAsPositive != null)
                result.NegativeBarBorderColorSameAsPositive = normalDataBar.NegativeBarBorderColorSameAsPositive.Value;
            else
                result.NegativeBarBorderColorSameAsPositive = DefaultNegativeBarBorderColorSameAsPositive;

            // AxisPosition
            if (x14DataBar != null && x14DataBar.AxisPosition != null)
                result.AxisPosition = x14DataBar.AxisPosition.Value;
            else if (normalDataBar != null && normalDataBar.AxisPosition != null)
                result.AxisPosition = normalDataBar.AxisPosition.Value;
            else
                result.AxisPosition = DefaultAxisPosition;

            // AxisColor
            result.AxisColor = x14DataBar != null && x14DataBar.AxisColor != null ? x14DataBar.AxisColor : (normalDataBar != null ? normalDataBar.AxisColor : null);

            // BorderColor
            result.BorderColor = x14DataBar != null && x14DataBar.BorderColor != null ? x14DataBar.BorderColor : (normalDataBar != null ? normalDataBar.BorderColor : null);

            // FillColor
            result.FillColor = x14DataBar != null && x14DataBar.FillColor != null ? x14DataBar.FillColor : (normalDataBar != null ? normalDataBar.FillColor : null);

            // NegativeFillColor
            result.NegativeFillColor = x14DataBar != null && x14DataBar.NegativeFillColor != null ? x14DataBar.NegativeFillColor : (normalDataBar != null ? normalDataBar.NegativeFillColor : null);

            // NegativeBorderColor
            result.NegativeBorderColor = x14DataBar != null && x14DataBar.NegativeBorderColor != null ? x14DataBar.NegativeBorderColor : (normalDataBar != null ? normalDataBar.NegativeBorderColor : null);

            // color initialization in case there was not specified color element (fillcolor)
            if (result.FillColor == null && rule.Colors.Count > 0)
                result.FillColor = rule.Colors[0];

            // Every nullable scalar property is now non-null. FillColor is null only if neither
            // bar had a fill and the rule's color list is empty.
            return result;
        }
    }
}
