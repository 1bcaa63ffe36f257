using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer {
    /// <summary>
    /// Service that allows access to all the data for the data source contained in one or more items of a dashboard.
    /// </summary>
    public interface IInMemoryDataService {
        /// <summary>
        /// This function will return an iterator per given data source.
        /// This iterator will iterate over the values of a data source returning an array with one value per item in the schema.

        /// The values returned are the original, unformatted values from the back-end.
        /// </summary>
        /// <param name="context">Data Layer context instance.</param>
        /// <param name="userContext">Data layer user context instance.</param>
        /// <param name="ds">Data source for which the iterator will be created.</param>
        /// <param name="dsItem">Item inside of the data source.</param>
        /// <param name="handler">Success handler. Block will return an iterator object as result.</param>
        /// <param name="errorHandler">Error handler.</param>
        /// <returns></returns>
        TaskHandle GetDataIterator(IDataLayerContext context, IDataLayerUserContext userContext, BaseDataSource ds, BaseDataSourceItem dsItem, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler);
        /// <summary>
        /// This function will return the schema of the data in the data source as a list of metadata information.
        /// </summary>
        /// <param name="context">Data Layer context instance.</param>
        /// <param name="userContext">Data layer user context instance.</param>
        /// <param name="ds">Data source for which the schema would be calculated.</param>
        /// <param name="dsItem">Item inside of the data source.</param>
        /// <param name="handler">Success handler.</param>
        /// <param name="errorHandler">Error handler.</param>
        /// <returns></returns>
        TaskHandle GetSchema(IDataLayerContext context,  IDataLayerUserContext userContext, BaseDataSource ds, BaseDataSourceItem dsItem, DataLayerSchemaSuccessBlock handler, DataLayerErrorBlock errorHandler);
    }
}
