/*
 * Collects geometry from MoveTo, LineTo, CurveTo and ClosePath into a Path. OutPath then writes
 * the collected commands as PDF path operators, followed by painting and clipping operators chosen
 * from the Fill, Stroke, Clip and Alternate flags. Those flags apply to a single OutPath call:
 * afterwards it clears the commands and resets every flag, so callers set them again for each
 * path. The color, pattern and line-style setters write their operators immediately. While the
 * operator is inactive nothing is written, and OutPath leaves the commands and flags untouched, so
 * they carry over to the next call.
 */
namespace Infragistics.Documents.Reports.PDF.Operators
{
    using Infragistics.Documents.Reports.Graphics;

    internal class PathOperator : Operator
	{
		private Path _path;

		/// <summary>
		/// Fill, stroke, clip and alternate are one-shot flags that OutPath reads and then resets
		/// to false.
		/// </summary>
		private bool _fill;

		private bool _stroke;

		private bool _clip;

		/// <summary>
		/// When set, OutPath uses the even-odd forms W*, B* and f* instead of the nonzero-winding
		/// forms W, B and f.
		/// </summary>
		private bool _alternate;

		public PathOperator()
		{
			_path = new Path();
		}

		public bool Alternate
		{
            get
            {
                return _alternate;
            }

            set
            {
                _alternate = value;
            }
		}

		public bool Clip
		{
            get
            {
                return _clip;
            }

            set
            {
                _clip = value;
            }
		}

		public bool Fill
		{
            get
            {
                return _fill;
            }

            set
            {
                _fill = value;
            }
		}

		public Path Path
		{
            get
            {
                return _path;
            }
		}

		public bool Stroke
		{
            get
            {
                return _stroke;
            }

            set
            {
                _stroke = value;
            }
		}

		public void ClosePath()
		{
            _path.ClosePath();
		}

		public void CurveTo(
			float x1,
			float y1,
			float x2,
			float y2,
			float x3,
			float y3)
		{
			_path.CurveTo(x1, y1, x2, y2, x3, y3);
		}

		public void LineTo(float x, float y)
		{
            _path.LineTo(x, y);
		}

		public void MoveTo(float x, float y)
		{
            _path.MoveTo(x, y);
		}

		public void OutPath()
		{
			if (_active)
			{
				// Each command is written as its coordinates followed by m, l or c, and ClosePath
				// as h. For example, MoveTo(10, 20) then LineTo(30, 20) writes the pair 10 20 with
				// m, then the pair 30 20 with l.
				foreach (IPathCommand command in _path.Commands)
				{
					switch (command.Type)
					{
						case CommandType.MoveTo:
                            MoveToCommand moveTo = (MoveToCommand)command;

							_writer.Write(moveTo.X);
							_writer.Write(" ");
							_writer.Write(moveTo.Y);
							_writer.Write(" m ");
						break;

						case CommandType.LineTo:
							LineToCommand lineTo = (LineToCommand)command;

							_writer.Write(lineTo.X);
							_writer.Write(" ");
							_writer.Write(lineTo.Y);
							_writer.Write(" l ");
						break;

						case CommandType.CurveTo:
                            CurveToCommand bezierTo = (CurveToCommand)command;

							_writer.Write(bezierTo.X1);
							_writer.Write(" ");
							_writer.Write(bezierTo.Y1);
							_writer.Write(" ");
							_writer.Write(bezierTo.X2);
							_writer.Write(" ");
							_writer.Write(bezierTo.Y2);
							_writer.Write(" ");
							_writer.Write(bezierTo.X3);
							_writer.Write(" ");
							_writer.Write(bezierTo.Y3);
							_writer.Write(" c ");
						break;

						case CommandType.ClosePath:
							_writer.Write("h ");
						break;
					}
				}
                // Clearing the commands here makes the next path start empty; commands added while
                // inactive never reach this line and stay queued.
                _path.Commands.Clear();

				// The clip operator is written first so it applies to the path-ending operator
				// that follows. When neither fill nor stroke is set, n ends the path without
				// painting, so a clip-only path produces "W n" or "W* n".
				if (_alternate)
				{
					if (_clip)
					{
						_writer.Write("W* ");
					}

					// Exactly one of these four fill/stroke tests matches, so each path gets
					// exactly one painting or no-op operator.
					if (_fill && _stroke)
					{
						_writer.Write("B* ");
					}

					if (!_fill && !_stroke)
					{
						_writer.Write("n ");
					}

					if (_fill && !_stroke)
					{
						_writer.Write("f* ");
					}

					// Stroke alone writes S in both branches, because the winding rule does not
					// affect stroking.
					if (!_fill && _stroke)
					{
						_writer.Write("S ");
					}
				}
				else
				{
					if (_clip)
					{
						_writer.Write("W ");
					}

					if (_fill && _stroke)
					{
						_writer.Write("B ");
					}

					if (!_fill && !_stroke)
					{
						_writer.Write("n ");
					}

					if (_fill && !_stroke)
					{
						_writer.Write("f ");
					}

					if (!_fill && _stroke)
					{
						_writer.Write("S ");
					}
				}
				_writer.Write((byte)'\n');

				// Resetting the flags means a following OutPath with no flags set ends its path
				// with n.
				_fill      = false;
				_stroke    = false;
				_clip      = false;
				_alternate = false;
				_empty     = false;
			}
		}

		public void SetFillPattern(PDF.Pattern pattern)
		{
			if (pattern == null)
			{
				throw new System.ArgumentNullException("pattern");
			}

			// Selects the Pattern color space and then the named pattern as the fill color,
			// followed by a newline.
			if (_active)
			{
				_writer.Write("/Pattern cs ");
				_writer.Write("/");
				_writer.Write(pattern.ResourceName());
				_writer.Write(" scn ");
				_writer.Write((byte)'\n');

				_empty = false;
			}
		}

		public void SetFillColor(float r, float g, float b)
		{
			// Writes the three components as given, followed by rg, which sets the nonstroking
			// (fill) color; SetStrokeColor uses RG for the stroke color.
			if (_active)
			{
				_writer.Write(r);
				_writer.Write(" ");
				_writer.Write(g);
				_writer.Write(" ");
				_writer.Write(b);
				_writer.Write(" rg ");
				_empty = false;
			}
		}

		public void SetLineCap(int value)
		{
			// The line-cap, line-join, miter-limit and line-width setters each write one operand
			// with its operator (J, j, M or w) and mark the buffer as non-empty.
			if (_active)
			{
				_writer.Write(value);
				_writer.Write(" J ");
				_empty = false;
			}
		}

		public void SetLineJoin(int value)
		{
			if (_active)
			{
				_writer.Write(value);
				_writer.Write(" j ");
				_empty = false;
			}
		}

		public void SetLineMiterLimit(float value)
		{
			if (_active)
			{
				_writer.Write(value);
				_writer.Write(" M ");
				_empty = false;
			}
		}

		public void SetLinePattern(float[] pattern)
		{
			if (pattern == null)
			{
				throw new System.ArgumentNullException("pattern");
			}

			// Writes a dash array with phase 0. For example, {3, 2} gives "[3 2] 0 d", and an
			// empty array gives "[] 0 d", which means a solid line.
			if (_active)
			{
				_writer.Write("[");
				int length = pattern.Length;

				for (int i = 0; i < length; i++)
				{
					_writer.Write(pattern[i]);

					if (i < length - 1)
					{
						_writer.Write(" ");
					}
				}
				_writer.Write("] ");
				_writer.Write("0 d ");
				_empty = false;
			}
		}

		public void SetLineWidth(float value)
		{
			if (_active)
			{
				_writer.Write(value);
				_writer.Write(" w ");
				_empty = false;
			}
		}

		public void SetStrokeColor(float r, float g, float b)
		{
			if (_active)
			{
				_writer.Write(r);
				_writer.Write(" ");
				_writer.Write(g);
				_writer.Write(" ");
				_writer.Write(b);
				_writer.Write(" RG ");
				_empty = false;
			}
		}
	}
}
