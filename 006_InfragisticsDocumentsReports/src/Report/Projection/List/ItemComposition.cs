/*
 * Draws one list item by drawing its content areas in order. Before the first area, when
 * ShowBullet is set, the item's bullet or counter is drawn at the item's left, level with that
 * area's top. ResetScene narrows the scene by the list's bullet indent so content starts to the
 * right of the bullet. DrawBullet draws either a single glyph or a counter formatted through the
 * list's template, depending on the bullet type.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Text.Atoms;
using Infragistics.Documents.Reports.Utils;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Projection.List
{
	/// <summary>
	/// Summary description for ItemComposition.
	/// </summary>
	internal class ItemComposition : Composition
	{
		ListItem _item;
		/// <summary>
		/// Defaults to false, so no bullet is drawn unless it is set.
		/// </summary>
		bool _showBullet;

		public ItemComposition( ListItem item )
		{
			_item = item;
		}

		public bool ShowBullet
		{
			get
			{
				return _showBullet;
			}
			set
			{
				_showBullet = value;
			}
		}

		public override void Draw( IGraphics graphics )
		{
			if ( _width <= 0 || _height <= 0 ) return;

			Point pt = this.ClientToView( 0, 0 );
			float o_Left = pt.X;
			float o_Top = pt.Y;
			bool first = true;
			foreach ( Area area in _content )
			{
				if ( first && _showBullet )
				{
					float x = o_Left;
					float y = o_Top + area.Top;
					// The counter is the item's Index plus the list's StartNumber; for example,
					// Index 2 with StartNumber 1 gives 3.
					int ind = _item.Index + _item.List.StartNumber;
					DrawBullet( graphics, _item.List.Bullets, x, y, ind );
					first = false;
				}
				area.Draw( graphics );
			}
		}

		public override void ResetScene()
		{
			base.ResetScene();

			// Shifting Left and shrinking Width by the same indent keeps the scene's right edge
			// where it was.
			_scene.Left += _item.List.Bullets.Indent; 
			_scene.Width -= _item.List.Bullets.Indent;
		}

		private static void DrawBullet( IGraphics graphics, Bullets bullets, float x, float y, int number )
		{
			graphics.Font = bullets.Style.Font;
			graphics.Brush = bullets.Style.Brush;
			x += bullets.OffsetX;
			y += bullets.OffsetY;

			int glyph = 0;
			switch ( bullets.Type )
			{
				case BulletType.BlackCircle:
					glyph = 9679;
					break;
				case BulletType.WhiteCircle:
					glyph = 9675;
					break;
				case BulletType.BlackSquare:
					glyph = 9632;
					break;
				case BulletType.WhiteSquare:
					glyph = 9633;
					break;
				case BulletType.Asterisk:
					glyph = 42;
					break;
				case BulletType.Custom:
					glyph = bullets.Glyph;
					break;
			}
            // A positive glyph draws that one character and returns. Every other case falls
            // through to the counter formats, including a Custom type whose Glyph is 0 or
            // negative.
            if ( glyph > 0 )
            {
                graphics.DrawString( x, y, ( (char)glyph ).ToString() );
                return;
            }

			// Template is a format string whose {0} receives the counter text. A type matched by
			// neither switch draws an empty string.
			string bullet = "";
			switch ( bullets.Type )
			{
				case BulletType.Decimal:
					bullet = string.Format( bullets.Template, number.ToString() );
					break;
				case BulletType.SmallLetters:
					bullet = string.Format( bullets.Template, Converter.ToLetterNumber( number ) );
					break;
				case BulletType.BigLetters:
					bullet = string.Format( bullets.Template, Converter.ToLetterNumber( number ).ToUpper() );
					break;
				case BulletType.SmallRoman:
					bullet = string.Format( bullets.Template, Converter.ToRomanNumber( number ) );
					break;
				case BulletType.BigRoman:
					bullet = string.Format( bullets.Template, Converter.ToRomanNumber( number ).ToUpper() );
					break;
			}
			graphics.DrawString( x, y, bullet );
		}
	}
}
