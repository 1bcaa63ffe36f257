/*
 * Records one expanded node of an ad-hoc hierarchy as its Path, a list of segment strings. Besides
 * copying and JSON load and save, the static helpers compare paths segment by segment using string
 * Equals. IsSamePath requires equal length and equal segments. IsParent checks that one path is
 * exactly one segment longer than another and starts with it. IsPathInList searches a list
 * linearly for an element with the same path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
    public class AdHocExpandedElement : IDashboardModelObject, IJSONSerializable
    {
        public List<string> Path { get; set; }

        public AdHocExpandedElement()
        {
            Path = new List<string>();
        }

        public AdHocExpandedElement(AdHocExpandedElement other)
        {
            Path = CloneListUtils.CloneList(other.Path, new List<string>());
        }

        public AdHocExpandedElement(IReadOnlyDictionary<string, object> json)
        {
            Path = JsonUtility.LoadStringList(json, "Path");
        }

        public AdHocExpandedElement(List<string> path)
        {
            // Stores the given list itself, not a copy, so later changes to that list show through
            // Path.
            Path = path;
        }

        public virtual object Clone()
        {
            return new AdHocExpandedElement(this);
        }

        public virtual Dictionary<string, object> ToJson()
        {
            var dictionary = new Dictionary<string, object>();
            JsonUtility.SaveStringList(dictionary, "Path", Path);
            return dictionary;
        }

        public static AdHocExpandedElement FromJson(IReadOnlyDictionary<string, object> json)
        {
            return new AdHocExpandedElement(json);
        }

        private static bool IsSamePath(List<string> path1, List<string> path2)
        {
            return path1.Count == path2.Count && CompareSegments(path1, path2, path1.Count);
        }

        /// <summary>
        /// True only when path has exactly one more segment than parent and begins with all of
        /// parent's segments. For example, [A,B,C] against [A,B] is true, while against [A] or
        /// [A,X] it is false.
        /// </summary>
        public static bool IsParent(List<string> path, List<string> parent)
        {
            if (path.Count != parent.Count + 1)
            {
                return false;
            }

            return CompareSegments(path, parent, parent.Count);
        }

        /// <summary>
        /// Compares only the first segments entries of each list. Returns false if either list is
        /// shorter than segments, and true when segments is zero or negative because the loop never
        /// runs.
        /// </summary>
        public static bool CompareSegments(List<string> path1, List<string> path2, int segments)
        {
            if (path1.Count < segments || path2.Count < segments)
            {
                return false;
            }

            for (int i = 0; i < segments; i++)
            {
                if (!path1[i].Equals(path2[i]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Stops at the first element whose Path matches e.Path in length and in every segment; an
        /// empty list returns false.
        /// </summary>
        public static bool IsPathInList(List<AdHocExpandedElement> list, AdHocExpandedElement e)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (IsSamePath(e.Path, list[i].Path))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
