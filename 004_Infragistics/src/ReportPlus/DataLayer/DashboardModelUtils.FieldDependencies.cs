using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine.Transformations;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;
namespace Infragistics.ReportPlus.DataLayer
{
    public partial class DashboardModelUtils
    {
        /// <summary>
        /// Adds the given object to newDependencies if the alias matches with the table
        /// </summary>
        /// <param name="field">the tabular field</param>
        /// <param name="alias">the alias to compare</param>
        /// <param name="objectToAdd">the object to add to newDependencies</param>
        /// <param name="newDependencies">the list to add to</param>
        /// <param name="parsedDependences">the dependent field of calculated field</param>
        private static void CheckAlias(Field field, string alias, object objectToAdd, CPList newDependencies, Dictionary<string, object> parsedDependencies)
        {
            // A calculated field has no table alias of its own, so its parsed simple-field
            // dependencies are checked instead; parsedDependencies must hold an entry for the
            // field name or the lookup throws.
            if (field.IsCalculated)
            {
                List<Field> fields = ((TabularDependencies)parsedDependencies[field.FieldName]).simpleFields;
                // There is no break after a match, so objectToAdd is added once for every simple
                // field from the given alias and may appear several times in newDependencies.
                for (int i = 0; i < fields.Count; i++)
                {
                    if (alias.Equals(fields[i].TableAlias))
                    {
                        newDependencies.Add(objectToAdd);
                    }
                }
            }
            else if (alias.Equals(field.TableAlias))
            {
                newDependencies.Add(objectToAdd);
            }
        }

        /// <summary>
        /// Adds the given object to newDependencies if the alias matches with the table
        /// </summary>
        /// <param name="field">the Measure field</param>
        /// <param name="alias">the alias to compare</param>
        /// <param name="objectToAdd">the object to add to newDependencies</param>
        /// <param name="newDependencies">the list to add to</param>
        /// <param name="parsedDependences">the dependent field of calculated field</param>
        private static void CheckMeasureAlias(List<Field> fieldList, MeasureColumnSpec field, string alias, object objectToAdd, CPList newDependencies, Dictionary<string, object> parsedDependencies)
        {
            List<Field> fields;
            if (field.IsCalculated)
            {
                fields = ((TabularDependencies)parsedDependencies[field.Name]).simpleFields;
                // Same as for tabular fields: each matching simple field adds objectToAdd again,
                // so duplicates are possible.
                for (int i = 0; i < fields.Count; i++)
                {
                    if (alias.Equals(fields[i].TableAlias))
                    {
                        newDependencies.Add(objectToAdd);
                    }
                }
            }
            else
            {
                // A non-calculated measure carries no alias, so it takes the alias of the tabular
                // field with the same name; with no such field nothing is added.
                string tableAlias = FindAlias(field, fieldList);
                if (tableAlias != null && alias.Equals(tableAlias))
                {
                    newDependencies.Add(objectToAdd);
                }
            }
        }

        /// <summary>
        /// Gets the alias of the tabular field matching the given MeasureColumnSpec
        /// </summary>
        /// <param name="field">the MeasureColumnSpec to find in tabularFields</param>
        /// <param name="tabularFields">the tabular fields</param>
        /// <returns>the alias of the found tabular field, otherwise null</returns>
        private static string FindAlias(MeasureColumnSpec field, List<Field> tabularFields)
        {
            // The first field with a matching name decides the alias; names are compared with
            // ordinal string equality.
            for (int i = 0; i < tabularFields.Count; i++)
            {
                if (tabularFields[i].FieldName == field.Name)
                {
                    return tabularFields[i].TableAlias;
                }
            }
            return null;
        }
        /// <summary>
        /// Gets the fields, measures, and additional tables that are dependent on the given MeasureColumnSpec
        /// </summary>
        /// <param name="tabularFields">the tabular fields</param>
        /// <param name="additionalTables">the additional tables</param>
        /// <param name="bindings">the bindings</param>
        /// <param name="parsedDependencies">the previously calculated parsed dependencies for the fields</param>
        /// <param name="measures">the measures</param>
        /// <param name="field">the given field</param>
        /// <returns>the dependent items</returns>
        private static CPList GetMeasureDependents(List<Field> tabularFields, List<AdditionalTable> additionalTables, List<ServiceAdditionalTable> serviceAdditionalTables, List<Binding> bindings, Dictionary<string, object> parsedDependencies,
            List<MeasureColumnSpec> measures, MeasureColumnSpec field)
        {
            CPList dependentItems = new CPList();

            for (int fieldIndex = 0; fieldIndex < tabularFields.Count; fieldIndex++)
            {
                // Every tabular field and measure needs an entry in parsedDependencies keyed by
                // its name, otherwise the indexer throws KeyNotFoundException.
                TabularDependencies dependencies = (TabularDependencies)parsedDependencies[tabularFields[fieldIndex].FieldName];
                bool foundReference = false;
                // Simple-field references are checked first; once one matches, the
                // calculated-field scan is skipped so the same item is not added twice.
                for (int dependentIndex = 0; dependentIndex < dependencies.simpleFields.Count; dependentIndex++)
                {
                    if (dependencies.simpleFields[dependentIndex].FieldName.Equals(field.Name))
                    {
                        dependentItems.Add(tabularFields[fieldIndex]);
                        foundReference = true;
                        break;
                    }
                }
                if (!foundReference)
                {
                    for (int dependentIndex = 0; dependentIndex < dependencies.calculatedFields.Count; dependentIndex++)
                    {
                        if (dependencies.calculatedFields[dependentIndex].FieldName.Equals(field.Name))
                        {
                            dependentItems.Add(tabularFields[fieldIndex]);
                            break;
                        }
                    }
                }
            }

            for (int measureIndex = 0; measureIndex < measures.Count; measureIndex++)
            {
                TabularDependencies dependencies = (TabularDependencies)parsedDependencies[measures[measureIndex].Name];
                bool foundReference = false;
                for (int dependentIndex = 0; dependentIndex < dependencies.simpleFields.Count; dependentIndex++)
                {
                    if (dependencies.simpleFields[dependentIndex].FieldName.Equals(field.Name))
                    {
                        dependentItems.Add(measures[measureIndex]);
                        foundReference = true;
                        break;
                    }
                }
                // After a calculated-field match foundReference is still false, so the measure
                // scan below can add the same measure a second time.
                if (!foundReference)
                {
                    for (int dependentIndex = 0; dependentIndex < dependencies.calculatedFields.Count; dependentIndex++)
                    {
                        if (dependencies.calculatedFields[dependentIndex].FieldName.Equals(field.Name))
                        {
                            dependentItems.Add(measures[measureIndex]);
                            break;
                        }
                    }
                }
                if (!foundReference)
                {
                    for (int dependentIndex = 0; dependentIndex < dependencies.measures.Count; dependentIndex++)
                    {
                        if (dependencies.measures[dependentIndex].Name.Equals(field.Name))
                        {
                            dependentItems.Add(measures[measureIndex]);
                            break;
                        }
                    }
                }
            }
            // Each binding whose source is a field binding on this name is listed; other binding
            // sources are never matched.
            for (int bindingIndex = 0; bindingIndex < bindings.Count; bindingIndex++)
            {
                if (bindings[bindingIndex].Source is FieldBindingSource && ((FieldBindingSource)bindings[bindingIndex].Source).FieldName.Equals(field.Name))
                {
                    dependentItems.Add(bindings[bindingIndex]);
                }
            }
            for (int tableIndex = 0; tableIndex < additionalTables.Count; tableIndex++)
            {
                List<JoinCondition> joinConditions = additionalTables[tableIndex].JoinConditions;
                for (int conditionIndex = 0; conditionIndex < joinConditions.Count; conditionIndex++)
                {
                    // Only the left side of each join condition is compared, after stripping
                    // brackets, and one match per table is enough to list it.
                    if (DataBlendingModelUtils.RemoveBrackets(joinConditions[conditionIndex].LeftFieldName).Equals(field.Name))
                    {
                        dependentItems.Add(additionalTables[tableIndex]);
                        break;
                    }
                }
            }
            for (int serviceTableIndex = 0; serviceTableIndex < serviceAdditionalTables.Count; serviceTableIndex++)
            {
                // A service table depends on the field when any of its task's input columns names
                // it, again after stripping brackets.
                List<DataProcessingInputField> inputFields = serviceAdditionalTables[serviceTableIndex].DataProcessingTask.InputFields;
                for (int conditionIndex = 0; conditionIndex < inputFields.Count; conditionIndex++)
                {
                    if (DataBlendingModelUtils.RemoveBrackets(inputFields[conditionIndex].InputColumnName).Equals(field.Name))
                    {
                        dependentItems.Add(serviceAdditionalTables[serviceTableIndex]);
                        break;
                    }
                }
            }
            return dependentItems;
        }

        /// <summary>
        /// Gets the fields, measures, and additional tables that are dependent on the given field
        /// </summary>
        /// <param name="tabularFields">the tabular fields</param>
        /// <param name="additionalTables">the additional tables</param>
        /// <param name="bindings">the bindings</param>
        /// <param name="parsedDependencies">the previously calculated parsed dependencies for the fields</param>
        /// <param name="measures">the measures</param>
        /// <param name="field">the given field</param>
        /// <returns>the dependent items</returns>
        private static CPList GetFieldDependents(List<Field> tabularFields, List<AdditionalTable> additionalTables, List<ServiceAdditionalTable> serviceAdditionalTables, List<Binding> bindings, Dictionary<string, object> parsedDependencies,
            List<MeasureColumnSpec> measures, Field field)
        {
            CPList dependentItems = new CPList();

            for (int fieldIndex = 0; fieldIndex < tabularFields.Count; fieldIndex++)
            {
                // Same scan as for measures above, keyed by FieldName: simple-field references
                // first, calculated-field references only when none was found.
                TabularDependencies dependencies = (TabularDependencies)parsedDependencies[tabularFields[fieldIndex].FieldName];
                bool foundReference = false;
                for (int dependentIndex = 0; dependentIndex < dependencies.simpleFields.Count; dependentIndex++)
                {
                    if (dependencies.simpleFields[dependentIndex].FieldName.Equals(field.FieldName))
                    {
                        dependentItems.Add(tabularFields[fieldIndex]);
                        foundReference = true;
                        break;
                    }
                }
                if (!foundReference)
                {
                    for (int dependentIndex = 0; dependentIndex < dependencies.calculatedFields.Count; dependentIndex++)
                    {
                        if (dependencies.calculatedFields[dependentIndex].FieldName.Equals(field.FieldName))
                        {
                            dependentItems.Add(tabularFields[fieldIndex]);
                            break;
                        }
                    }
                }
            }
            for (int measureIndex = 0; measureIndex < measures.Count; measureIndex++)
            {
                TabularDependencies dependencies = (TabularDependencies)parsedDependencies[measures[measureIndex].Name];
                bool foundReference = false;
                for (int dependentIndex = 0; dependentIndex < dependencies.simpleFields.Count; dependentIndex++)
                {
                    if (dependencies.simpleFields[dependentIndex].FieldName.Equals(field.FieldName))
                    {
                        dependentItems.Add(measures[measureIndex]);
                        foundReference = true;
                        break;
                    }
                }
                // As in the measure version, a calculated-field match leaves foundReference false,
                // so the measure-reference scan may add the measure again.
                if (!foundReference)
                {
                    for (int dependentIndex = 0; dependentIndex < dependencies.calculatedFields.Count; dependentIndex++)
                    {
                        if (dependencies.calculatedFields[dependentIndex].FieldName.Equals(field.FieldName))
                        {
                            dependentItems.Add(measures[measureIndex]);
                            break;
                        }
                    }
                }
                if (!foundReference)
                {
                    for (int dependentIndex = 0; dependentIndex < dependencies.measures.Count; dependentIndex++)
                    {
                        if (dependencies.measures[dependentIndex].Name.Equals(field.FieldName))
                        {
                            dependentItems.Add(measures[measureIndex]);
                            break;
                        }
                    }
                }
            }
            for (int bindingIndex = 0; bindingIndex < bindings.Count; bindingIndex++)
            {
                if (bindings[bindingIndex].Source is FieldBindingSource && ((FieldBindingSource)bindings[bindingIndex].Source).FieldName.Equals(field.FieldName))
                {
                    dependentItems.Add(bindings[bindingIndex]);
                }
            }
            for (int tableIndex = 0; tableIndex < additionalTables.Count; tableIndex++)
            {
                List<JoinCondition> joinConditions = additionalTables[tableIndex].JoinConditions;
                for (int conditionIndex = 0; conditionIndex < joinConditions.Count; conditionIndex++)
                {
                    if (DataBlendingModelUtils.RemoveBrackets(joinConditions[conditionIndex].LeftFieldName).Equals(field.FieldName))
                    {
                        dependentItems.Add(additionalTables[tableIndex]);
                        break;
                    }
                }
            }
            for (int serviceTableIndex = 0; serviceTableIndex < serviceAdditionalTables.Count; serviceTableIndex++)
            {
                List<DataProcessingInputField> inputFields = serviceAdditionalTables[serviceTableIndex].DataProcessingTask.InputFields;
                for (int conditionIndex = 0; conditionIndex < inputFields.Count; conditionIndex++)
                {
                    if (DataBlendingModelUtils.RemoveBrackets(inputFields[conditionIndex].InputColumnName).Equals(field.FieldName))
                    {
                        dependentItems.Add(serviceAdditionalTables[serviceTableIndex]);
                        break;
                    }
                }
            }
            return dependentItems;
        }

        /// <summary>
        /// These sources are created once when the type is first used and shared by every caller.
        /// </summary>
        private static DataSource localDataSource = CreateLocalDataSource();
        private static DataSource csvDataSource = CreateCsvDataSource();
        private static DataSource excelDataSource = CreateExcelDataSource();
        private static DataSource googleSheetDataSource = CreateGoogleSheetDataSource();
        private static DataSource inMemoryDataSource = CreateInMemoryDataSource();

        /// <summary>
        /// Adds the fields (but not measures) that are mentioned in the given VisualizationDataSpec to the referencedFields list
        /// </summary>
        /// <param name="tabularSpec">the tabular data spec</param>
        /// <param name="vizSpec">the specific visualization data spec</param>
        /// <param name="referencedFields">the list to add the columns to</param>
        /// <param name="addedRefs">to keep track of added references to avoid duplicates</param>
        private static void AddReferencedFieldsInViz(TabularDataSpec tabularSpec, VisualizationDataSpec vizSpec, List<Field> referencedFields, HashSet<object> addedRefs)
        {
            List<Field> fields = tabularSpec.Fields;
            CPList columns = vizSpec.GetAllColumns();
            int columnCount = columns.Count;
            // The column count is read once before the loop, so columns added to the list during
            // the loop are not visited.
            for (int iCol = columnCount, iRet = 0; iRet < iCol; iRet++)
            {
                BaseColumnSpec col = (BaseColumnSpec)columns[iRet];
                // Tabular columns give their field name directly; dimension and measure columns
                // give the name of their summarization field, and a null summarization field
                // yields no field.
                Field field = GetTabularField(fields, col);
                if (field != null)
                    AddReferencedField(fields, field.FieldName, referencedFields, addedRefs);
                if (col is TabularColumnSpec && ((TabularColumnSpec)col).SortByField != null)
                    AddReferencedField(fields, field.FieldName, referencedFields, addedRefs);
                // No else, measures are visited by the caller, or otherwise handled.
            }
            // Quick filters name fields directly and go through the same duplicate check as
            // columns.
            if (tabularSpec.QuickFilters != null)
            {
                foreach (var filter in tabularSpec.QuickFilters)
                {
                    AddReferencedField(fields, filter.FieldName, referencedFields, addedRefs);
                }
            }
        }

        /// <summary>
        /// Gets the tabular field mentioned by the given column
        /// </summary>
        /// <param name="fields">the tabular fields</param>
        /// <param name="col">the column</param>
        /// <returns>the Field corresponding to col</returns>
        private static Field GetTabularField(List<Field> fields, BaseColumnSpec col)
        {
            string fieldName = null;
            if (col is TabularColumnSpec)
            {
                fieldName = ((TabularColumnSpec)col).FieldName;
            }
            else if (col is DimensionColumnSpec)
            {
                //handle the Hdim case
                var field1 = ((DimensionColumnSpec)col).SummarizationField;
                fieldName = field1 == null ? (string)null : field1.FieldName;
            }
            else if (col is MeasureColumnSpec)
            {
                //handle the Vdim case
                var field2 = ((MeasureColumnSpec)col).SummarizationField;
                fieldName = field2 == null ? (string)null : field2.FieldName;
            }
            if (fieldName != null)
            {
                return GetField(fields, fieldName);
            }

            return null;
        }

        /// <summary>
        /// Adds the given field to the list of referencedFields if it is indeed a tabular field
        /// </summary>
        /// <param name="fields">reference fields</param>
        /// <param name="fieldName">to be added if it matches a reference field</param>
        /// <param name="referencedFields">the list to add the fields</param>
        /// <param name="addedRefs">to keep track of added references to avoid duplicates</param>
        private static void AddReferencedField(List<Field> fields, string fieldName, List<Field> referencedFields, HashSet<object> addedRefs)
        {
            Field field = GetField(fields, fieldName);
            // Names not present among the tabular fields are ignored, and the shared addedRefs set
            // keyed by field name keeps each field in referencedFields once across all callers.
            if (field != null && !addedRefs.Contains(field.FieldName))
            {
                referencedFields.Add(field);
                addedRefs.Add(field.FieldName);
            }
        }


        /// <summary>
        /// Indicates if fetching the dataSpec would require data blending on the available DataSource
        /// </summary>
        public static bool IsBlendingRequired(TabularDataSpec dataSpec)
        {
            // Blending counts as required only when there is at least one additional table; a null
            // or empty list means no blending.
            return dataSpec.AdditionalTables is not null && dataSpec.AdditionalTables.Count > 0;
        }


        /// <summary>
        /// Adds the fields (but not measures) that are involved in the data blending to the referencedFields list
        /// </summary>
        /// <param name="tabularSpec">the tabular spec</param>
        /// <param name="referencedFields">the tabular fields</param>
        /// <param name="addedRefs">used to keep track of added references to avoid duplicates</param>
        private static void AddReferencedFieldsInBlending(TabularDataSpec tabularSpec, List<Field> referencedFields, HashSet<object> addedRefs)
        {
            List<Field> fields = tabularSpec.Fields;
            List<AdditionalTable> tables = tabularSpec.AdditionalTables;
            if (tables != null)
            {
                foreach (var additionalTable in tables)
                {
                    // Tables without join conditions contribute no referenced fields.
                    if (additionalTable.JoinConditions != null)
                    {
                        foreach (var condition in additionalTable.JoinConditions)
                        {
                            AddReferencedField(fields, condition.LeftFieldName, referencedFields, addedRefs);
                        }
                    }
                }
            }
        }

        private static void AddReferencedFieldsInBindings(TabularDataSpec tabularSpec, List<Field> referencedFields, HashSet<object> addedRefs)
        {
            var bindingsGroup = tabularSpec.Bindings;
            // Specs without bindings return early with referencedFields unchanged.
            if (bindingsGroup == null || bindingsGroup.Bindings == null)
            {
                return;
            }
            List<Field> fields = tabularSpec.Fields;
            foreach (var binding in bindingsGroup.Bindings)
            {
                if (binding.Source is FieldBindingSource)
                {
                    AddReferencedField(fields, ((FieldBindingSource)binding.Source).FieldName, referencedFields, addedRefs);
                }
            }
        }

        /// <summary>
        /// Sorts a list of calculated fields by their calculation dependency order, i.e. any referenced calculated field in a calculation will occur ahead in the output list.
        /// </summary>
        /// <param name="requiredCalculatedFields">A list of fields to sort</param>
        /// <param name="allFields">The entire set of available fields, for evaluating referenced columns</param>
        /// <returns>A sorted list of fields.</returns>
        public static List<Field> SortedCalculationFieldList(List<Field> requiredCalculatedFields, List<Field> allFields)
        {
            List<Field> output = new List<Field>();
            HashSet<object> addedOutputSet = new HashSet<object>();

            // Each requested field is expanded into itself plus every calculated field its
            // expression reaches, so dependencies not in the requested list are still returned.
            foreach (Field field in requiredCalculatedFields)
            {
                AddRequiredCalculatedFields(field, allFields, output, addedOutputSet);
            }

            // The list built here only holds each needed calculated field once, in discovery order
            // (a field before its dependencies); the final sort puts referenced calculated fields
            // ahead of the fields that use them.
            return CalculatedFieldsTransformation.SortCalculatedFields(output, (e) => { });
        }

        /// <summary>
        /// Adds a field to an output list followed by its calculated dependencies. Anything already added to the list is skipped.
        /// </summary>
        /// <param name="calculatedField">A new field to add unless that field has already been added</param>
        /// <param name="allFields">The entire set of available fields, for evaluating referenced columns</param>
        /// <param name="outputList">The output list to genuinely add the field to, along with any missing dependencies.</param>
        /// <param name="outputSet">An addition HashSet of the fields added, which is may be extended by this function, to allow more efficient lookups than enumerating the List.</param>
        private static void AddRequiredCalculatedFields(Field calculatedField, List<Field> allFields, List<Field> outputList, HashSet<object> outputSet)
        {
            // The name check comes first so that a field reached a second time, directly or
            // through another field's expression, adds nothing and stops the recursion there.
            if (outputSet.Contains(calculatedField.FieldName))
            {
                return;
            }

            // We must add the field dependency now to avoid a circular expression infinite loop.
            outputSet.Add(calculatedField.FieldName);

            // Add itself.
            outputList.Add(calculatedField);

            // Add dependencies.
            List<string> referencedColumns = ExpressionParser.GetReferencedColumns(calculatedField.Expression, (e) => { });
            // A null result means the expression could not be parsed; the field stays in the
            // output but none of its dependencies are followed.
            if (referencedColumns == null)
            {
                // Invalid expression.
                return;
            }
            foreach (string referencedFieldName in referencedColumns)
            {
                Field dependency = GetField(allFields, referencedFieldName);
                // Only calculated dependencies are followed; raw fields need no calculation order
                // and are left out of the output.
                if (dependency != null && dependency.IsCalculated)
                {
                    AddRequiredCalculatedFields(dependency, allFields, outputList, outputSet);
                }
            }
        }

        /// <summary>
        /// Retrieves the fields (only raw Fields) that are referenced in the expression of a list of calculated fields
        /// </summary>
        /// <param name="calculatedFields">the list of calculated fields</param>
        /// <param name="fields">the list of available fields</param>
        /// <returns>the list of referenced Fields</returns>
        public static List<Field> GetRequiredFieldsForCalculated(List<Field> calculatedFields, List<Field> allFields)
        {
            List<Field> outputCalculatedFields = new List<Field>();

            // The calculated fields met along the way are collected into a list the caller never
            // sees; use the three-argument overload to get them.
            return GetRequiredFieldsForCalculated(calculatedFields, allFields, outputCalculatedFields);

        }
        public static List<Field> GetRequiredFieldsForCalculated(List<Field> calculatedFields, List<Field> allFields, List<Field> outputCalculatedFields)
        {
            List<Field> inputFields = new List<Field>();
            // One set is shared across all calculated fields so a raw field referenced by several
            // of them appears once in the result.
            HashSet<object> addedSet = new HashSet<object>();
            foreach (Field field in calculatedFields)
            {
                AddInputFieldsForCalculated(allFields, field.Expression, inputFields, addedSet, outputCalculatedFields);
            }
            return inputFields;
        }

        private static List<Field> GetRequiredFieldsForMeasure(List<MeasureColumnSpec> calculatedFields, List<Field> allFields, List<MeasureColumnSpec> allMeasures, List<Field> outputCalculatedFields, List<MeasureColumnSpec> outputMeasures)
        {
            List<Field> inputFields = new List<Field>();
            // Fields and measures use separate sets because they are keyed by name and the two
            // name spaces may overlap.
            HashSet<object> addedFields = new HashSet<object>();
            HashSet<object> addedMeasures = new HashSet<object>();
            foreach (MeasureColumnSpec field in calculatedFields)
            {
                AddInputFieldsForMeasure(allFields, allMeasures, field.Expression, inputFields, addedFields, addedMeasures, outputCalculatedFields, outputMeasures);
            }

            return inputFields;
        }

        private static MeasureColumnSpec GetMeasureColumnBasedOnReference(List<MeasureColumnSpec> measures, string referencedColumn)
        {
            int measureCount = measures.Count;
            for (int iCol = measureCount, iRet = 0; iRet < iCol; iRet++)
            {
                MeasureColumnSpec col = measures[iRet];
                // A reference matches either the exact measure name or any text that ends in a
                // space followed by that name, so a prefixed reference such as "Sum Sales" matches
                // a measure named "Sales". The first measure in list order that matches wins.
                if (NativeStringUtility.EndsWith(referencedColumn, " " + col.Name) || col.Name == referencedColumn)
                {
                    return col;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds the collection of fields that are references in the expression of the given field
        /// </summary>
        /// <param name="fields">the list of available tabular fields</param>
        /// <param name="expression">the expression to parse</param>
        /// <param name="outputList">the list to add the referenced fields</param>
        /// <param name="addedFields">the added fields</param>
        private static void AddInputFieldsForMeasure(List<Field> fields, List<MeasureColumnSpec> measures, string expression, List<Field> outputList, HashSet<object> addedFields, HashSet<object> addedMeasures, List<Field> outputCalculatedFields, List<MeasureColumnSpec> outputMeasures)
        {
            List<string> referencedColumns = ExpressionParser.GetReferencedColumns(expression, (e) => { });
            if (referencedColumns == null)
            {
                return;
            }
            foreach (string referencedColumn in referencedColumns)
            {
                // Both lookups run for every reference, so one name may resolve to a field and a
                // measure; the branch order below gives the field priority and the measure is then
                // ignored.
                MeasureColumnSpec measure = GetMeasureColumnBasedOnReference(measures, referencedColumn);
                Field inputField = GetField(fields, referencedColumn);
                if (inputField != null || measure != null)
                {
                    // Calculated fields and calculated measures are not checked against the added
                    // sets, so they can appear more than once in the output lists when reached by
                    // several paths, and each visit walks their expression again.
                    if (inputField != null && inputField.IsCalculated)
                    {
                        outputCalculatedFields.Add(inputField);
                        AddInputFieldsForMeasure(fields, measures, inputField.Expression, outputList, addedFields, addedMeasures, outputCalculatedFields, outputMeasures);
                    }
                    else if (inputField != null && !addedFields.Contains(inputField.FieldName))
                    {
                        outputList.Add(inputField);
                        addedFields.Add(inputField.FieldName);
                    }
                    else if (measure != null && measure.IsCalculated)
                    {
                        outputMeasures.Add(measure);
                        AddInputFieldsForMeasure(fields, measures, measure.Expression, outputList, addedFields, addedMeasures, outputCalculatedFields, outputMeasures);
                    }
                    else if (measure != null && !addedMeasures.Contains(measure.Name))
                    {
                        outputMeasures.Add(measure);
                        addedMeasures.Add(measure.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the collection of fields that are references in the expression of the given field
        /// </summary>
        /// <param name="fields">the list of available fields</param>
        /// <param name="expression">the expression to parse</param>
        /// <param name="outputList">the list to add the referenced fields</param>
        /// <param name="addedFields">the added fields</param>
        private static void AddInputFieldsForCalculated(List<Field> fields, string expression, List<Field> outputList, HashSet<object> addedFields, List<Field> outputCalculatedFields)
        {
            List<string> referencedColumns = ExpressionParser.GetReferencedColumns(expression, (e) => { });
            if (referencedColumns == null)
            {
                return;
            }
            foreach (string referencedColumn in referencedColumns)
            {
                Field inputField = GetField(fields, referencedColumn);
                if (inputField != null)
                {
                    // A calculated field is recorded and its own expression walked in turn, so
                    // only raw fields ever reach outputList; calculated ones go to
                    // outputCalculatedFields, possibly repeated.
                    if (inputField.IsCalculated)
                    {
                        outputCalculatedFields.Add(inputField);
                        AddInputFieldsForCalculated(fields, inputField.Expression, outputList, addedFields, outputCalculatedFields);
                    }
                    else if (!addedFields.Contains(inputField.FieldName))
                    {
                        outputList.Add(inputField);
                        addedFields.Add(inputField.FieldName);
                    }
                }
            }
        }


        /// <summary>
        /// Builds a dictionary of field label to field name. The dictionary returned has the field label as a key and the field name as a value.
        /// </summary>
        /// <param name="fields">a list of fields</param>
        /// <param name="toName">indicates if it should build a dictionary by name instead of by id (field name)</param>
        public static CPDictionary BuildFieldLabel2NameMapping(CPList fields, bool toName)
        {
            var dict = new CPDictionary();
            for (var i = 0; i < fields.Count; i++)
            {
                var field = (Field)fields[i];
                var displayName = GetFieldDisplayName(field);
                // Fields with no display name, or whose display name equals the field name, are
                // left out, so the dictionary only holds real renames. When two fields share a
                // key, the later field overwrites the earlier entry.
                if (displayName != null && displayName != field.FieldName)
                {
                    // With toName true the map goes label to field name; with toName false it is
                    // reversed, field name to label.
                    var key = toName ? displayName : field.FieldName;
                    var value = toName ? field.FieldName : displayName;
                    dict[key] = value;
                }
            }
            return dict;
        }

        /// <summary>
        /// Makes all the fields visible
        /// </summary>
        /// <param name="fields">a list of fields</param>
        public static void MakeFieldsVisible(List<Field> fields)
        {
            // This changes the given field objects in place rather than copies.
            for (var i = 0; i < fields.Count; i++)
            {
                fields[i].IsHidden = false;
            }
        }

        /// <summary>
        /// Creates a new list of fields containing the visible fields only
        /// </summary>
        /// <param name="fields">a list of fields</param>
        /// <returns>the list of visible fields</returns>
        public static List<Field> GetVisibleFields(List<Field> fields)
        {
            // An empty input gives a new empty list rather than the input itself, so callers can
            // always change the result freely.
            if (IsEmptyFieldsArray(fields))
            {
                return new List<Field>();
            }
            List<Field> newList = new List<Field>();
            var field = fields.GetEnumerator();
            while (field.MoveNext())
            {
                if (!field.Current.IsHidden)
                {
                    newList.Add(field.Current);
                }
            }
            return newList;
        }

        /// <summary>
        /// Finds the value field (aggregation) that corresponds to the input fieldName
        /// </summary>
        /// <param name="valueFieldList">the list of value (summarization) fields to search</param>
        /// <param name="fieldName">the fieldName of the value field to search, note that the aggregation type is part of this name</param>
        /// <returns>the found value field</returns>
        public static SummarizationValueField FindAggregationForFieldName(List<SummarizationValueField> valueFieldList, string fieldName)
        {
            var enumerator = valueFieldList.GetEnumerator();
            while (enumerator.MoveNext())
            {
                // The searched name includes the aggregation, so each value field is compared by
                // its generated aggregation label, and the first match in list order is returned;
                // no match gives null.
                if (GetAggregationLabel(enumerator.Current.FieldName, enumerator.Current.AggregationType) == fieldName)
                {
                    return enumerator.Current;
                }
            }
            return null;
        }

        /// <summary>
        /// Retrieves the first date global filter found in the given globalFilters
        /// </summary>
        /// <param name="globalFilters">the list of global filters</param>
        /// <returns>the date global filter</returns>
        public static DateGlobalFilter GetFirstDateGlobalFilter(List<GlobalFilter> globalFilters)
        {
            // The list is copied into a CPList so the CPList overload can do the search; the input
            // list itself is never changed.
            var filterList = new CPList();
            for (var i = 0; i < globalFilters.Count; i++)
            {
                filterList.Add(globalFilters[i]);
            }
            return GetFirstDateGlobalFilter(filterList);
        }
    }
}
