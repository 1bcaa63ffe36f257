/*
 * Produces and reads zlib-format data on top of DeflateStream, which emits only raw deflate.
 * Deflate wraps the compressed bytes in a two-byte header and a trailing big-endian Adler-32
 * checksum of the uncompressed data, which the nested Checksum class computes. Inflate skips the
 * header and decompresses the deflate data that follows. FileBuffer calls Deflate when it appends
 * a block and Inflate when it reads one back.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace Infragistics.Documents.Reports.Utils
{
    class FlateCompressor
    {
    #region Private members:

        private Checksum _checksum;

    #endregion // Private members.

    #region Constructor:

        public FlateCompressor()
        {
            _checksum = new Checksum();
        }

    #endregion // Constructor.

    #region Methods:

        public MemoryStream Deflate(Stream stream)
        {
            // Validating Parameters
            if (stream == null)
                throw new ArgumentNullException("stream");

            MemoryStream ms = new MemoryStream();
            this.Deflate(stream, ms);

            return ms;
        }

        /// <summary>
        /// Reads input.Length bytes from the input's current position in one call, so the caller
        /// positions the stream first. The checksum is taken over these uncompressed bytes.
        /// </summary>
        public void Deflate(Stream input, Stream output)
        {
            // Validating Parameters
            if (input == null)
                throw new ArgumentNullException("input");

            if (output == null)
                throw new ArgumentNullException("output");

            MemoryStream ms = new MemoryStream();

            byte[] buffer = new byte[(int)input.Length];

            // Disposing the DeflateStream flushes its final block into ms, so ms.ToArray must come
            // after this using block.
            using (DeflateStream ds = new DeflateStream(ms, CompressionMode.Compress))
            {
                input.Read(buffer, 0, buffer.Length);
                ds.Write(buffer, 0, buffer.Length);
            }
            
            _checksum.Reset();
            _checksum.Update(buffer, 0, buffer.Length);

            buffer = ms.ToArray();

            // zlib header: deflate with 4K window (0x48), compression level code 2 (0x89)
            WriteShort(output, 0x48 << 8 | 0x89);
            output.Write(buffer, 0, buffer.Length);
            // Adler-32 trailer, high 16 bits first, as zlib stores it big-endian.
            WriteShort(output, (short)(_checksum.Value >> 16));
            WriteShort(output, (short)(_checksum.Value & 0xffff));
        }

        public static MemoryStream Inflate(Stream stream)
        {
            // Validating Parameters
            if (stream == null)
                throw new ArgumentNullException("stream");

            MemoryStream ms = new MemoryStream();
            Inflate(stream, ms);

            return ms;
        }

        public static void Inflate(Stream input, Stream output)
        {
            // Validating Parameters
            if (input == null)
                throw new ArgumentNullException("input");

            if (output == null)
                throw new ArgumentNullException("output"); 

            // Skips the two-byte zlib header, so the input must be seekable. DeflateStream then
            // decodes the raw deflate data up to its final block.
            input.Position = 2;

            byte[] buffer = new byte[1000];
            using (DeflateStream ds = new DeflateStream(input, CompressionMode.Decompress))
            {
                int bytesRead;
                // Copies in 1000-byte chunks until Read returns 0 at the end of the compressed
                // data.
                do
                {
                    bytesRead = ds.Read(buffer, 0, buffer.Length);
                    output.Write(buffer, 0, bytesRead);
                } while (bytesRead > 0);
            }
        }

        /// <summary>
        /// Big-endian, high byte first.
        /// </summary>
        private static void WriteShort(Stream stream, short value)
        {
            byte high = (byte)(value >> 8);
            byte low  = (byte)(value >> 0);

            stream.WriteByte(high);
            stream.WriteByte(low);
        }

    #endregion // Methods.
 
        /// <summary>
        /// Adler-32: s1 is 1 plus the sum of all bytes and s2 is the sum of every running s1, both
        /// modulo 65521, packed as s2 &lt;&lt; 16 | s1. For the single byte 97, s1 = 98 and s2 =
        /// 98, giving 0x00620062.
        /// </summary>
        class Checksum
        {
        #region Private members:

            /// <summary>
            /// (1 &lt;&lt; 16) - 15 = 65521, the largest prime below 65536.
            /// </summary>
            private static uint _base = (1 << 16) - 15;
            private uint       _value;

        #endregion // Private members.

        #region Constructor:

            public Checksum()
            {
                _value = 1;
            }

        #endregion // Constructor.

        #region Properties:

            public uint Value
            {
                get
                {
                    return _value;
                }
            }

        #endregion // Properties.

        #region Methods:

            public void Reset()
            {
                _value = 1;
            }

            public void Update(byte[] buffer, int offset, int size)
            {
                uint s1 = (_value & 0xffff);
                uint s2 = (_value >> 16);

                while (size > 0)
                {
                    // Reducing after at most 3800 bytes keeps s2 from overflowing 32 bits before
                    // the modulo; the chunking does not change the result.
                    int count = 3800;
                    if (count > size)
                        count = size;

                    size -= count;
                    while (--count >= 0)
                    {
                        s1 += (uint)(buffer[offset++] & 0xff);
                        s2 += s1;
                    }

                    s1 %= _base;
                    s2 %= _base;
                }

                _value = (s2 << 16 | s1);
            }
            #endregion // Methods.
        } // class Checksum
    } // class FlateCompressor
} // namespace Infragistics.Documents.Reports.Utils
