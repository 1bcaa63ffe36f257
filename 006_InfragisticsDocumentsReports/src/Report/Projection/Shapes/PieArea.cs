/*
 * Draws a pie slice from StartAngle to EndAngle, filled and outlined with the pie's brush and pen,
 * at the scene origin plus the pie's X and Y.
 */
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Projection.Shapes
{
	/// <summary>
	/// Summary description for PieArea.
	/// </summary>
	internal class PieArea : Area
	{
		Infragistics.Documents.Reports.Report.Shapes.Pie _pie;

		public PieArea( Infragistics.Documents.Reports.Report.Shapes.Pie pie )
		{
			_pie = pie;
		}

		public override void Draw( IGraphics graphics )
		{
			if ( _width <= 0 || _height <= 0 ) return;

			Point pt = this.ClientToView( 0, 0 );
			float x = pt.X + _scene.Left;
			float y = pt.Y + _scene.Top;
			graphics.Pen = _pie.Pen;
			graphics.Brush = _pie.Brush;
			// A non-zero Angle rotates the whole slice about its GetCenter point, shifted by the
			// scene origin. The save and restore pair keeps that rotation from reaching later
			// drawing.
			if ( _pie.Angle == 0 )
			{
				graphics.DrawPie( x + _pie.X, y + _pie.Y, _pie.Width, _pie.Height, _pie.StartAngle, _pie.EndAngle, PaintMode.All );
				return;
			}

			Point center = _pie.GetCenter();
			graphics.SaveState();
			graphics.Rotate( x + center.X, y + center.Y, _pie.Angle );
			graphics.DrawPie( x + _pie.X, y + _pie.Y, _pie.Width, _pie.Height, _pie.StartAngle, _pie.EndAngle, PaintMode.All );
			graphics.RestoreState();
		}
	}
}
