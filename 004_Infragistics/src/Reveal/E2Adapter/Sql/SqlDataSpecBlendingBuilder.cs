/*
 * Adds to a tabular data spec the fields of tables reached through many-to-one relationships,
 * visiting tables breadth-first from a first-in, first-out queue. Each visit loads the table's
 * metadata asynchronously, builds a spec for the table if it lacks one, and joins that spec to the
 * spec it was reached from under a new alias. It queues the table's neighbors only while the depth
 * is below maxDepth. The next visit starts inside the metadata callback, so tables are processed
 * one at a time, and the final handler runs when the queue is empty.
 */
using System;

using Infragistics.Reveal.Core;
using Infragistics.Reveal.Core.Db;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Providers.Sql;

namespace Infragistics.Reveal.E2Adapter.Sql
{
    public class SqlDataSpecBlendingBuilder
    {
        private readonly IDatabaseMetadataProvider dbMetadataProvider;
        private readonly TableAliasGenerator tableAliasGenerator;
        /// <summary>
        /// With 1, only tables related directly to the base table are added; their own
        /// relationships are never followed.
        /// </summary>
        private readonly int maxDepth = 1;

        public SqlDataSpecBlendingBuilder(IDatabaseMetadataProvider dbMetadataProvider)
        {
            this.dbMetadataProvider = dbMetadataProvider;
            this.tableAliasGenerator = new TableAliasGenerator();
        }

        public TaskHandle ExtendDataSpecWithAdditionalTables(IDataLayerContext context, RequestContext requestContext,
            TabularDataSpec dataSpec, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Without a base table name, the spec is returned unchanged and the handler runs
            // synchronously.
            string baseTableName = SqlBasedDataSourceHelper.GetTable(dataSpec.DataSourceItem);
            if (baseTableName != null)
            {
                BaseDataSource dataSource = DashboardModelUtils.GetDataSource(dataSpec.DataSourceItem, requestContext);
                IServiceLocator serviceLocator = context.ServiceLocatorFactory.Create(context, requestContext);
                CPList visitQueue = new CPList();
                // The seed entry has no left spec, so the base table is not joined to anything.
                // Its right spec is the caller's own spec, so additional fields are added to that
                // same object.
                visitQueue.Add(new SqlDataSpecBlendingBuilderVisitData()
                {
                    Depth = 0,
                    RightDataSpec = dataSpec,
                    RightTableName = baseTableName,
                });

                // The handler receives the caller's spec object after the traversal has changed
                // it.
                return VisitNextTable(visitQueue, new CPDictionary(), serviceLocator, dataSource, () =>
                {
                    handler(dataSpec);
                }, errorHandler);
            }
            else
            {
                handler(dataSpec);
                return new TaskHandle();
            }
        }

        private TaskHandle VisitNextTable(CPList visitQueue, CPDictionary visitedTables, IServiceLocator serviceLocator,
            BaseDataSource dataSource, ExecutionBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Collects this visit's metadata task and the handle of the recursive next visit.
            TaskHandle th = new TaskHandle();
            if (visitQueue.Count > 0)
            {
                SqlDataSpecBlendingBuilderVisitData current = (SqlDataSpecBlendingBuilderVisitData)visitQueue[0];
                visitQueue.RemoveAt(0);
                // A name that has already been visited is dropped, and the traversal moves on, for
                // example when two relationships lead to the same table.
                if (visitedTables.ContainsKey(current.RightTableName))
                {
                    th.AddInternalTask(VisitNextTable(visitQueue, visitedTables, serviceLocator, dataSource, handler, errorHandler));
                    return th;
                }
                else
                {
                    TaskHandle taskHandle = dbMetadataProvider.GetDatabaseObject(serviceLocator, dataSource,
                        current.RightTableName, (table) =>
                    {
                        Table tableM = (Table)table;
                        // The table is marked as visited inside the callback, before its neighbors
                        // are queued. Because only one table is processed at a time, the mark is
                        // in place before the next item is taken from the queue.
                        visitedTables[tableM.Name] = tableM.Name;

                        // Queued related tables arrive without a spec, so one is built from all of
                        // the table's columns.
                        if (current.RightDataSpec == null)
                        {
                            DataSourceItem dataSourceItem = SqlMetadataProviderAdapter.CreateDataSourceItem(dataSource.Id, tableM);
                            current.RightDataSpec = this.BuildSimpleDataSpec(dataSourceItem, tableM);
                        }

                        // Joins this table's fields onto the spec that reached it, using a new
                        // alias and the relationship's columns oriented from the left side.
                        if (current.LeftDataSpec != null)
                        {
                            String alias = tableAliasGenerator.NextAlias();
                            current.LeftDataSpec.AddAdditionalFields(current.RightDataSpec, alias, current.LeftColumn, current.RightColumn, false);
                        }

                        // The base table at depth 0 queues its neighbors at depth 1. Depth 1 is
                        // not below maxDepth, so those neighbors queue nothing further.
                        if (current.Depth < maxDepth && tableM.Relationships != null)
                        {
                            CPList relationships = tableM.Relationships;
                            for (int i = 0; i < relationships.Count; i++)
                            {
                                String thisTable = tableM.Name;
                                bool manyToOne = false;
                                TableRelationship relationship = (TableRelationship)relationships[i];
                                SqlDataSpecBlendingBuilderVisitData next = new SqlDataSpecBlendingBuilderVisitData()
                                {
                                    Depth = current.Depth + 1,
                                    LeftDataSpec = current.RightDataSpec,
                                };
                                // Orients the relationship from the current table. For example, if
                                // Table1 is Orders, Table2 is Customers and the cardinality is
                                // ManyToOne, visiting Orders yields left Column1, right Column2
                                // and target Customers. When the current table is Table2,
                                // OneToMany is many-to-one from this side. When the table is
                                // neither Table1 nor Table2, nothing is queued.
                                if (thisTable == relationship.Table1)
                                {
                                    if (relationship.Cardinality == RelationshipCardinality.ManyToOne)
                                    {
                                        manyToOne = true;
                                    }
                                    next.LeftColumn = relationship.Column1;
                                    next.RightColumn = relationship.Column2;
                                    next.RightTableName = relationship.Table2;
                                }
                                else if (thisTable == relationship.Table2)
                                {
                                    if (relationship.Cardinality == RelationshipCardinality.OneToMany)
                                    {
                                        manyToOne = true;
                                    }
                                    next.LeftColumn = relationship.Column2;
                                    next.RightColumn = relationship.Column1;
                                    next.RightTableName = relationship.Table1;
                                }
                                // Only many-to-one links are queued; one-to-one, one-to-many and
                                // other cardinalities are skipped.
                                if (manyToOne)
                                {
                                    visitQueue.Add(next);
                                }
                            }
                        }
                        // The traversal continues from inside the callback, so the next table is
                        // requested only after this one has finished.
                        th.AddInternalTask(VisitNextTable(visitQueue, visitedTables, serviceLocator, dataSource, handler, errorHandler));
                    }, errorHandler);
                    // The metadata request handle is registered next to the nested visit handle
                    // added in the callback.
                    th.AddInternalTask(taskHandle);
                    return th;
                }
            }
            else
            {
                // An empty queue ends the traversal, and the completion handler runs synchronously
                // here.
                handler();
            }
            return th;
        }

        /// <summary>
        /// Creates one field per column in column order, setting only the name and data type; the
        /// field label stays unset.
        /// </summary>
        private TabularDataSpec BuildSimpleDataSpec(BaseDataSourceItem dataSourceItem, Table table)
        {
            TabularDataSpec dataSpec = new TabularDataSpec();
            dataSpec.DataSourceItem = dataSourceItem;
            for (int i = 0; i < table.Columns.Count; i++)
            {
                Infragistics.Reveal.Core.Db.TableColumn column = (Infragistics.Reveal.Core.Db.TableColumn)table.Columns[i];
                AddField(dataSpec, column.Name, column.DataType);
            }
            return dataSpec;
        }

        private static Field AddField(TabularDataSpec spec, String fieldName, DashboardDataType type)
        {
            Field field = new Field();
            field.FieldName = fieldName;
            field.FieldType = type;
            spec.Fields.Add(field);
            return field;
        }
    }

    /// <summary>
    /// One queue entry. The right fields describe the table to visit; the left fields give the spec
    /// it joins onto and the column on that side. The left spec is null only for the base table.
    /// </summary>
    public class SqlDataSpecBlendingBuilderVisitData
    {
        public int Depth { get; set; }
        public TabularDataSpec LeftDataSpec { get; set; }
        public String LeftColumn { get; set; }
        public TabularDataSpec RightDataSpec { get; set; }
        public String RightColumn { get; set; }
        public String RightTableName { get; set; }
    }
}
