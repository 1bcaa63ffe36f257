using Newtonsoft.Json.Linq;
using System;


namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// Represents a search to run on the server
    /// The object holds the information returned from the delegate
    /// </summary>
    public class XmlaSearchRequest
    {
        /// <summary>
        /// Every Execute call runs this same block; the request holds no result itself.
        /// </summary>
        private DataLayerAsyncRequestBlock _block;

        public XmlaSearchRequest(DataLayerAsyncRequestBlock block)
        {
            _block = block;
        }

        /// <summary>
        /// Executes a search based on member text
        /// </summary>
        /// <param name="param">Object with the member to search plus optional search text</param>
        /// <param name="handler">Success handle block</param>
        /// <param name="errorHandler">Error handler block</param>
        public void Execute(object param, DataLayerBlock handler, DataLayerErrorBlock errorHandler)
        {
            // The delegate's result object is dropped, so the success handler receives nothing;
            // errors go straight to errorHandler without wrapping.
            _block(param, (object o) =>
            {
                handler();
            }, errorHandler);
        }
    }
}
