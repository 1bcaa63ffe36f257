/*
 * Draws a polygon through the shape's points, filled with its brush and outlined with its pen.
 */
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Projection.Shapes
{
	/// <summary>
	/// Summary description for PolygonArea.
	/// </summary>
	internal class PolygonArea : Area
	{
		Infragistics.Documents.Reports.Report.Shapes.Polygon _polygon;

		public PolygonArea( Infragistics.Documents.Reports.Report.Shapes.Polygon polygon )
		{
			_polygon = polygon;
		}

		public override void Draw( IGraphics graphics )
		{
			if ( _width <= 0 || _height <= 0 ) return;

			Point pt = this.ClientToView( 0, 0 );
			float x = pt.X + _scene.Left;
			float y = pt.Y + _scene.Top;
			int count = _polygon.Points.Length;
			Point[] points = new Point[count];
			// Points are copied into a new array shifted by the scene origin, leaving the shape's
			// own array untouched. For example, local (5, 10) with origin (100, 200) becomes (105,
			// 210).
			for ( int i = 0; i < count; i++ )
			{
				Point point = _polygon.Points[i];
				points[i] = new Point( x + point.X, y + point.Y );
			}
			graphics.Pen = _polygon.Pen;
			graphics.Brush = _polygon.Brush;
			graphics.DrawPolygon( points, PaintMode.All );
		}
	}
}
