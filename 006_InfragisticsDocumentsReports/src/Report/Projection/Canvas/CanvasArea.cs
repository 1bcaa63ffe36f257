/*
 * Replays a recorded canvas command stream onto an IGraphics target inside a report area. Draw
 * clips to the area, paints its background, moves the origin to the scene's top-left corner and
 * then hands the canvas stream and its report to Playback. Playback reads one opcode byte at a
 * time and calls the matching graphics method. Fonts, brushes, pens and images are stored in the
 * stream as integer indexes into the report's collections, so a stream can only be replayed
 * against the report it belongs to. Borders are drawn after playback, outside the translated
 * state, so they sit on top of the content.
 */
using System;
using System.IO;
using System.Collections.Generic;

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Targets;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report.Projection.Canvas
{
	class CanvasArea : Area
	{
		/// <summary>
		/// Opcode bytes of the canvas stream; each command is one of these bytes followed by its
		/// operands in the order the matching Playback case reads them, so any writer of the stream
		/// has to use the same values and order.
		/// </summary>
		private const int FONT = 1;
		private const int NULL_FONT = 2;
		private const int BRUSH = 3;
		private const int NULL_BRUSH = 4;
		private const int PEN = 5;
		private const int NULL_PEN = 6;
		private const int TEXT_POSITION = 7;
		private const int CHAR_SPACING = 8;
		private const int ALTERNATE = 9;
		private const int SAVE_CLIP = 10;
		private const int RESTORE_CLIP = 11;
		private const int SAVE_STATE = 12;
		private const int RESTORE_STATE = 13;
		private const int TRANSFORM = 14;
		private const int START_HYPERLINK = 15;
		private const int START_PAGE_HYPERLINK = 16;
		private const int PAUSE_HYPERLINK = 17;
		private const int RESUME_HYPERLINK = 18;
		private const int END_HYPERLINK = 19;
		private const int HYPERLINK_AREA = 20;
		private const int DRAW_STRING = 21;
		private const int DRAW_SPACING = 22;
		private const int DRAW_RECTANGLE = 23;
		private const int DRAW_ROUNDED_RECT = 24;
		private const int DRAW_LINE = 25;
		private const int DRAW_LINES = 26;
		private const int DRAW_POLYGON = 27;
		private const int DRAW_ELLIPSE = 28;
		private const int DRAW_ARC = 29;
		private const int DRAW_PIE = 30;
		private const int DRAW_CHORD = 31;
		private const int DRAW_CURVE = 32;
		private const int DRAW_CLOSED_CURVE = 33;
		private const int DRAW_BEZIER = 34;
		private const int DRAW_BEZIERS = 35;
		private const int START_SHAPE = 36;
		private const int MOVE_TO = 37;
		private const int LINE_TO = 38;
		private const int CURVE_TO = 39;
		private const int CLOSE_PATH = 40;
		private const int END_SHAPE = 41;
		private const int DRAW_IMAGE = 42;

		/// <summary>
		/// Source of both the command stream and the report whose font, brush, pen and image
		/// collections the stream's indexes refer to; both are read again on every Draw.
		/// </summary>
		private Infragistics.Documents.Reports.Report.Canvas _canvas;

		public CanvasArea(Infragistics.Documents.Reports.Report.Canvas canvas)
		{
			_canvas = canvas;
		}

		public override void Draw(IGraphics graphics)
		{
			// An area with zero or negative width or height draws nothing, not even background or
			// borders.
			if ( _width <= 0 || _height <= 0 )
			{
				return;
			}

			// The outer save undoes the clip set by ClipBounds; it is restored only after the
			// borders are drawn.
			graphics.SaveState();

			Point p = ClientToView(0, 0);

			float x = p.X;
			float y = p.Y;

			ClipBounds(graphics, x, y, _width, _height, _borders);
			DrawBackground(graphics, x, y, _width, _height, _background);

			// Stream coordinates are relative to the scene's top-left corner, e.g. a view origin
			// of (100, 50) with scene Left/Top of (5, 5) puts stream point (0, 0) at (105, 55).
			float dx = x + _scene.Left;
			float dy = y + _scene.Top;
			
			// The inner save isolates the translation and any font, brush, pen or transform set by
			// the stream, so DrawBorders runs in the untranslated view coordinates.
			graphics.SaveState();
			graphics.Translate(dx, dy);

			Playback(graphics, _canvas.Stream, _canvas.Report);

			graphics.RestoreState();
			DrawBorders(graphics, x, y, _width, _height, _borders);

			graphics.RestoreState();
		}

		/// <summary>
		/// Dispatch loop: each pass reads one opcode byte, reads that command's operands and makes
		/// one graphics call; it ends only when ReadByte returns -1 at end of stream.
		/// </summary>
		private static void Playback(IGraphics graphics, System.IO.Stream stream, Report report)
		{
			Infragistics.Documents.Reports.Report.Canvas.Reader reader = new Infragistics.Documents.Reports.Report.Canvas.Reader(stream);

			// Rewinding makes every Draw replay the whole stream from its first command, however
			// far it was read or written before.
			reader.Stream.Position = 0;

			while ( true )
			{
				int type = reader.ReadByte();

				if ( type == -1 )
				{
					break;
				}

				switch ( type )
				{
				case FONT:
					// The operand is an index into report.Fonts; BRUSH and PEN read indexes into
					// report.Brushes and report.Pens the same way.
					graphics.Font = report.Fonts[reader.ReadInt()];
					break;
				case NULL_FONT:
					graphics.Font = null;
					break;
				case BRUSH:
					graphics.Brush = report.Brushes[reader.ReadInt()];
					break;
				case NULL_BRUSH:
					graphics.Brush = null;
					break;
				case PEN:
					graphics.Pen = report.Pens[reader.ReadInt()];
					break;
				case NULL_PEN:
					graphics.Pen = null;
					break;
				case TEXT_POSITION:
					{
						// set position
						float x = reader.ReadFloat();
						float y = reader.ReadFloat();
						graphics.TextPosition = new Point(x, y);
					}
					break;
				case CHAR_SPACING:
					graphics.CharSpacing = reader.ReadFloat();
					break;
				case ALTERNATE:
					// ALTERNATE carries a single boolean that sets the fill mode used by later
					// filled shapes.
					graphics.AlternateFill = reader.ReadBoolean();
					break;
				case SAVE_CLIP:
					{
						float x = reader.ReadFloat();
						float y = reader.ReadFloat();
						float width = reader.ReadFloat();
						float height = reader.ReadFloat();

						// SAVE_CLIP pushes a clip rectangle and RESTORE_CLIP pops it; their
						// pairing, like SAVE_STATE and RESTORE_STATE, depends entirely on the
						// stream's order.
						graphics.SaveClip(x, y, width, height);
					}
					break;
				case RESTORE_CLIP:
					graphics.RestoreClip();
					break;
				case SAVE_STATE:
					graphics.SaveState();
					break;
				case RESTORE_STATE:
					graphics.RestoreState();
					break;
				case TRANSFORM:
					{
						float m11 = reader.ReadFloat();
						float m12 = reader.ReadFloat();
						float m21 = reader.ReadFloat();
						float m22 = reader.ReadFloat();
						float tx = reader.ReadFloat();
						float ty = reader.ReadFloat();

						// The six matrix values are stored in the order m11, m12, m21, m22, tx,
						// ty.
						graphics.Transform(new Matrix(m11, m12, m21, m22, tx, ty));
					}
					break;
				case START_HYPERLINK:
					{
						string dest = reader.ReadString();

						// A leading '#' marks an internal destination; any other string is passed
						// to StartHyperlink unchanged as an external link.
						if ( dest[0] == '#' )
						{
							dest = dest.Substring(1);

							if ( dest.StartsWith("Page:") )
							{
								// The text after "#Page:" is split into one to three arguments:
								// page number; page number and y; or page number, x and y, with
								// positions converted by Converter.ToPoints. For "#Page:3", index
								// is 3 and x = y = 0.
								string[] args = Converter.Split(dest.Substring(5));
								int index = 1;
								float x = 0, y = 0;
								
								switch ( args.Length )
								{
								case 1:
									index = Converter.ToInt(args[0]);
									break;
								case 2:
									index = Converter.ToInt(args[0]);
									y = Converter.ToPoints(args[1]);
									break;
								case 3:
									index = Converter.ToInt(args[0]);
									x = Converter.ToPoints(args[1]);
									y = Converter.ToPoints(args[2]);
									break;
								default:
									break;
								}
								// The page number is 1-based here, so "#Page:3" starts a link to
								// page index 2; any other argument count keeps the default of 1
								// and links to index 0 at (0, 0).
								graphics.StartHyperlink(index - 1, x, y);
							}
							else
							{
								// Any other internal name is looked up among the report's targets;
								// each target found starts a link to its destination page and
								// position.
								List<ReportTarget> targets = report.GetTarget(dest);

								if ( targets == null )
								{
									// An unknown target name skips straight to the next opcode
									// without starting any link.
									continue;
								}

								for ( int i = 0; i < targets.Count; i++ )
								{
									ReportTarget target = targets[i];
									graphics.StartHyperlink(target.Destination.Page.AbsoluteIndex, target.Destination.X, target.Destination.Y);
								}
							}
						}
						else
						{
							graphics.StartHyperlink(dest);
						}
					}
					break;
				case START_PAGE_HYPERLINK:
					{
						// Unlike the "#Page:" string form, this binary form passes the page index
						// through unchanged, with no 1-based adjustment.
						int index = reader.ReadInt();
						float x = reader.ReadFloat();
						float y = reader.ReadFloat();

						graphics.StartHyperlink(index, x, y);
					}
					break;
				case PAUSE_HYPERLINK:
					// PAUSE_HYPERLINK only pauses the link, so RESUME_HYPERLINK can continue the
					// same link, for example after a line break. END_HYPERLINK closes it.
					graphics.PauseHyperlink();
					break;
				case RESUME_HYPERLINK:
					graphics.ResumeHyperlink();
					break;
				case END_HYPERLINK:
					graphics.EndHyperlink();
					break;
				case HYPERLINK_AREA:
					{
						float x = reader.ReadFloat();
						float y = reader.ReadFloat();
						float width = reader.ReadFloat();
						float height = reader.ReadFloat();

						// Adds a clickable rectangle to the current hyperlink.
						graphics.AddHyperlinkArea(x, y, width, height);
					}
					break;
				case DRAW_STRING:
					{
						float x = reader.ReadFloat();
						float y = reader.ReadFloat();
						string s = reader.ReadString();

						graphics.DrawString(x, y, s);
					}
					break;
				case DRAW_SPACING:
					{
						// DRAW_SPACING carries only a width; where it is drawn depends on the
						// TextPosition set by an earlier command.
						float width = reader.ReadFloat();

						graphics.DrawSpacing(width);
					}
					break;
				case DRAW_RECTANGLE:
					{
						float x = reader.ReadFloat();
						float y = reader.ReadFloat();
						float width = reader.ReadFloat();
						float height = reader.ReadFloat();
						// Filled shapes end with a PaintMode stored as a single byte and cast back
						// to the enum.
						PaintMode mode = (PaintMode)reader.ReadByte();

						graphics.DrawRectangle(x, y, width, height, mode);
					}
					break;
				case DRAW_ROUNDED_RECT:
					{
						float x = reader.ReadFloat();
						float y = reader.ReadFloat();
						float width = reader.ReadFloat();
						float height = reader.ReadFloat();
						float arcWidth = reader.ReadFloat();
						float arcHeight = reader.ReadFloat();
						PaintMode mode = (PaintMode)reader.ReadByte();

						graphics.DrawRoundedRect(x, y, width, height, arcWidth, arcHeight, mode);
					}
					break;
				case DRAW_LINE:
					{
						float x1 = reader.ReadFloat();
						float y1 = reader.ReadFloat();
						float x2 = reader.ReadFloat();
						float y2 = reader.ReadFloat();

						graphics.DrawLine(x1, y1, x2, y2);
					}
					break;
				case DRAW_LINES:
					{
						// Point lists come from ReadPoints as one array; DRAW_LINES has no
						// PaintMode operand.
						Point[] points = reader.ReadPoints();

						graphics.DrawLines(points);
					}
					break;
				case DRAW_POLYGON:
					{
						Point[] points = reader.ReadPoints();
						PaintMode mode = (PaintMode)reader.ReadByte();

						graphics.DrawPolygon(points, mode);
					}
					break;
				case DRAW_ELLIPSE:
					{
						float x = reader.ReadFloat();
						float y = reader.ReadFloat();
						float width = reader.ReadFloat();
						float height = reader.ReadFloat();
						PaintMode mode = (PaintMode)reader.ReadByte();

						graphics.DrawEllipse(x, y, width, height, mode);
					}
					break;
				case DRAW_ARC:
					{
						float x = reader.ReadFloat();
						float y = reader.ReadFloat();
						float width = reader.ReadFloat();
						float height = reader.ReadFloat();
						float start = reader.ReadFloat();
						float sweep = reader.ReadFloat();
						PaintMode mode = (PaintMode)reader.ReadByte();

						graphics.DrawArc(x, y, width, height, start, sweep, mode);
					}
					break;
				case DRAW_PIE:
					{
						float x = reader.ReadFloat();
						float y = reader.ReadFloat();
						float width = reader.ReadFloat();
						float height = reader.ReadFloat();
						float start = reader.ReadFloat();
						float sweep = reader.ReadFloat();
						PaintMode mode = (PaintMode)reader.ReadByte();

						graphics.DrawPie(x, y, width, height, start, sweep, mode);
					}
					break;
				case DRAW_CHORD:
					{
						float x = reader.ReadFloat();
						float y = reader.ReadFloat();
						float width = reader.ReadFloat();
						float height = reader.ReadFloat();
						float start = reader.ReadFloat();
						float sweep = reader.ReadFloat();
						PaintMode mode = (PaintMode)reader.ReadByte();

						graphics.DrawChord(x, y, width, height, start, sweep, mode);
					}
					break;
				case DRAW_CURVE:
					{
						Point[] points = reader.ReadPoints();
						// The float t is read after the points, matching the order in which they
						// are stored.
						float t = reader.ReadFloat();

						graphics.DrawCurve(points, t);
					}
					break;
				case DRAW_CLOSED_CURVE:
					{
						Point[] points = reader.ReadPoints();
						float t = reader.ReadFloat();
						PaintMode mode = (PaintMode)reader.ReadByte();

						// DRAW_CLOSED_CURVE adds a PaintMode after the points and t.
						graphics.DrawClosedCurve(points, t, mode);
					}
					break;
				case DRAW_BEZIER:
					{
						float x1 = reader.ReadFloat();
						float y1 = reader.ReadFloat();
						float x2 = reader.ReadFloat();
						float y2 = reader.ReadFloat();
						float x3 = reader.ReadFloat();
						float y3 = reader.ReadFloat();
						float x4 = reader.ReadFloat();
						float y4 = reader.ReadFloat();
						
						// DRAW_BEZIER stores four points as eight floats, each point as x then y.
						graphics.DrawBezier(x1, y1, x2, y2, x3, y3, x4, y4);
					}
					break;
				case DRAW_BEZIERS:
					{
						Point[] points = reader.ReadPoints();
						PaintMode mode = (PaintMode)reader.ReadByte();

						graphics.DrawBeziers(points, mode);
					}
					break;
				case START_SHAPE:
					{
						// START_SHAPE opens a path painted with this mode; MOVE_TO, LINE_TO,
						// CURVE_TO and CLOSE_PATH build it until END_SHAPE.
						PaintMode mode = (PaintMode)reader.ReadByte();

						graphics.StartShape(mode);
					}
					break;
				case MOVE_TO:
					{
						float x = reader.ReadFloat();
						float y = reader.ReadFloat();

						graphics.MoveTo(x, y);
					}
					break;
				case LINE_TO:
					{
						float x = reader.ReadFloat();
						float y = reader.ReadFloat();

						graphics.LineTo(x, y);
					}
					break;
				case CURVE_TO:
					{
						float x1 = reader.ReadFloat();
						float y1 = reader.ReadFloat();
						float x2 = reader.ReadFloat();
						float y2 = reader.ReadFloat();
						float x3 = reader.ReadFloat();
						float y3 = reader.ReadFloat();
						
						// CURVE_TO stores three points as six floats.
						graphics.CurveTo(x1, y1, x2, y2, x3, y3);
					}
					break;
				case CLOSE_PATH:
					graphics.ClosePath();
					break;
				case END_SHAPE:
					graphics.EndShape();
					break;
				case DRAW_IMAGE:
					{
						// The image index comes before the geometry; the background colour is
						// optional and preceded by a boolean flag, so it stays null when the flag
						// is false; opacity is read last.
						Infragistics.Documents.Reports.Graphics.Image image = report.Images[reader.ReadInt()];
						float x = reader.ReadFloat();
						float y = reader.ReadFloat();
						float width = reader.ReadFloat();
						float height = reader.ReadFloat();
						Color bkgColor = null;
						if ( reader.ReadBoolean() )
						{
							bkgColor = reader.ReadColor();
						}
						float opacity = reader.ReadFloat();

						graphics.DrawImage(image, x, y, width, height, bkgColor, opacity);
						break;
					}
				}
			}
		}
	}
}
