/*
 * Parses field references in data-blending join conditions, where a bracketed name such as [Id]
 * means the main table and a prefixed one such as Orders.[Id] names another table. It also
 * collects calculated fields used on the left side of joins.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer {
    public class DataBlendingModelUtils {
        /// <summary>
        /// Orders.[Id] gives Orders, the text before the first dot; a bracketed name gives
        /// defaultAlias.
        /// </summary>
        public static string TableAliasFromJoinConditionField(string joinConditionField, string defaultAlias) {
            if (HasJoinConditionFieldImplicitMainTable(joinConditionField)) {
                return defaultAlias;
            } else {
                return NativeStringUtility.Substring(joinConditionField, 0, NativeStringUtility.IndexOf(joinConditionField, "."));
            }
        }

        public static string RemoveBrackets(string fieldName) {
            return fieldName.Replace("[", "").Replace("]", "");
        }

        /// <summary>
        /// For Orders.[Id] the dot is at index 6, so 4 characters from index 7 give [Id], then Id
        /// once the brackets are stripped. A bracketed name just loses its brackets.
        /// </summary>
        public static string AttributeFromJoinConditionField(string joinConditionField) {
            string attribute;
            if (HasJoinConditionFieldImplicitMainTable(joinConditionField)) {
                attribute = joinConditionField;
            } else {
                var dotIndex = NativeStringUtility.IndexOf(joinConditionField, ".");
                attribute = NativeStringUtility.Substring(joinConditionField, dotIndex + 1, joinConditionField.Length - dotIndex - 1);
            }
            return RemoveBrackets(attribute);
        }

        public static bool HasJoinConditionFieldImplicitMainTable(string joinConditionField) {
            return joinConditionField.StartsWith("[");
        }

        public static string AttributeFromFieldName(string fieldName) {
            var dotIndex = NativeStringUtility.IndexOf(fieldName, ".");
            return CPStringUtility.Substring(fieldName, dotIndex + 1);
        }

        /// <summary>
        /// Looks up each join's left field by its bracket-free name in tds.Fields; a field used in
        /// several conditions is added once per use.
        /// </summary>
        public static List<Field> CollectJoinCalculatedFields(TabularDataSpec tds) {
            var calculatedFieldsInJoins = new List<Field>();
            foreach (AdditionalTable additionalTable in tds.AdditionalTables) {
                foreach (JoinCondition joinCondition in additionalTable.JoinConditions) {
                    var fieldName = RemoveBrackets(joinCondition.LeftFieldName);
                    Field field = DashboardModelUtils.GetField(tds.Fields, fieldName);
                    if (field.IsCalculated) {
                        calculatedFieldsInJoins.Add(field);
                    }
                }
            }
            return calculatedFieldsInJoins;
        }
    }
}
