namespace Infragistics.ReportPlus.DataLayer.Api
{
    using DashboardModel;

    /// <summary>
    /// Types of dashboard elements.
    /// </summary>
    public enum DashboardElementType {
        /// <summary>
        /// The field (column in a table, or any field spec in a dataspec).
        /// </summary>
        Field,

        /// <summary>
        /// The additional table (not joined table)
        /// </summary>
        AdditionalTable,

        /// <summary>
        /// The additional table for service
        /// </summary>
        ServiceAdditionalTable,

        /// <summary>
        /// The binding
        /// </summary>
        Binding,

        /// <summary>
        /// The measure column
        /// </summary>
        MeasureColumn };
}
