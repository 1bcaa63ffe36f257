/*
 * Writes PDF output to an underlying stream and counts every byte emitted in Counter. Typed Write
 * overloads reduce to strings or bytes and pass through Write(byte), which applies the current
 * Format: Hex emits two digits per byte, Escape puts a backslash before parentheses and
 * backslashes, and Default writes the byte unchanged. Unicode switches chars and strings from one
 * byte each to two bytes, high byte first. WriteUnchecked bypasses Format and Unicode but still
 * advances Counter.
 */
namespace Infragistics.Documents.Reports.PDF
{
	using System;
    using System.IO;
	using Infragistics.Documents.Reports.Utils;

    internal class Writer
	{
		private System.IO.Stream _stream;

		/// <summary>
		/// Counts bytes actually emitted, so hex output adds two per input byte and escaped
		/// characters add two.
		/// </summary>
		private int _counter;

		private Encryptor _encryptor;

		private StreamFormat _format;

		private bool _unicode;

		public Writer(System.IO.Stream stream)
		{
			if (stream == null)
			{
                throw new ArgumentNullException("stream");
			}

            _stream = stream;
            _format = StreamFormat.Default;
		}

		public int Counter
		{
            get
            {
                return _counter;
            }
		}

		public Encryptor Encryptor
		{
            get
            {
                return _encryptor;
            }

            set
            {
                _encryptor = value;
            }
		}

		public StreamFormat Format
		{
            get
            {
                return _format;
            }

            set
            {
                _format = value;
            }
        }

		public System.IO.Stream Stream
		{
            get
            {
                return _stream;
            }
		}

		public bool Unicode
		{
            get
            {
                return _unicode;
            }

            set
            {
                _unicode = value;
            }
		}

        public void Write(byte b)
        {
            switch (_format)
            {
                case StreamFormat.Hex:
                    // The high nibble, then the low nibble, is mapped through Defs.HexDigits.
                    byte hi                   = (byte)Defs.HexDigits[b >> 4];
                    byte lo                   = (byte)Defs.HexDigits[b & 0xF];
                    _stream.WriteByte(hi); _counter++;
                    _stream.WriteByte(lo); _counter++;
                    return;
                case StreamFormat.Escape:
                    // For example, '(' is written as a backslash followed by '(' and Counter grows
                    // by two.
                    if (b == (byte)'(' || b == (byte)')' || b == (byte)'\\')
                    {
                        _stream.WriteByte(       (byte)'\\');
                        _counter++;
                    }
                    _stream.WriteByte(b); _counter++;
                    return;
                default:
                    _stream.WriteByte(b); _counter++;
                    return;
            }
        }

		public void Write(byte[] buffer)
		{
			foreach (byte b in buffer)
			{
                Write(b);
			}
		}

		public void Write(System.IO.Stream stream)
		{
			// Reads from the source stream's current position to its end, sending every byte
			// through the formatting path.
			while (true)
			{
				int b = stream.ReadByte();

				if (b == -1)
				{
					break;
				}
                Write((byte)b);
			}
		}

		public void Write(char ch)
		{
			if (_unicode)
			{
                // High byte first; for example, 'é' (U+00E9) writes 0x00 then 0xE9.
                byte hi = (byte)(ch >> 8);
                byte lo = (byte)ch;

                Write(hi);
                Write(lo);
			}
			else
			{
                // Without Unicode the cast keeps only the low byte, so the high byte of a char
                // above 255 is dropped.
                Write((byte)ch);
			}
		}

		public void Write(string text)
		{
			if (_unicode)
			{
				for (int i = 0; i < text.Length; i++)
				{
					char ch = text[i];
	                byte hi = (byte)(ch >> 8);
	                byte lo = (byte)ch;

					Write(hi);
	                Write(lo);
				}
			}
			else
			{
				for (int i = 0; i < text.Length; i++)
				{
					char ch = text[i];
					Write((byte)ch);
				}
			}
		}

		public void Write(int value)
		{
			Write(value.ToString());
		}

		public void Write(long value)
		{
			Write(value.ToString());
		}

		public void Write(ulong value)
		{
			Write(value.ToString());
		}

		public void Write(float value)
		{
			// Floats are turned into text by Converter.ToString with 3 as its second argument,
			// then written as a string.
			Write(Converter.ToString(value, 3));
		}

		public void Write(bool value)
		{
            if (value)
            {
                Write("true");
            }
            else
            {
                Write("false");
            }
		}

        public void WriteUnchecked(byte[] buffer)
        {
            if (buffer.Length == 0)
            {
                return;
            }
            // The whole buffer goes out in one call without Format or Unicode handling, and
            // Counter grows by its length.
            _stream.Write(buffer, 0, buffer.Length);
            _counter += buffer.Length;
        }

		/// <summary>
		/// Copies byte by byte, from the source's current position, with no formatting, counting
		/// each byte.
		/// </summary>
		public void WriteUnchecked(System.IO.Stream stream)
		{
			while (true)
			{
                int b = stream.ReadByte();

				if (b == -1)
				{
					break;
				}

				_stream.WriteByte((byte)b);
				_counter++;
			}
		}
	}
}
