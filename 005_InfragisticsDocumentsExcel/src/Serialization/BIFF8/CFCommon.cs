using System;
using System.Linq;
using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.Excel.Serialization.Excel2007;

namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
    #region Classes

    #region CfCommonProps

    /// <summary>
    /// Intermediary class for common CF properties.
    /// </summary>
    internal class CfCommonProps
    {
        /// <summary>
        /// Returns/sets a <see cref="Boolean"/> indicating whether the CF is active.
        /// </summary>
        public bool Active { get; set; }

        /// <summary>
        /// Returns/sets a <see cref="UInt16"/> representing the priority of a CF in a CF group.
        /// </summary>
        public UInt16 Priority { get; set; }

        /// <summary>
        /// Returns/sets a <see cref="Boolean"/> indicating whether to stop processing further CF's
        /// in a CF group.
        /// </summary>
        public bool StopIfTrue { get; set; }

        /// <summary>
        /// Returns/sets a value indicating what type of conditional format this is.
        /// </summary>
        public CfTemplate? Template { get; set; }
    }
    #endregion CfCommonProps

    #region CFExFilterParams
    /// <summary>
    /// Intermediary class for TopN related CF properties.
    /// </summary>
    internal class CFExFilterParams
    {
        /// <summary>
        /// Returns/sets a <see cref="Boolean"/> indicating whether to capture from the top or bottom.
        /// </summary>
        public bool Top { get; set; }

        /// <summary>
        /// Returns/sets a <see cref="Boolean"/> indicating whether the range is based on a count or 
        /// percentage. 
        /// </summary>
        public bool Percent { get; set; }

        /// <summary>
        /// Returns/sets a number indicating the number of cells in the specified range to capture.
        /// </summary>
        public Int32 Rank { get; set; }
    } 
    #endregion CFExFilterParams

    #region CFExTextTemplateParams
    /// <summary>
    /// Intermdediary class for text CF related properties.
    /// </summary>
    internal class CFExTextTemplateParams
    {
        /// <summary>
        /// Returns/sets a <see cref="CfTextOperator"/> indicating the operation type.
        /// </summary>
        public CfTextOperator TextOperator { get; set; }
    } 
    #endregion CFExTextTemplateParams

    #region CFExDateTemplateParams
    /// <summary>
    /// Intermediary class for date related CF properties.
    /// </summary>
    internal class CFExDateTemplateParams
    {
        /// <summary>
        /// Returns/sets a <see cref="CfDateOperator"/> indicating the date operation.
        /// </summary>
        public CfDateOperator DateOperator { get; set; }
    } 
    #endregion CFExDateTemplateParams

    #region CFExAveragesTemplateParams
    /// <summary>
    /// Intermediary class for averages related CF properties.
    /// </summary>
    internal class CFExAveragesTemplateParams
    {
        /// <summary>
        /// Returns/sets a <see cref="UInt16"/> indicating how many standard deviations to include.
        /// </summary>
        public UInt16 NumericStandardDeviation { get; set; }
    } 
    #endregion CFExAveragesTemplateParams

    #region CfVo
    /// <summary>
    /// Intermediary class for color scales, data bars & icon sets.
    /// </summary>
    internal class CfVo
    {
        /// <summary>
        /// Says how Value and Formula are read for this point; which of the two applies depends on
        /// this type.
        /// </summary>
        public CfValueType ValueType { get; set; }
        public Formula Formula { get; set; }
        public double Value { get; set; }
    } 
    #endregion CfVo

    #region CfColorScale
    /// <summary>
    /// Intermediary class for Color Scale CF attributes.
    /// </summary>
    internal class CfColorScale
    {
        /// <summary>
        /// Values and Colors are read by position, so index i of one pairs with index i of the
        /// other; the factory reads as many values as there are colours.
        /// </summary>
        public CfVo[] Values { get; set; }
        public WorkbookColorInfo[] Colors { get; set; }
    }
    #endregion CfColorScale
    
    #region CfDataBar
    /// <summary>
    /// Intermediary class for Data Bar CF attributes.
    /// </summary>
    internal class CfDataBar
    {
        /// <summary>
        /// When set, the bar is drawn from the right; when clear, it keeps the left-to-right
        /// default.
        /// </summary>
        public bool RightToLeft { get; set; }
        /// <summary>
        /// Stored negated as ShowValue on the rule, so true here hides the cell value.
        /// </summary>
        public bool ShowBarOnly { get; set; }
        /// <summary>
        /// PercentMin and PercentMax are copied as-is into FillPercentMin and FillPercentMax, each
        /// a byte in the range 0 to 255.
        /// </summary>
        public byte PercentMin { get; set; }
        public byte PercentMax { get; set; }
        public WorkbookColorInfo FillColor { get; set; }
        public CfVo MinPoint { get; set; }
        public CfVo MaxPoint { get; set; }
    }
    #endregion CfDataBar

    #region CfIconSet
    /// <summary>
    /// Intermediary class for Icon Set attributes.
    /// </summary>
    internal class CfIconSet
    {
        /// <summary>
        /// IconCount is not read by the factory; the rule takes its icon style from the set and its
        /// thresholds from Criteria.
        /// </summary>
        public byte IconCount { get; set; }
        public IconSet IconSet { get; set; }
        /// <summary>
        /// Negated into ShowValue, the same way ShowBarOnly is handled for data bars.
        /// </summary>
        public bool ShowIconOnly { get; set; }
        public bool Reverse { get; set; }
        public CfIconCriterion[] Criteria { get; set; }
    }
    #endregion CfIconSet

    #region CfIconCriterion
    /// <summary>
    /// Intermediary class for Icon Criteria attributes.
    /// </summary>
    internal class CfIconCriterion
    {
        /// <summary>
        /// ThresholdInclusive tells whether a cell value equal to this threshold counts as having
        /// reached it.
        /// </summary>
        public CfVo Value { get; set; }
        public bool ThresholdInclusive { get; set; }
    } 
    #endregion CfIconCriterion

    #endregion Classes
}
