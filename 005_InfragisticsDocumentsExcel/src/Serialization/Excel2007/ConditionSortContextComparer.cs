using System;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// Provides a custom implementation of <see cref="IComparer{ConditionSortContext}"/>.
    /// </summary>
    internal class ConditionSortContextComparer : IComparer<ConditionSortContext>
    {
        #region IComparer<ConditionSortContext> Members

        int IComparer<ConditionSortContext>.Compare(ConditionSortContext x, ConditionSortContext y)
        {
            // A null on either side compares as equal, so the sort does not throw on a null entry.
            if (x == null || y == null)
            {
                return 0;
            }

            // Ascending order: a lower priority number is placed earlier in the list.
            return x.Priority.CompareTo(y.Priority);
        }

        /// <summary>
        /// Interprets the specified list of <paramref name="list"/>.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <returns>A list of <see cref="Infragistics.Documents.Excel.ConditionalFormatting.ConditionBase"/> that matches the specified <paramref name="list"/> of <see cref="ConditionSortContext"/>.</returns>
        public static IList<Infragistics.Documents.Excel.ConditionalFormatting.ConditionBase> ToList(IList<ConditionSortContext> list)
        {
            // Keeps the input order, so the sorted priority order carries over to the conditions.
            var toReturn = new List<Infragistics.Documents.Excel.ConditionalFormatting.ConditionBase>(list.Count);

            for (int i = 0; i < list.Count; i++)
            {
                toReturn.Add(list[i].Condition);
            }

            return toReturn;
        }

        #endregion
    }
}
