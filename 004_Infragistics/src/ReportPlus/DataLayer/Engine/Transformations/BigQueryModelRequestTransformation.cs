/*
 * Rewrites a tabular data request so that its table source becomes a BigQuery ML.PREDICT call over
 * a model, then hands the same request straight to the success handler. Transform reads the model
 * id from the injected task and the project, dataset and table ids from the data source item's
 * properties. It builds the SELECT column list with GetPredictModelInputFields and wraps every
 * identifier with DelimitIdentifier. The request is changed in place: the item's "tableId"
 * property is overwritten with the subquery and flagged as qualified. Everything runs
 * synchronously before Transform returns.
 */
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using System;
using System.Collections.Generic;
using System.Text;

namespace Infragistics.ReportPlus.DataLayer.Engine.Transformations {
    public class BigQueryModelRequestTransformation : ITabularRequestTransformation {

        /// <summary>
        /// Task that supplies both the model id and the input-field renames; it is read on every
        /// Transform call.
        /// </summary>
        private BigQueryMLDataProcessingTask _bigQueryTask;

        public string TransformationName { get { return "BigQueryModel"; } }

        public BigQueryModelRequestTransformation(BigQueryMLDataProcessingTask bigQueryTask) {
            _bigQueryTask = bigQueryTask;
        }

        /// <summary>
        /// The handler is invoked before this returns, so the returned TaskHandle is created only
        /// after the work is already done.
        /// </summary>
        public TaskHandle Transform(IDataLayerContext context, TabularDataServiceRequest request,
            DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler) {

            string modelId = _bigQueryTask.ModelId;
            BaseDataSourceItem dataSourceItem = request.DataSpec.DataSourceItem;
            string tableId = (string)dataSourceItem.Properties.GetObjectValue("tableId");
            // Despite its name, this holds "project.dataset"; for example, projectId "p1" and
            // datasetId "d1" give "p1.d1".
            string datasetId = (string)dataSourceItem.Properties.GetObjectValue(EngineConstants.BQProjectId) + "." + (string)dataSourceItem.Properties.GetObjectValue(EngineConstants.BQDatasetId);

            // If the ID of the model does not contain the project or dataset ID, we need to construct a fully-qualified
            // version of the model's ID.

            string predictModelInputFields = GetPredictModelInputFields(request);
            // Example: model "m" becomes "p1.d1.m", while "d2.m" is left as is because it already
            // has a dot.
            if (!NativeStringUtility.Contains(modelId, '.')) {
                modelId = datasetId + "." + modelId;
            }
            // Example result: ML.PREDICT(MODEL `p1.d1.m`, (SELECT `a`, `x` AS `y` FROM
            // `p1.d1.t`)); each dotted path is quoted as one whole identifier.
            string predictSubQuery = "ML.PREDICT(MODEL " + DelimitIdentifier(modelId) + ", (SELECT " + predictModelInputFields + " FROM " + DelimitIdentifier(datasetId + "." + tableId) + "))";

            // Both properties are written onto the item shared by the request, so whatever
            // receives the request next sees the subquery in place of the table name.
            dataSourceItem.Properties.SetObjectValue("tableId", predictSubQuery);
            dataSourceItem.Properties.SetBoolValue("isTableIdQualified", true);

            handler.Invoke(request);
            return new TaskHandle();
        }

        /// <summary>
        /// Builds the comma-separated SELECT list. Non-calculated request fields come first, then
        /// the renamed model inputs. firstField is shared by both loops, so a separator appears
        /// only between items, never at the start.
        /// </summary>
        private string GetPredictModelInputFields(TabularDataServiceRequest request) {

            List<Field> fields = DashboardModelUtils.GetNonCalculatedFields(request.DataSpec.Fields);
            StringBuilder builder = new StringBuilder();
            bool firstField = true;
            foreach (Field f in fields) {
                // Only fields whose TableAlias is null are selected; aliased fields are left out
                // of the list.
                if (f.TableAlias == null) {
                    if (firstField) {
                        firstField = false;
                    } else {
                        builder.Append(", ");
                    }
                    builder.Append(DelimitIdentifier(f.FieldName));
                }
            }
            // Example: ResultColumnName "Sales" with InputColumnName "amount" adds "`Sales` AS
            // `amount`".
            foreach (DataProcessingInputField inputField in _bigQueryTask.InputFields) {
                string resultColumnName = inputField.ResultColumnName;
                string inputColumnName = inputField.InputColumnName;
                // Adds an alias only when the result and input names differ, and starts with ", "
                // only if a field came before.
                if (resultColumnName != null && inputColumnName != null && resultColumnName != inputColumnName) {
                    if (firstField) {
                        firstField = false;
                    } else {
                        builder.Append(", ");
                    }
                    builder.Append(DelimitIdentifier(resultColumnName));
                    builder.Append(" AS ");
                    builder.Append(DelimitIdentifier(inputColumnName));
                }
            }
            return NativeDataLayerUtility.GetStringFromBuilder(builder);
        }

        /// <summary>
        /// Backslashes are escaped before backticks. If backticks were escaped first, the backslash
        /// added in front of each backtick would then be doubled as well. Example: a`b becomes
        /// `a\`b`. A null identifier gives "``", because concatenating null yields empty text.
        /// </summary>
        private static string DelimitIdentifier(string identifier) {
            return "`" + (identifier == null ? identifier : identifier.Replace("\\", "\\\\").Replace("`", "\\`")) + "`";
        }
    }
}
