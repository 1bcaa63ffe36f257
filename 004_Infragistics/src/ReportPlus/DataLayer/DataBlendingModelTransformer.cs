/*
 * Rewrites a widget that blends data from several tables into a widget that reads one composite
 * data source, and builds the composite definitions it needs along the way.
 * MutateToDigestibleWidget creates a transformer, adds the main table first and then each
 * additional table in order, and finally points the widget's data spec at the last composite
 * built. Each table becomes a data set item of the current composite. Its fields go into a
 * projection kept in the widget's field order, and its join conditions become left joins. When a
 * join refers to a field the current composite does not yet expose, that composite is finished and
 * wrapped as the single source of a new parent composite, so composites nest. Calculated fields
 * join a composite's field list once every table their expression reads from has been added.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;
using Infragistics.ReportPlus.DataLayer.Providers.Composite;
using Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql;
using System;

namespace Infragistics.ReportPlus.DataLayer {
    public class DataBlendingModelTransformer {
        static readonly ILogger _logger = LoggerFactory.Instance.GetLogger("DataBlendingModelTransformer");
        private readonly string _widgetId;
        private readonly TabularDataSpec _widgetDataSpec;
        private readonly string _mainTableAlias;
        private readonly List<BaseDataSource> _allCompositeDataSources;
        /// <summary>
        /// Maps each calculated field name to the distinct table aliases its expression reads, with
        /// unprefixed columns counted under the main alias.
        /// </summary>
        private readonly CPDictionary _calculatedFieldTableAliases;
        /// <summary>
        /// Aliases of tables added so far; FinishCurrentComposite places a calculated field only
        /// when all of its dependency aliases are in here.
        /// </summary>
        private readonly CPList _knownTableAliases;
        /// <summary>
        /// State of the composite being built. NestTheComposite replaces the composite, the
        /// projection columns and the join source, but keeps the projection field list, which
        /// carries across nesting.
        /// </summary>
        private CompositeDataSource _currentComposite;
        private CqlProjectionNode _currentCompositeProjection;
        private List<Field> _currentCompositeProjectionFields;
        private CqlJoinSourceNode _currentCompositeFrom;
        /// <summary>
        /// Set only by CheckField, so the error callback can report that message in place of the
        /// caught error.
        /// </summary>
        private string _errorMessage;

        /// <summary>
        /// Mutates widgetClone in place and appends every composite it creates to
        /// newCompositeDataSources. The widget ends up reading the outermost composite, with the
        /// projected fields as its fields and no additional tables. The second delegate passes a
        /// failure to errorBlock, preferring the transformer's own join-condition message when one
        /// was recorded.
        /// </summary>
        public static bool MutateToDigestibleWidget(Widget widgetClone, List<BaseDataSource> newCompositeDataSources, DataLayerErrorBlock errorBlock) {
            LogModel(widgetClone, newCompositeDataSources, "before");
            var widgetDataSpec = (TabularDataSpec)widgetClone.DataSpec;
            // Declared outside the delegate so the error handler can read _errorMessage from it;
            // it stays null if the constructor itself fails.
            DataBlendingModelTransformer transformer = null;
            return NativeDataLayerUtility.TryCatch(
                delegate {
                    transformer = new DataBlendingModelTransformer(widgetClone.Id, widgetDataSpec, newCompositeDataSources);
                    transformer.SetMainTable();
                    transformer.AddAllTables();
                    // At this point _currentComposite is the outermost composite, because each
                    // nesting replaces it with a new parent.
                    widgetDataSpec.DataSourceItem = CompositeDataSourceItem(widgetClone.DataSpec.DataSourceItem, transformer._currentComposite.Id);
                    widgetDataSpec.Fields = transformer._currentCompositeProjectionFields;
                    widgetDataSpec.AdditionalTables = null;
                    LogModel(widgetClone, newCompositeDataSources, "after");
                },
                delegate (ReportPlusError e) {
                    if (transformer != null && transformer._errorMessage != null) {
                        errorBlock(new ReportPlusError(transformer._errorMessage));
                    } else {
                        errorBlock(e);
                    }
                }
            );
        }

        private static void LogModel(Widget widgetClone, List<BaseDataSource> newCompositeDataSources, string when) {
            // Serializes only under debug logging, since it walks the whole widget and every
            // composite.
            if (_logger.IsDebugEnabled) {
                _logger.Debug("Model {} transform: {}", when, 
                    NativeDataLayerUtility.SerializeToJson(widgetClone.ToJson(), null));
                for (var i = 0; i < newCompositeDataSources.Count; i++) {
                    _logger.Debug("{}", NativeDataLayerUtility.SerializeToJson(newCompositeDataSources[i].ToJson(), null));
                }
            }
        }

        private DataBlendingModelTransformer(string widgetId, TabularDataSpec widgetDataSpec, List<BaseDataSource> allCompositeDataSources) {
            _widgetId = widgetId;
            _widgetDataSpec = widgetDataSpec;
            _allCompositeDataSources = allCompositeDataSources;
            // Generated first, because CalculatedFieldTableAliases below uses it as the default
            // alias.
            _mainTableAlias = GenerateMainTableAlias(widgetDataSpec.AdditionalTables);
            _currentCompositeProjection = CqlProjectionNode.Create();
            _currentCompositeFrom = CqlJoinSourceNode.Create();
            _currentCompositeProjectionFields = new List<Field>();
            _calculatedFieldTableAliases = CalculatedFieldTableAliases(widgetDataSpec, _mainTableAlias);
            _knownTableAliases = new CPList();
        }

        /// <summary>
        /// Adds the main table as the first data set item and FROM source of the first composite.
        /// It works on a clone, so the widget's full field list stays available for picking and
        /// ordering fields. Blended and expression fields are stripped from the clone; other tables
        /// supply the blended ones, and AddDataSetItem adds back only the expressions that read the
        /// main table alone.
        /// </summary>
        private void SetMainTable() {
            _currentComposite = CompositeDataSource();
            var dataSpec = (TabularDataSpec)CloneUtils.CloneObject(_widgetDataSpec);
            RemoveBlendedFields(dataSpec.Fields);
            RemoveCalculatedFields(dataSpec.Fields);
            dataSpec.SummarizationSpec = null;
            dataSpec.AdditionalTables = null;
            _knownTableAliases.Add(_mainTableAlias);
            AddDataSetItem(_mainTableAlias, dataSpec, null);
        }

        /// <summary>
        /// Order matters: each table's join is checked against the fields projected so far, and a
        /// miss forces nesting before the table is added.
        /// </summary>
        private void AddAllTables() {
            List<AdditionalTable> additionalTables = _widgetDataSpec.AdditionalTables;
            for (var i = 0; i < additionalTables.Count; i++) {
                AdditionalTable additionalTable = additionalTables[i];
                _knownTableAliases.Add(additionalTable.Alias);
                var additionalTableDataSpec = (TabularDataSpec)additionalTable.DataSpec;
                if (JoinNeedsCompositeNesting(additionalTable.JoinConditions, additionalTable.Alias)) {
                    // The new alias is taken out of the known set so FinishCurrentComposite does
                    // not attach calculated fields that depend on a table the finished composite
                    // will not contain. It is then put back so the parent composite can resolve
                    // them.
                    _knownTableAliases.Remove(additionalTable.Alias);
                    FinishCurrentComposite();
                    _knownTableAliases.Add(additionalTable.Alias);
                    NestTheComposite();
                }
                AddDataSetItem(additionalTable.Alias, additionalTableDataSpec, additionalTable.JoinConditions);
            }
            // Finishes the last composite here; earlier ones were finished just before each
            // nesting.
            FinishCurrentComposite();
        }

        /// <summary>
        /// Registers one table as a data set item of the current composite, projects its fields and
        /// wires it into the FROM clause. A null joinConditions marks the main table, which becomes
        /// the join source; any other table becomes a left join.
        /// </summary>
        private void AddDataSetItem(string alias, TabularDataSpec dataSpec, List<JoinCondition> joinConditions) {
            var dataSetItem = new DataSetItem();
            dataSetItem.Alias = alias;
            dataSetItem.DataSpec = dataSpec;
            _currentComposite.DataSetItems.Add(dataSetItem);

            List<Field> fieldsToAdd = PickFieldsForTable(alias);
            
            for (var i = 0; i < fieldsToAdd.Count; i++) {
                Field field = fieldsToAdd[i];

                CqlTableAttributeAliasNode projectionColumn;
                bool isCalculatedExpression = DashboardModelUtils.IsCalculatedWithExpression(field);
                // Expression fields are evaluated inside the table's own data set, so a copy is
                // added to its spec and the projection reads the result by field name.
                if (isCalculatedExpression) {
                    projectionColumn = CqlTableAttributeAliasNode.Create(field.FieldName, alias, field.FieldName);
                    dataSpec.Fields.Add((Field)field.Clone());
                } else {
                    // Plain fields are read from their own table (blended) or from the main table.
                    // The name with its table prefix stripped is the attribute, and the full field
                    // name is the output alias.
                    projectionColumn = CqlTableAttributeAliasNode.Create(field.FieldName, DashboardModelUtils.IsBlendedField(field) ? field.TableAlias : _mainTableAlias,
                                                                         DashboardModelUtils.FieldNameWithoutTableAlias(field));
                }
                AddProjectionColumnInOrder(projectionColumn);
                // The projected copy drops its expression because the data set below already
                // computes the value; the widget's own field object is left unchanged.
                field = (Field)field.Clone();
                if (isCalculatedExpression) {
                    field.IsCalculated = false;
                    field.Expression = null;;
                }
                AddFieldInOrder(field);
            }
            DashboardModelUtils.MakeFieldsVisible(dataSpec.Fields);

            if (joinConditions == null) {
                _currentCompositeFrom.Source = CqlTableAliasNode.Create(alias);
            } else {
                CqlJoinNode join = CqlJoinNode.Create(alias, CqlJoinType.Left_Join);
                _currentCompositeFrom.Joins.Add(join);
                for (var i = 0; i < joinConditions.Count; i++) {
                    JoinCondition joinCondition = joinConditions[i];
                    CqlEqConditionNode eqCondition = new CqlEqConditionNode();
                    // Only the left side is checked against projected fields. A missing one
                    // records _errorMessage and throws, and that message surfaces through
                    // MutateToDigestibleWidget's error callback.
                    CheckField(joinCondition.LeftFieldName);
                    eqCondition.Attribute1 = TableAttributeNode(joinCondition.LeftFieldName);
                    eqCondition.Attribute2 = TableAttributeNode(joinCondition.RightFieldName);
                    join.JoinCondition.EqConditions.Add(eqCondition);
                }
            }
        }

        private void CheckField(string joinConditionField) {
            if (DashboardModelUtils.GetField(_currentCompositeProjectionFields, DataBlendingModelUtils.RemoveBrackets(joinConditionField)) == null) {
                _errorMessage = "Unknown field in join condition: " + joinConditionField;
                throw new Exception(_errorMessage);
            }
        }

        /// <summary>
        /// Keeps projection fields in the same relative order as the widget's fields: the insert
        /// index is the number of widget fields before fieldToAdd that are already projected. For
        /// widget fields [A, B, C] with only C projected, adding B finds A absent and inserts at 0,
        /// giving [B, C]. A field not in the widget's list is appended, since every projected field
        /// gets counted.
        /// </summary>
        private void AddFieldInOrder(Field fieldToAdd) {
            List<Field> fields = _widgetDataSpec.Fields;
            var insertIndex = 0;
            for (var i = 0; i < fields.Count; i++) {
                Field field = fields[i];
                if (field.FieldName == fieldToAdd.FieldName) {
                    break;
                }

                if (DashboardModelUtils.GetField(_currentCompositeProjectionFields, field.FieldName) != null) {
                    insertIndex++;
                }
            }

            _currentCompositeProjectionFields.Insert(insertIndex, fieldToAdd);
        }

        /// <summary>
        /// Applies the same ordering rule as AddFieldInOrder to projection columns, matched by
        /// their output alias.
        /// </summary>
        private void AddProjectionColumnInOrder(CqlTableAttributeAliasNode column) {
            List<Field> fields = _widgetDataSpec.Fields;
            var insertIndex = 0;
            for (var i = 0; i < fields.Count; i++) {
                Field field = fields[i];
                if (field.FieldName == column.AttributeAlias) {
                    break;
                }

                if (_currentCompositeProjection.ContainsProjectionWithAlias(field.FieldName)) {
                    insertIndex++;
                }
            }

            _currentCompositeProjection.Columns.Insert(insertIndex, column);
        }

        /// <summary>
        /// Builds one side of a join equality. Fields now inside the nested composite are read from
        /// that composite's alias by their bracket-free full name, because nesting exposes columns
        /// under full field names. Other fields resolve to their own table and attribute.
        /// </summary>
        private CqlTableAttributeNode TableAttributeNode(string joinConditionField) {
            if (FieldIsInNestedComposite(joinConditionField)) {
                return CqlTableAttributeNode.Create(_currentComposite.DataSetItems[0].Alias, DataBlendingModelUtils.RemoveBrackets(joinConditionField));
            } else {
                return CqlTableAttributeNode.Create(
                    DataBlendingModelUtils.TableAliasFromJoinConditionField(joinConditionField, _mainTableAlias),
                    DataBlendingModelUtils.AttributeFromJoinConditionField(joinConditionField));
            }
        }

        /// <summary>
        /// True only after nesting, when the first data set item is a composite. Bracketed names
        /// belong to the main table, which lives inside the nested composite. A prefixed name is
        /// outside it only if its prefix matches a table added after nesting (items from index 1).
        /// </summary>
        private bool FieldIsInNestedComposite(string joinConditionField) {
            if (!(_currentComposite.DataSetItems[0].DataSpec.DataSourceItem is CompositeDataSourceItem _)) return false;

            if (DataBlendingModelUtils.HasJoinConditionFieldImplicitMainTable(joinConditionField)) return true;

            var firstDotIndex = NativeStringUtility.IndexOf(joinConditionField, ".");
            var tableAlias = NativeStringUtility.Substring(joinConditionField, 0, firstDotIndex);
            for (var i = 1; i < _currentComposite.DataSetItems.Count; i++) {
                if (tableAlias == _currentComposite.DataSetItems[i].Alias) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Wraps the current composite as the single data set item of a new parent, so later joins
        /// can reference every field it produced. The projection field list is kept, and each field
        /// becomes a pass-through column of the nested alias.
        /// </summary>
        private void NestTheComposite() {
            CompositeDataSource parentComposite = CompositeDataSource();

            var nestingDataSourceItem = new CompositeDataSourceItem();
            nestingDataSourceItem.DataSourceId = _currentComposite.Id;
            nestingDataSourceItem.HasTabularData = true;

            // The nesting spec reads the child composite and starts with no fields; it receives a
            // copy of each projected field below.
            var nestingDataSpec = (TabularDataSpec)_widgetDataSpec.Clone();
            nestingDataSpec.SummarizationSpec = null;
            nestingDataSpec.AdditionalTables = null;
            nestingDataSpec.Fields = new List<Field>();
            nestingDataSpec.DataSourceItem = nestingDataSourceItem;

            var dataSetItem = new DataSetItem();
            dataSetItem.Alias = CreateAliasForCurrentComposite();
            dataSetItem.DataSpec = nestingDataSpec;
            parentComposite.DataSetItems.Add(dataSetItem);

            // Columns are rebuilt because they must now read from the nested alias instead of the
            // original tables.
            _currentCompositeProjection.Columns.Clear();
            for (var i = 0; i < _currentCompositeProjectionFields.Count; i++) {
                var field = _currentCompositeProjectionFields[i];
                nestingDataSpec.Fields.Add((Field)field.Clone());

                CqlTableAttributeAliasNode projectionColumn = CqlTableAttributeAliasNode.Create(field.FieldName, dataSetItem.Alias, field.FieldName);
                AddProjectionColumnInOrder(projectionColumn);

                // The clone in the nesting spec keeps its expression, so it is evaluated at the
                // nested data set; the projected field is cleared, so the parent only reads the
                // result.
                if (DashboardModelUtils.IsCalculatedWithExpression(field)) {
                    field.IsCalculated = false;
                    field.Expression = null;;
                }
            }
            DashboardModelUtils.MakeFieldsVisible(nestingDataSpec.Fields);

            // Uses a fresh join source, since the previous one belongs to the finished child's
            // query.
            _currentCompositeFrom = CqlJoinSourceNode.Create();
            _currentCompositeFrom.Source = CqlTableAliasNode.Create(dataSetItem.Alias);

            _currentComposite = parentComposite;
        }

        /// <summary>
        /// Names the nested item by joining the child's data set aliases with "00"; for example,
        /// MainTable and Orders give MainTable00Orders.
        /// </summary>
        private string CreateAliasForCurrentComposite() {
            List<DataSetItem> items = _currentComposite.DataSetItems;
            var currentCompositeAliases = new CPList();
            for (var i = 0; i < items.Count; i++) {
                currentCompositeAliases.Add(items[i].Alias);
            }
            return ArrayUtility.Join(currentCompositeAliases, "00");
        }

        /// <summary>
        /// Turns the current projection and join source into the composite's query text as a single
        /// SELECT. Then each widget calculated field not yet projected is added to the field list
        /// once all the tables it reads are known. These fields are added after the query is built,
        /// so they enter this composite's fields but not its query columns, and become columns only
        /// if the composite is later nested.
        /// </summary>
        private void FinishCurrentComposite() {
            var cqlGenerator = new CqlQueryGenerator();
            CqlSelectStatementNode cqlSelectStatement = CqlSelectStatementNode.Create();
            var coreNode = new CqlSelectCoreNode();
            cqlSelectStatement.Unions.Add(coreNode);
            coreNode.Projection = _currentCompositeProjection;
            coreNode.Source = _currentCompositeFrom;
            _currentComposite.JoinExpression = cqlGenerator.BuildQuery(cqlSelectStatement);

            List<Field> calculatedFields = DashboardModelUtils.GetCalculatedFields(_widgetDataSpec.Fields);
            for (var i = 0; i < calculatedFields.Count; i++) {
                Field calculatedField = calculatedFields[i];
                if (DashboardModelUtils.GetField(_currentCompositeProjectionFields, calculatedField.FieldName) == null) {
                    if (AllDepsResolved(calculatedField.FieldName)) {
                        AddFieldInOrder(calculatedField);
                    }
                }
            }
        }

        /// <summary>
        /// A calculated field that references no columns has an empty list and counts as resolved.
        /// </summary>
        private bool AllDepsResolved(string fieldName) {
            var dependencies = (CPList) _calculatedFieldTableAliases[fieldName];
            for (var i = 0; i < dependencies.Count; i++) {
                string dependency = (string)dependencies[i];
                if (!_knownTableAliases.Contains(dependency)) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Chooses the widget fields one table contributes. Expression fields go only with the main
        /// table, and only when they read no table or just the main one; the rest wait for
        /// FinishCurrentComposite. Plain fields go to the main table unless blended, or else to the
        /// table whose alias matches their TableAlias.
        /// </summary>
        private List<Field> PickFieldsForTable(string alias) {
            List<Field> allFields = _widgetDataSpec.Fields;
            var fieldsToAdd = new List<Field>();
            
            for (var i = 0; i < allFields.Count; i++) {
                Field field = allFields[i];
                if (DashboardModelUtils.IsCalculatedWithExpression(field)) {
                    if (alias == _mainTableAlias) {
                        var dependencies = (CPList) _calculatedFieldTableAliases[field.FieldName];
                        if (dependencies.Count == 0 || (dependencies.Count == 1 && (string) dependencies[0] == _mainTableAlias)) {
                            fieldsToAdd.Add(field);
                        }
                    }
                } else {
                    // Because && binds tighter than ||, these are two separate cases: the main
                    // table with a non-blended field, or another table that owns the field.
                    if (alias == _mainTableAlias && !DashboardModelUtils.IsBlendedField(field) 
                        || alias != _mainTableAlias && alias == field.TableAlias) {
                        fieldsToAdd.Add(field);
                    }
                }
            }

            return fieldsToAdd;
        }

        /// <summary>
        /// Registers each composite in the caller's list as soon as it is created. Its id uses the
        /// list count after adding, so with an empty list widget w gets w_1, then w_2 for the first
        /// nesting parent.
        /// </summary>
        private CompositeDataSource CompositeDataSource() {
            var parentDataSource = new CompositeDataSource();
            parentDataSource.Provider = CompositeMetadataProvider.CompositeProviderId;
            _allCompositeDataSources.Add(parentDataSource);
            parentDataSource.Id = _widgetId + "_" + _allCompositeDataSources.Count;
            return parentDataSource;
        }

        /// <summary>
        /// Nesting is needed when any join side names a field from another table that the current
        /// composite does not project. One example is a bracketed calculated field held back by
        /// PickFieldsForTable, since it is only projected after finishing and nesting.
        /// </summary>
        private bool JoinNeedsCompositeNesting(List<JoinCondition> joinConditions, string tableAlias) {
            for (var i = 0; i < joinConditions.Count; i++) {
                JoinCondition joinCondition = joinConditions[i];
                if (JoinConditionFieldNeedsCompositeNesting(joinCondition.LeftFieldName, tableAlias) ||
                    JoinConditionFieldNeedsCompositeNesting(joinCondition.RightFieldName, tableAlias)) {
                    return true;
                }
            }
            return false;
        }

        private bool JoinConditionFieldNeedsCompositeNesting(string fieldName, string currentAdditionalTableAlias) {
            return DataBlendingModelUtils.TableAliasFromJoinConditionField(fieldName, _mainTableAlias) != currentAdditionalTableAlias
                   && DashboardModelUtils.GetField(_currentCompositeProjectionFields, DataBlendingModelUtils.RemoveBrackets(fieldName)) == null;
        }

        private static void RemoveBlendedFields(List<Field> fields) {
            // Iterates backwards so that RemoveAt does not shift items not yet visited.
            for (var i = fields.Count - 1; i >= 0; i--) {
                if (DashboardModelUtils.IsBlendedField(fields[i])) {
                    fields.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Picks an alias that no additional table uses. The index is appended to the growing
        /// candidate, so with MainTable and MainTable1 both taken the result is MainTable12.
        /// </summary>
        private static string GenerateMainTableAlias(List<AdditionalTable> additionalTables) {
            var usedAliases = new CPDictionary();
            for (var i = 0; i < additionalTables.Count; i++) {
                usedAliases[additionalTables[i].Alias] = true;
            }
            string candidate = "MainTable";
            var index = 0;
            while (usedAliases.ContainsKey(candidate)) {
                index++;
                candidate += index;
            }
            return candidate;
        }

        private static CompositeDataSourceItem CompositeDataSourceItem(BaseDataSourceItem dataSourceItem, string dataSourceId) {
            // The composite id doubles as the item id; the title and description come from the
            // widget's original item.
            return new CompositeDataSourceItem { DataSourceId = dataSourceId, Id = dataSourceId, HasAsset = false, HasTabularData = true, Title = dataSourceItem.Title, Description = dataSourceItem.Description};
        }

        /// <summary>
        /// Parses each calculated expression for the columns it reads and records, without
        /// duplicates, which table each column comes from; a parse error becomes an exception.
        /// Columns without a known table prefix count toward defaultAlias, the main table.
        /// </summary>
        private static CPDictionary CalculatedFieldTableAliases(TabularDataSpec dataSpec, string defaultAlias) {
            CPList allAliases = CollectAllTableAliases(dataSpec.AdditionalTables);
            var aliasesDictionary = new CPDictionary();
            List<Field> calculatedFields = DashboardModelUtils.GetCalculatedFields(dataSpec.Fields);
            for (var i = 0; i < calculatedFields.Count; i++) {
                Field calculatedField = calculatedFields[i];
                List<string> referencedColumns = ExpressionParser.GetReferencedColumns(calculatedField.Expression, delegate (ReportPlusError parseError) {
                    throw new Exception(parseError.ErrorMessage + " - " + parseError.ErrorDetail);
                });
                var aliases = new CPList();
                aliasesDictionary[calculatedField.FieldName] = aliases;
                foreach (string referencedColumn in referencedColumns) {
                    string itemTableAlias = AliasFromFieldName(referencedColumn, allAliases, defaultAlias);
                    if (!aliases.Contains(itemTableAlias)) {
                        aliases.Add(itemTableAlias);
                    }
                }
            }
            return aliasesDictionary;
        }

        /// <summary>
        /// The first alias, in additional-table order, whose name followed by a dot prefixes the
        /// column wins; for example, Orders.Total gives Orders.
        /// </summary>
        private static string AliasFromFieldName(string fieldName, CPList allAliases, string defaultAlias) {
            for (var i = 0; i < allAliases.Count; i++) {
                var alias = (string) allAliases[i];
                if (fieldName.StartsWith(alias + ".")) {
                    return alias;
                }
            }
            return defaultAlias;
        }

        private static CPList CollectAllTableAliases(List<AdditionalTable> additionalTables) {
            var allAliases = new CPList();
            for (var i = 0; i < additionalTables.Count; i++) {
                AdditionalTable additionalTable = additionalTables[i];
                allAliases.Add(additionalTable.Alias);
            }
            return allAliases;
        }

        private static void RemoveCalculatedFields(List<Field> fields) {
            // Removes only fields that carry an expression, iterating backwards for the same
            // reason as RemoveBlendedFields.
            for (var i = fields.Count - 1; i >= 0; i--) {
                if (DashboardModelUtils.IsCalculatedWithExpression(fields[i])) {
                    fields.RemoveAt(i);
                }
            }
        }
    }
}
