/*
 * Draws an index marker's single letter in the index alphabet's style, positioned horizontally
 * inside the scene according to the alphabet's alignment.
 */
using System;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Projection.Index
{
	/// <summary>
	/// Summary description for MarkerArea.
	/// </summary>
	internal class MarkerArea: Area
	{
		Marker _marker;

		public MarkerArea( Marker marker )
		{
			_marker = marker;
		}

		public override void Draw( IGraphics graphics )
		{
			if ( _width <= 0 || _height <= 0 ) return;

			Style style = _marker.Index.Alphabet.Style;
			graphics.Font = style.Font;
			graphics.Brush = style.Brush;
			graphics.CharSpacing = style.CharSpacing;

			Point pt = this.ClientToView( 0, 0 );
			float x = pt.X + _scene.Left;  // from left
			float y = pt.Y + _scene.Top;   // from top

			// Center adds half of the width left over after the letter, and Right adds all of it.
			// Any other alignment keeps x at the scene's left. Example: scene width 20 and letter
			// width 6 shift Center by 7 and Right by 14.
			switch( _marker.Index.Alphabet.Alignment )
			{
				case AlphabetAlignment.Center:
					x += ( _scene.Width - graphics.GetCharWidth( _marker.Letter ) ) / 2;
					break;
				case AlphabetAlignment.Right:
					x += ( _scene.Width - graphics.GetCharWidth( _marker.Letter ) );
					break;
			}
			
			graphics.DrawString( x, y, _marker.Letter.ToString() );
		}
	}
}
