/*
 * Joins a list of streams into one forward-only read. Read drains the current stream, and when
 * that stream returns zero it disposes it and advances _index. Finished streams are disposed as
 * they run out, and Dispose releases the rest from _index onward.
 */
using System;
using System.IO;

namespace Infragistics
{
	/// <summary>
	/// Read-only stream that reads the given streams one after the other, as one body.
	/// </summary>
	public class StreamSequence : Stream
	{
		private readonly CPList _streams;
		private int _index;

		public StreamSequence(CPList streams)
		{
			_streams = streams;
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			while (_index < _streams.Count)
			{
				int read = ((Stream)_streams[_index]).Read(buffer, offset, count);
				// A positive read is returned as it is, so a caller can get fewer bytes than count
				// even when later streams still hold data. One call never spans two streams.
				if (read > 0)
					return read;
				((Stream)_streams[_index]).Dispose();
				_index++;
			}
			return 0;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				for (; _index < _streams.Count; _index++)
					((Stream)_streams[_index]).Dispose();
			}
			base.Dispose(disposing);
		}

		public override bool CanRead => true;
		public override bool CanSeek => false;
		public override bool CanWrite => false;
		public override long Length => throw new NotSupportedException();
		public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
		public override void Flush() { }
		public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
		public override void SetLength(long value) => throw new NotSupportedException();
		public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
	}
}
