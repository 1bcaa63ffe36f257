/*
 * Decides which chart types of a combo chart may share a value axis and sorts series chart types
 * onto at most two axes, primary and secondary. Chart types are reduced through
 * ComboChartGroup.ToSeriesChartTypeGroup to coarser group series types. CanExistOnSameAxis holds
 * the compatibility rules that SeriesAxisGroup.TryAdd, ValidateChartType and ValidateAxisGroup
 * rely on. Analyze places types first-fit into SeriesAxisGroup buckets, and when the bucket count
 * is not one or two it retries once after Normalize has moved every stackable type to the stacking
 * style of the first stackable one. The result classes carry the outcome: a validity flag derived
 * from a stored exception or from the bucket count, an axis the caller may switch to, or the
 * series whose stacking differs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Infragistics.Documents.Excel.Charts;

namespace Infragistics.Documents.Excel
{
    #region<ComboChartGroupValidator>
    internal static class ComboChartGroupValidator
    {
        /// <summary>
        /// Upper bound on the number of SeriesAxisGroup buckets, one per axis, that
        /// ComboChartGroupValidationResult.IsValid accepts; a third bucket makes an Analyze result
        /// invalid.
        /// </summary>
        internal const int MAX_AXES = 2;

        #region<SeriesChartTypeGroup Extensions>

        /// <summary>
        /// Each ChartType overload below maps the type through
        /// ComboChartGroup.ToSeriesChartTypeGroup and defers to its group overload, so the two
        /// overloads of a pair always agree.
        /// </summary>
        public static bool IsLine(ChartType chartType)
        {
            SeriesChartTypeGroup group = ComboChartGroup.ToSeriesChartTypeGroup( chartType );
            return IsLine( group );
        }

        /// <summary>
        /// True only for the plain, stacked and 100% stacked line groups; any other group, scatter
        /// included, returns false.
        /// </summary>
        public static bool IsLine(SeriesChartTypeGroup group)
        {
            switch (group)
            {
                case SeriesChartTypeGroup.Line:
                case SeriesChartTypeGroup.LineStacked:
                case SeriesChartTypeGroup.LineStacked100:
                    return true;
            }

            return false;
        }

        public static bool IsColumn(ChartType chartType)
        {
            SeriesChartTypeGroup group = ComboChartGroup.ToSeriesChartTypeGroup( chartType );
            return IsColumn( group );
        }

        /// <summary>
        /// True for the three column groups only; the horizontal bar groups are answered separately
        /// by IsBar.
        /// </summary>
        public static bool IsColumn(SeriesChartTypeGroup group)
        {
            switch (group)
            {
                case SeriesChartTypeGroup.ColClustered:
                case SeriesChartTypeGroup.ColStacked:
                case SeriesChartTypeGroup.ColStacked100:
                    return true;
            }

            return false;
        }

        public static bool IsBar(ChartType chartType)
        {
            SeriesChartTypeGroup group = ComboChartGroup.ToSeriesChartTypeGroup( chartType );
            return IsBar( group );
        }

        public static bool IsBar(SeriesChartTypeGroup group)
        {
            switch (group)
            {
                case SeriesChartTypeGroup.BarClustered:
                case SeriesChartTypeGroup.BarStacked:
                case SeriesChartTypeGroup.BarStacked100:
                    return true;
            }

            return false;
        }

        public static bool IsArea(ChartType chartType)
        {
            SeriesChartTypeGroup group = ComboChartGroup.ToSeriesChartTypeGroup( chartType );
            return IsArea( group );
        }

        public static bool IsArea(SeriesChartTypeGroup group)
        {
            switch (group)
            {
                case SeriesChartTypeGroup.Area:
                case SeriesChartTypeGroup.AreaStacked:
                case SeriesChartTypeGroup.AreaStacked100:
                    return true;
            }

            return false;
        }

        public static bool IsScatter(ChartType chartType)
        {
            SeriesChartTypeGroup group = ComboChartGroup.ToSeriesChartTypeGroup( chartType );
            return IsScatter( group );
        }

        public static bool IsScatter(SeriesChartTypeGroup group)
        {
            switch (group)
            {
                case SeriesChartTypeGroup.ScatterSmooth:
                case SeriesChartTypeGroup.ScatterStraight:
                    return true;
            }

            return false;
        }

        public static bool IsRadar(ChartType chartType)
        {
            SeriesChartTypeGroup group = ComboChartGroup.ToSeriesChartTypeGroup( chartType );
            return IsRadar( group );
        }

        public static bool IsRadar(SeriesChartTypeGroup group)
        {
            switch (group)
            {
                case SeriesChartTypeGroup.Radar:
                case SeriesChartTypeGroup.RadarFilled:
                    return true;
            }

            return false;
        }

        public static bool IsPieOrDoughnut(ChartType chartType)
        {
            SeriesChartTypeGroup group = ComboChartGroup.ToSeriesChartTypeGroup( chartType );
            return IsPieOrDoughnut( group );
        }

        /// <summary>
        /// Only Pie and Doughnut qualify; the PieOfPie and BarOfPie groups return false here even
        /// though ToGroupSeriesType folds them into Pie.
        /// </summary>
        public static bool IsPieOrDoughnut(SeriesChartTypeGroup group)
        {
            if (group == SeriesChartTypeGroup.Pie || group == SeriesChartTypeGroup.Doughnut)
                return true;

            return false;
        }

        #endregion //SeriesChartTypeGroup Extensions

        #region<Stackedness>

        internal static StackedType GetStackedType(ChartType chartType)
        {
            SeriesChartTypeGroup group = ComboChartGroup.ToSeriesChartTypeGroup( chartType );
            return GetStackedType( group );
        }

        /// <summary>
        /// Classifies a group by stacking: the clustered or plain area and line groups are Normal,
        /// the stacked ones Stacked, the 100% ones Stacked100, and every other group, such as pie,
        /// radar or scatter, NotApplicable, which callers read as no stacking to compare or change.
        /// </summary>
        internal static StackedType GetStackedType(SeriesChartTypeGroup group)
        {
            StackedType result = StackedType.NotApplicable;
            switch (group)
            {
                case SeriesChartTypeGroup.Area:
                case SeriesChartTypeGroup.BarClustered:
                case SeriesChartTypeGroup.ColClustered:
                case SeriesChartTypeGroup.Line:
                    result = StackedType.Normal;
                    break;

                case SeriesChartTypeGroup.AreaStacked:
                case SeriesChartTypeGroup.BarStacked:
                case SeriesChartTypeGroup.ColStacked:
                case SeriesChartTypeGroup.LineStacked:
                    result = StackedType.Stacked;
                    break;

                case SeriesChartTypeGroup.AreaStacked100:
                case SeriesChartTypeGroup.BarStacked100:
                case SeriesChartTypeGroup.ColStacked100:
                case SeriesChartTypeGroup.LineStacked100:
                    result = StackedType.Stacked100;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Swaps a chart type for its sibling with the requested stacking while keeping its family
        /// and marker variant, e.g. ColumnClustered with Stacked gives ColumnStacked and
        /// LineMarkersStacked100 with Normal gives LineMarkers. A requested NotApplicable falls to
        /// the last branch of each ternary and so leaves the type unchanged.
        /// </summary>
        internal static ChartType ChangeStackedType(ChartType chartType, StackedType stackedType)
        {
            ChartType result = chartType;
            StackedType currentStackedType = GetStackedType( chartType );
            // Types without a stacking style, such as those in pie or scatter groups, come back as
            // they are, which lets Normalize pass a mixed array through this method without
            // filtering it first.
            if (currentStackedType == StackedType.NotApplicable)
                return result;

            switch (chartType)
            {
                case ChartType.ColumnClustered:
                    result = stackedType == StackedType.Stacked100 ? ChartType.ColumnStacked100 : stackedType == StackedType.Stacked ? ChartType.ColumnStacked : ChartType.ColumnClustered;
                    break;
                case ChartType.ColumnStacked:
                    result = stackedType == StackedType.Stacked100 ? ChartType.ColumnStacked100 : stackedType == StackedType.Normal ? ChartType.ColumnClustered : ChartType.ColumnStacked;
                    break;
                case ChartType.ColumnStacked100:
                    result = stackedType == StackedType.Stacked ? ChartType.ColumnStacked : stackedType == StackedType.Normal ? ChartType.ColumnClustered : ChartType.ColumnStacked100;
                    break;
                case ChartType.BarClustered:
                    result = stackedType == StackedType.Stacked100 ? ChartType.BarStacked100 : stackedType == StackedType.Stacked ? ChartType.BarStacked : ChartType.BarClustered;
                    break;
                case ChartType.BarStacked:
                    result = stackedType == StackedType.Stacked100 ? ChartType.BarStacked100 : stackedType == StackedType.Normal ? ChartType.BarClustered : ChartType.BarStacked;
                    break;
                case ChartType.BarStacked100:
                    result = stackedType == StackedType.Stacked ? ChartType.BarStacked : stackedType == StackedType.Normal ? ChartType.BarClustered : ChartType.BarStacked100;
                    break;
                case ChartType.Line:
                    result = stackedType == StackedType.Stacked100 ? ChartType.LineStacked100 : stackedType == StackedType.Stacked ? ChartType.LineStacked : ChartType.Line;
                    break;
                case ChartType.LineMarkers:
                    result = stackedType == StackedType.Stacked100 ? ChartType.LineMarkersStacked100 : stackedType == StackedType.Stacked ? ChartType.LineMarkersStacked : ChartType.LineMarkers;
                    break;
                case ChartType.LineStacked:
                    result = stackedType == StackedType.Stacked100 ? ChartType.LineStacked100 : stackedType == StackedType.Normal ? ChartType.Line : ChartType.LineStacked;
                    break;
                case ChartType.LineMarkersStacked:
                    result = stackedType == StackedType.Stacked100 ? ChartType.LineMarkersStacked100 : stackedType == StackedType.Normal ? ChartType.LineMarkers : ChartType.LineMarkersStacked;
                    break;
                case ChartType.LineStacked100:
                    result = stackedType == StackedType.Stacked ? ChartType.LineStacked : stackedType == StackedType.Normal ? ChartType.Line : ChartType.LineStacked100;
                    break;
                case ChartType.LineMarkersStacked100:
                    result = stackedType == StackedType.Stacked ? ChartType.LineMarkersStacked : stackedType == StackedType.Normal ? ChartType.LineMarkers : ChartType.LineMarkersStacked100;
                    break;
                case ChartType.Area:
                    result = stackedType == StackedType.Stacked100 ? ChartType.AreaStacked100 : stackedType == StackedType.Stacked ? ChartType.AreaStacked : ChartType.Area;
                    break;
                case ChartType.AreaStacked:
                    result = stackedType == StackedType.Stacked100 ? ChartType.AreaStacked100 : stackedType == StackedType.Normal ? ChartType.Area : ChartType.AreaStacked;
                    break;
                case ChartType.AreaStacked100:
                    result = stackedType == StackedType.Stacked ? ChartType.AreaStacked : stackedType == StackedType.Normal ? ChartType.Area : ChartType.AreaStacked100;
                    break;
                // A type whose group has a stacking style but that has no case here also comes
                // back unchanged.
                default:
                    result = chartType;
                    break;
            }

            return result;
        }

        #endregion //Stackedness

        /// <summary>
        /// Collapses groups into the coarser kinds the axis rules compare: the pie, pie-of-pie,
        /// bar-of-pie and doughnut groups all become Pie, both radar groups Radar and both scatter
        /// groups Scatter, while area, bar, column and line keep their stacking. Any other group
        /// yields Undefined.
        /// </summary>
        private static GroupSeriesType ToGroupSeriesType(SeriesChartTypeGroup chartTypeGroup)
        {
            switch (chartTypeGroup)
            {
                case SeriesChartTypeGroup.Area:
                    return GroupSeriesType.Area;
                case SeriesChartTypeGroup.AreaStacked:
                    return GroupSeriesType.AreaStacked;
                case SeriesChartTypeGroup.AreaStacked100:
                    return GroupSeriesType.AreaStacked100;

                case SeriesChartTypeGroup.BarClustered:
                    return GroupSeriesType.Bar;
                case SeriesChartTypeGroup.BarStacked:
                    return GroupSeriesType.BarStacked;
                case SeriesChartTypeGroup.BarStacked100:
                    return GroupSeriesType.BarStacked100;

                case SeriesChartTypeGroup.ColClustered:
                    return GroupSeriesType.Column;
                case SeriesChartTypeGroup.ColStacked:
                    return GroupSeriesType.ColumnStacked;
                case SeriesChartTypeGroup.ColStacked100:
                    return GroupSeriesType.ColumnStacked100;

                case SeriesChartTypeGroup.Pie:
                case SeriesChartTypeGroup.PieOfPie:
                case SeriesChartTypeGroup.BarOfPie:
                case SeriesChartTypeGroup.Doughnut:
                    return GroupSeriesType.Pie;

                case SeriesChartTypeGroup.Line:
                    return GroupSeriesType.Line;
                case SeriesChartTypeGroup.LineStacked:
                    return GroupSeriesType.LineStacked;
                case SeriesChartTypeGroup.LineStacked100:
                    return GroupSeriesType.LineStacked100;

                case SeriesChartTypeGroup.Radar:
                case SeriesChartTypeGroup.RadarFilled:
                    return GroupSeriesType.Radar;

                case SeriesChartTypeGroup.ScatterStraight:
                case SeriesChartTypeGroup.ScatterSmooth:
                    return GroupSeriesType.Scatter;
            }

            return GroupSeriesType.Undefined;
        }

        private static GroupSeriesMajorType ToGroupSeriesMajorType(GroupSeriesType value)
        {
            switch (value)
            {
                case GroupSeriesType.Area:
                case GroupSeriesType.AreaStacked:
                case GroupSeriesType.AreaStacked100:
                    return GroupSeriesMajorType.Area;
                case GroupSeriesType.Bar:
                case GroupSeriesType.BarStacked:
                case GroupSeriesType.BarStacked100:
                    return GroupSeriesMajorType.Bar;
                case GroupSeriesType.Column:
                case GroupSeriesType.ColumnStacked:
                case GroupSeriesType.ColumnStacked100:
                    return GroupSeriesMajorType.Column;
                case GroupSeriesType.Line:
                case GroupSeriesType.LineStacked:
                case GroupSeriesType.LineStacked100:
                    return GroupSeriesMajorType.Line;
                case GroupSeriesType.Pie:
                    return GroupSeriesMajorType.Pie;
                case GroupSeriesType.Radar:
                    return GroupSeriesMajorType.Radar;
                case GroupSeriesType.Scatter:
                    return GroupSeriesMajorType.Scatter;
            }

            return GroupSeriesMajorType.Undefined;
        }

        /// <summary>
        /// Group compatibility is checked first. When evaluateStackedness is set and both types map to the same series type, they
        /// must also share a stacking style, because one axis cannot mix stacked and unstacked
        /// versions of the same kind. Types whose stacking style is NotApplicable skip that check.
        /// </summary>
        public static bool CanExistOnSameAxis(this ChartType instance, ChartType value, bool evaluateStackedness = false)
        {
            // Group compatibility alone lets stacked and unstacked variants share an axis: the
            // Column and ColumnStacked kinds pass the switch in the group overload, so only the
            // stacking comparison below can reject such a pair.
            SeriesChartTypeGroup instanceGroup = ComboChartGroup.ToSeriesChartTypeGroup(instance);
            SeriesChartTypeGroup valueGroup = ComboChartGroup.ToSeriesChartTypeGroup(value);
            bool result = instanceGroup.CanExistOnSameAxis(valueGroup);
            if (result && evaluateStackedness)
            {
                // The stacking check runs only when Utilities.ToSeriesType puts both types in the
                // same series type; types of different series types stay allowed whatever their
                // stacking.
                SeriesType instanceSeriesType = Utilities.ToSeriesType(instance);
                SeriesType valueSeriesType = Utilities.ToSeriesType(value);
                if (instanceSeriesType == valueSeriesType)
                {
                    StackedType instanceStacked = GetStackedType(instance);
                    StackedType valueStacked = GetStackedType(value);
                    if (instanceStacked != StackedType.NotApplicable
                        && valueStacked != StackedType.NotApplicable
                        && instanceStacked != valueStacked)
                    {
                        result = false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Compares the coarse kinds. Identical kinds always share an axis; area, column, line and
        /// scatter mix freely with each other but not with bar, pie or radar; bar, pie and radar
        /// accept only their own exact kind, so the BarClustered and BarStacked groups end up
        /// apart. An instance kind with no case here, such as Undefined, reaches the final return
        /// true.
        /// </summary>
        public static bool CanExistOnSameAxis(this SeriesChartTypeGroup instance, SeriesChartTypeGroup value)
        {
            GroupSeriesType instanceGroup = ToGroupSeriesType(instance);
            GroupSeriesType valueGroup = ToGroupSeriesType(value);
            // This also covers two Undefined kinds and two Pie kinds, for example a pie group next
            // to a doughnut group.
            if (instanceGroup == valueGroup)
                return true;

            switch (instanceGroup)
            {
                case GroupSeriesType.Area:
                case GroupSeriesType.AreaStacked:
                case GroupSeriesType.AreaStacked100:
                case GroupSeriesType.Column:
                case GroupSeriesType.ColumnStacked:
                case GroupSeriesType.ColumnStacked100:
                case GroupSeriesType.Line:
                case GroupSeriesType.LineStacked:
                case GroupSeriesType.LineStacked100:
                case GroupSeriesType.Scatter:
                    // Example: a Column instance with a Line value passes here and returns true
                    // below, while a Column instance with a Radar value returns false.
                    if (valueGroup == GroupSeriesType.Bar
                        || valueGroup == GroupSeriesType.BarStacked
                        || valueGroup == GroupSeriesType.BarStacked100
                        || valueGroup == GroupSeriesType.Pie
                        || valueGroup == GroupSeriesType.Radar)
                        return false;

                    break;

                case GroupSeriesType.Bar:
                case GroupSeriesType.BarStacked:
                case GroupSeriesType.BarStacked100:
                case GroupSeriesType.Pie:
                case GroupSeriesType.Radar:
                    // Equal kinds already returned above, so this test is always true at this
                    // point and these kinds reject every other kind, Undefined included.
                    if (valueGroup != instanceGroup)
                        return false;

                    break;
            }

            return true;
        }

        /// <summary>
        /// Looks through the series that collection.Filter returns for the requested series type
        /// and axis and collects those whose stacking style differs from the one chartType implies;
        /// the current series and series without a stacking style are skipped. Returns null both
        /// when Filter finds nothing and when no series differs, never an empty list, and
        /// ValidateChartType treats null as failure.
        /// </summary>
        public static List<Series> VerifyStacked(Series current, ChartType chartType, AxisGroup axisGroup, SeriesCollection collection)
        {
            SeriesType seriesType = Utilities.ToSeriesType(chartType);
            List<Series> list = collection.Filter(seriesType, axisGroup, current);
            if (list == null || list.Count == 0)
                return null;

            // If chartType itself has no stacking style, newType is NotApplicable and every
            // stackable series in the list counts as differing.
            StackedType newType = GetStackedType(chartType);
            List<Series> result = new List<Series>();
            foreach (Series series in list)
            {
                if (series == current)
                    continue;

                StackedType st = GetStackedType(series.ChartType);
                if (st != StackedType.NotApplicable && st != newType)
                {
                    ChartType chartToSet = ChangeStackedType(series.ChartType, newType);
                    result.Add(series);
                }
            }

            return result.Count > 0 ? result : null;
        }

        /// <summary>
        /// Example: series in the BarClustered, BarStacked and BarStacked100 groups each need their
        /// own bucket, since bar kinds share only with their exact kind, so the first pass gives
        /// three buckets and is invalid; Normalize turns all three to the first one's Normal
        /// stacking, the retry gives one bucket, and that result is returned with Normalized set.
        /// </summary>
        public static ComboChartGroupValidationResult Analyze(ChartType[] seriesChartTypes, bool tryNormalized = true)
        {
            ComboChartGroupValidationResult result = AnalyzeHelper(seriesChartTypes);
            // The retry happens only after an invalid first pass; if the normalized pass is
            // invalid too, the first result is returned and Normalized stays null.
            if (!result.IsValid && tryNormalized)
            {
                ChartType[] normalized = null;
                if (Normalize(seriesChartTypes, out normalized))
                {
                    ComboChartGroupValidationResult normalizedResult = AnalyzeHelper(normalized);
                    if (normalizedResult.IsValid)
                    {
                        normalizedResult.Normalized = normalized;
                        return normalizedResult;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// First-fit placement: each type goes to the first existing bucket whose members all
        /// accept it, otherwise it opens a new bucket, so the outcome depends on input order.
        /// Example: types in the column, bar and line groups give {column, line} and {bar}, two
        /// buckets. Null or empty input returns no buckets, which IsValid reports as invalid.
        /// </summary>
        private static ComboChartGroupValidationResult AnalyzeHelper(ChartType[] seriesChartTypes)
        {
            ComboChartGroupValidationResult seriesAxisResult = new ComboChartGroupValidationResult();
            if (seriesChartTypes == null || seriesChartTypes.Length == 0)
                return seriesAxisResult;

            SeriesAxisGroup axisGroup = new SeriesAxisGroup();
            // An empty bucket accepts any type, so the first type always starts bucket 0, which
            // GetAxisGroups maps to the primary axis.
            axisGroup.TryAdd(seriesChartTypes[0]);
            seriesAxisResult.SeriesAxisGroups.Add(axisGroup);

            for (int i = 1; i < seriesChartTypes.Length; i++)
            {
                ChartType chartType = seriesChartTypes[i];

                bool success = false;
                // Buckets are tried in creation order, so earlier buckets, and with them the
                // primary axis, fill first.
                foreach (SeriesAxisGroup axisGroupCurrent in seriesAxisResult.SeriesAxisGroups)
                {
                    if (axisGroupCurrent.TryAdd(chartType))
                    {
                        success = true;
                        break;
                    }
                }

                if (!success)
                {
                    axisGroup = new SeriesAxisGroup();
                    axisGroup.TryAdd(chartType);
                    seriesAxisResult.SeriesAxisGroups.Add(axisGroup);
                }
            }

            return seriesAxisResult;
        }

        /// <summary>
        /// Takes the stacking style of the first stackable type in array order and moves every
        /// stackable type to it through ChangeStackedType; types without a stacking style pass
        /// through unchanged. Returns false, with normalized being the input array itself, when no
        /// type is stackable, an empty array included, and true whenever a style was found, even if
        /// no element changed.
        /// </summary>
        public static bool Normalize(ChartType[] seriesChartTypes, out ChartType[] normalized)
        {
            // Assigned first because an out parameter must be set on every return path, including
            // the early false.
            normalized = seriesChartTypes;
            StackedType stackedType = StackedType.NotApplicable;
            foreach (ChartType chartType in seriesChartTypes)
            {
                stackedType = GetStackedType(chartType);
                if (stackedType != StackedType.NotApplicable)
                    break;
            }

            if (stackedType == StackedType.NotApplicable)
                return false;

            List<ChartType> result = new List<ChartType>();
            foreach (ChartType chartType in seriesChartTypes)
            {
                ChartType normalizedChartType = ChangeStackedType(chartType, stackedType);
                result.Add(normalizedChartType);
            }

            normalized = result.ToArray();
            return true;
        }

        /// <summary>
        /// Pads both arrays to collection.Count by repeating their last element, so later series
        /// reuse the previous chart type and axis. Example: two chart types and two axis groups
        /// against four series give missing = 2 and two more copies of each last element. Both
        /// arrays must be non-empty, since their last element is read, and they are replaced
        /// through ref rather than changed in place.
        /// </summary>
        public static void CorrectArrays(SeriesCollection collection, ref ChartType[] chartTypes, ref AxisGroup[] axisGroups)
        {
            // Nothing to do when the arrays pair up one to one and already cover every series.
            if (chartTypes.Length == axisGroups.Length && chartTypes.Length >= collection.Count)
                return;

            int missing = collection.Count - chartTypes.Length;
            List<ChartType> chartTypeList = new List<ChartType>();
            chartTypeList.AddRange(chartTypes);
            List<AxisGroup> axisGroupList = new List<AxisGroup>();
            axisGroupList.AddRange(axisGroups);

            ChartType previousChartType = chartTypes[chartTypes.Length - 1];
            AxisGroup previousAxisGroup = axisGroups[axisGroups.Length - 1];
            for (int i = 0; i < missing; i++)
            {
                chartTypeList.Add(previousChartType);
                axisGroupList.Add(previousAxisGroup);
            }

            chartTypes = chartTypeList.ToArray();
            axisGroups = axisGroupList.ToArray();
        }

        /// <summary>
        /// Decides whether a series may take chartType on axisGroup. Each axis is tested against
        /// the other series on it without the stacking check, and an axis with no other series
        /// counts as compatible. The result is plainly valid when the requested axis fits, valid
        /// with AdjustedAxisGroup when only the other axis fits, and otherwise depends on
        /// VerifyStacked.
        /// </summary>
        public static ChartTypeValidationResult ValidateChartType(Series series, SeriesCollection collection, ChartType chartType, AxisGroup axisGroup)
        {
            List<Series> primary = collection.Filter(null, AxisGroup.Primary, series);
            List<Series> secondary = collection.Filter(null, AxisGroup.Secondary, series);

            bool existsOnPrimary = true;
            bool existsOnSecondary = true;
            foreach (Series ser in primary)
            {
                if (!ser.ChartType.CanExistOnSameAxis(chartType))
                {
                    existsOnPrimary = false;
                    break;
                }
            }

            foreach (Series ser in secondary)
            {
                if (!ser.ChartType.CanExistOnSameAxis(chartType))
                {
                    existsOnSecondary = false;
                    break;
                }
            }

            ChartTypeValidationResult result = null;
            // && binds tighter than ||, so each line is one flag-and-axis pair; when both axes
            // fit, the requested axis wins here.
            if (existsOnPrimary && axisGroup == AxisGroup.Primary
                || existsOnSecondary && axisGroup == AxisGroup.Secondary)
            {
                result = new ChartTypeValidationResult() { };
                return result;
            }

            if (existsOnPrimary && axisGroup == AxisGroup.Secondary
                || existsOnSecondary && axisGroup == AxisGroup.Primary)
            {
                // Reached only when the requested axis failed, so the flag that is still true
                // names the other axis.
                result = new ChartTypeValidationResult()
                {
                    AdjustedAxisGroup = existsOnPrimary ? AxisGroup.Primary : AxisGroup.Secondary,
                };

                return result;
            }

            result = new ChartTypeValidationResult();
            // Neither axis accepts the type outright; the result stays valid only if VerifyStacked
            // finds series on the requested axis whose stacking differs, and those are returned in
            // Affected.
            List<Series> affected = VerifyStacked(series, chartType, axisGroup, collection);
            result.Affected = affected;
            if (affected == null)
            {
                string error = Utilities.GetString("LE_WorksheetChart_SetSourceData_TooManyAxes");
                Exception ex = new NotSupportedException(error);
                result.Exception = ex;
            }

            return result;
        }

        /// <summary>
        /// Checks the series' current chart type against every other series Filter returns for the
        /// target axis, this time with the stacking check, and stops at the first conflict. On
        /// conflict the result carries that series' chart type and a NotSupportedException whose
        /// message is built from the axis, the conflicting type and the series' own type; otherwise
        /// it is an empty, valid result.
        /// </summary>
        public static AxisGroupValidationResult ValidateAxisGroup(Series series, SeriesCollection collection, AxisGroup axisGroup)
        {
            List<Series> filtered = collection.Filter(null, axisGroup, series);

            bool valid = true;
            ChartType seriesType = series.ChartType;
            ChartType? existing = null;
            foreach (Series s in filtered)
            {
                if (!seriesType.CanExistOnSameAxis(s.ChartType, true))
                {
                    existing = s.ChartType;
                    valid = false;
                    break;
                }
            }

            if (valid)
                return new AxisGroupValidationResult();

            string error = Utilities.GetString("LE_Series_InvalidAxisGroup", axisGroup, existing.Value, seriesType);
            Exception ex = new NotSupportedException(error);
            return new AxisGroupValidationResult() { ExistingChartType = existing, Exception = ex };
        }
    }
    #endregion//ComboChartGroupValidator

    #region AxisGroupValidationResult
    /// <summary>
    /// IsValid is derived from Exception, so storing an exception is the only way to mark failure;
    /// ExistingChartType is filled only on failure.
    /// </summary>
    internal class AxisGroupValidationResult
    {
        public ChartType? ExistingChartType { get; set; }
        public Exception Exception { get; set; }
        public bool IsValid { get { return this.Exception == null; } }
    }
    #endregion //AxisGroupValidationResult

    #region ChartTypeValidationResult
    /// <summary>
    /// A null AdjustedAxisGroup means the requested axis can be kept; Affected is null unless the
    /// VerifyStacked path found series with a differing stacking style, and an Exception on that
    /// path means none were found.
    /// </summary>
    internal class ChartTypeValidationResult
    {
        public AxisGroup? AdjustedAxisGroup { get; set; }
        public Exception Exception { get; set; }
        public bool IsValid { get { return this.Exception == null; } }
        public List<Series> Affected { get; set; }
    }
    #endregion //ChartTypeValidationResult

    #region ComboChartGroupValidationResult
    /// <summary>
    /// Holds the buckets built by AnalyzeHelper, one per axis, in creation order.
    /// </summary>
    internal class ComboChartGroupValidationResult
    {
        public ComboChartGroupValidationResult()
        {
            this.SeriesAxisGroups = new List<SeriesAxisGroup>();
        }

        public List<SeriesAxisGroup> SeriesAxisGroups { get; private set; }
        /// <summary>
        /// Valid only for one or two buckets: zero means no input, and three or more cannot be
        /// spread over a primary and a secondary axis.
        /// </summary>
        public bool IsValid { get { return this.SeriesAxisGroups.Count > 0 && this.SeriesAxisGroups.Count <= ComboChartGroupValidator.MAX_AXES; } }
        /// <summary>
        /// Set only by Analyze, when the returned valid result came from the normalized retry.
        /// </summary>
        public ChartType[] Normalized { get; set; }

        /// <summary>
        /// Returns the chart types of all buckets concatenated in bucket order, the same order
        /// GetAxisGroups uses. The caller's array is copied before entries are marked Unknown, so
        /// it is left unchanged.
        /// </summary>
        private ChartType[] FlattenGroups(ChartType[] checkAgainst)
        {
            ChartType[] checkAgainstCopy = new ChartType[checkAgainst.Length];
            checkAgainst.CopyTo(checkAgainstCopy, 0);
            List<ChartType> flattenedGroups = new List<ChartType>();
            foreach (SeriesAxisGroup group in this.SeriesAxisGroups)
            {
                foreach (ChartType chartType in group)
                {
                    flattenedGroups.Add(chartType);
                    for (int i = 0; i < checkAgainstCopy.Length; i++)
                    {
                        if (checkAgainstCopy[i] == chartType)
                        {
                            checkAgainstCopy[i] = ChartType.Unknown;
                            break;
                        }
                    }
                }
            }

            return flattenedGroups.ToArray();
        }

        /// <summary>
        /// Gives one axis per bucketed chart type, in bucket order: bucket 0 maps to Primary and
        /// every later bucket to Secondary. Example: buckets {column, line} and {bar} yield
        /// Primary, Primary, Secondary.
        /// </summary>
        public AxisGroup[] GetAxisGroups(ChartType[] chartTypes)
        {
            ChartType[] groups = FlattenGroups(chartTypes);

            List<AxisGroup> result = new List<AxisGroup>(chartTypes.Length);
            for (int i = 0; i < this.SeriesAxisGroups.Count; i++)
            {
                AxisGroup axisGroup = i == 0 ? AxisGroup.Primary : AxisGroup.Secondary;
                SeriesAxisGroup sag = this.SeriesAxisGroups[i];
                foreach (ChartType type in sag)
                {
                    result.Add(axisGroup);
                }
            }

            return result.ToArray();
        }
    }
    #endregion //ComboChartGroupValidationResult

    #region SeriesAxisGroup
    /// <summary>
    /// A set of chart types that can all share one axis, grown only through TryAdd; the list is
    /// private and read through enumeration in insertion order.
    /// </summary>
    internal class SeriesAxisGroup : IEnumerable<ChartType>
    {
        public SeriesAxisGroup()
        {
            this.ChartTypes = new List<ChartType>();
        }

        /// <summary>
        /// Adds the type only if every member accepts it as the value argument of
        /// CanExistOnSameAxis, without the stacking check. An empty bucket accepts anything, and a
        /// type equal to a member always passes that member's test because identical types map to
        /// the same kind.
        /// </summary>
        public bool TryAdd(ChartType chartType)
        {
            bool result = true;
            foreach (ChartType type in this.ChartTypes)
            {
                if (!type.CanExistOnSameAxis(chartType))
                {
                    result = false;
                    break;
                }
            }

            if (result)
                this.ChartTypes.Add(chartType);

            return result;
        }

        private List<ChartType> ChartTypes { get; set; }

        /// <summary>
        /// Lists the members comma-separated in insertion order; an empty bucket gives an empty
        /// string.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < this.ChartTypes.Count; i++)
            {
                ChartType value = this.ChartTypes[i];
                if (i > 0)
                {
                    builder.Append(", ");
                }

                builder.Append(value);
            }

            return builder.ToString();
        }

        IEnumerator<ChartType> IEnumerable<ChartType>.GetEnumerator()
        {
            return this.ChartTypes.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.ChartTypes.GetEnumerator();
        }
    }
    #endregion //SeriesAxisGroup
}
