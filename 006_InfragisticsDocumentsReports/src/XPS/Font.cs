/*
 * Wraps a TrueType font for embedding in an XPS package. The constructor parses the stream and
 * copies the font's metrics and style. It then builds a random 16-byte GUID whose last two bytes
 * hold the font index, and formats that GUID as a string used for the part name. GlyphWidth
 * records each measured glyph on the underlying TTF font. GetData later subsets the font and XORs
 * its first 32 bytes with the GUID bytes. Name, Size and Style are caller-set values kept beside
 * the metrics read from the font.
 */
using System;
using System.IO;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.TTF;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.XPS
{
	internal class Font
	{
		protected int _index;
		protected int _relationId;
		protected TTF.Font _ttFont;
		protected string _name;
		protected string _internalName;
		protected float _size;
		protected float _ascent;
		protected float _descent;
		protected float _height;
		protected FontStyle _style;
		protected FontStyle _internalStyle;
		protected byte[] _guid;
		protected string _obfuscatedName;

		public Font()
		{
		}

		public Font(int index, int relationId, Stream stream)
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}

			// Initialize
			_index = index;
			_relationId = relationId;
			_style = FontStyle.Regular;
			_internalStyle = FontStyle.Regular;

			// Process
			_ttFont = new TTF.Font(stream);
			// A font without a name gets "XPS_" plus the index, e.g. index 3 gives "XPS_3", so
			// InternalName is set even for a corrupted font.
			if (_ttFont.Name != null)
			{
				_internalName = _ttFont.Name;
			}
			else
			{
				_internalName = "XPS_" + _index.ToString();
			}

			// A corrupted font stops here: the metrics stay 0, InternalStyle stays Regular, and
			// _guid and the part name string stay null.
			if (_ttFont.Corrupted)
			{
				return;
			}

			// Metrics
			_ascent = _ttFont.Ascent;
			_descent = _ttFont.Descent;
			_height = _ttFont.Height;

			// Style
			_internalStyle = _ttFont.Style;

			// GUID
			_guid = new byte[16];
			// Bytes 0 to 13 are random and differ on each run.
			Random random = new Random();
			for (int i = 0; i < 14; i++)
			{
				_guid[i] = (byte)random.Next(256);
			}

			// Bytes 14 and 15 hold the index's high and low byte, e.g. index 300 gives 0x01 and
			// 0x2C. Two fonts whose indexes differ below 65536 therefore never share a GUID, even
			// if the random bytes repeat.
			_guid[14] = (byte)(_index >> 8);
			_guid[15] = (byte)_index;

			// ToString
			CharBuffer buffer = new CharBuffer();
			// The string follows the usual GUID text form, 8-4-4-4-12 hex digits. The first three
			// groups write bytes 3 to 0, 5 to 4 and 7 to 6 in reverse; the last two groups write
			// bytes 8 to 15 in order.
			buffer.Add(Converter.ToHex(_guid[3]));
			buffer.Add(Converter.ToHex(_guid[2]));
			buffer.Add(Converter.ToHex(_guid[1]));
			buffer.Add(Converter.ToHex(_guid[0]));
			buffer.Add('-');
			buffer.Add(Converter.ToHex(_guid[5]));
			buffer.Add(Converter.ToHex(_guid[4]));
			buffer.Add('-');
			buffer.Add(Converter.ToHex(_guid[7]));
			buffer.Add(Converter.ToHex(_guid[6]));
			buffer.Add('-');
			buffer.Add(Converter.ToHex(_guid[8]));
			buffer.Add(Converter.ToHex(_guid[9]));
			buffer.Add('-');
			buffer.Add(Converter.ToHex(_guid[10]));
			buffer.Add(Converter.ToHex(_guid[11]));
			buffer.Add(Converter.ToHex(_guid[12]));
			buffer.Add(Converter.ToHex(_guid[13]));
			buffer.Add(Converter.ToHex(_guid[14]));
			buffer.Add(Converter.ToHex(_guid[15]));

			_obfuscatedName = buffer.ToString();
		}

		public float Ascent
		{
			get
			{
				return _ascent;
			}
		}

		public float Descent
		{
			get
			{
				return _descent;
			}
		}

		public float Height
		{
			get
			{
				return _height;
			}
		}

		public string InternalName
		{
			get
			{
				return _internalName;
			}
		}

		public FontStyle InternalStyle
		{
			get
			{
				return _internalStyle;
			}
		}

		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		public float Size
		{
			get
			{
				return _size;
			}
			set
			{
				_size = value;
			}
		}

		public FontStyle Style
		{
			get
			{
				return _style;
			}
			set
			{
				_style = value;
			}
		}

		/// <summary>
		/// Subsets the font, then writes a new stream. The first 32 bytes are XORed with the GUID
		/// bytes in the exact reverse of their order in the GUID string: 15 down to 8, then 6, 7,
		/// 4, 5, 0, 1, 2, 3. All later bytes are copied unchanged, and the returned stream is left
		/// positioned at its end.
		/// </summary>
		public virtual Stream GetData()
		{
			// Subset
			_ttFont.Subset(true);

			// Get data
			Stream inputStream = _ttFont.Stream;
			MemoryStream outputStream = new MemoryStream();

			// Obfuscate
			inputStream.Position = 0;
			// Two passes of 16 bytes cover input bytes 0 to 31, reusing the same 16-byte key for
			// both.
			for (int i = 0; i < 2; i++)
			{
				outputStream.WriteByte((byte)(inputStream.ReadByte() ^ _guid[15]));
				outputStream.WriteByte((byte)(inputStream.ReadByte() ^ _guid[14]));
				outputStream.WriteByte((byte)(inputStream.ReadByte() ^ _guid[13]));
				outputStream.WriteByte((byte)(inputStream.ReadByte() ^ _guid[12]));
				outputStream.WriteByte((byte)(inputStream.ReadByte() ^ _guid[11]));
				outputStream.WriteByte((byte)(inputStream.ReadByte() ^ _guid[10]));
				outputStream.WriteByte((byte)(inputStream.ReadByte() ^ _guid[9]));
				outputStream.WriteByte((byte)(inputStream.ReadByte() ^ _guid[8]));
				outputStream.WriteByte((byte)(inputStream.ReadByte() ^ _guid[6]));
				outputStream.WriteByte((byte)(inputStream.ReadByte() ^ _guid[7]));
				outputStream.WriteByte((byte)(inputStream.ReadByte() ^ _guid[4]));
				outputStream.WriteByte((byte)(inputStream.ReadByte() ^ _guid[5]));
				outputStream.WriteByte((byte)(inputStream.ReadByte() ^ _guid[0]));
				outputStream.WriteByte((byte)(inputStream.ReadByte() ^ _guid[1]));
				outputStream.WriteByte((byte)(inputStream.ReadByte() ^ _guid[2]));
				outputStream.WriteByte((byte)(inputStream.ReadByte() ^ _guid[3]));
			}

			// Copying resumes where the XOR loop stopped, at byte 32, and runs to the input's
			// length.
			int start = (int)inputStream.Position;
			int length = (int)inputStream.Length;
			for (int i = start; i < length; i++)
			{
				outputStream.WriteByte((byte)inputStream.ReadByte());
			}

			return outputStream;
		}

		/// <summary>
		/// Measuring a character also adds its glyph id to the TTF font's ActiveGlyphs, so the
		/// measuring pass doubles as the record of glyphs the text uses.
		/// </summary>
		public int GlyphWidth(char ch)
		{
			_ttFont.ActiveGlyphs.Add(_ttFont.GlyphId(ch));
			return _ttFont.GlyphWidth(ch);
		}

		/// <summary>
		/// Builds the relationship id from the number given to the constructor, e.g. 5 gives
		/// "rId5".
		/// </summary>
		public string RelationId()
		{
			return "rId" + _relationId.ToString();
		}

		/// <summary>
		/// The relative form climbs one folder into Resources/Fonts, e.g. "../Resources/Fonts/{GUID
		/// string}.odttf"; the other form is rooted at Documents/1.
		/// </summary>
		public string ResourceName(bool relative)
		{
			// Return name
			if (relative)
			{
				return "../Resources/Fonts/" + _obfuscatedName + ".odttf";
			}

			return "Documents/1/Resources/Fonts/" + _obfuscatedName + ".odttf";
		}
	}
}
