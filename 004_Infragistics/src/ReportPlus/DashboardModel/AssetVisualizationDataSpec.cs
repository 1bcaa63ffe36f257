/*
 * Data spec for an asset visualization that holds at most one column, UrlColumn, a
 * TabularColumnSpec. Every column operation ignores the section name. AddColumn and InsertColumn
 * replace the column, RemoveColumn clears it, GetAllColumns files it under UrlSection, and
 * GetSections offers a single URL section. The spec counts as empty while UrlColumn is null.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
    public class AssetVisualizationDataSpec : VisualizationDataSpec, IDashboardModelObject, IJSONSerializable
    {

        public TabularColumnSpec UrlColumn { get; set; }

        public AssetVisualizationDataSpec()
        : base()
        {
        }

        public AssetVisualizationDataSpec(AssetVisualizationDataSpec other) : base(other)
        {
            // The cast assumes CloneObject returns an object of the same type it was given.
            UrlColumn = (TabularColumnSpec)CloneUtils.CloneObject(other.UrlColumn);
        }

        public AssetVisualizationDataSpec(IReadOnlyDictionary<string, object> json) : base(json)
        {
            // UrlColumn stays null when the key is missing, which makes IsEmpty true.
            if (JsonUtility.ContainsKey(json, "UrlColumn"))
            {
                UrlColumn = new TabularColumnSpec(NativeDataLayerUtility.GetJsonObject(json["UrlColumn"]));
            }
        }


        public virtual object Clone()
        {
            return new AssetVisualizationDataSpec(this);
        }

        public override Dictionary<string, object> ToJson()
        {
            var dictionary = new Dictionary<string, object>();
            JsonUtility.SaveObject(dictionary, "_type", JsonUtility.GetClassTypeName(this));
            // Only "_type" and UrlColumn are written; ToJson does not call a base version.
            JsonUtility.SaveJsonObject(dictionary, "UrlColumn", UrlColumn);
            return dictionary;
        }

        public override bool IsEmpty
        {
            get
            {
                return UrlColumn == null;
            }
        }

        public override CPList GetAllColumns()
        {
            var columns = new CPList();
            // Builds a new list on each call, with the single column filed under UrlSection.
            AddTabularColumn(columns, UrlColumn, VisualizationDataSpec.UrlSection);
            return columns;
        }

        public override CPList GetSections(DataSpec dataSpec, VisualizationSettings settings)
        {
            var sections = new CPList();
            // A single section; every argument is fixed except the last, which follows
            // dataSpec.IsXmla.
            sections.Add(new VisualizationEditorSectionInfo(UrlSection, 1, false, false, false, false, dataSpec.IsXmla));
            return sections;
        }

        public override void AddColumn(string section, BaseColumnSpec column)
        {
            // Section is ignored. The cast throws InvalidCastException if column is another kind
            // of spec, for example a MeasureColumnSpec.
            UrlColumn = (TabularColumnSpec)column;
        }

        public override void InsertColumn(string section, int position, BaseColumnSpec column)
        {
            // Position is ignored as well, since only one column can exist, so this behaves
            // exactly like AddColumn.
            UrlColumn = (TabularColumnSpec)column;
        }

        /// <summary>
        /// Ignores both arguments: clears any column and returns 0, or returns -1 when there was
        /// nothing to remove.
        /// </summary>
        public override int RemoveColumn(string section, string identifier)
        {
            if (UrlColumn != null)
            {
                UrlColumn = null;
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// Returns the given list unchanged.
        /// </summary>
        protected override CPList LoadFromColumns(CPList columns)
        {
            return columns;
        }
    }
}
