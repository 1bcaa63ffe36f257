/*
 * Carries the two numbers that drive a time-series forecast: the season length in periods and the
 * number of periods to add. It moves them between an object, a copy and a JSON dictionary. Both
 * non-default constructors let TimeSeriesTransformation fill its own part first and then set the
 * two integers, and Clone goes through the copy constructor.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
    /// <summary>
    /// Forecast of a time series: the season length (in periods) and how many periods to add.
    /// </summary>
    public class ForecastingTransformation : TimeSeriesTransformation
    {
        public int SeasonLength { get; set; }

        public int PeriodsToForecast { get; set; }

        public ForecastingTransformation()
        {
        }

        public ForecastingTransformation(ForecastingTransformation other)
            : base(other)
        {
            SeasonLength = other.SeasonLength;
            PeriodsToForecast = other.PeriodsToForecast;
        }

        public ForecastingTransformation(IReadOnlyDictionary<string, object> json)
            : base(json)
        {
            SeasonLength = JsonUtility.LoadInt(json, "SeasonLength");
            PeriodsToForecast = JsonUtility.LoadInt(json, "PeriodsToForecast");
        }

        public override object Clone()
        {
            return new ForecastingTransformation(this);
        }

        /// <summary>
        /// The keys written here match the ones the JSON constructor reads, so SeasonLength and
        /// PeriodsToForecast come back with the same values after a save and reload.
        /// </summary>
        public override Dictionary<string, object> ToJson()
        {
            var result = new Dictionary<string, object>();
            JsonUtility.SaveObject(result, "_type", JsonUtility.GetClassTypeName(this));
            JsonUtility.SaveInt(result, "SeasonLength", SeasonLength);
            JsonUtility.SaveInt(result, "PeriodsToForecast", PeriodsToForecast);
            return result;
        }
    }
}
