/*
 * Draws an ellipse filled with its brush and outlined with its pen, at the scene origin plus the
 * ellipse's X and Y. A non-zero Angle rotates it about its GetCenter point, shifted by the scene
 * origin, inside a saved state.
 */
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Projection.Shapes
{
	/// <summary>
	/// Summary description for EllipseArea.
	/// </summary>
	internal class EllipseArea : Area
	{
		Infragistics.Documents.Reports.Report.Shapes.Ellipse _ellipse;

		public EllipseArea( Infragistics.Documents.Reports.Report.Shapes.Ellipse ellipse )
		{
			_ellipse = ellipse;
		}

		public override void Draw( IGraphics graphics )
		{
			if ( _width <= 0 || _height <= 0 ) return;

			Point pt = this.ClientToView( 0, 0 );
			float x = pt.X + _scene.Left;
			float y = pt.Y + _scene.Top;
			graphics.Pen = _ellipse.Pen;
			graphics.Brush = _ellipse.Brush;
			// Angle 0 draws directly with no state save. Both calls pass the same arguments, so a
			// change to one should be made to the other.
			if ( _ellipse.Angle == 0 )
			{
				graphics.DrawEllipse( x + _ellipse.X, y + _ellipse.Y, _ellipse.Width, _ellipse.Height, PaintMode.All );
				return;
			}

			Point center = _ellipse.GetCenter();
			graphics.SaveState();
			graphics.Rotate( x + center.X, y + center.Y, _ellipse.Angle );
			graphics.DrawEllipse( x + _ellipse.X, y + _ellipse.Y, _ellipse.Width, _ellipse.Height, PaintMode.All );
			graphics.RestoreState();
		}
	}
}
