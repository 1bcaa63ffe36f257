/*
 * Trendline kinds: None at zero, polynomial fits up to quartic, logarithmic, exponential and
 * power-law fits, then five averaging kinds.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
    public enum DashboardTrendlineType
    {
        None = 0,
        LinearFit,
        QuadraticFit,
        CubicFit,
        QuarticFit,
        LogarithmicFit,
        ExponentialFit,
        PowerLawFit,
        SimpleAverage,
        ExponentialAverage,
        ModifiedAverage,
        CumulativeAverage,
        WeightedAverage
    }
}
