/*
 * Reads big-endian integers and raw byte blocks from a stream, each read moving the stream's
 * position forward. Name, OS2 and Post read their tables through it in field order.
 */
using System.IO;

namespace Infragistics.Documents.Reports.TTF
{
	internal class Reader
	{
		private Stream _stream;
		
		public Reader(Stream stream)
		{
			_stream = stream;
		}
		
		public Stream Stream
		{
			get { return _stream; }
		}
		
		/// <summary>
		/// The block holds what a single Read call returned; Stream.Read may return fewer bytes
		/// than asked, leaving the rest zero.
		/// </summary>
		public byte[] ReadBlock(int size)
		{
			byte[] block = new byte[size];
			_stream.Read(block, 0, size);
			return block; 
		}

		public void ReadBlock(byte[] buffer, int size)
		{
			ReadBlock(buffer, 0, size);
		}
			
		public void ReadBlock(byte[] buffer, int offset, int size)
		{
			_stream.Read(buffer, offset, size);
		}
	
		/// <summary>
		/// Bytes combine most significant first, e.g. 00 01 02 03 gives 0x00010203.
		/// </summary>
		public int ReadInt()
		{
			int ch1 = _stream.ReadByte();
			int ch2 = _stream.ReadByte();
			int ch3 = _stream.ReadByte();
			int ch4 = _stream.ReadByte();
			ch1 <<= 24;
			ch2 <<= 16;
			ch3 <<= 8;
			return (ch1 | ch2 | ch3 | ch4);
		}
		
		/// <summary>
		/// Two bytes, high byte first, cut to 16 bits, so FF FE reads as -2.
		/// </summary>
		public short ReadShort()
		{
			int ch1 = _stream.ReadByte();
			int ch2 = _stream.ReadByte();
			ch1 <<= 8;
			return (short)(ch1 | ch2);
		}
	
		public uint ReadUInt()
		{
			int ch1 = _stream.ReadByte();
			int ch2 = _stream.ReadByte();
			int ch3 = _stream.ReadByte();
			int ch4 = _stream.ReadByte();
			ch1 <<= 24;
			ch2 <<= 16;
			ch3 <<= 8;
			return (uint)(ch1 | ch2 | ch3 | ch4);
		}
		
		public ushort ReadUShort()
		{
			int ch1 = _stream.ReadByte();
			int ch2 = _stream.ReadByte();
			ch1 <<= 8;
			return (ushort)(ch1 | ch2);
		}
		
	}
}
