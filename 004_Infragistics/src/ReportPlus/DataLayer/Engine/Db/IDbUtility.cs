namespace Infragistics.ReportPlus.DataLayer.Engine.Db
{
    using Infragistics.ReportPlus.DataLayer;
    using Infragistics.ReportPlus.DataLayer.Api;
    using System.Collections.Generic;

    /// <summary>
    /// Helper operations on the records of a local database.
    /// </summary>
    public interface IDbUtility
    {
        /// <summary>
        /// Gets a field value from a single record.
        /// </summary>
        void GetFieldValueFromSingleRecord(string table, string keyFieldName, object keyValue, string valueFieldName, string lastAccessedFieldName, DataLayerDbGetFieldValueSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Gets a single record.
        /// </summary>
        void GetSingleRecord(string table, string keyFieldName, object keyValue, string lastAccessedFieldName, DataLayerDbRecordSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Updates a record.
        /// </summary>
        void UpdateRecord(string table, string keyFieldName, string currentKeyValue, Dictionary<string, object> values, string lastUpdatedFieldName, string lastAccessedFieldName, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Checks whether a record exists.
        /// </summary>
        void ExistsRecord(string table, string keyFieldName, object keyValue, DataLayerDbExistsRecordSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Inserts a record.
        /// </summary>
        void InsertRecord(string table, Dictionary<string, object> values, string createdFieldName, string lastUpdatedFieldName, string lastAccessedFieldName, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Inserts a record or updates it if it already exists.
        /// </summary>
        void InsertOrUpdateRecord(string table, string keyFieldName, Dictionary<string, object> values, string createdFieldName, string lastUpdatedFieldName, string lastAccessedFieldName, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Clears the specified tables.
        /// </summary>
        void ClearTables(List<object> tableNames, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Deletes the records with the specified key value.
        /// </summary>
        void DeleteRecords(string tableName, string keyFieldName, object keyValue, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Copies a table from another database.
        /// </summary>
        bool CopyFrom(IDataLayerContext context, string path, string tableName, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Deletes the records not referenced from a secondary table.
        /// </summary>
        void DeleteNotReferencedRecords(string table, string keyField, string secondaryTable, string secondaryTableField, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Closes all connections.
        /// </summary>
        void CloseAllConnections();

        /// <summary>
        /// Selects the least recently used records to evict.
        /// </summary>
        object EvictLRUSelect(string table, string uniqueFieldName, string lastAccessedFieldName, string dataFieldName, long cacheMinAge, DataLayerObjectContinueBlock continueBlock);

        /// <summary>
        /// Creates an index.
        /// </summary>
        void CreateIndex(string indexName, string table, string indexedField);
    }
}
