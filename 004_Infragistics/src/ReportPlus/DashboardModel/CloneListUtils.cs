/*
 * Fills the caller's target list with clones of each original item made by CloneUtils.CloneObject,
 * appending after any items target already holds; a null original returns null and leaves target
 * untouched.
 */
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DashboardModel {
    class CloneListUtils
    {
        internal static List<T> CloneList<T>(List<T> original, List<T> target) where T : class
        {
            if (original == null)
            {
                return null;
            }

            for (int i = 0, n = original.Count; i < n; i++)
            {
                T item = original[i];
                target.Add((T)CloneUtils.CloneObject(item));
            }
            return target;
        }
    }
}
