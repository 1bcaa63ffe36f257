/*
 * Upgrades a dashboard widget's stored model in place and supplies the date-level helpers that the
 * upgrade and other code rely on. MigrateVisualization runs a fixed sequence of per-widget
 * migrations. It then either relinks an existing valid visualization data spec or builds a new one
 * from the widget's data spec and visualization type, which can turn grid settings into pivot
 * settings. The date-hierarchy migration expands a single leading date row into a chain of copies
 * at finer levels (Year, Month, Day, Hour, Minute) using GetNextMigrationDateAggregation, and
 * stores the chain length in AdHocFields. The remaining methods compare and step through date
 * levels, test summarization state and collect field filters.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Engine;
using System.Linq;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer
{
	public partial class DashboardModelUtils
	{
		/// <summary>
		/// A null widget is ignored. Every other path mutates the widget's DataSpec,
		/// VisualizationDataSpec and VisualizationSettings in place rather than returning new
		/// objects.
		/// </summary>
		public static void MigrateVisualization(Infragistics.ReportPlus.DashboardModel.Widget widget)
		{
			if (widget == null)
			{
				return;
			}
			// These four steps run before the validity check, so the check and everything after it
			// see their changes. For example, MigrateReportingServices may already have replaced
			// widget.DataSpec, and the branches below read that replacement.
			Infragistics.ReportPlus.DataLayer.DashboardModelUtils.MigrateFiscalYears(widget);
			Infragistics.ReportPlus.DataLayer.DashboardModelUtils.MigrateCompositeChart(widget);
			Infragistics.ReportPlus.DataLayer.DashboardModelUtils.MigrateReportingServices(widget);
			Infragistics.ReportPlus.DataLayer.DashboardModelUtils.MigrateDateHierarchyIfNeeded(widget);
			Infragistics.ReportPlus.DashboardModel.VisualizationSettings visualizationSettings = widget.VisualizationSettings;
			// When the widget already has a usable visualization data spec, the method only
			// relinks fields, upgrades drill-down elements and trims the scatter map colors. It
			// then returns early, so MigrateVizSettings at the end is never reached on this path.
			if (Infragistics.ReportPlus.DataLayer.DashboardModelUtils.IsValidVisualizationDataSpec(widget.VisualizationDataSpec, visualizationSettings))
			{
				Infragistics.ReportPlus.DataLayer.DashboardModelUtils.SetTabularFields(widget.VisualizationDataSpec, widget.DataSpec);
				Infragistics.ReportPlus.DataLayer.DashboardModelUtils.MigrateVisualizationDrillDownElements(widget.VisualizationDataSpec);
				Infragistics.ReportPlus.DataLayer.DashboardModelUtils.FixScatterMapVisualizationDataSpec(widget.VisualizationDataSpec);
				return;
			}
			// Missing settings are treated as a plain grid, which matters below because GRID is
			// the type that gets converted to a pivot.
			string vizType = visualizationSettings == null ? "GRID" : visualizationSettings.VisualizationType;
			Infragistics.ReportPlus.DashboardModel.DataSpec ds = widget.DataSpec;
			if (ds is Infragistics.ReportPlus.DashboardModel.TabularDataSpec)
			{
				Infragistics.ReportPlus.DashboardModel.TabularDataSpec dataSpec = (Infragistics.ReportPlus.DashboardModel.TabularDataSpec)ds;
				// The same active-field list feeds both the summarized and the flat branches, so
				// hidden fields are filtered later rather than here.
				List<Infragistics.ReportPlus.DashboardModel.Field> activeFields = Infragistics.ReportPlus.DataLayer.DashboardModelUtils.GetActiveFields(dataSpec);
				int activeFieldsSize = activeFields.Count;
				// Any non-empty rows, columns or values in the summarization makes the widget
				// summarized. A summarized widget needs a pivot-style spec even when its
				// visualization is a grid.
				if (Infragistics.ReportPlus.DataLayer.DashboardModelUtils.IsSummarized(dataSpec.SummarizationSpec))
				{
					Infragistics.ReportPlus.DashboardModel.VisualizationDataSpec vds = Infragistics.ReportPlus.DataLayer.DashboardModelUtils.GetSummarizedVisualizationDataSpec(dataSpec, vizType, visualizationSettings);
					widget.VisualizationDataSpec = vds;
					// A summarized grid is rebuilt as pivot settings. Font size, style and
					// visualization columns are carried over only when the old settings really are
					// GridVisualizationSettings.
					if (vizType == "GRID")
					{
						Infragistics.ReportPlus.DashboardModel.PivotVisualizationSettings newSettings = new Infragistics.ReportPlus.DashboardModel.PivotVisualizationSettings();
						newSettings.VisualizationType = "PIVOT";
						if (widget.VisualizationSettings is Infragistics.ReportPlus.DashboardModel.GridVisualizationSettings)
						{
							Infragistics.ReportPlus.DashboardModel.GridVisualizationSettings gridSettings = (Infragistics.ReportPlus.DashboardModel.GridVisualizationSettings)widget.VisualizationSettings;
							newSettings.FontSize = gridSettings.FontSize;
							newSettings.Style = gridSettings.Style;
							newSettings.VisualizationColumns = gridSettings.VisualizationColumns;
						}
						// Grand totals stay hidden unless the new spec is a pivot spec that asks
						// to show them. For example, a non-pivot spec yields HideGrandTotals =
						// true.
						newSettings.HideGrandTotals = (vds is Infragistics.ReportPlus.DashboardModel.PivotVisualizationDataSpec) ? !((Infragistics.ReportPlus.DashboardModel.PivotVisualizationDataSpec)vds).ShowGrandTotals : true;
						widget.VisualizationSettings = newSettings;
					}
				}
				else
				{
					// Flat grid-like types get one column per active field in field order,
					// skipping hidden fields. An empty field list yields a grid spec with no
					// columns.
					if (vizType == "GRID" || vizType == "JS_EXTENSION" || vizType == "SINGLE_ROW")
					{
						Infragistics.ReportPlus.DashboardModel.GridVisualizationDataSpec gridVDS = new Infragistics.ReportPlus.DashboardModel.GridVisualizationDataSpec();
						for (int i = 0; i < activeFieldsSize; i++)
						{
							Infragistics.ReportPlus.DashboardModel.Field f = activeFields[i];
							if (!f.IsHidden)
							{
								gridVDS.Columns.Add(new Infragistics.ReportPlus.DashboardModel.TabularColumnSpec(Infragistics.ReportPlus.DashboardModel.VisualizationDataSpec.ColumnsSection, f));
							}
						}
						widget.VisualizationDataSpec = gridVDS;
					}
					else
					{
						// Every other flat visualization type gets its spec built from the active
						// fields by type and settings.
						widget.VisualizationDataSpec = Infragistics.ReportPlus.DataLayer.DashboardModelUtils.GetVisualizationDataSpec(activeFields, vizType, visualizationSettings);
					}
				}
			}
			else
			{
				// XMLA data goes through its own builder, and a GRID type again becomes pivot
				// settings with the same carried-over values. Data specs that are neither tabular
				// nor XMLA keep their current visualization data spec.
				if (ds is Infragistics.ReportPlus.DashboardModel.XmlaDataSpec)
				{
					widget.VisualizationDataSpec = Infragistics.ReportPlus.DataLayer.DashboardModelUtils.GetXmlaVisualizationDataSpec((Infragistics.ReportPlus.DashboardModel.XmlaDataSpec)ds, vizType, visualizationSettings);
					if (vizType == "GRID")
					{
						Infragistics.ReportPlus.DashboardModel.PivotVisualizationSettings newSettings = new Infragistics.ReportPlus.DashboardModel.PivotVisualizationSettings();
						newSettings.VisualizationType = "PIVOT";
						if (widget.VisualizationSettings is Infragistics.ReportPlus.DashboardModel.GridVisualizationSettings)
						{
							Infragistics.ReportPlus.DashboardModel.GridVisualizationSettings gridSettings = (Infragistics.ReportPlus.DashboardModel.GridVisualizationSettings)widget.VisualizationSettings;
							newSettings.FontSize = gridSettings.FontSize;
							newSettings.Style = gridSettings.Style;
							newSettings.VisualizationColumns = gridSettings.VisualizationColumns;
						}
						// Here the grand-totals flag is read from the spec just stored on the
						// widget, which is cast to a pivot spec.
						newSettings.HideGrandTotals = !((Infragistics.ReportPlus.DashboardModel.PivotVisualizationDataSpec)widget.VisualizationDataSpec).ShowGrandTotals;
						widget.VisualizationSettings = newSettings;
					}
				}
			}
			// vizType still holds the type read before any pivot conversion. A null result leaves
			// whatever settings the branches above installed.
			Infragistics.ReportPlus.DashboardModel.VisualizationSettings newVizSettings = Infragistics.ReportPlus.DataLayer.DashboardModelUtils.MigrateVizSettings(vizType, ds, widget.VisualizationSettings);
			if (newVizSettings != null)
			{
				widget.VisualizationSettings = newVizSettings;
			}
		}

		/// <summary>
		/// Only chart settings whose data spec is not yet valid are touched. A composite chart that
		/// has Column for both series gets its second series switched to Line, and every other
		/// combination is left alone.
		/// </summary>
		private static void MigrateCompositeChart(Infragistics.ReportPlus.DashboardModel.Widget widget)
		{
			if (widget.VisualizationSettings is Infragistics.ReportPlus.DashboardModel.ChartVisualizationSettings && !Infragistics.ReportPlus.DataLayer.DashboardModelUtils.IsValidVisualizationDataSpec(widget.VisualizationDataSpec, widget.VisualizationSettings))
			{
				Infragistics.ReportPlus.DashboardModel.ChartVisualizationSettings settings = (Infragistics.ReportPlus.DashboardModel.ChartVisualizationSettings)widget.VisualizationSettings;
				if (settings.ChartType == Infragistics.ReportPlus.DashboardModel.DashboardChartType.Composite)
				{
					Infragistics.ReportPlus.DashboardModel.DashboardChartType chartType1 = settings.CompositeChartType1;
					Infragistics.ReportPlus.DashboardModel.DashboardChartType chartType2 = settings.CompositeChartType2;
					if (chartType1 == Infragistics.ReportPlus.DashboardModel.DashboardChartType.Column && chartType2 == Infragistics.ReportPlus.DashboardModel.DashboardChartType.Column)
					{
						settings.CompositeChartType2 = Infragistics.ReportPlus.DashboardModel.DashboardChartType.Line;
					}
				}
			}
		}

		/// <summary>
		/// Only tabular specs whose data source has a render-mode parameter equal to the string
		/// "Report" are converted. They are replaced by a ResourceDataSpec built from the old
		/// spec's JSON. A missing data source or a missing parameter leaves the spec unchanged.
		/// </summary>
		private static void MigrateReportingServices(Infragistics.ReportPlus.DashboardModel.Widget widget)
		{
			Infragistics.ReportPlus.DashboardModel.DataSpec dataSpec = widget.DataSpec;
			if (dataSpec is Infragistics.ReportPlus.DashboardModel.TabularDataSpec)
			{
				Infragistics.ReportPlus.DashboardModel.BaseDataSourceItem dataSource = dataSpec.DataSourceItem;
				if (dataSource == null)
				{
					return;
				}
				object value = dataSource.Parameters.GetObjectValue(EngineConstants.RenderModePropertyName);
				// object.Equals is used, so only a value that compares equal to the string
				// "Report" matches.
				if (value != null && value.Equals("Report"))
				{
					Infragistics.ReportPlus.DashboardModel.DataSpec newDataSpec = new Infragistics.ReportPlus.DashboardModel.ResourceDataSpec(dataSpec.ToJson());
					widget.DataSpec = newDataSpec;
				}
			}
		}

		/// <summary>
		/// Walks every column of the spec and upgrades the drill-down elements of dimension columns
		/// that carry an XMLA element. Other column kinds are skipped.
		/// </summary>
		private static void MigrateVisualizationDrillDownElements(Infragistics.ReportPlus.DashboardModel.VisualizationDataSpec spec)
		{
			CPList columns = spec.GetAllColumns();
			int csz = columns.Count;
			for (int i = 0; i < csz; i++)
			{
				Infragistics.ReportPlus.DashboardModel.BaseColumnSpec cs = (Infragistics.ReportPlus.DashboardModel.BaseColumnSpec)columns[i];
				if (cs is Infragistics.ReportPlus.DashboardModel.DimensionColumnSpec)
				{
					Infragistics.ReportPlus.DashboardModel.DimensionColumnSpec dimensionColumnSpec = (Infragistics.ReportPlus.DashboardModel.DimensionColumnSpec)cs;
					if (dimensionColumnSpec.XmlaElement != null)
					{
						Infragistics.ReportPlus.DataLayer.DashboardModelUtils.MigrateDrillDownElements(dimensionColumnSpec.XmlaElement);
					}
				}
			}
		}

		/// <summary>
		/// AdHocFields is unwrapped with 0 as the fallback. A count of 0 or 1 means no hierarchy
		/// and returns 0, and larger counts are capped at the number of rows. For example,
		/// AdHocFields 4 with 3 rows returns 3. spec must not be null.
		/// </summary>
		public static int GetAdhocFieldCount(Infragistics.ReportPlus.DashboardModel.SummarizationSpec spec)
		{
			int adHocFields = NativeDataLayerUtility.UnwrapInt(spec.AdHocFields, 0);
			if (adHocFields > 1)
			{
				return Math.Min(spec.Rows.Count, adHocFields);
			}
			return 0;
		}

		/// <summary>
		/// There are two independent paths. With a visualization data spec, only a hierarchy spec
		/// still at format version 0 or below is expanded. Without one, the summarization spec of a
		/// tabular data spec is expanded instead.
		/// </summary>
		private static void MigrateDateHierarchyIfNeeded(Infragistics.ReportPlus.DashboardModel.Widget widget)
		{
			Infragistics.ReportPlus.DashboardModel.VisualizationDataSpec visualizationDataSpec = widget.VisualizationDataSpec;
			if (visualizationDataSpec != null)
			{
				if (!(visualizationDataSpec is Infragistics.ReportPlus.DashboardModel.HierarchyVisualizationDataSpec))
				{
					return;
				}
				Infragistics.ReportPlus.DashboardModel.HierarchyVisualizationDataSpec hvs = (Infragistics.ReportPlus.DashboardModel.HierarchyVisualizationDataSpec)visualizationDataSpec;
				// FormatVersion is set to 1 after a successful expansion, so calling this method
				// again on the same spec does nothing.
				if (hvs.FormatVersion > 0)
				{
					return;
				}
				List<Infragistics.ReportPlus.DashboardModel.DimensionColumnSpec> rows = hvs.Rows;
				int adHocFields = NativeDataLayerUtility.UnwrapInt(hvs.AdHocFields, 0);
				if (rows == null || rows.Count == 0)
				{
					return;
				}
				// Only the first row is examined. A date field anywhere else does not trigger a
				// migration.
				Infragistics.ReportPlus.DashboardModel.DimensionColumnSpec dc = rows[0];
				if (!(dc.SummarizationField is Infragistics.ReportPlus.DashboardModel.SummarizationDateField))
				{
					return;
				}
				if (!(widget.DataSpec is Infragistics.ReportPlus.DashboardModel.TabularDataSpec))
				{
					return;
				}
				Infragistics.ReportPlus.DashboardModel.SummarizationDateField dsf = (Infragistics.ReportPlus.DashboardModel.SummarizationDateField)dc.SummarizationField;
				List<Infragistics.ReportPlus.DashboardModel.Field> activeFields = Infragistics.ReportPlus.DataLayer.DashboardModelUtils.GetActiveFields((Infragistics.ReportPlus.DashboardModel.TabularDataSpec)widget.DataSpec);
				// The date row is matched by name against the active tabular fields, because the
				// field type decides which levels exist. A name with no match stops the migration.
				Infragistics.ReportPlus.DashboardModel.Field field = Infragistics.ReportPlus.DataLayer.DashboardModelUtils.GetField(activeFields, dsf.FieldName);
				if (field == null)
				{
					return;
				}
				// No expansion happens if the hierarchy already exists (more than one ad hoc
				// field), if the date is already at its finest level, or if it starts at Quarter,
				// Semester or Week, because GetNextMigrationDateAggregation only steps from Year,
				// Month, Day and Hour.
				if (adHocFields > 1 || Infragistics.ReportPlus.DataLayer.DashboardModelUtils.IsLastDateAggregation(field.FieldType, dsf.DateAggregationType) || dsf.DateAggregationType == DashboardDateAggregationType.Quarter || dsf.DateAggregationType == DashboardDateAggregationType.Semester || dsf.DateAggregationType == DashboardDateAggregationType.Week)
				{
					return;
				}
				// The expansion happens before the version bump. Early returns above leave
				// FormatVersion unchanged, so those widgets are checked again on later calls.
				Infragistics.ReportPlus.DataLayer.DashboardModelUtils.MigrateDateHierarchy(hvs, field);
				hvs.FormatVersion = 1;
				return;
			}
			// Summarization path, used when the widget has no visualization data spec at all.
			Infragistics.ReportPlus.DashboardModel.DataSpec dataSpec = widget.DataSpec;
			if (!(dataSpec is Infragistics.ReportPlus.DashboardModel.TabularDataSpec))
			{
				return;
			}
			Infragistics.ReportPlus.DashboardModel.TabularDataSpec tds = (Infragistics.ReportPlus.DashboardModel.TabularDataSpec)dataSpec;
			Infragistics.ReportPlus.DashboardModel.SummarizationSpec summarizationSpec = tds.SummarizationSpec;
			List<Infragistics.ReportPlus.DashboardModel.SummarizationDimensionField> summarizationRows = summarizationSpec == null ? null : summarizationSpec.Rows;
			if (summarizationRows == null || summarizationRows.Count == 0)
			{
				return;
			}
			Infragistics.ReportPlus.DashboardModel.SummarizationDimensionField sdf = summarizationRows[0];
			if (!(sdf is Infragistics.ReportPlus.DashboardModel.SummarizationDateField))
			{
				return;
			}
			// Skips widgets that already hold a hierarchy of two or more ad hoc fields. Because
			// GetAdhocFieldCount turns an AdHocFields of 1 into 0, such a widget still qualifies.
			// Widgets where the user never drilled or expanded anything are also skipped.
			if (GetAdhocFieldCount(summarizationSpec) >= 2 || !Infragistics.ReportPlus.DataLayer.DashboardModelUtils.HasAdhocOperation(summarizationSpec))
			{
				return;
			}
			Infragistics.ReportPlus.DataLayer.DashboardModelUtils.MigrateSummarizationSpecDateHierarchy(tds);
		}

		/// <summary>
		/// Reports an ad hoc operation when the first row has drill-down elements or the spec has
		/// expanded elements. An empty row list returns false, but Rows itself must not be null.
		/// </summary>
		public static bool HasAdhocOperation(Infragistics.ReportPlus.DashboardModel.SummarizationSpec spec)
		{
			if (spec.Rows.Count == 0)
			{
				return false;
			}
			Infragistics.ReportPlus.DashboardModel.SummarizationDimensionField field = spec.Rows[0];
			if (field.DrillDownElements != null && field.DrillDownElements.Count > 0)
			{
				return true;
			}
			if (spec.AdHocExpandedElements != null && spec.AdHocExpandedElements.Count > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Replaces the first summarization row with a chain made of the original row followed by
		/// copies at each finer migration level, then appends the remaining original rows. For a
		/// DateTime field at Year the result is Year, Month, Day, Hour, Minute, and AdHocFields
		/// becomes 5.
		/// </summary>
		private static void MigrateSummarizationSpecDateHierarchy(Infragistics.ReportPlus.DashboardModel.TabularDataSpec dataSpec)
		{
			Infragistics.ReportPlus.DashboardModel.SummarizationSpec spec = dataSpec.SummarizationSpec;
			Infragistics.ReportPlus.DashboardModel.SummarizationDateField dateSf = (Infragistics.ReportPlus.DashboardModel.SummarizationDateField)spec.Rows[0];
			Infragistics.ReportPlus.DashboardModel.Field dateField = Infragistics.ReportPlus.DataLayer.DashboardModelUtils.GetField(Infragistics.ReportPlus.DataLayer.DashboardModelUtils.GetActiveFields(dataSpec), dateSf.FieldName);
			if (dateField == null)
			{
				return;
			}
			List<Infragistics.ReportPlus.DashboardModel.SummarizationDimensionField> hierarchy = new List<Infragistics.ReportPlus.DashboardModel.SummarizationDimensionField>();
			hierarchy.Add(dateSf);
			Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType agg = dateSf.DateAggregationType;
			Infragistics.ReportPlus.DashboardModel.DashboardDataType type = dateField.FieldType;
			// Time fields have no calendar levels, so they go straight to the time loop.
			if (type != Infragistics.ReportPlus.DashboardModel.DashboardDataType.Time)
			{
				// The second condition stops the loop when a level cannot advance. For example,
				// Quarter maps to itself, so no copies are added, and for a Date field Day also
				// maps to itself.
				while (agg != Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Day && Infragistics.ReportPlus.DataLayer.DashboardModelUtils.GetNextMigrationDateAggregation(type, agg) != agg)
				{
					agg = Infragistics.ReportPlus.DataLayer.DashboardModelUtils.GetNextMigrationDateAggregation(type, agg);
					hierarchy.Add(Infragistics.ReportPlus.DataLayer.DashboardModelUtils.GetDateSummarizationRowCopy(dateSf, agg));
				}
			}
			// Date fields stop at Day. Other types continue from the current level towards Minute.
			// For a Time field at Hour this adds only Minute, giving AdHocFields 2.
			if (type != Infragistics.ReportPlus.DashboardModel.DashboardDataType.Date)
			{
				while (agg != Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Minute && Infragistics.ReportPlus.DataLayer.DashboardModelUtils.GetNextMigrationDateAggregation(type, agg) != agg)
				{
					agg = Infragistics.ReportPlus.DataLayer.DashboardModelUtils.GetNextMigrationDateAggregation(type, agg);
					hierarchy.Add(Infragistics.ReportPlus.DataLayer.DashboardModelUtils.GetDateSummarizationRowCopy(dateSf, agg));
				}
			}
			// The count covers only the date chain and is taken before the other rows are appended
			// behind it.
			spec.AdHocFields = NativeDataLayerUtility.WrapInt(hierarchy.Count);
			int rowsSize = spec.Rows.Count;
			for (int i = 1; i < rowsSize; i++)
			{
				hierarchy.Add(spec.Rows[i]);
			}
			spec.Rows = hierarchy;
		}

		/// <summary>
		/// Same expansion as the summarization version, but applied to visualization rows. The
		/// caller has already excluded the finest level as well as Quarter, Semester and Week. For
		/// a DateTime column at Month the rows become Month, Day, Hour, Minute, and AdHocFields is
		/// 4.
		/// </summary>
		private static void MigrateDateHierarchy(Infragistics.ReportPlus.DashboardModel.HierarchyVisualizationDataSpec hvs, Infragistics.ReportPlus.DashboardModel.Field dateField)
		{
			Infragistics.ReportPlus.DashboardModel.DimensionColumnSpec dateDimensionColumn = hvs.Rows[0];
			List<Infragistics.ReportPlus.DashboardModel.DimensionColumnSpec> newRows = new List<Infragistics.ReportPlus.DashboardModel.DimensionColumnSpec>();
			newRows.Add(dateDimensionColumn);
			Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType agg = dateDimensionColumn.DateAggregation;
			Infragistics.ReportPlus.DashboardModel.DashboardDataType type = dateField.FieldType;
			if (type != Infragistics.ReportPlus.DashboardModel.DashboardDataType.Time)
			{
				// The calendar loop runs only from Year or Month. A column that starts at Day
				// skips it and goes straight to the time loop when the type allows.
				if (agg == Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Year || agg == Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Month)
				{
					while (agg != Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Day)
					{
						agg = Infragistics.ReportPlus.DataLayer.DashboardModelUtils.GetNextMigrationDateAggregation(type, agg);
						newRows.Add(Infragistics.ReportPlus.DataLayer.DashboardModelUtils.GetDateDimensionColumnCopy(dateDimensionColumn, agg));
					}
				}
			}
			if (type != Infragistics.ReportPlus.DashboardModel.DashboardDataType.Date)
			{
				// This loop ends only when it reaches Minute. That is reachable here because the
				// caller's filters leave only levels that step forward through
				// GetNextMigrationDateAggregation.
				while (agg != Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Minute)
				{
					agg = Infragistics.ReportPlus.DataLayer.DashboardModelUtils.GetNextMigrationDateAggregation(type, agg);
					newRows.Add(Infragistics.ReportPlus.DataLayer.DashboardModelUtils.GetDateDimensionColumnCopy(dateDimensionColumn, agg));
				}
			}
			// Set before the trailing non-date rows are appended, so it counts only the date
			// chain.
			hvs.AdHocFields = NativeDataLayerUtility.WrapInt(newRows.Count);
			int rowsSize = hvs.Rows.Count;
			for (int i = 1; i < rowsSize; i++)
			{
				newRows.Add(hvs.Rows[i]);
			}
			hvs.Rows = newRows;
		}

		/// <summary>
		/// Each copy keeps the source field but has its drill-down elements and date formatting
		/// cleared, so the new levels carry no expansion or formatting state from the original row.
		/// </summary>
		private static Infragistics.ReportPlus.DashboardModel.SummarizationDateField GetDateSummarizationRowCopy(Infragistics.ReportPlus.DashboardModel.SummarizationDateField dateSf, Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType agg)
		{
			Infragistics.ReportPlus.DashboardModel.SummarizationDateField summRowCopy = new Infragistics.ReportPlus.DashboardModel.SummarizationDateField(dateSf);
			summRowCopy.DrillDownElements = null;
			summRowCopy.DateAggregationType = agg;
			summRowCopy.DateFormatting = null;
			return summRowCopy;
		}

		/// <summary>
		/// Expects the column's summarization field to be a SummarizationDateField, as the cast
		/// requires. It copies the column and gives the copy its own field copy at the requested
		/// level.
		/// </summary>
		private static Infragistics.ReportPlus.DashboardModel.DimensionColumnSpec GetDateDimensionColumnCopy(Infragistics.ReportPlus.DashboardModel.DimensionColumnSpec dateDimensionColumn, Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType agg)
		{
			Infragistics.ReportPlus.DashboardModel.SummarizationDateField dateSf = (Infragistics.ReportPlus.DashboardModel.SummarizationDateField)dateDimensionColumn.SummarizationField;
			Infragistics.ReportPlus.DashboardModel.SummarizationDateField summRowCopy = Infragistics.ReportPlus.DataLayer.DashboardModelUtils.GetDateSummarizationRowCopy(dateSf, agg);
			Infragistics.ReportPlus.DashboardModel.DimensionColumnSpec cs = new Infragistics.ReportPlus.DashboardModel.DimensionColumnSpec(dateDimensionColumn);
			cs.SummarizationField = summRowCopy;
			return cs;
		}

		/// <summary>
		/// The migration chain is Year, Month, Day, Hour, Minute and skips Semester, Quarter and
		/// Week. Day maps to itself for Date fields, and Minute or any other level maps to itself,
		/// which callers use as the signal to stop.
		/// </summary>
		public static Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType GetNextMigrationDateAggregation(Infragistics.ReportPlus.DashboardModel.DashboardDataType type, Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType agg)
		{
			switch (agg)
			{
				case Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Year:
				{
					return Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Month;
				}

				case Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Month:
				{
					return Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Day;
				}

				case Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Day:
				{
					return type == Infragistics.ReportPlus.DashboardModel.DashboardDataType.Date ? agg : Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Hour;
				}

				case Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Hour:
				{
					return Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Minute;
				}

				default:
				{
					return agg;
				}
			}
		}

		/// <summary>
		/// Relies on SetTabularFields having run first, since that is what assigns TabularField on
		/// these columns. If the first color measure has no linked field, the whole color list is
		/// replaced with an empty one.
		/// </summary>
		private static void FixScatterMapVisualizationDataSpec(Infragistics.ReportPlus.DashboardModel.VisualizationDataSpec spec)
		{
			if (!(spec is Infragistics.ReportPlus.DashboardModel.ScatterMapVisualizationDataSpec))
			{
				return;
			}
			Infragistics.ReportPlus.DashboardModel.ScatterMapVisualizationDataSpec smSpec = (Infragistics.ReportPlus.DashboardModel.ScatterMapVisualizationDataSpec)spec;
			if (smSpec.MapColor != null && smSpec.MapColor.Count > 0 && smSpec.MapColor[0].TabularField == null)
			{
				smSpec.MapColor = new List<Infragistics.ReportPlus.DashboardModel.MeasureColumnSpec>();
			}
		}

		/// <summary>
		/// Relinks every column to the active field whose name it refers to. Tabular columns are
		/// reassigned unconditionally. Measure and dimension columns are reassigned only when their
		/// summarization field has a name, and otherwise keep their current link. Non-tabular data
		/// specs and a null vizSpec are ignored.
		/// </summary>
		public static void SetTabularFields(Infragistics.ReportPlus.DashboardModel.VisualizationDataSpec vizSpec, Infragistics.ReportPlus.DashboardModel.DataSpec dataSpec)
		{
			if (!(dataSpec is Infragistics.ReportPlus.DashboardModel.TabularDataSpec))
			{
				return;
			}
			if (vizSpec == null)
			{
				return;
			}
			List<Infragistics.ReportPlus.DashboardModel.Field> fields = Infragistics.ReportPlus.DataLayer.DashboardModelUtils.GetActiveFields((Infragistics.ReportPlus.DashboardModel.TabularDataSpec)dataSpec);
			List<object> columns = vizSpec.GetAllColumns();
			int csz = columns.Count;
			for (int i = 0; i < csz; i++)
			{
				Infragistics.ReportPlus.DashboardModel.BaseColumnSpec cs = (Infragistics.ReportPlus.DashboardModel.BaseColumnSpec)columns[i];
				if (cs is Infragistics.ReportPlus.DashboardModel.TabularColumnSpec)
				{
					Infragistics.ReportPlus.DashboardModel.TabularColumnSpec tbCs = (Infragistics.ReportPlus.DashboardModel.TabularColumnSpec)cs;
					string fieldName = tbCs.FieldName;
					tbCs.TabularField = Infragistics.ReportPlus.DataLayer.DashboardModelUtils.GetField(fields,fieldName);
				}
				else
				{
					if (cs is Infragistics.ReportPlus.DashboardModel.MeasureColumnSpec)
					{
						Infragistics.ReportPlus.DashboardModel.MeasureColumnSpec mcs = (Infragistics.ReportPlus.DashboardModel.MeasureColumnSpec)cs;
						if (mcs.SummarizationField != null && mcs.SummarizationField.FieldName != null)
						{
							mcs.TabularField = Infragistics.ReportPlus.DataLayer.DashboardModelUtils.GetField(fields,mcs.SummarizationField.FieldName);
						}
					}
					else
					{
						if (cs is Infragistics.ReportPlus.DashboardModel.DimensionColumnSpec)
						{
							Infragistics.ReportPlus.DashboardModel.DimensionColumnSpec dcs = (Infragistics.ReportPlus.DashboardModel.DimensionColumnSpec)cs;
							if (dcs.SummarizationField != null && dcs.SummarizationField.FieldName != null)
							{
								dcs.TabularField = Infragistics.ReportPlus.DataLayer.DashboardModelUtils.GetField(fields,dcs.SummarizationField.FieldName);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// A null summarization counts as not summarized. Otherwise any non-empty rows, columns or
		/// values are enough.
		/// </summary>
		public static bool IsSummarized(Infragistics.ReportPlus.DashboardModel.SummarizationSpec summarization)
		{
			if (summarization == null)
			{
				return false;
			}
			return !Infragistics.ReportPlus.DataLayer.DashboardModelUtils.IsEmptySummarizationFieldsArray(summarization.Rows) || !Infragistics.ReportPlus.DataLayer.DashboardModelUtils.IsEmptySummarizationFieldsArray(summarization.Columns) || !Infragistics.ReportPlus.DataLayer.DashboardModelUtils.IsEmptySummarizationValuesArray(summarization.Values);
		}

		public static bool IsEmptySummarizationFieldsArray(List<Infragistics.ReportPlus.DashboardModel.SummarizationDimensionField> list)
		{
			return list == null || list.Count == 0;
		}

		public static bool IsEmptySummarizationValuesArray(List<Infragistics.ReportPlus.DashboardModel.SummarizationValueField> list)
		{
			return list == null || list.Count == 0;
		}

		/// <summary>
		/// Both formatting helpers delegate to the application-wide formatting defaults instance,
		/// keyed by data type.
		/// </summary>
		public static Infragistics.ReportPlus.DashboardModel.FormattingSpec GetDefaultFormattingSpec(Infragistics.ReportPlus.DashboardModel.DashboardDataType type)
		{
			return Infragistics.ReportPlus.Core.FrameworkUtil.FormattingDefaultSettings.AppInstance().GetDefaultFormattingSpec(type);
		}

		public static string GetDefaultDateFormatForType(Infragistics.ReportPlus.DashboardModel.DashboardDataType type)
		{
			return Infragistics.ReportPlus.Core.FrameworkUtil.FormattingDefaultSettings.AppInstance().GetDefaultDateFormat(type);
		}

		/// <summary>
		/// Builds filter columns in the filters section. Tabular specs contribute one column per
		/// filtered field, XMLA specs contribute their data filters and filters, and any other spec
		/// type yields an empty list.
		/// </summary>
		public static CPList GetFieldFilters(Infragistics.ReportPlus.DashboardModel.DataSpec dataSpec, bool nullFilters)
		{
			CPList filters = new CPList();
			if (dataSpec is Infragistics.ReportPlus.DashboardModel.TabularDataSpec)
			{
				Infragistics.ReportPlus.DashboardModel.TabularDataSpec tds = (Infragistics.ReportPlus.DashboardModel.TabularDataSpec)dataSpec;
				// Transposed specs read their transposed field list. The chosen list must not be
				// null.
				List<Infragistics.ReportPlus.DashboardModel.Field> fields = tds.IsTransposed ? tds.TransposedFields : tds.Fields;
				List<Infragistics.ReportPlus.DashboardModel.QuickFilter> quickFilters = tds.QuickFilters;
				int fieldsSize = fields.Count;
				int qfSize = quickFilters == null ? 0 : quickFilters.Count;
				for (int i = 0; i < fieldsSize; i++)
				{
					Infragistics.ReportPlus.DashboardModel.Field field = fields[i];
					// && binds tighter than ||, so this reads as (nullFilters and a Filter object
					// exists) or the field is actually filtered. With nullFilters set, even an
					// inactive filter object counts.
					if (nullFilters && field.Filter != null || Infragistics.ReportPlus.DataLayer.Engine.FilterUtility.FieldIsFiltered(field))
					{
						bool close = false;
						//Clean-up filters : quickFilter prevails over the normal filter.
						for (int j = 0; j < qfSize; j++)
						{
							Infragistics.ReportPlus.DashboardModel.QuickFilter qf = quickFilters[j];
							if (qf.FieldName != null && qf.FieldName == field.FieldName)
							{
								close = true;
								break;
							}
						}
						// A field that also has a quick filter with the same name is left out, so
						// each field appears through only one of the two filter kinds.
						if (!close)
						{
							filters.Add(new Infragistics.ReportPlus.DashboardModel.TabularColumnSpec(Infragistics.ReportPlus.DashboardModel.VisualizationDataSpec.FiltersSection, field));
						}
					}
				}
			}
			else
			{
				if (dataSpec is Infragistics.ReportPlus.DashboardModel.XmlaDataSpec)
				{
					Infragistics.ReportPlus.DashboardModel.XmlaDataSpec spec = (Infragistics.ReportPlus.DashboardModel.XmlaDataSpec)dataSpec;
					Infragistics.ReportPlus.DataLayer.DashboardModelUtils.AddXmlaElements(filters, spec.DataFilters, spec.Filters);
				}
			}
			return filters;
		}

		/// <summary>
		/// A tree map counts as date based when its first label is summarized by a date field. No
		/// labels means false. Labels must not be null.
		/// </summary>
		public static bool IsDateBasedTreeMap(Infragistics.ReportPlus.DashboardModel.TreeMapVisualizationDataSpec treeMap)
		{
			List<Infragistics.ReportPlus.DashboardModel.DimensionColumnSpec> labels = treeMap.Labels;
			if (labels.Count == 0)
			{
				return false;
			}
			Infragistics.ReportPlus.DashboardModel.SummarizationDimensionField firstLabelColumn = labels[0].SummarizationField;
			return firstLabelColumn != null && firstLabelColumn is Infragistics.ReportPlus.DashboardModel.SummarizationDateField;
		}

		/// <summary>
		/// Orders levels from coarsest to finest, from Year at 0 to Minute at 7. Any other value
		/// maps to int.MaxValue, so it compares deeper than every known level.
		/// </summary>
		private static int GetDateLevelDepth(Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType aggregationType)
		{

			switch (aggregationType)
			{
				case Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Year:
				{
					return 0;
				}

				case Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Semester:
				{
					return 1;
				}

				case Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Quarter:
				{
					return 2;
				}

				case Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Month:
				{
					return 3;
				}

				case Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Week:
				{
					return 4;
				}

				case Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Day:
				{
					return 5;
				}

				case Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Hour:
				{
					return 6;
				}

				case Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Minute:
				{
					return 7;
				}

				default:
				{
					return int.MaxValue;
				}
			}
		}

		/// <summary>
		/// True when agg1 is the finer level. For example, Day (5) against Month (3) gives true,
		/// and Year against Year gives false.
		/// </summary>
		public static bool IsDateLevelDepthGreater(Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType agg1, Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType agg2)
		{
			return Infragistics.ReportPlus.DataLayer.DashboardModelUtils.GetDateLevelDepth(agg1) > Infragistics.ReportPlus.DataLayer.DashboardModelUtils.GetDateLevelDepth(agg2);
		}

		/// <summary>
		/// The full drill path is Year, Quarter, Month, then Week or Day, then Hour and Minute,
		/// whereas the migration chain skips Quarter. Semester also steps to Quarter. Month goes to
		/// Week only when field settings exist and enable the week level.
		/// </summary>
		public static Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType GetNextDateAggregation(Infragistics.ReportPlus.DashboardModel.DashboardDataType type, Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType agg, Infragistics.ReportPlus.DashboardModel.DateTimeFieldSettings fieldSettings)
		{
			switch (agg)
			{
				case Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Year:
				{
					return Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Quarter;
				}

				case Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Semester:
				{
					return Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Quarter;
				}

				case Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Quarter:
				{
					return Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Month;
				}

				case Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Month:
				{
					return (fieldSettings == null || !fieldSettings.WeekLevelEnabled) ? Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Day : Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Week;
				}

				case Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Week:
				{
					return Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Day;
				}

				case Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Day:
				{
					return type == Infragistics.ReportPlus.DashboardModel.DashboardDataType.Date ? agg : Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Hour;
				}

				case Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Hour:
				{
					return Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Minute;
				}

				default:
				{
					return agg;
				}
			}
		}

		/// <summary>
		/// The first level for the type returns itself: Year, or Hour for Time fields. Semester and
		/// Quarter both step back to Year, so Semester is never returned. Day steps back to Week
		/// only when the week level is enabled. For example, Hour returns Day for a DateTime field
		/// but Hour for a Time field.
		/// </summary>
		public static Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType GetPreviousDateAggregation(Infragistics.ReportPlus.DashboardModel.DashboardDataType type, Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType agg, Infragistics.ReportPlus.DashboardModel.DateTimeFieldSettings fieldSettings)
		{
			if (Infragistics.ReportPlus.DataLayer.DashboardModelUtils.GetFirstDateAggregation(type) == agg)
			{
				return agg;
			}
			switch (agg)
			{
				case Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Semester:
				case Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Quarter:
				{
					return Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Year;
				}

				case Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Month:
				{
					return Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Quarter;
				}

				case Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Week:
				{
					return Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Month;
				}

				case Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Day:
				{
					return (fieldSettings == null || !fieldSettings.WeekLevelEnabled) ? Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Month : Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Week;
				}

				case Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Hour:
				{
					return Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Day;
				}

				case Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Minute:
				{
					return Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Hour;
				}

				default:
				{
					return agg;
				}
			}
		}

		/// <summary>
		/// Date fields end at Day. Every other type, including Time, ends at Minute.
		/// </summary>
		public static bool IsLastDateAggregation(Infragistics.ReportPlus.DashboardModel.DashboardDataType type, Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType agg)
		{
			return type == Infragistics.ReportPlus.DashboardModel.DashboardDataType.Date ? agg == Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Day : agg == Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Minute;
		}

		/// <summary>
		/// Time fields start at Hour, and all other types start at Year.
		/// </summary>
		public static Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType GetFirstDateAggregation(Infragistics.ReportPlus.DashboardModel.DashboardDataType type)
		{
			return type != Infragistics.ReportPlus.DashboardModel.DashboardDataType.Time ? Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Year : Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Hour;
		}

		/// <summary>
		/// Mirrors IsLastDateAggregation: Day for Date fields, Minute for all others.
		/// </summary>
		public static Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType GetLastDateAggregation(Infragistics.ReportPlus.DashboardModel.DashboardDataType type)
		{
			return type == Infragistics.ReportPlus.DashboardModel.DashboardDataType.Date ? Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Day : Infragistics.ReportPlus.DashboardModel.DashboardDateAggregationType.Minute;
		}
	}
}
