/*
 * Describes which data columns feed a chororopleth-style map: a location dimension, exactly one
 * visible value measure, and an optional dimension held in MapColor. MapColor is the only state
 * added over the base spec. The copy constructor clones it, the JSON constructor reads it only
 * when its key exists, and ToJson writes it. The section methods route the map color section to
 * that single property and pass every other section to the base class. GetSections and
 * GetAllColumns list the three sections in the same order: location, single value, map color.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
    public class ChoroplethMapVisualizationDataSpec : SingleValueLabelsVisualizationDataSpec, IDashboardModelObject, IJSONSerializable
    {
        //*******************************************************
        #region members
        public DimensionColumnSpec MapColor { get; set; }
        #endregion

        //*******************************************************
        #region constructors
        public ChoroplethMapVisualizationDataSpec()
        {
        }

        public ChoroplethMapVisualizationDataSpec(ChoroplethMapVisualizationDataSpec other)
            : base(other)
        {
            // MapColor is passed through CloneUtils.CloneObject and cast back rather than assigned
            // from other.
            MapColor = (DimensionColumnSpec)CloneUtils.CloneObject(other.MapColor);
        }

        public ChoroplethMapVisualizationDataSpec(IReadOnlyDictionary<string, object> json)
            : base(json)
        {
            // Without the key, MapColor stays null, as on a new object.
            if (JsonUtility.ContainsKey(json, "MapColor"))
            {
                MapColor = new DimensionColumnSpec(NativeDataLayerUtility.GetJsonObject(json["MapColor"]));
            }
        }

        public override object Clone()
        {
            return new ChoroplethMapVisualizationDataSpec(this);
        }        
        #endregion

        //*******************************************************
        #region JSON
        public override Dictionary<string, object> ToJson()
        {
            // Writes the inherited fields this spec needs explicitly rather than calling a base
            // ToJson, then adds MapColor under the key the JSON constructor reads.
            var json = new Dictionary<string, object>();

            json.SaveObject("_type", JsonUtility.GetClassTypeName(this));
            json.SaveOptionalInt("AdHocFields", AdHocFields);
            json.SaveInt("FormatVersion", FormatVersion);
            json.SaveContainer("AdHocExpandedElements", AdHocExpandedElements);
            json.SaveContainer("Rows", Rows);
            json.SaveContainer("Value", Value);
            json.SaveJsonObject("MapColor", MapColor);

            return json;
        }
        #endregion

        //*******************************************************
        #region GetSections
        //*******************************************************
        public override bool IsEmpty
        {
            get
            {
                // Empty unless Value has exactly one visible measure and Rows is non-empty; for
                // example, two visible measures with five rows is empty, and one measure with zero
                // rows is empty too.
                return VisualizationDataSpec.GetVisibleMeasureCount(Value) != 1 || Rows.Count == 0;
            }
        }
        //*******************************************************
        public override CPList GetSections(DataSpec dataSpec, VisualizationSettings settings)
        {
            // Always returns three sections, each sized 1, in location, single value, map color
            // order, whatever columns are currently set.
            var result = new CPList();
            // even if there are no rows (location dimension) - we reserve a fake column so that an
            // empty section prompt would be displayed in the designer
            var rowSection = new VisualizationEditorSectionInfo(VisualizationDataSpec.LocationSection, 1, false, dataSpec.IsTabular, false, true, dataSpec.IsXmla);
            // Marks the location section as string-only.
            rowSection.IsStringOnly = true;
            result.Add(rowSection);
            result.Add(new VisualizationEditorSectionInfo(VisualizationDataSpec.SingleValueSection, 1, true, false, false, false, dataSpec.IsXmla));
            result.Add(new VisualizationEditorSectionInfo(VisualizationDataSpec.MapColorSection, 1, false, false, false, true, dataSpec.IsXmla));
            return result;
        }
        //*******************************************************
        public override void AddColumn(string section, BaseColumnSpec column)
        {
            // The map color section holds a single column, so adding replaces any existing
            // MapColor; the explicit cast throws InvalidCastException if the column is not a
            // DimensionColumnSpec.
            if (section == VisualizationDataSpec.MapColorSection)
            {
                MapColor = (DimensionColumnSpec)column;
            }
            else
            {
                base.AddColumn(section, column);
            }
        }
        //*******************************************************
        public override void InsertColumn(string section, int position, BaseColumnSpec column)
        {
            // position is ignored for this section because it holds at most one column, so
            // inserting behaves the same as adding.
            if (section == VisualizationDataSpec.MapColorSection)
            {
                MapColor = (DimensionColumnSpec)column;
            }
            else
            {
                base.InsertColumn(section, position, column);
            }
        }
        //*******************************************************
        public override int RemoveColumn(string section, string identifier)
        {
            if (section == VisualizationDataSpec.MapColorSection)
            {
                // Returns 0 when a column was present and -1 when the slot was already empty;
                // identifier is not consulted because only one column can be there.
                var result = MapColor == null ? -1 : 0;
                MapColor = null;
                return result;
            }
            else
            {
                return base.RemoveColumn(section, identifier);
            }
        }
        //*******************************************************
        public override CPList GetAllColumns()
        {
            var result = new CPList();
            // Location columns are taken from Labels, and MapColor goes through the single-column
            // AddDimensionColumn helper.
            VisualizationDataSpec.AddDimensionColumns(result, Labels, VisualizationDataSpec.LocationSection);
            VisualizationDataSpec.AddMeasureColumns(result, Value, VisualizationDataSpec.SingleValueSection);
            VisualizationDataSpec.AddDimensionColumn(result, MapColor, VisualizationDataSpec.MapColorSection);
            return result;
        }
        //*******************************************************
        protected override CPList LoadFromColumns(CPList columns)
        {
            // Each call receives the list returned by the previous one. Columns from the rows,
            // label and location sections are all gathered into the location section. The map
            // color step and the numeric single-value step each pass an extra argument of 1.
            columns = AddSectionColumns(VisualizationDataSpec.LocationSection, columns, VisualizationDataSpec.RowsSection);
            columns = AddSectionColumns(VisualizationDataSpec.LocationSection, columns, VisualizationDataSpec.LabelSection);
            columns = AddSectionColumns(VisualizationDataSpec.LocationSection, columns, VisualizationDataSpec.LocationSection);
            columns = AddSectionColumns(VisualizationDataSpec.MapColorSection, columns, VisualizationDataSpec.MapColorSection, 1);
            columns = AddNumericColumns(VisualizationDataSpec.SingleValueSection, columns, 1);
            return columns;
        }

        #endregion
    }
}
