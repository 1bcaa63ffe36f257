/*
 * Dataset backed by a database file that hands out its query generator and file path. It runs
 * IQuery objects three ways: into a transform dataset, into an in-memory table capped by maxRows,
 * or into an IDataLoader.
 */
namespace Infragistics.ReportPlus.DataLayer {
    public interface IDbDataset: IDataset {
        IQueryGenerator GetQueryGenerator();
        string GetFilePath();
        void RunQuery(IDataLayerContext context, IDataLayerRequestContext requestContext, IQuery query, DataLayerTransformDatasetSuccessBlock handler, DataLayerErrorBlock errorHandler);
        void RunTabularDataQuery(IDataLayerContext context, IDataLayerRequestContext requestContext, IQuery query, int maxRows, DataLayerInMemoryTableSuccessBlock handler, DataLayerErrorBlock errorHandler);
        /// <summary>
        /// Only this runner takes a CPDictionary of parameters alongside the query.
        /// </summary>
        void RunLoaderQuery(IDataLayerContext context, IDataLayerRequestContext requestContext, IQuery query, CPDictionary parameters, IDataLoader loader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);
        void KeepData();
    }
}
