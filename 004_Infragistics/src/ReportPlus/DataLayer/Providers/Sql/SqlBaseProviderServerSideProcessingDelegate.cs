/*
 * Builds a single SQL statement that reads a main table and its blended joins together, appending
 * text to one StringBuilder as each Process method is called. ProcessSelectedFields runs first and
 * ProcessMainTable next. ProcessExpressions must run before any ProcessJoinCondition. Each join
 * then needs ProcessJoinTable, its conditions and ProcessEndJoinTable, and GetQuery reads the
 * result. A side of a join condition that names a calculated field uses that field's SQL
 * expression; any other side becomes a column qualified by the main or joined table alias.
 * Identifiers and table text come from the owning SqlBaseProvider.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Engine.Blending;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Providers.Sql {

  public class SqlBaseProviderServerSideProcessingDelegate : IServerSideProcessingDelegate {

    private readonly IDataLayerContext dataLayerContext;

    [WeakAttribute]
    private readonly SqlBaseProvider sqlBaseProvider;

    /// <summary>
    /// The buffer is never reset, so one delegate instance builds exactly one query.
    /// </summary>
    private readonly StringBuilder query;

    /// <summary>
    /// Maps calculated field names to their SQL expressions. It is set by ProcessExpressions and
    /// read by every join condition.
    /// </summary>
    private CPDictionary expressionsForJoin;

    /// <summary>
    /// Reset by each ProcessJoinTable, so the conditions of one join never leak into the next.
    /// </summary>
    private CPList joinConstraints;

    private readonly string mainTableAlias = "MainTable";

    public SqlBaseProviderServerSideProcessingDelegate(IDataLayerContext dataLayerContext, SqlBaseProvider sqlBaseProvider) {
      this.dataLayerContext = dataLayerContext;
      this.sqlBaseProvider = sqlBaseProvider;
      query = new StringBuilder();
    }

    public string GetQuery() {
      return NativeDataLayerUtility.GetStringFromBuilder(query);
    }

    public void ProcessSelectedFields(List<Field> fields) {
      query.Append("SELECT ");
      var selectedFields = new CPList();
      foreach (Field field in fields) {
        // alias all fields as their field names (table primary key may conflict with 
        // another table's non-joined field name)
        String selectedField = sqlBaseProvider.QualifiedFieldReference(field, mainTableAlias) + " AS "
                               + sqlBaseProvider.GetSafeIdentifier(field.FieldName);
        selectedFields.Add(selectedField);
      }
      query.Append(ArrayUtility.Join(selectedFields, ", "));
    }

    public bool ProcessMainTable(BaseDataSource dataSource, BaseDataSourceItem dataSourceItem, DataLayerErrorBlock errorHandler) {
      query.Append(" FROM ");
      // Passing true stops the provider from adding its own subquery alias, because the main alias
      // is appended here instead.
      query.Append(" " + sqlBaseProvider.GetTableNameOrSubQuery(dataSource, dataSourceItem, true) + 
        " AS " + mainTableAlias);
      return true;
    }

    public bool ProcessExpressions(List<Field> calculatedFieldsInJoin, List<Field> sortedCalcFields, 
      List<Field> allFields, Dictionary<String, Object> variables, DataLayerErrorBlock errorHandler) {
      // A false return means calculated-field SQL could not be produced, and the join conditions
      // cannot be built.
      expressionsForJoin = ExpressionsForJoin(dataLayerContext, "DoesNotMatter", calculatedFieldsInJoin, sortedCalcFields, 
        allFields, mainTableAlias, variables, errorHandler);
      return expressionsForJoin != null;
    }

    private CPDictionary ExpressionsForJoin(IDataLayerContext context, String tableNameOrSubQuery,
        List<Field> calculatedFieldsInJoin, List<Field> sortedCalcFields, List<Field> allFields,
        string mainTableAlias, Dictionary<String, Object> variables, DataLayerErrorBlock errorHandler) {
      DatasetMetadata metadataForJoin = sqlBaseProvider.DatasetMetadata(context, calculatedFieldsInJoin, sortedCalcFields,
        new JoinExpressionFieldReferenceProducer(allFields, mainTableAlias, sqlBaseProvider), errorHandler, tableNameOrSubQuery, variables);
      if (metadataForJoin == null) {
        return null;
      }
      CPDictionary expressionsForJoin = new CPDictionary();
      // Fields without an expression are skipped, so the map holds only calculated fields.
      foreach (DatasetField field in metadataForJoin.Fields) {
        if (field.Expression != null) {
          expressionsForJoin[field.Name] = field.Expression;
        }
      }
      return expressionsForJoin;
    }

    public bool ProcessJoinTable(
        BaseDataSource dataSource, BaseDataSourceItem dataSourceItem, string alias, DataLayerErrorBlock errorHandler) {
      // The fragment ends with " ON ", so the conditions and then ProcessEndJoinTable must follow.
      query.Append(" LEFT JOIN " + sqlBaseProvider.GetTableNameOrSubQuery(dataSource, dataSourceItem, true) + " AS " + alias + " ON ");
      joinConstraints = new CPList();
      return true;
    }

    public void ProcessJoinCondition(string leftFieldName, string rightFieldName) {
      // Each call adds one equality, and both operands are resolved the same way.
      // ProcessEndJoinTable joins them with AND, so two calls give "a = b AND c = d".
      joinConstraints.Add(
        CreateJoinEqualityOperandExpression(leftFieldName, mainTableAlias, expressionsForJoin) + " = "
        + CreateJoinEqualityOperandExpression(rightFieldName, mainTableAlias, expressionsForJoin));
    }

    /**
     * Verifies if it is calculated field expression and returns it.
     * Otherwise returns field reference - either qualified with main table alias (for base table field)
     * or qualified with secondary table alias (for joined table field).
     * 
     * @param joinConditionField - either [fieldName] or [Table1].[FieldName]
     * @param mainTableAlias - the main alias should be predefined according to some naming convention 
     * @param expressionsForJoin - all calculated field expressions (may be uses in equality condition)
     * @return the corresponding sql statement.
     */
    private string CreateJoinEqualityOperandExpression(string joinConditionField, string mainTableAlias, CPDictionary expressionsForJoin) {
      // The lookup uses the bracket-free name, while the fallback column reference is built from
      // the original bracketed text.
      string fieldName = DataBlendingModelUtils.RemoveBrackets(joinConditionField);
      string expr = (string)expressionsForJoin.Get(fieldName);
      if (expr == null) {
        return OnClauseFieldReference(joinConditionField, mainTableAlias);
      }
      return expr;
    }

    private string OnClauseFieldReference(string joinConditionField, string mainTableAlias) {
      return sqlBaseProvider.QualifiedFieldReference(
        DataBlendingModelUtils.TableAliasFromJoinConditionField(joinConditionField, mainTableAlias),
        DataBlendingModelUtils.AttributeFromJoinConditionField(joinConditionField));
    }

    public void ProcessEndJoinTable() {
      // With no conditions added, nothing follows the ON keyword.
      query.Append(ArrayUtility.Join(joinConstraints, " AND "));
    }
  }
}
