using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
    /// <summary>
    /// Indicator spec with two extra settings: how many periods to show and whether to show the
    /// indicator. It also counts as empty when there are no Labels.
    /// </summary>
    public class SparklineVisualizationDataSpec : IndicatorVisualizationDataSpec
    {
	    /// <summary>
	    /// Gets or sets Number of periods that the sparkline will show
	    /// </summary>
	    /// <remarks>
		///	Default 12
	    /// </remarks>
	    public int NumberOfPeriods {get;set;}

	    /// <summary>
	    /// Gets or sets whether sparkline alongside with last delta value in current period against previous period will be shown 
	    /// </summary>
	    /// <remarks>
	    ///	Default true
	    /// </remarks>
	    public bool ShowIndicator {get;set;}

	    /// <summary>
	    /// Constructs new instance of SparklineVisualizationDataSpec
	    /// </summary>
	    public SparklineVisualizationDataSpec()
	    {
		    // These defaults must match the fallbacks in the JSON constructor. That way a new
		    // instance and JSON that lacks these keys end up alike.
		    NumberOfPeriods = 12;
		    ShowIndicator = true;
	    }

	    /// <summary>
	    /// Constructs new instance of SparklineVisualizationDataSpec using another
	    /// </summary>
	    /// <param name="other">The other instance of SparklineVisualizationDataSpec</param>
	    public SparklineVisualizationDataSpec(SparklineVisualizationDataSpec other) : base(other)
	    {
		    NumberOfPeriods = other.NumberOfPeriods;
		    ShowIndicator = other.ShowIndicator;
	    }

	    /// <summary>
	    /// Constructs new instance of SparklineVisualizationDataSpec from JSON
	    /// </summary>
	    /// <param name="json">JSON to deserialize from</param>
	    public SparklineVisualizationDataSpec(IReadOnlyDictionary<string, object> json) : base(json)
	    {
		    // Missing keys fall back to 12 and true, the same values the parameterless constructor
		    // sets.
		    NumberOfPeriods = JsonUtility.LoadInt(json, "NumberOfPeriods", 12);
		    ShowIndicator = JsonUtility.LoadBool(json, "ShowIndicator", true);
	    }

	    /// <summary>
	    /// Returns deep clone of this instance
	    /// </summary>
	    ///<returns>The cloned instance</returns>
	    public override object Clone()
	    {
		    return new SparklineVisualizationDataSpec(this);
	    }

	    /// <summary>
	    /// Serializes the object to JSON
	    /// </summary>
	    /// <returns>Object serialized to JSON</returns>
	    public override Dictionary<string, object> ToJson()
	    {
		    Dictionary<string, object> json = new Dictionary<string, object>();

		    JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
			// The inherited indicator fields are written here directly instead of through
			// base.ToJson. A field added to the base spec must also be written here, or it will
			// not survive a save and load.
			JsonUtility.SaveOptionalInt(json, "AdHocFields", AdHocFields);
			JsonUtility.SaveInt(json, "FormatVersion", FormatVersion);
			JsonUtility.SaveContainer(json, "AdHocExpandedElements", AdHocExpandedElements);
			JsonUtility.SaveContainer(json, "Rows", Rows);
			JsonUtility.SaveJsonObject(json, "Date", Date);
			JsonUtility.SaveContainer(json, "Value", Value);
		    JsonUtility.SaveObject(json, "IndicatorType", DashboardEnumSerialization.WriteIndicatorVisualizationType(IndicatorType));
		    JsonUtility.SaveInt(json, "NumberOfPeriods", NumberOfPeriods);
		    JsonUtility.SaveBool(json, "ShowIndicator", ShowIndicator);

		    return json;
	    }

	    /// <summary>
	    /// Gets a value indicating whether this spec is not valid for visualization because misses required fields
	    /// </summary>
	    public override bool IsEmpty => base.IsEmpty || Labels.Count == 0;
    }
}
