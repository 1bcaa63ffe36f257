/*
 * Hash key made of a font and a brush and compared by reference identity. Two keys are equal only
 * when they hold the very same Font and Brush objects, not merely equal-valued ones. The
 * constructor rejects nulls, so GetHashCode can call both without checks.
 */
using System;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Text
{
	public class ShortStyleHashKey
	{
		private Font _font;
		private Brush _brush;

		public ShortStyleHashKey( Font font, Brush brush ) : base()
		{
			if( font == null)
				throw new ArgumentNullException("font");
			if ( brush == null )
				throw new ArgumentNullException( "brush" );
			_font = font;
			_brush = brush;
		}

		public Brush Brush
		{
			get
			{
				return _brush;
			}
		}

		public Font Font
		{
			get
			{
				return _font;
			}
		}

		public override bool Equals( object key )
		{
			if ( key == null )
				return false;
			if ( key == this )
				return true;
			if ( key is ShortStyleHashKey )
			{
				ShortStyleHashKey other = (ShortStyleHashKey)key;
				if ( (object)_font == (object)other.Font &&
					(object)_brush == (object)other.Brush )
					return true;
			}
			return false;
		}

		public override int GetHashCode()
		{
			return _font.GetHashCode() ^ _brush.GetHashCode();
		}
	}
}
