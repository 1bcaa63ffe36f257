namespace Infragistics.ReportPlus.DataLayer {
    /// <summary>
    /// Loads a JSON tree lazily: the root first, then the children of a node on request.
    /// </summary>
    public interface IJSONProvider {
        /// <summary>
        /// Gets the first level node children.
        /// </summary>
        /// <param name="context">Data Layer context instance.</param>
        /// <param name="request">The request message with a dictionary of values</param>
        /// <param name="handler">Success handler.</param>
        /// <param name="errorHandler">Error handler.</param>
        /// <returns></returns>
        Api.TaskHandle GetJSONRootNode(IDataLayerContext context, LoadJSONNodesRequest request, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler);
        /// <summary>
        /// Gets the node children from the server id specified in the parameter id
        /// </summary>
        /// <param name="context">Data Layer context instance.</param>
        /// <param name="request">The request message with a dictionary of values</param>
        /// <param name="handler">Success handler.</param>
        /// <param name="errorHandler">Error handler.</param>
        /// <returns></returns>
        Api.TaskHandle LoadJSONChildNodes(IDataLayerContext context, LoadJSONNodesRequest request, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler);
    }
}
