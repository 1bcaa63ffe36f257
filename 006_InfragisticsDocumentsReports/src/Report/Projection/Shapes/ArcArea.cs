/*
 * Draws an arc outline with the arc's pen, using border only and no fill, offset by the scene
 * origin. A non-zero Angle rotates the drawing about the arc's GetCenter point, shifted by the
 * same origin.
 */
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Projection.Shapes
{
	/// <summary>
	/// Summary description for ArcArea.
	/// </summary>
	internal class ArcArea : Area
	{
		Infragistics.Documents.Reports.Report.Shapes.Arc _arc;

		public ArcArea( Infragistics.Documents.Reports.Report.Shapes.Arc arc )
		{
			_arc = arc;
		}

		public override void Draw( IGraphics graphics )
		{
			if ( _width <= 0 || _height <= 0 ) return;

			Point pt = this.ClientToView( 0, 0 );
			float x = pt.X + _scene.Left;
			float y = pt.Y + _scene.Top;
			graphics.Pen = _arc.Pen;
			// An unrotated arc skips the save, rotate and restore. On the rotated path,
			// RestoreState undoes the rotation so it does not affect later drawing.
			if ( _arc.Angle == 0 )
			{
				graphics.DrawArc( x + _arc.X, y + _arc.Y, _arc.Width, _arc.Height, _arc.StartAngle, _arc.EndAngle, PaintMode.Border );
				return;
			}

			Point center = _arc.GetCenter();
			graphics.SaveState();
			graphics.Rotate( x + center.X, y + center.Y, _arc.Angle );
			graphics.DrawArc( x + _arc.X, y + _arc.Y, _arc.Width, _arc.Height, _arc.StartAngle, _arc.EndAngle, PaintMode.Border );
			graphics.RestoreState();
		}
	}
}
