using System.IO;

namespace Infragistics.ReportPlus.DataLayer {
    /// <summary>
    /// Interface for a file system based storage.
    /// </summary>
    public interface IFileStorage {
        /// <summary>
        /// Saves file in category.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="fileName">The file name.</param>
        /// <param name="extension">The extension.</param>
        /// <param name="contentsStream">The contents as a stream.</param>
        /// <param name="handler">The success block.</param>
        /// <param name="errorHandler">The error block.</param>
        void SaveFile(string category, string fileName, string extension, Stream contentsStream, DataLayerSaveFileSuccessBlock handler, DataLayerErrorBlock errorHandler);   

        /// <summary>
        /// Opens a file by the file Id.
        /// </summary>
        /// <param name="fileId">The file Id.</param>
        /// <param name="handler">The success block.</param>
        /// <param name="errorHandler">The error block.</param>
        void OpenFile(string fileId, DataLayerCachedResourceSuccessBlock handler, DataLayerErrorBlock errorHandler);    

        /// <summary>
        /// Clears the files in the category.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="handler">The success block.</param>
        /// <param name="errorHandler">The error block.</param>
        void ClearCategory(string category, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);
    }
}
