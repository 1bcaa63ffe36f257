/*
 * Describes a pivot's data layout as three groups of fields, plus a grand-totals flag. The row
 * dimensions live in the base hierarchy spec's Rows, the column dimensions in Columns, and the
 * measures in Values. An instance can be built empty, copied from another, or read back from a
 * JSON dictionary that uses the same keys ToJson writes. Edits go through section names: AddColumn
 * forwards to InsertColumn, and InsertColumn and RemoveColumn send the rows section to the base
 * class and handle the columns and values sections in the local lists. GetAllColumns and
 * GetSections take the base results and append the values and columns sections.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
    using System;
    using System.Collections.Generic;

    using Infragistics.ReportPlus.DataLayer;

    public class PivotVisualizationDataSpec : HierarchyVisualizationDataSpec, IDashboardModelObject, IJSONSerializable
    {
        //Properties
        //----------
        public List<DimensionColumnSpec> Columns
        {
            get;
            set;
        }

        public List<MeasureColumnSpec> Values
        {
            get;
            set;
        }

        public bool ShowGrandTotals
        {
            get;
            set;
        }

        //Constructors
        //------------
        public PivotVisualizationDataSpec()
        {
            Columns = new List<DimensionColumnSpec>();
            Values = new List<MeasureColumnSpec>();
        }

        public PivotVisualizationDataSpec(PivotVisualizationDataSpec other)
        :base(other)
        {
            // Fresh target lists are passed in, so the copy never shares a list instance with
            // other; list order is kept.
            Columns = CloneListUtils.CloneList(other.Columns, new List<DimensionColumnSpec>());
            Values = CloneListUtils.CloneList(other.Values, new List<MeasureColumnSpec>());
            ShowGrandTotals = other.ShowGrandTotals;
        }

        public PivotVisualizationDataSpec(System.Collections.Generic.IReadOnlyDictionary<System.String, System.Object> json)
        :base((System.Collections.Generic.IReadOnlyDictionary<System.String,System.Object>)json)
        {
            // Columns starts empty, so a JSON object without the key yields an empty list rather
            // than null. Each entry becomes a DimensionColumnSpec in its original order.
            Columns = new List<DimensionColumnSpec>();
            if (JsonUtility.ContainsKey(json, "Columns"))
            {
                CPList jsonObj = NativeDataLayerUtility.GetJsonList(json, "Columns");
                for (int i = 0, count = jsonObj.Count; i < count; i++)
                {
                    Columns.Add(new DimensionColumnSpec(NativeDataLayerUtility.GetJsonObject(jsonObj[i])));
                }
            }

            // Values follows the same pattern: it starts empty and gains one MeasureColumnSpec per
            // JSON entry.
            Values = new List<MeasureColumnSpec>();
            if (JsonUtility.ContainsKey(json, "Values"))
            {
                CPList jsonObj = NativeDataLayerUtility.GetJsonList(json, "Values");
                for (int i = 0, count = jsonObj.Count; i < count; i++)
                {
                    Values.Add(new MeasureColumnSpec(NativeDataLayerUtility.GetJsonObject(jsonObj[i])));
                }
            }

            ShowGrandTotals = JsonUtility.LoadBool(json, "ShowGrandTotals");
        }

        //Methods
        //-------
        public virtual object Clone()
        {
            return new PivotVisualizationDataSpec(this);
        }

        public override Dictionary<String, Object> ToJson()
        {
            Dictionary<String, Object> json = new Dictionary<String, Object>();
            // The type tag comes first, followed by the base-class fields AdHocFields,
            // FormatVersion, AdHocExpandedElements and Rows, then the pivot's own lists and flag.
            // These are the keys the JSON constructors read back.
            JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
            JsonUtility.SaveOptionalInt(json, "AdHocFields", AdHocFields);
            JsonUtility.SaveInt(json, "FormatVersion", FormatVersion);
            JsonUtility.SaveContainer(json, "AdHocExpandedElements", AdHocExpandedElements);
            JsonUtility.SaveContainer(json, "Rows", Rows);
            JsonUtility.SaveContainer(json, "Columns", Columns);
            JsonUtility.SaveContainer(json, "Values", Values);
            JsonUtility.SaveBool(json, "ShowGrandTotals", ShowGrandTotals);
            return json;
        }

        /// <summary>
        /// Columns is not consulted here, so a spec holding only column dimensions counts as empty.
        /// For example, with no visible measure and Rows null, IsEmpty is true even if Columns has
        /// 2 entries.
        /// </summary>
        public override bool IsEmpty { get { return (GetVisibleMeasureCount(Values) == 0) && (Rows == null || Rows.Count == 0); } }

        public override CPList GetAllColumns()
        {
            // The order is base columns first, then values, then column dimensions, each tagged
            // with its section name.
            CPList cpList = base.GetAllColumns();
            AddMeasureColumns(cpList, Values, VisualizationDataSpec.ValuesSection);
            AddDimensionColumns(cpList, Columns, VisualizationDataSpec.ColumnsSection);
            return cpList;
        }

        public override CPList GetSections(DataSpec dataSpec, VisualizationSettings settings)
        {
            CPList sectionInfo = base.GetSections(dataSpec, settings);
            // Both sections are appended after the base sections and carry -1 and the data spec's
            // IsXmla. They differ only in the third and sixth flags.
            sectionInfo.Add(new VisualizationEditorSectionInfo(ValuesSection, -1, true, false, false, false, dataSpec.IsXmla));
            sectionInfo.Add(new VisualizationEditorSectionInfo(ColumnsSection, -1, false, false, false, true, dataSpec.IsXmla));
            return sectionInfo;
        }

        public override void AddColumn(String section, BaseColumnSpec column)
        {
            // Passing -1 makes InsertColumn clamp the position to the end, so AddColumn always
            // appends.
            InsertColumn(section, -1, column);
        }

        public override void InsertColumn(String section, int position, BaseColumnSpec column)
        {
            // C# string == compares values, so any equal section string matches. A section that
            // matches none of the three branches is ignored without error.
            if (section == RowsSection)
            {
                base.InsertColumn(section, position, column);
            }
            else if (section == ColumnsSection)
            {
                // Any position that is negative or past Count becomes Count, which appends. For
                // example, position 7 on a 3-item list inserts at index 3. The cast throws
                // InvalidCastException if the column is not a DimensionColumnSpec.
                Columns.Insert(((position < 0) || (position > Columns.Count)) ? Columns.Count : position, (DimensionColumnSpec)column);
            }
            else if (section == ValuesSection)
            {
                // Clamped the same way; a column that is not a MeasureColumnSpec fails the cast.
                Values.Insert(((position < 0) || (position > Values.Count)) ? Values.Count : position, (MeasureColumnSpec)column);
            }
        }

        public override int RemoveColumn(String section, String identifier)
        {
            if (section == RowsSection)
            {
                return base.RemoveColumn(section, identifier);
            }
            else if (section == ColumnsSection)
            {
                return RemoveFromDimensions(Columns, identifier);
            }
            else if (section == ValuesSection)
            {
                return RemoveFromMeasures(Values, identifier);
            }
            // -1 is returned only for an unrecognised section name. Known sections return whatever
            // the removal helper returns.
            return -1;
        }

        protected override CPList LoadFromColumns(CPList columns)
        {
            // Each step receives the list returned by the previous one, so the values section
            // takes its numeric columns before the base class and the columns section load from
            // what remains.
            columns = AddNumericColumns(ValuesSection, columns, 3);
            columns = base.LoadFromColumns(columns);
            columns = AddSectionColumns(ColumnsSection, columns, CategorySection);
            return columns;
        }
    }
}
