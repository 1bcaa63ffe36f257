/*
 * Describes the data bound to a linear gauge: label dimensions handled by the labels base class,
 * plus two measure lists, Value and Target. The editor calls GetSections to learn which sections
 * to show. AddColumn, InsertColumn and RemoveColumn then route each change by section name to the
 * matching list and hand the label section to the base class. LoadFromColumns fills labels first,
 * then takes one numeric column each for Value and Target. The spec counts as filled only when the
 * base is filled and exactly one visible Value measure is bound; Target is not required.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	public class LinearGaugeVisualizationDataSpec : LabelsVisualizationDataSpec, IDashboardModelObject, IJSONSerializable
	{
		public List<MeasureColumnSpec> Value { get; set; }

		public List<MeasureColumnSpec> Target { get; set; }

		public LinearGaugeVisualizationDataSpec()
		{
			this.Value = new List<MeasureColumnSpec>();
			this.Target = new List<MeasureColumnSpec>();
		}

		public LinearGaugeVisualizationDataSpec(LinearGaugeVisualizationDataSpec other)
			: base(other)
		{
			this.Value = CloneListUtils.CloneList(other.Value, new List<MeasureColumnSpec>());
			this.Target = CloneListUtils.CloneList(other.Target, new List<MeasureColumnSpec>());
		}

		public LinearGaugeVisualizationDataSpec(IReadOnlyDictionary<string, object> json)
			: base(json)
		{
			this.Value = new List<MeasureColumnSpec>();
			// A missing Value or Target key leaves that list empty rather than null, so later Add,
			// Insert and Count calls still work.
			if (JsonUtility.ContainsKey(json, "Value"))
			{
				var valueContainer = NativeDataLayerUtility.GetJsonList(json, "Value");
				int count = valueContainer.Count;
				for (int i = 0; i < count; i++)
				{
					this.Value.Add(new MeasureColumnSpec(NativeDataLayerUtility.GetJsonObject(valueContainer[i])));
				}
			}

			this.Target = new List<MeasureColumnSpec>();
			if (JsonUtility.ContainsKey(json, "Target"))
			{
				var targetContainer = NativeDataLayerUtility.GetJsonList(json, "Target");
				int count = targetContainer.Count;
				for (int i = 0; i < count; i++)
				{
					this.Target.Add(new MeasureColumnSpec(NativeDataLayerUtility.GetJsonObject(targetContainer[i])));
				}
			}
		}

		public virtual object Clone()
		{
			return new LinearGaugeVisualizationDataSpec(this);
		}

		public override Dictionary<string, object> ToJson()
		{
            // Lists every saved field itself instead of calling a base ToJson, so a new inherited
            // field must be added here to be persisted.
            var json = new Dictionary<string, object>();
			JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
			JsonUtility.SaveOptionalInt(json, "AdHocFields", this.AdHocFields);
			JsonUtility.SaveInt(json, "FormatVersion", this.FormatVersion);
			JsonUtility.SaveContainer(json, "AdHocExpandedElements", this.AdHocExpandedElements);
			JsonUtility.SaveContainer(json, "Rows", this.Rows);
			JsonUtility.SaveContainer(json, "Value", Value);
			JsonUtility.SaveContainer(json, "Target", Target);
			return json;
		}

		public override CPList GetAllColumns()
		{
			var columns = base.GetAllColumns();
			// The column order is labels from the base, then Value measures, then Target measures.
			VisualizationDataSpec.AddMeasureColumns(columns, this.Value, VisualizationDataSpec.SingleValueSection);
			VisualizationDataSpec.AddMeasureColumns(columns, this.Target, VisualizationDataSpec.TargetSection);
			return columns;
		}

		public override CPList GetSections(DataSpec dataSpec, VisualizationSettings settings)
		{
			var sections = base.GetSections(dataSpec, settings);
			sections.Add(new VisualizationEditorSectionInfo(VisualizationDataSpec.SingleValueSection, 1, true, false, false, false, dataSpec.IsXmla));

			// The target section appears only for gauge settings in bullet graph view; any other
			// settings object, including null, shows only the label and value sections.
			if (settings is GaugeVisualizationSettings && ((GaugeVisualizationSettings)settings).ViewType == DashboardGaugeViewType.BulletGraph)
				sections.Add(new VisualizationEditorSectionInfo(VisualizationDataSpec.TargetSection, 1, true, false, false, true, dataSpec.IsXmla));
			return sections;
		}

		public override bool IsEmpty
		{
			get
			{
				// Target is not checked, so a gauge with labels and one visible value is complete
				// even without a target.
				return base.IsEmpty || (VisualizationDataSpec.GetVisibleMeasureCount(this.Value) != 1);
			}
		}

		public override void AddColumn(string section, BaseColumnSpec column)
		{
			// Unknown section names are ignored, and a non-measure column in Value or Target fails
			// the cast.
			if (section == VisualizationDataSpec.LabelSection)
			{
				base.AddColumn(section, column);
			}
			else if (section == VisualizationDataSpec.SingleValueSection)
			{
				this.Value.Add((MeasureColumnSpec)column);
			}
			else if (section == VisualizationDataSpec.TargetSection)
			{
				this.Target.Add((MeasureColumnSpec)column);
			}
		}

		public override void InsertColumn(string section, int position, BaseColumnSpec column)
		{
			if (section == VisualizationDataSpec.LabelSection)
			{
				base.InsertColumn(section, position, column);
			}
			else if (section == VisualizationDataSpec.SingleValueSection)
			{
				this.Value.Insert(position < 0 || position > this.Value.Count ? this.Value.Count : position, (MeasureColumnSpec)column);
			}
			else if (section == VisualizationDataSpec.TargetSection)
			{
				// Positions below 0 or past the end append: with three targets, a position of 7
				// inserts at index 3.
				this.Target.Insert(position < 0 || position > this.Target.Count ? this.Target.Count : position, (MeasureColumnSpec)column);
			}
		}

		public override int RemoveColumn(string section, string identifier)
		{
			if (section == VisualizationDataSpec.LabelSection)
			{
				return base.RemoveColumn(section, identifier);
			}
			else if (section == VisualizationDataSpec.SingleValueSection)
			{
				return RemoveFromMeasures(this.Value, identifier);
			}
			else if (section == VisualizationDataSpec.TargetSection)
			{
				return RemoveFromMeasures(this.Target, identifier);
			}
			// Unmatched sections remove nothing and report -1.
			return -1;
		}

		protected override CPList LoadFromColumns(CPList columns)
		{
			// The base step fills and trims the labels before any measure is taken, so it sees the
			// columns first.
			columns = base.LoadFromColumns(columns);
			columns = AddNumericColumns(VisualizationDataSpec.SingleValueSection, columns, 1);
			// Target receives a numeric column here even when the current view is not a bullet
			// graph.
			columns = AddNumericColumns(VisualizationDataSpec.TargetSection, columns, 1);
			return columns;
		}
	}
}
