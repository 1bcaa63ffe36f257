namespace Infragistics.Documents.Excel.Serialization
{
    /// <summary>
    /// Provides information about a pivot table cache to be serialized.
    /// </summary>
    internal class PivotCacheInfo
    {
        #region Constructor
        /// <summary>
        /// Creates a new instance of <see cref="PivotCacheInfo"/> class.
        /// </summary>
        /// <param name="pivotCacheDefinitionData">Round trip data of a pivot cache definition.</param>
        /// <param name="cacheId">The unique ID of the cache. (Will be serialized as an attribute to the pivotCache element.)</param>
        public PivotCacheInfo(Core.RoundTripControlData pivotCacheDefinitionData, uint cacheId)
        {
            // The id is stored unchanged. Keeping it unique across caches is up to whoever creates
            // these.
            this.CacheId = cacheId;
            this.PivotCacheDefinitionData = pivotCacheDefinitionData;
        }
        #endregion //Constructor

        #region Properties

        #region CacheId
        /// <summary>
        /// Returns the unique ID of the cache. (Will be serialized as an attribute to the pivotCache element.)
        /// </summary>
        public readonly uint CacheId;
        #endregion //CacheId

        #region PivotCacheDefinitionData
        /// <summary>
        /// Returns round trip data of a pivot cache definition.
        /// </summary>
        public readonly Core.RoundTripControlData PivotCacheDefinitionData;
        #endregion //PivotCacheDefinitionData
        #endregion //Properties
    }

    /// <summary>
    /// Provides information about a PivotTable to be serialized.
    /// </summary>
    internal class PivotTableInfo
    {
        #region Constructor
        /// <summary>
        /// Creates a new instance of <see cref="PivotTableInfo"/> class.
        /// </summary>
        /// <param name="pivotTableData">Round trip data of a PivotTable.</param>
        /// <param name="pivotCacheDefinitionData">Round trip data of a pivot cache definition.</param>
        public PivotTableInfo(object pivotTableData, Core.RoundTripControlData pivotCacheDefinitionData)
        {
            // The table data is kept as an untyped object, with its cache definition carried
            // alongside.
            this.PivotTableData = pivotTableData;
            this.PivotCacheDefinitionData = pivotCacheDefinitionData;
        }
        #endregion //Constructor

        #region Properties

        #region PivotCacheDefinitionData
        /// <summary>
        /// Returns round trip data of a pivot cache definition.
        /// </summary>
        public readonly Core.RoundTripControlData PivotCacheDefinitionData;
        #endregion //PivotCacheDefinitionData

        #region PivotTableData
        /// <summary>
        /// Returns round trip data of a PivotTable.
        /// </summary>
        public readonly object PivotTableData;
        #endregion //PivotTableData
        #endregion //Properties
    }
}
