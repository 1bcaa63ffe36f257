/*
 * Turns a widget's visualization-level data request into one or more lower-level data requests and
 * returns the results through callbacks. GetWidgetData picks a path from the type of the widget's
 * VisualizationDataSpec. Indicator and indicator-target specs build date-filtered requests;
 * comparison indicators need two of them, merged row by row. Grid and asset specs reorder and hide
 * tabular fields. Chart, pivot and map specs become a SummarizationSpec for tabular data or a new
 * XmlaDataSpec for XMLA data. Every request passed down carries a widget whose
 * VisualizationDataSpec is null, and validation failures go to the error handler with an empty
 * TaskHandle returned.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer {
    /// <summary>
    /// Holds no state besides the two injected services.
    /// </summary>
    public class VisualizationDataService {
		// Converts object specific result from lower layer services into widget DataTable results
		// that can be directly sent to the client for rendering
		private IDataLayerService service ;
		/// <summary>
		/// Used only for the hierarchy-level lookup in GetIndicatorXmlaRequests; every data query
		/// goes through service.
		/// </summary>
		private IXmlaDataService xmlaService;

		public VisualizationDataService(IDataLayerService service, IXmlaDataService xmlaService) {
			this.service = service ;
			this.xmlaService = xmlaService;
		}

		/// <summary>
		/// Returns a TaskHandle at once, and the asynchronous work is attached to it as internal
		/// tasks. Results arrive through handler or errorHandler, possibly after this method
		/// returns. The type tests below run in order, so a spec matching an earlier test never
		/// reaches a later one.
		/// </summary>
		public TaskHandle GetWidgetData(IDataLayerContext context, WidgetDataRequest request, DataLayerWidgetSuccessBlock handler, DataLayerErrorBlock errorHandler) {
			TaskHandle task = new TaskHandle(); // start a new task
			VisualizationDataSpec dataSpec = request.Widget.VisualizationDataSpec;
			// A missing spec is reported synchronously, and the returned handle has no internal
			// task.
			if (dataSpec == null) {
				errorHandler(new ReportPlusError( "VisualizationDataSpec expected"));
				return task;
			}
			// An empty spec is answered synchronously with an empty table, without any lower-level
			// query.
			if (dataSpec.IsEmpty) {
				handler(new DataTableResult(request.WidgetId, ClientDataTable.Empty(), null));
				return task;
			}
			if (dataSpec is IndicatorVisualizationDataSpec indicatorVS) {
				task.InternalTask = GetIndicatorData(context, request, handler, errorHandler) ;
			} else if (dataSpec is IndicatorTargetVisualizationDataSpec indicatorTargetVS) {
				task.InternalTask = GetIndicatorTargetData(context, request, handler, errorHandler) ;
			} else if (dataSpec is GridVisualizationDataSpec gridVS) {
				task.InternalTask = this.GetGridData(context, request, handler, errorHandler) ;
			} else if (dataSpec is AssetVisualizationDataSpec assetVS) {
				task.InternalTask = this.GetAssetData(context, request, handler, errorHandler) ;
			} else if (dataSpec is PivotVisualizationDataSpec || dataSpec is CategoryVisualizationDataSpec
                || dataSpec is SingleValueCategoryVisualizationDataSpec || dataSpec is SingleGaugeVisualizationDataSpec
                || dataSpec is SingleValueLabelsVisualizationDataSpec || dataSpec is SingleValueVisualizationDataSpec
				|| dataSpec is ScatterVisualizationDataSpec || dataSpec is LinearGaugeVisualizationDataSpec
				|| dataSpec is FinancialVisualizationDataSpec || dataSpec is CompositeChartVisualizationDataSpec
				|| dataSpec is ChoroplethMapVisualizationDataSpec || dataSpec is ScatterMapVisualizationDataSpec
				|| dataSpec is TreeMapVisualizationDataSpec) {
                // When fixed-line data fields exist, two queries run one after the other. The main
                // pivot query runs first, then a second query for the fixed-line measures, whose
                // table is attached to the first result as AdditionalFieldsTable. Both sub-tasks
                // are added to the same handle.
                if (CategoryVisualizationDataSpec.HasFixedLineDataFields(dataSpec)) {
                    task.AddInternalTask(GetPivotData(context, request, d =>
                    {
                        // Started only from inside the pivot query's success callback, so the
                        // fixed-line query begins after the main result exists.
                        task.AddInternalTask(GetFixedLineFieldData(context, request, additionalTableResult =>
                        {
                            // Only the Table of the second query's result is kept; the rest of
                            // that result object is not passed on.
                            d.AdditionalFieldsTable = additionalTableResult.Table;
                            PostProcessResult(context, request, d, handler, errorHandler);
                        }, errorHandler));
                    }, errorHandler));
                } else {
                    // Without fixed lines a single pivot query runs and its result goes straight
                    // to post-processing.
                    task.InternalTask = GetPivotData(context, request, d =>
                    {
                        PostProcessResult(context, request, d, handler, errorHandler);
                    }, errorHandler);
                }
            } else {
				// Dashboards defined in RVDashboard definitions are converted into raw data requests
				request.Widget.VisualizationDataSpec = null;
            	// The spec was cleared on the request's own widget rather than on a clone, so
            	// after this branch the caller's widget keeps a null VisualizationDataSpec.
            	task.InternalTask = service.GetWidgetData(context, request, handler, errorHandler) ;
			}
			return task;
		}

		/// <summary>
		/// Final step for every pivot-family result. It reads the spec back from request.Widget, so
		/// in the fixed-line path it relies on RestoreSpecOnWidget having put the spec back first.
		/// Only scatter maps are altered; other results pass through unchanged.
		/// </summary>
		private static void PostProcessResult(IDataLayerContext context, WidgetDataRequest request, IDataTableResult result, DataLayerWidgetSuccessBlock handler, DataLayerErrorBlock errorHandler) {
			VisualizationDataSpec dataSpec = request.Widget.VisualizationDataSpec;
			if (dataSpec is ScatterMapVisualizationDataSpec) {
				result = PostProcessScatterMapResult((ScatterMapVisualizationDataSpec) dataSpec, result);
			}
			handler(result);
		}

		/// <summary>
		/// Tags result columns by position with scatter-map features. The counter pos assumes the
		/// columns come in the order the spec builders add them: location, optional longitude,
		/// optional label, then the color value or color category, then radius. Example: a single
		/// location field, a label, color by value and a visible radius put location, label, color
		/// and radius on columns 0, 1, 2 and 3.
		/// </summary>
		private static IDataTableResult PostProcessScatterMapResult(ScatterMapVisualizationDataSpec dataSpec, IDataTableResult result) {
			DimensionColumnSpec locationSpec = dataSpec.Location;
			// With a single location field there is no separate longitude column, so no position
			// is reserved for it.
			DimensionColumnSpec longitudeSpec = dataSpec.IsSingleLocationField ? null : dataSpec.Longitude;
			DimensionColumnSpec labelSpec = dataSpec.Label;
			// Color by value uses measures and otherwise a category dimension, so at most one of
			// colorSpec and colorCategorySpec is non-null.
			List<MeasureColumnSpec> colorSpec = dataSpec.IsColorByValue ? dataSpec.MapColor : null;
			DimensionColumnSpec colorCategorySpec = dataSpec.IsColorByValue ? null : dataSpec.MapColorCategory;
			// Only the first non-hidden radius measure counts; a radius list whose measures are
			// all hidden gives null and no radius tag.
			MeasureColumnSpec radiusSpec = GetFirstVisibleMeasure(dataSpec.Radius);
			List<TableColumn> columns = result.Table.Columns;
			int pos = 0;
			// Without a location nothing is tagged and the result is returned untouched.
			if (locationSpec == null) {
				return result;
			}
			SetFeatureInColumn(columns, pos, DataLayerResultFeatures.ColumnFeatureScatterMapLocation);
			pos++;
			if (longitudeSpec != null) {
				SetFeatureInColumn(columns, pos, DataLayerResultFeatures.ColumnFeatureScatterMapLongitude);
				pos++;
			}
			if (labelSpec != null) {
				SetFeatureInColumn(columns, pos, DataLayerResultFeatures.ColumnFeatureScatterMapLabel);
				pos++;
			}
			if (HasVisibleMeasure(colorSpec)) {
				SetFeatureInColumn(columns, pos, DataLayerResultFeatures.ColumnFeatureScatterMapColor);
				pos++;
			}
			if (colorCategorySpec != null) {
				SetFeatureInColumn(columns, pos, DataLayerResultFeatures.ColumnFeatureScatterMapCategoryColor);
				pos++;
			}
			if (radiusSpec != null) {
				SetFeatureInColumn(columns, pos, DataLayerResultFeatures.ColumnFeatureScatterMapRadius);
				pos++;
			}
			return result;
		}

		/// <summary>
		/// True when at least one measure is not hidden; a null or empty list gives false.
		/// </summary>
		private static bool HasVisibleMeasure(List<MeasureColumnSpec> measures) {
			if (measures == null) {
				return false;
			}
			foreach (MeasureColumnSpec spec in measures) {
				if (!spec.IsHidden) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Positions past the end of the list are ignored, so a result with fewer columns than
		/// expected gets only the tags that fit.
		/// </summary>
		private static void SetFeatureInColumn(List<TableColumn> columns, int pos, string feature) {
			if (columns.Count <= pos) {
				return;
			}
			columns[pos].AddFeature(feature);
		}

		/// <summary>
		/// Returns the first measure whose IsHidden is false, or null for a null list or a list
		/// whose measures are all hidden.
		/// </summary>
		private static MeasureColumnSpec GetFirstVisibleMeasure(List<MeasureColumnSpec> measures) {
			if (measures == null) {
				return null;
			}
			foreach (MeasureColumnSpec spec in measures) {
				if (!spec.IsHidden) {
					return spec;
				}
			}
			return null;
		}

        /// <summary>
        /// Runs a second query for the measures behind fixed lines of type Data. It edits
        /// request.Widget in place and restores it in the success callback. The widget's viz spec
        /// is cleared first so the lower service gets a raw request. For XMLA, Measures and Rows of
        /// the built spec are cleared and refilled with only the fixed-line measures, and its
        /// Columns remain. For tabular data a new SummarizationSpec holds only the fixed-line
        /// values.
        /// </summary>
        private TaskHandle GetFixedLineFieldData(IDataLayerContext context, WidgetDataRequest request,
            DataLayerWidgetSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            TabularDataSpec tds = null;
            TabularDataSpec tdsClone = null;
            CategoryVisualizationDataSpec cvs = null;
            CategoryVisualizationDataSpec vdsClone = null;
            XmlaDataSpec xmlads = null;
            XmlaDataSpec xmladsClone = null;

            cvs = (CategoryVisualizationDataSpec) request.Widget.VisualizationDataSpec;
            // The clone is what gets put back on the widget afterwards; cvs itself is still read
            // below for the XMLA fixed lines.
            vdsClone = (CategoryVisualizationDataSpec) cvs.Clone();
            request.Widget.VisualizationDataSpec = null;

            // IsXmla is read from the widget's current DataSpec, and RestoreSpecOnWidget uses the
            // same property to choose which snapshot to restore.
            if (request.Widget.DataSpec.IsXmla) {
                XmlaDataSpec newSpec = GetXmlaSpecAndPrepare(cvs, request.Widget, errorHandler);
                // GetXmlaSpecAndPrepare has already reported the error, and the empty handle
                // starts nothing.
                if (newSpec == null) {
                    return new TaskHandle();
                }
                request.Widget.DataSpec = newSpec;
                xmlads = (XmlaDataSpec) request.Widget.DataSpec;
                // Snapshot taken after preparation but before the clears below;
                // RestoreSpecOnWidget puts this snapshot back.
                xmladsClone = (XmlaDataSpec) xmlads.Clone();
                xmlads.Measures.Clear();
                xmlads.Rows.Clear();
                // Only Data lines contribute, and the cast to FixedLineData relies on that line
                // type; other fixed-line types add no measure.
                for (int i = 0; i < cvs.FixedLines.Count; i++) {
                    IFixedLine line = cvs.FixedLines[i];
                    if (line.GetLineType() == DashboardChartLineType.Data) {
                        MeasureColumnSpec measureSpec = ((FixedLineData)line).DataField;
                        xmlads.Measures.Add(measureSpec.XmlaMeasure);
                    }
                }
            } else {
                tds = (TabularDataSpec) request.Widget.DataSpec;
                tdsClone = (TabularDataSpec) tds.Clone();
                // A fresh spec to which only the fixed-line values are added, with no rows or
                // columns.
                SummarizationSpec spec = new SummarizationSpec();
                for (int i = 0; i < vdsClone.FixedLines.Count; i++) {
                    IFixedLine line = vdsClone.FixedLines[i];
                    if (line.GetLineType() == DashboardChartLineType.Data) {
                        FixedLineData fixedLine = (FixedLineData) line;
                        spec.Values.Add(fixedLine.DataField.SummarizationField);
                    }
                }
                ((TabularDataSpec) request.Widget.DataSpec).SummarizationSpec = spec;
            }

            // Restoring happens before handler runs, because the caller's handler goes on to
            // PostProcessResult, which reads request.Widget.VisualizationDataSpec.
            return service.GetWidgetData(context, request, additionalDataTableResult =>
                {
                    RestoreSpecOnWidget(request, xmladsClone, tdsClone, vdsClone);
                    handler(additionalDataTableResult);
                },
                errorHandler);
        }

        /// <summary>
        /// Puts the snapshots back on the request's widget. Only one of xmladsClone and tdsClone is
        /// assigned in GetFixedLineFieldData, and the other stays null.
        /// </summary>
        private static void RestoreSpecOnWidget(WidgetDataRequest request, DataSpec xmladsClone, DataSpec tdsClone,
            CategoryVisualizationDataSpec vdsClone) {
            request.Widget.DataSpec = request.Widget.DataSpec.IsXmla ? xmladsClone : tdsClone;
            request.Widget.VisualizationDataSpec = vdsClone;
        }

        /// <summary>
        /// Works on a clone of the widget, so request.Widget keeps its VisualizationDataSpec for
        /// PostProcessResult. The clone's viz spec is cleared and its data spec rewritten. Tabular
        /// specs get a SummarizationSpec built from the viz spec, XMLA specs are replaced by a
        /// newly built XmlaDataSpec, and any other data spec is an error.
        /// </summary>
        private TaskHandle GetPivotData(IDataLayerContext context, WidgetDataRequest request,
            DataLayerWidgetSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            Widget widget = (Widget) request.Widget.Clone();
			VisualizationDataSpec vizDataSpec = widget.VisualizationDataSpec;
			widget.VisualizationDataSpec = null;
			// Non-pivot specs drop their expanded elements before translation; this edits the viz
			// spec taken from the cloned widget.
			if (!(vizDataSpec is PivotVisualizationDataSpec)) {
				vizDataSpec.RemoveExpandedElements();
			}
            WidgetDataRequest rawDataRequest;

			if (widget.DataSpec is TabularDataSpec tabularSpec) {
				SummarizationSpec summarizationSpec = GetSummarizationSpec(tabularSpec, vizDataSpec, widget.VisualizationSettings, errorHandler) ;
				// Null means a helper already reported the error through errorHandler, so no query
				// is started.
				if (summarizationSpec == null) {
				   return new TaskHandle();
				}
				// Convert viz + dataset spec to low level spec
				((TabularDataSpec) widget.DataSpec).SummarizationSpec = summarizationSpec ;
				// Grid settings left on a widget whose viz spec is not a grid are dropped before
				// the summarized request is sent.
				FixVisualizationSettings(widget, vizDataSpec);
           } else if (widget.DataSpec is XmlaDataSpec) {
				XmlaDataSpec xmlaSpec = GetXmlaSpecAndPrepare(vizDataSpec, widget, errorHandler) ;
				if (xmlaSpec == null) {
					return new TaskHandle();
				}
				widget.DataSpec = xmlaSpec ;
			} else {
				errorHandler(new ReportPlusError( "Unsupported data spec"));
				return new TaskHandle();
			}
            // CopyWithWidget builds the request that is actually sent, with the edited clone in
            // place of the original widget.
            rawDataRequest = request.CopyWithWidget(widget) ;
            return service.GetWidgetData(context, rawDataRequest, handler, errorHandler);
        }

		/// <summary>
		/// Builds an XmlaDataSpec from the viz spec and copies connection-level settings from the
		/// widget's existing spec: data source item, bindings, expiration, schema version and data
		/// filters. It also adds each dimension filter whose UniqueName is not already present.
		/// Returns null after reporting an error when the viz spec cannot be translated.
		/// </summary>
		private XmlaDataSpec GetXmlaSpecAndPrepare(VisualizationDataSpec vizDataSpec, Widget widget, DataLayerErrorBlock errorHandler) {
			XmlaDataSpec xmlaSpec = GetXmlaSpec(vizDataSpec, widget.VisualizationSettings, errorHandler);
			if (xmlaSpec == null) {
				return null;
			}
			xmlaSpec.DataSourceItem = widget.DataSpec.DataSourceItem;
			xmlaSpec.Bindings = widget.DataSpec.Bindings;
			xmlaSpec.Expiration = widget.DataSpec.Expiration;
			// SchemaVersion comes from widget.XmlaDataSpec; the other copied values come from
			// widget.DataSpec.
			xmlaSpec.SchemaVersion = widget.XmlaDataSpec.SchemaVersion;
			// The cast assumes widget.DataSpec is an XmlaDataSpec; both callers reach this only
			// after an XMLA check on widget.DataSpec.
			AddMissingXmlaElements(xmlaSpec.Filters, ((XmlaDataSpec) widget.DataSpec).Filters);
			xmlaSpec.DataFilters = ((XmlaDataSpec) widget.DataSpec).DataFilters;
			return xmlaSpec;
		}

		/// <summary>
		/// Only grid settings paired with a viz spec that is not a grid are changed; every other
		/// pairing is left as is.
		/// </summary>
		private void FixVisualizationSettings(Widget widget, VisualizationDataSpec vizDataSpec) {
			if (widget.VisualizationSettings is GridVisualizationSettings && !(vizDataSpec is GridVisualizationDataSpec)) {
				// Unusual case where Viz and DataSet types no longer match
				widget.VisualizationSettings = null;
			}
		}

        /// <summary>
        /// Asks for fields without summarization. Fields named by the grid's columns become
        /// visible, take the column's label and caption, and follow the column order. Every other
        /// field is appended after them, hidden. Example: fields A, B, C with grid columns C, A
        /// give the order C, A, B, with B hidden. Transposed specs reorder TransposedFields instead
        /// of Fields.
        /// </summary>
        private TaskHandle GetGridData(IDataLayerContext context, WidgetDataRequest request, DataLayerWidgetSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            Widget widget = (Widget) request.Widget.Clone();
            GridVisualizationDataSpec gridVizDataSpec = (GridVisualizationDataSpec) widget.VisualizationDataSpec;
			widget.VisualizationDataSpec = null; // Keep other settings in widget viz settings such as data limit
            WidgetDataRequest rawDataRequest;

			// Grids accept only tabular data; any other data spec is rejected below with an error.
			if (widget.DataSpec is TabularDataSpec tabularSpec) {
                tabularSpec.SummarizationSpec = null;
				HashSet<object> usedFields = new HashSet<object>();

                List<Field> startingFields = tabularSpec.IsTransposed ? tabularSpec.TransposedFields : tabularSpec.Fields;
                List<Field> newFields = new List<Field>();
				foreach (TabularColumnSpec tabularCol in gridVizDataSpec.Columns) {
					// Columns without a field name add nothing, and a column naming a field that
					// is not in the list adds nothing either.
					if (tabularCol.FieldName == null) {
						continue;
					}
					foreach (Field field in startingFields) {
						if (field.FieldName == tabularCol.FieldName) {
							field.IsHidden = false;
							field.FieldLabel = tabularCol.Label;
							field.UserCaption = tabularCol.UserCaption;
							newFields.Add(field);
							// Recorded by name so the second pass can skip fields already placed.
							usedFields.Add(field.FieldName);
							break;
						}
					}
				}
                // The second pass appends the remaining fields in their original relative order,
                // hidden, so no field is lost from the list.
                foreach (Field field in startingFields) {
					if (usedFields.Contains(field.FieldName)) {
						continue;
					}
					field.IsHidden = true;
					newFields.Add(field);
                }
                if (tabularSpec.IsTransposed) {
                    tabularSpec.TransposedFields = newFields ;
                } else {
                    tabularSpec.Fields = newFields ;
                }
			} else {
				errorHandler(new ReportPlusError( "Only tabular data spec can be used with Grid Viz, use Pivot instead"));
				return new TaskHandle();
			}
            rawDataRequest = request.CopyWithWidget(widget) ;
            return service.GetWidgetData(context, rawDataRequest, handler, errorHandler);
        }

        /// <summary>
        /// Applies the same field reordering as GetGridData, but only one field is visible. The
        /// field named by UrlColumn goes first, visible, and every other field follows hidden. With
        /// no UrlColumn, or a name matching no field, every field ends up hidden.
        /// </summary>
        private TaskHandle GetAssetData(IDataLayerContext context, WidgetDataRequest request, DataLayerWidgetSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            Widget widget = (Widget) request.Widget.Clone();
            AssetVisualizationDataSpec assetVizDataSpec = (AssetVisualizationDataSpec) widget.VisualizationDataSpec;
			widget.VisualizationDataSpec = null; // Keep other settings in widget viz settings such as data limit
            WidgetDataRequest rawDataRequest;

			if (widget.DataSpec is TabularDataSpec tabularSpec) {
                tabularSpec.SummarizationSpec = null;
				HashSet<object> addedFields = new HashSet<object>();

                List<Field> startingFields = tabularSpec.IsTransposed ? tabularSpec.TransposedFields : tabularSpec.Fields;
                List<Field> newFields = new List<Field>();
				// A missing UrlColumn leaves assetField null, which skips the first pass.
				string assetField = assetVizDataSpec.UrlColumn == null ? null : assetVizDataSpec.UrlColumn.FieldName ;
				if (assetField != null) {
					foreach (Field field in startingFields) {
						if (field.FieldName == assetField) {
							field.IsHidden = false;
							newFields.Add(field);
							addedFields.Add(field.FieldName);
							break;
						}
					}
				}
                foreach (Field field in startingFields) {
					if (addedFields.Contains(field.FieldName)) {
						continue;
					}
					field.IsHidden = true;
					newFields.Add(field);
                }
                if (tabularSpec.IsTransposed) {
                    tabularSpec.TransposedFields = newFields ;
                } else {
                    tabularSpec.Fields = newFields ;
                }
			} else {
				errorHandler(new ReportPlusError( "Only tabular data spec can be used with Asset Viz"));
				return new TaskHandle();
			}
            rawDataRequest = request.CopyWithWidget(widget) ;
            return service.GetWidgetData(context, rawDataRequest, handler, errorHandler);
        }

        /// <summary>
        /// Translates a tabular viz spec into the SummarizationSpec that the lower service groups
        /// by. Dimensions go to Rows or Columns, measures to Values, and grand-total flags are set
        /// per type. Each Add helper returns false after reporting an error, and the retVal
        /// &amp;&amp; chain calls no further helper after a failure. So only the first problem is
        /// reported, and null is returned. Tree maps and funnels may also edit tabularSpec's
        /// fields.
        /// </summary>
        private static SummarizationSpec GetSummarizationSpec(TabularDataSpec tabularSpec, VisualizationDataSpec vizDataSpec, VisualizationSettings vizSettings, DataLayerErrorBlock errorHandler) {
            SummarizationSpec summarizationSpec = new SummarizationSpec();
            bool retVal = true ;
            // Rows and ad hoc settings are set here for any hierarchy spec except tree maps, which
            // build their rows below. A spec matching this test still continues into the
            // type-specific branch.
            if (vizDataSpec is HierarchyVisualizationDataSpec && !(vizDataSpec is TreeMapVisualizationDataSpec)) {
                HierarchyVisualizationDataSpec hierarchyViz = (HierarchyVisualizationDataSpec) vizDataSpec;
                summarizationSpec.AdHocFields = hierarchyViz.AdHocFields ;
                summarizationSpec.AdHocExpandedElements = hierarchyViz.AdHocExpandedElements ;
                retVal = retVal && AddAllSummarizationFields(summarizationSpec.Rows, hierarchyViz.Rows, errorHandler);
				if (!retVal) {
					return null;
				}
            }
            if (vizDataSpec is PivotVisualizationDataSpec) {
                PivotVisualizationDataSpec pivotViz = (PivotVisualizationDataSpec) vizDataSpec;
                retVal = retVal && AddAllSummarizationFields(summarizationSpec.Columns, pivotViz.Columns, errorHandler);
                retVal = retVal && AddAllSummarizationValues(summarizationSpec.Values, pivotViz.Values, errorHandler);
				// One flag drives both totals: ShowGrandTotals off hides the row and the column
				// total together.
				bool hideGrandTotal = !pivotViz.ShowGrandTotals ;
				summarizationSpec.HideGrandTotalCol = hideGrandTotal;
				summarizationSpec.HideGrandTotalRow = hideGrandTotal;
            } else if (vizDataSpec is CategoryVisualizationDataSpec) {
                CategoryVisualizationDataSpec trendViz = (CategoryVisualizationDataSpec) vizDataSpec;
                retVal = retVal && AddSummarizationField(summarizationSpec.Columns, trendViz.Category, errorHandler);
                retVal = retVal && AddAllSummarizationValues(summarizationSpec.Values, trendViz.Values, errorHandler);
				// Chart settings ask for both totals, marked with OptionalTotals; other settings
				// leave the spec's default total flags.
				if (vizSettings is ChartVisualizationSettings) {
					summarizationSpec.HideGrandTotalCol = false ;
					summarizationSpec.HideGrandTotalRow = false;
					summarizationSpec.OptionalTotals = true ;
				}
            } else if (vizDataSpec is SingleValueCategoryVisualizationDataSpec) {
                SingleValueCategoryVisualizationDataSpec singleValueViz = (SingleValueCategoryVisualizationDataSpec) vizDataSpec;
                retVal = retVal && AddSummarizationField(summarizationSpec.Columns, singleValueViz.Category, errorHandler);
                retVal = retVal && AddSummarizationValue(summarizationSpec.Values, singleValueViz.Value, errorHandler);
			} else if (vizDataSpec is TreeMapVisualizationDataSpec) {
				TreeMapVisualizationDataSpec treeMapVizSpec = (TreeMapVisualizationDataSpec) vizDataSpec;
				bool dateTreeMap = DashboardModelUtils.IsDateBasedTreeMap(treeMapVizSpec);
				// Depth is the number of leading labels that go to Rows; the next label, if any,
				// goes to Columns. GetTreeMapHierarchyDepth computes and caps it.
				int hierarchyDepth = GetTreeMapHierarchyDepth(treeMapVizSpec.Labels);
				int colCount = treeMapVizSpec.Labels.Count;
                bool lastDrilledDown = false;
				
				// Example: three labels with the first two drilled down give depth 2, which equals
				// 3 - 1. labels[1] is drilled down, so depth becomes 3, all three labels become
				// rows, and no label remains for Columns.
				if (hierarchyDepth == colCount - 1 && !dateTreeMap && DashboardModelUtils.IsDrilledDown(treeMapVizSpec.Labels[hierarchyDepth - 1])) {
					// In this specific case extend the depth
					// To fake a drill down to create the next level.
					// We need to include an extra adhoc set in the DataModel
                    lastDrilledDown = true;
                    hierarchyDepth++;
				}
				// AdHocFields gets the level count, the same number of labels added to Rows below.
				summarizationSpec.AdHocFields = hierarchyDepth;
				for (int i = 0; i < hierarchyDepth; i++) {
					retVal = retVal && AddSummarizationField(summarizationSpec.Rows, treeMapVizSpec.Labels[i], errorHandler);
				}
				// Example: a single drilled-down label gives depth 1, and the extension test fails
				// because 1 is not 0. So that label's first drill-down element becomes a filter
				// here.
				if (hierarchyDepth > 0 && !dateTreeMap && !lastDrilledDown) {
					// Last level could be drilled down, if that's the case apply it as filter
					// the rest of the hierarchy is generated from AdHocFields
					ApplyDrillDownElement(tabularSpec, treeMapVizSpec.Labels[hierarchyDepth - 1], summarizationSpec.Rows[hierarchyDepth - 1]) ;
				}
                // Date tree maps take their Columns entry from a generated date field one
                // aggregation step finer than the drilled one, not from a second label.
                if(dateTreeMap) {
                    AddDateTreeMapDetails(tabularSpec, summarizationSpec.Columns, treeMapVizSpec.Labels[0]);
                } else if (colCount > hierarchyDepth) {
					retVal = retVal && AddSummarizationField(summarizationSpec.Columns, treeMapVizSpec.Labels[hierarchyDepth], errorHandler);
                }
				retVal = retVal && AddSummarizationValue(summarizationSpec.Values, treeMapVizSpec.Value, errorHandler);
				if (retVal && summarizationSpec.Values.Count > 0) {
					// This is reached only when retVal is true and the treemap Value list added
					// at least one value.
					summarizationSpec.Values[0].Sorting = DashboardSortingType.Desc;
				}
				// Tree maps always keep both grand totals.
				summarizationSpec.HideGrandTotalCol = false;
				summarizationSpec.HideGrandTotalRow = false;
            } else if (vizDataSpec is ChoroplethMapVisualizationDataSpec) {
                ChoroplethMapVisualizationDataSpec choroplethMapViz = (ChoroplethMapVisualizationDataSpec) vizDataSpec;
				retVal = retVal && AddSummarizationValue(summarizationSpec.Values, choroplethMapViz.Value, errorHandler);
				retVal = retVal && AddSummarizationField(summarizationSpec.Columns, choroplethMapViz.MapColor, errorHandler);
				// The row total is always hidden, and the column total is shown only when a
				// MapColor dimension adds columns.
				summarizationSpec.HideGrandTotalRow = true ;
				summarizationSpec.HideGrandTotalCol = (choroplethMapViz.MapColor == null) ;
            } else if (vizDataSpec is ScatterMapVisualizationDataSpec) {
                ScatterMapVisualizationDataSpec scatterMapViz = (ScatterMapVisualizationDataSpec) vizDataSpec;
				// Rows are added in the order PostProcessScatterMapResult expects: location,
				// longitude, label, then color category. The color value and the radius go to
				// Values.
				retVal = retVal && AddSummarizationField(summarizationSpec.Rows, scatterMapViz.Location, errorHandler);
				if(!scatterMapViz.IsSingleLocationField) {
					retVal = retVal && AddSummarizationField(summarizationSpec.Rows, scatterMapViz.Longitude, errorHandler);
				}
				retVal = retVal && AddSummarizationField(summarizationSpec.Rows, scatterMapViz.Label, errorHandler);
				if(scatterMapViz.IsColorByValue) {
					retVal = retVal && AddSummarizationValue(summarizationSpec.Values, scatterMapViz.MapColor, errorHandler);
				} else {
					retVal = retVal && AddSummarizationField(summarizationSpec.Rows, scatterMapViz.MapColorCategory, errorHandler);
				}
				retVal = retVal && AddSummarizationValue(summarizationSpec.Values, scatterMapViz.Radius, errorHandler);
				summarizationSpec.HideGrandTotalRow = true ;
				summarizationSpec.HideGrandTotalCol = true ;
            } else if(vizDataSpec is SingleValueLabelsVisualizationDataSpec) {
            	SingleValueLabelsVisualizationDataSpec singleValueLabelsViz = (SingleValueLabelsVisualizationDataSpec) vizDataSpec;
                retVal = retVal && AddSummarizationValue(summarizationSpec.Values, singleValueLabelsViz.Value, errorHandler);
                // Called after the value is added because ForceFunnelSorting sorts the first
                // visible entry of summarizationSpec.Values.
                ForceFunnelSorting(singleValueLabelsViz, vizSettings, tabularSpec, summarizationSpec) ;
            } else if(vizDataSpec is SingleGaugeVisualizationDataSpec) {
            	SingleGaugeVisualizationDataSpec singleGaugeViz = (SingleGaugeVisualizationDataSpec) vizDataSpec;
                retVal = retVal && AddSummarizationValue(summarizationSpec.Values, singleGaugeViz.Value, errorHandler);
                retVal = retVal && AddSummarizationField(summarizationSpec.Rows, singleGaugeViz.Label, errorHandler);
            } else if(vizDataSpec is SingleValueVisualizationDataSpec) {
                SingleValueVisualizationDataSpec singleValueViz = (SingleValueVisualizationDataSpec) vizDataSpec;
                retVal = retVal && AddSummarizationValue(summarizationSpec.Values, singleValueViz.Value, errorHandler);
            } else if(vizDataSpec is ScatterVisualizationDataSpec) {
                ScatterVisualizationDataSpec scatterViz = (ScatterVisualizationDataSpec) vizDataSpec;
                retVal = retVal && AddSummarizationField(summarizationSpec.Columns, scatterViz.Category, errorHandler);
                retVal = retVal && AddSummarizationValue(summarizationSpec.Values, scatterViz.XAxis, errorHandler);
                retVal = retVal && AddSummarizationValue(summarizationSpec.Values, scatterViz.YAxis, errorHandler);
                // Bubble specs add the radius as a third value after X and Y.
                if (scatterViz is BubbleVisualizationDataSpec) {
                	BubbleVisualizationDataSpec bubbleViz = (BubbleVisualizationDataSpec) scatterViz;
                    retVal = retVal && AddSummarizationValue(summarizationSpec.Values, bubbleViz.Radius, errorHandler);
                }
            } else if(vizDataSpec is CompositeChartVisualizationDataSpec) {
            	CompositeChartVisualizationDataSpec compositeChartViz = (CompositeChartVisualizationDataSpec) vizDataSpec;
                // Composite charts add every measure of both charts, Chart1's first.
                retVal = retVal && AddAllSummarizationValues(summarizationSpec.Values, compositeChartViz.Chart1, errorHandler);
                retVal = retVal && AddAllSummarizationValues(summarizationSpec.Values, compositeChartViz.Chart2, errorHandler);
            } else if(vizDataSpec is FinancialVisualizationDataSpec) {
            	FinancialVisualizationDataSpec financialViz = (FinancialVisualizationDataSpec) vizDataSpec;
                retVal = retVal && AddSummarizationValue(summarizationSpec.Values, financialViz.Open, errorHandler);
                retVal = retVal && AddSummarizationValue(summarizationSpec.Values, financialViz.High, errorHandler);
                retVal = retVal && AddSummarizationValue(summarizationSpec.Values, financialViz.Low, errorHandler);
                retVal = retVal && AddSummarizationValue(summarizationSpec.Values, financialViz.Close, errorHandler);
            } else if(vizDataSpec is LinearGaugeVisualizationDataSpec) {
            	LinearGaugeVisualizationDataSpec linear = (LinearGaugeVisualizationDataSpec) vizDataSpec;
            	retVal = retVal && AddSummarizationValue(summarizationSpec.Values, linear.Value, errorHandler);
            	retVal = retVal && AddSummarizationValue(summarizationSpec.Values, linear.Target, errorHandler);
			} else {
				// Any viz type not listed above is reported as unsupported and yields null.
				retVal = false;
				errorHandler(new ReportPlusError( "Visualization not supported"));
            }
            if (!retVal) {
                return null ;
            }
            return summarizationSpec;
        }

        /// <summary>
        /// Adds a calculated copy of the date field named _rv_treemap_date, whose expression
        /// references the original field. It then groups by that copy as a column at the next date
        /// aggregation after the drilled one. The copy's own name keeps the Columns entry separate
        /// from the original date field, which is already in Rows. Nothing is added when the field
        /// is not found or is already at its last aggregation.
        /// </summary>
        private static void AddDateTreeMapDetails(TabularDataSpec dataSpec, List<SummarizationDimensionField> columns, DimensionColumnSpec dateSpec) {
            List<Field> fields = DashboardModelUtils.GetActiveFields(dataSpec);
            SummarizationDateField summarizationField = (SummarizationDateField) dateSpec.SummarizationField;
            Field field = DashboardModelUtils.GetField(fields, summarizationField.FieldName);
            if (field == null) {
                return;
            }
            DashboardDateAggregationType currentAgg = dateSpec.GetDrilledDownDateAggregation();
            // The last aggregation is Minute for DateTime and Time fields and Day for every other
            // type, so no finer column can be made.
            if (IsLastDateAggregation(field.FieldType, currentAgg)) {
                return ; // it's drilled down to the maximum date aggregation of the field's type
            }
            Field tempDateField = new Field(field);
            tempDateField.IsCalculated = true;
            tempDateField.FieldName = "_rv_treemap_date";
            // The expression is the original field name in square brackets, so the copy reads the
            // same values.
            tempDateField.Expression = "[" + field.FieldName + "]";
            if (dataSpec.IsTransposed) {
                dataSpec.TransposedFields.Add(tempDateField);
            } else {
                dataSpec.Fields.Add(tempDateField);    
            }

            SummarizationDateField tempDateSummField = new SummarizationDateField(summarizationField);
            tempDateSummField.FieldName = tempDateField.FieldName;
            // The field supplies the aggregation that follows currentAgg.
            tempDateSummField.DateAggregationType = tempDateField.GetNextDateAggregation(currentAgg) ;
            // The new column starts with an empty drill-down list.
            tempDateSummField.DrillDownElements = new List<string>();
            columns.Add(tempDateSummField);
        }

        private static bool IsLastDateAggregation(DashboardDataType type, DashboardDateAggregationType agg) {
            switch (type) {
                case DashboardDataType.DateTime:
                case DashboardDataType.Time:
                    return agg == DashboardDateAggregationType.Minute ;
                default:
                    return agg == DashboardDateAggregationType.Day ;
            }
        }

		/// <summary>
		/// Counts leading labels that are drilled down and stops at the first that is not. A label
		/// counts via summarization drill-down elements, or via XMLA drill-down members when it has
		/// no summarization field. The result is that count plus one, kept between 1 and length -
		/// 1. Examples: three labels with one drilled give min(2, 2) = 2, three with none give 1,
		/// two both drilled give min(1, 3) = 1. An empty list gives 0, and a single label always
		/// gives 1.
		/// </summary>
		private static int GetTreeMapHierarchyDepth(List<DimensionColumnSpec> cols) {
			int length = cols.Count ;
			if (length == 0) {
				return 0;
			}
			int retVal = 0 ;
			for (int i = 0; i < length; i++) {
				DimensionColumnSpec colSpec = cols[i];
				bool isDrilledDown = false;
				if (colSpec.SummarizationField != null) {
					isDrilledDown = colSpec.SummarizationField.DrillDownElements != null && colSpec.SummarizationField.DrillDownElements.Count > 0;
				} else if (colSpec.XmlaElement != null) {
					isDrilledDown = colSpec.XmlaElement.DrillDownMembers != null && colSpec.XmlaElement.DrillDownMembers.Count > 0;
				}
				if (!isDrilledDown) {
					break;
				}
				retVal++ ;
			}
			if (retVal <= 0) {
				return 1;
			}
			return System.Math.Max(1, System.Math.Min(length - 1, retVal + 1));
		}

		/// <summary>
		/// Turns the column's first drill-down element into a selected-values filter on the
		/// matching active field, replacing that field's filter, then removes the element from the
		/// list. Later elements stay. Nothing happens when the list is empty or no field matches.
		/// </summary>
		private static void ApplyDrillDownElement(TabularDataSpec tabularSpec, DimensionColumnSpec colSpec, SummarizationDimensionField summField) {
			List<string> drillDownElements = colSpec.SummarizationField.DrillDownElements;
			if (drillDownElements == null || drillDownElements.Count == 0) {
				return;
			}
			Field field = DashboardModelUtils.GetField(DashboardModelUtils.GetActiveFields(tabularSpec), summField.FieldName);
			if (field == null) {
				return;
			}
			Filter filter = DashboardModelUtils.CreateDefaultFilter(field);
			filter.FilterType = DashboardFilterEnumType.SelectedValues;
			string drillDownValue = drillDownElements[0];
			FilterValue fv = new FilterValue();
			fv.Value = drillDownValue;
			fv.Name = drillDownValue;
			filter.SelectedValues.Add(fv);
			field.Filter = filter;
			colSpec.SummarizationField.DrillDownElements.RemoveAt(0);
		}

		/// <summary>
		/// Only for funnel charts: fields used as summarization rows lose their own sorting, and
		/// the first visible value is sorted descending.
		/// </summary>
		private static void ForceFunnelSorting(SingleValueLabelsVisualizationDataSpec vizSpec, VisualizationSettings vizSettings, TabularDataSpec dataSpec, SummarizationSpec summarizationSpec) {
			if (vizSettings is ChartVisualizationSettings && (((ChartVisualizationSettings) vizSettings).ChartType == DashboardChartType.Funnel)) {
				List<Field> fields = dataSpec.IsTransposed ? dataSpec.TransposedFields : dataSpec.Fields;
				foreach (SummarizationDimensionField col in summarizationSpec.Rows) {
					Field field = DashboardModelUtils.GetField(fields, col.FieldName);
					if (field != null) {
						field.Sorting = DashboardSortingType.None;
					}
				}
				List<SummarizationValueField> values = DashboardModelUtils.GetVisibleValues(summarizationSpec.Values);
				if(values.Count > 0) {
					values[0].Sorting = DashboardSortingType.Desc;
				}
			}
		}

        /// <summary>
        /// XMLA counterpart of GetSummarizationSpec. It builds a new XmlaDataSpec holding only the
        /// rows, columns and measures mapped from the viz spec, with ShowGrandTotals set per type.
        /// Data source, bindings and filters are not set here; GetXmlaSpecAndPrepare copies them. A
        /// failure stops the chain and returns null after one reported error.
        /// </summary>
        private static XmlaDataSpec GetXmlaSpec(VisualizationDataSpec vizDataSpec, VisualizationSettings vizSettings, DataLayerErrorBlock errorHandler) {
            XmlaDataSpec xmlaDataSpec = new XmlaDataSpec();
            bool retVal = true ;
            if (vizDataSpec is HierarchyVisualizationDataSpec && !(vizDataSpec is TreeMapVisualizationDataSpec)) {
                HierarchyVisualizationDataSpec hierarchyViz = (HierarchyVisualizationDataSpec) vizDataSpec;
                retVal = retVal && AddAllXmlaDimensionElements(xmlaDataSpec.Rows, hierarchyViz.Rows, errorHandler);
				if (!retVal) {
					return null;
				}
            }
            if (vizDataSpec is PivotVisualizationDataSpec) {
                PivotVisualizationDataSpec pivotViz = (PivotVisualizationDataSpec) vizDataSpec;
                retVal = retVal && AddAllXmlaDimensionElements(xmlaDataSpec.Columns, pivotViz.Columns, errorHandler);
                retVal = retVal && AddAllXmlaMeasures(xmlaDataSpec.Measures, pivotViz.Values, errorHandler);
                xmlaDataSpec.ShowGrandTotals = pivotViz.ShowGrandTotals;
            } else if (vizDataSpec is CategoryVisualizationDataSpec) {
                CategoryVisualizationDataSpec trendViz = (CategoryVisualizationDataSpec) vizDataSpec;
                retVal = retVal && AddXmlaDimensionElement(xmlaDataSpec.Columns, trendViz.Category, errorHandler);
                retVal = retVal && AddAllXmlaMeasures(xmlaDataSpec.Measures, trendViz.Values, errorHandler);
                xmlaDataSpec.ShowGrandTotals = true;
                xmlaDataSpec.OptionalTotals = true;
            } else if (vizDataSpec is SingleValueCategoryVisualizationDataSpec) {
                SingleValueCategoryVisualizationDataSpec singleValueViz = (SingleValueCategoryVisualizationDataSpec) vizDataSpec;
                retVal = retVal && AddXmlaDimensionElement(xmlaDataSpec.Columns, singleValueViz.Category, errorHandler);
                retVal = retVal && AddXmlaMeasure(xmlaDataSpec.Measures, singleValueViz.Value, errorHandler);
			} else if (vizDataSpec is TreeMapVisualizationDataSpec) {
				// XMLA tree maps use at most two labels, the first as Rows and the second as
				// Columns. No drill-down depth is computed here.
				TreeMapVisualizationDataSpec treeMapSpec = (TreeMapVisualizationDataSpec) vizDataSpec;
				int labelsCount = treeMapSpec.Labels.Count;
				if (labelsCount > 0) {
					retVal = retVal && AddXmlaDimensionElement(xmlaDataSpec.Rows, treeMapSpec.Labels[0], errorHandler);
				}
				if (labelsCount > 1) {
					retVal = retVal && AddXmlaDimensionElement(xmlaDataSpec.Columns, treeMapSpec.Labels[1], errorHandler);
				}
				retVal = retVal && AddXmlaMeasure(xmlaDataSpec.Measures, treeMapSpec.Value, errorHandler);
				xmlaDataSpec.ShowGrandTotals = true;
            } else if (vizDataSpec is ChoroplethMapVisualizationDataSpec) {
                ChoroplethMapVisualizationDataSpec mapSpec = (ChoroplethMapVisualizationDataSpec) vizDataSpec;
				retVal = retVal && AddXmlaDimensionElement(xmlaDataSpec.Columns, mapSpec.MapColor, errorHandler);
                retVal = retVal && AddXmlaMeasure(xmlaDataSpec.Measures, mapSpec.Value, errorHandler);
				// Grand totals are shown only when a map color dimension provides columns.
				xmlaDataSpec.ShowGrandTotals = (mapSpec.MapColor != null);
            } else if (vizDataSpec is ScatterMapVisualizationDataSpec) {
                ScatterMapVisualizationDataSpec mapSpec = (ScatterMapVisualizationDataSpec) vizDataSpec;
				retVal = retVal && AddXmlaDimensionElement(xmlaDataSpec.Rows, mapSpec.Location, errorHandler);
				if (!mapSpec.IsSingleLocationField) {
					retVal = retVal && AddXmlaDimensionElement(xmlaDataSpec.Rows, mapSpec.Longitude, errorHandler);
				}
				retVal = retVal && AddXmlaDimensionElement(xmlaDataSpec.Rows, mapSpec.Label, errorHandler);
				// Same element order as the tabular scatter map: location, longitude, label and
				// category in Rows, then color value and radius in Measures.
				if (mapSpec.IsColorByValue) {
					retVal = retVal && AddXmlaMeasure(xmlaDataSpec.Measures, mapSpec.MapColor, errorHandler);
				} else {
					retVal = retVal && AddXmlaDimensionElement(xmlaDataSpec.Rows, mapSpec.MapColorCategory, errorHandler);
				}
				retVal = retVal && AddXmlaMeasure(xmlaDataSpec.Measures, mapSpec.Radius, errorHandler);
				xmlaDataSpec.ShowGrandTotals = false;
            } else if(vizDataSpec is SingleValueLabelsVisualizationDataSpec) {
            	SingleValueLabelsVisualizationDataSpec singleValueLabelsViz = (SingleValueLabelsVisualizationDataSpec) vizDataSpec;
                retVal = retVal && AddXmlaMeasure(xmlaDataSpec.Measures, singleValueLabelsViz.Value, errorHandler);
                ForceXmlaFunnelSorting(singleValueLabelsViz, vizSettings, xmlaDataSpec) ;
            } else if(vizDataSpec is SingleGaugeVisualizationDataSpec) {
            	SingleGaugeVisualizationDataSpec singleGaugeViz = (SingleGaugeVisualizationDataSpec) vizDataSpec;
                retVal = retVal && AddXmlaDimensionElement(xmlaDataSpec.Rows, singleGaugeViz.Label, errorHandler);
                retVal = retVal && AddXmlaMeasure(xmlaDataSpec.Measures, singleGaugeViz.Value, errorHandler);
            } else if(vizDataSpec is SingleValueVisualizationDataSpec) {
                SingleValueVisualizationDataSpec singleValueViz = (SingleValueVisualizationDataSpec) vizDataSpec;
                retVal = retVal && AddXmlaMeasure(xmlaDataSpec.Measures, singleValueViz.Value, errorHandler);
            } else if(vizDataSpec is ScatterVisualizationDataSpec) {
                ScatterVisualizationDataSpec scatterViz = (ScatterVisualizationDataSpec) vizDataSpec;
                retVal = retVal && AddXmlaDimensionElement(xmlaDataSpec.Columns, scatterViz.Category, errorHandler);
                retVal = retVal && AddXmlaMeasure(xmlaDataSpec.Measures, scatterViz.XAxis, errorHandler);
                retVal = retVal && AddXmlaMeasure(xmlaDataSpec.Measures, scatterViz.YAxis, errorHandler);
                if (scatterViz is BubbleVisualizationDataSpec) {
                	BubbleVisualizationDataSpec bubbleViz = (BubbleVisualizationDataSpec) scatterViz;
                    retVal = retVal && AddXmlaMeasure(xmlaDataSpec.Measures, bubbleViz.Radius, errorHandler);
                }
            } else if(vizDataSpec is CompositeChartVisualizationDataSpec) {
            	CompositeChartVisualizationDataSpec compositeChartViz = (CompositeChartVisualizationDataSpec) vizDataSpec;
                retVal = retVal && AddAllXmlaMeasures(xmlaDataSpec.Measures, compositeChartViz.Chart1, errorHandler);
                retVal = retVal && AddAllXmlaMeasures(xmlaDataSpec.Measures, compositeChartViz.Chart2, errorHandler);
            } else if(vizDataSpec is FinancialVisualizationDataSpec) {
            	FinancialVisualizationDataSpec financialViz = (FinancialVisualizationDataSpec) vizDataSpec;
                retVal = retVal && AddXmlaMeasure(xmlaDataSpec.Measures, financialViz.Open, errorHandler);
                retVal = retVal && AddXmlaMeasure(xmlaDataSpec.Measures, financialViz.High, errorHandler);
                retVal = retVal && AddXmlaMeasure(xmlaDataSpec.Measures, financialViz.Low, errorHandler);
                retVal = retVal && AddXmlaMeasure(xmlaDataSpec.Measures, financialViz.Close, errorHandler);
            } else if(vizDataSpec is LinearGaugeVisualizationDataSpec) {
            	LinearGaugeVisualizationDataSpec linear = (LinearGaugeVisualizationDataSpec) vizDataSpec;
            	retVal = retVal && AddXmlaMeasure(xmlaDataSpec.Measures, linear.Value, errorHandler);
            	retVal = retVal && AddXmlaMeasure(xmlaDataSpec.Measures, linear.Target, errorHandler);
			} else {
				retVal = false;
				errorHandler(new ReportPlusError( "Visualization not supported"));
            }
            if (!retVal) {
                return null ;
            }
            return xmlaDataSpec;
        }

		/// <summary>
		/// For funnel charts with at least one row dimension, the first row is sorted descending
		/// and not by its label.
		/// </summary>
		private static void ForceXmlaFunnelSorting(SingleValueLabelsVisualizationDataSpec vizSpec, VisualizationSettings vizSettings, XmlaDataSpec xmlaSpec) {
			if (vizSettings is ChartVisualizationSettings && (((ChartVisualizationSettings) vizSettings).ChartType == DashboardChartType.Funnel)
				&& xmlaSpec.Rows.Count > 0) {
				XmlaDimensionElement firstDimension = xmlaSpec.Rows[0];
				firstDimension.Sorting = DashboardSortingType.Desc;
				firstDimension.FieldSortingByLabel = false ;
			}
		}

		/// <summary>
		/// Adds each column's summarization field in order. The first column without one reports an
		/// error and returns false, and fields added before it stay in target.
		/// </summary>
		private static bool AddAllSummarizationFields(List<SummarizationDimensionField> target, List<DimensionColumnSpec> source, DataLayerErrorBlock errorHandler) {
			foreach (DimensionColumnSpec dc in source) {
				SummarizationDimensionField summ = dc.SummarizationField;
				if (summ == null) {
					errorHandler(new ReportPlusError( "Summarization Field expected"));
					return false ;
				}
				target.Add(summ);
			}
			return true ;
        }
		/// <summary>
		/// A null column is allowed and adds nothing, so a missing optional role such as label or
		/// category does not fail. A column that exists but lacks a summarization field is an
		/// error.
		/// </summary>
		private static bool AddSummarizationField(List<SummarizationDimensionField> target, DimensionColumnSpec dc, DataLayerErrorBlock errorHandler) {
			if (dc == null) {
				return true ;
			}
			SummarizationDimensionField summ = dc.SummarizationField;
			if (summ == null) {
				errorHandler(new ReportPlusError( "Summarization Field expected"));
				return false ;
			}
			target.Add(summ);
			return true ;
        }
		/// <summary>
		/// Adds every measure's summarization value in order and stops at the first missing one
		/// with an error; values added before it stay in target.
		/// </summary>
		private static bool AddAllSummarizationValues(List<SummarizationValueField> target, List<MeasureColumnSpec> source, DataLayerErrorBlock errorHandler) {
			foreach (MeasureColumnSpec mc in source) {
				SummarizationValueField summ = mc.SummarizationField;
				if (summ == null) {
					errorHandler(new ReportPlusError( "Summarization Value expected"));
					return false ;
				}
				target.Add(summ);
			}
			return true ;
        }
		/// <summary>
		/// Adds every hidden measure plus only the first visible one, and later visible measures
		/// are skipped. Example: hidden h1, visible v1, visible v2, hidden h2 adds h1, v1 and h2. A
		/// null or empty list adds nothing and succeeds.
		/// </summary>
		private static bool AddSummarizationValue(List<SummarizationValueField> target, List<MeasureColumnSpec> measures, DataLayerErrorBlock errorHandler) {
			if (measures == null || measures.Count == 0) {
				return true;
			}
			int measuresCount = measures.Count ;
			bool foundVisible = false;
			for (int i = 0; i < measuresCount; i++) {
				MeasureColumnSpec mc = measures[i];
				if (!mc.IsHidden) {
					if (foundVisible) {
						continue ;
					}
					foundVisible = true ;
				}
				SummarizationValueField summ = mc.SummarizationField;
				if (summ == null) {
					errorHandler(new ReportPlusError("Summarization Value expected"));
					return false;
				}
				target.Add(summ);
			}
			return true;
        }
		/// <summary>
		/// Adds each column's XMLA element in order and stops at the first missing one with an
		/// error.
		/// </summary>
		private static bool AddAllXmlaDimensionElements(List<XmlaDimensionElement> target, List<DimensionColumnSpec> source, DataLayerErrorBlock errorHandler) {
			foreach (DimensionColumnSpec dc in source) {
				XmlaDimensionElement elem = dc.XmlaElement;
				if (elem == null) {
					errorHandler(new ReportPlusError("XmlaDimensionElement expected"));
					return false ;
				}
				target.Add(elem);
			}
			return true ;
        }
		/// <summary>
		/// Like AddSummarizationField: a null column adds nothing and succeeds, and a column
		/// without an XMLA element is an error.
		/// </summary>
		private static bool AddXmlaDimensionElement(List<XmlaDimensionElement> target, DimensionColumnSpec dc, DataLayerErrorBlock errorHandler) {
			if (dc == null) {
				return true ;
			}
			XmlaDimensionElement elem = dc.XmlaElement;
			if (elem == null) {
				errorHandler(new ReportPlusError("XmlaDimensionElement expected"));
				return false ;
			}
			target.Add(elem);
			return true ;
        }

		/// <summary>
		/// Appends each source element whose UniqueName is not yet found in target. The check runs
		/// against target as it grows, so a UniqueName repeated in source is added once.
		/// </summary>
		private static void AddMissingXmlaElements(List<XmlaDimensionElement> target, List<XmlaDimensionElement> source) {
			foreach (XmlaDimensionElement el in source) {
				if (DashboardModelUtils.GetXmlaElement(target, el.UniqueName) == null) {
					target.Add(el);
				}
			}
		}

		/// <summary>
		/// Adds each measure's XMLA measure in order and stops at the first missing one with an
		/// error.
		/// </summary>
		private static bool AddAllXmlaMeasures(List<XmlaMeasure> target, List<MeasureColumnSpec> source, DataLayerErrorBlock errorHandler) {
			foreach (MeasureColumnSpec mc in source) {
				XmlaMeasure measure = mc.XmlaMeasure;
				if (measure == null) {
					errorHandler(new ReportPlusError("XmlaMeasure expected"));
					return false ;
				}
				target.Add(measure);
			}
			return true ;
        }
		/// <summary>
		/// Same selection rule as AddSummarizationValue: all hidden measures plus the first visible
		/// one.
		/// </summary>
		private static bool AddXmlaMeasure(List<XmlaMeasure> target, List<MeasureColumnSpec> measures, DataLayerErrorBlock errorHandler) {
			if (measures == null || measures.Count == 0) {
				return true;
			}
			int measuresCount = measures.Count ;
			bool foundVisible = false;
			for (int i = 0; i < measuresCount; i++) {
				MeasureColumnSpec mc = measures[i];
				if (!mc.IsHidden) {
					if (foundVisible) {
						continue ;
					}
					foundVisible = true ;
				}
				XmlaMeasure measure = mc.XmlaMeasure;
				if (measure == null) {
					errorHandler(new ReportPlusError("XmlaMeasure expected"));
					return false;
				}
				target.Add(measure);
			}
			return true;
		}

        // Indicator VizSpec
        private TaskHandle GetIndicatorData(IDataLayerContext context, WidgetDataRequest request, DataLayerWidgetSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            TaskHandle task;
            IndicatorVisualizationDataSpec vizSpec = (IndicatorVisualizationDataSpec) request.Widget.VisualizationDataSpec;
			VisualizationSettings vizSettings = request.Widget.VisualizationSettings;
            if (request.Widget.DataSpec is TabularDataSpec) {
                CPList requests = this.GetIndicatorTabularRequests(context, request, vizSpec, vizSettings, errorHandler) ;
				// Null means the error was already reported, so nothing is run.
				if (requests == null) {
					return new TaskHandle();
				}
                return RunAllRequests(context, requests, vizSpec, handler, errorHandler);
            } else if (request.Widget.DataSpec is XmlaDataSpec) {
                task = new TaskHandle();
                task.AddInternalTask(GetIndicatorXmlaRequests(context, request, vizSpec, vizSettings, xmlaRequests =>
                {
                    task.AddInternalTask(RunAllRequests(context, xmlaRequests, vizSpec, handler, errorHandler));
                }, errorHandler));
                return task;
            } else {
                errorHandler(new ReportPlusError("Unsupported data spec"));
                return new TaskHandle();
            }
        }

		/// <summary>
		/// A target indicator needs one query holding the target and the value together, so its
		/// single request goes straight to the service with no merging.
		/// </summary>
		private TaskHandle GetIndicatorTargetData(IDataLayerContext context, WidgetDataRequest request, DataLayerWidgetSuccessBlock handler, DataLayerErrorBlock errorHandler) {
			IndicatorTargetVisualizationDataSpec vizSpec = (IndicatorTargetVisualizationDataSpec) request.Widget.VisualizationDataSpec;
			bool includeToday = GetIncludeToday(request.Widget.VisualizationSettings);
            if (request.Widget.DataSpec is TabularDataSpec) {
                WidgetDataRequest dataRequest = this.GetIndicatorTargetTabularRequest(context, request, vizSpec, includeToday, errorHandler) ;
				if (dataRequest == null) {
					return new TaskHandle();
				}
                return service.GetWidgetData(context, dataRequest, handler, errorHandler);
            } else if (request.Widget.DataSpec is XmlaDataSpec) {
                WidgetDataRequest xmlaRequest = GetIndicatorTargetXmlaRequest(context, request, vizSpec, includeToday, errorHandler);
				if (xmlaRequest == null) {
					return new TaskHandle();
				}
				return service.GetWidgetData(context, xmlaRequest, handler, errorHandler);
            } else {
                errorHandler(new ReportPlusError("Unsupported data spec"));
                return new TaskHandle();
            }
        }

        // Run requests one after the other, combined the result sequentially
        // Only works for Indicator queries
        private TaskHandle RunAllRequests(IDataLayerContext context, CPList requests, IndicatorVisualizationDataSpec vizSpec, 
			DataLayerWidgetSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            // Each request is sent only after the previous one succeeded, and results keep request
            // order. So results[0] is the previous-period result and results[1] the current one,
            // matching the order the request builders use.
            return RunAllRequests(context, (parameter, completionBlock, errorBlock) =>
                {
                    service.GetWidgetData(context, (WidgetDataRequest) parameter,
                        data => { completionBlock(data); }, errorHandler);
                },
                requests, results =>
                {
                    // The row limit and request context of the first request are used for the
                    // merged table.
                    int? maxCells = ((WidgetDataRequest)requests[0]).MaxCells;
                    handler(MergeIndicatorResults(context, ((WidgetDataRequest)requests[0]).Context, vizSpec, results, maxCells));
                }, errorHandler);
        }

		/// <summary>
		/// Last-periods types ran one query, whose result is returned as is. Otherwise the previous
		/// and current results are combined. The new table has a leading dimension column when
		/// there are rows, followed by two measure columns labeled with Previous and Current
		/// prefixes.
		/// </summary>
		private IDataTableResult MergeIndicatorResults(IDataLayerContext context, IDataLayerRequestContext requestContext, IndicatorVisualizationDataSpec vizSpec, CPList results, int? maxCells) {
			if (IsLastPeriodsType(vizSpec.IndicatorType)) {
				return (IDataTableResult) results[0];
			}
			IDataTableResult prevResult = (IDataTableResult) results[0];
			IDataTableResult currResult = (IDataTableResult) results[1];
			int totalRows = prevResult.Table.RowCount;
			List<TableColumn> columns = new List<TableColumn>();
			List<object> mergedColumns = new List<object>() ;

            // A current result with no columns cannot be merged, so the previous result is
            // returned alone.
            if (currResult.Table.ColumnCount == 0) {
                return prevResult;
            }
			
			// An XmlaHierarchyColumn at index 0 puts the measure at index 1 even when the spec has
			// no rows; offset points at the first measure column in both results.
			bool hasRowsOrColumns = (currResult.Table.GetColumn(0) is XmlaHierarchyColumn);
			bool hasRows = (vizSpec.Rows.Count > 0);
			int offset = hasRows || hasRowsOrColumns ? 1 : 0 ;

			// With a row dimension the two results may hold different keys, so MergeDataColumns
			// aligns them. totalRows then becomes the merged length, read from the first measure
			// column.
			if(hasRows) {
				// offset for anchor cell
				columns.Add(currResult.Table.GetColumn(0));
				mergedColumns = MergeDataColumns(prevResult.Table, currResult.Table);
				totalRows = ((DataColumn) mergedColumns[1]).values.Length;
			} else {
				// Without rows each result's measure column is taken as is, and totalRows stays
				// the previous result's row count.
				mergedColumns.Add(prevResult.Table.GetDataColumn(offset));
				mergedColumns.Add(currResult.Table.GetDataColumn(offset));
			}
			TableColumn prevTableColumn = prevResult.Table.GetColumn(offset);
			// The prefixes are written onto the column objects of the original results.
			prevTableColumn.Label = "Previous " + prevResult.Table.GetDataColumn(offset).label;
			columns.Add(prevTableColumn);
			TableColumn currTableColumn = currResult.Table.GetColumn(offset);
			currTableColumn.Label = "Current " + currResult.Table.GetDataColumn(offset).label;
			columns.Add(currTableColumn);

			ClientDataTable table = ClientDataTableFactory.CreateDataTableWithCells(context, requestContext, columns, mergedColumns, totalRows, false, prevResult.Table.Truncated || currResult.Table.Truncated, null);
			// A null maxCells is unwrapped to 0 before being passed to TruncateIfNeeded.
			table.TruncateIfNeeded(NativeDataLayerUtility.UnwrapInt(maxCells, 0));
        	// The merged result carries the previous result's widget id.
        	return new DataTableResult(prevResult.WidgetId, table, maxCells) ;
		}

		/// <summary>
		/// Merges two tables keyed by their first column in one pass, like a sorted full outer
		/// join. Keys line up only when both tables are ordered the same way under
		/// EngineUtility.CompareObjects. The output holds the key column with its cells, then
		/// nValues columns from table1 and nValues from table2, with NaN where a key exists in one
		/// table only. Example: keys A, C and B, C, D give A, B, C, D.
		/// </summary>
		private List<object> MergeDataColumns(IDataTable table1, IDataTable table2) {
			DataColumn firstCol1 = table1.GetDataColumn(0);
			DataColumn firstCol2 = table2.GetDataColumn(0);
			int totalRows1 = table1.RowCount;
			int totalRows2 = table2.RowCount;
			// Number keys are stored as doubles, keys of any other type as objects.
			bool isValuesDouble = firstCol1.type == DashboardDataType.Number ;
			object mergedValues = isValuesDouble ? (object) new DataLayer.Engine.DoubleArrayBackedList() : (object) new DataLayer.Engine.ObjectArrayBackedList();
			DataLayer.Engine.ObjectArrayBackedList mergedCells = new DataLayer.Engine.ObjectArrayBackedList();
			// nValues counts table1's measure columns, all but the key, and table2 is read with
			// the same count.
			int nValues = table1.ColumnCount-1 ;			
			CPList mergedMeasures = new CPList() ;
			for (int i = 0; i < nValues; i++) {
				mergedMeasures.Add(new DataLayer.Engine.DoubleArrayBackedList());
				mergedMeasures.Add(new DataLayer.Engine.DoubleArrayBackedList());
			}
			
			int r2 = 0;
			// For each table1 row, table2 rows with smaller keys are emitted first, an equal key
			// is paired with this row, and a larger key ends the scan.
			for (int r1 = 0; r1 < totalRows1; r1++) {
				object cellValue = firstCol1.GetObjectValue(r1);
				TableCell cellValue1 = table1.GetCell(r1, 0) ;
				bool isVal2Tied = false;
				while (r2 < totalRows2) {
					object cellValue2 = firstCol2.GetObjectValue(r2);
					TableCell cellValue2_2 = table2.GetCell(r2, 0) ;
					int jaccedDiff = Engine.Util.EngineUtility.CompareObjects(cellValue, cellValue2, firstCol1.type);
					// The table1 key sorts after this table2 key, so the table2 row has no partner
					// and is emitted alone, with NaN in the table1 half.
					if (jaccedDiff > 0) {
						if (isValuesDouble) {
							((Engine.DoubleArrayBackedList) mergedValues).Add(NativeDataLayerUtility.ToDouble(cellValue2));
						} else {
							((Engine.ObjectArrayBackedList) mergedValues).Add(NativeDataLayerUtility.WrapNull(cellValue2));
						}
						mergedCells.Add(cellValue2_2);
						for (int i = 0; i < nValues; i++) {
							((Engine.DoubleArrayBackedList) mergedMeasures[i]).Add(double.NaN);
						}
						for (int i = 0; i < nValues; i++) {
							((Engine.DoubleArrayBackedList) mergedMeasures[i+nValues]).Add(table2.GetDataColumn(1+i).values[r2]);
						}
						r2++;
					} else if (jaccedDiff == 0) {
						isVal2Tied = true ;
						break ;
					} else {
						break ;
					}
				}
				if (isValuesDouble) {
					((Engine.DoubleArrayBackedList) mergedValues).Add(NativeDataLayerUtility.ToDouble(cellValue));
				} else {
					((Engine.ObjectArrayBackedList) mergedValues).Add(NativeDataLayerUtility.WrapNull(cellValue));
				}
				mergedCells.Add(cellValue1) ;
				for (int i = 0; i < nValues; i++) {
					((Engine.DoubleArrayBackedList) mergedMeasures[i]).Add(table1.GetDataColumn(1+i).values[r1]);
				}
				// When tied, r2 moves past the paired row; otherwise the table2 half gets NaN for
				// this key.
				if (isVal2Tied) {
					for (int i = 0; i < nValues; i++) {
						((Engine.DoubleArrayBackedList) mergedMeasures[i+nValues]).Add(table2.GetDataColumn(1+i).values[r2]);
					}
					r2++;
				} else {
					for (int i = 0; i < nValues; i++) {
						((Engine.DoubleArrayBackedList) mergedMeasures[i+nValues]).Add(double.NaN);
					}
				}
			}
			
			// Also add ending missing items at the end of the second table values
			while (r2 < totalRows2) {
				// Rows left in table2 after table1 is exhausted have keys past every table1 key,
				// and each gets NaN in the table1 half.
				object cellValue = firstCol2.GetObjectValue(r2);
				TableCell cellValue2 = table2.GetCell(r2, 0) ;
				if (isValuesDouble) {
					((Engine.DoubleArrayBackedList) mergedValues).Add(NativeDataLayerUtility.ToDouble(cellValue));
				} else {
					((Engine.ObjectArrayBackedList) mergedValues).Add(NativeDataLayerUtility.WrapNull(cellValue));
				}
				mergedCells.Add(cellValue2);
				for (int i = 0; i < nValues; i++) {
					((Engine.DoubleArrayBackedList) mergedMeasures[i]).Add(double.NaN);
				}
				for (int i = 0; i < nValues; i++) {
					((Engine.DoubleArrayBackedList) mergedMeasures[i+nValues]).Add(table2.GetDataColumn(1+i).values[r2]);
				}
				r2++;
			}

			List<object> mergedColumns = new List<object>() ;
			if (isValuesDouble) {
				mergedColumns.Add(new DataColumn(new TableSchemaColumn(firstCol1.name, firstCol1.label, firstCol1.type), ((Engine.DoubleArrayBackedList) mergedValues).GetBackingArray()));
			} else {
				mergedColumns.Add(new DataColumn(new TableSchemaColumn(firstCol1.name, firstCol1.label, firstCol1.type), ((Engine.ObjectArrayBackedList) mergedValues).GetBackingArray()));
			}
			((DataColumn) mergedColumns[0]).cells = mergedCells.GetBackingArray() ;
			// Measure list i takes its schema from table1 column 1 + i/2 with integer division, so
			// with one measure lists 0 and 1 both use column 1.
			int measuresCount = mergedMeasures.Count;
			for (int i = 0; i < measuresCount; i++) {
				DataColumn col = table1.GetDataColumn(1+i/2);
				mergedColumns.Add(new DataColumn(new TableSchemaColumn(col.name, col.label, col.type), ((Engine.DoubleArrayBackedList) mergedMeasures[i]).GetBackingArray()));
			}
			
			return mergedColumns ;
		}

		/// <summary>
		/// Builds one summarized request with the target measure first and then the value. It
		/// groups by the first row field, plus further rows up to AdHocFields when that is set. The
		/// date field named by the spec gets a DateTimeFilter from the target date filter type.
		/// Every missing piece reports an error and returns null.
		/// </summary>
		private WidgetDataRequest GetIndicatorTargetTabularRequest(IDataLayerContext context, WidgetDataRequest baseRequest, IndicatorTargetVisualizationDataSpec vizSpec, bool includeToday, DataLayerErrorBlock errorHandler) {
			SummarizationSpec summSpec = new SummarizationSpec() ;
			summSpec.HideGrandTotalCol = true;
			summSpec.HideGrandTotalRow = true;
			// Target and Value must be non-empty, but a list of only hidden measures still passes,
			// since AddSummarizationValue adds hidden measures.
			if (vizSpec.Target == null || vizSpec.Target.Count == 0) {
				errorHandler(new ReportPlusError("No target specified"));
				return null;
			}
			// Target is added before Value, so the summarized values come in that order.
			if (!AddSummarizationValue(summSpec.Values, vizSpec.Target, errorHandler)) {
				return null;
			}
			if (vizSpec.Value == null || vizSpec.Value.Count == 0) {
				errorHandler(new ReportPlusError("No values specified"));
				return null;
			}
			if (!AddSummarizationValue(summSpec.Values, vizSpec.Value, errorHandler)) {
				return null;
			}
			if (vizSpec.Rows.Count > 0) {
				SummarizationDimensionField row1 = vizSpec.Rows[0].SummarizationField;
				if (row1 == null) {
					errorHandler(new ReportPlusError("No SummarizationField specified"));
					return null;
				}
				summSpec.Rows.Add(row1);
				if (!NativeDataLayerUtility.IsNullInt(vizSpec.AdHocFields)) {
					summSpec.AdHocFields = vizSpec.AdHocFields ;
					summSpec.AdHocExpandedElements = vizSpec.AdHocExpandedElements ;
					// Rows after the first are added up to min(row count, AdHocFields). With three
					// rows and AdHocFields 2, only Rows[1] is added, and rows lacking a
					// summarization field are skipped without error.
					for (int i = 1, n = System.Math.Min(vizSpec.Rows.Count, NativeDataLayerUtility.UnwrapInt(vizSpec.AdHocFields)); i < n; i++) {
						SummarizationDimensionField row = vizSpec.Rows[i].SummarizationField;
						if (row != null) {
							summSpec.Rows.Add(row);
						}
					}
				}
			}
			if (vizSpec.Date == null) {
				errorHandler(new ReportPlusError("No date field specified"));
				return null;
			}
			SummarizationDimensionField dateField = vizSpec.Date.SummarizationField;
			if (!(dateField is SummarizationDateField)) {
				errorHandler(new ReportPlusError("SummarizationDateField expected"));
				return null;
			}
			SummarizationDateField sdf = (SummarizationDateField) dateField;
			// The filter goes on a clone of the widget's tabular spec, and the field lookup uses
			// Fields, not TransposedFields.
			TabularDataSpec tds = (TabularDataSpec) ((TabularDataSpec) baseRequest.Widget.DataSpec).Clone();
			Field field = DashboardModelUtils.GetField(tds.Fields, sdf.FieldName);
			if (field == null) {
				errorHandler(new ReportPlusError( "Field not found: " + sdf.FieldName));
				return null;
			}
			tds.SummarizationSpec = summSpec;
			Field baseField = DashboardModelUtils.GetField(tds.Fields, field.FieldName);
			baseField.Filter = CreateIndicatorTargetFilter(vizSpec, includeToday) ;
			return CreateNewRequest(baseRequest, tds);
		}

		/// <summary>
		/// AllTime becomes an AllValues filter; every other type filters by the matching date rule,
		/// with the custom range and include-today flag passed along.
		/// </summary>
		private static DateTimeFilter CreateIndicatorTargetFilter(IndicatorTargetVisualizationDataSpec vizSpec, bool includeToday) {
			return new DateTimeFilter() {
	            FilterType = vizSpec.DateFilterType == DashboardIndicatorTargetDateFilterType.AllTime ? DashboardFilterEnumType.AllValues : DashboardFilterEnumType.FilterByRule,
	            RuleType = GetDateRuleTypeFromTargetFilter(vizSpec.DateFilterType),
	            CustomDateRange = vizSpec.CustomDateRange,
	            IncludeToday = includeToday
	        };
		}

		/// <summary>
		/// One-to-one mapping; AllTime and any unlisted value give AllTime.
		/// </summary>
		private static DashboardDateRuleType GetDateRuleTypeFromTargetFilter(DashboardIndicatorTargetDateFilterType type) {
			switch (type) {
				case DashboardIndicatorTargetDateFilterType.CustomRange:
					return DashboardDateRuleType.CustomRange ;
				case DashboardIndicatorTargetDateFilterType.MonthToDate:
					return DashboardDateRuleType.MonthToDate ;
				case DashboardIndicatorTargetDateFilterType.PreviousMonth:
					return DashboardDateRuleType.PreviousMonth ;
				case DashboardIndicatorTargetDateFilterType.PreviousQuarter:
					return DashboardDateRuleType.PreviousQuarter ;
				case DashboardIndicatorTargetDateFilterType.PreviousYear:
					return DashboardDateRuleType.PreviousYear ;
				case DashboardIndicatorTargetDateFilterType.ThisMonth:
					return DashboardDateRuleType.ThisMonth ;
				case DashboardIndicatorTargetDateFilterType.ThisQuarter:
					return DashboardDateRuleType.ThisQuarter ;
				case DashboardIndicatorTargetDateFilterType.ThisYear:
					return DashboardDateRuleType.ThisYear ;
				case DashboardIndicatorTargetDateFilterType.QuarterToDate:
					return DashboardDateRuleType.QuarterToDate ;
				case DashboardIndicatorTargetDateFilterType.YearToDate:
					return DashboardDateRuleType.YearToDate ;
				case DashboardIndicatorTargetDateFilterType.AllTime:
				default:
					return DashboardDateRuleType.AllTime;
			}
		}

		/// <summary>
		/// Builds the tabular requests for an indicator. Last-periods types give one request,
		/// grouped by the date field at the period's aggregation and filtered to the last N
		/// periods. Other types give two requests that share one SummarizationSpec and differ only
		/// in the date filter, returned previous first.
		/// </summary>
		private CPList GetIndicatorTabularRequests(IDataLayerContext context, WidgetDataRequest baseRequest, IndicatorVisualizationDataSpec vizSpec, VisualizationSettings vizSettings,
			DataLayerErrorBlock errorHandler) {
			SummarizationSpec summSpec = new SummarizationSpec() ;
			summSpec.HideGrandTotalCol = true;
			summSpec.HideGrandTotalRow = true;
			if (vizSpec.Value == null || vizSpec.Value.Count == 0) {
				errorHandler(new ReportPlusError("No values specified"));
				return null;
			}
			if (!AddSummarizationValue(summSpec.Values, vizSpec.Value, errorHandler)) {
				return null;
			}
			bool includeToday = GetIncludeToday(vizSettings);
			if (vizSpec.Rows.Count > 0) {
				SummarizationDimensionField row1 = vizSpec.Rows[0].SummarizationField;
				if (row1 == null) {
					errorHandler(new ReportPlusError("No SummarizationField specified"));
					return null;
				}
				summSpec.Rows.Add(row1);
				if (!NativeDataLayerUtility.IsNullInt(vizSpec.AdHocFields)) {
					summSpec.AdHocFields = vizSpec.AdHocFields ;
					summSpec.AdHocExpandedElements = vizSpec.AdHocExpandedElements ;
					for (int i = 1, n = System.Math.Min(vizSpec.Rows.Count, NativeDataLayerUtility.UnwrapInt(vizSpec.AdHocFields)); i < n; i++) {
						SummarizationDimensionField row = vizSpec.Rows[i].SummarizationField;
						if (row != null) {
							summSpec.Rows.Add(row);
						}
					}
				}
			} else if (vizSpec is SparklineVisualizationDataSpec) {
				errorHandler(new ReportPlusError("Label field required for sparklines"));
				return null;
			}
			if (vizSpec.Date == null) {
				errorHandler(new ReportPlusError("No date field specified"));
				return null;
			}
			SummarizationDimensionField dateField = vizSpec.Date.SummarizationField;
			if (!(dateField is SummarizationDateField)) {
				errorHandler(new ReportPlusError("SummarizationDateField expected"));
				return null;
			}
			SummarizationDateField sdf = (SummarizationDateField) dateField;
			TabularDataSpec tds = (TabularDataSpec) ((TabularDataSpec) baseRequest.Widget.DataSpec).Clone();
			Field field = DashboardModelUtils.GetField(tds.Fields, sdf.FieldName);
			if (field == null) {
				errorHandler(new ReportPlusError( "Field not found: " + sdf.FieldName));
				return null;
			}
			if (IsLastPeriodsType(vizSpec.IndicatorType)) {
				tds.SummarizationSpec = summSpec;
				summSpec.Columns.Add(sdf);
				// The aggregation is set on the same date-field object that was just added to
				// Columns.
				sdf.DateAggregationType = GetDateAggregationType(vizSpec.IndicatorType);
				// Sparklines use their NumberOfPeriods, and other last-periods indicators use 2
				// periods.
				int numOfPeriods = vizSpec is SparklineVisualizationDataSpec ? ((SparklineVisualizationDataSpec) vizSpec).NumberOfPeriods : 2;
				field.Filter = CreateLastPeriodsFilter(context, baseRequest.Context, vizSpec.IndicatorType, numOfPeriods) ;
				Widget widget = (Widget) baseRequest.Widget.Clone() ;
				widget.VisualizationDataSpec = null ;
				widget.DataSpec = tds ;
				WidgetDataRequest widgetReq = baseRequest.CopyWithWidget(widget);
				CPList result = new CPList() ;
				result.Add(widgetReq);
				return result ;
			} else {
				// Need two queries for current and previous period values
                TabularDataSpec currentDataSpec = (TabularDataSpec) ((TabularDataSpec) baseRequest.Widget.DataSpec).Clone();
                TabularDataSpec prevDataSpec = (TabularDataSpec) ((TabularDataSpec) baseRequest.Widget.DataSpec).Clone();

				currentDataSpec.SummarizationSpec = summSpec;
				// Both clones share one SummarizationSpec object; only the filters on their date
				// fields differ.
				prevDataSpec.SummarizationSpec = summSpec;

				Field baseCurrField = DashboardModelUtils.GetField(currentDataSpec.Fields, field.FieldName);
				Field basePrevField = DashboardModelUtils.GetField(prevDataSpec.Fields, field.FieldName);
				baseCurrField.Filter = CreateCurrentValueFilter(vizSpec, includeToday) ;
				basePrevField.Filter = CreatePreviousValueFilter(vizSpec, includeToday, context, baseRequest.Context) ;
				
				CPList result = new CPList() ;
				// Previous first, current second, because MergeIndicatorResults reads results[0]
				// as previous.
				result.Add(CreateNewRequest(baseRequest, prevDataSpec));
				result.Add(CreateNewRequest(baseRequest, currentDataSpec));
				return result ;
            }
        }

        /// <summary>
        /// Handles last-periods indicators whose date is an XmlaDimension with a default hierarchy.
        /// It fetches that hierarchy's levels first, so the date can switch to a month, quarter or
        /// day level, and builds the requests in the callback. In every other case the requests are
        /// built and handler is called before this method returns.
        /// </summary>
        private TaskHandle GetIndicatorXmlaRequests(IDataLayerContext context, WidgetDataRequest baseRequest, IndicatorVisualizationDataSpec vizSpec,
			VisualizationSettings vizSettings,
            DataLayerListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            TaskHandle task = new TaskHandle();
            BaseDataSourceItem dataSourceItem = baseRequest.Widget.DataSpec.DataSourceItem;
            // The cast assumes baseRequest.Context is a RequestContext.
            BaseDataSource dataSource = DashboardModelUtils.GetDataSource(dataSourceItem, (RequestContext) baseRequest.Context);
            if (IsLastPeriodsType(vizSpec.IndicatorType) && vizSpec.Date != null && vizSpec.Date.XmlaElement != null) {
                XmlaDimensionElement date = vizSpec.Date.XmlaElement ;
                if (date is XmlaDimension) {
                    string defaultHierarchyName = ((XmlaDimension) date).DefaultHierarchy;
                    if (defaultHierarchyName != null) {
                        // The lookup request names the default hierarchy, uses the widget's XMLA
                        // schema version, and receives a copy of the base request's context.
                        XmlaEditorHierarchyLevelsRequest hierarchyLevelsRequest = new XmlaEditorHierarchyLevelsRequest(dataSource, dataSourceItem, baseRequest.Widget.XmlaDataSpec.SchemaVersion, defaultHierarchyName);
                        hierarchyLevelsRequest.Context.CopyFromContext(baseRequest.Context);
                        task.AddInternalTask(xmlaService.GetHierarchyLevels(context, hierarchyLevelsRequest, false,
                            list =>
                            {
                                IndicatorVisualizationDataSpec adjustedDataSpec = AdjustDateLevel(vizSpec, list);
                                CPList results = CreateIndicatorXmlaRequests(context, baseRequest, 
									adjustedDataSpec, vizSettings, errorHandler);
                                // Building failed and reported its error, so handler is not
                                // called.
                                if (results == null) {
                                    return;
                                }
                                handler(results);
                            }, errorHandler));
                        // The returned handle holds only the level lookup; GetIndicatorData
                        // attaches the request run from handler.
                        return task;
                    }
                }
            }
            CPList requests = CreateIndicatorXmlaRequests(context, baseRequest, vizSpec, vizSettings, errorHandler);
			// Building failed and reported its error, so an empty handle is returned without
			// calling handler.
			if (requests == null) {
				return new TaskHandle();
			}
            handler(requests);
            return task;
        }

		/// <summary>
		/// XMLA version of the target request. It holds the target and value measures, the date
		/// element as the first filter followed by the widget's own filters, and only the first row
		/// dimension. The target date filter is set on Filters[0] of a clone.
		/// </summary>
		private WidgetDataRequest GetIndicatorTargetXmlaRequest(IDataLayerContext context, WidgetDataRequest baseRequest, IndicatorTargetVisualizationDataSpec vizSpec, bool includeToday, DataLayerErrorBlock errorHandler) {
            BaseDataSourceItem dataSourceItem = baseRequest.Widget.DataSpec.DataSourceItem;
            BaseDataSource dataSource = DashboardModelUtils.GetDataSource(dataSourceItem, (RequestContext) baseRequest.Context);
            XmlaDataSpec originalDataSpec = (XmlaDataSpec) baseRequest.Widget.DataSpec;
			// Checks run in the order target, value, date, date element, and only the first
			// missing piece is reported.
			if (vizSpec.Target == null || vizSpec.Target.Count == 0) {
				errorHandler(new ReportPlusError("No target measure requested"));
				return null;
			}
			if (vizSpec.Value == null || vizSpec.Value.Count == 0) {
				errorHandler(new ReportPlusError("No measure requested"));
				return null;
			}
			if (vizSpec.Date == null) {
				errorHandler(new ReportPlusError("No date dimension specified"));
				return null;
			}
			XmlaDimensionElement date = vizSpec.Date.XmlaElement ;
			if (date == null) {
				errorHandler(new ReportPlusError("Date element not specified"));
				return null;
			}
			// A new spec is built rather than editing the widget's own XmlaDataSpec.
			XmlaDataSpec ds = new XmlaDataSpec();
			ds.DataSourceItem = baseRequest.Widget.DataSpec.DataSourceItem;
			if (!AddXmlaMeasure(ds.Measures, vizSpec.Target, errorHandler)) {
				return null;
			}
			if (!AddXmlaMeasure(ds.Measures, vizSpec.Value, errorHandler)) {
				return null;
			}
			// The date must be Filters[0], since the date filter is attached by index below.
			ds.Filters.Add(date);
			if (originalDataSpec.Filters != null) {
				foreach (XmlaDimensionElement filter in originalDataSpec.Filters) {
					ds.Filters.Add(filter);
				}
			}
			ds.Bindings = originalDataSpec.Bindings ;
			ds.Expiration = originalDataSpec.Expiration ;
			ds.DataFilters = originalDataSpec.DataFilters;
			if (vizSpec.Rows.Count > 0) {
				XmlaDimensionElement row1 = vizSpec.Rows[0].XmlaElement;
				if (row1 == null) {
					errorHandler(new ReportPlusError("Dimension element not specified"));
					return null;
				}
				ds.Rows.Add(row1);
			}

			XmlaDataSpec baseCurrentDataSpec = (XmlaDataSpec) ds.Clone();
			baseCurrentDataSpec.Filters[0].XmlaFilter = CreateXmlaDateFilter(CreateIndicatorTargetFilter(vizSpec, includeToday));

            return CreateNewRequest(baseRequest, baseCurrentDataSpec);
		}

        /// <summary>
        /// LastMonths, LastQuarters and LastDays each look for a level whose caption contains
        /// month, quarter or day. The chosen level replaces the date element on a clone of the spec
        /// and is marked as a Date dimension. Other types, or no matching caption, return the spec
        /// unchanged.
        /// </summary>
        private IndicatorVisualizationDataSpec AdjustDateLevel(IndicatorVisualizationDataSpec vizSpec, List<XmlaHierarchyLevel> levels) {
            XmlaHierarchyLevel levelToUse = null;
            if (vizSpec.IndicatorType == DashboardIndicatorVisualizationType.LastMonths) {
                levelToUse = GetLevelContaining("month", levels);
            } else if (vizSpec.IndicatorType == DashboardIndicatorVisualizationType.LastQuarters) {
                levelToUse = GetLevelContaining("quarter", levels);
            } else if (vizSpec.IndicatorType == DashboardIndicatorVisualizationType.LastDays) {
                levelToUse = GetLevelContaining("day", levels);
            }
            if (levelToUse != null) {
                IndicatorVisualizationDataSpec newSpec = (IndicatorVisualizationDataSpec) vizSpec.Clone();
                newSpec.Date.XmlaElement = levelToUse;
                levelToUse.DimensionType = DashboardXmlaDimensionEnumType.Date;
                return newSpec;
            } else {
                return vizSpec;
            }
        }

        /// <summary>
        /// Lowercases each caption and tests for the substring; the first level in list order wins,
        /// so a caption such as Day of Month matches month if it comes first.
        /// </summary>
        private static XmlaHierarchyLevel GetLevelContaining(string pattern, List<XmlaHierarchyLevel> levels) {
            foreach (XmlaHierarchyLevel level in levels) {
                if (level.Caption.ToLowerInvariant().Contains(pattern)) {
                    return level;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the XMLA request list for an indicator from a new XmlaDataSpec. It holds the
        /// value measure, the date element as Filters[0] followed by the widget's filters,
        /// bindings, expiration, data filters and the first row dimension. Last-periods types give
        /// one request, with the date also used as a column and filtered to the last N periods.
        /// Comparison types give two clones, previous first.
        /// </summary>
        private CPList CreateIndicatorXmlaRequests(IDataLayerContext context, WidgetDataRequest baseRequest, IndicatorVisualizationDataSpec vizSpec,
			VisualizationSettings vizSettings,
            DataLayerErrorBlock errorHandler) {
            XmlaDataSpec originalDataSpec = (XmlaDataSpec) baseRequest.Widget.DataSpec;
			if (vizSpec.Value == null || vizSpec.Value.Count == 0) {
				errorHandler(new ReportPlusError("No measure requested"));
				return null;
			}
			if (vizSpec.Date == null) {
				errorHandler(new ReportPlusError("No date dimension specified"));
				return null;
			}
			XmlaDimensionElement date = vizSpec.Date.XmlaElement ;
			if (date == null) {
				errorHandler(new ReportPlusError("Date element not specified"));
				return null;
			}
			XmlaDataSpec ds = new XmlaDataSpec();
			ds.DataSourceItem = baseRequest.Widget.DataSpec.DataSourceItem;
			if (!AddXmlaMeasure(ds.Measures, vizSpec.Value, errorHandler)) {
				return null;
			}
			ds.Filters.Add(date);
			if (originalDataSpec.Filters != null) {
				foreach (XmlaDimensionElement filter in originalDataSpec.Filters) {
					ds.Filters.Add(filter);
				}
			}
			ds.Bindings = originalDataSpec.Bindings ;
			ds.Expiration = originalDataSpec.Expiration ;
			ds.DataFilters = originalDataSpec.DataFilters;
			if (vizSpec.Rows.Count > 0) {
				XmlaDimensionElement row1 = vizSpec.Rows[0].XmlaElement;
				if (row1 == null) {
					errorHandler(new ReportPlusError("Dimension element not specified"));
					return null;
				}
				ds.Rows.Add(row1);
			} else if (vizSpec is SparklineVisualizationDataSpec) {
				errorHandler(new ReportPlusError("Label field required for sparklines"));
				return null;
			}
			bool includeToday = GetIncludeToday(vizSettings) ;
			if (IsLastPeriodsType(vizSpec.IndicatorType)) {
                int numOfPeriods = vizSpec is SparklineVisualizationDataSpec ? ((SparklineVisualizationDataSpec) vizSpec).NumberOfPeriods : 2;
				// The filter is set on the date element object, which is the same object already
				// in Filters and now added to Columns.
				date.XmlaFilter = CreateLastPeriodsXmlaFilter(context, baseRequest.Context, vizSpec.IndicatorType, numOfPeriods) ;
				ds.Columns.Add(date);

                CPList result = new CPList();
                result.Add(CreateNewRequest(baseRequest, ds));
                return result;
			} else {
                XmlaDataSpec baseCurrentDataSpec = (XmlaDataSpec) ds.Clone();
                XmlaDataSpec baseBeforeDataSpec = (XmlaDataSpec) ds.Clone();
				// Filters[0] is the date element because it was added before the widget's own
				// filters.
				baseCurrentDataSpec.Filters[0].XmlaFilter = CreateXmlaDateFilter(CreateCurrentValueFilter(vizSpec, includeToday));
				baseBeforeDataSpec.Filters[0].XmlaFilter = CreateXmlaDateFilter(CreatePreviousValueFilter(vizSpec, includeToday, context, baseRequest.Context));

                CPList result = new CPList();
                result.Add(CreateNewRequest(baseRequest, baseBeforeDataSpec));
                result.Add(CreateNewRequest(baseRequest, baseCurrentDataSpec));
                return result;
            }
        }

		/// <summary>
		/// Today is included unless the settings are indicator settings with IncludeToday off; null
		/// or other settings count as true.
		/// </summary>
		private static bool GetIncludeToday(VisualizationSettings vizSettings) {
			return !(vizSettings is IndicatorVisualizationSettings) || ((IndicatorVisualizationSettings) vizSettings).IncludeToday ;
		}

        /// <summary>
        /// Each request gets its own widget clone with the viz spec cleared and the given data
        /// spec; baseRequest's widget is not assigned to here.
        /// </summary>
        private static WidgetDataRequest CreateNewRequest(WidgetDataRequest baseRequest, DataSpec newDataSpec) {
            Widget widget = (Widget) baseRequest.Widget.Clone();
			widget.VisualizationDataSpec = null;
            widget.DataSpec = newDataSpec;

            return baseRequest.CopyWithWidget(widget);
        }

		/// <summary>
		/// True for the six last-N-periods types; comparison types give false.
		/// </summary>
		private static bool IsLastPeriodsType(DashboardIndicatorVisualizationType type) {
			switch (type) {
				case DashboardIndicatorVisualizationType.LastMinutes :
				case DashboardIndicatorVisualizationType.LastHours :
				case DashboardIndicatorVisualizationType.LastDays :
				case DashboardIndicatorVisualizationType.LastMonths :
				case DashboardIndicatorVisualizationType.LastQuarters :
				case DashboardIndicatorVisualizationType.LastYears :
					return true;
			}
			return false;
		}

		/// <summary>
		/// Maps each last-periods type to its grouping unit; any other type falls back to Month.
		/// </summary>
		private static DashboardDateAggregationType GetDateAggregationType(DashboardIndicatorVisualizationType type){
			switch (type) {
				case DashboardIndicatorVisualizationType.LastMinutes :
					return DashboardDateAggregationType.Minute ;
				case DashboardIndicatorVisualizationType.LastHours :
					return DashboardDateAggregationType.Hour ;
				case DashboardIndicatorVisualizationType.LastDays :
					return DashboardDateAggregationType.Day ;
				case DashboardIndicatorVisualizationType.LastMonths :
					return DashboardDateAggregationType.Month ;
				case DashboardIndicatorVisualizationType.LastQuarters :
					// Quarters are grouped by quarter; the filter covers whole quarters.
					return DashboardDateAggregationType.Quarter ;
				case DashboardIndicatorVisualizationType.LastYears :
					return DashboardDateAggregationType.Year ;
			}
			return DashboardDateAggregationType.Month;
		}

		/// <summary>
		/// Builds a custom range for the earlier period of a comparison. The start of the current
		/// to-date period and today are both shifted back by one year, one month or three months,
		/// depending on the type. When today is excluded, today is first moved back one day. For
		/// unlisted types the new DateRange gets no From or To.
		/// </summary>
		private static DateTimeFilter CreatePreviousValueFilter(IndicatorVisualizationDataSpec vizSpec, bool includeToday, IDataLayerContext dataLayerContext, WidgetContext requestContext) {
            DateTimeFilter retVal = new DateTimeFilter();
            retVal.FilterType = DashboardFilterEnumType.FilterByRule;
            retVal.RuleType = DashboardDateRuleType.CustomRange;
            retVal.CustomDateRange = new DateRange();

			DateTime today = Api.DataLayerUtility.GetToday(dataLayerContext, requestContext) ;
			if (!includeToday) {
				today = Engine.NativeDateFilterUtility.AddDateComponent(today, DashboardDateAggregationType.Day, -1);
			}

			switch (vizSpec.IndicatorType) {
                case DashboardIndicatorVisualizationType.YearToDatePreviousYear:
					// From comes from the YearToDate rule for the same today, passed through
					// AdjustCustomRangeFrom; To is today itself before the shift.
					DateTime? ytdFrom = Engine.NativeDateFilterUtility.AdjustCustomRangeFrom(Engine.FilterUtility.GetDateRangeForLegacyRule(DashboardDateRuleType.YearToDate, 0, includeToday, today).From);
					DateTime ytdTo = today ;
                    retVal.CustomDateRange.From = Engine.NativeDateFilterUtility.AddDateComponent(NativeNullableUtility.UnwrapDateTime(ytdFrom), DashboardDateAggregationType.Year, -1);
                    retVal.CustomDateRange.To = Engine.NativeDateFilterUtility.AddDateComponent(ytdTo, DashboardDateAggregationType.Year, -1);
                	break;
                case DashboardIndicatorVisualizationType.MonthToDatePreviousYear:
					DateTime? mtdFrom = Engine.NativeDateFilterUtility.AdjustCustomRangeFrom(Engine.FilterUtility.GetDateRangeForLegacyRule(DashboardDateRuleType.MonthToDate, 0, includeToday, today).From);
					DateTime mtdTo = today ;
                    retVal.CustomDateRange.From = Engine.NativeDateFilterUtility.AddDateComponent(NativeNullableUtility.UnwrapDateTime(mtdFrom), DashboardDateAggregationType.Year, -1);
                    retVal.CustomDateRange.To = Engine.NativeDateFilterUtility.AddDateComponent(mtdTo, DashboardDateAggregationType.Year, -1);
                	break;
                case DashboardIndicatorVisualizationType.MonthToDatePreviousMonth:
					DateTime? mtdFrom2 = Engine.NativeDateFilterUtility.AdjustCustomRangeFrom(Engine.FilterUtility.GetDateRangeForLegacyRule(DashboardDateRuleType.MonthToDate, 0, includeToday, today).From);
					DateTime mtdTo2 = today ;
                    retVal.CustomDateRange.From = Engine.NativeDateFilterUtility.AddDateComponent(NativeNullableUtility.UnwrapDateTime(mtdFrom2), DashboardDateAggregationType.Month, -1);
                    retVal.CustomDateRange.To = Engine.NativeDateFilterUtility.AddDateComponent(mtdTo2, DashboardDateAggregationType.Month, -1);
                	break;
                case DashboardIndicatorVisualizationType.QuarterToDatePreviousYear:
					DateTime? qtdFrom = Engine.NativeDateFilterUtility.AdjustCustomRangeFrom(Engine.FilterUtility.GetDateRangeForLegacyRule(DashboardDateRuleType.QuarterToDate, 0, includeToday, today).From);
					DateTime qtdTo = today ;
                    retVal.CustomDateRange.From = Engine.NativeDateFilterUtility.AddDateComponent(NativeNullableUtility.UnwrapDateTime(qtdFrom), DashboardDateAggregationType.Year, -1);
                    retVal.CustomDateRange.To = Engine.NativeDateFilterUtility.AddDateComponent(qtdTo, DashboardDateAggregationType.Year, -1);
                	break;
                case DashboardIndicatorVisualizationType.QuarterToDatePreviousQuarter:
					DateTime? qtdFrom2 = Engine.NativeDateFilterUtility.AdjustCustomRangeFrom(Engine.FilterUtility.GetDateRangeForLegacyRule(DashboardDateRuleType.QuarterToDate, 0, includeToday, today).From);
					DateTime qtdTo2 = today ;
                    retVal.CustomDateRange.From = Engine.NativeDateFilterUtility.AddDateComponent(NativeNullableUtility.UnwrapDateTime(qtdFrom2), DashboardDateAggregationType.Month, -3);
                    retVal.CustomDateRange.To = Engine.NativeDateFilterUtility.AddDateComponent(qtdTo2, DashboardDateAggregationType.Month, -3);
					break;
            }
            return retVal;
        }

		/// <summary>
		/// The current period is a plain rule filter (year, quarter or month to date) with
		/// IncludeToday, and no custom range is set. Unlisted types keep the DateTimeFilter's
		/// default RuleType.
		/// </summary>
		private DateTimeFilter CreateCurrentValueFilter(IndicatorVisualizationDataSpec vizSpec, bool includeToday) {
            DateTimeFilter retVal = new DateTimeFilter();
            retVal.FilterType = DashboardFilterEnumType.FilterByRule;
            retVal.IncludeToday = includeToday ;
			switch (vizSpec.IndicatorType) {
                case DashboardIndicatorVisualizationType.YearToDatePreviousYear:
					retVal.RuleType = DashboardDateRuleType.YearToDate;
                	break;
                case DashboardIndicatorVisualizationType.MonthToDatePreviousMonth:
                case DashboardIndicatorVisualizationType.MonthToDatePreviousYear:
					retVal.RuleType = DashboardDateRuleType.MonthToDate;
                	break;
                case DashboardIndicatorVisualizationType.QuarterToDatePreviousQuarter:
                case DashboardIndicatorVisualizationType.QuarterToDatePreviousYear:
					retVal.RuleType = DashboardDateRuleType.QuarterToDate;
					break;
            }
            return retVal;
        }

        /// <summary>
        /// Builds a custom range for the N periods before the current one. Date-based types end the
        /// day before the current period starts, while minutes and hours end at the start of the
        /// current minute or hour.
        /// </summary>
        private DateTimeFilter CreateLastPeriodsFilter(IDataLayerContext context, RequestContext requestContext,
			DashboardIndicatorVisualizationType type, int periods) {
			DateTime today = Api.DataLayerUtility.GetToday(context, requestContext) ;
			DateTime now = Api.DataLayerUtility.GetNow(context, requestContext) ;
			DateTime fromDay ;
			DateTime toDay ;
			
			switch (type) {
				case DashboardIndicatorVisualizationType.LastMinutes : {
					DateTime minuteToDate = Engine.NativeDateFilterUtility.TruncateToMinute(now);
					fromDay = Engine.NativeDateFilterUtility.AddDateComponent(minuteToDate, DashboardDateAggregationType.Minute, -periods);
					toDay = minuteToDate ;
                    break;
                }    
				case DashboardIndicatorVisualizationType.LastHours : {
					DateTime hourToDate = Engine.NativeDateFilterUtility.TruncateToHour(now);
					fromDay = Engine.NativeDateFilterUtility.AddDateComponent(hourToDate, DashboardDateAggregationType.Hour, -periods);
					toDay = hourToDate ;
                    break;
                }    
				// Example with 2 periods: from two days before today to yesterday, so today is
				// excluded.
				case DashboardIndicatorVisualizationType.LastDays : {
					fromDay = Engine.NativeDateFilterUtility.AddDateComponent(today, DashboardDateAggregationType.Day, -periods);
					toDay = Engine.NativeDateFilterUtility.AddDateComponent(today, DashboardDateAggregationType.Day, -1);
					break;
				}
                // Example with 2 periods: from the first day of the month two months back to the
                // last day of the previous month.
                case DashboardIndicatorVisualizationType.LastMonths: {
					fromDay = Engine.FilterUtility.GetFirstDateOfTheMonthForDate(Engine.NativeDateFilterUtility.AddDateComponent(today, DashboardDateAggregationType.Month, -periods));
					DateTime tmpDate = Engine.FilterUtility.GetFirstDateOfTheMonthForDate(today);
					toDay = Engine.NativeDateFilterUtility.AddDateComponent(tmpDate, DashboardDateAggregationType.Day, -1);
                    break;
                }    
                // Goes back 3 × periods months, snaps to that quarter's first day, and ends the
                // day before the current quarter starts.
                case DashboardIndicatorVisualizationType.LastQuarters: {
					fromDay = Engine.FilterUtility.GetFirstDateOfTheQuarterForDate(Engine.NativeDateFilterUtility.AddDateComponent(today, DashboardDateAggregationType.Month, -periods*3), 0);
					DateTime tmpDate = Engine.FilterUtility.GetFirstDateOfTheQuarterForDate(today, 0);
					toDay = Engine.NativeDateFilterUtility.AddDateComponent(tmpDate, DashboardDateAggregationType.Day, -1);
                	break;
                }
                // Also the fallback for any unlisted type: N whole years before the current year.
                case DashboardIndicatorVisualizationType.LastYears:
                default: {
					DateTime tmpDate = Engine.NativeDateFilterUtility.AddDateComponent(Engine.FilterUtility.GetFirstDateOfTheYearForDate(today, 0), DashboardDateAggregationType.Year, -periods);
					fromDay = tmpDate ;
					DateTime tmpDate2 = Engine.FilterUtility.GetFirstDateOfTheYearForDate(today, 0);
					toDay = Engine.NativeDateFilterUtility.AddDateComponent(tmpDate2, DashboardDateAggregationType.Day, -1);
                    break;
                }
            }
            DateTimeFilter retVal = new DateTimeFilter();
            retVal.FilterType = DashboardFilterEnumType.FilterByRule;
            retVal.RuleType = DashboardDateRuleType.CustomRange;
            retVal.CustomDateRange = new DateRange();
            retVal.CustomDateRange.From = fromDay;
            retVal.CustomDateRange.To = toDay;
			// Only minute and hour ranges are marked as date-time ranges.
			retVal.CustomDateRange.IsDateTimeFilter = type == DashboardIndicatorVisualizationType.LastHours || type == DashboardIndicatorVisualizationType.LastMinutes;
            return retVal;
        }

		private XmlaFilter CreateLastPeriodsXmlaFilter(IDataLayerContext context, RequestContext requestContext,
			DashboardIndicatorVisualizationType type, int periods) {
			return CreateXmlaDateFilter(CreateLastPeriodsFilter(context, requestContext, type, periods));
		}

		/// <summary>
		/// Copies the rule fields one by one into an XmlaDateFilter wrapped in an XmlaFilter, so
		/// XMLA date filters reuse the same range logic as tabular ones.
		/// </summary>
		private static XmlaFilter CreateXmlaDateFilter(DateTimeFilter dateFilter) {
            XmlaDateFilter xmlaFilter = new XmlaDateFilter() ;
			xmlaFilter.FilterType = dateFilter.FilterType ;
			xmlaFilter.RuleType = dateFilter.RuleType ;
			xmlaFilter.CustomRule = dateFilter.CustomRule ;
			xmlaFilter.CustomDateRange = dateFilter.CustomDateRange ;
			xmlaFilter.IncludeToday = dateFilter.IncludeToday ;
			return new XmlaFilter() { Filter = xmlaFilter } ;
        }

        /// <summary>
        /// Starts the sequential chain at position 0 with one result list shared by every step.
        /// parameters must be non-empty, since the first step reads parameters[0].
        /// </summary>
        private static TaskHandle RunAllRequests(IDataLayerContext context, DataLayerAsyncRequestBlock block, CPList parameters, DataLayerListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            TaskHandle task = new TaskHandle();
            task.AddInternalTask(RunRequests(context, block, parameters, 0, new CPList(), handler, errorHandler));
            return task;
        }

        /// <summary>
        /// Runs one step: block is called for parameters[position]. Its completion appends the
        /// result and recurses for the next position, and handler gets the full list after the last
        /// step. Null results go through WrapNull, so there is one list entry per request. A step
        /// whose own handle is cancelled drops its result and ends the chain.
        /// </summary>
        private static TaskHandle RunRequests(IDataLayerContext context, DataLayerAsyncRequestBlock block, CPList parameters, int position, CPList results, DataLayerListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
			object parameter = parameters[position] ;
			TaskHandle task = new TaskHandle() ;
            block(parameter, result =>
            {
                if (task.IsCancelled) {
                   return;
                }
                results.Add(NativeDataLayerUtility.WrapNull(result));
                int next = position + 1;
                // next equal to Count marks the last step; with two requests, handler runs in the
                // completion of the step at position 1.
                if (next == parameters.Count) {
                    handler(results);
                } else {
                    RunRequests(context, block, parameters, next, results, handler, errorHandler);
                }
            }, errorHandler);
            return task;
        }
    }
}
