/*
 * Keeps a persistent database and an in-memory copy of one table in step, behind the same
 * IDbUtility interface as a single database. NewDbWithInMemoryCopy opens both stores, copies the
 * file's table into memory and indexes the last-accessed column. Writes go to the persistent store
 * first and reach the memory copy only from the persistent success callback. A memory failure
 * after a persistent success closes both connections and reports the error. Existence checks and
 * LRU selection read only the memory copy, and single-record reads touch both stores but return
 * the memory copy's record.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer.Engine.Db
{
    public class DbWithInMemoryCopy : IDbUtility
    {
        private IDbUtility dbPersistent;
        private IDbUtility dbMem;

        /// <summary>
        /// Returns null if opening either store or copying the table fails; the native calls report
        /// the failure itself through errorBlock. The memory store is filled from the file at path,
        /// so it starts with the same rows as the persistent table.
        /// </summary>
        public static DbWithInMemoryCopy NewDbWithInMemoryCopy(IDataLayerContext context,
                                                               String path,
                                                               DatasetMetadata datasetMetadata,
                                                               String lastAccessedField,
                                                               DataLayerErrorBlock errorBlock)
        {
            List<object> tableMetadata = new List<object>();
            tableMetadata.Add(datasetMetadata);
            DbWithInMemoryCopy result = new DbWithInMemoryCopy();
            IDbUtility persistentDatabase = NativeDbUtilityFactory.GetNewInstance(context, path, false, tableMetadata, errorBlock);
            if (persistentDatabase == null)
            {
                return null;
            }
            IDbUtility memoryDatabase = NativeDbUtilityFactory.GetNewInMemoryInstance(context, tableMetadata, errorBlock);
            if (memoryDatabase == null)
            {
                return null;
            }
            if (!memoryDatabase.CopyFrom(context, path, datasetMetadata.TableName, errorBlock))
            {
                return null;
            }
            // Indexes the last-accessed column in the memory copy, which is the store that
            // EvictLRUSelect queries.
            memoryDatabase.CreateIndex("lastAccessedIndex", datasetMetadata.TableName, lastAccessedField);
            result.dbPersistent = persistentDatabase;
            result.dbMem = memoryDatabase;
            return result;
        }

        /// <summary>
        /// Persistent tables are cleared first. If clearing memory then fails, the stores differ,
        /// so connections are closed before the error is passed on.
        /// </summary>
        public void ClearTables(List<object> tableNames, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            this.dbPersistent.ClearTables(tableNames, () =>
            {
                this.dbMem.ClearTables(tableNames, handler, (ReportPlusError e) =>
                {
                    HandleInconsistency(errorHandler, e);
                });
            }, errorHandler);
        }

        /// <summary>
        /// Each store is closed only if it is set.
        /// </summary>
        public void CloseAllConnections()
        {
            if (this.dbPersistent != null)
            {
                this.dbPersistent.CloseAllConnections();
            }
            if (this.dbMem != null)
            {
                this.dbMem.CloseAllConnections();
            }
        }

        public Boolean CopyFrom(IDataLayerContext context, String path, String tableName, DataLayerErrorBlock errorHandler)
        {
            return false;
        }

        public void CreateIndex(string indexName, string table, string indexedField)
        {

        }

        public void DeleteNotReferencedRecords(String table, String keyField, String secondaryTable, String secondaryTableField, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {

        }

        /// <summary>
        /// Deletes from both stores and compares their row counts. If the persistent store deletes
        /// 1 row and memory deletes 0, that is reported as an inconsistency and the connections are
        /// closed. Equal counts pass the count to handler.
        /// </summary>
        public void DeleteRecords(string tableName, string keyFieldName, object keyValue, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            this.dbPersistent.DeleteRecords(tableName, keyFieldName, keyValue, (o) =>
            {
                int changes = (int)o;
                this.dbMem.DeleteRecords(tableName, keyFieldName, keyValue, (omem) =>
                {
                    if ((int)omem != changes)
                    {
                        HandleInconsistency(errorHandler, new ReportPlusError("Inconsistent number of changes between db and mem"));
                        return;
                    }
                    handler(changes);
                }, (ReportPlusError e) =>
                {
                    HandleInconsistency(errorHandler, e);
                });
            }, errorHandler);
        }

        /// <summary>
        /// Selection reads only the memory copy. The caller then deletes through DeleteRecords,
        /// which changes both stores.
        /// </summary>
        public object EvictLRUSelect(String table, String uniqueFieldName, String lastAccessedFieldName, String dataFieldName, long cacheMinAge, DataLayerObjectContinueBlock o4o)
        {
            return this.dbMem.EvictLRUSelect(table, uniqueFieldName, lastAccessedFieldName, dataFieldName, cacheMinAge, o4o);
        }

        /// <summary>
        /// Existence is answered from the memory copy alone, relying on both copies matching.
        /// </summary>
        public void ExistsRecord(string table, string keyFieldName, object keyValue, DataLayerDbExistsRecordSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            this.dbMem.ExistsRecord(table, keyFieldName, keyValue, handler, errorHandler);
        }

        public void GetFieldValueFromSingleRecord(string table, string keyFieldName, object keyValue, string valueFieldName, string lastAccessedFieldName, DataLayerDbGetFieldValueSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {

        }

        /// <summary>
        /// The persistent lookup runs first, and its record r is not used; the handler receives the
        /// record found in the memory copy. A persistent error goes straight to errorHandler, while
        /// a memory error closes the connections first.
        /// </summary>
        public void GetSingleRecord(string table, string keyFieldName, object keyValue, string lastAccessedFieldName, DataLayerDbRecordSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            this.dbPersistent.GetSingleRecord(table, keyFieldName, keyValue, lastAccessedFieldName, (Dictionary<string, object> r) =>
            {
                this.dbMem.GetSingleRecord(table, keyFieldName, keyValue, lastAccessedFieldName, handler, (ReportPlusError e) =>
                {
                    HandleInconsistency(errorHandler, e);
                });
            }, errorHandler);
        }

        /// <summary>
        /// The same values dictionary is written to both stores, and handler runs only after the
        /// memory write succeeds.
        /// </summary>
        public void InsertOrUpdateRecord(string table, string keyFieldName, Dictionary<string, object> values, string createdFieldName, string lastUpdatedFieldName, string lastAccessedFieldName, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            this.dbPersistent.InsertOrUpdateRecord(table, keyFieldName, values, createdFieldName, lastUpdatedFieldName, lastAccessedFieldName, () =>
            {
                this.dbMem.InsertOrUpdateRecord(table, keyFieldName, values, createdFieldName, lastUpdatedFieldName, lastAccessedFieldName, handler, (ReportPlusError e) =>
                {
                    HandleInconsistency(errorHandler, e);
                });
            }, errorHandler);
        }

        public void InsertRecord(string table, Dictionary<string, object> values, string createdFieldName, string lastUpdatedFieldName, string lastAccessedFieldName, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {

        }

        /// <summary>
        /// Timestamp field names are replaced with null for both stores. The success handler is
        /// called once both updates succeed.
        /// </summary>
        public void UpdateRecord(string table, string keyFieldName, string currentKeyValue, Dictionary<string, object> values, string lastUpdatedFieldName, string lastAccessedFieldName, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            this.dbPersistent.UpdateRecord(table, keyFieldName, currentKeyValue, values, null, null, () =>
            {
                this.dbMem.UpdateRecord(table, keyFieldName, currentKeyValue, values, null, null, () =>
                {
                    handler();
                }, (ReportPlusError e) =>
                {
                    HandleInconsistency(errorHandler, e);
                });
            }, errorHandler);
        }

        /// <summary>
        /// Reached when the persistent step succeeded but the memory step failed or disagreed.
        /// Connections are closed before the error handler runs.
        /// </summary>
        private void HandleInconsistency(DataLayerErrorBlock block, ReportPlusError error)
        {
            CloseAllConnections();
            block(error);
        }
    }
}
