/*
 * Creates and opens the SQLite-backed dataset storages and returns the loader used to fill them. A
 * new storage gets a fresh uuid-named file, placed in the dataset cache category when it is to be
 * cached and in the temp area otherwise, with limits taken from the user's settings. Opening an
 * existing file passes no schema, so the storage reads its field list from the file itself. Both
 * paths report failures through errorHandler and return null.
 */
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    public class DatasetService : IDatasetService
    {
        private readonly IDataLayerContext context;

        #region Constructors
        public DatasetService(IDataLayerContext ctx)
        {
            context = ctx;
        }

        #endregion

        #region Methods

        #region IDatasetService Members

        public IDataLoader GetNewDataLoader(bool withStats, bool toBeCached, IDataLayerUserContext userContext)
        {
            return new Infragistics.ReportPlus.DataLayer.Engine.Db.DbDataLoader(context, withStats, toBeCached, userContext);
        }

        public IDataset LoadDataset(string path, DataLayerErrorBlock errorHandler)
        {
            // A missing file is reported without attempting to open it.
            if (!NativeFileUtility.FileExists(path))
            {
                errorHandler(new ReportPlusError("Unable to load dataset. File doesn't exist."));
                return null;
            }
            try
            {
                return new Infragistics.ReportPlus.DataLayer.Engine.Db.DbDataset(SqliteDatasetStorage(path));
            }
            catch (Exception e)
            {
                logger.Error("Unable to load dataset from {} : {}", path, e);
                errorHandler(new ReportPlusError("Unable to load dataset."));
                return null;
            }
        }

        private static readonly ILogger logger = LoggerFactory.Instance.GetLogger("DatasetService");

        public IDbDatasetStorage GetNewDatasetStorage(List<TableSchemaColumn> schema, bool toBeCached, IDataLayerUserContext userContext, DataLayerErrorBlock errorHandler)
        {
            string path;
            if (toBeCached)
            {
                path = context.FileSystem.GetPathForDatasetCacheFile(EngineConstants.DatasetCacheCategory, NativeDataLayerUtility.NewUuid(), "sqlite");
            }
            else
            {
                path = context.FileSystem.GetPathForTempFile("dataset", NativeDataLayerUtility.NewUuid(), "sqlite");
            }

            try
            {
                // With no settings service or no settings for the user, every limit is null and
                // the storage loads without caps.
                var p = DataStorageParams(context.UserSettingsService?.GetUserSettings(userContext));
                return new SqliteDatasetStorage(context, schema, path, p);
            }
            catch (Exception e)
            {
                errorHandler(new ReportPlusError("Unable to create internal dataset: " + e.Message));
                logger.Error("Unable to get new dataset. Storage path: {}, exc: {}", path, e);
                return null;
            }
        }


        private DatasetStorageParams DataStorageParams(UserSettings userSettings)
        {
            return new DatasetStorageParams(
                maxInMemoryCells: userSettings?.MaxInMemoryCells,
                maxStorageCells: userSettings?.MaxStorageCells,
                maxTotalStringsSize: userSettings?.MaxTotalStringsSize,
                maxStringSize: userSettings?.MaxStringCellSize
            );
        }

        private IDbDatasetStorage SqliteDatasetStorage(string path)
        {
            // The null schema and null params make the storage open the file and load its
            // metadata, with no limits applied.
            return new SqliteDatasetStorage(context, path, null);
        }

        public void CloseAllDatasetConnections()
        {
            // Delegates to a static method on the SQLite storage type.
            Infragistics.ReportPlus.DataLayer.Engine.SqliteDatasetStorage.PrepareForCacheClear();
        }

        public void Close(string path)
        {
        }

        #endregion

        #endregion
    }
}
