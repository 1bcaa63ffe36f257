/*
 * Holds the laid-out lines of a quick-text block, with its font and brush, and draws them word by
 * word with an optional bullet or number. The lines stay in memory until Attach writes them to a
 * FileBuffer and drops the in-memory collection. After that, GetLines rebuilds a new collection
 * from the stored marker on every request, so Lines, Draw and Empty work whether or not Attach has
 * run. SaveLine and LoadLine define the stored layout of a line and must keep the same field
 * order. ResetScene shifts the scene right by OffsetX, and Draw shifts the text down by OffsetY.
 */
using System;

using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report.Projection.QuickText
{
	class QuickTextComposition : Composition
	{
        /// <summary>
        /// A value of -1, set in the constructor, selects a bullet character; any value of 0 or
        /// more is drawn as a number followed by a period.
        /// </summary>
        private int _number;
        private float _interval;
        private bool _showBullet;
        private float _lineHeight;

		// retrieved or saved lines
		private LineCollection _lines;
        /// <summary>
        /// Line count kept separately because _lines is set to null once Attach has stored the
        /// lines.
        /// </summary>
        private int _linesCount;

		// text font and brush
		private Font _font;
		private Brush _brush;

		// start offset
        private float _offsetX;
        private float _offsetY;

		// file buffer marker for fast resume
		IMarker _marker = null;

		// flags
		private bool _first;
		private bool _last;

		public QuickTextComposition(Font font, Brush brush)
		{
            _number = -1;
			_font = font;
			_brush = brush;

			_lines = new LineCollection();
		}

        public bool First
        {
            get { return _first; }
            set { _first = value; }
        }

        public float Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }

        public bool Last
        {
            get { return _last; }
            set { _last = value; }
        }

        public float LineHeight
        {
            get { return _lineHeight; }
            set { _lineHeight = value; }
        }

        /// <summary>
        /// After Attach, each get builds a new collection from the buffer, so changes made to the
        /// returned lines are not stored back.
        /// </summary>
        public LineCollection Lines
        {
            get
            {
                return GetLines();
            }
        }

        public int Number
        {
            get { return _number; }
            set { _number = value; }
        }

        public float OffsetX
        {
            get { return _offsetX; }
            set { _offsetX = value; }
        }

        public float OffsetY
        {
            get { return _offsetY; }
            set { _offsetY = value; }
        }

        public bool ShowBullet
        {
            get { return _showBullet; }
            set { _showBullet = value; }
        }

		/// <summary>
		/// When _fake is set, clipping, background, borders and the state save/restore are skipped,
		/// so the Font, Brush and CharSpacing set below stay on the graphics object after Draw
		/// returns.
		/// </summary>
		public override void Draw(IGraphics graphics)
		{
			if (_width <= 0 || _height <= 0)
			{
				return;
			}

			Point p = ClientToView(0, 0);

			float x = p.X;
			float y = p.Y;

			if (!_fake)
			{
				graphics.SaveState();
				ClipBounds(graphics, x, y, _width, _height, _borders);
				DrawBackground(graphics, x, y, _width, _height, _background);
			}

			float dx = x + _scene.Left;
			float dy = y + _scene.Top + _offsetY;

			float left = dx;
			float dTop = dy;

			graphics.Font = _font;
			graphics.Brush = _brush;
			graphics.CharSpacing = 0;

			// unordered list bullet
			if (_showBullet)
			{
				// The bullet is placed half a line height to the right of the area's left edge,
				// not the scene's, at the first line's top; with a line height of 12 it sits at x
				// + 6.
				float xb = x + _lineHeight / 2;
				float yb = y + _scene.Top + _offsetY;

				if (_number < 0)
				{
					graphics.DrawString(xb, yb, '\u25CF'.ToString());
				}
				else
				{
					// Number 3 is drawn as "3.".
					graphics.DrawString(xb, yb, String.Format("{0}.", _number.ToString()));
				}
			}

			// the compositions lines
			LineCollection lines = GetLines();

			// line count
			int count = 0;
			// Index of the last line, used so the interval is added only between lines: three
			// lines of height 12 with interval 4 start at dy, dy + 16 and dy + 32.
			int last = lines.Count - 1;

			// draw text units from all lines
			foreach (Line line in lines)
			{
				// the indent
				left += line.Indent;

				// the index
				int index = 0;

				// draw units
				foreach (Unit u in line.Units)
				{
					// the type
					UnitType type = u.Type;
					
					switch (type)
					{
						case UnitType.Word:

							Word word = (Word)u;

							// draw word
                            graphics.DrawString(left, dTop, word.Text.ToString());

                            // A word's extra width is drawn as spacing placed right after the
                            // word's own width.
                            if (word.ExtraWidth > 0)
                            {
                                graphics.TextPosition = new Point(left + word.Width, dTop);
                                graphics.DrawSpacing(word.ExtraWidth);
                            }

							break;

						case UnitType.Space:

							// draw space except if at the end of line
							if (index < line.ActiveCount)
							{
                                graphics.TextPosition = new Point(left, dTop);
                                graphics.DrawSpacing(u.Width + u.ExtraWidth);
							}
							break;
					}

					// Every unit advances the x position by its width plus extra width, including
					// units that were not drawn and EOL units.
					left += u.Width + u.ExtraWidth;
					index++;
				}
                // restore left
                left = dx;
                
                // update next line position
                dTop += _lineHeight;

                if (count < last)
                {
                    dTop += _interval;
                }

                // count lines
                count++;
			}

			if (!_fake)
			{
				DrawBorders(graphics, x, y, _width, _height, _borders);
				graphics.RestoreState();
			}
		}

		public override bool Empty
		{
			get
			{
                // Until Attach runs, the count is refreshed from the live collection; afterwards
                // the count saved by Attach is used.
                if (_marker == null)
                {
                    _linesCount = _lines.Count;
                }

                if (_empty || _linesCount == 0)
				{
					return true;
				}
				return false;
			}
			set
			{
				_empty = value;
			}
		}

        /// <summary>
        /// Moves the scene's left edge right by OffsetX and shrinks its width by the same amount,
        /// keeping the right edge in place: Left 0 and Width 200 with OffsetX 10 become 10 and 190.
        /// </summary>
        public override void ResetScene()
        {
            base.ResetScene ();

            _scene.Left += _offsetX;
            _scene.Width -= _offsetX;
        }


        /// <summary>
        /// Stores the lines in the file buffer only once, writing the line count followed by each
        /// line; once the marker is set, later calls do nothing.
        /// </summary>
        public void Attach(FileBuffer  fb)
        {
            if (_marker == null)
            {
                IWriter writer = fb.GetWriter();

                // lines data
                _linesCount = _lines.Count;
                writer.WriteInt(_linesCount);

                foreach (Line line in _lines)
                {
                    QuickTextComposition.SaveLine(line, writer);
                }

                _lines = null;

                _marker = writer.Close();
            }
        }

        private LineCollection GetLines()
        {
            if (_marker != null)
            {
                // The reader starts at the marker, so the first int is the line count that Attach
                // wrote.
                IReader reader = _marker.FileBuffer.GetReader(_marker);
                LineCollection lines = new LineCollection();

                int linesCount = reader.ReadInt();

                for (int i = 0; i < linesCount; i++)
                {
                    Line line = new Line();
                    LoadLine(line, reader);
                    lines.Add(line);
                }

                return lines;
            }

            return _lines;
        }

        /// <summary>
        /// Reads fields in the order SaveLine writes them: indent, wrapped, active width, active
        /// count, unit count, then for each unit its type, its characters if it is a word, its
        /// width and its extra width.
        /// </summary>
        private static void LoadLine(Line line, IReader reader)
        {
            line.Indent = reader.ReadFloat();
            line.Wrapped = reader.ReadBoolean();
            line.ActiveWidth = reader.ReadFloat();
            line.ActiveCount = reader.ReadInt();

            int unitsCount = reader.ReadInt();

            for (int j = 0; j < unitsCount; j++)
            {
                UnitType type = (UnitType)reader.ReadInt();
                Unit unit = null;

                switch (type)
                {
                    case UnitType.Word:
                        {
                            Word word = new Word();
                            int wordLength = reader.ReadInt();

                            for (int ii = 0; ii < wordLength; ii++)
                            {
                                // Word text is stored as a length followed by that many
                                // characters, read one at a time.
                                word.Text.Add(reader.ReadChar());
                            }

                            unit = word;
                        }
                        break;
                    case UnitType.Space:
                        unit = new Space();
                        break;
                    case UnitType.EOL:
                        unit = new EOL();
                        break;
                }

                // Every unit type, including Space and EOL, stores a width and an extra width
                // after its type.
                unit.Width = reader.ReadFloat();
                unit.ExtraWidth = reader.ReadFloat();
                line.Units.Add(unit);
            }
        }

        private static void SaveLine(Line line, IWriter writer)
        {
            writer.WriteFloat(line.Indent);
            writer.WriteBoolean(line.Wrapped);
            writer.WriteFloat(line.ActiveWidth);
            writer.WriteInt(line.ActiveCount);
            writer.WriteInt(line.Units.Count);

            foreach (Unit unit in line.Units)
            {
                writer.WriteInt((int)unit.Type);

                // Only words carry data beyond the type and the two widths.
                if (unit.Type == UnitType.Word)
                {
                    Word word = (Word)unit;

                    writer.WriteInt(word.Text.Count);

                    foreach (char c in word.Text)
                    {
                        writer.WriteChar(c);
                    }
                }

                writer.WriteFloat(unit.Width);
                writer.WriteFloat(unit.ExtraWidth);
            }
        }
    }
}
