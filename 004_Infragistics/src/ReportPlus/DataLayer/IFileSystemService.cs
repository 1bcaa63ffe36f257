namespace Infragistics.ReportPlus.DataLayer {
    /// <summary>
    /// Interface for file system storage service.
    /// </summary>
    public interface IFileSystemService {
        /// <summary>
        /// Gets the cached file storage for the current workbook.
        /// </summary>
        /// <value>
        /// The cache file storage.
        /// </value>
        IFileStorage CacheFileStorage { get; }
        /// <summary>
        /// Gets the path for cache file.
        /// </summary>
        /// <param name="category">The cache category.</param>
        /// <param name="name">The name of the cache file.</param>
        /// <param name="extension">The extension of the cache file.</param>
        /// <returns></returns>
        string GetPathForCacheFile(string category, string name, string extension);                // returns path to store cached files with current user information
        /// <summary>
        /// Gets the path for dataset cache file.
        /// </summary>
        /// <param name="category">The cache category.</param>
        /// <param name="name">The name of the cache file.</param>
        /// <param name="extension">The extension of the cache file.</param>
        /// <returns></returns>
        string GetPathForDatasetCacheFile(string category, string name, string extension);         // returns path to store cached data set with current user information
        /// <summary>
        /// Gets the path for temporary file.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="name">The name.</param>
        /// <param name="extension">The extension.</param>
        /// <returns></returns>
        string GetPathForTempFile(string category, string name, string extension);                 // returns path to store temporary files with current user information. Every temp file should have its own unique name
        /// <summary>
        /// Gets the temporary directory for the service.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        string GetPathForTempDir(string category, string name);                                    // returns path to store temporary files with current user information. Every temp directory should have its own unique name
        /// <summary>
        /// Clears every cached file under one category and reports through the blocks.
        /// </summary>
        void ClearCacheCategory(string category, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);
    }
}
