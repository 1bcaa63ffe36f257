/*
 * Turns a flat list of fields, a visualization type string and its settings object into a
 * visualization data spec. GetVisualizationDataSpec branches on the type, resolves the columns
 * named in the settings with GetField, and where a name is missing or unresolved it uses the
 * fallback lookups; it returns null whenever a required column still cannot be found. Chart
 * requests are routed through CreateChartVisualizationSpec to a category, composite, financial or
 * scatter builder. These builders share AddSeries, AddAllNumericFields, AddValueFields and
 * SingleMeasureList to gather numeric fields and wrap them as measure specs. Separately,
 * IsDrilledDown reports drill-down state, AddXmlaElements builds filter-section specs, and
 * MigrateVizSettings converts old map settings into scatter-map settings.
 */
using Infragistics.ReportPlus.DashboardModel;
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer
{
	public partial class DashboardModelUtils
	{
		/// <summary>
		/// The XMLA element takes precedence: when it is set, the summarization field is never
		/// consulted, even if it holds drill-down elements. The result is false when both are null,
		/// or when the chosen list is null or empty.
		/// </summary>
		public static bool IsDrilledDown(DimensionColumnSpec colSpec)
		{
			if (colSpec.XmlaElement != null)
			{
				XmlaDimensionElement xde = colSpec.XmlaElement;
				return xde.DrillDownMembers != null && xde.DrillDownMembers.Count > 0;
			}
			else if (colSpec.SummarizationField != null)
			{
				SummarizationDimensionField sdf = colSpec.SummarizationField;
				return sdf.DrillDownElements != null && sdf.DrillDownElements.Count > 0;
			}
			return false;
		}

		/// <summary>
		/// Appends one filter-section DimensionColumnSpec per element, in list order, skipping any
		/// element whose UniqueName GetXmlaElement finds in exceptElements.
		/// </summary>
		private static void AddXmlaElements(
			CPList result,
			List<XmlaDimensionElement> elements,
			List<XmlaDimensionElement> exceptElements)
		{
			// A null elements list is treated as empty, so nothing is added.
			int clCount = elements == null ? 0 : elements.Count;
			for (int i = 0; i < clCount; i++)
			{
				XmlaDimensionElement elem = elements[i];
				if (GetXmlaElement(exceptElements, elem.UniqueName) == null)
				{
					result.Add(new DimensionColumnSpec(VisualizationDataSpec.FiltersSection, elem));
				}
			}
		}

		/// <summary>
		/// Returns null for an unrecognized type, for settings of the wrong class, or when a
		/// required column cannot be resolved, so callers must handle null.
		/// </summary>
		private static VisualizationDataSpec GetVisualizationDataSpec(
			List<Field> fields,
			string vizType,
			VisualizationSettings vizSettings)
		{
			// Charts require a label column. When the settings hold the wrong class, null is
			// returned before any lookup.
			if (vizType == "CHART")
			{
				if (!(vizSettings is ChartVisualizationSettings))
				{
					return null;
				}

				ChartVisualizationSettings chartSettings = (ChartVisualizationSettings)vizSettings;
				string labelColumnName = chartSettings.LabelField;
				// The named label is tried first. A null name skips GetField, and an unresolved
				// name falls through to the same fallback.
				Field labelColumn = labelColumnName == null ? null : GetField(fields, labelColumnName);
				if (labelColumn == null)
				{
					labelColumn = GetFirstNonNumericColumn(fields);
					if (labelColumn == null)
					{
						return null;
					}
				}

				return CreateChartVisualizationSpec(fields, chartSettings, labelColumn);
			}
			else if (vizType == "GAUGE")
			{
				if (!(vizSettings is GaugeVisualizationSettings))
				{
					return null;
				}

				// The view type decides the required columns. BulletGraph needs both label and
				// target. SingleValue, or the enum's default value, needs neither. Every other
				// view needs a label but no target.
				bool needLabel = true, needTarget = false;
				GaugeVisualizationSettings gaugeSettings = (GaugeVisualizationSettings)vizSettings;
				string labelColumnName = gaugeSettings.LabelColumnName;
				string valueColumnName = gaugeSettings.ValueColumnName;
				string targetColumnName = gaugeSettings.TargetColumnName;
				if (gaugeSettings.ViewType == DashboardGaugeViewType.BulletGraph)
				{
					needTarget = true;
				}
				else if (gaugeSettings.ViewType == DashboardGaugeViewType.SingleValue || gaugeSettings.ViewType == default(DashboardGaugeViewType))
				{
					needLabel = false;
				}

				// The label is resolved even when it is not required. It excludes the label column
				// from the value fallback and is attached to a single-value spec when present.
				Field labelColumn = labelColumnName == null ? null : GetField(fields, labelColumnName);
				if (labelColumn == null)
				{
					labelColumn = GetFirstNonNumericColumn(fields);
				}
				if (needLabel)
				{
					if (labelColumn == null)
					{
						return null;
					}
				}

				// The value column is always required. Its fallback passes the label's name, or
				// null if there is no label, to GetFirstNumericColumn.
				Field valueColumn = valueColumnName == null ? null : GetField(fields, valueColumnName);
				if (valueColumn == null)
				{
					valueColumn = GetFirstNumericColumn(fields, labelColumn == null ? null : labelColumn.FieldName);
					if (valueColumn == null)
					{
						return null;
					}
				}

				// The target has no fallback, so a bullet graph whose TargetColumnName is null or
				// unresolved yields null.
				Field targetColumn = null;
				if (needTarget)
				{
					targetColumn = targetColumnName == null ? null : GetField(fields, targetColumnName);
					if (targetColumn == null)
					{
						return null;
					}
				}

				// Same test as the needLabel branch, so a default ViewType builds a single gauge,
				// whose label is optional.
				if (gaugeSettings.ViewType == DashboardGaugeViewType.SingleValue || gaugeSettings.ViewType == default(DashboardGaugeViewType))
				{
					SingleGaugeVisualizationDataSpec singleSpec =
						new SingleGaugeVisualizationDataSpec();
					singleSpec.Value = SingleMeasureList(
						new MeasureColumnSpec(VisualizationDataSpec.SingleValueSection, valueColumn,
						CreateSummarizationValueField(valueColumn)));
					if (labelColumn != null)
					{
						singleSpec.Label = new DimensionColumnSpec(VisualizationDataSpec.LabelSection, labelColumn,
							CreateSummarizationField(labelColumn));
					}
					return singleSpec;
				}
				else
				{
					// Reaching this branch means needLabel was true, so labelColumn is non-null
					// when it is added to Labels below.
					LinearGaugeVisualizationDataSpec linearSpec =
						new LinearGaugeVisualizationDataSpec();
					linearSpec.Value = SingleMeasureList(
						new MeasureColumnSpec(VisualizationDataSpec.SingleValueSection, valueColumn,
						CreateSummarizationValueField(valueColumn)));
					linearSpec.Labels.Add(new DimensionColumnSpec(VisualizationDataSpec.LabelSection, labelColumn,
						CreateSummarizationField(labelColumn)));
					// Only a bullet graph resolves a target; other linear views leave Target
					// unset.
					if (targetColumn != null)
					{
						linearSpec.Target = SingleMeasureList(
							new MeasureColumnSpec(VisualizationDataSpec.SingleValueSection, targetColumn,
							CreateSummarizationValueField(targetColumn)));
					}
					return linearSpec;
				}
			}
			else if (vizType == "MAP")
			{
				if (!(vizSettings is MapVisualizationSettings))
				{
					return null;
				}

				MapVisualizationSettings mapSettings = (MapVisualizationSettings)vizSettings;

				if (mapSettings.LocationType == DashboardMapLocationType.LatitudeLongitudeSingleField)
				{
					// no longer supported
					return null;
				}

				// The spec is created before validation but is discarded if the required columns
				// are missing.
				ScatterMapVisualizationDataSpec viz = new ScatterMapVisualizationDataSpec();
				string labelColumnName = mapSettings.DisplayColumnName;
				string displayValueColumnName = mapSettings.DisplayValueColumnName;
				// Geocoding uses one location column. Any other location type uses a
				// latitude/longitude pair. Names for the unused mode are set to null so their
				// lookups are skipped.
				bool isGeolocation = mapSettings.LocationType == DashboardMapLocationType.Geocoding;
				string locationColumnName = isGeolocation ? mapSettings.GeolocationColumnName : null;
				string latColumnName = isGeolocation ? null : mapSettings.LatitudeColumnName;
				string lonColumnName = isGeolocation ? null : mapSettings.LongitudeColumnName;
				Field labelColumn = labelColumnName == null ? null : GetField(fields, labelColumnName);
				Field displayValueColumn = displayValueColumnName == null ? null : GetField(fields, displayValueColumnName);
				Field locationColumn = locationColumnName == null ? null : GetField(fields, locationColumnName);
				Field latColumn = latColumnName == null ? null : GetField(fields, latColumnName);
				Field lonColumn = lonColumnName == null ? null : GetField(fields, lonColumnName);
				// Example: a non-geocoding map whose LongitudeColumnName does not resolve returns
				// null, even if latitude resolved.
				if ((isGeolocation && locationColumn == null) || (!isGeolocation && (latColumn == null || lonColumn == null)))
				{
					return null;
				}

				if (locationColumn != null)
				{
					viz.Location = new DimensionColumnSpec(VisualizationDataSpec.LocationSection, locationColumn, CreateSummarizationField(locationColumn));
				}
				else
				{
					// In the two-field mode latitude goes into Location and longitude into
					// Longitude, both in the location section. IsSingleLocationField is set false
					// to mark the pair.
					viz.Location = new DimensionColumnSpec(VisualizationDataSpec.LocationSection, latColumn, CreateSummarizationField(latColumn));
					viz.Longitude = new DimensionColumnSpec(VisualizationDataSpec.LocationSection, lonColumn, CreateSummarizationField(lonColumn));
					viz.IsSingleLocationField = false;
				}

				// The label and the display value are both optional. The display value becomes the
				// single measure in MapColor.
				if (labelColumn != null)
				{
					viz.Label = new DimensionColumnSpec(VisualizationDataSpec.LabelSection, labelColumn, CreateSummarizationField(labelColumn));
				}
				if (displayValueColumn != null)
				{
					viz.MapColor = SingleMeasureList(
						new MeasureColumnSpec(VisualizationDataSpec.ValuesSection, displayValueColumn, CreateSummarizationValueField(displayValueColumn)));
				}

				return viz;
			}
			else if (vizType == "HEAT_MAP")
			{
				// HEAT_MAP is recognized but always produces null.
				return null;
			}
			else if (vizType == "IMAGE")
			{
				// IMAGE never returns null. The settings are optional, any settings class still
				// reaches the GetUrlColumn fallback, and a spec without UrlColumn is returned if
				// nothing resolves.
				Field urlColumn = null;
				if (vizSettings is AssetVisualizationSettings)
				{
					string urlColumnName = ((AssetVisualizationSettings)vizSettings).UrlColumn;
					urlColumn = urlColumnName == null ? null : GetField(fields, urlColumnName);
				}
				if (urlColumn == null)
				{
					urlColumn = GetUrlColumn(fields);
				}

				AssetVisualizationDataSpec result = new AssetVisualizationDataSpec();
				if (urlColumn != null)
				{
					result.UrlColumn = new TabularColumnSpec(VisualizationDataSpec.ColumnsSection, urlColumn);
				}
				return result;
			}
			else if (vizType == "TREE_MAP")
			{
				// For tree maps, any settings class is accepted. Each column falls back
				// independently when unnamed or unresolved, but both are required.
				Field labelColumn = null;
				Field valueColumn = null;

				if (vizSettings is TreeMapVisualizationSettings)
				{
					TreeMapVisualizationSettings treeMapVisualizationSettings = (TreeMapVisualizationSettings)vizSettings;

					string labelColumnName = treeMapVisualizationSettings.LabelColumnName;
					string valueColumnName = treeMapVisualizationSettings.ValueColumnName;

					labelColumn = labelColumnName == null ? null : GetField(fields, labelColumnName);
					valueColumn = valueColumnName == null ? null : GetField(fields, valueColumnName);
				}

				if (labelColumn == null)
				{
					labelColumn = GetFirstNonNumericColumn(fields);
				}

				if (valueColumn == null)
				{
					valueColumn = GetFirstNumericColumn(fields, labelColumn == null ? null : labelColumn.FieldName);
				}

				if (valueColumn == null || labelColumn == null)
				{
					return null;
				}

				TreeMapVisualizationDataSpec treeMapSpec = new TreeMapVisualizationDataSpec();
				treeMapSpec.Labels.Add(new DimensionColumnSpec(VisualizationDataSpec.LabelSection, labelColumn, CreateSummarizationField(labelColumn)));
				treeMapSpec.Value = SingleMeasureList(
					new MeasureColumnSpec(VisualizationDataSpec.ValuesSection, valueColumn, CreateSummarizationValueField(valueColumn))
					);
				return treeMapSpec;
			}
			return null;
		}

		/// <summary>
		/// Only a MAP with MapVisualizationSettings is converted; every other input returns null.
		/// The result always gets the SCATTER_MAP type and WorldCountries region.
		/// </summary>
		private static VisualizationSettings MigrateVizSettings(string vizType, DataSpec dataSpec, VisualizationSettings vizSettings)
		{
			if (vizType == "MAP" && (vizSettings is MapVisualizationSettings))
			{
				MapVisualizationSettings mapVizSettings = (MapVisualizationSettings)vizSettings;
				ScatterMapVisualizationSettings result = new ScatterMapVisualizationSettings();
				result.VisualizationType = "SCATTER_MAP";
				result.Region = "WorldCountries";
				// Without a display value column, the result keeps its default conditional
				// formatting and colorization mode.
				if (mapVizSettings.DisplayValueColumnName != null)
				{
					ConditionalFormattingSpec cfSpec = null;
					// The display value name is looked up as a field for tabular data or as a
					// measure for XMLA data. Any other DataSpec leaves cfSpec null.
					if (dataSpec is TabularDataSpec)
					{
						Field f = GetField(((TabularDataSpec)dataSpec).Fields, mapVizSettings.DisplayValueColumnName);
						if (f != null)
						{
							cfSpec = f.ConditionalFormatting;
						}
					}
					else if (dataSpec is XmlaDataSpec)
					{
						XmlaMeasure m = GetMeasure(((XmlaDataSpec)dataSpec).Measures, mapVizSettings.DisplayValueColumnName);
						if (m != null)
						{
							cfSpec = m.ConditionalFormatting;
						}
					}
					// The colorization mode switches only when a formatting spec was actually
					// found on the field or measure.
					if (cfSpec != null)
					{
						result.ConditionalFormatting = cfSpec;
						result.ColorizationMode = DashboardScatterMapColorizationModeType.ConditionalFormatting;
					}
				}
				return result;
			}
			return null;
		}
		
		/// <summary>
		/// Candlestick and OHLC go to the financial builder, Composite to the composite builder,
		/// and Bubble and Scatter to the scatter builder. Every other chart type is built as a
		/// category chart. Any builder may return null.
		/// </summary>
		private static LabelsVisualizationDataSpec CreateChartVisualizationSpec(
			List<Field> fields,
			ChartVisualizationSettings chartSettings,
			Field labelColumn)
		{
			if (chartSettings.ChartType == DashboardChartType.Candlestick || chartSettings.ChartType == DashboardChartType.OHLC)
			{
				return CreateFinancialVisualizationSpec(fields, chartSettings, labelColumn);
			}

			if (chartSettings.ChartType == DashboardChartType.Composite)
			{
				return CreateCompositeVisualizationSpec(fields, chartSettings, labelColumn);
			}

			if (chartSettings.ChartType == DashboardChartType.Bubble || chartSettings.ChartType == DashboardChartType.Scatter)
			{
				return CreateScatterVisualizationSpec(fields, chartSettings, labelColumn);
			}

			return CreateCategoryVisualizationSpec(fields, chartSettings, labelColumn);
		}

		/// <summary>
		/// Resolves names in order, dropping any that GetField cannot find. A name listed twice is
		/// added twice. series must be non-null because Count is read directly.
		/// </summary>
		private static void AddSeries(List<Field> numFields, List<Field> fields, List<string> series)
		{
			int clCount = series.Count;
			for (int i = 0; i < clCount; i++)
			{
				string fieldName = series[i];
				Field f = GetField(fields, fieldName);
				if (f != null)
				{
					numFields.Add(f);
				}
			}
		}

		private static CategoryVisualizationDataSpec CreateCategoryVisualizationSpec(
		List<Field> fields,
		ChartVisualizationSettings chartSettings,
		Field labelColumn)
		{
			List<Field> numFields = new List<Field>();
			// Explicit series are used only when AllSeries is false and the list is non-empty.
			// Example: Series ["Sales","Foo"] with no Foo field gives numFields [Sales].
			if (!chartSettings.AllSeries && chartSettings.Series != null && chartSettings.Series.Count > 0)
			{
				AddSeries(numFields, fields, chartSettings.Series);
			}
			// If no explicit series was usable or resolved, all numeric fields except the label
			// are used instead.
			if (numFields.Count == 0)
			{
				AddAllNumericFields(numFields, fields, labelColumn);
			}
			// A chart with no numeric value fields cannot be built.
			if (numFields.Count == 0)
			{
				return null;
			}
			// The single label column becomes the only row, and each numeric field becomes one
			// value measure.
			CategoryVisualizationDataSpec result = new CategoryVisualizationDataSpec();
			result.Rows.Add(new DimensionColumnSpec(VisualizationDataSpec.LabelSection, labelColumn,
				CreateSummarizationField(labelColumn)));
			AddValueFields(result.Values, numFields, VisualizationDataSpec.ValuesSection);
			return result;
		}

		private static CompositeChartVisualizationDataSpec CreateCompositeVisualizationSpec(
			List<Field> fields,
			ChartVisualizationSettings chartSettings,
			Field labelColumn)
		{
			// Composite charts have no fallback. Each axis needs at least one resolved field,
			// otherwise null is returned.
			List<Field> leftAxisFields = new List<Field>();
			List<Field> rightAxisFields = new List<Field>();
			if (chartSettings.LeftAxisFields != null && chartSettings.LeftAxisFields.Count > 0)
			{
				AddSeries(leftAxisFields, fields, chartSettings.LeftAxisFields);
			}
			if (chartSettings.RightAxisFields != null && chartSettings.RightAxisFields.Count > 0)
			{
				AddSeries(rightAxisFields, fields, chartSettings.RightAxisFields);
			}
			if (leftAxisFields.Count == 0 || rightAxisFields.Count == 0)
			{
				return null;
			}
			CompositeChartVisualizationDataSpec result = new CompositeChartVisualizationDataSpec();
			result.Rows.Add(new DimensionColumnSpec(VisualizationDataSpec.LabelSection, labelColumn,
				CreateSummarizationField(labelColumn)));
			// Left-axis fields go to the Chart1 section and right-axis fields to the Chart2
			// section.
			AddValueFields(result.Chart1, leftAxisFields, VisualizationDataSpec.Chart1Section);
			AddValueFields(result.Chart2, rightAxisFields, VisualizationDataSpec.Chart2Section);
			return result;
		}

		/// <summary>
		/// Adds one measure per field, in field order, each tagged with the given section and its
		/// own summarization value field.
		/// </summary>
		private static void AddValueFields(List<MeasureColumnSpec> target, List<Field> fields, string section)
		{
			int flCount = fields.Count;
			for (int i = 0; i < flCount; i++)
			{
				Field f = fields[i];
				target.Add(new MeasureColumnSpec(section, f, CreateSummarizationValueField(f)));
			}
		}

		/// <summary>
		/// Explicit OHLC fields are used only if all four resolve. Otherwise every numeric
		/// non-label field is gathered and the first four are taken in field order. Example:
		/// fallback fields A, B, C, D, E give open A, high B, low C, close D, with E ignored.
		/// </summary>
		private static FinancialVisualizationDataSpec CreateFinancialVisualizationSpec(
			List<Field> fields,
			ChartVisualizationSettings chartSettings,
			Field labelColumn)
		{
			List<Field> numFields = new List<Field>();
			FinancialSettings fs = chartSettings.Financial;
			if (fs != null)
			{
				Field openF = fs.FinancialOpenField == null ? null : GetField(fields, fs.FinancialOpenField);
				Field highF = fs.FinancialHighField == null ? null : GetField(fields, fs.FinancialHighField);
				Field lowF = fs.FinancialLowField == null ? null : GetField(fields, fs.FinancialLowField);
				Field closeF = fs.FinancialCloseField == null ? null : GetField(fields, fs.FinancialCloseField);
				if (openF != null && highF != null && lowF != null && closeF != null)
				{
					numFields.Add(openF);
					numFields.Add(highF);
					numFields.Add(lowF);
					numFields.Add(closeF);
				}
			}
			// A partial explicit set, such as only open and close resolving, is discarded in
			// favour of the fallback.
			if (numFields.Count == 0)
			{
				AddAllNumericFields(numFields, fields, labelColumn);
			}
			// At least four numeric fields are required to fill open, high, low and close.
			if (numFields.Count == 0)
			{
				return null;
			}
			else if (numFields.Count < 4)
			{
				return null;
			}
			FinancialVisualizationDataSpec result = new FinancialVisualizationDataSpec();
			// A date label is aggregated by day, so each row is one daily bar.
			SummarizationDimensionField sdf = CreateSummarizationField(labelColumn);
			if (sdf is SummarizationDateField)
			{
				((SummarizationDateField)sdf).DateAggregationType = DashboardDateAggregationType.Day;
			}
			result.Rows.Add(new DimensionColumnSpec(VisualizationDataSpec.LabelSection, labelColumn, sdf));
			result.Open = SingleMeasureList(new MeasureColumnSpec(VisualizationDataSpec.OpenSection, numFields[0], CreateSummarizationValueField(numFields[0])));
			result.High = SingleMeasureList(new MeasureColumnSpec(VisualizationDataSpec.HighSection, numFields[1], CreateSummarizationValueField(numFields[1])));
			result.Low = SingleMeasureList(new MeasureColumnSpec(VisualizationDataSpec.LowSection, numFields[2], CreateSummarizationValueField(numFields[2])));
			result.Close = SingleMeasureList(new MeasureColumnSpec(VisualizationDataSpec.CloseSection, numFields[3], CreateSummarizationValueField(numFields[3])));
			return result;
		}

		// Scatter/BUBBLE related
		private static ScatterVisualizationDataSpec CreateScatterVisualizationSpec(
			List<Field> fields,
			ChartVisualizationSettings chartSettings,
			Field labelColumn)
		{
			// Explicit X and Y are used when both resolve. A bubble chart also needs Z, and if Z
			// is missing the explicit X and Y are dropped and the fallback is used. Example:
			// bubble with X and Y set, no Z, numeric fields [P, Q, R] gives X P, Y Q, radius R.
			bool isBubble = chartSettings.ChartType == DashboardChartType.Bubble;
			List<Field> numFields = new List<Field>();
			Field xAxisF = chartSettings.XAxisField == null ? null : GetField(fields, chartSettings.XAxisField);
			Field yAxisF = chartSettings.YAxisField == null ? null : GetField(fields, chartSettings.YAxisField);
			Field zAxisF = chartSettings.ZAxisField == null ? null : GetField(fields, chartSettings.ZAxisField);
			if (xAxisF != null && yAxisF != null)
			{
				if (zAxisF != null || !isBubble)
				{
					numFields.Add(xAxisF);
					numFields.Add(yAxisF);
					if (zAxisF != null && isBubble)
					{
						numFields.Add(zAxisF);
					}
				}
			}
			// The fallback picks all numeric non-label fields in field order, and the first two or
			// three are assigned to axes.
			if (numFields.Count == 0)
			{
				AddAllNumericFields(numFields, fields, labelColumn);
			}
			// Scatter needs at least two numeric fields and bubble needs three; with fewer, null
			// is returned.
			if (numFields.Count == 0)
			{
				return null;
			}
			else if (numFields.Count < (isBubble ? 3 : 2))
			{
				return null;
			}
			// The bubble spec is created as a subclass of the scatter spec, so the shared axes are
			// set once and only the radius needs the cast.
			ScatterVisualizationDataSpec result = isBubble ? (ScatterVisualizationDataSpec)(new BubbleVisualizationDataSpec()) : new ScatterVisualizationDataSpec();
			// As for financial charts, a date label is aggregated by day.
			SummarizationDimensionField sdf = CreateSummarizationField(labelColumn);
			if (sdf is SummarizationDateField)
			{
				((SummarizationDateField)sdf).DateAggregationType = DashboardDateAggregationType.Day;
			}
			result.Rows.Add(new DimensionColumnSpec(VisualizationDataSpec.LabelSection, labelColumn, sdf));
			result.XAxis = SingleMeasureList(new MeasureColumnSpec(VisualizationDataSpec.XAxisSection, numFields[0], CreateSummarizationValueField(numFields[0])));
			result.YAxis = SingleMeasureList(new MeasureColumnSpec(VisualizationDataSpec.YAxisSection, numFields[1], CreateSummarizationValueField(numFields[1])));
			if (isBubble)
			{
				((BubbleVisualizationDataSpec)result).Radius = SingleMeasureList(new MeasureColumnSpec(VisualizationDataSpec.RadiusSection, numFields[2], CreateSummarizationValueField(numFields[2])));
			}
			return result;
		}
		/// <summary>
		/// Appends each field whose FieldType is Number and whose FieldName differs from the
		/// label's. labelColumn must be non-null, since its FieldName is read for every field.
		/// </summary>
		private static void AddAllNumericFields(List<Field> numFields, List<Field> fields, Field labelColumn)
		{
			int flCount = fields.Count;
			for (int i = 0; i < flCount; i++)
			{
				Field f = fields[i];
				if (f.FieldType == DashboardDataType.Number && f.FieldName != labelColumn.FieldName)
				{
					numFields.Add(f);
				}
			}
		}

		/// <summary>
		/// Wraps one measure in a new list, for sections such as gauge value, axes and OHLC parts
		/// that each hold exactly one measure.
		/// </summary>
		private static List<MeasureColumnSpec> SingleMeasureList(MeasureColumnSpec measure)
		{
			return new List<MeasureColumnSpec>() { measure };
		}
	}
}
