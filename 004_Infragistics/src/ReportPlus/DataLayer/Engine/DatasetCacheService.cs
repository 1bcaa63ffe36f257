/*
 * Implements the dataset cache on top of CacheServiceBase, with an in-memory object store in front
 * of file-backed entries indexed in a database under `_dbLock`. AddDataset sends in-memory
 * datasets to the object store first, then writes them to a new sqlite file and records that path.
 * Other datasets record their existing file path directly. GetCachedDataset checks memory first
 * and only then looks up and loads the file, so a memory hit never touches the database.
 * ClearCache runs memory, then file system, then database clearing in that order, and keeps going
 * after a failed step. The file also holds the field, metadata and storage-limit types that
 * describe datasets.
 */
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine.Db;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// Cache entries stored through StoreData here are plain file paths, which is why
    /// FilePathFromCacheEntry only casts the entry to a string.
    /// </summary>
    public class DatasetCacheService : CacheServiceBase, IDatasetCacheService
    {

        /// <summary>
        /// Front-tier store for datasets that report IsMemoryDataset; it is consulted before the
        /// database on every lookup.
        /// </summary>
        private readonly IObjectCacheStorage inMemoryStorage;
        public DatasetCacheService(IDataLayerContext ctx, IObjectCacheStorage objectCacheStorage) : base(ctx, EngineConstants.DatasetCacheCategory)
        {
            inMemoryStorage = objectCacheStorage;
        }

        /// <summary>
        /// Cleans up writes that never finished: each ".tmp" file in FileDir is deleted together
        /// with the file it would have become. For example, "x.sqlite.tmp" also removes "x.sqlite"
        /// if it exists. A failed delete is logged and the loop continues.
        /// </summary>
        public void initialize()
        {
            var toDelete = new CPList();
            NativeFileUtility.EnumerateFiles(this.FileDir, "tmp", new StringBlock((filePath) =>
            {
                toDelete.Add(filePath);
                // Drops the ".tmp" suffix to get the completed file's name; the completed file is
                // deleted too because its contents cannot be trusted once its temp twin is still
                // present.
                var finalPath = CPStringUtility.Substring(filePath, 0, filePath.Length - ".tmp".Length);
                if (NativeFileUtility.FileExists(finalPath))
                {
                    toDelete.Add(finalPath);
                }
            }));
            if (toDelete.Count > 0)
            {
                // If we have some files to remove, this is an indicator that
                // the system quit unexpectedly.
                this.logger.Info("[cache] will remove {} leftover files (system may have quit unexpectedly)", toDelete.Count);
                for (var i = 0; i < toDelete.Count; i++)
                {
                    string path = (string)toDelete[i];
                    if (!NativeFileUtility.DeleteFile(path))
                    {
                        this.logger.Error("[cache] could not delete leftover file {}", path);
                    }
                }
            }
        }

        protected override string FileDir { get { return this.context.FileSystem.GetPathForDatasetCacheFile(this._cacheCategory, null, null);  }  }
	    protected override long CacheSizeLimit { get { return this.context.Settings.General.DatasetCacheSizeLimit; } }
	    protected override long CacheMinAge { get { return this.context.Settings.General.DatasetCacheMinAge; } }

        /// <summary>
        /// Sets CacheKey on the dataset before storing it, so both branches hand back a dataset
        /// already tagged with its key. The success handler runs only after the database entry is
        /// written.
        /// </summary>
        public void AddDataset(string cacheKey, IDataset dataset, DataLayerCachedTransformDatasetSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            dataset.CacheKey = cacheKey;

            if (dataset.IsMemoryDataset())
            {
                this.inMemoryStorage.StoreObject(cacheKey, dataset, () => {
                    // A fresh UUID gives every persisted copy its own sqlite file, so re-adding
                    // the same key never overwrites a file that another entry may still reference.
                    var path = this.context.FileSystem.GetPathForDatasetCacheFile(EngineConstants.DatasetCacheCategory, NativeDataLayerUtility.NewUuid(), "sqlite");
                    ((IInMemoryDataset)dataset).SaveInFile(this.context, path, () =>
                    {
                        this.StoreData(cacheKey, path, () =>
                        {
                            handler(new TransformDataset(dataset, null));
                        }, errorHandler);
                    }, errorHandler);
                }, errorHandler);
            }
            else
            {
                // Anything that is not an in-memory dataset is treated as file-backed, and its
                // current file path is what gets recorded.
                var dbDataset = (IDbDataset)dataset;
                this.StoreData(cacheKey, dbDataset.GetFilePath(), () =>
                {
                    // KeepData is called only after the entry is stored; if StoreData fails, it is
                    // never reached.
                    dbDataset.KeepData();
                    handler(new TransformDataset(dataset, null));
                }, errorHandler);
            }
        }

        /// <summary>
        /// Passes null to the handler on a miss, whether no entry exists or the file fails to load;
        /// load failures are logged, not reported to errorHandler. Only database lookup errors
        /// reach errorHandler. The fetch-time metric is recorded only on the database path, not on
        /// a memory hit.
        /// </summary>
        public void GetCachedDataset(string cacheKey, DateTime? notOlderThan, RequestExecutionInformation executionInfo, DataLayerCachedTransformDatasetSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            var startTime = NativeDataLayerUtility.GetCurrentTime();
            this.inMemoryStorage.GetCachedObject(cacheKey, notOlderThan, data => {
                if (data != null)
                {
                    executionInfo.DatasetCacheHit = true;
                    executionInfo.DatasetLoadedFromMemory = true;
                    ((IDataset)data).CacheKey = cacheKey;
                    handler(new TransformDataset((IDataset) data, null));
                }
                else
                {
                    ReportPlusError error = null;
                    TransformDataset cachedData = null;
                    // The database callbacks write into the captured locals `error` and
                    // `cachedData`, and the handlers are invoked only after the lock is released.
                    NativeDataLayerUtility.Lock(_dbLock, () =>
                    {
                        this.GetDbStorage().GetCachedData(cacheKey, notOlderThan, (path) => {

                            if (path != null)
                            {
                                IDataset dataset = this.context.Dataset.LoadDataset(path, (e) => {
                                    this.logger.Error("Failed to load cache dataset: {}", e);
                                });

                                if (dataset != null)
                                {
                                    this.logger.Debug("Loaded cached dataset with path: {}", path);

                                    executionInfo.DatasetCacheHit = true;
                                    executionInfo.DatasetLoadedFromMemory = false;

                                    dataset.CacheKey = cacheKey;

                                    // return the new dataset
                                    cachedData = new TransformDataset(dataset, null);
                                }
                            }
                        }, (e) =>
                        {
                            error = e;
                        });
                    });
                    if (error != null)
                    {
                        errorHandler(error);
                    }
                    else
                    {
                        executionInfo.AddMetric("DatasetCacheFetch", NativeDataLayerUtility.GetElapsedMilliseconds(startTime));
                        handler(cachedData);
                    }

                }
            }, errorHandler);
        }

        /// <summary>
        /// Each failing step stores its error in lastError and still calls the next step, so the
        /// database is cleared even when memory or file clearing fails. Because a later success
        /// does not reset lastError, an error from any step ends in errorHandler, and handler runs
        /// only if all three steps succeed.
        /// </summary>
        public void ClearCache(DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            ReportPlusError lastError = null;
            var dbClear = new DataLayerSuccessBlock(() =>
            {
                NativeDataLayerUtility.Lock(_dbLock, () => {
                    ICacheStorage dbStorage = GetDbStorage();
                    dbStorage.ClearCache(() => { }, (e) => { lastError = e; });
                });
                if (lastError != null) { errorHandler(lastError); }
                else { handler(); }
            });
            var dbErrorHandler = new DataLayerErrorBlock((ReportPlusError error) =>
            {
                lastError = error;
                dbClear();
            });        
            var fsClear = new DataLayerSuccessBlock(() =>
            {
                // Dataset connections are closed before their files are deleted from the cache
                // category.
                context.Dataset.CloseAllDatasetConnections();
                context.FileSystem.ClearCacheCategory(EngineConstants.DatasetCacheCategory, dbClear, dbErrorHandler);
            });
            var memErrorhandler = new DataLayerErrorBlock((ReportPlusError error) =>
            {
                lastError = error;
                fsClear();
            });
            this.inMemoryStorage.ClearCache(fsClear, memErrorhandler);
        }

        /// <summary>
        /// Clears only the in-memory tier; files and database entries stay in place.
        /// </summary>
        public void ClearMemoryCache(DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            this.inMemoryStorage.ClearCache(handler, errorHandler);
        }

        /// <summary>
        /// Closes the dataset opened from this path; the download cache's version of this hook does
        /// nothing.
        /// </summary>
        protected override void WillRemoveFile(string path)
        {
            this.context.Dataset.Close(path);
        }

        protected override string FilePathFromCacheEntry(object entry)
        {
            return (string)entry;
        }
    }


    /// <summary>
    /// Describes one column. Name and Type are fixed at construction, and the remaining properties
    /// can be set afterwards.
    /// </summary>
    public class DatasetField
    {
        public DashboardDataType Type { get; private set; }
        public string Name { get; private set; }
        public string Label { get; set; }
        public string DateFormat { get; set; }
        public string Expression { get; set; }
        public bool PrimaryKey { get; set; }

  	    public DatasetField(string fieldName, DashboardDataType fieldType)
        {
            this.Name = fieldName;
            this.Type = fieldType;
        }
    }

    public class DatasetMetadata
    {
        public List<DatasetField> Fields { get; private set; }
        public string TableName { get; private set; }

        /// <summary>
        /// Uses "dataset" as the table name when none is given.
        /// </summary>
        public DatasetMetadata() : this("dataset")
  	    {
	    }

        public DatasetMetadata(string table)
        {
            this.TableName = table;
            this.Fields = new List<DatasetField>();
        }

        public void AddField(DatasetField field)
        {
            this.Fields.Add(field);
        }

        /// <summary>
        /// Matches names with case-sensitive string equality and returns the first match; returns
        /// null when no field has the name.
        /// </summary>
        public DatasetField GetFieldWithName(string fieldName)
        {
            foreach (DatasetField field in this.Fields)
	        {
		        if (field.Name == fieldName) {
                    return field;
                }
	        }
            return null;
        }

        /// <summary>
        /// Copies only Name, Type and Label into each column; DateFormat, Expression and PrimaryKey
        /// are not carried over. An empty list yields an empty schema.
        /// </summary>
        public static List<TableSchemaColumn> GetSchemaFromDatasetFields(List<DatasetField> fields)
        {
            List<TableSchemaColumn> result = new List<TableSchemaColumn>();
            foreach (DatasetField field in fields)
            {
                TableSchemaColumn column = new TableSchemaColumn();
                column.Name = field.Name;
                column.Type = field.Type;
                column.Label = field.Label;
                result.Add(column);
            }
            return result;
        }
    }

    /// <summary>
    /// Holds four optional size limits exactly as passed in; any of them may be null.
    /// </summary>
    public class DatasetStorageParams
    {
        public DatasetStorageParams(long? maxInMemoryCells, long? maxStorageCells, long? maxTotalStringsSize, int? maxStringSize)
        {
            this.MaxInMemoryCells = maxInMemoryCells;
            this.MaxStorageCells = maxStorageCells;
            this.MaxTotalStringsSize = maxTotalStringsSize;
            this.MaxStringSize = maxStringSize;
        }

        public long? MaxInMemoryCells { get; private set; }
        public long? MaxStorageCells { get; private set; }
        public long? MaxTotalStringsSize { get; private set; }
        public int? MaxStringSize { get; private set; }
    }

}
