/*
 * Draws one index entry. The caption is drawn in its level's style, followed by a space and then
 * each target's formatted page number. Each page number is a hyperlink to that target's page and
 * position. The numbers continue from the current text position and wrap to a new, indented line
 * when the next one would pass the scene's right edge.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.Targets;
using Infragistics.Documents.Reports.Report.Text;

namespace Infragistics.Documents.Reports.Report.Projection.Index
{
	/// <summary>
	/// Summary description for ItemArea.
	/// </summary>
	internal class ItemArea : Area
	{
		Item _item;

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

			// Point
			Point pt = this.ClientToView( 0, 0 );
			float x = pt.X + _scene.Left;  // from left
			float o_x = x;
			float y = pt.Y + _scene.Top;   // from top

			// Caption
			graphics.DrawString( o_x, y, _item.Caption );

			// Targets
			graphics.DrawString( " " );
			// count is the number of separators still owed, so every target except the last gets
			// ", " appended. With three targets, the first two read "4, " and "9, " and the last
			// reads "12".
			int count = _item.Targets.Count - 1;
			foreach ( ReportTarget target in _item.Targets )
			{
				Destination dest = target.Destination;
				string page_num = dest.Page.FormattedNumber();
				if ( count > 0 )
				{
					page_num = string.Format( "{0}, ", page_num );
					count--;
				}
				float width = graphics.GetStringWidth( page_num );
				// A number that would overrun the right edge moves down one font line height. The
				// new line is indented from the caption's left by the width of five spaces.
				if ( graphics.TextPosition.X + width > o_x + this.Scene.Width )
				{
					float lineHeight = graphics.FontMetrics.Height;
					float d_y = graphics.TextPosition.Y + lineHeight;
					float d_x = o_x + graphics.GetStringWidth( "     " );
					graphics.TextPosition = new Point( d_x, d_y );
				}
				graphics.StartHyperlink( dest.Page.AbsoluteIndex, dest.X, dest.Y );
				graphics.DrawString( page_num );
				graphics.EndHyperlink();
			}
		}
	}
}
