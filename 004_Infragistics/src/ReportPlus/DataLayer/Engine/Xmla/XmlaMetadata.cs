/*
 * Keeps XMLA cube metadata in lookup tables keyed by unique name: dimensions, hierarchies, levels,
 * measures, sets, per-hierarchy level lists and each dimension's key hierarchy. The Set methods
 * fill the tables, and a later entry with the same unique name replaces the earlier one. The Get
 * methods return null for any name not stored. Level lists keep the order they were given in,
 * which GetLevelUniqueName relies on to turn a level depth into a name.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Engine.Xmla
{
    public class XmlaMetadata
    {
        private CPDictionary dimensions;
        private CPDictionary hierarchies;
        /// <summary>
        /// Maps a hierarchy unique name to its ordered List&lt;XmlaHierarchyLevel&gt;, while levels
        /// indexes each level on its own.
        /// </summary>
        private CPDictionary hierarchyLevels;
        private CPDictionary levels;
        private CPDictionary measures;
        /// <summary>
        /// Maps a dimension unique name to the unique name string of its key hierarchy.
        /// </summary>
        private CPDictionary keyHierarchy;
        private CPDictionary sets;

        public XmlaMetadata()
        {
            dimensions = new CPDictionary();
            hierarchies = new CPDictionary();
            hierarchyLevels = new CPDictionary();
            levels = new CPDictionary();
            measures = new CPDictionary();
            keyHierarchy = new CPDictionary();
            sets = new CPDictionary();
        }

        public void SetDimensions(List<XmlaDimension> dimensionList)
        {
            foreach (XmlaDimension dimension in dimensionList)
            {
                dimensions[dimension.UniqueName] = dimension;
            }
        }

        public void SetHierarchies(List<XmlaHierarchy> hierarchyList)
        {
            foreach (XmlaHierarchy hierarchy in hierarchyList)
            {
                hierarchies[hierarchy.UniqueName] = hierarchy;
            }
        }

        public void SetAllSets(List<XmlaSet> setList)
        {
            foreach (XmlaSet hierarchy in setList)
            {
                sets[hierarchy.UniqueName] = hierarchy;
            }
        }

        /// <summary>
        /// Replaces the whole list for this hierarchy, but levels left out of the new list can
        /// still be found through GetLevel.
        /// </summary>
        public void SetHierarchyLevels(string hierarchyUniqueName, List<XmlaHierarchyLevel> levelList)
        {
            hierarchyLevels[hierarchyUniqueName] = levelList;
            foreach (XmlaHierarchyLevel level in levelList)
            {
                levels[level.UniqueName] = level;
            }
        }

        /// <summary>
        /// Groups levels by their HierarchyUniqueName and appends to any list already stored, so
        /// calling this after SetHierarchyLevels, or twice with the same levels, lists a level more
        /// than once.
        /// </summary>
        public void SetAllLevels(List<XmlaHierarchyLevel> levelList)
        {
            foreach (XmlaHierarchyLevel level in levelList)
            {
                levels[level.UniqueName] = level;
                List<XmlaHierarchyLevel> levelsList;
                if (hierarchyLevels.ContainsKey(level.HierarchyUniqueName))
                {
                    levelsList = (List<XmlaHierarchyLevel>)hierarchyLevels[level.HierarchyUniqueName];
                }
                else
                {
                    levelsList = new List<XmlaHierarchyLevel>();
                    hierarchyLevels[level.HierarchyUniqueName] = levelsList;
                }
                levelsList.Add(level);
            }
        }

        public void SetMeasures(List<XmlaMeasure> measureList)
        {
            foreach (XmlaMeasure measure in measureList)
            {
                measures[measure.UniqueName] = measure;
            }
        }

        public List<XmlaHierarchyLevel> GetHierarchyLevels(string hierarchyUniqueName)
        {
            if (!hierarchyLevels.ContainsKey(hierarchyUniqueName))
            {
                return null;
            }
            return (List<XmlaHierarchyLevel>)hierarchyLevels[hierarchyUniqueName];
        }

        /// <summary>
        /// Adds or replaces a single hierarchy without touching its levels.
        /// </summary>
        public void AddHierarchy(XmlaHierarchy h)
        {
            hierarchies[h.UniqueName] = h;
        }

        public XmlaHierarchy GetHierarchy(string uniqueName)
        {
            if (!hierarchies.ContainsKey(uniqueName))
            {
                return null;
            }
            return (XmlaHierarchy)hierarchies[uniqueName];
        }

        public XmlaDimension GetDimension(string uniqueName)
        {
            if (!dimensions.ContainsKey(uniqueName))
            {
                return null;
            }
            return (XmlaDimension)dimensions[uniqueName];
        }

        public XmlaHierarchyLevel GetLevel(string uniqueName)
        {
            if (!levels.ContainsKey(uniqueName))
            {
                return null;
            }
            return (XmlaHierarchyLevel)levels[uniqueName];
        }

        public void SetKeyHierarchy(string dimensionUniqueName, string hierarchyUniqueName)
        {
            keyHierarchy[dimensionUniqueName] = hierarchyUniqueName;
        }

        public string GetKeyHierarchy(string dimensionUniqueName)
        {
            if (!keyHierarchy.ContainsKey(dimensionUniqueName))
            {
                return null;
            }
            return (string)keyHierarchy[dimensionUniqueName];
        }

        public XmlaMeasure GetMeasure(string uniqueName)
        {
            if (!measures.ContainsKey(uniqueName))
            {
                return null;
            }
            return (XmlaMeasure)measures[uniqueName];
        }

        public XmlaSet GetSet(string setUniqueName)
        {
            if (!sets.ContainsKey((setUniqueName)))
            {
                return null;
            }
            return (XmlaSet)sets[setUniqueName];
        }

        /// <summary>
        /// Indexes the hierarchy's level list by depth: for levels [L0, L1, L2], level 1 gives L1's
        /// unique name and level 3 gives null. Only the upper bound is checked, so level must not
        /// be negative.
        /// </summary>
        public string GetLevelUniqueName(string hierarchyUniqueName, int level)
        {
            List<XmlaHierarchyLevel> hierarchyLevels = GetHierarchyLevels(hierarchyUniqueName);
            if (hierarchyLevels != null && level < hierarchyLevels.Count)
            {
                return hierarchyLevels[level].UniqueName;
            }
            return null;
        }

        /// <summary>
        /// Both date checks compare DimensionType with Date; IsDateHierarchy reads it from the
        /// hierarchy itself.
        /// </summary>
        public bool IsDateDimension(string uniqueName)
        {
            XmlaDimension dim = GetDimension(uniqueName);
            return dim != null && dim.DimensionType == DashboardXmlaDimensionEnumType.Date;
        }

        public bool IsDateHierarchy(string uniqueName)
        {
            XmlaHierarchy dim = GetHierarchy(uniqueName);
            return dim != null && dim.DimensionType == DashboardXmlaDimensionEnumType.Date;
        }
    }
}
