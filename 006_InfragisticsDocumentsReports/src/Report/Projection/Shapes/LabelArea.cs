/*
 * Draws a shape label's text with its font and brush, at the scene origin plus the label's X and
 * Y. Nothing is drawn when the area is empty or the text is null or empty.
 */
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Projection.Shapes
{
	/// <summary>
	/// Summary description for LabelArea.
	/// </summary>
	internal class LabelArea : Area
	{
		Infragistics.Documents.Reports.Report.Shapes.Label _label;

		public LabelArea( Infragistics.Documents.Reports.Report.Shapes.Label label )
		{
			_label = label;
		}

		public override void Draw( IGraphics graphics )
		{
			if ( _width <= 0 || _height <= 0 || string.IsNullOrEmpty( _label.Text ) ) return;

			Point pt = this.ClientToView( 0, 0 );
			float x = pt.X + _scene.Left;
			float y = pt.Y + _scene.Top;
			
            graphics.Font = _label.Font;
			graphics.Brush = _label.Brush;

			if ( _label.Angle == 0 )
			{
				graphics.DrawString( x + _label.X, y + _label.Y, _label.Text );
				return;
			}

			graphics.SaveState();
			// Unlike the other shapes, a rotated label turns about its own anchor point rather
			// than a computed center, so the text pivots around where it starts.
			graphics.Rotate( x + _label.X, y + _label.Y, _label.Angle );
			graphics.DrawString( x + _label.X, y + _label.Y, _label.Text );
			graphics.RestoreState();
		}
	}
}
