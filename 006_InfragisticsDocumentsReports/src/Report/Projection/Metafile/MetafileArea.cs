/*
 * Draws a metafile element inside a saved graphics state. It clips to the area's bounds and
 * borders, paints the background, and replays the metafile at the scene offset using the element's
 * active scale and the report's font mapper. It then draws the borders on top and restores the
 * state so the clip does not affect later drawing.
 */
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Projection.Metafile
{
	/// <summary>
	/// Summary description for MetafileArea.
	/// </summary>
	internal class MetafileArea: Area
	{
		Infragistics.Documents.Reports.Report.Metafile _metafile;
		
		public MetafileArea( Infragistics.Documents.Reports.Report.Metafile metafile )
		{
			_metafile = metafile;
		}

		public override void Draw( IGraphics graphics )
		{
			if ( _width <= 0 || _height <= 0 ) return;

			graphics.SaveState();

			Point pt = this.ClientToView( 0, 0 );
			float o_x = pt.X;
			float o_y = pt.Y;
						
			ClipBounds( graphics, o_x, o_y, _width, _height, _borders );
			DrawBackground( graphics, o_x, o_y, _width, _height, _background );
						
			float x  = o_x + this._scene.Left;
			float y  = o_y + this._scene.Top;

			_metafile.Value.Playback( graphics, x, y, _metafile.ActiveScale, _metafile.Report.FontMapper );

			DrawBorders( graphics, o_x, o_y, _width, _height, _borders );
			
			graphics.RestoreState();
		}
	}
}
