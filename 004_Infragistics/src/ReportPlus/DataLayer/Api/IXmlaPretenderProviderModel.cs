namespace Infragistics.ReportPlus.DataLayer.Api
{
    using DashboardModel;
    using System;

    /// <summary>
    /// Interface used by the data layer service (XMLA pretender)
    /// </summary>
    public interface IXmlaPretenderProviderModel
    {
        /// <summary>
        /// Determines whether the specified field is a cube date field.
        /// </summary>
        /// <param name="fieldName">Full Name of the field.</param>
        /// <returns>TRUE/FALSE</returns>
        Boolean IsDateField(String fieldName);

        /// <summary>
        /// Gets a value indicating whether this instance is date filter mandatory.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is date filter mandatory; otherwise, <c>false</c>.
        /// </value>
        Boolean IsDateFilterMandatory { get; }

        /// <summary>
        /// Gets a value indicating whether [disable XMLA measures default group].
        /// </summary>
        /// <value>
        /// <c>true</c> if [disable XMLA measures default group]; otherwise, <c>false</c>.
        /// </value>
        bool DisableXmlaMeasuresDefaultGroup { get; }

        /// <summary>
        /// Gets a value indicating whether this instance allows update widget when changing data source.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance allows update widget when changing data source; otherwise, <c>false</c>.
        /// </value>
        bool AllowsUpdateWidgetWhenChangingDataSource { get; }

    }
}
