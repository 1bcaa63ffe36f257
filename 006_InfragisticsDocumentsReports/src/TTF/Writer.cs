/*
 * Writes byte blocks and big-endian unsigned integers to a stream, in the same byte order Reader
 * expects.
 */
using System.IO;

namespace Infragistics.Documents.Reports.TTF
{
	internal class Writer
	{
		private Stream _stream;
		
		public Writer(Stream stream)
		{
			_stream = stream;
		}
		
		public void WriteBlock(byte[] buffer)
		{
			_stream.Write(buffer, 0, buffer.Length);
		}

		/// <summary>
		/// Bytes go out most significant first, e.g. 0x01020304 writes 01 02 03 04.
		/// </summary>
		public void WriteUInt(uint value)
		{
			byte byte1 = (byte)(value >> 24);
			byte byte2 = (byte)(value >> 16);
			byte byte3 = (byte)(value >> 8);
			byte byte4 = (byte)value;
			_stream.WriteByte(byte1);
			_stream.WriteByte(byte2);
			_stream.WriteByte(byte3);
			_stream.WriteByte(byte4);
		}
		
		public void WriteUShort(ushort value)
		{
			byte byte1 = (byte)(value >> 8);
			byte byte2 = (byte)(value);
			_stream.WriteByte(byte1);
			_stream.WriteByte(byte2);
		}
		
	}
}
