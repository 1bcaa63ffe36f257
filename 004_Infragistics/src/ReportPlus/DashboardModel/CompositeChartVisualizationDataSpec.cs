using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	/// <summary>
	/// A data specification for composite charts
	/// </summary>
	public class CompositeChartVisualizationDataSpec : LabelsVisualizationDataSpec, IDashboardModelObject, IJSONSerializable
	{
		/// <summary>
		/// Gets or sets the list of chart 1 data
		/// </summary>
		/// <value>The list of chart 1 data.</value>
		public List<MeasureColumnSpec> Chart1
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the list of chart 2 data
		/// </summary>
		/// <value>The list of chart 2 data.</value>
		public List<MeasureColumnSpec> Chart2
		{
			get;
			set;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.ReportPlus.DashboardModel.CompositeChartVisualizationDataSpec"/> class.
		/// </summary>
		public CompositeChartVisualizationDataSpec()
		{
			// Both chart lists start empty, never null, so AddColumn and InsertColumn can add to
			// them without a null check.
			Chart1 = new List<MeasureColumnSpec>();
			Chart2 = new List<MeasureColumnSpec>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.ReportPlus.DashboardModel.CompositeChartVisualizationDataSpec"/> class from another
		/// instance of the class.
		/// </summary>
		/// <param name="other">The instance the class should be cloned from.</param>
		public CompositeChartVisualizationDataSpec(CompositeChartVisualizationDataSpec other) : base(other)
		{
			Chart1 = CloneListUtils.CloneList(other.Chart1, new List<MeasureColumnSpec>());
			Chart2 = CloneListUtils.CloneList(other.Chart2, new List<MeasureColumnSpec>());
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.ReportPlus.DashboardModel.CompositeChartVisualizationDataSpec"/> class from its JSON representation.
		/// </summary>
		/// <param name="json">The JSON representation of the instance the class should be initialized from.</param>
		public CompositeChartVisualizationDataSpec(IReadOnlyDictionary<string, object> json)
			: base(json)
		{
			Chart1 = new List<MeasureColumnSpec>();
			// A missing "Chart1" key leaves the list empty rather than null. Each stored entry
			// becomes its own MeasureColumnSpec, kept in stored order.
			if (JsonUtility.ContainsKey(json, "Chart1"))
			{
				var list = NativeDataLayerUtility.GetJsonList(json, "Chart1");
				for (int i = 0, n = list.Count; i < n; i++)
				{
					Chart1.Add(new MeasureColumnSpec(NativeDataLayerUtility.GetJsonObject(list[i])));
				}
			}

			// Same rule as for Chart1: no "Chart2" key means an empty list.
			Chart2 = new List<MeasureColumnSpec>();
			if (JsonUtility.ContainsKey(json, "Chart2"))
			{
				var list = NativeDataLayerUtility.GetJsonList(json, "Chart2");
				for (int i = 0, n = list.Count; i < n; i++)
				{
					Chart2.Add(new MeasureColumnSpec(NativeDataLayerUtility.GetJsonObject(list[i])));
				}
			}

		}

		/// <summary>
		/// Returns a copy of the instance.
		/// </summary>
		/// <returns>The newly created instance.</returns>
		public virtual Object Clone()
		{
			return new CompositeChartVisualizationDataSpec(this);
		}

		/// <summary>
		/// Converts the instance to its JSON representation.
		/// </summary>
		/// <returns>The object containing the JSON representation of the instance.</returns>
		public override Dictionary<string, object> ToJson()
		{
			// This override builds its own dictionary instead of extending the base output. Every
			// base field that must survive a save has to be written here too, under the key the
			// JSON constructors read.
			var json = new Dictionary<string, object>();

			JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
			JsonUtility.SaveOptionalInt(json, "AdHocFields", AdHocFields);
			JsonUtility.SaveInt(json, "FormatVersion", FormatVersion);
			JsonUtility.SaveContainer(json, "AdHocExpandedElements", AdHocExpandedElements);
			JsonUtility.SaveContainer(json, "Rows", Rows);
			JsonUtility.SaveContainer(json, "Chart1", Chart1);
			JsonUtility.SaveContainer(json, "Chart2", Chart2);
			return json;
		}

		/// <summary>
		/// Gets all columns as a copy of the internal collection.
		/// </summary>
		/// <returns>A copy of internal collection with all columns.</returns>
		public override CPList GetAllColumns()
		{
			// Label columns from the base come first, then the Chart1 measures, then the Chart2
			// measures.
			var result = base.GetAllColumns();

			VisualizationDataSpec.AddMeasureColumns(result, Chart1, VisualizationDataSpec.Chart1Section);
			VisualizationDataSpec.AddMeasureColumns(result, Chart2, VisualizationDataSpec.Chart2Section);

			return result;
		}

		/// <summary>
		/// Gets the list of the column groups for the visualization.
		/// </summary>
		/// <param name="dataSpec">Data specification.</param>
		/// <param name="settings">An instance of VisualizationSettings that contains the settings
		/// shared between data cube and visualization editors.</param>
		/// <returns>The list of the column groups for the visualization.</returns>
		public override CPList GetSections(DataSpec dataSpec, VisualizationSettings settings)
		{
			var sections = base.GetSections(dataSpec, settings);

			// The Chart1 section follows the base sections and comes before the Chart2 section.
			sections.Add(new VisualizationEditorSectionInfo(VisualizationDataSpec.Chart1Section, -1, true, false, false, false, dataSpec.IsXmla));
			sections.Add(new VisualizationEditorSectionInfo(VisualizationDataSpec.Chart2Section, -1, true, false, false, false, dataSpec.IsXmla));

			return sections;
		}

		/// <summary>
		/// Returns whether the data spec has no columns defined.
		/// </summary>
		/// <value><c>true</c> if <see cref="DataSpec.IsEmpty" />; otherwise, <c>false</c>.</value>
		public override bool IsEmpty
		{
			get
			{
				// A spec counts as empty if either chart has no visible measure, so both charts
				// need at least one visible measure.
				return base.IsEmpty || VisualizationDataSpec.GetVisibleMeasureCount(Chart1) == 0 ||
					VisualizationDataSpec.GetVisibleMeasureCount(Chart2) == 0;
			}
		}

		/// <summary>
		/// Adds the given column to the internal collection.
		/// </summary>
		/// <param name="section">The section name where the column should be added.</param>
		/// <param name="column">The column to be added or null.</param>
		public override void AddColumn(string section, BaseColumnSpec column)
		{
			// A section other than the label, Chart1 or Chart2 section is ignored. Chart columns
			// must be MeasureColumnSpec: another column type throws InvalidCastException, while
			// null passes the cast and is added as is.
			if (section == VisualizationDataSpec.LabelSection)
			{
				base.AddColumn(section, column);
			}
			else if (section == VisualizationDataSpec.Chart1Section)
			{
				Chart1.Add((MeasureColumnSpec)column);
			}
			else if (section == VisualizationDataSpec.Chart2Section)
			{
				Chart2.Add((MeasureColumnSpec)column);
			}
		}

		/// <summary>
		/// Inserts the given column to the internal collection.
		/// </summary>
		/// <param name="section">The section name where the column should be added.</param>
		/// <param name="position">The position at which to insert the column.</param>
		/// <param name="column">The column to be added or null.</param>
		public override void InsertColumn(string section, int position, BaseColumnSpec column)
		{
			if (section == VisualizationDataSpec.LabelSection)
			{
				base.InsertColumn(section, position, column);
			}
			else if (section == VisualizationDataSpec.Chart1Section)
			{
				// An out of range position appends to the end. With three measures, a position of
				// 5 or -1 inserts at index 3.
				Chart1.Insert(position < 0 || position > Chart1.Count ? Chart1.Count : position, (MeasureColumnSpec)column);
			}
			else if (section == VisualizationDataSpec.Chart2Section)
			{
				Chart2.Insert(position < 0 || position > Chart2.Count ? Chart2.Count : position, (MeasureColumnSpec)column);
			}
		}

		/// <summary>
		/// Removes the column with the specified matching fields list from the internal collection.
		/// </summary>
		/// <param name="section">The section name where the column should be removed.</param>
		/// <param name="identifier">The name of the column(s)</param>
		/// <returns>The position of the column in the collection that is removed or -1</returns>
		public override int RemoveColumn(string section, string identifier)
		{
			if (section == VisualizationDataSpec.LabelSection)
			{
				return base.RemoveColumn(section, identifier);
			}
			else if (section == VisualizationDataSpec.Chart1Section)
			{
				return RemoveFromMeasures(Chart1, identifier);
			}
			else if (section == VisualizationDataSpec.Chart2Section)
			{
				return RemoveFromMeasures(Chart2, identifier);
			}

			// An unknown section removes nothing and reports -1.
			return -1;
		}

		/// <summary>
		/// Loads (copies) the data from the given columns collection.
		/// </summary>
		/// <param name="columns">The column collection to load from.</param>
		/// <returns>The remaining columns after the sections have been filled.</returns>
		protected override CPList LoadFromColumns(CPList columns)
		{
			// The order matters. The base fills the labels first, then Chart1 takes from the
			// columns that remain, and Chart2 takes only from what Chart1 left. Swapping the two
			// calls would give Chart2 first pick.
			columns = base.LoadFromColumns(columns);

			columns = AddNumericColumns(VisualizationDataSpec.Chart1Section, columns, 1);
			columns = AddNumericColumns(VisualizationDataSpec.Chart2Section, columns, 1);

			return columns;
		}
	}
}
