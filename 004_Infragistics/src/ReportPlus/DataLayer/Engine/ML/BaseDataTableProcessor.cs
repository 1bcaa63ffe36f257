/*
 * Static helpers shared by data-table processors. GetNumericInputData reads the first Number
 * column into a list of one-key row dictionaries, and the two index lookups find a column by name
 * or by type. The Create methods build new hierarchy cells and result columns whose identity
 * fields are copied from an existing cell or column.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Engine.ML
{
    public abstract class BaseDataTableProcessor
    {
        /// <summary>
        /// Produces one dictionary per data row, with the value under the key "data"; for example,
        /// a Number column 4, 7 followed by a totals row gives [{data:4}, {data:7}]. Returns null
        /// after calling errorHandler when the table has no Number column.
        /// </summary>
        protected static CPList GetNumericInputData(IDataTable table, DataLayerErrorBlock errorHandler)
        {
            CPList numericInput = new CPList();

            int rowCount = table.RowCount;

            //do not process the totals row.

            if (table.HasTotalsRow())
            {
                // The totals row is excluded by shortening the loop by one, which treats it as the
                // last row.
                rowCount--;
            }

            int index = GetFirstNumericColumnIndex(table);
            if (index < 0)
            {
                ReportPlusError error = new ReportPlusError("No numeric column found");
                errorHandler(error);
                return null;
            }

            for (int r = 0; r < rowCount; r++)
            {
                // Only the first Number column is read, and later numeric columns are not touched.
                double doubleValue = NativeDataLayerUtility.ToDouble(table.GetValue(r, index));
                Dictionary<string, object> cellValues = new Dictionary<string, object>();
                cellValues["data"] = NativeDataLayerUtility.WrapDouble(doubleValue);
                numericInput.Add(cellValues);
            }

            return numericInput;
        }

        /// <summary>
        /// Returns the first column whose Name equals name under ordinal, case-sensitive string
        /// equality, or -1 when none matches.
        /// </summary>
        protected static int GetColumnIndex(IDataTable table, string name)
        {
            int count = table.ColumnCount;

            for (int i = 0; i < count; i++)
            {
                if (table.GetColumn(i).Name == name)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// A return of -1 is what GetNumericInputData reports as "No numeric column found".
        /// </summary>
        protected static int GetFirstNumericColumnIndex(IDataTable table)
        {
            int count = table.ColumnCount;

            for (int i = 0; i < count; i++)
            {
                if (table.GetColumn(i).Type == DashboardDataType.Number)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// fmtValue is passed twice to the constructor and also becomes the UniqueName, while the
        /// hierarchy, level and row descriptor come from refCell, so refCell must not be null.
        /// </summary>
        protected static HierarchyCell CreateNewHierarchyCell(object value, string fmtValue, HierarchyCell refCell)
        {
            HierarchyCell cell = new HierarchyCell(value, fmtValue, fmtValue);

            cell.HierarchyUniqueName = refCell.HierarchyUniqueName;
            cell.LevelUniqueName = refCell.LevelUniqueName;
            cell.RowDescriptor = refCell.RowDescriptor;
            cell.UniqueName = fmtValue;

            return cell;
        }

        protected static TableColumn CreateResultNumericColumn(TableColumn srcColumn, string name, string label, string feature, string referencedColumn)
        {
            return CreateResultColumn(srcColumn, name, label, feature, referencedColumn, DashboardDataType.Number);
        }

        /// <summary>
        /// The class of the new column follows srcColumn. A PivotMeasureColumn source passes on its
        /// ValueField and SourceField, an XmlaMeasureColumn source passes on its SourceMeasure, and
        /// anything else, including null, yields a plain TableColumn. Type, Name and Label are
        /// always set. feature and referencedColumn are applied only when non-null, and the latter
        /// is stored as the "ReferencedColumn" attribute.
        /// </summary>
        protected static TableColumn CreateResultColumn(TableColumn srcColumn, string name, string label, string feature, string referencedColumn, DashboardDataType type)
        {
            TableColumn column;

            //for pivot columns copy the value and source field.
            if (srcColumn is PivotMeasureColumn)
            {
                PivotMeasureColumn pivotColumn = new PivotMeasureColumn();
                pivotColumn.ValueField = ((PivotMeasureColumn)srcColumn).ValueField;
                pivotColumn.SourceField = ((PivotMeasureColumn)srcColumn).SourceField;
                column = pivotColumn;
            }
            else if (srcColumn is XmlaMeasureColumn)
            {
                XmlaMeasureColumn xmlaMeasureColumn = new XmlaMeasureColumn();
                xmlaMeasureColumn.SourceMeasure = ((XmlaMeasureColumn)srcColumn).SourceMeasure;
                column = xmlaMeasureColumn;
            }
            else
            {
                column = new TableColumn();
            }

            column.Type = type;
            column.Name = name;
            column.Label = label;
            if (feature != null)
            {
                column.AddFeature(feature);
            }
            if (referencedColumn != null)
            {
                column.Attributes.SetObjectValue("ReferencedColumn", referencedColumn);
            }

            return column;
        }
    }
}
