/*
 * Emits PDF text objects: Open writes BT, Close writes ET, and between them OutText writes any
 * pending state, positions the text and shows it with Tj. The font, fill color or pattern, and
 * character-spacing setters only record values and raise apply flags, so state reaches the output
 * only when OutText draws text. SetFont simulates bold by widening the text matrix and italic by
 * skewing it when the font's internal style lacks them. Consecutive texts use a relative Td move
 * from the previous position unless the whole matrix must be rewritten with Tm.
 */
namespace Infragistics.Documents.Reports.PDF.Operators
{
    using Infragistics.Documents.Reports.Graphics;
    using Infragistics.Documents.Reports.Utils;
    using System;

    internal class TextOperator : Operator
	{
		private PDF.Font _font;

		private string _fontName;

		private float _fontSize;

		private bool _bold;

		private bool _italic;

		/// <summary>
		/// Reference index of the current font, compared against the font in OutText so that a
		/// changed index triggers a new Tf; it starts at -1.
		/// </summary>
		private int _referenceIndex;

		/// <summary>
		/// Text matrix: M11 carries the bold widening, M21 the italic skew, and OffsetX/OffsetY the
		/// pending position; M22 stays -1 because nothing here changes it.
		/// </summary>
		private Matrix _matrix;

		/// <summary>
		/// Matrix offsets at the last OutText, used as the origin for the next relative Td.
		/// </summary>
		private float _posX;

		private float _posY;

		private float _fillR;

		private float _fillG;

		private float _fillB;

		private PDF.Pattern _fillPattern;

		private float _charSpacing;

		/// <summary>
		/// Pending-state flags; OutText clears each one once it writes the matching operator.
		/// </summary>
		private bool _applyFont;

		private bool _applyMatrix;

		private bool _applyFillColor;

		private bool _applyFillPattern;

		private bool _applyCharSpacing;

		public TextOperator()
		{
            _referenceIndex = -1;
            _matrix         = new Matrix(1f, 0f, 0f, -1f, 0f, 0f);
		}

		public Matrix Matrix
		{
			get
			{
                return _matrix;
			}
		}

		public void ForceApplyFont()
		{
			_applyFont = true;
		}

		public void ForceApplyMatrix()
		{
			_applyMatrix = true;
		}

		public void OutText(string text)
		{
			if (text == null)
			{
                throw new ArgumentNullException("text");
			}

			// Text is dropped silently while inactive or before any SetFont.
			if (_active && _font != null)
			{
				int length = text.Length;

				// Empty text, or a single space or control character, returns before anything is
				// written, so pending state stays pending.
				if (length == 0 || (length == 1 && text[0] <= ' '))
				{
					return;
				}

				// Pattern and color exclude each other because each setter clears the other's
				// flag, so at most one of them is written here.
				if (_applyFillPattern)
				{
					_writer.Write("/Pattern cs ");
					_writer.Write("/");
					_writer.Write(_fillPattern.ResourceName());
					_writer.Write(" scn ");
					_applyFillPattern = false;
				}

				if (_applyFillColor)
				{
					_writer.Write(_fillR);
					_writer.Write(" ");
					_writer.Write(_fillG);
					_writer.Write(" ");
					_writer.Write(_fillB);
					_writer.Write(" rg ");
					_applyFillColor = false;
				}

				if (_applyCharSpacing)
				{
					// Spacing is divided by M11 to cancel the horizontal scale of the text matrix.
					// For example, spacing 2.3 with bold widening 1.15 writes 2 Tc.
					_writer.Write(_charSpacing / _matrix.M11);
					_writer.Write(" Tc ");
					_applyCharSpacing = false;
				}

				if (_applyMatrix)
				{
					_writer.Write(_matrix.M11);
					_writer.Write(" ");
					_writer.Write(_matrix.M12);
					_writer.Write(" ");
					_writer.Write(_matrix.M21);
					_writer.Write(" ");
					_writer.Write(_matrix.M22);
					_writer.Write(" ");
					_writer.Write(_matrix.OffsetX);
					_writer.Write(" ");
					_writer.Write(_matrix.OffsetY);
					_writer.Write(" Tm ");
					_applyMatrix = false;
				}
				else
				{
					// The Td operands are the offset change mapped back through the matrix. For
					// example, going from (10, 100) to (10, 120) with M11 = 1, M22 = -1 and M21 =
					// 0 gives y = -20 and x = 0. With an italic M21 of 0.35, x becomes 0 - (-20 ×
					// 0.35) = 7.
					float x = _matrix.OffsetX - _posX;
					float y = _matrix.OffsetY - _posY;

					x /= _matrix.M11;
					y /= _matrix.M22;
					x -= y *  _matrix.M21;
					// Rounds to three decimals with Convert.ToInt32, which rounds halves to even
					// and throws OverflowException when the scaled value exceeds the Int32 range.
					x  = System.Convert.ToInt32(x * 1000f) / 1000f;
					y  = System.Convert.ToInt32(y * 1000f) / 1000f;
					
					_writer.Write(x);
					_writer.Write(" ");
					_writer.Write(y);
					_writer.Write(" Td ");
				}

				// The new offsets become the origin for the next Td, including after a Tm was
				// written.
				_posX = _matrix.OffsetX;
				_posY = _matrix.OffsetY;

				// True while a string operand is open, so a font change in mid-text can close it
				// with Tj before writing Tf.
				bool bInWrite = false;

				bool enableCIDFontRendering = _font.EnableCIDFontRendering;

				for (int i = 0; i < length; i++)
				{
					char ch = text[i];

					// A CID-rendering font, or any character above 255, sets Embed and Subset on
					// the font object itself.
					if (enableCIDFontRendering ||
						ch > 255)
					{
						_font.Embed = true;
						_font.Subset = true;
					}

					int index = 0;

					if (!enableCIDFontRendering)
					{
						index = _font.CharCode(ch);
					}

					// This is tested for every character, so a change in the font's ReferenceIndex
					// between characters closes the open string and writes Tf again before
					// continuing.
					if (_applyFont || _referenceIndex != _font.ReferenceIndex)
					{
						_applyFont        = false;
						_referenceIndex   = _font.ReferenceIndex;

						if (bInWrite)
						{
							_writer.Write(enableCIDFontRendering ? "> Tj " : ") Tj ");
							bInWrite = false;
						}
                        _writer.Write("/");
                        _writer.Write(_font.ResourceName());
                        _writer.Write(" ");
                        _writer.Write(_fontSize);
                        _writer.Write(" Tf ");
					}

					if (!bInWrite)
					{
						_writer.Write(enableCIDFontRendering ? "<" : "(");
						bInWrite = true;
					}

					// CID fonts write each glyph id padded to four characters inside angle
					// brackets, and record the character with the font. Symbolic fonts write a
					// backslash octal escape of the char code. All other fonts write the code as a
					// char through the writer.
					if (enableCIDFontRendering)
					{
						_writer.Write(Converter.ToHex(_font.GlyphId(ch)).PadLeft(4, '0'));

						_font.WriteOutCIDFontRenderingInformation(ch);
					}
					else if (_font.Symbolic)
					{
						_writer.Write(@"\" + Converter.ToOctal(_font.CharCode(ch)));
					}
					else
					{
						_writer.Write((char)index);
					}
				}

				// Every non-skipped text has at least one character, so a string is always open
				// here and gets closed with Tj.
				if (bInWrite)
				{
					_writer.Write(enableCIDFontRendering ? "> Tj " : ") Tj ");
					bInWrite = false;
				}
				_empty = false;
			}
		}

		public void SetCharSpacing(float value)
		{
			_charSpacing      = value;
			_applyCharSpacing = true;
		}

		public void SetFillColor(float r, float g, float b)
		{
            // Setting a color cancels a pending pattern, and SetFillPattern does the reverse.
            _fillR             = r;
            _fillG             = g;
            _fillB             = b;
            _applyFillColor    = true;
            _applyFillPattern  = false;
		}

		public void SetFillPattern(PDF.Pattern pattern)
		{
			if (pattern == null)
			{
				throw new System.ArgumentNullException("pattern");
			}
            _fillPattern       = pattern;
			_applyFillPattern  = true;
			_applyFillColor    = false;
		}

		public void SetFont(PDF.Font font)
		{
			if (font == null)
			{
                throw new ArgumentNullException("font");
			}

			// A change of name, size, reference index, bold or italic marks the font for a new Tf
			// in the next OutText.
			if (_fontName == null || _fontName != font.Name)
			{
                _fontName        = font.Name;
                _applyFont       = true;
			}

			if (_fontSize != font.Size)
			{
                _fontSize        = font.Size;
                _applyFont       = true;
			}

			if (_referenceIndex != font.ReferenceIndex)
			{
                _referenceIndex  = font.ReferenceIndex;
                _applyFont       = true;
			}

			FontStyle style = font.Style;
			bool bold       = (style & FontStyle.Bold)   == FontStyle.Bold;
			bool italic     = (style & FontStyle.Italic) == FontStyle.Italic;

			FontStyle styleInternal = font.InternalStyle;
			bool boldInternal = (styleInternal & FontStyle.Bold)   == FontStyle.Bold;
			bool italicInternal = (styleInternal & FontStyle.Italic) == FontStyle.Italic;

			if (_bold != bold)
			{
                _bold       = bold;

				_applyFont  = true;
			}

			// Bold requested without bold in InternalStyle widens glyphs by setting M11 to 1.15.
			// Bold present in InternalStyle, or no bold requested, restores M11 to 1. Any change
			// forces a Tm.
			if (_bold && !boldInternal && _matrix.M11 == 1f)
			{
                _matrix.M11  = 1.15f;
				_applyMatrix = true;
			}

			if (_bold && boldInternal && _matrix.M11 != 1f)
			{
                _matrix.M11  = 1f;
				_applyMatrix = true;
			}

			if (!_bold && _matrix.M11 != 1f)
			{
				_matrix.M11  = 1f;
				_applyMatrix = true;
			}

			if (_italic != italic)
			{
                _italic     = italic;
                _applyFont  = true;
			}

			// Italic is handled the same way on M21: 0.35 skews glyphs when InternalStyle lacks
			// italic, and 0 removes the skew otherwise.
			if (_italic && !italicInternal && _matrix.M21 == 0f)
			{
				_matrix.M21  = 0.35f;
				_applyMatrix = true;
			}

			if (_italic && italicInternal && _matrix.M21 != 0f)
			{
				_matrix.M21  = 0f;
				_applyMatrix = true;
			}

			if (!_italic && _matrix.M21 != 0f)
			{
				_matrix.M21  = 0f;
				_applyMatrix = true;
			}

            _font            = font;
		}

		public void SetPosition(float x, float y)
		{
			// Only the offsets change, rounded to three decimals, so the next OutText writes a
			// relative Td unless a Tm is pending. For example, x = 12.34567 becomes 12.346.
			_matrix.OffsetX = System.Convert.ToInt32(x * 1000f) / 1000f;
			_matrix.OffsetY = System.Convert.ToInt32(y * 1000f) / 1000f;
		}

        public override void Close()
        {
            // The _active guard keeps repeated Close or Open calls from writing extra ET or BT
            // markers; the markers go into the buffer, not straight to the page.
            if (_active)
            {
                _writer.Write((byte)'\n');
                _writer.Write("ET");
                _writer.Write((byte)'\n');
                _active = false;
            }
        }

		public override void Open()
		{
			if (!_active)
			{
                _writer.Write((byte)'\n');
				_writer.Write("BT");
                _writer.Write((byte)'\n');
                _active = true;
			}
		}
	}
}
