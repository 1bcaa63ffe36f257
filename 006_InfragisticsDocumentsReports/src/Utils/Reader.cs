/*
 * Reads typed values back from an inflated block in the byte layout Writer produces: big-endian
 * shorts, chars and ints, one byte per boolean, and floats in BitConverter's native order. Reads
 * run sequentially from the stream's position, which FileBuffer.Read rewinds to 0, so values must
 * be read in the same order and types they were written.
 */
using System;
using System.IO;

namespace Infragistics.Documents.Reports.Utils
{
    class Reader : IReader
    {
    #region Private members:

        private System.IO.MemoryStream _stream;

    #endregion // Private members.

    #region Constructor:

        public Reader(System.IO.MemoryStream stream)
        {
            _stream = stream;
        }

    #endregion // Constructor;

    #region Methods:

        /// <summary>
        /// Only drops the stream reference; any read after Close throws NullReferenceException.
        /// </summary>
        public void Close()
        {
            _stream = null;
        }

        /// <summary>
        /// If fewer than size bytes remain, the unread tail of the returned array stays zero.
        /// </summary>
        public byte[] ReadBlock(int size)
        {
            byte[] result = new byte[size];
            _stream.Read(result, 0, size);
            return result;
        }

        public void ReadBlock(byte[] buffer)
        {
            this.ReadBlock(buffer, 0, buffer.Length);
        }

        public void ReadBlock(byte[] buffer, int size)
        {
            this.ReadBlock(buffer, 0, size);
        }

        public void ReadBlock(byte[] buffer, int offset, int size)
        {
            _stream.Read(buffer, offset, size);
        }

        public bool ReadBoolean()
        {
            // Only a 1 byte means true; 0 and the end-of-stream value -1 both give false.
            int code = _stream.ReadByte();
            if (code == 1) return true;
            return false;
        }

        public int ReadByte()
        {
            return _stream.ReadByte();
        }

        public char ReadChar()
        {
            int high = _stream.ReadByte();
            int low = _stream.ReadByte();

            high <<= 8;
            return (char)(high | low);
        }

        public float ReadFloat()
        {
            byte[] tmp = new byte[4];
            tmp[0] = (byte)ReadByte();
            tmp[1] = (byte)ReadByte();
            tmp[2] = (byte)ReadByte();
            tmp[3] = (byte)ReadByte();
            // BitConverter uses the machine's byte order, matching Writer.WriteFloat on the same
            // platform.
            return BitConverter.ToSingle(tmp, 0);
        }

        /// <summary>
        /// Big-endian, so bytes 00 00 01 02 give 258.
        /// </summary>
        public int ReadInt()
        {
            int b4 = _stream.ReadByte();
            int b3 = _stream.ReadByte();
            int b2 = _stream.ReadByte();
            int b1 = _stream.ReadByte();

            b4 <<= 24;
            b3 <<= 16;
            b2 <<= 8;
            return b4 | b3 | b2 | b1;
        }

        public short ReadShort()
        {
            int high = _stream.ReadByte();
            int low = _stream.ReadByte();

            high <<= 8;
            return (short)(high | low);
        }

    #endregion // Methods
    } // class Reader
} // namespace Infragistics.Documents.Reports.Utils
