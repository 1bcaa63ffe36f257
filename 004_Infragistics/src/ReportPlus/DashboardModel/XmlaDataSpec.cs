/*
 * Holds an XMLA query definition: row, column and filter dimension elements, data filters,
 * measures, a grand-totals flag and a schema version. The class clones these lists, loads them
 * from a string-keyed dictionary and saves them back. GetXmlaDimensionElement searches Rows, then
 * Columns, then Filters, then DataFilters. AddFilterForHierarchy applies a hierarchy's filter to
 * every element that matches it. DataSpecByRemovingAxis works on a clone and empties the chosen
 * axes. Before clearing an axis it moves each filtered or drilled-into element into Filters, so
 * the query keeps filtering on it.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Engine.Xmla;
using System.Runtime.CompilerServices;


namespace Infragistics.ReportPlus.DashboardModel
{
    public class XmlaDataSpec : DataSpec, IDashboardModelObject, IJSONSerializable
    {
        #region Properties

        public bool ShowGrandTotals { get; set; }

        public List<XmlaDimensionElement> Rows { get; set; }

        public List<XmlaDimensionElement> Columns { get; set; }

        public List<XmlaMeasure> Measures { get; set; }

        public List<XmlaDimensionElement> Filters { get; set; }

        public List<XmlaDimensionElement> DataFilters { get; set; }

        public DateTime? SchemaVersion { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// All five lists start empty rather than null, so lookups and the axis-removal loops can
        /// run on a new spec without null checks.
        /// </summary>
        public XmlaDataSpec()
        {
            this.Rows = new List<XmlaDimensionElement>();
            this.Columns = new List<XmlaDimensionElement>();
            this.Measures = new List<XmlaMeasure>();
            this.Filters = new List<XmlaDimensionElement>();
            this.DataFilters = new List<XmlaDimensionElement>();
        }

        /// <summary>
        /// Each list is rebuilt with CloneListUtils into a new List, so adding to or clearing a
        /// list on the copy leaves the source's lists alone. DataSpecByRemovingAxis depends on
        /// this.
        /// </summary>
        public XmlaDataSpec(XmlaDataSpec other)
            : base(other)
        {
            this.ShowGrandTotals = other.ShowGrandTotals;
            this.Rows = CloneListUtils.CloneList<XmlaDimensionElement>(other.Rows, new List<XmlaDimensionElement>());
            this.Columns = CloneListUtils.CloneList<XmlaDimensionElement>(other.Columns, new List<XmlaDimensionElement>());
            this.Measures = CloneListUtils.CloneList<XmlaMeasure>(other.Measures, new List<XmlaMeasure>());
            this.Filters = CloneListUtils.CloneList<XmlaDimensionElement>(other.Filters, new List<XmlaDimensionElement>());
            this.DataFilters = CloneListUtils.CloneList<XmlaDimensionElement>(other.DataFilters, new List<XmlaDimensionElement>());
            this.SchemaVersion = other.SchemaVersion;
            // OptionalTotals is copied here. ToJson does not write it, so it survives cloning but
            // is lost after a save and load.
            CopyAdditionalProperties(other);
        }

        #endregion // Constructors

        #region IJSONSerializable members

        /// <summary>
        /// IJSONSerializable constructor
        /// </summary>
        /// <param name="json"></param>
        public XmlaDataSpec(IReadOnlyDictionary<string, object> json)
            : base(json)
        {
            this.ShowGrandTotals = JsonUtility.LoadBool(json, "ShowGrandTotals");

            // Each list starts empty, and a missing key leaves it empty.
            this.Rows = new List<XmlaDimensionElement>();
            if (JsonUtility.ContainsKey(json, "Rows"))
            {
                var rowsJson = NativeDataLayerUtility.GetJsonList(json, "Rows");
                for (int i = 0, count = rowsJson.Count; i < count; i++)
                {
                    var xe = XmlaDimensionElement.FromJson(NativeDataLayerUtility.GetJsonObject(rowsJson[i]));
                    // When XmlaDimensionElement.FromJson returns null, that entry is skipped
                    // rather than added as null.
                    if (xe != null)
                        this.Rows.Add(xe);
                }
            }
            
            this.Columns = new List<XmlaDimensionElement>();
            if (JsonUtility.ContainsKey(json, "Columns"))
            {
                var colsJson = NativeDataLayerUtility.GetJsonList(json, "Columns");
                for (int i = 0, count = colsJson.Count; i < count; i++)
                {
                    var xe = XmlaDimensionElement.FromJson(NativeDataLayerUtility.GetJsonObject(colsJson[i]));
                    if (xe != null)
                        this.Columns.Add(xe);
                }
            }
            
            this.Measures = new List<XmlaMeasure>();
            if (JsonUtility.ContainsKey(json, "Measures"))
            {
                var measuresJson = NativeDataLayerUtility.GetJsonList(json, "Measures");
                for (int i = 0, count = measuresJson.Count; i < count; i++)
                {
                    // Unlike the element lists, measures are built directly with no null check, so
                    // every entry becomes an XmlaMeasure.
                    this.Measures.Add(new XmlaMeasure(NativeDataLayerUtility.GetJsonObject(measuresJson[i])));
                }
            }

            this.Filters = new List<XmlaDimensionElement>();
            if (JsonUtility.ContainsKey(json, "Filters"))
            {
                var filtersJson = NativeDataLayerUtility.GetJsonList(json, "Filters");
                for (int i = 0, count = filtersJson.Count; i < count; i++)
                {
                    var xe = XmlaDimensionElement.FromJson(NativeDataLayerUtility.GetJsonObject(filtersJson[i]));
                    if (xe != null)
                        this.Filters.Add(xe);
                }
            }

            this.DataFilters = new List<XmlaDimensionElement>();
            if (JsonUtility.ContainsKey(json, "DataFilters"))
            {
                var filtersJson = NativeDataLayerUtility.GetJsonList(json, "DataFilters");
                for (int i = 0, count = filtersJson.Count; i < count; i++)
                {
                    var xe = XmlaDimensionElement.FromJson(NativeDataLayerUtility.GetJsonObject(filtersJson[i]));
                    if (xe != null)
                        this.DataFilters.Add(xe);
                }
            }

            this.SchemaVersion = JsonUtility.LoadDateTime(json, "SchemaVersion");
        }

        /// <summary>
        ///  Copies the object
        /// </summary>
        /// <returns></returns>
        public virtual Object Clone()
        {
            return new XmlaDataSpec(this);
        }

        #region ToJson method

        /// <summary>
        /// Returns a dictionary describing the state of the object.
        /// </summary>
        /// <returns>A dictionary with string keys and java-serializable values.</returns>
        public override Dictionary<string, object> ToJson()
        {
            // Writes the base-class fields DataSourceItem, Expiration and Bindings here instead of
            // calling the base method. Any new base field must also be added to this method to be
            // saved.
            Dictionary<string, object> json = new Dictionary<string, object>();
            JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
            
            // From the base class
            JsonUtility.SaveJsonObject(json, "DataSourceItem", this.DataSourceItem);
            JsonUtility.SaveInt(json, "Expiration", this.Expiration);

            JsonUtility.SaveJsonObject(json, "Bindings", this.Bindings);

            JsonUtility.SaveBool(json, "ShowGrandTotals", this.ShowGrandTotals);
            JsonUtility.SaveContainer(json, "Rows", this.Rows);
            JsonUtility.SaveContainer(json, "Columns", this.Columns);
            JsonUtility.SaveContainer(json, "Measures", this.Measures);
            JsonUtility.SaveContainer(json, "Filters", this.Filters);
            JsonUtility.SaveContainer(json, "DataFilters", this.DataFilters);
            JsonUtility.SaveJsonObject(json, "SchemaVersion", this.SchemaVersion);

            return json;
        }

        #endregion

        #endregion

        #region Base class overrides

        /// <summary>
        /// These flags tell callers that an XMLA spec supports data filters but not date or numeric
        /// aggregation, and that it is not tabular.
        /// </summary>
        public override bool SupportsDateAggregation { get { return false; } }
        public override bool SupportsDataFilters { get { return true; } }
        public override bool IsTabular { get { return false; } }
        public override bool IsXmla { get { return true; } }
        public override bool SupportsNumericAggregation { get { return false; } }
        #endregion // Base class overrides

        #region XmlaFilter facade

        /// <summary>
        /// A null id returns null without searching. Filters is searched before DataFilters, so if
        /// both lists hold the same name, the Filters element is returned.
        /// </summary>
        public XmlaDimensionElement GetXmlaQuickFilter(string filterId)
        {
            if (filterId == null)
                return null;

            var result = DashboardModelUtils.GetXmlaElement(this.Filters, filterId);

            // if not found, search in the data filters (not quick filter)
            if (result == null)
                result = DashboardModelUtils.GetXmlaElement(this.DataFilters, filterId);

            return result;
        }

        /// <summary>
        /// The first match wins in this order: Rows, Columns, Filters, DataFilters.
        /// </summary>
        public XmlaDimensionElement GetXmlaDimensionElement(string uniqueName)
        {
            var result = DashboardModelUtils.GetXmlaElement(this.Rows, uniqueName);
            if (result != null) return result;

            result = DashboardModelUtils.GetXmlaElement(this.Columns, uniqueName);
            if (result != null) return result;

            return GetXmlaQuickFilter(uniqueName);
        }

        #endregion // XmlaFilter facade

        

        #region Internal use only

        /// <summary>
        /// Adds axis-based totals
        /// </summary>
        public bool OptionalTotals { get; set; }

        private void CopyAdditionalProperties(XmlaDataSpec other)
        {
            this.OptionalTotals = other.OptionalTotals;
        }

        /// <summary>
        /// The |= operator evaluates all three calls, so every matching element in Rows, Columns
        /// and Filters gets the filter. When nothing matches, the hierarchy itself is appended to
        /// Filters. Example: a hierarchy matching one row is set on that row, and Filters gains
        /// nothing.
        /// </summary>
        public void AddFilterForHierarchy(XmlaHierarchy hierarchyWithFilter)
        {
            bool found = AddFilterForHierarchy(this.Rows, hierarchyWithFilter);
            found |= AddFilterForHierarchy(this.Columns, hierarchyWithFilter);
            found |= AddFilterForHierarchy(this.Filters, hierarchyWithFilter);

            if (!found)
            {
                this.Filters.Add(hierarchyWithFilter);
            }
        }

        private static bool AddFilterForHierarchy(List<XmlaDimensionElement> list
            , XmlaHierarchy hierarchyWithFilter)
        {
            bool result = false;
            foreach (var xmlaDim in list)
            {
                
                // An element matches when its unique name equals the hierarchy's name. An
                // XmlaDimension also matches when its DefaultHierarchy equals that name.
                if(xmlaDim.UniqueName == hierarchyWithFilter.UniqueName ||
                    (xmlaDim as XmlaDimension != null && ((XmlaDimension)xmlaDim).DefaultHierarchy == hierarchyWithFilter.UniqueName)
                    )
                {
                    xmlaDim.XmlaFilter = hierarchyWithFilter.XmlaFilter;
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Only the clone's axis lists are cleared, so this spec's Rows and Columns keep their
        /// elements. Example: removing rows when Rows holds A (with a filter) and B (without one)
        /// leaves the result with empty Rows, A in Filters and B dropped.
        /// </summary>
        public XmlaDataSpec DataSpecByRemovingAxis(bool removeRowsAxis, bool removeColsAxis)
        {
            var result = (XmlaDataSpec)this.Clone();

            if (removeRowsAxis)
            {
                result.RemoveAxisPreservingFilters(result.Rows);
            }
            if (removeColsAxis)
            {
                result.RemoveAxisPreservingFilters(result.Columns);
            }
            return result;
        }

        private void RemoveAxisPreservingFilters(List<XmlaDimensionElement> dimList)
        {
            foreach (var dim in dimList)
            {
                // drillup or drilldown of dimension w/drilling members or quickfilter not on hierarchy 
                if(dim.XmlaFilter != null  && XmlaUtils.GetElement(this.Filters, dim.UniqueName) == null)
                {
                    this.Filters.Add(dim);
                }
                // changing the filter between member and level includes a drilldown,
                //  for example, if the current filter is "[Cost].[Retailer Type].[Retailer Type].&[Supermarket]", and then you choose to filter by "[Cost].[Retailer Type]"
                //  the drill down members will be cleared, instead of that it should apply a filter by that member (e.g. if you select filter by member, thus you want to get everything that is not "[Supermarket]", play with the selector)
                // if we have multi-level drilldown-members let's put a filter only for the other selected member!!!  the last selected mamber will be among the drilldown members!! 
                if(dim.DrillDownMembers != null && dim.DrillDownMembers.Count > 0)
                {
                    var filterForDrilldown = CreateFilterForDrillDownElement(dim);

                    var existingFilter = XmlaUtils.GetElement(this.Filters, dim.UniqueName);
                    if(existingFilter == null)
                    {
                        // none of the members are included in the selectedValues
                        dim.XmlaFilter = filterForDrilldown;
                        this.Filters.Add(dim);
                    }
                    else
                    {
                        // the filter will already have an exclude values list, we can keep it 
                        // and we just make it into SelectedValues instead
                        existingFilter.XmlaFilter = filterForDrilldown;
                    }
                    
                }
            }

            // The list is cleared only after the loop, because the loop reads it. Elements already
            // moved into Filters stay there.
            dimList.Clear();
        }

        /// <summary>
        /// The caller must make sure DrillDownMembers is not empty, because the last entry is read
        /// without a check. Only that last member becomes a selected value. Example: members X then
        /// Y give a SelectedValues filter holding Y's unique name as Value and its caption as Name.
        /// </summary>
        private static XmlaFilter CreateFilterForDrillDownElement(XmlaDimensionElement xe)
        {
            var result = DashboardModelUtils.CreateDefaultXmlaFilter(xe);
            var filter = result.Filter;
            filter.FilterType = DashboardFilterEnumType.SelectedValues;

            var ddMembers = xe.DrillDownMembers;
            var lastSelectedMember = ddMembers[ddMembers.Count - 1];
            var filterValue = new FilterValue();
            filterValue.Value = lastSelectedMember.UniqueName;
            filterValue.Name = lastSelectedMember.Caption;
            filter.SelectedValues.Add(filterValue);
            return result;
        }

        #endregion

    }
}
