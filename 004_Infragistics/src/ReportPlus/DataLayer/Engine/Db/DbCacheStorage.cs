/*
 * Stores string payloads in one table of a database file, keyed by a cache key, with created,
 * last-updated and last-accessed timestamps. GetNewInstance first checks a JSON config file kept
 * beside the database against the expected version, cache provider and encryption setting. When
 * they disagree it deletes the cache and writes a new config, then opens the database either
 * directly or through DbWithInMemoryCopy. If opening still fails after one regeneration, the
 * instance keeps the error and no database, and every asynchronous operation passes that error to
 * its error handler. Reads, writes, stale-marking, clearing and LRU eviction all go through the
 * IDbUtility held in db, using the column names defined here.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Engine.Db;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DataLayer.Engine.Db
{
    /// <summary>
    /// Instances are built by GetNewInstance. When opening the database fails, db stays null and
    /// initializationError holds the reason.
    /// </summary>
    public class DbCacheStorage : ICacheStorage
    {
        private static readonly ILogger _logger = LoggerFactory.Instance.GetLogger("DbCacheStorage");

        /// <summary>
        /// These table and column names are shared by GetMetadata, which defines the schema, and by
        /// every database call below. The created column is written as a literal in GetMetadata and
        /// StoreData rather than as a constant.
        /// </summary>
        private static readonly string TABLE_NAME = "cached_data";
        private static readonly string CACHE_KEY_FIELD = "cacheKey";
        private static readonly string LAST_UPDATED_FIELD = "lastUpdated";
        private static readonly string LAST_ACCESSED_FIELD = "lastAccessed";
        private static readonly string DATA_FIELD = "cachedData";

        /// <summary>
        /// This value is written into the config file and compared at startup. Changing it makes
        /// ValidateCacheConfigFile see a mismatch for existing caches, for example a file holding 1
        /// checked against 2, so those caches are deleted and rebuilt.
        /// </summary>
        private static readonly int cacheVersion = 1;

        /// <summary>
        /// This is null when initialization failed, and each operation that uses it checks for that
        /// first.
        /// </summary>
        private IDbUtility db;

        // If the cache db fails to initialize, we save the error and use it so operations fail
        private ReportPlusError initializationError;

        /// <summary>
        /// Reports whether the native database layer for this context can create an in-memory
        /// instance, which the DbWithInMemoryCopy variant depends on.
        /// </summary>
        public static bool StorageSupportsInMemoryCopy(IDataLayerContext context)
        {
            return NativeDbUtilityFactory.SupportsInMemory(context);
        }

        /// <summary>
        /// Validation runs before opening, so a cache written with another version, provider or
        /// encryption setting is removed instead of opened. The first open may throw. The retry
        /// after regeneration passes doNotThrowExceptions, so a second failure yields an instance
        /// that reports the stored error on each call instead of throwing.
        /// </summary>
        public static ICacheStorage GetNewInstance(IDataLayerContext context, string cacheCategory, CacheStorageOptions options)
        {
            ValidateAndFixCache(context, _logger, cacheCategory, cacheVersion, options.FileDir);

            try
            {
                return GetNewInstanceInternal(context, cacheCategory, options, false);
            }
            catch (Exception e)
            {
                _logger.Error("Failed to open the cache file \"{}\", attempting to delete it. Exception: {}", cacheCategory, e.ToString());
                // Deletes the database, the config file and fileDir, then writes a fresh config,
                // so the retry starts from an empty cache.
                RegenerateCache(context, _logger, cacheCategory, cacheVersion, options.FileDir);
                return GetNewInstanceInternal(context, cacheCategory, options, true);
            }
        }

        /// <summary>
        /// Builds the storage for one cache name. The database path comes from the file system
        /// service using the name and the sqlite extension, which is the same path DeleteCache
        /// removes. Open errors arrive through a callback rather than as exceptions, so the
        /// callback stores them in a captured local that is read right after the open call; only
        /// errors reported during that call are seen.
        /// </summary>
        private static DbCacheStorage GetNewInstanceInternal(IDataLayerContext context, string cacheName, CacheStorageOptions options, bool doNotThrowExceptions)
        {
            DbCacheStorage result = new DbCacheStorage();

            ReportPlusError error = null;
            string cacheDbPath = context.FileSystem.GetPathForDatasetCacheFile(null, cacheName, "sqlite");
            DatasetMetadata metadata = GetMetadata();
            List<object> tableMetadata = new List<object>();
            tableMetadata.Add(metadata);

            // Open the db
            IDbUtility db;
            DataLayerErrorBlock handler = (e) => { error = e; };
            // The in-memory variant keeps a persistent file and a memory copy in step and indexes
            // the last-accessed column. The plain variant opens just the file with the same table
            // metadata.
            if (options.InMemoryCopy)
            {
                db = DbWithInMemoryCopy.NewDbWithInMemoryCopy(context, cacheDbPath, metadata, LAST_ACCESSED_FIELD, handler);
            }
            else
            {
                db = NativeDbUtilityFactory.GetNewInstance(context, cacheDbPath, false, tableMetadata, handler);
            }

            // This is assigned even when null, so a successful instance carries no initialization
            // error.
            result.initializationError = error;
            if (error != null)
            {
                // With doNotThrowExceptions the instance is returned without a db. Every later
                // operation on it then calls its error handler with this error at once.
                if (doNotThrowExceptions) 
                {
                    return result;
                } 
                else 
                {
                    throw new Exception(error.ErrorMessage);
                }
            }

            // Registration happens only after a successful open.
            if (options.RegisterCache)
            {
                LocalDbManager.RegisterDatabase(cacheDbPath);
            }

            result.db = db;

            return result;
        }

        /// <summary>
        /// Looks up the row by key and passes its payload to handler, or null when there is a miss.
        /// A null key is rejected before any database access.
        /// </summary>
        public void GetCachedData(String cacheKey,
                                  DateTime? createdAfter,
                                  DataLayerGetCachedDataSuccessBlock handler,
                                  DataLayerErrorBlock errorHandler)
        {
            // Initialization failed, so the saved error is reported instead of touching the
            // database.
            if (this.db == null)
            {
                errorHandler(this.initializationError);
                return;
            }

            if (cacheKey == null)
            {
                errorHandler(new ReportPlusError("cacheKey is required"));
                return;
            }

            // A missing row and a row with a null payload are both treated as a miss.
            DataLayerDbRecordSuccessBlock success = cachedValues =>
            {
                String data = cachedValues == null ? null : (String)cachedValues[DATA_FIELD];
                if (data != null)
                {
                    DateTime lastUpdated = (DateTime)cachedValues[LAST_UPDATED_FIELD];
                    // An entry updated before createdAfter counts as too old. For lastUpdated at
                    // 10:00 and createdAfter at 11:00 the comparison is negative and handler gets
                    // null. With no createdAfter, any stored payload is returned.
                    if (!NativeNullableUtility.IsNullDateTime(createdAfter) && DataLayerUtility.CompareCacheDates(lastUpdated, NativeNullableUtility.UnwrapDateTime(createdAfter)) < 0)
                    {
                        handler(null);
                    }
                    else
                    {
                        handler(data);
                    }
                }
                else
                {
                    handler(null);
                }
            };

            this.db.GetSingleRecord(TABLE_NAME, CACHE_KEY_FIELD, cacheKey, LAST_ACCESSED_FIELD, success, errorHandler);
        }

        /// <summary>
        /// Returns only the last-updated time of an entry, boxed as an object, or null when the row
        /// or its payload is missing. The payload check gives the same notion of a miss as
        /// GetCachedData.
        /// </summary>
        public void GetLastUpdateCachedData(String cacheKey,
                                            DataLayerObjectSuccessBlock handler,
                                            DataLayerErrorBlock errorHandler)
        {
            if (this.db == null)
            {
                errorHandler(this.initializationError);
                return;
            }

            if (cacheKey == null)
            {
                errorHandler(new ReportPlusError("cacheKey is required"));
                return;
            }

            DataLayerDbRecordSuccessBlock success = cachedValues =>
            {
                String data = cachedValues == null ? null : (String)cachedValues[DATA_FIELD];
                if (data != null)
                {
                    DateTime lastUpdated = (DateTime)cachedValues[LAST_UPDATED_FIELD];
                    handler(lastUpdated);
                }
                else
                {
                    handler(null);
                }
            };

            this.db.GetSingleRecord(TABLE_NAME, CACHE_KEY_FIELD, cacheKey, LAST_ACCESSED_FIELD, success, errorHandler);
        }

        /// <summary>
        /// Inserts or replaces the payload for cacheKey. Only the key and the data are supplied;
        /// the created, last-updated and last-accessed columns are passed by name for the store to
        /// fill.
        /// </summary>
        public void StoreData(String cacheKey,
                              String data,
                              DataLayerSuccessBlock handler,
                              DataLayerErrorBlock errorHandler)
        {
            if (this.db == null)
            {
                errorHandler(this.initializationError);
                return;
            }

            Dictionary<String, object> values = new Dictionary<String, object>();
            values[CACHE_KEY_FIELD] = cacheKey;
            values[DATA_FIELD] = data;

            this.db.InsertOrUpdateRecord(
                TABLE_NAME,
                CACHE_KEY_FIELD,
                values,
                "created",
                LAST_UPDATED_FIELD,
                LAST_ACCESSED_FIELD,
                handler,
                errorHandler);
        }

        /// <summary>
        /// Marks an entry stale by renaming its key to STALE_, then the current native time, an
        /// underscore and the old key. For example, "sales" becomes "STALE_&lt;time&gt;_sales", so
        /// later lookups by the original key miss while the row stays in the table. Nothing happens
        /// if the key does not exist, and the empty success callback means callers hear only about
        /// failures.
        /// </summary>
        public void SetStale(String cacheKey, DataLayerErrorBlock errorBlock)
        {
            if (this.db == null)
            {
                errorBlock(this.initializationError);
                return;
            }

            this.db.ExistsRecord(TABLE_NAME, CACHE_KEY_FIELD, cacheKey, (b) =>
            {
                if (b)
                {
                    Dictionary<String, object> values = new Dictionary<string, object>();
                    values[CACHE_KEY_FIELD] = "STALE_" + NativeStringUtility.ToString(NativeDateUtility.GetCurrentTimeInNativeTimeSpan()) + "_" + cacheKey;
                    // The timestamp column names are passed through here.
                    // DbWithInMemoryCopy.UpdateRecord replaces them with null when that variant is
                    // in use.
                    db.UpdateRecord(TABLE_NAME, CACHE_KEY_FIELD, cacheKey, values, LAST_UPDATED_FIELD, LAST_ACCESSED_FIELD, () => { }, errorBlock);
                }
            }, errorBlock);
        }

        /// <summary>
        /// Empties only the cached_data table; the database file and the config file remain.
        /// </summary>
        public void ClearCache(DataLayerSuccessBlock handler,
                               DataLayerErrorBlock errorHandler)
        {
            if (this.db == null)
            {
                errorHandler(this.initializationError);
                return;
            }

            List<object> tableNames = new List<object>();
            tableNames.Add(TABLE_NAME);

            this.db.ClearTables(tableNames, handler, errorHandler);
        }

        /// <summary>
        /// This schema is used when opening the database. The cache key is the string primary key,
        /// so each key has at most one row. The data column is a string and the three timestamps
        /// are date-times.
        /// </summary>
        private static DatasetMetadata GetMetadata()
        {
            DatasetMetadata metadata = new DatasetMetadata(TABLE_NAME);
            DatasetField pkField = new DatasetField(CACHE_KEY_FIELD, DashboardDataType.String);
            pkField.PrimaryKey = true;
            metadata.AddField(pkField);
            metadata.AddField(new DatasetField(DATA_FIELD, DashboardDataType.String));
            metadata.AddField(new DatasetField("created", DashboardDataType.DateTime));
            metadata.AddField(new DatasetField(LAST_UPDATED_FIELD, DashboardDataType.DateTime));
            metadata.AddField(new DatasetField(LAST_ACCESSED_FIELD, DashboardDataType.DateTime));

            return metadata;
        }

        /// <summary>
        /// Does nothing when db is null, so it can be called on an instance whose initialization
        /// failed.
        /// </summary>
        public void CloseAllConnections()
        {
            if (this.db != null)
            {
                this.db.CloseAllConnections();
            }
        }

        /// <summary>
        /// Removes at most one least-recently-used entry. EvictLRUSelect picks a key using the
        /// last-accessed and data columns, with cacheMinAge and o4o passed on, and that record is
        /// then deleted by key. Returns true only when the delete's success callback has already
        /// set changes to 1 by the time DeleteRecords returns. A callback that runs later, or a
        /// delete of zero rows, yields false, and a delete failure is only logged.
        /// </summary>
        public bool EvictLRU(long cacheMinAge, DataLayerObjectContinueBlock o4o)
        {
            if (db == null)
            {
                return false;
            }
            Object selected = db.EvictLRUSelect(TABLE_NAME, CACHE_KEY_FIELD, LAST_ACCESSED_FIELD, DATA_FIELD, cacheMinAge, o4o);
            if (selected != null)
            {
                int changes = 0;
                db.DeleteRecords(TABLE_NAME, CACHE_KEY_FIELD, selected, (object oChanges) => changes = (int)oChanges, (ReportPlusError e) => _logger.Error("Could not evict cache entry {}, error: {}", selected, e));
                return changes == 1;
            }
            return false;
        }

        /// <summary>
        /// Runs before the database is opened. A missing, unreadable or mismatched config file
        /// causes the whole cache to be deleted and a new config to be written.
        /// </summary>
        private static void ValidateAndFixCache(IDataLayerContext context, ILogger logger, String cacheName, int cacheVersion, String fileDir)
        {
            // Validating the cache enables to completely remove the old one and regenerate a new one
            if (!ValidateCacheConfigFile(context, logger, cacheName, cacheVersion))
            {
                RegenerateCache(context, logger, cacheName, cacheVersion, fileDir);
            }
        }

        private static String GetCacheDatabaseFilePath(String cacheName, IDataLayerContext context)
        {
            return context.FileSystem.GetPathForDatasetCacheFile(null, cacheName, "sqlite");
        }

        private static String GetCacheConfigFilePath(String cacheName, IDataLayerContext context)
        {
            // The config file sits beside the database and is named from the cache name plus a
            // fixed suffix with a json extension, so each cache name has its own config.
            return context.FileSystem.GetPathForDatasetCacheFile(null, cacheName + "_" + EngineConstants.CacheMetadataFilename, "json");
        }

        /// <summary>
        /// The order matters. Deleting first also removes the old config, and the new config then
        /// records the current version, provider and encryption setting so that the next validation
        /// passes.
        /// </summary>
        private static void RegenerateCache(IDataLayerContext context, ILogger logger, String cacheName, int cacheVersion, String fileDir)
        {
            DeleteCache(context, cacheName, fileDir);
            GenerateCacheConfigFile(context, logger, cacheName, cacheVersion);
        }

        /// <summary>
        /// Removes one json file with a fixed name, located through GetPathForCacheFile and not
        /// tied to the cache name.
        /// </summary>
        private static void DeleteOldMetadataFile(IDataLayerContext context, String fileDir)
        {
            var path = context.FileSystem.GetPathForCacheFile(null, "RevealCache", "json");
            NativeFileUtility.DeleteFile(path);
        }

        /// <summary>
        /// Deletes fileDir as a whole directory when it is given, then the database file and the
        /// config file for cacheName, then the fixed-name json file.
        /// </summary>
        private static void DeleteCache(IDataLayerContext context, String cacheName, String fileDir)
        {
            if (fileDir != null)
            {
                NativeFileUtility.DeleteDirectory(fileDir);
            }

            var dbPath = GetCacheDatabaseFilePath(cacheName, context);
            var configPath = GetCacheConfigFilePath(cacheName, context);

            NativeFileUtility.DeleteFile(dbPath);
            NativeFileUtility.DeleteFile(configPath);

            DeleteOldMetadataFile(context, fileDir);
        }

        private static Boolean GenerateCacheConfigFile(IDataLayerContext context, ILogger logger, String cacheName, int cacheVersion)
        {
            // The three entries stored here are exactly the ones ValidateCacheConfigFile checks.
            // The provider value depends on IsLegacyCacheEnabled.
            Dictionary<String, object> config = new Dictionary<string, object>() {
            {EngineConstants.CacheVersionKey, cacheVersion},
            {EngineConstants.CacheTypeKey, context.Settings.General.IsLegacyCacheEnabled ? EngineConstants.SQLiteCache : EngineConstants.MicrosoftSQLiteCache},
            {EngineConstants.IsCacheEncryptedKey, context.Settings.General.DbEncryptionEnabled} };

            String props = NativeDataLayerUtility.SerializeToJson(
                config,
                (error) => logger.Error("Error when serializing RevealCache.json: {}", error));
            // A serialization failure is logged by the callback and leaves no config file, so the
            // next startup finds none and regenerates again.
            if (props == null)
            {
                return false;
            }

            var configPath = GetCacheConfigFilePath(cacheName, context);
            return NativeFileUtility.SaveStringToFile(configPath, props);
        }

        /// <summary>
        /// Returns true only when the file exists, parses, and holds three matching values: a
        /// version equal to cacheVersion, a provider string equal to the one the current settings
        /// select, and an encryption flag equal to DbEncryptionEnabled. A missing key or any
        /// mismatch returns false. For example, turning encryption on while the file holds false
        /// makes this fail, so the encrypted setting starts with a fresh cache.
        /// </summary>
        private static Boolean ValidateCacheConfigFile(IDataLayerContext context, ILogger logger, String cacheName, int cacheVersion)
        {
            var configPath = GetCacheConfigFilePath(cacheName, context);

            if (!NativeFileUtility.FileExists(configPath))
            {
                return false;
            }

            String props = NativeFileUtility.ReadStringFromFile(configPath);
            if (props == null)
            {
                return false;
            }

            Dictionary<String, object> properties = NativeDataLayerUtility.DeserializeFromJson(
                props,
                (error) => logger.Error("Error when deserializing RevealCache.json: {}", error));
            if (properties == null)
            {
                logger.Error("Failed to parse the cache properties file.");
                return false;
            }

            if (!properties.ContainsKey(EngineConstants.CacheVersionKey))
            {
                logger.Error("No cache version specified in the cache properties file.");
                return false;
            }

            // The 0 passed as the default never equals cacheVersion 1, so a value that reads as 0
            // also counts as a mismatch.
            int cacheVersionInProps = NativeDataLayerUtility.ToInt(properties[EngineConstants.CacheVersionKey], 0);
            if (cacheVersionInProps != cacheVersion)
            {
                logger.Info("Cache version mismatch, got {} expected {}", cacheVersionInProps, cacheVersion);
                return false;
            }

            if (!properties.ContainsKey(EngineConstants.CacheTypeKey))
            {
                logger.Error("No cache type specified in the cache properties file.");
                return false;
            }

            // The stored value is converted with ToString and compared as a string against the
            // provider constant chosen by the current settings.
            if (!properties[EngineConstants.CacheTypeKey].ToString().Equals(context.Settings.General.IsLegacyCacheEnabled ? EngineConstants.SQLiteCache : EngineConstants.MicrosoftSQLiteCache))
            {
                logger.Info("Cache provider mismatch, got {} expected {}", properties[EngineConstants.CacheTypeKey], context.Settings.General.IsLegacyCacheEnabled ? EngineConstants.SQLiteCache : EngineConstants.MicrosoftSQLiteCache);
                return false;
            }

            if (!properties.ContainsKey(EngineConstants.IsCacheEncryptedKey))
            {
                logger.Error("No encryption setting specified in the cache properties file.");
                return false;
            }

            if (NativeDataLayerUtility.ToBoolean(properties[EngineConstants.IsCacheEncryptedKey]) != context.Settings.General.DbEncryptionEnabled)
            {
                logger.Info("Encryption setting mismatch, got {} expected {}", properties[EngineConstants.IsCacheEncryptedKey], context.Settings.General.DbEncryptionEnabled);
                return false;
            }


            return true;
        }
    }
}
