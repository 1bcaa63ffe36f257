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
}
