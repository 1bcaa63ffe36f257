/*
 * Hash key made of font, font variant, brush, optional highlight, and character and word spacing.
 * Font and brush are required. The highlight may be null.
 */
using System;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Text
{
	public class StyleHashKey
	{
		private Font _font;
		private FontVariant _fontVariant;
		private Brush _brush;
		private Brush _highlight;
		private float _charSpacing;
		private float _wordSpacing;

		public StyleHashKey( Font font, FontVariant fontVariant, Brush brush, Brush highlight, float charSpacing, float wordSpacing ) : base()
		{
			if( font == null)
				throw new ArgumentNullException("font");
			if ( brush == null )
				throw new ArgumentNullException( "brush" );
			_font = font;
            _fontVariant = fontVariant;
			_brush = brush;
            _highlight = highlight;
			_charSpacing = charSpacing;
			_wordSpacing = wordSpacing;
		}

		public Brush Brush
		{
			get
			{
                return this._brush;
			}
		}

		public float CharSpacing
		{
			get
			{
                return this._charSpacing;
			}
		}

		public Font Font
		{
			get
			{
                return this._font;
			}
		}

		public FontVariant FontVariant
		{
			get
			{
                return this._fontVariant;
			}
		}

		public Brush Highlight
		{
			get
			{
                return this._highlight;
			}
		}

		public float WordSpacing
		{
			get
			{
                return this._wordSpacing;
			}
		}

		public override bool Equals( object key )
		{
			if ( key == null )
				return false;
			if ( key == this )
				return true;
			if ( key is StyleHashKey )
			{
				StyleHashKey other = (StyleHashKey)key;
				// Font, brush and highlight compare by reference, and the variant and both
				// spacings by value. Two null highlights match, while a null and a non-null
				// highlight do not.
				if ( (object)_font == (object)other.Font &&
					_fontVariant == other.FontVariant &&
					(object)_brush == (object)other.Brush &&
                    (object)_highlight == (object)other.Highlight &&
                    _charSpacing == other.CharSpacing &&
					_wordSpacing == other.WordSpacing )
					return true;
			}
			return false;
		}

		public override int GetHashCode()
		{
            // A null highlight is left out of the XOR. Keys that are equal have either both
            // highlights null or the same highlight object, so equal keys still get equal hash
            // codes.
            if ( _highlight != null )
			    return _font.GetHashCode() ^ _fontVariant.GetHashCode() ^ _brush.GetHashCode() ^ _highlight.GetHashCode() ^ _charSpacing.GetHashCode() ^ _wordSpacing.GetHashCode();
            else
                return _font.GetHashCode() ^ _fontVariant.GetHashCode() ^ _brush.GetHashCode() ^ _charSpacing.GetHashCode() ^ _wordSpacing.GetHashCode();
		}
	}
}
