/*
 * Assembles a dashboard model around one composite data source that joins several data source
 * items by alias. Each Join call records a data set item whose fields have filters and hidden
 * flags cleared. It also adds those fields to a shared CQL projection and to the main widget spec,
 * and extends the CQL FROM node. The first call sets the base table; later calls add left joins on
 * a single field pair. AddMoreFields adds columns to an alias that is already joined. Build turns
 * the gathered projection and FROM node into the JoinExpression text and wraps the data source and
 * one widget in a new DashboardModel.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql;

namespace Infragistics.ReportPlus.DataLayer
{
    public class CompositeDataSourceBuilder
    {
        private readonly CompositeDataSource ds;
        private readonly TabularDataSpec mainDataSpec;
        /// <summary>
        /// These two nodes collect state across Join and AddMoreFields calls and become query text
        /// only in Build.
        /// </summary>
        CqlProjectionNode _currentCompositeProjection;
        CqlJoinSourceNode _currentCompositeFrom; 

        public CompositeDataSourceBuilder()
        {
            _currentCompositeProjection = CqlProjectionNode.Create();
            _currentCompositeFrom = CqlJoinSourceNode.Create();

			ds = new CompositeDataSource();
            // The generated id links the composite item to this data source through DataSourceId.
            ds.Id = NativeStringUtility.GenerateUID();
            ds.Provider = ProviderKeys.CompositeProviderKey;
            CompositeDataSourceItem i = new CompositeDataSourceItem();
            i.DataSourceId = ds.Id;
            mainDataSpec = new TabularDataSpec();
            mainDataSpec.DataSourceItem = i;
        }

        public CompositeDataSourceBuilder Join(DataSourceItem dsi, string alias, List<Field> fields, 
            string leftAlias, string leftField, string rightField)
        {
            DataSetItem dataSetItem = new DataSetItem();
            dataSetItem.Alias = alias;
            TabularDataSpec ts = new TabularDataSpec();
            ts.DataSourceItem = dsi;
            ts.Fields = RemoveFilters(fields);
            dataSetItem.DataSpec = ts;
            ds.DataSetItems.Add(dataSetItem);

            AddFieldsToProjection(alias, fields);
            // For the first data set, leftAlias, leftField and rightField are ignored; the alias
            // only becomes the base source.
            if (ds.DataSetItems.Count == 1) 
            {
                _currentCompositeFrom.Source = CqlTableAliasNode.Create(alias);
            }
            else 
            { 
                // The join is a left join on leftAlias.leftField = alias.rightField. For example,
                // Join(x,"A",...) then Join(y,"B",f,"A","Id","AId") gives B left-joined on A.Id =
                // B.AId, so rows of A with no match remain.
                CqlJoinNode join = CqlJoinNode.Create(alias, CqlJoinType.Left_Join);
                _currentCompositeFrom.Joins.Add(join);
                CqlEqConditionNode condition = new CqlEqConditionNode();
                condition.Attribute1 = CqlTableAttributeNode.Create(leftAlias, leftField);
                condition.Attribute2 = CqlTableAttributeNode.Create(alias, rightField);
                join.JoinCondition.EqConditions.Add(condition);
            }
            return this;
        }

        /// <summary>
        /// Hidden or filtered fields are swapped for copies with IsHidden false and Filter null,
        /// and other fields are reused. Each joined data set therefore loads all its rows and
        /// columns.
        /// </summary>
        private List<Field> RemoveFilters(List<Field> fields)
        {
            List<Field> results = new List<Field>();
            foreach (Field field in fields)
            {
                if (field.IsHidden || field.Filter != null)
                {
                    Field newField = new Field(field);
                    
                    newField.IsHidden = false;
                    newField.Filter = null;
                    results.Add(newField);
                }
                else
                {
                    results.Add(field);
                }
            }
            return results;
        }

        private void AddFieldsToProjection(string alias, List<Field> fields)
        {
            foreach (Field field in fields)
            {
                // Each projected column is named by the bare field name, without the alias prefix.
                CqlTableAttributeAliasNode column = CqlTableAttributeAliasNode.Create(field.FieldName, alias, field.FieldName);
                _currentCompositeProjection.Columns.Add(column);
            }
            // The main widget spec gets the caller's fields, keeping their filters and hidden
            // flags, unlike the per-alias data set spec.
            mainDataSpec.Fields.AddRange(fields);
            
        }

		public CompositeDataSourceBuilder AddMoreFields(string alias, List<Field> fields)
		{
			((TabularDataSpec) ds.DataSetItemForAlias(alias).DataSpec).Fields.AddRange(RemoveFilters(fields));
			AddFieldsToProjection(alias, fields);
			return this;
		}


        public DashboardModel.DashboardModel Build()
        {
            CqlQueryGenerator cqlGenerator = new CqlQueryGenerator();
            CqlSelectStatementNode selectStatement = CqlSelectStatementNode.Create();
            CqlSelectCoreNode selectCore = new CqlSelectCoreNode();
            selectStatement.Unions.Add(selectCore);
            selectCore.Projection = _currentCompositeProjection;
            selectCore.Source = _currentCompositeFrom;
            // One select core holds the projection and the join source, and the generator renders
            // it into the join expression text.
            ds.JoinExpression = cqlGenerator.BuildQuery(selectStatement);

            var dm = new DashboardModel.DashboardModel();
            
            dm.DataSources.Add(ds);
            // The only widget shows the main spec with every projected field.
            dm.Widgets.Add(new Widget() { Id = NativeDataLayerUtility.NewUuid(), DataSpec = mainDataSpec });
            return dm;
        }
    }
}
