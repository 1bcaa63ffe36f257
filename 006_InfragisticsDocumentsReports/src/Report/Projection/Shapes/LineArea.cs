/*
 * Draws a straight line between the shape's two endpoints with the line's pen, each endpoint
 * shifted by the scene origin. There is no rotation path, and no brush is set.
 */
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Projection.Shapes
{
	/// <summary>
	/// Summary description for LineArea.
	/// </summary>
	internal class LineArea : Area
	{
		Infragistics.Documents.Reports.Report.Shapes.Line _line;

		public LineArea( Infragistics.Documents.Reports.Report.Shapes.Line line )
		{
			_line = line;
		}

		public override void Draw( IGraphics graphics )
		{
			if ( _width <= 0 || _height <= 0 ) return;

			Point pt = this.ClientToView( 0, 0 );
			float x = pt.X + _scene.Left;
			float y = pt.Y + _scene.Top;
			graphics.Pen = _line.Pen;
			graphics.DrawLine( x + _line.X1, y + _line.Y1, x + _line.X2, y + _line.Y2 );
		}
	}
}
