/*
 * Keeps at most one operator active at a time. Selecting a different operator closes the current
 * one if it is active, flushes its buffer into the content of the stream, and opens the new one.
 * Selecting null closes the current operator and leaves none selected.
 */
namespace Infragistics.Documents.Reports.PDF.Operators
{
    using System;

    internal class Semaphore
	{
		private Stream _stream;

		private Operator _operator;

		public Semaphore(Stream stream)
		{
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            _stream = stream;
		}

		public void Select(Operator op)
		{
			if (_operator != op)
			{
				if (_operator != null)
				{
					if (_operator.Active)
					{
						_operator.Close();

						if (_stream != null)
						{
							// Close runs before FlushWrite, so a closing marker such as
							// TextOperator's ET lands in the buffer that gets flushed.
							_operator.FlushWrite(new Writer(_stream.Content));
						}
					}
				}

				if (op != null)
				{
					if (!op.Active)
					{
						op.Open();
					}
				}
				_operator = op;
			}
		}
	}
}
