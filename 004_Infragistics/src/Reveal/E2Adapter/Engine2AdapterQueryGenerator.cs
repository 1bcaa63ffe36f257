/*
 * Builds the query objects that the summarization storage later hands back to itself. Instead of
 * SQL, each query only packages the data spec or field lists it was given, and the storage adapter
 * unwraps them by type. For a summarization, the generator makes one main query. When values
 * exist, it can also make separate grand-total cell, total-row and total-column queries, which
 * reuse the same filters with a reduced spec.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api.Dataset;
using Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.Reveal.Core.Query;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;

namespace Infragistics.Reveal.E2Adapter
{
    internal class Engine2AdapterQueryGenerator : IQueryGenerator
    {
        public IQuery GenerateDistinctValuesQuery(string fieldName, DashboardDataType fieldType, List<String> additionalSelectedFields, bool keepOriginalOrdering, int? maxRows, List<Field> filters, IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext, DataLayerErrorBlock errorHandler)
        {
            throw new NotImplementedException();
        }

        public IQuery GenerateFiltersQuery(List<Field> selectedFields, List<Field> filters, IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext)
        {
            return new DummyFiltersQuery(selectedFields, filters);
        }

        public IQuery GenerateQuery(IDataLayerContext context, DatasetQuery query, DataLayerErrorBlock errorHandler)
        {
            throw new NotImplementedException();
        }


        public IQuery GenerateQuery(IDataLayerContext context, CqlSelectStatementNode cqlStatement, DataLayerErrorBlock errorHandler)
        {
            throw new NotImplementedException();
        }

        public IQuery GenerateRawDataQuery(int maxRows, bool includeRowId, IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext)
        {
            throw new NotImplementedException();
        }

        public SummarizationQueries GenerateSummarizationQueries(WidgetContext requestContext, TabularDataSpec dataSpec, List<Field> filters, bool forceTotalColumn, IDataLayerContext dataLayerContext)
        {
            var spec = dataSpec.SummarizationSpec;

            // When IsSortByFieldUsed reports true, no queries are built and null is returned, so
            // callers must handle a null result.
            if (spec.IsSortByFieldUsed())
            {
                return null;
            }

            Reveal.E2Adapter.DummyQuery query = new DummyQuery(dataSpec, filters, forceTotalColumn);
            var res = new SummarizationQueries();
            res.SummarizationQuery = query;

            if (spec.Values.Count > 0)
            {
                // Totals are added only when values exist, the matching hide flag is off, and that
                // axis has at least one field. For example, two row fields, no columns and
                // HideGrandTotalRow false give a grand-total cells query but no total-column or
                // total-row query.
                bool addGrandTotalRow = !spec.HideGrandTotalRow && spec.Rows.Count > 0;
                bool addGrandTotalColumn = !spec.HideGrandTotalCol && spec.Columns.Count > 0;

                if (addGrandTotalRow)
                {
                    // This spec keeps only the values and adds no rows or columns, so the
                    // aggregation runs over all filtered data.
                    SummarizationSpec grandTotalCellsQuerySpec = new SummarizationSpec();
                    grandTotalCellsQuerySpec.Values.AddRange(spec.Values);
                    var grandTotalCellsSpec = new TabularDataSpec(dataSpec);
                    grandTotalCellsSpec.SummarizationSpec = grandTotalCellsQuerySpec;
                    res.GrandTotalCellsQuery = new DummyQuery(grandTotalCellsSpec, filters, false);
                    if (addGrandTotalColumn)
                    {
                        // The total row groups by the original column fields, placed as rows,
                        // which gives one total per column value. It is built only when both grand
                        // totals apply.
                        SummarizationSpec totalRowSpec = new SummarizationSpec();
                        totalRowSpec.Values.AddRange(spec.Values);
                        totalRowSpec.Rows.AddRange(spec.Columns);
                        var totalRow = new TabularDataSpec(dataSpec);
                        totalRow.SummarizationSpec = totalRowSpec;
                        res.TotalRowQuery = new DummyQuery(totalRow, filters, false);
                    }
                }

                if (addGrandTotalColumn)
                {
                    // The total column groups by the original row fields, which gives one total
                    // per row value.
                    SummarizationSpec totalColumnSpec = new SummarizationSpec();
                    totalColumnSpec.Values.AddRange(spec.Values);
                    totalColumnSpec.Rows.AddRange(spec.Rows);
                    var totalRow = new TabularDataSpec(dataSpec);
                    totalRow.SummarizationSpec = totalColumnSpec;
                    res.TotalColumnQuery = new DummyQuery(totalRow, filters, false);
                }
            }

            // This flag is set independently of the totals above, so it can be set even when the
            // spec has no values.
            if (spec.HasFilteringInValues())
            {
                res.PostFiltersMissing = true;
            }

            return res;
        }
    }
}
