using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
    /// <summary>
    /// Used to specify the data that is in a widget visualization.
    /// The abstract visualization model defines sections to place columns in.
    /// A section is merely a string, and its interpretation in and of itself depends entirely on the underlying
    /// visualization (for example in a scatter plot X Axis specifies which field forms the x axis).
    /// Each column defines its type (a date or string, numeric value) and a flag to whether or not it
    /// should be used for aggregation.
    /// </summary>
    public abstract class VisualizationDataSpec : IJSONSerializable
    {
        /// <summary>
        /// Section ids are plain strings, and several fields can share one value. RowsSection,
        /// ColumnsSection and GridColumnsSection all compare equal, so a check against one of them
        /// also matches the others.
        /// </summary>
        public const string RowsSection = "Rows";
        public const string ValuesSection = "Values";
        public const string ColumnsSection = "Columns";
        public const string GridColumnsSection = "Columns";
        public const string SingleValueSection = "Value";
        public const string LabelSection = "Label";
        public const string CategorySection = "Category";
        public const string ColorSection = "ScatterBubbleColor";
        public const string OpenSection = "FinancialOpen";
        public const string HighSection = "FinancialHigh";
        public const string LowSection = "FinancialLow";
        public const string CloseSection = "FinancialClose";
        public const string XAxisSection = "XAxis";
        public const string YAxisSection = "YAxis";
        public const string RadiusSection = "Radius";
        public const string Chart1Section = "Chart1";
        public const string Chart2Section = "Chart2";
        public const string TargetSection = "Target";
        public const string DateSection = "Date";
        public const string FiltersSection = "Filters";
        public const string UrlSection = "URL";
        public const string LocationSection = "Location";
        public const string MapColorSection = "MapColor";
        public const string MapColorCategorySection = "MapColorCategory";
        public const string LatLongSection = "LatLong";
        public const string LatitudeSection = "Latitude";
        public const string LongitudeSection = "Longitude";
        public const string FixedLinesSection = "FixedLines";

        public static string ScatterMapColorLocalizationKey = "ScatterMapColor";

        /// <summary>
        /// Allow derived classes to create their own type of instance
        /// </summary>
        protected VisualizationDataSpec() {}

        /// <summary>
        /// Implemented in derived class to get a serializable JSON object
        /// that contains the externally defined properties
        /// (coming from this class and the class's ToJson() implementation)
        /// </summary>
        public abstract Dictionary<string, object> ToJson();


        /// <summary>
        /// Implemented in derived class to copy externally visible properties
        /// (coming from this class and the class's copy ctor implementation)
        /// </summary>
        protected VisualizationDataSpec(VisualizationDataSpec other) {}

        /// <summary>
        /// Implemented in derived classes to create a new object instance from already deserialized
        /// JSON. 
        /// </summary>
        protected VisualizationDataSpec(IReadOnlyDictionary<string, object> json) {}

        /// <summary>
        /// Create a specialized instance of a VisualizationDataSpec from given
        /// dictionary of serialized properties. The properties and their types are
        /// specified in dashboard_model.spec#VisualizationDataSpec
        /// </summary>
        /// <param name="json">serialized properties</param>
        /// <returns>a new object instance of a VisualizationDataSpec </returns>
        public static VisualizationDataSpec FromJson(IReadOnlyDictionary<string, object> json)
        {
            // A missing "_type" key leaves strType null. No branch matches null, so the method
            // returns null instead of throwing.
            string strType = json.ContainsKey("_type") ? (string)json["_type"] : null;
            
            // The comparisons are exact and case-sensitive. An unrecognized type name falls
            // through to the final null return.
            if (strType == "AssetVisualizationDataSpecType")
                return new AssetVisualizationDataSpec(json);
            if (strType == "BubbleVisualizationDataSpecType")
                return new BubbleVisualizationDataSpec(json);
            if (strType == "CategoryVisualizationDataSpecType")
                return new CategoryVisualizationDataSpec(json);
            if (strType == "ChoroplethMapVisualizationDataSpecType")
                return new ChoroplethMapVisualizationDataSpec(json);
            if (strType == "CompositeChartVisualizationDataSpecType")
                return new CompositeChartVisualizationDataSpec(json);
            if (strType == "FinancialVisualizationDataSpecType")
                return new FinancialVisualizationDataSpec(json);
            if (strType == "GridVisualizationDataSpecType")
                return new GridVisualizationDataSpec(json);
            if (strType == "IndicatorBaseVisualizationDataSpecType")
                return new IndicatorBaseVisualizationDataSpec(json);
            if (strType == "IndicatorTargetVisualizationDataSpecType")
                return new IndicatorTargetVisualizationDataSpec(json);
            if (strType == "IndicatorVisualizationDataSpecType")
                return new IndicatorVisualizationDataSpec(json);
            if (strType == "LinearGaugeVisualizationDataSpecType")
                return new LinearGaugeVisualizationDataSpec(json);
            if (strType == "PivotVisualizationDataSpecType")
                return new PivotVisualizationDataSpec(json);
            if (strType == "ScatterMapVisualizationDataSpecType")
                return new ScatterMapVisualizationDataSpec(json);
            if (strType == "ScatterVisualizationDataSpecType")
                return new ScatterVisualizationDataSpec(json);
            if (strType == "SingleGaugeVisualizationDataSpecType")
                return new SingleGaugeVisualizationDataSpec(json);
            if (strType == "SingleValueCategoryVisualizationDataSpecType")
                return new SingleValueCategoryVisualizationDataSpec(json);
            if (strType == "SingleValueLabelsVisualizationDataSpecType")
                return new SingleValueLabelsVisualizationDataSpec(json);
            if (strType == "SingleValueVisualizationDataSpecType")
                return new SingleValueVisualizationDataSpec(json);
            if (strType == "SparklineVisualizationDataSpecType")
                return new SparklineVisualizationDataSpec(json);
            if (strType == "TimeSeriesVisualizationDataSpecType")
                return new TimeSeriesVisualizationDataSpec(json);
            if (strType == "TreeMapVisualizationDataSpecType")
                return new TreeMapVisualizationDataSpec(json);
            
            // Callers get null for an unknown or absent type, so every caller has to handle a null
            // spec.
            return null;
        }
        
        /// <summary>
        /// Whether or not the specification has any columns at all.
        /// </summary>
        public abstract bool IsEmpty { get; }

        /// <summary>
        /// Get a list of all registered sections from this visualization,
        /// in the context of the given data set and its specific visualization settings.
        /// For example, a pivot table's sections may differ depending on its AlternatePivot property.
        /// </summary>
        /// <returns>List of Strings of section ids, ex: "Rows","Columns"</returns>
        public abstract CPList GetSections(DataSpec dataSpec, VisualizationSettings settings);

        /// <summary>
        /// Add a column to a given section.
        /// The interpretation of what the section is entirely up to the specific visualization.
        /// </summary>
        /// <param name="section">section identifier</param>
        /// <param name="column">column spec to add</param>
        public abstract void AddColumn(string section, BaseColumnSpec column);

        /// <summary>
        /// Removes a column from this data spec.
        /// </summary>
        /// <param name="section">location (bin) where to remove the column</param>
        /// <param name="identifier">identifier=column name, ex: "Year"</param>
        /// <returns>Returns index of removed item, if no element found returns -1</returns>
        public abstract int RemoveColumn(string section, string identifier);
        
        /// <summary>
        /// Insert a column into a given section at a specified position
        /// </summary>
        /// <param name="section">section identifier</param>
        /// <param name="position">Position where the item needs to be inserted</param>
        /// <param name="column">column spec to add</param>
        public abstract void InsertColumn(string section, int position, BaseColumnSpec column);

        /// <summary>
        /// Get all the columns in the specification, regardless of their individual sections
        /// </summary>
        public abstract CPList GetAllColumns();

        /// <summary>
        /// Use list of BaseColumnSpec passed in, as columns for the object instance
        /// </summary>
        /// <param name="columns">list of column specifications</param>
        /// <returns>other list of specifications that were not used and should be used for other reveal widgetss</returns>
        protected abstract CPList LoadFromColumns(CPList columns);

        /// <summary>
        /// Removes the expanded elements specs
        /// </summary>
        public void RemoveExpandedElements()
        {
            // Only dimension columns that carry an XmlaElement are reset. Derived classes clear
            // any other expansion state in RemoveExpandedElementsExt, which runs after this loop.
            CPList columnSpecs = GetAllColumns();
            int count = columnSpecs.Count;

            for (int k = 0; k < count; k++)
            {
                BaseColumnSpec bc = (BaseColumnSpec) columnSpecs[k];

                if (bc is DimensionColumnSpec)
                {
                    DimensionColumnSpec dc = (DimensionColumnSpec) bc;

                    if (dc.XmlaElement != null)
                    {
                        // A new empty list is assigned rather than clearing the old one in place,
                        // so any other holder of the previous list still sees its items.
                        dc.XmlaElement.ExpandedItems = new List<string>();
                    }
                }
            }

            RemoveExpandedElementsExt();
        }
        
        /// <summary>
        /// Removes the expanded elements specs on derived classes
        /// </summary>
        protected virtual void RemoveExpandedElementsExt()
        {

        }

        /// <summary>
        /// returns all visualization items of any type from the visDataSpec  
        /// </summary>
        /// <returns></returns>
        public virtual CPList GetAllSectionItems()
        {
            return GetAllColumns();
        }

        /// <summary>
        /// Sets Section Type for sections that have more than one data source
        /// - If want to set type to Measures needs to be done BEFORE the Dimension is added, activate section then add the Dimension
        /// - If want to set type to Dimensions needs to be done AFTER Measures are added, have to clean the section first
        /// </summary>
        public virtual void SetSectionType(string section, string type){}

        /// <summary>
        /// In the given section ensures there is at least one visible non-stacked measure
        /// If there isn't, will make one..
        /// </summary>
        public void EnsureVisibleMeasure(string section)
        {
            // The measures are taken in GetAllColumns order, and that order decides which measure
            // gets unhidden below.
            List<MeasureColumnSpec> measures = GetMeasuresInSection(section);
            int count = measures.Count;
            
            // No measures
            if (count == 0)
                return;
            
            // Found one visble measure
            if (GetVisibleMeasureCount(measures) > 0)
                return;

            // A calculated measure is preferred. Only the first calculated one in column order is
            // made visible.
            for (int i = 0; i < count; i++)
            {
                MeasureColumnSpec col = measures[i];

                if (col.IsCalculated)
                {
                    col.IsHidden = false;
                    return;
                }
            }
            
            // All measures are hidden, unlock the first one...
            MeasureColumnSpec hiddenCol = measures[0];
            // The list is known to be non-empty here because of the count check above, so index 0
            // is in range.
            hiddenCol.IsHidden = false;
        }
        
        /// <summary>
        /// Returns all collection of measure specs for the given section
        /// </summary>
        private List<MeasureColumnSpec> GetMeasuresInSection(string section)
        {
            CPList measures = GetAllMeasureColumns();
            List<MeasureColumnSpec> foundColumns = new List<MeasureColumnSpec>();
            int count = measures.Count;
            
            for (int i = 0; i < count; i++)
            {
                MeasureColumnSpec col = (MeasureColumnSpec) measures[i];

                // Locations are matched by string equality, so a measure with a null Location
                // never matches a non-null section.
                if (col.Location == section)
                    foundColumns.Add(col);
            }

            return foundColumns;
        }

        /// <summary>
        /// Returns all measure specs, regardless of their section
        /// </summary>
        public CPList GetAllMeasureColumns()
        {
            CPList cols = GetAllColumns();
            CPList foundCols = new CPList();

            // k holds the count captured once before the loop, so the list must not change while
            // it is scanned.
            for (int k = cols.Count, i = 0; i < k; i++)
            {
                object col = cols[i];
                
                if (col is MeasureColumnSpec)
                    foundCols.Add(col);
            }
            
            return foundCols;
        }

        /// <summary>
        /// The base class never disables aggregation. Derived specs override this per section.
        /// </summary>
        public virtual bool IsAggregationDisabledForColumn(BaseColumnSpec column, string section)
        {
            return false;
        }

        protected virtual bool IsDateOnlySection(string section)
        {
            // In the base class only the Date section is restricted to date types.
            // IsCompatibleTypeForSection depends on this check.
            return section == DateSection;
        }

        protected virtual bool IsStringOnlySection(string section)
        {
            // In the base class only the Location section is restricted to strings.
            return section == LocationSection;
        }

        public virtual void SetDefaultDateAggregation(BaseColumnSpec column, string section)
        {
        }

        public bool IsEmptySection(string section)
        {
            // A null column list is treated the same as an empty one, so the section counts as
            // empty.
            CPList list = GetAllColumns();
            int count = list == null ? 0 : list.Count;

            for (int i = 0; i < count; i++)
            {
                BaseColumnSpec col = (BaseColumnSpec) list[i];
            
                // The section is empty only when no column of any kind has this Location.
                if (section == col.Location)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Only the first match is removed, and the method returns at once, so the index stays
        /// valid. Any later duplicates are left in place.
        /// </summary>
        protected int RemoveFromDimensions(List<DimensionColumnSpec> list, string identifier)
        {
            int count = list.Count;

            for (int i = 0; i < count; i++)
            {
                if (list[i].Identifier == identifier)
                {
                    list.RemoveAt(i);

                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// To avoid removing unwanted automatically created column with same name different date aggregation type
        /// </summary>
        /// <param name="list"></param>
        /// <param name="identifier"></param>
        /// <param name="dateAggregation"></param>
        /// <returns></returns>
        protected int RemoveFromDimensions(List<DimensionColumnSpec> list, string identifier, DashboardDateAggregationType dateAggregation)
        {
            int count = list.Count;

            for (int i = 0; i < count; i++)
            {
                DimensionColumnSpec spec = list[i];
                // Both the identifier and the date aggregation must match. For example,
                // "OrderDate" by Year is removed while "OrderDate" by Month stays.
                if (spec.Identifier == identifier && spec.DateAggregation == dateAggregation)
                {
                    list.RemoveAt(i);

                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// As with the dimension variant, only the first measure with a matching identifier is
        /// removed. The method returns -1 when there is no match.
        /// </summary>
        protected int RemoveFromMeasures(List<MeasureColumnSpec> list, string identifier)
        {
            int count = list.Count;
            
            for (int i = 0; i < count; i++)
            {
                if (list[i].Identifier == identifier)
                {
                    list.RemoveAt(i);

                    return i;
                }
            }

            return -1;
        }
        
        /// <summary>
        /// For visualizations that expect the spec to have exactly one inpute section, uses list of columns
        /// to find all datamodel and date columns that are specifically from the given input section, and use those as the columns for the
        /// visualization. Columns that are not used for the visualization are returned.
        /// </summary>
        protected CPList AddSectionColumns(string targetSectionId, CPList columns, string srcSection)
        {
            // A limit of -1 never equals appendedItems, which only grows from 0, so there is no
            // cap.
            return AddSectionColumns(targetSectionId, columns, srcSection, -1);
        }

        /// <summary>
        /// For visualizations that expect the spec to have exactly one inpute section, uses list of columns
        /// to find all datamodel and date columns that are specifically from the given input section, and use those as the columns for the
        /// visualization. Columns that are not used for the visualization are returned.
        /// </summary>
        protected CPList AddSectionColumns(string targetSectionId, CPList columns, string section, int limit)
        {
            // Columns that are not placed are returned in their original relative order, so later
            // loaders can take them.
            CPList others = new CPList();
            int count = columns.Count;
            int appendedItems = 0;

            for (int k = 0; k < count; k++)
            {
                BaseColumnSpec bc = (BaseColumnSpec) columns[k];

                // Columns are matched by their source Location, and each one that matches is
                // placed in targetSectionId.
                if (bc.Location == section)
                {
                    DimensionColumnSpec dim = ToDimensionSpec(bc);

                    // Once appendedItems reaches the limit, the remaining matching columns go to
                    // others. For example, with a limit of 2 and three matches, the third one is
                    // returned.
                    if (dim != null && appendedItems != limit && IsCompatibleTypeForSection(targetSectionId, dim.Type))
                    {
                        // ToDimensionSpec may create a new spec for a tabular column. The column
                        // added here can therefore be a different object from the one in the input
                        // list.
                        AddColumn(targetSectionId, dim);
                        appendedItems++;
                    }
                    else
                        others.Add(bc);
                }
                else
                    others.Add(bc);
            }

            return others;
        }

        /// <summary>
        /// The base rule restricts date-only sections to date-based types and string-only sections
        /// to strings. Every other section accepts any type.
        /// </summary>
        protected virtual bool IsCompatibleTypeForSection(string sectionId, DashboardDataType type)
        {
            if (IsDateOnlySection(sectionId))
                return DashboardModelUtils.IsDateBasedDataType(type);
            else if (IsStringOnlySection(sectionId))
                return type == DashboardDataType.String;
            
            return true;
        }

        /// <summary>
        /// Picks up all the numeric columns, regardless of their section, and picks them up for the values section.
        /// </summary>
        protected CPList AddNumericColumns(string targetSectionId, CPList columns)
        {
            // A limit of -1 means no cap, as it does in AddSectionColumns.
            return AddNumericColumns(targetSectionId, columns, -1);
        }

        /// <summary>
        /// Picks up all the numeric columns, regardless of their section, and picks them up for the values section.
        /// </summary>
        protected CPList AddNumericColumns(string targetSectionId, CPList columns, int limit)
        {
            CPList others = new CPList();
            int count = columns.Count;
            int appendedItems = 0;

            for (int k = 0; k < count; k++)
            {
                BaseColumnSpec bc = (BaseColumnSpec) columns[k];
                
                // && binds tighter than ||, so every measure qualifies, but a tabular column
                // qualifies only when it is numeric.
                if (bc is MeasureColumnSpec || bc is TabularColumnSpec && bc.Type == DashboardDataType.Number)
                {
                    MeasureColumnSpec mcs = ToMeasureSpec(bc);
                    if (mcs != null && appendedItems != limit)
                    {
                        // Hidden measures are still added, but the continue skips the increment,
                        // so they do not count toward the limit. For example, with a limit of 1, a
                        // hidden measure and then a visible one are both added.
                        AddColumn(targetSectionId, mcs);
                        // Don't account for hidden measures
                        if (mcs.IsHidden)
                            continue;
                        appendedItems++;
                    }
                    else
                        others.Add(bc);
                }
                else
                    others.Add(bc);
            }

            return others;
        }
        
        /// <summary>
        /// Picks up the first date column, regardless of its section, and places it in the indicated
        /// section.
        /// </summary>
        protected CPList AddDateColumn(string targetSectionId, CPList columns)
        {
            CPList others = new CPList();
            int count = columns.Count;
            bool foundOne = false;

            for (int k = 0; k < count; k++)
            {
                BaseColumnSpec bc = (BaseColumnSpec) columns[k];
                
                // Both Date and DateTime columns qualify. Only the first one that converts is
                // placed, and the rest go to others.
                if (bc.Type == DashboardDataType.Date || bc.Type == DashboardDataType.DateTime)
                {
                    DimensionColumnSpec dim = ToDimensionSpec(bc);
                    if (dim != null && !foundOne)
                    {
                        AddColumn(targetSectionId, dim);
                        foundOne = true;
                    }
                    else
                        others.Add(bc);
                }
                else
                    others.Add(bc);
            }

            return others;
        }

        /// <summary>
        /// Used in session switching - loads using the all section columns from the given source spec.
        /// </summary>
        public void InitializeFromOtherSpec(VisualizationDataSpec otherSpec)
        {
            CPList columns = otherSpec.GetAllColumns();
            
            // The columns left over from LoadFromColumns are discarded here.
            LoadFromColumns(columns);
            // This must run after LoadFromColumns, so that derived classes can change columns that
            // are already placed.
            LoadAdditionalSettings(otherSpec);
        }

        /// <summary>
        /// Allows overloaded spec classes to load their own properities from another spec. Called after LoadFromColumns in InitializeFromOtherSpec.
        /// </summary>
        protected virtual void LoadAdditionalSettings(VisualizationDataSpec otherSpec)
        {

        }

        private static DimensionColumnSpec ToDimensionSpec(BaseColumnSpec column)
        {
            if (column is DimensionColumnSpec)
                return (DimensionColumnSpec) column;
            
            // The new dimension keeps the source Location. Its field is built from the tabular
            // field.
            if (column is TabularColumnSpec)
                return new DimensionColumnSpec(column.Location, column.TabularField, DashboardModelUtils.CreateSummarizationField(column.TabularField));

            return null;
        }

        protected static MeasureColumnSpec ToMeasureSpec(BaseColumnSpec column)
        {
            if (column is MeasureColumnSpec)
                return (MeasureColumnSpec) column;
            
            if (column is TabularColumnSpec)
            {
                // Conditional formatting is always carried over. The formatting is copied only
                // when it is number formatting, because other kinds do not suit a measure.
                MeasureColumnSpec result = new MeasureColumnSpec(column.Location, column.TabularField, DashboardModelUtils.CreateSummarizationValueField(column.TabularField));
                result.ConditionalFormatting = column.ConditionalFormatting;
                if (column.Formatting is NumberFormattingSpec)
                    result.Formatting = column.Formatting;

                return result;
            }

            return null;
        }

        protected static void AddDimensionColumns(CPList list, List<DimensionColumnSpec> columns, string section)
        {
            int count = columns.Count;

            for (int k = 0; k < count; k++)
            {
                DimensionColumnSpec dim = columns[k];
                // The columns are changed in place, so the Location on each caller-owned spec is
                // overwritten as well as being added to the list.
                dim.Location = section;
                list.Add(dim);
            }
        }

        protected static void AddDimensionColumn(CPList list, DimensionColumnSpec dimensionColumn, string section)
        {
            // A null column is skipped without error.
            if (dimensionColumn != null)
            {
                dimensionColumn.Location = section;
                list.Add(dimensionColumn);
            }
        }
        
        protected static void AddMeasureColumns(CPList list, List<MeasureColumnSpec> columns, string section)
        {
            int count = columns.Count;

            for (int k = 0; k < count; k++)
            {
                MeasureColumnSpec dim = columns[k];
                // As with dimensions, each measure's Location is overwritten in place.
                dim.Location = section;
                list.Add(dim);
            }
        }

        protected static void AddMeasureColumn(CPList list, MeasureColumnSpec measureColumn, string section)
        {
            if (measureColumn != null)
            {
                measureColumn.Location = section;
                list.Add(measureColumn);
            }
        }
        
        protected static void AddTabularColumns(CPList list, List<TabularColumnSpec> columns, string section)
        {
            int count = columns.Count;

            for (int k = 0; k < count; k++)
            {
                TabularColumnSpec col = columns[k];
                // Each tabular column's Location is overwritten in place.
                col.Location = section;
                list.Add(col);
            }
        }

        protected static void AddTabularColumn(CPList list, TabularColumnSpec column, string section)
        {
            if (column != null)
            {
                column.Location = section;
                list.Add(column);
            }
        }

        public static int GetVisibleMeasureCount(List<MeasureColumnSpec> measures)
        {
            int count = measures.Count;
            int visibleCount = 0;

            for (int i = 0; i < count; i++)
            {
                if (!measures[i].IsHidden)
                    visibleCount++;
            }

            return visibleCount;
        }

        
        /// <summary>
        /// Removes all duplicated columns, using the identifier as the uniqueness criteria for
        /// removing duplicates from the provided list
        /// </summary>
        /// <param name="columns">list containing BaseColumnSpec objects to remove duplicates</param>
        /// <returns>new list with no duplicated elements</returns>
        public static CPList RemoveDuplicatedColumns(CPList columns)
        {
            // A null or empty input is returned as it is, so the result can be null.
            int colCount = columns == null ? 0 : columns.Count;

            if (colCount == 0)
                return columns;

            CPList res = new CPList();
            var colImagesInMap = new Dictionary<string, object>();

            for (var i = 0; i < colCount; i++)
            {
                BaseColumnSpec col = (BaseColumnSpec) columns[i];
                string ident = col.Identifier;

                // The first column with each identifier is kept and later ones are dropped, so the
                // order of first appearance is preserved. A null identifier would throw as a
                // dictionary key.
                if (!colImagesInMap.ContainsKey(ident))
                {
                    colImagesInMap[ident] = "";
                    res.Add(col);
                }
            }
            return res;
        }

        /// <summary>
        /// Verifies whether a column can be added to or moved in the visualization
        /// under the given section
        /// </summary>
        /// <param name="colName">name of column being added or moved</param>
        /// <param name="isDataModelMeasure">if the col is a measure from a data model (ex: Postgres)</param>
        /// <param name="section">section where the visualization is to be added under</param>
        public virtual bool CanDropColumnInSection(string colName, bool isDataModelMeasure, string section)
        {
            return true;
        }

        /// <summary>
        /// Removes expansions in Pivots located over a tabular spec
        /// <see cref="PivotVisualizationDataSpec"/>
        /// </summary>
        public virtual void RemoveExpandedElements_Tabular()
        {
        }

            /// <summary>
        /// Applies column changes from 'updates' object to the 'original' instance given
        /// </summary>
        /// <param name="original">the column spec to update</param>
        /// <param name="updates">the column spec that will apply changes</param>
        public void ApplyColumnChanges(BaseColumnSpec original, BaseColumnSpec updates)
        {
            original.Aggregation = updates.Aggregation;
            original.Axis = updates.Axis;
            original.DateAggregation = updates.DateAggregation;
            // The fiscal start month is compared before it is overwritten. Afterwards both sides
            // would be equal and the difference would be lost.
            bool diffFY = !(original.DateFiscalYearStartMonth==updates.DateFiscalYearStartMonth);
            original.DateFiscalYearStartMonth = updates.DateFiscalYearStartMonth;
            original.Filter = updates.Filter;
            original.Formatting = updates.Formatting;
            original.Label = updates.Label;
            original.Sorting = updates.Sorting;
            original.SortByField = updates.SortByField;
            // Filter is assigned twice with the same value, so the second assignment has no
            // further effect.
            original.Filter = updates.Filter;
            original.ConditionalFormatting = updates.ConditionalFormatting;
            original.IsHidden = updates.IsHidden;
            original.Expression = updates.Expression;
            original.Type = updates.Type;
            original.SortByCaption = updates.SortByCaption;
            original.UserCaption = updates.UserCaption;

            // Drilldowns and expansions are cleared only when the fiscal year start month actually
            // changed.
            if (diffFY)
            {
                RemoveDrillDownsAndExpansions();
            }
        }

        /// <summary>
        /// Method that removes Pivot expansions/drilldowns if the Fiscal Year is changed
        /// </summary>
        public virtual void RemoveDrillDownsAndExpansions()
        {
        }

        /// <summary>
        /// Sets all columns of a section as hidden
        /// <param name="sectionId">the section id</param>
        /// </summary>
        public void SetAllColumnsHidden(string sectionId)
        {
            CPList allColumns = GetAllColumns();

            for (int i=0;i<allColumns.Count; i++)
            {
                var col = (BaseColumnSpec) allColumns[i];
                // A column with a null Location would throw on Equals here.
                if (col.Location.Equals(sectionId))
                {
                    col.IsHidden = true;
                }
            }
        }
    }
}
