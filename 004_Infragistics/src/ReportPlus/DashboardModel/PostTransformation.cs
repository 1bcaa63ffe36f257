/*
 * Abstract base for data transformations that holds no state, so its constructors do nothing. The
 * static FromJson chooses the concrete subclass by matching the "_type" string and hands it the
 * whole dictionary.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
    using System;
    using System.Collections.Generic;

    using Infragistics.ReportPlus.DataLayer;

    public abstract class PostTransformation : IJSONSerializable
    {
        //Constructors
        //------------
        protected PostTransformation()
        {
        }

        protected PostTransformation(PostTransformation other)
        {
        }

        protected PostTransformation(IReadOnlyDictionary<String, Object> json)
        {
        }

        //Methods
        //-------
        public abstract Dictionary<String, Object> ToJson();

        public static PostTransformation FromJson(IReadOnlyDictionary<String, Object> json)
        {
            // A missing "_type" gives a null type, so no branch matches and null is returned. A
            // value that is not a string throws InvalidCastException at the cast.
            String type = json.ContainsKey("_type") ? (String)json["_type"] : null;
            if (type == "ForecastingTransformationType")
            {
                return new ForecastingTransformation(json);
            }
            if (type == "LinearRegressionTransformationType")
            {
                return new LinearRegressionTransformation(json);
            }
            if (type == "MLPostTransformationType")
            {
                return new MLPostTransformation(json);
            }
            if (type == "OutliersTransformationType")
            {
                return new OutliersTransformation(json);
            }
            if (type == "TimeSeriesTransformationType")
            {
                return new TimeSeriesTransformation(json);
            }
            // Unrecognised type names also produce null, so callers must handle a null result.
            return null;
        }
    }
}
