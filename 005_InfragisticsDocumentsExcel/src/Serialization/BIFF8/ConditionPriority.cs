using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.ConditionalFormatting;

namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
    /// <summary>
    /// Represents a <see cref="ConditionBase"/> instance and it's priority.
    /// </summary>
    internal class ConditionPriority
    {
        /// <summary>
        /// Gets/sets the <see cref="ConditionBase"/> instance.
        /// </summary>
        public ConditionBase Condition { get; set; }

        /// <summary>
        /// Gets/sets the integer priority.
        /// </summary>
        public int Priority { get; set; }
    }

    /// <summary>
    /// Orders <see cref="ConditionPriority"/> instances by ascending priority (1 is the highest).
    /// </summary>
    internal class ConditionPrioritySortComparer : IComparer<ConditionPriority>
    {
        public int Compare(ConditionPriority x, ConditionPriority y)
        {
            return x.Priority.CompareTo(y.Priority);
        }
    }
}
