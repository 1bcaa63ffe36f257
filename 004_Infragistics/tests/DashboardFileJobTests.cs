/*
 * Tests that a dashboard survives the compressed JSON file format and that files in older format
 * versions still load. CreateDashboard builds one widget whose fields, filters, formatting,
 * summarization and gauge settings all differ from their defaults. Each test serializes the
 * dashboard with DashboardSerializationHelper, reads it back, wraps the result in a DashboardModel
 * and compares. The tests for older versions put a lower FormatVersion into the ToJson dictionary
 * and load that JSON as uncompressed text.
 */
using System.Collections.Generic;
using System.IO;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Newtonsoft.Json;
using Xunit;

namespace Infragistics.Tests
{
    public class DashboardFileJobTests
    {
        /// <summary>
        /// The fields are added in the order Region, Amount, Date, and the tests index Fields[0]
        /// and Fields[1] by that order. Each setting is changed from its default so that losing it
        /// in the file would show.
        /// </summary>
        private static DashboardModel CreateDashboard()
        {
            var ds = new DataSource { Id = "ds1", Provider = "CSVLOCALFILEPROVIDER", Description = "Sales" };
            var spec = new TabularDataSpec { DataSourceItem = new DataSourceItem { Id = "item1", DataSourceId = "ds1", Title = "sales" } };
            var amount = new Field("Amount", "Amount", DashboardDataType.Number)
            {
                Formatting = new NumberFormattingSpec { DecimalDigits = 2 },
                Filter = new NumberFilter { FilterType = DashboardFilterEnumType.FilterByRule, RuleType = DashboardNumberRuleType.AboveValue, Value = 3 }
            };
            var date = new Field("Date", DashboardDataType.Date) { Filter = new DateTimeFilter { RuleType = DashboardDateRuleType.YearToDate } };
            var region = new Field("Region", DashboardDataType.String) { Sorting = DashboardSortingType.Desc };
            // A SelectedValues filter that keeps only East; the value is added after the filter is
            // created because SelectedValues is filled through the filter instance.
            region.Filter = new StringFilter { FilterType = DashboardFilterEnumType.SelectedValues };
            region.Filter.SelectedValues.Add(new FilterValue("East", "East"));
            spec.Fields.AddRange(new[] { region, amount, date });
            // Version6FileWithADrilledQuarterRowLoads sets AdHocFields back to null.
            spec.SummarizationSpec = new SummarizationSpec { HideGrandTotalCol = true, AdHocFields = 2 };
            spec.SummarizationSpec.Rows.Add(new SummarizationRegularField { FieldName = "Region" });
            spec.SummarizationSpec.Values.Add(new SummarizationValueField { FieldName = "Amount", AggregationType = DashboardAggregationType.Avg });

            var dashboard = new DashboardModel { Title = "Sales dashboard" };
            dashboard.DataSources.Add(ds);
            dashboard.Widgets.Add(new Widget
            {
                Id = "w1",
                Title = "By region",
                DataSpec = spec,
                VisualizationSettings = new GaugeVisualizationSettings { VisualizationType = "GAUGE", ViewType = DashboardGaugeViewType.BulletGraph, ValueColumnName = "Amount" }
            });
            return dashboard;
        }

        [Fact]
        public void DashboardSavedToRdashLoadsBackTheSame()
        {
            DashboardModel dashboard = CreateDashboard();
            // The dashboard is written as the bytes of a file and read back through a stream, as a
            // saved file would be.
            byte[] file = DashboardSerializationHelper.SerializeCompressedJsonDashboardBytes(dashboard);

            var loaded = new DashboardModel(DashboardSerializationHelper.DeserializeDashboard(new MemoryStream(file)));

            // Comparing the serialized ToJson of both models catches any property that is lost or
            // changed. The typed checks that follow confirm that values come back as the right
            // classes and types.
            Assert.Equal(JsonConvert.SerializeObject(dashboard.ToJson()), JsonConvert.SerializeObject(loaded.ToJson()));
            var spec = (TabularDataSpec)loaded.Widgets[0].DataSpec;
            // The threshold was set as 3 and comes back as the double 3.0.
            Assert.Equal(3.0, ((NumberFilter)spec.Fields[1].Filter).Value);
            Assert.Equal("East", spec.Fields[0].Filter.SelectedValues[0].Value);
            Assert.Equal(DashboardGaugeViewType.BulletGraph, ((GaugeVisualizationSettings)loaded.Widgets[0].VisualizationSettings).ViewType);
            Assert.Equal(DashboardAggregationType.Avg, spec.SummarizationSpec.Values[0].AggregationType);
        }

        [Fact]
        public void EditorSettingsSurviveTheFile()
        {
            DashboardModel dashboard = CreateDashboard();
            var spec = (TabularDataSpec)dashboard.Widgets[0].DataSpec;
            // Scales style with a single number rule; Assert.Single later checks that the
            // definition list is not duplicated or dropped.
            spec.SummarizationSpec.Values[0].ConditionalFormatting = new ConditionalFormattingSpec { FormattingStyle = ConditionalFormattingStyle.Scales, Definitions = { new ConditionalFormattingNumberRuleDefinition { Value = 3 } } };
            // Both flags are set to true so that a loader falling back to defaults would fail the
            // checks.
            var cubeFilter = new XmlaRegularFilter { FilterType = DashboardFilterEnumType.SelectedValues, SelectedValuesByMemberCaption = true, SelectedValuesUsesContainsOperator = true };
            var cube = new XmlaDataSpec { DataSourceItem = new DataSourceItem { Id = "cube1", DataSourceId = "ds1", Title = "cube" } };
            cube.Filters.Add(new XmlaDimension { UniqueName = "[Region]", XmlaFilter = new XmlaFilter { UniqueName = "[Region]", Filter = cubeFilter } });
            // The cube widget is added second, which is why the loaded one is read as Widgets[1].
            dashboard.Widgets.Add(new Widget { Id = "w2", Title = "Cube", DataSpec = cube, VisualizationSettings = new GridVisualizationSettings() });
            byte[] file = DashboardSerializationHelper.SerializeCompressedJsonDashboardBytes(dashboard);

            var loaded = new DashboardModel(DashboardSerializationHelper.DeserializeDashboard(new MemoryStream(file)));

            var loadedSpec = (TabularDataSpec)loaded.Widgets[0].DataSpec;
            Assert.Equal(ConditionalFormattingStyle.Scales, loadedSpec.SummarizationSpec.Values[0].ConditionalFormatting.FormattingStyle);
            Assert.Single(loadedSpec.SummarizationSpec.Values[0].ConditionalFormatting.Definitions);
            var loadedFilter = (XmlaRegularFilter)((XmlaDataSpec)loaded.Widgets[1].DataSpec).Filters[0].XmlaFilter.Filter;
            Assert.True(loadedFilter.SelectedValuesByMemberCaption);
            Assert.True(loadedFilter.SelectedValuesUsesContainsOperator);
        }

        [Fact]
        public void Version7FileGetsItsMainDateFilterRenamedOnLoad()
        {
            DashboardModel dashboard = CreateDashboard();
            // A date global filter with the main id, plus a binding from the Date field to that
            // id, gives the loader both ends to rename.
            dashboard.GlobalFilters.Add(new DateGlobalFilter { Id = DateGlobalFilter.MainDateGlobalFilterId, RuleType = DashboardDateRuleType.YearToDate });
            dashboard.Widgets[0].DataSpec.Bindings.Bindings.Add(new Binding
            {
                Source = new FieldBindingSource { FieldName = "Date" },
                Target = new DateGlobalFilterBindingTarget { GlobalFilterId = DateGlobalFilter.MainDateGlobalFilterId }
            });
            Dictionary<string, object> json = dashboard.ToJson();
            // Writing 7 into the JSON makes the loader treat this as a version 7 file. The
            // assertions require that the main filter gets a new id, that the binding follows it,
            // and that the model ends at CURRENT_FORMAT_VERSION.
            json["FormatVersion"] = 7;

            // This reads plain JSON text, not the compressed file bytes used above.
            var loaded = new DashboardModel(DashboardSerializationHelper.DeserializeDashboardFromJsonStream(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(json)))));

            string newId = loaded.GlobalFilters[0].Id;
            Assert.NotEqual(DateGlobalFilter.MainDateGlobalFilterId, newId);
            Assert.Equal(newId, loaded.Widgets[0].DataSpec.Bindings.Bindings[0].Target.GlobalFilterId);
            Assert.Equal(DashboardModel.CURRENT_FORMAT_VERSION, loaded.FormatVersion);
        }

        [Fact]
        public void Version6FileWithADrilledQuarterRowLoads()
        {
            DashboardModel dashboard = CreateDashboard();
            var summarization = ((TabularDataSpec)dashboard.Widgets[0].DataSpec).SummarizationSpec;
            summarization.AdHocFields = null;
            // A quarter row drilled into one element is inserted before Region, so the spec has
            // two rows.
            var quarter = new SummarizationDateField { FieldName = "Date", DateAggregationType = DashboardDateAggregationType.Quarter };
            quarter.DrillDownElements.Add("2024-Q1");
            summarization.Rows.Insert(0, quarter);
            Dictionary<string, object> json = dashboard.ToJson();
            json["FormatVersion"] = 6;
            byte[] text = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(json));

            // Loading runs on a task so that a load that never finishes fails within 10 seconds
            // instead of hanging the test run.
            var load = System.Threading.Tasks.Task.Run(() => new DashboardModel(DashboardSerializationHelper.DeserializeDashboardFromJsonStream(new MemoryStream(text))));

            Assert.True(load.Wait(System.TimeSpan.FromSeconds(10)), "loading did not finish");
            var rows = ((TabularDataSpec)load.Result.Widgets[0].DataSpec).SummarizationSpec.Rows;
            Assert.Equal(DashboardDateAggregationType.Quarter, ((SummarizationDateField)rows[0]).DateAggregationType);
            // Both the quarter row and the Region row must still be present after loading.
            Assert.Equal(2, rows.Count);
        }
    }
}
