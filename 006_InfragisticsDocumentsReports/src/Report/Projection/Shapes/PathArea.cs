/*
 * Replays a vector path as one shape, filled and outlined with the path's brush and pen.
 * StartShape opens the shape, each command adds a step with its points shifted by the scene
 * origin, and EndShape finishes it.
 */
using System;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Projection.Shapes
{
	/// <summary>
	/// Summary description for PathArea.
	/// </summary>
	internal class PathArea : Area
	{
		Infragistics.Documents.Reports.Report.Shapes.Path _path;

		public PathArea( Infragistics.Documents.Reports.Report.Shapes.Path path )
		{
			_path = path;
		}

		public override void Draw( IGraphics graphics )
		{
			if ( _width <= 0 || _height <= 0 ) return;

			Point pt = this.ClientToView( 0, 0 );
			float x = pt.X + _scene.Left;
			float y = pt.Y + _scene.Top;
			graphics.Pen = _path.Pen;
			graphics.Brush = _path.Brush;
			
			graphics.StartShape( PaintMode.All );

			// Commands are replayed in stored order because each LineTo and CurveTo continues from
			// the point before it. A command whose Type matches none of the cases is skipped.
			foreach ( IPathCommand command in _path.Data.Commands )
			{
				switch ( command.Type )
				{
					case CommandType.MoveTo:
						// The cast relies on Type agreeing with the command's concrete class; if
						// they disagree, it throws InvalidCastException.
						MoveToCommand move_command = (MoveToCommand)command;
						graphics.MoveTo( x + move_command.X, y + move_command.Y );
						break;
					case CommandType.LineTo:
						LineToCommand line_command = (LineToCommand)command;
						graphics.LineTo( x + line_command.X, y + line_command.Y );
						break;
					case CommandType.CurveTo:
						CurveToCommand curve_command = (CurveToCommand)command;
						graphics.CurveTo( x + curve_command.X1, y + curve_command.Y1, 
							x + curve_command.X2, y + curve_command.Y2,
							x + curve_command.X3, y + curve_command.Y3 );
						break;
					case CommandType.ClosePath:
						graphics.ClosePath();
						break;
				}
			}
			graphics.EndShape();
		}
	}
}
