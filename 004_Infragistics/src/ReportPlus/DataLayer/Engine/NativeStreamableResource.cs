/*
 * Holds a readable stream that either comes from a file path or is supplied directly, and releases
 * it in Finish. The path-based Create opens the file read-only, and if that fails it reports
 * through the error block and returns null. Finish disposes the stream and, if asked to, deletes
 * the file, logging any failure instead of throwing.
 */
using System;
using System.IO;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    public class NativeStreamableResource
    {
        private static readonly ILogger Logger = LoggerFactory.Instance.GetLogger(nameof(NativeStreamableResource));

        private readonly string _filePath;
        private readonly bool _deleteFileOnFinish;
        private Stream _stream;
        
        public Stream Stream         => _stream;

        public string FilePath => _filePath;

        /// <summary>
        /// The stream stays null until Open succeeds.
        /// </summary>
        protected NativeStreamableResource(string filePath, bool deleteFileOnFinish)
        {
            _filePath = filePath;
            _deleteFileOnFinish = deleteFileOnFinish;
        }

        /// <summary>
        /// Here the path is null and deletion is off, so Finish only disposes the stream.
        /// </summary>
        protected NativeStreamableResource( Stream stream)
        {
            _stream = stream;
        }

        protected bool Open(DataLayerErrorBlock errorHandler)
        {
            try
            {
                // Opens an existing file for reading only; a missing file throws and is reported
                // below.
                _stream = new FileStream(_filePath, FileMode.Open, FileAccess.Read);
                return true;
            }
            catch (Exception ex)
            {
                var rpError = ReportPlusError.CreateError(ex);
                Logger.Info("Open file to load resource failed: {}", rpError);
                errorHandler.Invoke(rpError);
                return false;
            }
        }
        
        /// <summary>
        /// Safe to call when no stream was opened. If Dispose throws, the deletion is skipped and
        /// only a log entry is written.
        /// </summary>
        public void Finish()
        {
            try
            {
                if( _stream  != null)
                    _stream.Dispose();
                if (_deleteFileOnFinish && File.Exists(_filePath))
                {
                    File.Delete(_filePath);
                }
            }
            catch (Exception ex)
            {
                Logger.Info("Delete file failed: {}", ReportPlusError.CreateError(ex));
                // can fail silently
            }
        }

        public static NativeStreamableResource Create(string filePath, bool deleteFileOnFinish, DataLayerErrorBlock errorHandler)
        {
            var resource = new NativeStreamableResource(filePath, deleteFileOnFinish);
            // Callers must check for null, which means the error block has already been called.
            return resource.Open(errorHandler) ? resource : null;
        }

        public static NativeStreamableResource Create(Stream stream)
        {
            return new NativeStreamableResource(stream);
        }
    }
}
