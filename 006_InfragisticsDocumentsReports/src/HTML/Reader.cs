/*
 * Splits HTML text into Element objects, one per call to Next: tags, comments, declarations,
 * instructions, words of content and single whitespace characters. Every read goes through
 * ReadChar, which keeps the last 25 characters so that UnreadChar can step back and the private
 * readers can peek and push back. Words of content decode '&' escapes by running the scanners in
 * Escapes side by side. A null result means either end of input or markup that could not be
 * parsed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.HTML
{
	public class Reader
	{
		private TextReader _reader;
		private ScannerCollection _escapes;
		/// <summary>
		/// _position is the index of the next char to hand out. While it is below _buffer.Count,
		/// ReadChar replays pushed-back chars instead of reading new ones.
		/// </summary>
		private List<int> _buffer;
		private int _capacity;
		private int _position;

		public Reader(TextReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			_reader = reader;
			_escapes = new ScannerCollection();
			_escapes.Add(new NameScanner("amp;", '&'));
			_escapes.Add(new NameScanner("gt;", '>'));
			_escapes.Add(new NameScanner("lt;", '<'));
			_escapes.Add(new NameScanner("nbsp;", ' '));
			_escapes.Add(new NameScanner("tab;", '\t'));
			_escapes.Add(new NameScanner("quot;", '\"'));
			_escapes.Add(new NameScanner("apos;", '\''));
			_escapes.Add(new NameScanner("cent;", '¢'));
			_escapes.Add(new NameScanner("pound;", '£'));
			_escapes.Add(new NameScanner("curren;", '¤'));
			_escapes.Add(new NameScanner("yen;", '¥'));
			_escapes.Add(new NameScanner("copy;", '©'));
			_escapes.Add(new NameScanner("acute;", '´'));
			_escapes.Add(new NameScanner("middot;", '·'));
			_escapes.Add(new NumberScanner());
			_buffer = new List<int>(25);
			_capacity = 25;
		}

		public ScannerCollection Escapes
		{
			get { return _escapes; }
		}

		/// <summary>
		/// Whitespace after '&lt;' is skipped, so "&lt; /p&gt;" is still an end tag. For a start
		/// tag, the first name char is pushed back so ReadStartTag can read it.
		/// </summary>
		public Element Next()
		{
			int ch = ReadChar();
			if (ch == -1)
				return null;

			if (ch == (int)'<')
			{
				SkipWhiteSpaces();
				ch = ReadChar();
				if (ch == -1)
					return null;

				switch (ch)
				{
					case (int)'/':
						return ReadEndTag();
					case (int)'!':
						return ReadExclam();
					case (int)'?':
						return ReadInstruction();
					default:
						UnreadChar();
						return ReadStartTag();
				}
			}
			else
			{
				UnreadChar();
				return ReadContent();
			}
		}

		private static bool IsNameChar(int ch)
		{
			if (ch >= (int)'a' && ch <= (int)'z' ||
				ch >= (int)'A' && ch <= (int)'Z' ||
				ch >= (int)'0' && ch <= (int)'9' ||
				ch == (int)'_' ||
				ch == (int)'-' ||
				ch == (int)'.' ||
				ch == (int)':')
			{
				return true;
			}

			return false;
		}

		private static bool IsWhiteSpace(int ch)
		{
			if (ch == (int)' ' ||
				ch == (int)'\t' ||
				ch == (int)'\r' ||
				ch == (int)'\n')
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Reads name, name=value, name="value" or name='value'. Without '=', the peeked char is
		/// pushed back and a valueless attribute results. A '&gt;' right after '=', or end of
		/// input, gives null, and then ReadStartTag abandons the whole tag.
		/// </summary>
		private Attribute ReadAttribute()
		{
			string name = ReadName();
			if (name == null)
				return null;

			SkipWhiteSpaces();

			int ch = ReadChar();
			if (ch == -1)
				return null;

			Attribute attribute = null;

			if (ch == (int)'=')
			{
				SkipWhiteSpaces();

				ch = ReadChar();
				if (ch == -1)
					return null;

				string value = null;

				switch (ch)
				{
					case (int)'\"':
					case (int)'\'':
						value = ReadValue(ch);
						break;

					default:
						if (ch == (int)'>')
							return null;

						UnreadChar();
						value = ReadValue();
						break;
				}

				if (value != null)
					attribute = new Attribute(name, value);
			}
			else
			{
				UnreadChar();
				attribute = new Attribute(name);
			}

			return attribute;
		}

		/// <summary>
		/// Once 25 chars are buffered, each new char drops the oldest and _position stays at the
		/// end, so at most 25 chars can be pushed back. End of input returns -1 without advancing,
		/// so callers must not unread after -1.
		/// </summary>
		private int ReadChar()
		{
			int ch = -1;

			if (_position < _buffer.Count)
			{
				ch = _buffer[_position];
				++_position;
			}
			else
			{
				ch = _reader.Read();
				if (ch != -1)
				{
					if (_position < _capacity)
					{
						_buffer.Add(ch);
						++_position;
					}
					else
					{
						_buffer.RemoveAt(0);
						_buffer.Add(ch);
					}
				}
			}

			return ch;
		}

		/// <summary>
		/// Called with the first '-' still unread, so the content keeps the opening dashes:
		/// "&lt;!-- x --&gt;" yields "-- x ", and "&lt;!--&gt;" yields an empty comment.
		/// </summary>
		private Element ReadComment()
		{
			int ch = ReadChar();
			if (ch == -1)
				return null;

			CharBuffer content = new CharBuffer();

			while (true)
			{
				if (ch == (int)'-')
				{
					int next = ReadChar();
					if (next == -1)
						return null;

					if (next == (int)'-')
					{
						next = ReadChar();
						if (next == -1)
							return null;

						if (next == (int)'>')
							break;

						// Two pushbacks are needed, one for the char after "--" and one for the
						// second '-', so scanning resumes at that dash.
						UnreadChar();
					}

					UnreadChar();
				}

				content.Add((char)ch);

				ch = ReadChar();

				if (ch == -1)
					return null;
			}

			return new Comment(content.ToString());
		}

		/// <summary>
		/// Each whitespace char becomes its own WhiteSpace element. Otherwise a word runs up to
		/// whitespace, '&lt;' or end of input, with '&amp;' sequences decoded.
		/// </summary>
		private Element ReadContent()
		{
			int ch = ReadChar();
			if (ch == -1)
				return null;

			if (IsWhiteSpace(ch))
				return new WhiteSpace((char)ch);

			CharBuffer content = new CharBuffer(15);

			while (!IsWhiteSpace(ch) && ch != (int)'<')
			{
				if (ch == (int)'&')
				{
					content.Add(ReadEscape());
				}
				else
				{
					content.Add((char)ch);
				}

				ch = ReadChar();

				if (ch == -1)
					break;
			}

			// The terminator is pushed back for the next call, except after end of input, where
			// ReadChar did not advance.
			if (ch != -1)
				UnreadChar();

			return new Content(content.ToString());
		}

		/// <summary>
		/// Collects everything up to '&gt;' after "&lt;!", e.g. "DOCTYPE html"; end of input before
		/// '&gt;' gives null.
		/// </summary>
		private Element ReadDeclaration()
		{
			int ch = ReadChar();
			if (ch == -1)
				return null;

			CharBuffer content = new CharBuffer();

			while (ch != (int)'>')
			{
				content.Add((char)ch);

				ch = ReadChar();
				if (ch == -1)
					return null;
			}

			return new Declaration(content.ToString());
		}

		/// <summary>
		/// Feeds the lowercased chars after '&amp;' to all scanners until one accepts or none stays
		/// active. On acceptance the consumed chars stay consumed, and the first accepting scanner
		/// in the list wins. Otherwise every char read is pushed back and a literal '&amp;' is
		/// returned. For example, "&amp;amp;" gives '&amp;', "&amp;#65;" gives 'A', and "&amp;foo"
		/// gives '&amp;' with "foo" then read as ordinary text.
		/// </summary>
		private char ReadEscape()
		{
			foreach (Scanner scanner in _escapes)
			{
				scanner.Reset();
			}

			bool stop = true;
			int position = 0;

			while (stop)
			{
				int ch = ReadChar();
				if (ch == -1)
					break;

				stop = false;
				++position;

				foreach (Scanner scanner in _escapes)
				{
					scanner.Process(Char.ToLower((char)ch));
					if (scanner.Accepted)
					{
						return scanner.Char;
					}

					if (scanner.Active)
					{
						stop = true;
					}
				}
			}

			for (; position > 0; --position)
			{
				UnreadChar();
			}

			return '&';
		}

		private Element ReadExclam()
		{
			int ch = ReadChar();
			if (ch == -1)
				return null;

			if (ch == (int)'-')
			{
				UnreadChar();
				return ReadComment();
			}
			else
			{
				UnreadChar();
				return ReadDeclaration();
			}
		}

		/// <summary>
		/// Returns null for an empty name or for end of input inside the name; the first non-name
		/// char is pushed back.
		/// </summary>
		private string ReadName()
		{
			int ch = ReadChar();
			if (ch == -1)
				return null;

			CharBuffer name = new CharBuffer();

			while (IsNameChar(ch))
			{
				name.Add((char)ch);

				ch = ReadChar();
				if (ch == -1)
					return null;
			}

			UnreadChar();

			if (name.Count > 0)
				return name.ToString();

			return null;
		}

		/// <summary>
		/// A '/' anywhere among the attributes marks the tag Closed, as in "&lt;br/&gt;". A '&gt;'
		/// finishes the tag after UpdateItems is called on its attributes. A failed attribute drops
		/// the whole tag.
		/// </summary>
		private Element ReadStartTag()
		{
			SkipWhiteSpaces();

			string name = ReadName();
			if (name == null)
				return null;

			StartTag tag = new StartTag(name);

			while (true)
			{
				SkipWhiteSpaces();

				int ch = ReadChar();
				if (ch == -1)
					return null;

				switch (ch)
				{
					case (int)'/':
						tag.Closed = true;
						continue;

					case (int)'>':
						tag.Attributes.UpdateItems();
						return tag;
				}

				UnreadChar();

				Attribute attribute = ReadAttribute();
				if (attribute == null)
					break;

				tag.Attributes.Add(attribute);
			}

			return null;
		}

		/// <summary>
		/// Anything after the name other than optional whitespace and then '&gt;', such as an
		/// attribute, gives null.
		/// </summary>
		private Element ReadEndTag()
		{
			SkipWhiteSpaces();

			string name = ReadName();
			if (name == null)
				return null;

			SkipWhiteSpaces();

			int ch = ReadChar();
			if (ch != (int)'>')
				return null;

			return new EndTag(name);
		}

		/// <summary>
		/// Stops at "?&gt;" or at any bare '&gt;', so "&lt;?xml?&gt;" yields "xml"; a '?' not
		/// followed by '&gt;' is kept.
		/// </summary>
		private Element ReadInstruction()
		{
			int ch = ReadChar();
			if (ch == -1)
				return null;

			CharBuffer content = new CharBuffer();

			while (ch != (int)'>')
			{
				if (ch == (int)'?')
				{
					int next = ReadChar();
					if (next == -1)
						return null;

					if (next == (int)'>')
						break;

					UnreadChar();
				}

				content.Add((char)ch);

				ch = ReadChar();

				if (ch == -1)
					return null;
			}

			return new Instruction(content.ToString());
		}

		/// <summary>
		/// Reads an unquoted value up to whitespace or '&gt;'. That char is pushed back so
		/// ReadStartTag sees it. An empty value gives null.
		/// </summary>
		private string ReadValue()
		{
			int ch = ReadChar();
			if (ch == -1)
				return null;

			CharBuffer value = new CharBuffer();

			while (!IsWhiteSpace(ch) && ch != (int)'>')
			{
				value.Add((char)ch);

				ch = ReadChar();
				if (ch == -1)
					return null;
			}

			UnreadChar();

			if (value.Count > 0)
				return value.ToString();

			return null;
		}

		/// <summary>
		/// Reads up to the matching quote and turns each whitespace char into a space. Unlike the
		/// unquoted form, an empty value gives "" rather than null.
		/// </summary>
		private string ReadValue(int quote)
		{
			int ch = ReadChar();
			if (ch == -1)
				return null;

			CharBuffer value = new CharBuffer(15);

			while (ch != quote)
			{
				if (IsWhiteSpace(ch))
					ch = (int)' ';

				value.Add((char)ch);

				ch = ReadChar();
				if (ch == -1)
					return null;
			}

			return value.ToString();
		}

		private void SkipWhiteSpaces()
		{
			int ch = ReadChar();

			for (; IsWhiteSpace(ch); ch = ReadChar())
			{
			}

			if (ch != -1)
			{
				UnreadChar();
			}
		}

		/// <summary>
		/// Clamped at zero, so pushing back more than the buffer holds stops at its oldest char.
		/// </summary>
		private void UnreadChar()
		{
			--_position;

			if (_position < 0)
				_position = 0;
		}
	}
}
