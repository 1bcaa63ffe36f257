using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
    /// <summary>
    /// Single-value spec: every column goes into the one Value list, whatever section name is
    /// passed. It counts as non-empty only when exactly one measure in Value is visible.
    /// </summary>
    public class SingleValueVisualizationDataSpec : VisualizationDataSpec
    {
	    /// <summary>
	    /// Gets or sets value measures
	    /// </summary>
	    public List<MeasureColumnSpec> Value {get;set;}

	    /// <summary>
	    /// Constructs new instance of SingleValueVisualizationDataSpec
	    /// </summary>
	    public SingleValueVisualizationDataSpec()
	    {
		    Value = new List<MeasureColumnSpec>();
	    }

	    /// <summary>
	    /// Constructs new instance of SingleValueVisualizationDataSpec using another
	    /// </summary>
	    /// <param name="other">The other instance of SingleValueVisualizationDataSpec</param>
	    public SingleValueVisualizationDataSpec(SingleValueVisualizationDataSpec other) : base(other)
	    {
		    // Copies into a new list, so adding or removing measures on the clone leaves
		    // other.Value unchanged.
		    Value = CloneListUtils.CloneList(other.Value, new List<MeasureColumnSpec>());
	    }

	    /// <summary>
	    /// Constructs new instance of SingleValueVisualizationDataSpec from JSON
	    /// </summary>
	    /// <param name="json">JSON to deserialize from</param>
	    public SingleValueVisualizationDataSpec(IReadOnlyDictionary<string, object> json) : base(json)
	    {
		    Value = new List<MeasureColumnSpec>();

		    // When "Value" is absent, the list stays empty rather than null, so callers can
		    // enumerate it without a null check.
		    if (JsonUtility.ContainsKey(json, "Value"))
		    {
			    CPList json_Value = NativeDataLayerUtility.GetJsonList(json, "Value");

			    // The count is read once into i, and e_i is the index. Measures are added in the
			    // order they appear in the JSON list.
			    for (int i = json_Value.Count, e_i = 0; e_i < i; e_i++)
			    {
				    Value.Add(new MeasureColumnSpec(NativeDataLayerUtility.GetJsonObject(json_Value[e_i])));
			    }
		    }
	    }

	    /// <summary>
	    /// Returns deep clone of this instance
	    /// </summary>
	    ///<returns>The cloned instance</returns>
	    public virtual object Clone()
	    {
		    return new SingleValueVisualizationDataSpec(this);
	    }

	    /// <summary>
	    /// Serializes the object to JSON
	    /// </summary>
	    /// <returns>Object serialized to JSON</returns>
	    public override Dictionary<string, object> ToJson()
	    {
		    Dictionary<string, object> json = new Dictionary<string, object>();

		    JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
		    // Only the type tag and Value are written here. "Value" is the same key the JSON
		    // constructor reads back.
		    JsonUtility.SaveContainer(json, "Value", Value);

		    return json;
	    }

	    /// <summary>
	    /// Returns all columns contained in the specification
	    /// </summary>
	    /// <returns>All columns contained in the specification</returns>
	    public override CPList GetAllColumns()
	    {
		    CPList retval = new CPList();

		    AddMeasureColumns(retval, Value, SingleValueSection);

		    return retval;
	    }

	    /// <summary>
	    /// Returns sections of VisualizationEditor controller
	    /// </summary>
	    /// <param name="dataSpec">Data specification</param>
	    /// <param name="settings">settings of current visualization</param>
	    /// <returns>Sections of VisualizationEditor controller</returns>
	    public override CPList GetSections(DataSpec dataSpec, VisualizationSettings settings)
	    {
		    CPList retval = new CPList();
		    retval.Add(new VisualizationEditorSectionInfo(SingleValueSection, 1, true, false, false, false, dataSpec.IsXmla));

		    return retval;
	    }

	    /// <summary>
	    /// Gets a value indicating whether this spec is not valid for visualization because misses required fields
	    /// </summary>
	    public override bool IsEmpty => GetVisibleMeasureCount(Value) != 1;

	    /// <summary>
	    /// Add column of data to 
	    /// </summary>
	    /// <param name="section">Section of the dataspec where column id of specified type to be added</param>
	    /// <param name="column">Column to be added</param>
	    public override void AddColumn(string section, BaseColumnSpec column)
	    {
		    // The section is ignored. A column that is not a MeasureColumnSpec throws
		    // InvalidCastException on the cast.
		    Value.Add((MeasureColumnSpec)column);
	    }

	    /// <summary>
	    /// Add column of data to 
	    /// </summary>
	    /// <param name="section">Section of the dataspec where column id of specified type to be added</param>
	    /// <param name="position">Position where column to be added</param>
	    /// <param name="column">Column to be added</param>
	    public override void InsertColumn(string section, int position, BaseColumnSpec column)
	    {
		    // A negative or too-large position appends. For example, with 3 measures, position -1
		    // or 7 inserts at index 3, the same as position 3.
		    Value.Insert(position < 0 || position > Value.Count ? Value.Count : position, (MeasureColumnSpec) column);		   
	    }
	    
	    /// <summary>
	    /// Removes column of data from 
	    /// </summary>
	    /// <param name="section">Section of the dataspec where column is located</param>
	    /// <param name="identifier">Column name or id</param>
	    /// <returns>Index of the removed column in the section</returns>
	    public override int RemoveColumn(string section, string identifier)
	    {
		    return RemoveFromMeasures(Value, identifier);
	    }

	    /// <summary>
	    /// Changes Visualization Editor Data Spec column by column using adapter
	    /// </summary>
	    /// <param name="columns">Collection of adapters of visible columns</param>
	    /// <returns></returns>
	    protected override CPList LoadFromColumns(CPList columns)
	    {
		    columns = AddNumericColumns(SingleValueSection, columns, 1);
		    return columns;
	    }
    }
}
