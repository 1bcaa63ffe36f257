/*
 * Keeps serialized data blocks in a scratch file, each stored compressed. A Writer from GetWriter
 * collects bytes in memory, and its Close calls Write, which deflates them, appends them at the
 * end of the file and returns a Marker with the block's offset and compressed size. GetReader
 * later uses that marker to read the block back, inflate it and wrap it in a Reader. Close shuts
 * the stream and deletes the file when this instance created it by name.
 */
using System;
using System.IO;

namespace Infragistics.Documents.Reports.Utils
{
    public class FileBuffer
    {
    #region Private members:

        private string _fileName;
        private FileStream _stream;
        private FlateCompressor _compressor;

    #endregion // Private members.

    #region Constructor:
        /// <summary>
        /// The lock object is static, so every FileBuffer in the process runs its seek-then-read
        /// and seek-then-write pairs through one lock. The name constructor creates or truncates
        /// the file and opens it with no sharing.
        /// </summary>
        static object _syncObject = new object();public FileBuffer(string fileName)
        {
			// Validate parameters
            if (fileName == null)
                throw new ArgumentNullException("fileName");

            _fileName = fileName;
            _stream = new FileStream(_fileName, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
            _compressor = new FlateCompressor();
        }

        public FileBuffer(FileStream fs)
        {
            _stream = fs;
            // With a caller-supplied stream, _fileName stays null, so Close closes the stream but
            // deletes no file.
            _compressor = new FlateCompressor();
        }

    #endregion // Constructor.
    
    #region Methods:

        internal MemoryStream Read(IMarker marker)
        {
            // Accepts only Marker instances; any other IMarker implementation fails this cast.
            Marker _marker = (Marker)(marker);
            byte[] buffer = new byte[_marker.Size];
            lock (_syncObject)
            {
                _stream.Position = _marker.Position;
                _stream.Read(buffer, 0, buffer.Length);
            }

            MemoryStream ms = new MemoryStream(buffer);
            ms = FlateCompressor.Inflate(ms);
            ms.Position = 0;
            
            return ms;
        }

        internal IMarker Write(MemoryStream stream)
        {
            Marker result = null;
            
            lock (_syncObject)
            {
                // Deflate reads from the stream's current position, so rewinding makes it compress
                // everything the Writer wrote.
                stream.Position = 0;

                stream = _compressor.Deflate(stream);

                // Seeking to the end before taking the position makes the marker's offset the
                // start of the appended block.
                _stream.Position = _stream.Length;
                result = new Marker(this, _stream.Position, stream.Length);

                _stream.Write(stream.ToArray(), 0, (int)stream.Length);
            }

            return result;
        }

        public void Close()
        {
            if (_stream != null)
            {
                _stream.Close();
            }
            if (_fileName != null)
                System.IO.File.Delete(_fileName);
            _stream = null;
            _compressor = null;
        }

        public IReader GetReader(IMarker marker)
        {
            // Validate parameters
            if (marker == null)
                throw new ArgumentNullException("marker");

            return new Reader(this.Read(marker));
        }

        public IWriter GetWriter()
        {
            return new Writer(this);
        }
    #endregion // Methods.
    } // class FileBuffer
} // namespace Infragistics.Documents.Reports.Utils
