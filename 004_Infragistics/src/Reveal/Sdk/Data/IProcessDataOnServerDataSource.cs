namespace Reveal.Sdk.Data
{
    /// <summary>
    /// Data source contract for the "Process Data on Server" option, giving the default value and
    /// whether users may change it.
    /// </summary>
    public interface IProcessDataOnServerDataSource
    {
        /// <summary>
        /// Returns the default state of the "Process Data on Server" property for the data source.
        /// </summary>
        bool ProcessDataOnServerDefaultValue { get; set; }
        /// <summary>
        /// Returns the read-only state of the "Process Data on Server" property for the data source.
        /// </summary>
        bool ProcessDataOnServerReadOnly { get; set; }
    }
}
