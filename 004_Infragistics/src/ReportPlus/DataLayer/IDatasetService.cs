/*
 * Creates data loaders and database-backed dataset storages for a user context, loads a dataset
 * from a path, and closes dataset connections by path or all at once.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Engine;

namespace Infragistics.ReportPlus.DataLayer {
    public interface IDatasetService {
        /// <summary>
        /// withStats and toBeCached are chosen per loader when it is created.
        /// </summary>
        IDataLoader GetNewDataLoader(bool withStats, bool toBeCached, IDataLayerUserContext userContext);
        IDataset LoadDataset(string path, DataLayerErrorBlock errorHandler);
        IDbDatasetStorage GetNewDatasetStorage(List<TableSchemaColumn> schema, bool toBeCached, IDataLayerUserContext userContext, DataLayerErrorBlock errorHandler);
        void CloseAllDatasetConnections();
        void Close(string path);
    }
}
