/*
 * Base for content-stream operators: while active, each one buffers its output in a private memory
 * stream, and FlushWrite copies that buffer to a target writer. The _empty flag lets FlushWrite
 * skip operators that wrote nothing since the last flush.
 */
namespace Infragistics.Documents.Reports.PDF.Operators
{
	using System.IO;

    internal class Operator
	{
		protected MemoryStream _stream;

		protected Writer _writer;

		protected bool _active;

		protected bool _empty;

		public Operator()
		{
            _stream = new MemoryStream();
            _writer = new Writer(_stream);
            _empty  = true;
        }

		public virtual void Close()
		{
			_active = false;
		}

		public virtual void Open()
		{
			_active = true;
		}

        public bool Active
        {
            get
            {
                return _active;
            }
        }

		/// <summary>
		/// A new stream and writer replace the old ones rather than clearing them, and _empty is
		/// set again, so a second flush in a row writes nothing.
		/// </summary>
		public void FlushWrite(Writer writer)
		{
			if (!_empty)
			{
				writer.WriteUnchecked(_stream.ToArray());
				_stream = new MemoryStream();
				_writer = new Writer(_stream);
                _empty  = true;
			}
		}
	}
}
