/*
 * Collects typed values in an in-memory stream. On Close it hands them to FileBuffer.Write, which
 * compresses and appends them and returns the IMarker needed to read them back through GetReader.
 * Multi-byte integers and chars are written big-endian to match Reader.
 */
using System;
using System.IO;

namespace Infragistics.Documents.Reports.Utils
{
    class Writer : IWriter
    {
    #region Private members:

        private FileBuffer _fb;
        private System.IO.MemoryStream _stream;

    #endregion // Private members.

    #region Constructor:

        public Writer(FileBuffer fb)
        {
            _fb = fb;
            _stream = new System.IO.MemoryStream();
        }

    #endregion // Constructor.
    
    #region Methods:

        /// <summary>
        /// Close must come last: it clears the stream reference, so any write afterwards throws
        /// NullReferenceException.
        /// </summary>
        public IMarker Close()
        {
            IMarker result = _fb.Write(_stream);
            _stream = null;
            return result;
        }

        public void WriteBlock(byte[] buffer)
        {
            _stream.Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Writes the first size bytes of buffer.
        /// </summary>
        public void WriteBlock(byte[] buffer, int size)
        {
            _stream.Write(buffer, 0, size);
        }

        public void WriteBlock(byte[] buffer, int offset, int size)
        {
            _stream.Write(buffer, offset, size);
        }

        public void WriteBoolean(bool value)
        {
            if (value)
                _stream.WriteByte(1);
            else
                _stream.WriteByte(0);
        }

        public void WriteByte(byte b)
        {
            _stream.WriteByte(b);
        }

        /// <summary>
        /// High byte first, so 'A' (0x0041) is written as 00 41.
        /// </summary>
        public void WriteChar(char value)
        {
            byte high = (byte)(value >> 8);
            byte low  = (byte)(value >> 0);

            _stream.WriteByte(high);
            _stream.WriteByte(low);
        }

        /// <summary>
        /// Uses native byte order from BitConverter; Reader.ReadFloat reverses it with BitConverter
        /// as well.
        /// </summary>
        public void WriteFloat(float value)
        {
            byte[] data = BitConverter.GetBytes(value);
            _stream.Write(data, 0, 4);
        }

        /// <summary>
        /// Big-endian, so 258 is written as 00 00 01 02.
        /// </summary>
        public void WriteInt(int value)
        {
            byte b4 = (byte)(value >> 24);
            byte b3 = (byte)(value >> 16);
            byte b2 = (byte)(value >> 8);
            byte b1 = (byte)(value >> 0);

            _stream.WriteByte(b4);
            _stream.WriteByte(b3);
            _stream.WriteByte(b2);
            _stream.WriteByte(b1);
        }

        public void WriteShort(short value)
        {
            byte high = (byte)(value >> 8);
            byte low  = (byte)(value >> 0);

            _stream.WriteByte(high);
            _stream.WriteByte(low);
        }
        #endregion // Methods.
    } // class Writer
} // namespace Infragistics.Documents.Reports.Utils
