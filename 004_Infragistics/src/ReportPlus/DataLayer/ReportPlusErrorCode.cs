namespace Infragistics.ReportPlus.DataLayer
{
    using System.Linq;

    /// <summary>
    /// 
    /// </summary>
    public enum ReportPlusErrorCode {
        /// <summary>
        /// The unable to connect
        /// </summary>
        UnableToConnect,

        /// <summary>
        /// The authentication not configured
        /// </summary>
        AuthenticationNotConfigured,

        /// <summary>
        /// The authentication failed
        /// </summary>
        AuthenticationFailed,

        /// <summary>
        /// The no network connection
        /// </summary>
        NoNetworkConnection,

        /// <summary>
        /// The file not found
        /// </summary>
        FileNotFound,

        /// <summary>
        /// The other
        /// </summary>
        Other,

        /// <summary>
        /// The dsn not reachable from cloud
        /// </summary>
        DSNotReachableFromCloud,

        /// <summary>
        /// The filter error
        /// </summary>
        FilterError,

        /// <summary>
        /// The can't transpose data
        /// </summary>
        CantTransposeData,

        /// <summary>
        /// The shared file access failed
        /// </summary>
        SharedFileAccessFailed,

        /// <summary>
        /// The data size limit reached file size
        /// </summary>
        DataSizeLimitReached_FileSize,

        /// <summary>
        /// The data size limit reached cell count
        /// </summary>
        DataSizeLimitReached_CellCount,

        /// <summary>
        /// The data size limit reached total strings
        /// </summary>
        DataSizeLimitReached_TotalStrings,

        /// <summary>
        /// The data size limit reached pivot cell count
        /// </summary>
        DataSizeLimitReached_PivotCellCount,

        /// <summary>
        /// The aggregation of non aggregatable measure
        /// </summary>
        AggregationOfNonAggregatableMeasure,
    }
}
