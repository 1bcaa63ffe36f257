/*
 * Draws connected segments through the polyline's points using its pen only. No brush is set here,
 * and nothing is filled.
 */
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Projection.Shapes
{
	/// <summary>
	/// Summary description for PolylineArea.
	/// </summary>
	internal class PolylineArea : Area
	{
		Infragistics.Documents.Reports.Report.Shapes.Polyline _polyline;

		public PolylineArea( Infragistics.Documents.Reports.Report.Shapes.Polyline polyline )
		{
			_polyline = polyline;
		}

		public override void Draw( IGraphics graphics )
		{
			if ( _width <= 0 || _height <= 0 ) return;

			Point pt = this.ClientToView( 0, 0 );
			float x = pt.X + _scene.Left;
			float y = pt.Y + _scene.Top;
			int count = _polyline.Points.Length;
			Point[] points = new Point[count];
			// Each point is shifted by the scene origin into a fresh array, so the polyline's own
			// points stay in local coordinates.
			for ( int i = 0; i < count; i++ )
			{
				Point point = _polyline.Points[i];
				points[i] = new Point( x + point.X, y + point.Y );
			}
			graphics.Pen = _polyline.Pen;
			graphics.DrawLines( points );
		}
	}
}
