/*
 * Matches cells whose numeric value ranks among the top or bottom N values of the condition's
 * regions, or within the top or bottom N percent. Count mode builds a ValueCache holding the
 * distinct values inside the ranked window. Percent mode computes a single percentile threshold
 * and keeps it in the base CachedValue. Both are built when MeetsCriteria first needs them and are
 * dropped by DirtyCachedValues, which runs whenever IsPercent, Rank or TopBottom changes.
 */
using System;
using System.Collections.Generic;
using Infragistics.Shared;
using System.Collections;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
    /// <summary>
    /// Represents a conditional formatting object that applies differential formatting to cells that rank
    /// within the top or bottom x cells within a specified range.
    /// </summary>
    /// <seealso cref="Infragistics.Documents.Excel.ConditionalFormatting.IConditionalFormattingObject" />
    /// <seealso cref="Infragistics.Documents.Excel.ConditionalFormatting.ConditionalFormatBase" />
    public sealed class RankConditionalFormat : ConditionalFormatBase
    {
        #region Constants

        // For serialization
        internal const string TopBottomPropertyName = "TopBottom";
        internal const string IsPercentPropertyName = "IsPercent";
        internal const string RankPropertyName = "Rank";

        /// <summary>
        /// Rank used when the constructor is not given one.
        /// </summary>
        internal const int DefaultRankValue = 10;
        #endregion //Constants

        #region Private/Internal Constructors/Members

        private RankConditionalFormat()
        {
        }

        /// <summary>
        /// Without arguments, the condition uses the default TopBottom value and rank 10, counted
        /// as a number because _isPercent starts false.
        /// </summary>
        internal RankConditionalFormat(IList<WorksheetRegion> regions, FormatConditionTopBottom topBottom = default(FormatConditionTopBottom), int rank = DefaultRankValue)
            : base(regions, FormatConditionType.Rank)
        {
            _topBottom = topBottom;
            _rank = rank;
        }
        #endregion Private/Internal Constructors/Members

        #region Base class overrides

        #region CreateInstance

        internal override ConditionBase CreateInstance()
        {
            return new RankConditionalFormat();
        }

        #endregion //CreateInstance

        #region InitializeFrom

        /// <summary>
        /// Copies the three settings but neither cache, so the copy builds its own on first
        /// evaluation.
        /// </summary>
        internal override void InitializeFrom(ConditionBase source, bool keepSourceFormatting)
        {
            base.InitializeFrom(source, keepSourceFormatting);

            RankConditionalFormat typedSource = source as RankConditionalFormat;

            this._isPercent = typedSource._isPercent;
            this._rank = typedSource._rank;
            this._topBottom = typedSource._topBottom;
        }

        #endregion //InitializeFrom

        #region MeetsCriteria

        internal override ConditionMatchResult MeetsCriteria(object cellValue, int rowIndex, int columnIndex, FormulaUtilities.CalcEngine.RefBase cellRef)
        {
            bool pass = false;
            if (this.IsPercent)
            {
                // Percent mode compares against a percentile of the regions; for example, Top with
                // Rank 10 uses the 0.90 selector, and Bottom with Rank 10 uses 0.10.
                double value = ConditionBase.GetComparableCellValue(this.Workbook, cellValue);
                // Values with no comparable numeric form never match.
                if (double.IsNaN(value))
                    return ConditionMatchResult.NoMatch;

                double cachedValue = this.CachedValue;
                // NaN in CachedValue means the threshold has not been computed for the current
                // settings.
                if (double.IsNaN(cachedValue))
                {
                    double thresholdValue = this.Rank / 100d;
                    double percentileSelector = this.TopBottom == FormatConditionTopBottom.Top ? 1d - thresholdValue : thresholdValue;
                    cachedValue = Utilities.CalculatePercentile(this.Workbook, percentileSelector, this.Regions);
                    this.CachedValue = cachedValue;
                }

                // A negative-infinity percentile makes every cell fail to match.
                if (double.IsNegativeInfinity(cachedValue))
                    return ConditionMatchResult.NoMatch;

                switch (this.TopBottom)
                {
                    case FormatConditionTopBottom.Bottom:
                        // Both comparisons include the threshold, so a cell equal to it matches
                        // for Top and for Bottom.
                        pass = value <= cachedValue;
                        break;
                    case FormatConditionTopBottom.Top:
                        pass = value >= cachedValue;
                        break;
                }
            }
            else
            {
                // Count mode converts the cell value with the same call and settings that
                // ValueCache uses for region values, so both sides produce the same doubles.
                if (_matchingValueCache == null)
                    _matchingValueCache = new ValueCache(this);

                double value;
                if (!Utilities.TryConvertToCalcDouble(cellValue, this.Workbook, this.Workbook.CultureResolved, testString: false, result: out value))
                    return ConditionMatchResult.NoMatch;

                pass = _matchingValueCache.Matches(value);
            }

            if (!pass)
                return ConditionMatchResult.NoMatch;

            return ConditionMatchResult.Match;
        }

        #endregion //MeetsCriteria

        #region DirtyCachedValues

        internal override void DirtyCachedValues()
        {
            base.DirtyCachedValues();
            this._matchingValueCache = null;
        }
        #endregion //DirtyCachedValues

        #region NotificationType
        /// <summary>
        /// A change to any cell in the regions can shift the ranking, so the condition asks to be
        /// notified of those changes.
        /// </summary>
        internal override FormatConditionNotificationType NotificationType
        {
            get
            {
                return FormatConditionNotificationType.WhenCellInRegionChanges;
            }
        }
        #endregion //NotificationType

        #region RequiresCellReference

        /// <summary>
        /// Only count mode asks for a cell reference; percent mode works from the computed
        /// threshold alone.
        /// </summary>
        internal override bool RequiresCellReference
        {
            get { return !this.IsPercent; }
        }
        #endregion //RequiresCellReference

        #endregion //Base class overrides

        #region Properties
        #region IsPercent
        /// <summary>
        /// Gets/sets whether the <see cref="Rank"/> represents a percentage or a whole number of values. 
        /// </summary>
        public bool IsPercent
        {
            get { return _isPercent; }
            set
            {
                if (value != _isPercent)
                {
                    _isPercent = value;
                    this.DirtyCachedValues();
                }
            }
        }
        #endregion //IsPercent
        #region Rank
        /// <summary>
        /// Gets/sets the rank, either as a number, or as a percentage, depending on the value of the <see cref="IsPercent"/> property.
        /// </summary>
        /// <remarks>
        /// For instance, if the <see cref="IsPercent"/> is false and <see cref="Rank"/> is set to 3,
        /// then cells will match this conditional format if they are in the top 3 cells within the target regions.
        /// <para>(see msdn link below for original description)</para>
        /// </remarks>
        /// <seealso cref="IsPercent"/>
        /// <seealso cref="http://msdn.microsoft.com/library/dn889328.aspx"/>
        public int Rank
        {
            get { return _rank; }
            set
            {
                if (value != _rank)
                {
                    _rank = value;
                    this.DirtyCachedValues();
                }
            }
        }
        #endregion //Rank
        #region TopBottom
        /// <summary>
        /// Gets/sets whether <see cref="Rank"/> represents the top or bottom ranking values.
        /// </summary>
        public FormatConditionTopBottom TopBottom
        {
            get { return _topBottom; }
            set
            {
                if (value != _topBottom)
                {
                    _topBottom = value;
                    this.DirtyCachedValues();
                }
            }
        }
        #endregion //TopBottom
        #endregion //Properties

        #region Nested Data Structures
        /// <summary>
        /// Holds the distinct numeric values in the ranked window, built once from all region
        /// values.
        /// </summary>
        private class ValueCache
        {
            internal ValueCache(RankConditionalFormat cf)
            {
                Workbook wb = cf.Workbook;
                System.Globalization.CultureInfo culture = wb.CultureResolved;
                var allValues = Utilities.GetCellValues(cf.Regions, true);
                var allNumericValues = new List<double>();
                foreach (var value in allValues)
                {
                    double numericValue;
                    // Nulls and values that cannot be read as numbers are skipped and never take a
                    // ranked position.
                    if (value != null && Utilities.TryConvertToCalcDouble(value, wb, culture, testString:false, result: out numericValue))
                        allNumericValues.Add(numericValue);
                }

                // After the ascending sort, the bottom window starts at index 0 and the top window
                // ends at the last index. For values 1, 2, 3, 4, 5 and Rank 2, Top takes indexes 3
                // to 4, giving {4, 5}, and Bottom takes 0 to 1, giving {1, 2}.
                allNumericValues.Sort();
                bool testBottom = cf.TopBottom == FormatConditionTopBottom.Bottom;
                // Clamping keeps the window inside the list, so a Rank larger than the count takes
                // every value. An empty list gives start 0 and end -1, and Rank 0 also gives an
                // empty window, so in both cases nothing matches.
                int start = Math.Max(0, testBottom ? 0 : allNumericValues.Count - cf.Rank);
                int end = Math.Min(allNumericValues.Count - 1, testBottom ? cf.Rank - 1 : allNumericValues.Count - 1);
                // Because this is a set, tied values share one entry. With 1, 5, 5, 5 and Top Rank
                // 2 the window holds 5 twice, so all three cells containing 5 match.
                HashSet<double> valueHash = this._valueHash = new HashSet<double>();
                for (int i = start; i <= end; i++)
                {
                    valueHash.Add(allNumericValues[i]);
                }
                valueHash.TrimExcess();
            }

            internal int Count
            {
                get { return _valueHash.Count; }
            }

            internal bool Matches(double cellValue)
            {
                return _valueHash.Contains(cellValue);
            }

            private HashSet<double> _valueHash;
        }
        #endregion //Nested Data Structures

        #region Private Members
        private FormatConditionTopBottom _topBottom;
        private bool _isPercent;
        private int _rank;
        private ValueCache _matchingValueCache;
        #endregion //Private Members
    }
}
