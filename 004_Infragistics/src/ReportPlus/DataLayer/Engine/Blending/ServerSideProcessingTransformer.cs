/*
 * Rewrites a widget's tabular data spec so its joins and calculated fields run on the data source
 * as one server-side query. After resolving the selected fields it feeds a fresh processing
 * delegate, in order, the non-calculated fields, the main table, the calculated expressions, and
 * each additional table with its join conditions, then asks it for the query text. Any failing
 * step returns false before the final edits to the spec; on success the query is stored on the
 * data source item and the join details are removed.
 */
using Infragistics.ReportPlus.DashboardModel;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Transformations;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer.Engine.Blending
{
    public class ServerSideProcessingTransformer : IServerSideProcessingTransformer
    {
        private readonly IProvideServerSideProcessingDelegate serverSideProcessingDelegateProvider;

        public ServerSideProcessingTransformer(IProvideServerSideProcessingDelegate serverSideProcessingDelegateProvider)
        {
            this.serverSideProcessingDelegateProvider = serverSideProcessingDelegateProvider;
        }

        public virtual bool TransformToServerSideProcessing(IDataLayerContext context, Widget newWidget,
            WidgetContext widgetContext, DataLayerErrorBlock errorHandler)
        {
            IServerSideProcessingDelegate serverSideProcessingDelegate =
                this.serverSideProcessingDelegateProvider.CreateServerSideProcessingDelegate(context);

            TabularDataSpec tabularDataSpec = (TabularDataSpec)newWidget.DataSpec;

            BaseDataSourceItem dataSourceItem = newWidget.DataSpec.DataSourceItem;
            BaseDataSource dataSource = DashboardModelUtils.GetDataSource(dataSourceItem, widgetContext);
            List<Field> manualBindingFields = BindingSupport.GetBindingFields(newWidget, widgetContext);

            List<Field> selectedFields = TabularQueryPlanner.GetSelectedFields(null, dataSource, dataSourceItem,
                tabularDataSpec.Fields, manualBindingFields, tabularDataSpec.SummarizationSpec, context, widgetContext,
                errorHandler);

            // A null list means field selection failed.
            if (selectedFields == null)
            {
                return false;
            }

            // Calculated fields are left out here; they reach the delegate through
            // ProcessExpressions below.
            List<Field> nonCalculated = DashboardModelUtils.GetNonCalculatedFields(selectedFields);
            serverSideProcessingDelegate.ProcessSelectedFields(nonCalculated);

            if (!serverSideProcessingDelegate.ProcessMainTable(dataSource, dataSourceItem, errorHandler))
            {
                return false;
            }


            Dictionary<string, object> variables = new Dictionary<string, object>();
            // The user time zone is given to the expressions as _userTimeZone only when a widget
            // context is present.
            if (widgetContext != null)
            {
                variables["_userTimeZone"] =
                    widgetContext.UserTimeZone;
            }

            if (!PrepareExpressionsForJoin(serverSideProcessingDelegate, tabularDataSpec.Fields,
                DataBlendingModelUtils.CollectJoinCalculatedFields(tabularDataSpec), variables, errorHandler))
            {
                return false;
            }

            // For each additional table the delegate gets the table, then every join condition as
            // a left and right field name pair, then the end call, so these calls must stay in
            // this order.
            foreach (AdditionalTable additionalTable in tabularDataSpec.AdditionalTables)
            {
                BaseDataSourceItem joinDataSourceItem = additionalTable.DataSpec.DataSourceItem;
                BaseDataSource joinDataSource = DashboardModelUtils.GetDataSource(joinDataSourceItem, widgetContext);
                if (!serverSideProcessingDelegate.ProcessJoinTable(joinDataSource, joinDataSourceItem,
                    additionalTable.Alias, errorHandler))
                {
                    return false;
                }

                foreach (JoinCondition condition in additionalTable.JoinConditions)
                {
                    serverSideProcessingDelegate.ProcessJoinCondition(condition.LeftFieldName,
                        condition.RightFieldName);
                }

                serverSideProcessingDelegate.ProcessEndJoinTable();
            }

            // The query is written to both Parameters and Properties under RPCustomQuery with
            // server aggregation mode on; table aliases and additional tables are then cleared, so
            // the spec reads as a single-table query over that text.
            string queryString = serverSideProcessingDelegate.GetQuery();
            tabularDataSpec.DataSourceItem.Parameters.SetObjectValue(EngineConstants.RPCustomQuery, queryString);
            tabularDataSpec.DataSourceItem.Properties.SetObjectValue(EngineConstants.RPCustomQuery, queryString);
            tabularDataSpec.DataSourceItem.Properties.SetBoolValue(ProviderKeys.ServerAggregationMode, true);
            tabularDataSpec.Fields.ForEach(delegate (Field field) { field.TableAlias = null; });
            tabularDataSpec.AdditionalTables = null;
            return true;
        }

        private bool PrepareExpressionsForJoin(IServerSideProcessingDelegate serverSideProcessingDelegate, List<Field> allFields, List<Field> calculatedFieldsInJoin, Dictionary<string, object> variables, DataLayerErrorBlock errorHandler)
        {
            // A null from the sort signals failure; the sorted calculated fields go to the
            // delegate together with the fields used in joins and the full field list.
            List<Field> calculatedFields = CalculatedFieldsTransformation.SortCalculatedFields(DashboardModelUtils.GetCalculatedFields(allFields), errorHandler);
            if (calculatedFields == null)
            {
                return false;
            }

            return serverSideProcessingDelegate.ProcessExpressions(calculatedFieldsInJoin, calculatedFields, allFields, variables, errorHandler);
        }
    }
}
