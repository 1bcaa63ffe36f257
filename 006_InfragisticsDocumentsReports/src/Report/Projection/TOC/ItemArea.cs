/*
 * Draws one table-of-contents entry on a single line in three steps. First comes the entry text as
 * a hyperlink, cut short with "..." if it would not fit. Second comes a leader of dots, dashes or
 * underscores. Third comes the destination's page number, right-aligned at the scene edge and also
 * linked. The width measured in the first step decides where the leader ends, so the steps must
 * run in this order.
 */
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Text.Atoms;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report.Projection.TOC
{
	/// <summary>
	/// Summary description for ItemArea.
	/// </summary>
	internal class ItemArea : Area
	{
		private Item _item;

		public ItemArea( Item item )
		{
			_item = item;
		}

		public override void Draw( IGraphics graphics )
		{
			if ( _width <= 0 || _height <= 0 ) return;

			Style style = _item.Level.Style;
			graphics.Font = style.Font;
			graphics.Brush = style.Brush;
            graphics.CharSpacing = style.CharSpacing;

			Point pt = this.ClientToView( 0, 0 );
			float x = pt.X + _scene.Left;  // from left
			float y = pt.Y + _scene.Top;   // from top

			// 1. Draw text
			CharBuffer buffer = new CharBuffer();
			float width = 0;
			float point = graphics.GetStringWidth( "." );
			float pointWidth = point * 3;
			// The text may use the scene width minus room for three dots, so the ellipsis always
			// fits once truncation starts.
			float maxWidth = _scene.Width - pointWidth;

			if ( _item.Text.Caption != null )
			{
				string caption = _item.Text.Caption;
				int count = caption.Length;

				for ( int i = 0; i < count; i++ )
				{
					char currentChar = caption[i];
					float currentWidth = graphics.GetCharWidth( currentChar );
					width += currentWidth;
					// On overflow, the current character is replaced by "...". The width drops
					// that character's width and adds the three dots, so it stays the true drawn
					// width.
					if ( width > maxWidth )
					{
						buffer.Add( "..." );
						width += ( pointWidth - currentWidth );
						break;
					}
					buffer.Add( currentChar );
				}
			}
			else foreach ( Atom atom in _item.Text.Atoms )
				{
					// Atoms that are not characters count as spaces, and newlines and tabs also
					// become spaces, which keeps the entry on one line.
					char ch = ' ';
					if ( atom.Type == AtomType.Char )
						ch = ( (Char)atom ).Value;
					if ( ch == '\n' || ch == '\t' )
						ch = ' ';
					float currentWidth = graphics.GetCharWidth( ch );
					width += currentWidth;
					if ( width > maxWidth )
					{
						buffer.Add( "..." );
						width += ( pointWidth - currentWidth );
						break;
					}
					buffer.Add( ch );
				}
			Destination dest = _item.Text.GetDestination();
			graphics.StartHyperlink( dest.Page.AbsoluteIndex, dest.X, dest.Y );
			graphics.DrawString( x, y, buffer.ToString() );
			graphics.EndHyperlink();

			// 2. Draw point
			buffer = new CharBuffer();
			// Any leader format other than Dots, Dashes or Lines leaves a space, which makes the
			// leader blank.
			char point_ch = ' ';
			switch ( _item.Level.Leader )
			{
				case LeaderFormat.Dots:
					point_ch = '.';
					break;
				case LeaderFormat.Dashes:
					point_ch = '-';
					break;
				case LeaderFormat.Lines:
					point_ch = '_';
					break;
			}
			point = graphics.GetStringWidth( point_ch.ToString() );
			width += point;
			// The leader fills up to the page number, which ends at the full scene width; maxWidth
			// had the three-dot reserve taken off. Example: scene 200, dot 4, number 8 → caption
			// limit 188, leader up to 192.
			string number = dest.Page.FormattedNumber();
			float numberWidth = graphics.GetStringWidth( number );
			maxWidth += pointWidth - numberWidth;
			// Leader characters are added until the running width reaches the page number. If the
			// text already reached it, no leader is drawn.
			while ( width < maxWidth )
			{
				buffer.Add( point_ch );
				width += point;
			}
			graphics.DrawString( buffer.ToString() );

			// 3. Draw page number
			x += _scene.Width - numberWidth;
			graphics.StartHyperlink( dest.Page.AbsoluteIndex, dest.X, dest.Y );
			graphics.DrawString( x, y, number );
			graphics.EndHyperlink();
		}
	}
}
