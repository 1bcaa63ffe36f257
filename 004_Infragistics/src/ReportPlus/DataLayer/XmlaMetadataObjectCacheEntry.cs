using System;

namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// XMLA metadata object cache entry. The cache entries consist of two parts:
    /// - metadata object (like cube metadata, dimension metadata, dimension column metadata)
    /// - schema version. Stores a date when schema was changed
    /// </summary>
    internal class XmlaMetadataObjectCacheEntry
    {
        /// <summary>
        /// Gets the XMLA metadata object
        /// </summary>
        public object MetadataObject { get; private set; }

        /// <summary>
        /// Gets the schema version. Stores a date when schema was changed.
        /// </summary>
        public DateTime? SchemaVersion { get; private set; }

        /// <summary>
        /// A null schemaVersion is stored as given, so callers comparing versions must treat null
        /// as its own case.
        /// </summary>
        public XmlaMetadataObjectCacheEntry(object metadataObject, DateTime? schemaVersion)
        {
            // Both values are set only here; the entry cannot change after construction.
            this.MetadataObject = metadataObject;
            this.SchemaVersion = schemaVersion;
        }
    }
}
