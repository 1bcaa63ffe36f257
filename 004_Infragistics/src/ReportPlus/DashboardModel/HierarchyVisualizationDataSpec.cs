/*
 * Holds the Rows dimension list of a hierarchy-style visualization, together with AdHocFields, a
 * nullable level count, and a list of expanded-element paths. Rows is the only editable section.
 * Add, insert and remove all land there and then adjust AdHocFields, while LoadFromColumns gathers
 * columns from other sections into Rows and FixHierarchy recomputes AdHocFields from leading
 * repeated date columns. Expand and contract build paths as the current drill-down path followed
 * by a cell path. Data loaded with a FormatVersion below 2 keeps its old shape until
 * WiringComplete migrates it, rewriting or dropping expansions and then pruning them in
 * CleanExpansion.
 */
using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DashboardModel
{
    public abstract class HierarchyVisualizationDataSpec : VisualizationDataSpec
    {
        public abstract override Dictionary<string, object> ToJson();
        /// <summary>
        /// Null and 1 are treated alike: migration and CleanExpansion read null as 1, and
        /// FixHierarchy and UpdateAdHocFields store null rather than a value of 1 or less.
        /// </summary>
        public int? AdHocFields { get; set; }
        /// <summary>
        /// New specs start at the current version. JSON without the key loads as 0, so
        /// WiringComplete will migrate it.
        /// </summary>
        public int FormatVersion { get; set; }
        private const int HV_FORMAT_VERSION_1 = 1;
        private const int HV_FORMAT_VERSION_2 = 2;
        private const int HV_FORMAT_VERSION_CURRENT = HV_FORMAT_VERSION_2;
        /// <summary>
        /// Each element's Path is a list of strings compared element by element.
        /// ExpandElementWithCellPath_Tabular keeps duplicates out, but the JSON constructor adds
        /// every stored entry as is.
        /// </summary>
        public List<AdHocExpandedElement> AdHocExpandedElements { get; set; }
        public List<DimensionColumnSpec> Rows { get; set; }

        protected HierarchyVisualizationDataSpec()
        {
            this.AdHocExpandedElements = new List<AdHocExpandedElement>();
            this.Rows = new List<DimensionColumnSpec>();
            this.FormatVersion = HV_FORMAT_VERSION_CURRENT;
        }

        protected HierarchyVisualizationDataSpec(HierarchyVisualizationDataSpec other) : base(other)
        {
            this.AdHocFields = other.AdHocFields;
            this.FormatVersion = other.FormatVersion;
            this.AdHocExpandedElements = CloneListUtils.CloneList<AdHocExpandedElement>(other.AdHocExpandedElements, new List<AdHocExpandedElement>());
            this.Rows = CloneListUtils.CloneList<DimensionColumnSpec>(other.Rows, new List<DimensionColumnSpec>());
        }

        protected HierarchyVisualizationDataSpec(IReadOnlyDictionary<string, object> json) : base(json)
        {
            this.AdHocFields = JsonUtility.LoadOptionalInt(json, "AdHocFields");
            this.FormatVersion = JsonUtility.LoadInt(json, "FormatVersion", 0);
            // AdHocExpandedElements
            this.AdHocExpandedElements = new List<AdHocExpandedElement>();
            // The list is created before the key check, so a missing key leaves an empty list
            // rather than null; the same holds for Rows below.
            if (JsonUtility.ContainsKey(json, "AdHocExpandedElements"))
            {
                CPList adHocExpandedElementsArray = NativeDataLayerUtility.GetJsonList(json, "AdHocExpandedElements");
                int count = adHocExpandedElementsArray.Count;
                for (int i = 0; i < count; i++)
                {
                    this.AdHocExpandedElements.Add(new AdHocExpandedElement(NativeDataLayerUtility.GetJsonObject(adHocExpandedElementsArray[i])));
                }
            };
            // Rows
            this.Rows = new List<DimensionColumnSpec>();
            if (JsonUtility.ContainsKey(json, "Rows"))
            {
                CPList rowsArray = NativeDataLayerUtility.GetJsonList(json, "Rows");
                int count = rowsArray.Count;
                for (int i = 0; i < count; i++)
                {
                    this.Rows.Add(new DimensionColumnSpec(NativeDataLayerUtility.GetJsonObject(rowsArray[i])));
                }
            };
        }

        /// <summary>
        /// Runs the version 2 migration at most once per spec. FormatVersion is raised afterwards,
        /// so later calls do nothing and subclasses that save FormatVersion write the new value.
        /// Non-tabular specs skip the migration body but are still marked as version 2.
        /// </summary>
        internal void WiringComplete()
        {
            if (FormatVersion < HV_FORMAT_VERSION_2)
            {
                MigrateToVersion2();
                FormatVersion = HV_FORMAT_VERSION_2;
            }
        }

        private void MigrateToVersion2()
        {
            // Tabular here means Rows is empty or its first row has a SummarizationField; other
            // specs keep their AdHocFields and expansions unchanged.
            if (!IsTabular) return;

            // remove AdHocFields = 1
            if (!NativeNullableUtility.IsNullInt(AdHocFields) && (NativeNullableUtility.UnwrapInt(AdHocFields) == 1))
            {
                // Later code reads null as 1, so this only normalizes the stored value.
                AdHocFields = null;
            }

            List<string> drilldownPath = GetDrillDownPath_Tabular();
            int drilldownPathLength = drilldownPath.Count;

            // only temporal hierarchy data is drilled-down
            if (drilldownPathLength > 0)
            {
                // For example, a null AdHocFields gives 1 level, so any drill-down at all (length
                // 1 > 0) goes to RemoveDrillDownsAndExpansions unless this is a single-level date
                // hierarchy.
                int maxAdHocFields = NativeNullableUtility.IsNullInt(AdHocFields) ? 1 : NativeNullableUtility.UnwrapInt(AdHocFields);
                if (IsSingleLevelDateHierarchy())
                {
                    // A single-level date hierarchy keeps its drill-down but loses every
                    // expansion.
                    RemoveExpandedElements_Tabular();
                }
                else if (drilldownPathLength > maxAdHocFields - 1)
                {
                    // Here the drill-down goes deeper than the levels allow. For example,
                    // AdHocFields 2 with a path of 2 gives 2 > 1, so both drill-downs and
                    // expansions are reset.
                    RemoveDrillDownsAndExpansions();
                }
                else
                {
                    // Otherwise each stored expansion is rebuilt as the current drill-down path
                    // followed by its old path, the same form Expand and Contract produce.
                    int expansionsLength = AdHocExpandedElements.Count;
                    for (int i = 0; i < expansionsLength; ++i)
                    {
                        AdHocExpandedElement expansion = AdHocExpandedElements[i];
                        AdHocExpandedElements[i] = CreateAdHocExpandedElementForCellPath_Tabular(expansion.Path);
                    }
                }
            }

            // Pruning runs even when there was no drill-down, then starting from an empty prefix.
            CleanExpansion();
        }

        /// <summary>
        /// Rebuilds AdHocExpandedElements from a copy of itself, keeping only elements reachable
        /// from the drill-down path through chains of IsParent matches, and only while the prefix
        /// stays shorter than maxLength − 1. The copy is needed because the recursion removes
        /// consumed elements from the list it walks. For example, a null AdHocFields gives
        /// maxLength 1, and 0 + 1 &gt;= 1 stops at once, so every expansion is dropped.
        /// </summary>
        private void CleanExpansion()
        {
            int maxLength = NativeNullableUtility.IsNullInt(AdHocFields) ? 1 : NativeNullableUtility.UnwrapInt(AdHocFields);
            List<AdHocExpandedElement> oldExpandedElements = new List<AdHocExpandedElement>();
            AddExpandedElementsWithPrefix(oldExpandedElements, CloneListUtils.CloneList<AdHocExpandedElement>(AdHocExpandedElements, new List<AdHocExpandedElement>()), GetDrillDownPath_Tabular(), maxLength);
            AdHocExpandedElements = oldExpandedElements;
        }

        /// <summary>
        /// Works depth first: matches of the current prefix are pulled out of remainingList, added
        /// to cleanedList, and each then becomes the prefix for the next level. Because
        /// remainingList is shared across the recursion, an element is kept at most once, and
        /// elements never matched are dropped.
        /// </summary>
        private static void AddExpandedElementsWithPrefix(
            List<AdHocExpandedElement> cleanedList,
            List<AdHocExpandedElement> remainingList,
            List<string> prefix,
            int maxLength)
        {
            // everything which needs to be shown has already been expanded
            if ( prefix.Count + 1 >= maxLength )
            {
                // For example, maxLength 3 with a two-element prefix gives 3 >= 3, so no deeper
                // expansions are kept.
                return;
            }

            List<AdHocExpandedElement> parents = new List<AdHocExpandedElement>();
            for (int i = 0; i < remainingList.Count;)
            {
                AdHocExpandedElement elem = remainingList[i];
                if (AdHocExpandedElement.IsParent(elem.Path, prefix))
                {
                    // Elements whose path was already seen are removed but not added again, so
                    // duplicates collapse to the first one.
                    if (!AdHocExpandedElement.IsPathInList(parents,elem))
                    {
                        parents.Add(elem);
                    }
                    remainingList.RemoveAt(i);
                    continue; // item has been removed so we keep index, will point to next one next iteration
                }
                // not a parent, increment index
                i++;
            }

            for (int j = 0; j < parents.Count; j++)
            {
                AdHocExpandedElement parent = parents[j];
                // add it to clean list so it doesn't get removed
                cleanedList.Add(parent);

                AddExpandedElementsWithPrefix(cleanedList, remainingList, parent.Path, maxLength);
            }
        }

        public bool IsSingleLevelDateHierarchy()
        {
            // UnwrapInt falls back to 0 for null, so null or 1 both count as single-level;
            // AdHocFields 3 gives false.
            return IsDateAdHocField && !(NativeDataLayerUtility.UnwrapInt(AdHocFields, 0) > 1);
        }

        protected override void RemoveExpandedElementsExt()
        {
            RemoveExpandedElements_Tabular();
        }

        public override bool IsEmpty
        {
            get
            {
                return Rows == null || Rows.Count == 0;
            }
        }

        /// <summary>
        /// An empty Rows list counts as tabular; otherwise only the first row's SummarizationField
        /// decides.
        /// </summary>
        public bool IsTabular => Rows.Count == 0 || (Rows[0].SummarizationField != null);

        public override CPList GetAllColumns()
        {
            CPList columns = new CPList();
            AddDimensionColumns(columns, Rows, VisualizationDataSpec.RowsSection);
            return columns;
        }

        public override CPList GetSections(DataSpec dataSpec, VisualizationSettings settings)
        {
            CPList sections = new CPList();

            sections.Add(new VisualizationEditorSectionInfo(VisualizationDataSpec.RowsSection, -1, false, dataSpec.IsTabular, false, true, dataSpec.IsXmla));

            return sections;
        }

        public override void AddColumn(string section, BaseColumnSpec column)
        {
            Rows.Add((DimensionColumnSpec)column);
            // Passing -1 means nothing was removed, so AdHocFields is left as is; inserts never
            // change it.
            UpdateAdHocFields(-1);
        }

        /// <summary>
        /// Shrinks AdHocFields when a removed row sat inside the ad hoc levels. For example,
        /// AdHocFields 3 with removal at 1 gives 2, AdHocFields 2 with removal at 0 gives null, and
        /// removal at 3 with AdHocFields 3 changes nothing. Negative positions and a null
        /// AdHocFields are ignored.
        /// </summary>
        protected virtual void UpdateAdHocFields(int removedPosition)
        {
            if ((removedPosition < 0) || NativeDataLayerUtility.IsNullInt(AdHocFields))
            {
                return;
            }

            int adHocFields = NativeDataLayerUtility.UnwrapInt(AdHocFields);
            if (removedPosition < adHocFields)
            {
                AdHocFields = (adHocFields > 2) ? NativeDataLayerUtility.WrapInt(adHocFields - 1) : null;
            }
        }

        public override void InsertColumn(string section, int position, BaseColumnSpec column)
        {
            // Positions below 0 or past the end append to Rows.
            Rows.Insert((position < 0 || position > Rows.Count) ? Rows.Count : position, (DimensionColumnSpec)column);
            UpdateAdHocFields(-1);
        }

        public override int RemoveColumn(string section, string identifier)
        {
            int removedPosition = RemoveFromDimensions(Rows, identifier);
            UpdateAdHocFields(removedPosition);
            return removedPosition;
        }

        public virtual int RemoveColumn(string section, string identifier, DashboardDateAggregationType dateAggregation)
        {
            // Only the Rows and Label section names are accepted; any other section changes
            // nothing and returns -1.
            if (section == VisualizationDataSpec.RowsSection || section == VisualizationDataSpec.LabelSection)
            {
                int removedPosition = RemoveFromDimensions(Rows, identifier, dateAggregation);
                UpdateAdHocFields(removedPosition);
                return removedPosition;
            }
            return -1;
        }

        /// <summary>
        /// Pulls columns into Rows from the Rows, Label and Date sections in that order, and from
        /// grid columns only when Rows is still empty, then lets FixHierarchy recompute
        /// AdHocFields. The list returned by each AddSectionColumns call feeds the next one.
        /// </summary>
        protected override CPList LoadFromColumns(CPList columns)
        {
            // Initialize rows
            columns = AddSectionColumns(VisualizationDataSpec.RowsSection, columns, VisualizationDataSpec.RowsSection);

            // Add columns belonging to rows section
            columns = AddSectionColumns(VisualizationDataSpec.RowsSection, columns, VisualizationDataSpec.LabelSection);

            // Add date columns that have not been moved to rows section
            columns = AddSectionColumns(VisualizationDataSpec.RowsSection, columns, VisualizationDataSpec.DateSection);

            // Add grid columns when there is no column on rows section
            if (Rows.Count == 0)
            {
                columns = AddSectionColumns(VisualizationDataSpec.RowsSection, columns, VisualizationDataSpec.GridColumnsSection, 1);
            }

            // Fix hierarchy
            Rows = FixHierarchy(Rows);
            return columns;
        }

        private static bool IsDateHierarchy(List<DimensionColumnSpec> columns)
        {
            // Only the first row's type decides; an empty list is never a date hierarchy.
            return ((columns.Count > 0) && DashboardModelUtils.IsDateBasedDataType(columns[0].Type));
        }

        /// <summary>
        /// Counts the leading run of rows that share the first row's identifier, so OrderDate,
        /// OrderDate, OrderDate, Region gives 3. The list must not be empty; FixHierarchy checks
        /// that through IsDateHierarchy first.
        /// </summary>
        private static int GetDateHierarchyDepth(List<DimensionColumnSpec> columns)
        {
            int depth = 1;
            string identifier = columns[0].Identifier;
            int c = columns.Count;
            for (int i = 1; i < c; i++)
            {
                if (columns[i].Identifier != identifier)
                {
                    break;
                }
                depth += 1;
            }
            return depth;
        }

        protected virtual List<DimensionColumnSpec> FixHierarchy(List<DimensionColumnSpec> columns)
        {
            if (IsDateHierarchy(columns))
            {
                int depth = GetDateHierarchyDepth(columns);
                // For example, depth 3 stores 3 and depth 1 stores null; a non-date hierarchy
                // leaves AdHocFields untouched.
                AdHocFields = (depth > 1) ? NativeDataLayerUtility.WrapInt(depth) : null;
            }
            return columns;
        }
        /// <summary>
        /// Adding a path that is already stored does nothing, so this method adds each path only
        /// once.
        /// </summary>
        public void ExpandElementWithCellPath_Tabular(List<string> cellPath)
        {
            AdHocExpandedElement elem = CreateAdHocExpandedElementForCellPath_Tabular(cellPath);
            if (FindAdHocExpandedElement(elem) >= 0)
            {
                return;
            }

            AdHocExpandedElements.Add(elem);
        }

        /// <summary>
        /// Contracting a path that is not stored does nothing.
        /// </summary>
        public void ContractElementWithCellPath_Tabular(List<string> cellPath)
        {
            AdHocExpandedElement elem = CreateAdHocExpandedElementForCellPath_Tabular(cellPath);
            int index = FindAdHocExpandedElement(elem);
            if (index < 0)
            {
                return;
            }

            AdHocExpandedElements.RemoveAt(index);
        }

        private int FindAdHocExpandedElement(AdHocExpandedElement elem)
        {
            int c = AdHocExpandedElements.Count;
            for (int i = 0; i < c; i++)
            {
                if (AreAdHocExpandedElementsEqual(AdHocExpandedElements[i], elem))
                {
                    return i;
                }
            }
            return -1;
        }

        public override void RemoveExpandedElements_Tabular()
        {
            if (AdHocExpandedElements != null)
            {
                AdHocExpandedElements.Clear();
            }
        }

        /// <summary>
        /// In C#, != on strings compares by value, so two paths match when they hold equal strings
        /// in the same order.
        /// </summary>
        private static bool AreAdHocExpandedElementsEqual(AdHocExpandedElement first, AdHocExpandedElement second)
        {
            if (first.Path.Count != second.Path.Count)
            {
                return false;
            }
            else
            {
                int l = first.Path.Count;
                for (int i = 0; i < l; i++)
                {
                    if (first.Path[i] != second.Path[i])
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// For example, drill-down path [2020] and cell path [Q1] give [2020, Q1]. The drill-down
        /// list is always a newly built list, so appending to it leaves the rows unchanged.
        /// </summary>
        private AdHocExpandedElement CreateAdHocExpandedElementForCellPath_Tabular(List<string> cellPath)
        {
            List<string> path = GetDrillDownPath_Tabular();
            for(var i = 0; i < cellPath.Count; ++i)
            {
                path.Add(cellPath[i]);
            }

            return new AdHocExpandedElement { Path = path };
        }

        private List<string> GetDrillDownPath_Tabular()
        {
            // In a date hierarchy all levels live on the first row, so its whole drill-down list
            // is copied; a null list gives an empty path.
            if (IsDateHierarchy(Rows))
            {
                List<string> drillDownElements = Rows[0].SummarizationField.DrillDownElements;
                return (drillDownElements != null) ? CloneListUtils.CloneList<string>(drillDownElements, new List<string>()) : new List<string>();
            }
            else
            {
                // Otherwise each row contributes its first drill-down element, stopping at the
                // first row without one. For example, rows with [A], [B], [] and [C] give [A, B].
                List<string> elems = new List<string>();
                int c = Rows.Count;
                for (int i = 0; i < c; i++)
                {
                    List<string> drillDownElements2 = Rows[i].SummarizationField.DrillDownElements;
                    if ((drillDownElements2 == null) || (drillDownElements2.Count <= 0))
                    {
                        break;
                    }
                    elems.Add(drillDownElements2[0]);
                }
                return elems;
            }
        }

        /// <summary>
        /// Tabular specs clear every row's drill-down and all expansions. Other specs reset XMLA
        /// drill-down members and expanded items only on rows that had drill-down members.
        /// </summary>
        public override void RemoveDrillDownsAndExpansions()
        {
            int c = Rows.Count;
            if (IsTabular)
            {
                for (int i = 0; i < c; i++)
                {
                    Rows[i].SummarizationField.DrillDownElements = new List<string>();
                }
                RemoveExpandedElements_Tabular();
            }
            else
            {
                for (int j = 0; j < c; j++)
                {
                    XmlaDimensionElement xmlaElement = Rows[j].XmlaElement;
                    if ((xmlaElement.DrillDownMembers != null) &&
                        (xmlaElement.DrillDownMembers.Count > 0))
                    {
                        xmlaElement.DrillDownMembers = new List<XmlaMember>();
                        xmlaElement.ExpandedItems = new List<string>();
                    }
                }
            }
        }

        /// <summary>
        /// For a date ad hoc field every level lives on the first row, so that row's field is
        /// returned whatever column is asked for. Non-tabular specs get null.
        /// </summary>
        public SummarizationDimensionField GetSummarizationField(int column)
        {
            if (IsTabular)
            {
                if (IsDateAdHocField)
                {
                    return Rows[0].SummarizationField;
                }
                
                // because of how hierarchies are populated in XMLA mode, the hierarchy field may have already been selected
                // make sure we don't go out of bounds
                return column < Rows.Count ? Rows[column].SummarizationField : null;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// True only for a tabular spec whose first row has a SummarizationDateField and a
        /// date-based type.
        /// </summary>
        public bool IsDateAdHocField
        {
            get
            {
                if (IsTabular && (Rows.Count > 0))
                {
                    DimensionColumnSpec row = Rows[0];
                    return (row.SummarizationField is SummarizationDateField) && DashboardModelUtils.IsDateBasedDataType(row.Type);
                }
                return false;
            }
        }
    }
}
