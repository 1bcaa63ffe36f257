using System;
using System.IO;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// A seekable view of the workbook stream of an .xls file: a seekable source is used as it is;
	/// a forward-only source is read into memory first (the records are read with seeks).
	/// </summary>
	internal sealed class SeekableBufferedStream : Stream
	{
		private readonly Stream _inner;

		public SeekableBufferedStream(Stream source)
		{
			if (source == null)
				throw new ArgumentNullException("source");

			if (source.CanSeek)
			{
				_inner = source;
			}
			else
			{
				MemoryStream buffer = new MemoryStream();
				source.CopyTo(buffer);
				buffer.Position = 0;
				_inner = buffer;
			}
		}

		public override bool CanRead { get { return _inner.CanRead; } }

		public override bool CanSeek { get { return true; } }

		public override bool CanWrite { get { return _inner.CanWrite; } }

		public override long Length { get { return _inner.Length; } }

		public override long Position
		{
			get { return _inner.Position; }
			set { _inner.Position = value; }
		}

		public override void Flush()
		{
			_inner.Flush();
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			return _inner.Read(buffer, offset, count);
		}

		public override int ReadByte()
		{
			return _inner.ReadByte();
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			return _inner.Seek(offset, origin);
		}

		public override void SetLength(long value)
		{
			_inner.SetLength(value);
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			_inner.Write(buffer, offset, count);
		}
	}
}
