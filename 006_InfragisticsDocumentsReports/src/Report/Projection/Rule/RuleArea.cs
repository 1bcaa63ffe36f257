/*
 * Draws a horizontal rule as one line across the scene width, using the rule's pen inside a saved
 * graphics state.
 */
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Projection.Rule
{
	/// <summary>
	/// Summary description for RuleArea.
	/// </summary>
	internal class RuleArea: Area
	{
		Infragistics.Documents.Reports.Report.Rule _rule; 

		public RuleArea( Infragistics.Documents.Reports.Report.Rule rule )
		{
			_rule = rule;
		}

		public override void Draw( IGraphics graphics )
		{
			if ( _width <= 0 || _height <= 0 ) return;

			graphics.SaveState();

			Point pt = this.ClientToView( 0, 0 );
			float o_Left = pt.X;
			float o_Top  = pt.Y;
			
			float x1 = o_Left + _scene.Left;
			// Moving down half the pen width keeps the line's whole thickness below the scene top
			// instead of straddling it.
			float y1 = o_Top  + _scene.Top + _rule.Pen.Width / 2;
			float x2 = x1 + _scene.Width;
			float y2  = y1;

			graphics.Pen = _rule.Pen;
			graphics.DrawLine( x1, y1, x2, y2 );

			graphics.RestoreState();
		}
	}
}
