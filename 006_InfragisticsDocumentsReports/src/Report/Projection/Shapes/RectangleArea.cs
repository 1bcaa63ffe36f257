/*
 * Draws a rectangle filled and outlined with its brush and pen, at the scene origin plus its X and
 * Y. A Radius of 0 gives square corners through DrawRectangle. Any other radius gives rounded
 * corners through DrawRoundedRect, with twice the radius passed as both corner dimensions. A
 * non-zero Angle wraps the same choice in a save, a rotation about the GetCenter point, and a
 * restore.
 */
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Projection.Shapes
{
	/// <summary>
	/// Summary description for RectangleArea.
	/// </summary>
	internal class RectangleArea : Area
	{
		Infragistics.Documents.Reports.Report.Shapes.Rectangle _rectangle;

		public RectangleArea( Infragistics.Documents.Reports.Report.Shapes.Rectangle rectangle )
		{
			_rectangle = rectangle;
		}

		public override void Draw( IGraphics graphics )
		{
			if ( _width <= 0 || _height <= 0 ) return;

			Point pt = this.ClientToView( 0, 0 );
			float x = pt.X + _scene.Left;
			float y = pt.Y + _scene.Top;
			graphics.Pen = _rectangle.Pen;
			graphics.Brush = _rectangle.Brush;
			if ( _rectangle.Angle == 0 )
			{
                // Example: Radius 4 passes 8 as both the corner width and height.
                float d = _rectangle.Radius * 2;
                if ( d == 0 )
                {
				    graphics.DrawRectangle( x + _rectangle.X, y + _rectangle.Y, _rectangle.Width, _rectangle.Height, PaintMode.All );
                }
                else
                {
                    graphics.DrawRoundedRect( x + _rectangle.X, y + _rectangle.Y, _rectangle.Width, _rectangle.Height, d, d, PaintMode.All );
                }
				return;
			}

			Point center = _rectangle.GetCenter();
			graphics.SaveState();
			// The rotation is set before the draw call and undone by RestoreState, so the
			// rectangle's own coordinates stay unrotated.
			graphics.Rotate( x + center.X, y + center.Y, _rectangle.Angle );
			float diameter = _rectangle.Radius * 2;
            if ( diameter == 0 )
            {
			    graphics.DrawRectangle( x + _rectangle.X, y + _rectangle.Y, _rectangle.Width, _rectangle.Height, PaintMode.All );
            }
            else
            {
			    graphics.DrawRoundedRect( x + _rectangle.X, y + _rectangle.Y, _rectangle.Width, _rectangle.Height, diameter, diameter, PaintMode.All );
            }
			graphics.RestoreState();
		}
	}
}
