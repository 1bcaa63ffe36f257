/*
 * Describes a grid visualization's columns as an ordered list of TabularColumnSpec, which the
 * editor edits through a single section. Columns are matched by FieldName when looking up a spec
 * or filtering a data table, and by Identifier when removing one. RemoveTableHiddenColumns uses
 * these specs to strip hidden columns from a fetched table. LoadFromColumns drops duplicates when
 * columns arrive as a list.
 */
using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DashboardModel
{
    public class GridVisualizationDataSpec : VisualizationDataSpec
    {
        public List<TabularColumnSpec> Columns { get; set; }

        public GridVisualizationDataSpec()
        {
            Columns = new List<TabularColumnSpec>();

        }

        public GridVisualizationDataSpec(GridVisualizationDataSpec other)
            : base(other)
        {
            Columns = CloneListUtils.CloneList(other.Columns, new List<TabularColumnSpec>());
        }

        public GridVisualizationDataSpec(IReadOnlyDictionary<string, object> json)
            : base(json)
        {
            // Columns starts empty, so a JSON object with no Columns key still gives an empty,
            // usable spec.
            Columns = new List<TabularColumnSpec>();
            if (JsonUtility.ContainsKey(json, "Columns"))
            {
                CPList jsonColumns = NativeDataLayerUtility.GetJsonList(json, "Columns");
                for (int i = 0, count = jsonColumns.Count; i < count; i++)
                {
                    // Each list entry is converted to a dictionary and built into a
                    // TabularColumnSpec, keeping the list order.
                    Columns.Add(new TabularColumnSpec(NativeDataLayerUtility.GetJsonObject(jsonColumns[i])));
                }
            }
        }

        public virtual object Clone()
        {
            return new GridVisualizationDataSpec(this);
        }

        public override Dictionary<string, object> ToJson()
        {
            var result = new Dictionary<string, object>();

            JsonUtility.SaveObject(result, "_type", JsonUtility.GetClassTypeName(this));
            // Only the type name and Columns are written here; no base class keys are added.
            JsonUtility.SaveContainer(result, "Columns", Columns);

            return result;
        }

        /// <summary>
        /// Scans the list and returns the first column whose FieldName equals the name exactly, or
        /// null if none does. With duplicate field names, the earlier column wins.
        /// </summary>
        public TabularColumnSpec GetColumn(string columnName)
        {
            for (int i = 0; i < Columns.Count; i++)
            {
                var column = Columns[i];
                if (column.FieldName == columnName)
                {
                    return column;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a table that holds only the columns that no spec marks hidden, in their original
        /// order. Row count, totals row, truncation and transposed fields carry over unchanged.
        /// Each table column is matched to a spec by Name against FieldName.
        /// </summary>
        public ClientDataTable RemoveTableHiddenColumns(IDataTable table)
        {
            List<TableColumn> newTableColumns = new List<TableColumn>();
            List<object> dataColumns = new List<object>();

            var dataTable = new ClientDataTable(newTableColumns, dataColumns, table.RowCount, table.HasTotalsRow(), table.Truncated, table.TransposedFields);

            for (int i = 0; i < table.Columns.Count; i++)
            {
                var column = table.Columns[i];
                TabularColumnSpec columnSpec = GetColumn(column.Name);
                // A table column with no matching spec is kept, and only a spec with IsHidden set
                // removes a column. For example, table columns A, B and C with B's spec hidden
                // give A and C.
                if (columnSpec == null || !columnSpec.IsHidden)
                {
                    newTableColumns.Add(table.Columns[i]);
                    // GetDataColumn takes the source index i, so each kept data column stays
                    // paired with its table column.
                    dataColumns.Add(table.GetDataColumn(i));
                }
            }
            return dataTable;
        }

        public override bool IsEmpty
        {
            get
            {
                // A null list and an empty list both count as empty.
                return Columns == null || Columns.Count == 0;
            }
        }

        public override CPList GetAllColumns()
        {
            var toRet = new CPList();
            VisualizationDataSpec.AddTabularColumns(toRet, Columns, VisualizationDataSpec.GridColumnsSection);

            return toRet;
        }

        public override CPList GetSections(DataSpec dataSpec, VisualizationSettings settings)
        {
            var toRet = new CPList();
            // The grid exposes a single section, the grid columns section, and passes
            // dataSpec.IsXmla as the last flag.
            toRet.Add(new VisualizationEditorSectionInfo(VisualizationDataSpec.GridColumnsSection, -1, false, false, false, false, dataSpec.IsXmla));

            return toRet;
        }

        /// <summary>
        /// section is ignored because the grid has one section. The cast throws
        /// InvalidCastException if the column is not a TabularColumnSpec.
        /// </summary>
        public override void AddColumn(string section, BaseColumnSpec column)
        {
            Columns.Add((TabularColumnSpec)column);
        }

        public override void InsertColumn(string section, int position, BaseColumnSpec column)
        {
            // position follows List.Insert rules: it must be from 0 to Count, otherwise
            // ArgumentOutOfRangeException is thrown.
            Columns.Insert(position, (TabularColumnSpec)column);
        }

        public override int RemoveColumn(string section, System.String identifier)
        {
            // Count is read once at the start, which holds because the loop returns right after
            // its only removal. Only the first match is removed; its index is returned, or -1 if
            // there is no match.
            for (int i = Columns.Count, j = 0; j < i; j++)
            {
                var column = Columns[j];
                if (column.Identifier == identifier)
                {
                    Columns.RemoveAt(j);
                    return j;
                }
            }
            return -1;
        }

        protected override CPList LoadFromColumns(CPList columns)
        {
            // Remove repeated columns for the Grid
            return VisualizationDataSpec.RemoveDuplicatedColumns(columns);
        }

        public bool HasHiddenColumns
        {
            get
            {
                // Returns true at the first hidden spec, and false for an empty list.
                for (int i = 0; i < Columns.Count; i++)
                {
                    if (Columns[i].IsHidden)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
