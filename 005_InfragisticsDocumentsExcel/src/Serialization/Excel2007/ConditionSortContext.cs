namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// Pairs a condition with its priority for sorting.
    /// </summary>
    internal class ConditionSortContext
    {
        /// <summary>
        /// Gets or sets the priority.
        /// </summary>
        /// <value>The priority.</value>
        public int Priority { get; set; }

        /// <summary>
        /// Gets or sets the condition.
        /// </summary>
        /// <value>The condition.</value>
        public Infragistics.Documents.Excel.ConditionalFormatting.ConditionBase Condition { get; set; }
    }
}
