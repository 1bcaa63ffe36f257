using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	public abstract class LabelsVisualizationDataSpec : HierarchyVisualizationDataSpec
	{
		public abstract override Dictionary<string, object> ToJson();

		protected LabelsVisualizationDataSpec()
		{
		}

		protected LabelsVisualizationDataSpec(LabelsVisualizationDataSpec other)
			: base(other)
		{
		}

		protected LabelsVisualizationDataSpec(IReadOnlyDictionary<string, object> json)
			: base(json)
		{
		}

		public override CPList GetSections(DataSpec dataSpec, VisualizationSettings settings)
		{
			CPList sections = new CPList();
			sections.Add(new VisualizationEditorSectionInfo(VisualizationDataSpec.LabelSection, 1, false, dataSpec.IsTabular, false, true, dataSpec.IsXmla));
			return sections;
		}

		/// <summary>
		/// Gets the maximum number of labels (rows) supported for this type of visualization.
		/// </summary>
		protected virtual int LabelSectionLimit
		{
			// This value is passed as the label limit in LoadFromColumns. Subclasses override it
			// to cap how many labels are taken from available columns.
			get { return -1; }
		}

		/// <summary>
		/// Gets the first section's columns - the "Label" section of the table.
		/// </summary>
		public List<DimensionColumnSpec> Labels { get { return this.Rows; } }

		/// <summary>
		/// Gets all the columns used in this settings.
		/// </summary>
		/// <returns>
		/// <para>List of all columns.</para>
		/// </returns>
		public override CPList GetAllColumns()
		{
			var columns = new CPList();
			AddDimensionColumns(columns, this.Labels, VisualizationDataSpec.LabelSection);
			return columns;
		}

		protected override void UpdateAdHocFields(int removedPos)
		{
			// AdHocFields records the label count only when there are two or more labels. With 0
			// or 1 it is cleared, which FixHierarchy reads as a limit of 1.
			if (this.Labels.Count > 1)
			{
				this.AdHocFields = Infragistics.ReportPlus.DataLayer.NativeDataLayerUtility.WrapInt(this.Labels.Count);
			}
			else
			{
				this.AdHocFields = null;
			}
		}

		protected override CPList LoadFromColumns(CPList columns)
		{
			// Label sources are tried in priority order: Rows, then Label, then Date only if
			// nothing was found, then a single grid column as the last resort.
			columns = AddSectionColumns(LabelSection, columns, RowsSection, this.LabelSectionLimit);
			columns = AddSectionColumns(LabelSection, columns, LabelSection, this.LabelSectionLimit);
			if (this.Labels.Count == 0)
				columns = AddSectionColumns(LabelSection, columns, DateSection, this.LabelSectionLimit);
			if (this.Labels.Count == 0)
				columns = AddSectionColumns(LabelSection, columns, GridColumnsSection, 1);

			// FixHierarchy may trim Labels down to the AdHocFields count.
			this.Rows = FixHierarchy(this.Labels);
			return columns;
		}

		protected override List<DimensionColumnSpec> FixHierarchy(List<DimensionColumnSpec> columns)
		{
			var rows = base.FixHierarchy(columns);
			int rowCount = rows == null ? 0 : rows.Count;
			if (rowCount == 0)
				return rows;

			// Since DataSpecs could be loaded from the previous version, we will allow the specs to contain more than
			// the supported rows count, but provide only the supported rows
			int rowsLimit = Math.Max(1, NativeDataLayerUtility.UnwrapInt(this.AdHocFields, 1));
			if (rowCount > rowsLimit)
			{
				var rowsToKeep = new List<DimensionColumnSpec>();
				for (int i = 0; i < rowsLimit; i++)
				{
					rowsToKeep.Add(rows[i]);
				}
				return rowsToKeep;
			}
			return rows;
		}
	}
}
