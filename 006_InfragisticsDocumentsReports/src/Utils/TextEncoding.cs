/*
 * Decodes single bytes to characters through a code page chosen by a charset byte. The static
 * constructor registers the code page provider and builds one shared instance per listed charset.
 * GetEncoding returns that instance, or the charset 1 entry for unknown values. Each instance
 * caches decoded characters in its own dictionary, guarded by one lock shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Infragistics.Documents.Reports.Utils
{
	public class TextEncoding
	{
	#region Private members:

		private static object _syncObject = new object();
		private static Dictionary<byte, TextEncoding> _encodings;

        // Map of bytes -> chars
	    private Dictionary<byte, char> _hash;

	    private System.Text.Encoding _encoding;

	#endregion // Private members.

	#region Constructors:

		static TextEncoding()
		{
			// Registration makes legacy code pages such as 1252 available on .NET Core and later,
			// and must happen before any TextEncoding below is constructed.
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
			_encodings = new Dictionary<byte, TextEncoding>();
			_encodings.Add(0, new TextEncoding(1252));
			_encodings.Add(1, new TextEncoding(0));
			_encodings.Add(161, new TextEncoding(1253));
			_encodings.Add(162, new TextEncoding(1254));
			_encodings.Add(177, new TextEncoding(862));
			_encodings.Add(178, new TextEncoding(710));
			_encodings.Add(186, new TextEncoding(1257));
			_encodings.Add(204, new TextEncoding(1251));
			_encodings.Add(238, new TextEncoding(1250));
			_encodings.Add(254, new TextEncoding(437));
		}

		public TextEncoding(int codePage)
		{
            _hash = new Dictionary<byte, char>(100);
			// A code page that cannot be loaded falls back to GetEncoding(0).
			try
			{
				_encoding = EncodingProxy.GetEncoding(codePage);
			}
			catch
			{
				_encoding = EncodingProxy.GetEncoding(0);
			}
		}
	
	#endregion // Constructors.

    #region Methods:

        /// <summary>
        /// Charset 204 returns the code page 1251 instance; 2 is not in the table and returns the
        /// entry for charset 1.
        /// </summary>
        public static TextEncoding GetEncoding(byte charset)
        {
			if (_encodings.ContainsKey(charset))
				return _encodings[charset];
			else
				return _encodings[1];
        }

	#endregion // Methods.

	#region Properties:

		public int CodePage
		{
			get
			{
				return EncodingProxy.CodePage(_encoding); 
			}
		}

        /// <summary>
        /// Decodes one byte on its own and caches the result. The lock covers the check-then-add so
        /// concurrent callers of the shared instances never modify the dictionary at the same time.
        /// </summary>
        public char Encode(byte b)
        {
			char ch;
            lock (_syncObject)
            {
                if (!_hash.ContainsKey(b))
                {
                    ch = _encoding.GetChars(new byte[] { b })[0];
					_hash.Add(b, ch);
				}
				else
				{
					ch = _hash[b];
				}
            }

			return ch;
        }

	#endregion // Properties.

	#region Methods:

		/// <summary>
		/// Decodes byte by byte, so each byte becomes exactly one char and multi-byte sequences are
		/// not combined.
		/// </summary>
		public string Encode(byte[] buffer)
		{
			// Validate Parameters
			if (buffer == null)
				throw new ArgumentNullException("buffer");

			int count = buffer.Length;
			CharBuffer cb = new CharBuffer(count);

			for (int i = 0; i < count; i++)
				cb.Add(this.Encode(buffer[i]));

			return cb.ToString();
		}

	#endregion // Methods.
	} // TextEncoding
} // Infragistics.Documents.Reports.Utils
