namespace Infragistics.ReportPlus.DataLayer.Api
{
    using System.Linq;

    /// <summary>
    /// Readies or unreadies metadata items from and to SDK-sent or sent objects
    /// </summary>
    public interface ISdkModelAware
    {
        /// <summary>
        /// Prepares a requested Metadata Item to be serialized into a JSON string for a SDK request
        /// Any runtime property that should not be sent to a UI should be set to null or empty
        /// The metadata item object sent as "mi" is the final prepared object here. Use "UseExportContext" method added to metadata items to get editor-friend metadata
        /// </summary>
        /// <param name="mi">Prepared Metadata Item</param>
        void PrepareForSdkModel(MetadataItem mi);

        /// <summary>
        /// Prepares a serialized object from an SDK to be ready to become an internal common model object
        /// </summary>
        /// <param name="mi">Metadata item object deserialized for the JSON string portion of a SDK request</param>
        void UnprepareForSdkModel(MetadataItem mi);
    }
}
