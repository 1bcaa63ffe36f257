/*
 * Describes which fields feed a scatter map and lets the visualization editor read and change them
 * section by section. Location is either one geolocated field or, when IsSingleLocationField is
 * false, the latitude field paired with Longitude. That flag decides both which editor sections
 * GetSections offers and which sections GetAllColumns reports. AddColumn and RemoveColumn map a
 * section name onto the matching property: they append to or remove from the two measure lists and
 * replace or clear the single dimension fields. The JSON constructor and ToJson use the same keys.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
    /// <summary>
    /// Scatter map: the location (one geolocated field, or latitude in Location and longitude in
    /// Longitude), an optional label, the color (a measure, or a category when no color measure
    /// is set) and the point radius.
    /// </summary>
    public class ScatterMapVisualizationDataSpec : VisualizationDataSpec, IDashboardModelObject
    {
        /// <summary>
        /// Holds the single location field, or the latitude field when IsSingleLocationField is
        /// false; this is why AddColumn and RemoveColumn treat LocationSection and LatitudeSection
        /// alike.
        /// </summary>
        public DimensionColumnSpec Location { get; set; }
        public DimensionColumnSpec Longitude { get; set; }
        public bool IsSingleLocationField { get; set; }
        public DimensionColumnSpec Label { get; set; }
        public List<MeasureColumnSpec> MapColor { get; set; }
        public DimensionColumnSpec MapColorCategory { get; set; }
        public List<MeasureColumnSpec> Radius { get; set; }

        /// <summary>
        /// Points are colored by the color measure unless a color category is set.
        /// </summary>
        public bool IsColorByValue
        {
            get { return MapColorCategory == null; }
        }

        public ScatterMapVisualizationDataSpec()
        {
            // A new spec starts in single-field mode with empty measure lists, so AddColumn can
            // append to MapColor and Radius at once; the dimension fields start null.
            IsSingleLocationField = true;
            MapColor = new List<MeasureColumnSpec>();
            Radius = new List<MeasureColumnSpec>();
        }

        public ScatterMapVisualizationDataSpec(ScatterMapVisualizationDataSpec other)
            : base(other)
        {
            Location = (DimensionColumnSpec)CloneUtils.CloneObject(other.Location);
            Longitude = (DimensionColumnSpec)CloneUtils.CloneObject(other.Longitude);
            IsSingleLocationField = other.IsSingleLocationField;
            Label = (DimensionColumnSpec)CloneUtils.CloneObject(other.Label);
            MapColor = CloneListUtils.CloneList(other.MapColor, new List<MeasureColumnSpec>());
            MapColorCategory = (DimensionColumnSpec)CloneUtils.CloneObject(other.MapColorCategory);
            Radius = CloneListUtils.CloneList(other.Radius, new List<MeasureColumnSpec>());
        }

        public ScatterMapVisualizationDataSpec(IReadOnlyDictionary<string, object> json)
            : base(json)
        {
            Location = LoadDimension(json, "Location");
            Longitude = LoadDimension(json, "Longitude");
            // A missing flag reads as true, the same default the parameterless constructor sets,
            // so JSON without the key loads in single-field mode.
            IsSingleLocationField = JsonUtility.LoadBool(json, "IsSingleLocationField", true);
            Label = LoadDimension(json, "Label");
            MapColor = LoadMeasures(json, "MapColor");
            MapColorCategory = LoadDimension(json, "MapColorCategory");
            Radius = LoadMeasures(json, "Radius");
        }

        /// <summary>
        /// A missing key yields null rather than an empty spec, which keeps IsEmpty and
        /// IsColorByValue giving the same answers on loaded data as on a spec whose field was never
        /// set.
        /// </summary>
        private static DimensionColumnSpec LoadDimension(IReadOnlyDictionary<string, object> json, string name)
        {
            return JsonUtility.ContainsKey(json, name) ? new DimensionColumnSpec(NativeDataLayerUtility.GetJsonObject(json[name])) : null;
        }

        /// <summary>
        /// Returns a list even when the key is absent, so MapColor and Radius are not null after
        /// the JSON constructor runs.
        /// </summary>
        private static List<MeasureColumnSpec> LoadMeasures(IReadOnlyDictionary<string, object> json, string name)
        {
            var result = new List<MeasureColumnSpec>();
            if (JsonUtility.ContainsKey(json, name))
            {
                CPList list = NativeDataLayerUtility.GetJsonList(json, name);
                for (int i = 0, count = list.Count; i < count; ++i)
                {
                    result.Add(new MeasureColumnSpec(NativeDataLayerUtility.GetJsonObject(list[i])));
                }
            }
            return result;
        }

        public virtual object Clone()
        {
            return new ScatterMapVisualizationDataSpec(this);
        }

        /// <summary>
        /// Writes the dimension fields through SaveJsonObject and the measure lists through
        /// SaveContainer, under the keys the JSON constructor reads back.
        /// </summary>
        public override Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> json = new Dictionary<string, object>();
            JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
            JsonUtility.SaveJsonObject(json, "Location", Location);
            JsonUtility.SaveJsonObject(json, "Longitude", Longitude);
            JsonUtility.SaveBool(json, "IsSingleLocationField", IsSingleLocationField);
            JsonUtility.SaveJsonObject(json, "Label", Label);
            JsonUtility.SaveContainer(json, "MapColor", MapColor);
            JsonUtility.SaveJsonObject(json, "MapColorCategory", MapColorCategory);
            JsonUtility.SaveContainer(json, "Radius", Radius);
            return json;
        }

        public override bool IsEmpty
        {
            // Empty when there is no location, or when latitude and longitude are split and
            // longitude is missing. Example: Location set, IsSingleLocationField false and
            // Longitude null gives true; the same with IsSingleLocationField true gives false.
            get { return Location == null || (!IsSingleLocationField && Longitude == null); }
        }

        public override CPList GetSections(DataSpec dataSpec, VisualizationSettings settings)
        {
            var sections = new CPList();
            // The location part of the editor is one section in single-field mode and two
            // (latitude, then longitude) otherwise; the other four sections are added in both
            // modes. Of the boolean arguments, the first is true only for the two measure sections
            // and the fourth only for Label and MapColorCategory.
            if (IsSingleLocationField)
            {
                sections.Add(new VisualizationEditorSectionInfo(LocationSection, 1, false, false, false, false, dataSpec.IsXmla));
            }
            else
            {
                sections.Add(new VisualizationEditorSectionInfo(LatitudeSection, 1, false, false, false, false, dataSpec.IsXmla));
                sections.Add(new VisualizationEditorSectionInfo(LongitudeSection, 1, false, false, false, false, dataSpec.IsXmla));
            }
            sections.Add(new VisualizationEditorSectionInfo(LabelSection, 1, false, false, false, true, dataSpec.IsXmla));
            sections.Add(new VisualizationEditorSectionInfo(MapColorSection, 1, true, false, false, false, dataSpec.IsXmla));
            sections.Add(new VisualizationEditorSectionInfo(MapColorCategorySection, 1, false, false, false, true, dataSpec.IsXmla));
            sections.Add(new VisualizationEditorSectionInfo(RadiusSection, 1, true, false, false, false, dataSpec.IsXmla));
            return sections;
        }

        public override CPList GetAllColumns()
        {
            var columns = new CPList();
            // Location is reported under whichever section name the current mode shows, so the
            // editor finds it where GetSections put it.
            AddDimensionColumn(columns, Location, IsSingleLocationField ? LocationSection : LatitudeSection);
            if (!IsSingleLocationField)
                AddDimensionColumn(columns, Longitude, LongitudeSection);
            AddDimensionColumn(columns, Label, LabelSection);
            AddMeasureColumns(columns, MapColor, MapColorSection);
            AddDimensionColumn(columns, MapColorCategory, MapColorCategorySection);
            AddMeasureColumns(columns, Radius, RadiusSection);
            return columns;
        }

        public override void AddColumn(string section, BaseColumnSpec column)
        {
            // An unknown section name matches no case and leaves the spec unchanged; a column of
            // the wrong kind for its section makes the cast throw InvalidCastException.
            switch (section)
            {
                case LocationSection:
                case LatitudeSection:
                    Location = (DimensionColumnSpec)column;
                    break;
                case LongitudeSection:
                    Longitude = (DimensionColumnSpec)column;
                    break;
                case LabelSection:
                    Label = (DimensionColumnSpec)column;
                    break;
                case MapColorSection:
                    // The measure sections append, so adding twice keeps both columns; the
                    // dimension sections replace whatever was there.
                    MapColor.Add((MeasureColumnSpec)column);
                    break;
                case MapColorCategorySection:
                    MapColorCategory = (DimensionColumnSpec)column;
                    break;
                case RadiusSection:
                    Radius.Add((MeasureColumnSpec)column);
                    break;
            }
        }

        public override void InsertColumn(string section, int position, BaseColumnSpec column)
        {
            // Every section holds a single column, so the position does not matter.
            AddColumn(section, column);
        }

        public override int RemoveColumn(string section, string identifier)
        {
            // Returns 0 when a dimension section held a column and -1 when it was empty; the
            // identifier is only passed on for the measure sections. Example: removing
            // LabelSection with Label set returns 0 and nulls Label, and removing it again returns
            // -1. An unknown section also returns -1.
            int result = -1;
            switch (section)
            {
                case LocationSection:
                case LatitudeSection:
                    result = Location == null ? -1 : 0;
                    Location = null;
                    break;
                case LongitudeSection:
                    result = Longitude == null ? -1 : 0;
                    Longitude = null;
                    break;
                case LabelSection:
                    result = Label == null ? -1 : 0;
                    Label = null;
                    break;
                case MapColorSection:
                    return RemoveFromMeasures(MapColor, identifier);
                case MapColorCategorySection:
                    result = MapColorCategory == null ? -1 : 0;
                    MapColorCategory = null;
                    break;
                case RadiusSection:
                    return RemoveFromMeasures(Radius, identifier);
            }
            return result;
        }

        protected override CPList LoadFromColumns(CPList columns)
        {
            return columns;
        }
    }
}
