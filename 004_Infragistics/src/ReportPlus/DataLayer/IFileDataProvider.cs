using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer {
    /// <summary>
    /// This is the interface that file data providers must implement.
    /// </summary>
    public interface IFileDataProvider: ITableDataProvider {
        /// <summary>
        /// This function must return the list of content types supported by this provider.
        /// </summary>
        /// <returns>List of content types supported by this provider.</returns>
        List<String> GetSupportedContentTypes();
    }
}
