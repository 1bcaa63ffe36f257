/*
 * Static helpers over the dashboard model that look up data sources, widgets, global filters and
 * XMLA elements, build default filters and copy lists, test how widgets bind to global filters and
 * variables, collect data source items without duplicates, and move data from older widget layouts
 * into newer ones. The only shared state is a set of static data source instances that the getters
 * expose and that GetDataSource and the local item builders reuse. The binding checks all walk the
 * same chain: widget, DataSpec, Bindings, Bindings list, and each binding's Target. Most lookups
 * are linear scans that return the first match, or null (or -1) when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer
{
    public partial class DashboardModelUtils
    {
        /// <summary>
        /// Returns the class-level static instance, so every caller shares one object and changes
        /// made through it are seen by all of them.
        /// </summary>
        public static DataSource GetLocalDataSource()
        {
            return localDataSource;
        }
        public static DataSource GetCsvDataSource()
        {
            return csvDataSource;
        }
        public static DataSource GetExcelDataSource()
        {
            return excelDataSource;
        }
        public static DataSource GetGoogleSheetDataSource()
        {
            return googleSheetDataSource;
        }
        public static DataSource GetInMemoryDataSource()
        {
            return inMemoryDataSource;
        }

        /// <summary>
        /// Looks the item's DataSourceId up through GetDataSource, so the same fallback to the
        /// static local sources applies.
        /// </summary>
        public static BaseDataSource GetDataSourceFromList(BaseDataSourceItem dsItem, List<BaseDataSource> dataSources)
        {
            return GetDataSource(dataSources, dsItem.DataSourceId);
        }

        /// <summary>
        /// Gets the data source for the specified data source id.
        /// </summary>
        ///<param name="dataSources">A list of available data sources coming from the server
        ///</param>
        /// <param name="dsId">The data source id to look for in the list of available data sources.
        /// In case this ID matches the id of the local Excel, Google Sheet, CSV or local data source
        /// then that data source is returned in the absence of a match in the specified list</param>
        /// <returns>The data source model associated with the specified id if any, <b>null</b>
        /// otherwise.</returns>
        public static BaseDataSource GetDataSource(List<BaseDataSource> dataSources, string dsId)
        {
            // A null id returns null at once, before the list or the static sources are searched.
            if (dsId == null) return null;

            //Check if the data source exists in the datasources coming from the server
            BaseDataSource dataSource = GetDataSourceFromList(dataSources, dsId);
            // An entry in the server list takes priority over a static source that has the same
            // id.
            if (dataSource != null) return dataSource;

            // If not found in the list of datasources coming from the server then check local datasources
            // that are usually created client side

            if (dsId == excelDataSource.Id) return excelDataSource;
            // The fallbacks are checked in the order Excel, Google Sheet, CSV and then local; the
            // in-memory source is not among them, so its id resolves only if the list holds it.
            if (dsId == googleSheetDataSource.Id) return googleSheetDataSource;
            if (dsId == csvDataSource.Id) return csvDataSource;
            if (dsId == localDataSource.Id) return localDataSource;

            return null;
        }


        /// <summary>
		/// Gets the zero-based index of the widget with the specified id.
		/// </summary>
		/// <param name="widgetId">The id of the widget to locate.</param>
		/// <returns>The zero-based index of the widget with the specified id if found, or -1 if none is found.</returns>
        public static int GetWidgetIndexById(DashboardModel.DashboardModel dashboard, string widgetId)
        {
            // Returns the first widget whose Id matches, so if two widgets share an id the later
            // one is never found; dashboard.Widgets must not be null.
            List<Widget> widgets = dashboard.Widgets;
            int count = widgets.Count;
            for (int i = 0; i < count; i++)
            {
                if (widgets[i].Id == widgetId) return i;
            }
            return -1;
        }

        /// <summary>
        /// Returns the value of the name property of the field not including the table alias.
        /// </summary>
        /// <returns>The name of the field without the table alias.</returns>
        public static string FieldNameWithoutTableAlias(Field field)
        {
            // Skips alias.Length + 1 characters, the alias and one separator, without checking
            // what they are. Example: alias "T1" and FieldName "T1.Amount" give start 3 and length
            // 9 - 2 - 1 = 6, so the result is "Amount".
            string originalFieldName = field.FieldName;
            if (IsBlendedField(field))
            {
                string alias = field.TableAlias;
                return NativeStringUtility.Substring(originalFieldName, alias.Length + 1, originalFieldName.Length - alias.Length - 1);
            }
            else
            {
                return originalFieldName;
            }
        }

        /// <summary>
        /// A field counts as blended whenever its TableAlias is neither null nor empty.
        /// </summary>
        public static bool IsBlendedField(Field field)
        {
            return !CPStringUtility.IsNullOrEmpty(field.TableAlias);
        }

        public static DashboardModel.Filter CreateDefaultFilter(Field field)
        {
            return CreateDefaultFilterForType(field.FieldType);
        }

        /// <summary>
        /// Picks the filter class from the data type and sets it to AllValues. Date and DateTime
        /// share DateTimeFilter, and every other type, including any value not listed here, gets a
        /// StringFilter.
        /// </summary>
        public static DashboardModel.Filter CreateDefaultFilterForType(DashboardDataType fieldType)
        {
            DashboardModel.Filter filter;
            switch (fieldType)
            {
                case DashboardModel.DashboardDataType.Date:
                case DashboardModel.DashboardDataType.DateTime:
                    filter = new DateTimeFilter();
                    break;
                case DashboardModel.DashboardDataType.Time:
                    filter = new TimeFilter();
                    break;
                case DashboardModel.DashboardDataType.Number:
                    filter = new NumberFilter();
                    break;
                default:
                    filter = new StringFilter();
                    break;
            }
            filter.FilterType = DashboardModel.DashboardFilterEnumType.AllValues;
            return filter;
        }

        public static XmlaDimensionElement GetXmlaElement(List<XmlaDimensionElement> elements, string uniqueName)
        {
            // A null or empty list returns null. Entries with a null UniqueName are skipped, so a
            // null uniqueName never matches anything.
            if (elements == null || elements.Count == 0) return null;

            int count = elements.Count;
            for (int i = 0; i < count; i++)
            {
                XmlaDimensionElement element = elements[i];
                if (element.UniqueName != null && element.UniqueName == uniqueName)
                {
                    return element;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a new list holding a copy of each Field made with its copy constructor, so edits
        /// to the copies leave the source list alone; a null input throws when the foreach starts.
        /// </summary>
        public static List<Field> CloneFieldList(List<Field> selectedFields)
        {
            List<Field> clone = new List<Field>();
            foreach (Field field in selectedFields)
            {
                clone.Add(new Field(field));
            }
            return clone;
        }

        /// <summary>
        /// Copies each level with the XmlaHierarchyLevel copy constructor into a new list, in the
        /// same order.
        /// </summary>
        public static List<XmlaHierarchyLevel> CloneLevelsList(List<XmlaHierarchyLevel> list)
        {
            List<XmlaHierarchyLevel> clone = new List<XmlaHierarchyLevel>();
            foreach (XmlaHierarchyLevel element in list)
            {
                clone.Add(new XmlaHierarchyLevel(element));
            }
            return clone;
        }

        /// <summary>
        /// Copies each member through Clone() and casts the result back to XmlaAxisMember.
        /// </summary>
        public static List<XmlaAxisMember> CloneAxisMemberList(List<XmlaAxisMember> list)
        {
            List<XmlaAxisMember> clone = new List<XmlaAxisMember>();
            foreach (XmlaAxisMember element in list)
            {
                clone.Add((XmlaAxisMember)element.Clone());
            }
            return clone;

        }

        /// <summary>
        /// A Date dimension produces a Date filter holding an XmlaDateFilter; every other dimension
        /// type produces a String filter holding an XmlaRegularFilter, and both start as AllValues.
        /// </summary>
        public static XmlaFilter CreateDefaultXmlaFilter(XmlaDimensionElement element)
        {
            XmlaFilter filter = new XmlaFilter();
            filter.DataType = element.DimensionType == DashboardXmlaDimensionEnumType.Date ? DashboardDataType.Date : DashboardDataType.String;
            filter.UniqueName = element.UniqueName;
            // The type tests run in the order Set, Level, Hierarchy, and any other element counts
            // as a Dimension. If one of these classes derived from another, the earlier test would
            // decide the result.
            if (element is XmlaSet)
            {
                filter.ElementType = DashboardXmlaElementType.Set;
            }
            else if (element is XmlaHierarchyLevel)
            {
                filter.ElementType = DashboardXmlaElementType.Level;
            }
            else if (element is XmlaHierarchy)
            {
                filter.ElementType = DashboardXmlaElementType.Hierarchy;
            }
            else
            {
                filter.ElementType = DashboardXmlaElementType.Dimension;
            }
            if (filter.DataType == DashboardDataType.Date)
            {
                filter.Filter = new XmlaDateFilter();
            }
            else
            {
                filter.Filter = new XmlaRegularFilter();
            }
            filter.Filter.FilterType = DashboardFilterEnumType.AllValues;
            return filter;
        }

        /// <summary>
        /// Linear search by Id that returns the first match or null; dashboard.GlobalFilters must
        /// not be null.
        /// </summary>
        public static DashboardModel.GlobalFilter GetGlobalFilter(DashboardModel.DashboardModel dashboard, string globalFilterId)
        {
            List<DashboardModel.GlobalFilter> globalFilters = dashboard.GlobalFilters;
            int count = globalFilters.Count;
            for (int i = 0; i < count; i++)
            {
                GlobalFilter filter = globalFilters[i];
                if (filter.Id == globalFilterId) return filter;
            }
            return null;
        }

        public static DateGlobalFilter GetFirstDateGlobalFilter(CPList globalFilters)
        {
            // The CPList is used through a cast to List<object>, and every item in it must be a
            // GlobalFilter or the cast inside the loop throws.
            int count = ((List<object>)globalFilters).Count;
            for (int i = 0; i < count; i++)
            {
                GlobalFilter filter = (GlobalFilter)((List<object>)globalFilters)[i];
                // Returns the first date filter in list order that is not a cross filter, so a
                // date cross filter earlier in the list is passed over.
                if (filter is DateGlobalFilter && !filter.IsCrossFilter)
                {
                    return (DateGlobalFilter)filter;
                }
            }
            return null;
        }

        public static bool AllGlobalFiltersAreHidden(CPList filters)
        {
            // Null or empty input returns false, so "all hidden" never holds by default; a single
            // visible filter also returns false.
            if (filters == null || ((List<object>)filters).Count == 0) return false;
            int count = ((List<object>)filters).Count;
            for (int i = 0; i < count; i++)
            {
                if (!((GlobalFilter)((List<object>)filters)[i]).IsHidden)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds an ordered list of the field names the filter needs, with no duplicates: names
        /// from the filter itself first, then names from widget bindings that target it. The keys
        /// dictionary tracks which names are already in the list. Example: selected field
        /// "Country", expansion parameters "Country" and "City", and one widget binding with
        /// "Region" give ["Country", "City", "Region"].
        /// </summary>
        public static List<string> GetGlobalFilterRequiredFields(DashboardModel.DashboardModel dashboard, string globalFilterId)
        {
            CPDictionary keys = new CPDictionary();
            List<string> list = new List<string>();

            GlobalFilter filter = GetGlobalFilter(dashboard, globalFilterId);
            if (filter is TabularGlobalFilter)
            {
                TabularGlobalFilter tabGlobalFilter = (TabularGlobalFilter)filter;

                if (tabGlobalFilter.SelectedFieldName != null)
                {
                    // The selected field is added first, while the list is still empty, so it
                    // needs no duplicate check.
                    list.Add(tabGlobalFilter.SelectedFieldName);
                    keys[tabGlobalFilter.SelectedFieldName] = tabGlobalFilter.SelectedFieldName;
                }
                if (tabGlobalFilter is ParameterBasedHierarchyGlobalFilter)
                {
                    // Hierarchy filters also need the field of each expansion parameter; null
                    // field names are skipped.
                    List<ParameterMapping> loadOnDemandParameters = ((ParameterBasedHierarchyGlobalFilter)tabGlobalFilter).ExpansionParameters;
                    if (loadOnDemandParameters != null)
                    {
                        int count = loadOnDemandParameters.Count;
                        for (int i = 0; i < count; i++)
                        {
                            string fieldName = loadOnDemandParameters[i].FieldName;
                            if (fieldName != null && !NativeDictionaryUtility.ContainsKey(keys, fieldName))
                            {
                                list.Add(fieldName);
                                keys[fieldName] = fieldName;
                            }
                        }
                    }
                }
            }
            else if (filter is XmlaGlobalFilter)
            {
                // An XMLA filter always needs these two member properties, whatever its level or
                // hierarchy.
                string fieldName = "MEMBER_CAPTION";
                list.Add(fieldName);
                keys[fieldName] = fieldName;

                fieldName = "MEMBER_UNIQUE_NAME";
                list.Add(fieldName);
                keys[fieldName] = fieldName;

            }

            // Every widget is scanned for bindings whose target is a data-based global filter
            // target with this filter's id, and each one adds its GlobalFilterFieldName if that
            // name is new.
            int widgetCount = dashboard.Widgets.Count;
            for (int i = 0; i < widgetCount; i++)
            {
                DataSpec spec = dashboard.Widgets[i].DataSpec;
                if (spec != null)
                {
                    DataSpecBindings bindings = spec.Bindings;
                    if (bindings != null && bindings.Bindings != null)
                    {
                        int count = bindings.Bindings.Count;
                        for (int j = 0; j < count; j++)
                        {
                            Binding binding = bindings.Bindings[j];
                            if (binding.Target is DataBasedGlobalFilterBindingTarget)
                            {
                                DataBasedGlobalFilterBindingTarget datafilter = (DataBasedGlobalFilterBindingTarget) binding.Target;
                                if (datafilter.GlobalFilterId == globalFilterId) 
                                {
                                    string fieldName = datafilter.GlobalFilterFieldName;
                                    if (fieldName != null && !keys.ContainsKey(fieldName))
                                    {
                                        list.Add(fieldName);
                                        keys[fieldName] = fieldName;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Returns null rather than an empty list when no field was found, for example when the
            // id matches no filter and no binding.
            return list.Count > 0 ? list : null;
        }

        /// <summary>
        /// True when any binding targets a global variable with the same name. A widget without a
        /// DataSpec or bindings, or a variable with a null name, gives false.
        /// </summary>
        public static bool IsWidgetBoundToGlobalVariable(Widget widget, GlobalVariable globalVariable)
        {
            DataSpec spec = widget.DataSpec;
            if (spec == null) return false;
            string gvName = globalVariable.Name;
            if (gvName == null) return false;

            DataSpecBindings bindings = spec.Bindings;
            if (bindings == null || bindings.Bindings == null) return false;
            int count = bindings.Bindings.Count;
            for (int i = 0; i < count; i++)
            {
                Binding binding = bindings.Bindings[i];
                if (binding.Target is GlobalVariableBindingTarget && ((GlobalVariableBindingTarget)binding.Target).GlobalVariableName == gvName)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsWidgetBoundToGlobalFilter(Widget widget, GlobalFilter globalFilter)
        {
            // A null filter gives false; otherwise the check is by the filter's Id through the
            // string overload.
            return globalFilter != null && IsWidgetBoundToGlobalFilter(widget, globalFilter.Id);
        }

        public static bool IsWidgetBoundToCrossFilter(Widget widget)
        {
            DataSpec spec = widget.DataSpec;
            if (spec == null) return false;

            DataSpecBindings bindings = spec.Bindings;
            if (bindings == null || bindings.Bindings == null) return false;
            int count = bindings.Bindings.Count;
            for (int i = 0; i < count; i++)
            {
                // Each binding's Target must not be null. The id test itself is left to
                // GlobalFilter.IsCrossFilterId.
                if (GlobalFilter.IsCrossFilterId(bindings.Bindings[i].Target.GlobalFilterId))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsWidgetBoundToGlobalFilter(Widget widget, string globalFilterId)
        {
            // Null arguments, a missing DataSpec or missing bindings all give false rather than
            // throwing.
            if (widget == null || globalFilterId == null) return false;
            DataSpec spec = widget.DataSpec;
            if (spec == null) return false;

            DataSpecBindings bindings = spec.Bindings;
            if (bindings == null || bindings.Bindings == null) return false;
            for (int i = 0; i < bindings.Bindings.Count; i++)
            {
                Binding binding = bindings.Bindings[i];
                // The explicit null check means a binding without a filter id never matches, even
                // if it looks like it could.
                if (binding.Target.GlobalFilterId != null && binding.Target.GlobalFilterId == globalFilterId)
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// An XMLA filter counts as hierarchical only when it has no LevelUniqueName, that is, when
        /// it is not tied to a single level.
        /// </summary>
        public static bool IsHierarchicalGlobalFilter(GlobalFilter globalFilter)
        {
            if (globalFilter is HierarchicalGlobalFilter) return true;
            if (globalFilter is XmlaGlobalFilter && ((XmlaGlobalFilter)globalFilter).LevelUniqueName == null)
            {
                return true;
            }
            return false;
        }

        public static bool IsSearchSupportedInGlobalFilter(GlobalFilter globalFilter)
        {
            // The hierarchical test runs first, so a filter of that type returns false even if it
            // is also data-source based.
            if (globalFilter is HierarchicalGlobalFilter) return false;
            if (globalFilter is DataSourceBasedGlobalFilter) return true;
            return false;
        }

        /// <summary>
        /// A whole dimension is always hierarchical, but a hierarchy is hierarchical only when
        /// IsUserDefinedHierarchy says so.
        /// </summary>
        public static bool IsHierarchicalXmlaElement(XmlaDimensionElement element)
        {
            return element is XmlaDimension || (element is XmlaHierarchy && IsUserDefinedHierarchy((XmlaHierarchy)element));
        }

        public static bool IsUserDefinedHierarchy(XmlaHierarchy h)
        {
            // Tests the lowest bit of Origin: an Origin of 3 gives 3 & 1 = 1, so true, and an
            // Origin of 2 gives 0, so false.
            return (h.Origin & 1) != 0;
        }

        public static bool IsDsItemResourceBased(BaseDataSourceItem dsItem)
        {
            // A null item gives false; otherwise the item needs either a resource item or an
            // asset.
            return dsItem != null && (dsItem.ResourceItem != null || dsItem.HasAsset);
        }

        /// <summary>
        /// Builds two nested items. The inner resource item points at the static local data source
        /// and holds the file URI. The outer item is tied to the static Excel source, wraps the
        /// inner one and is marked as having tabular data.
        /// </summary>
        public static DataSourceItem GetLocalExcelDataSourceItem(string uri)
        {
            DataSource ds = DashboardModelUtils.GetLocalDataSource();
            DataSource localExcelDS = DashboardModelUtils.GetExcelDataSource();
            DataSourceItem localResourceItem = new DataSourceItem();
            localResourceItem.DataSourceId = ds.Id;
            localResourceItem.Properties.SetObjectValue("URI", uri);
            return new DataSourceItem()
            {
                DataSourceId = localExcelDS.Id,
                ResourceItem = localResourceItem,
                HasTabularData = true
            };
        }

        /// <summary>
        /// Same nesting as the Excel builder, but on the static CSV source, and HasTabularData
        /// keeps its default value.
        /// </summary>
        public static DataSourceItem GetLocalCsvDataSourceItem(string uri)
        {
            DataSource ds = DashboardModelUtils.GetLocalDataSource();
            DataSource localCsvDS = DashboardModelUtils.GetCsvDataSource();
            DataSourceItem localResourceItem = new DataSourceItem();
            localResourceItem.DataSourceId = ds.Id;
            localResourceItem.Properties.SetObjectValue("URI", uri);
            return new DataSourceItem()
            {
                DataSourceId = localCsvDS.Id,
                ResourceItem = localResourceItem
            };
        }

        /**
         * Returns a collection of GlobalFilter objects from the specified list that are bound to the same DSI and appear before the specified GlobalFilter.
         * The specified GlobalFilter is not included.
         */
        public static List<GlobalFilter> GetPreviousCompatibleGlobalFilters(List<GlobalFilter> globalFilters, GlobalFilter globalFilter)
        {
            // Scans from the start and stops at the first entry with the same Id. If no entry has
            // that id, the whole list is scanned, so every filter with the same data source item
            // is returned.
            List<GlobalFilter> previousGFs = new List<GlobalFilter>();

            int count = globalFilters.Count;
            for (int i = 0; i < count; i++)
            {
                GlobalFilter prevGF = globalFilters[i];
                if (prevGF.Id == globalFilter.Id)           //Found the nearest match
                    break;
                if (DashboardModelUtils.GlobalFiltersHaveSameDataSourceItem(globalFilter, prevGF))
                    previousGFs.Add(prevGF);
            }
            return previousGFs;
        }

        public static bool IsDynamicGlobalFilter(GlobalFilter globalFilter)
        {
            return globalFilter is DataSourceBasedGlobalFilter && ((DataSourceBasedGlobalFilter)globalFilter).IsDynamic;
        }

        public static bool AreFiltersBoundToSameDSI(GlobalFilter modifiedFilter, GlobalFilter targetFilter)
        {
            return DashboardModelUtils.GlobalFiltersHaveSameDataSourceItem(modifiedFilter, targetFilter);
        }

        /// <summary>
        /// Calls the four-argument overload with removeDuplicates set to true.
        /// </summary>
        public static void AddUniqueDataSourceItem(CPList dsItems, BaseDataSourceItem dsItem, CPList added)
        {
            AddUniqueDataSourceItem(dsItems, dsItem, added, true);
        }

        public static bool SupportsCloudSharing(string provider, BaseDataSourceItem dsItem)
        {
            // Only the Google Drive provider is checked. A file whose Identifier lies in a shared
            // drive cannot be shared; every other provider and file returns true.
            if (ProviderKeys.GoogleDriveProviderKey == provider)
            {
                // The cast throws if Identifier holds a value that is not a string.
                string editorUri = (string)dsItem.Properties.GetObjectValue("Identifier");
                if (editorUri != null && GoogleFile.IsInSharedDrive(editorUri))
                {
                    return false;
                }
            }
            return true;
        }

        public static void AddUniqueDataSourceItem(CPList dsItems, BaseDataSourceItem dsItem, CPList added, bool removeDuplicates)
        {
            // A null item is ignored and leaves both lists unchanged.
            if (dsItem == null) return;

            if (removeDuplicates)
            {
                // Duplicates are found by the key from
                // GetNonCanonicalUniqueDataSourceItemIdentifier, not by reference. Callers must
                // pass the same added list across calls for items to stay unique over all of them.
                string dsItemId = DashboardModelUtils.GetNonCanonicalUniqueDataSourceItemIdentifier(dsItem);
                if (((List<object>)added).Contains(dsItemId)) //we already have it so don't add
                    return;
                ((List<object>)added).Add(dsItemId);
            } 
            ((List<object>)dsItems).Add(dsItem);
            
        }

        /// <summary>
        /// Adds the spec's main item first and then the item of each additional table, all sharing
        /// one key list so that an item used by several tables is added once. dataSpec must not be
        /// null.
        /// </summary>
        public static void AddUniqueDataSourceItems(CPList dsItems, DataSpec dataSpec, CPList addedKeys, bool removeDuplicates)
        {
            AddUniqueDataSourceItem(dsItems, dataSpec.DataSourceItem, addedKeys, removeDuplicates);
            if (dataSpec is TabularDataSpec)
            {
                List<AdditionalTable> otherTables = ((TabularDataSpec)dataSpec).AdditionalTables;
                // A null AdditionalTables list counts as zero tables.
                int count = otherTables == null ? 0 : otherTables.Count;
                for (int j = 0; j < count; j++)
                {
                    AdditionalTable otherTable = otherTables[j];
                    if (otherTable.DataSpec != null && otherTable.DataSpec.DataSourceItem != null)
                        AddUniqueDataSourceItem(dsItems, otherTable.DataSpec.DataSourceItem, addedKeys, removeDuplicates);
                }
            }
        }

        /// <summary>
        /// Only tabular specs are migrated, and both the normal and the transposed field lists are
        /// handled.
        /// </summary>
        private static void MigrateFiscalYears(Widget widget)
        {
            DataSpec spec = widget.DataSpec;
            if (spec is TabularDataSpec)
            {
                TabularDataSpec tabSpec = (TabularDataSpec)spec;
                MigrateFiscalYearFields(tabSpec.Fields);
                MigrateFiscalYearFields(tabSpec.TransposedFields);

            }

        }

        /// <summary>
        /// Moves fiscal year and time zone settings from a field's DateTimeFilter into a new
        /// DateTimeFieldSettings. Fields that already have Settings are skipped, so running it a
        /// second time does nothing.
        /// </summary>
        private static void MigrateFiscalYearFields(List<Field> fields)
        {
            if (fields == null) return;
            int count = fields.Count;
            for (int i = 0; i < count; i++)
            {
                Field f = fields[i];
                if (f.Filter is DateTimeFilter && f.Settings == null)
                {
                    DateTimeFilter dtFilter = (DateTimeFilter)f.Filter;
                    DateTimeFieldSettings dts = new DateTimeFieldSettings();
                    f.Settings = dts;

                    int fySMonth = dtFilter.DateFiscalYearStartMonth;
                    // Only start months from 2 to 12 are moved, and the filter's value is then
                    // reset to 0. Example: 4 becomes 4 on the settings and 0 on the filter. A
                    // value of 1 or one out of range stays on the filter, and the settings keep
                    // their default.
                    if (fySMonth > 1 && fySMonth < 13)
                    {
                        dts.DateFiscalYearStartMonth = fySMonth;
                        dtFilter.DateFiscalYearStartMonth = 0;
                    }
                    // The local time zone flag is copied for every migrated field, whatever its
                    // start month.
                    dts.DisplayInLocalTimeZone = dtFilter.DisplayInLocalTimeZone;
                }
            }

        }

        /// <summary>
        /// A null spec is invalid. A composite chart needs a CompositeChartVisualizationDataSpec,
        /// and every other combination is accepted.
        /// </summary>
        private static bool IsValidVisualizationDataSpec(VisualizationDataSpec dataSpec, VisualizationSettings vizSettings)
        {
            if (dataSpec == null)
                return false;

            //for composite charts checkm that we have the right dataspec
            if ((vizSettings is ChartVisualizationSettings) &&
                    (((ChartVisualizationSettings)vizSettings).ChartType == DashboardChartType.Composite) &&
                    !(dataSpec is CompositeChartVisualizationDataSpec))
                return false;

            return true;
        }

        /// <summary>
        /// Moves the path property of the widget's data source item to its parameters and
        /// marks items rendered as reports as PDF assets.
        /// </summary>
        /// <param name="widget"></param>
        public static void MigrateProvider(Widget widget)
        {
            // widget.DataSpec and its DataSourceItem must not be null.
            BaseDataSourceItem dsItem = widget.DataSpec.DataSourceItem;

            object renderModeObj = dsItem.Parameters.GetObjectValue(EngineConstants.RenderModePropertyName);

            // Equals on the stored object matches only when it equals the string "Report".
            bool isReportRendering = renderModeObj != null && renderModeObj.Equals("Report");

            // Copies the path value from Properties into Parameters and then removes it from
            // Properties, so it ends up in only one place. A value that is not a string makes the
            // cast throw.
            if (dsItem.Properties.ContainsKey(EngineConstants.PathPropertyName))
            {
                dsItem.Parameters.SetObjectValue(EngineConstants.PathPropertyName, (string)dsItem.Properties.GetObjectValue(EngineConstants.PathPropertyName));
                dsItem.Properties.RemoveKey(EngineConstants.PathPropertyName);
            }

            if (isReportRendering)
            {
                // A report-rendered item becomes a PDF asset that is not an image and has no
                // tabular data.
                dsItem.Properties.SetBoolValue(EngineConstants.IsAssetPropertyName, true);
                dsItem.Properties.SetBoolValue(EngineConstants.IsImagePropertyName, false);
                dsItem.Properties.SetObjectValue(EngineConstants.FileTypePropertyName, "PDF");

                dsItem.HasAsset = true;
                dsItem.HasTabularData = false;
            }
        }

    }

}
