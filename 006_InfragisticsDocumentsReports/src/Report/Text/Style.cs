using System;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Text
{
	/// <summary>
	/// The character style of text: font, font variant, brush, highlight and spacings.
	/// </summary>
	public class Style
	{
		/// <summary>
		/// Size of the font drawn for subscript, superscript and the lowered letters of small caps,
		/// relative to the style's font.
		/// </summary>
		private const float VariantScale = 0.66f;

		private Font _font;
		private FontVariant _fontVariant;
		private Brush _brush;
		private Brush _highlight;
		private float _charSpacing;
		private float _wordSpacing;

		public Style(Font font, Brush brush)
		{
			if (font == null)
				throw new ArgumentNullException("font");
			if (brush == null)
				throw new ArgumentNullException("brush");

			_font = font;
			_brush = brush;
		}

		public Font Font
		{
			get { return _font; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				_font = value;
			}
		}

		public FontVariant FontVariant
		{
			get { return _fontVariant; }
			set { _fontVariant = value; }
		}

		public Brush Brush
		{
			get { return _brush; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				_brush = value;
			}
		}

		/// <summary>
		/// Background brush behind the characters; null draws none.
		/// </summary>
		public Brush Highlight
		{
			get { return _highlight; }
			set { _highlight = value; }
		}

		public float CharSpacing
		{
			get { return _charSpacing; }
			set { _charSpacing = value; }
		}

		public float WordSpacing
		{
			get { return _wordSpacing; }
			set { _wordSpacing = value; }
		}

		/// <summary>
		/// The font the characters are drawn with: the style's font, made smaller for subscript,
		/// superscript and small caps.
		/// </summary>
		public Font GetFont()
		{
			switch (_fontVariant)
			{
				case FontVariant.Subscript:
				case FontVariant.Superscript:
				case FontVariant.SmallCaps:
					return _font.Resize(_font.Size * VariantScale);
			}
			return _font;
		}

		public Style Clone()
		{
			Style style = new Style(_font, _brush);
			style._fontVariant = _fontVariant;
			style._highlight = _highlight;
			style._charSpacing = _charSpacing;
			style._wordSpacing = _wordSpacing;
			return style;
		}

		public StyleHashKey GetHashKey()
		{
			return new StyleHashKey(_font, _fontVariant, _brush, _highlight, _charSpacing, _wordSpacing);
		}
	}
}
