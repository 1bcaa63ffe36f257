/*
 * Records drawing calls as a compact binary command stream instead of painting them, and takes
 * part in report layout as a block that owns one drawing area. Each drawing or state call writes a
 * one-byte code from Functions, then its operands, through Writer into an in-memory stream; Reader
 * decodes the same encoding. Fonts, brushes, pens and images are written as indexes into tables
 * shared on the report, so each object is stored once no matter how many canvases use it. The
 * canvas also tracks the current font metrics, text cursor, transformation matrix and a
 * save/restore stack, so callers can measure text and query state while recording. Measure places
 * a CanvasArea into the composition through a resumable state machine that can ask for a break
 * before the canvas.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Linq;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.Projection.Canvas;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report
{
    /// <summary>
    /// A report block that is also a graphics surface: every IGraphics call is turned into a record
    /// appended to Stream, and layout is handled through Measure and GetBounds. The recorded stream
    /// only holds indexes for fonts, brushes, pens and images, so it can only be read back together
    /// with the owning report's tables.
    /// </summary>
    internal class Canvas : DecoratedBlock,
                            ICanvas,
                            IGraphics
    {
        #region Private

        /// <summary>
        /// Snapshot of the drawing settings taken by SaveState and SaveClip. The text position is
        /// not part of it, so restoring a state leaves the text cursor where it is.
        /// </summary>
        private class State
        {
            private Font _font;
            private Brush _brush;
            private Pen _pen;
            private Matrix _matrix;
            private float _charSpacing;
            private bool _alternateFill;

            public bool AlternateFill
            {
                get { return _alternateFill; }
                set { _alternateFill = value; }
            }

            public Brush Brush
            {
                get { return _brush; }
                set { _brush = value; }
            }

            public float CharSpacing
            {
                get { return _charSpacing; }
                set { _charSpacing = value; }
            }

            public Font Font
            {
                get { return _font; }
                set { _font = value; }
            }

            public Matrix Matrix
            {
                get { return _matrix; }
                set { _matrix = value; }
            }

            public Pen Pen
            {
                get { return _pen; }
                set { _pen = value; }
            }
        }

        /// <summary>
        /// Decodes values in the same byte layout Writer produces; each method consumes exactly the
        /// bytes its Writer counterpart writes, so reads must follow the same order as the writes.
        /// </summary>
        public class Reader
        {
            private Stream _stream;

            public Reader(Stream stream)
            {
                _stream = stream;
            }

            public Stream Stream
            {
                get { return _stream; }
            }

            /// <summary>
            /// Any nonzero byte reads as true. Stream.ReadByte returns -1 at the end of the stream,
            /// and that is nonzero too, so reading past the end yields true.
            /// </summary>
            public bool ReadBoolean()
            {
                int b = _stream.ReadByte();
                if (b != 0)
                {
                    return true;
                }
                return false;
            }

            public int ReadByte()
            {
                return _stream.ReadByte();
            }

            /// <summary>
            /// Four bytes in alpha, red, green, blue order, matching Writer.Write(Color).
            /// </summary>
            public Color ReadColor()
            {
                byte a = (byte)_stream.ReadByte();
                byte r = (byte)_stream.ReadByte();
                byte g = (byte)_stream.ReadByte();
                byte b = (byte)_stream.ReadByte();
                return new Color(a, r, g, b);
            }

            /// <summary>
            /// The four bytes go to BitConverter as they come, so the float is read in the
            /// machine's byte order, the same order Writer.Write(float) gets from
            /// BitConverter.GetBytes.
            /// </summary>
            public float ReadFloat()
            {
                byte[] buffer = new byte[4];
                buffer[0] = (byte)_stream.ReadByte();
                buffer[1] = (byte)_stream.ReadByte();
                buffer[2] = (byte)_stream.ReadByte();
                buffer[3] = (byte)_stream.ReadByte();
                return BitConverter.ToSingle(buffer, 0);
            }

            /// <summary>
            /// Assembles a big-endian integer: the first byte is most significant. For example,
            /// bytes 00 00 01 02 give (1 &lt;&lt; 8) | 2 = 258.
            /// </summary>
            public int ReadInt()
            {
                int b1 = _stream.ReadByte();
                int b2 = _stream.ReadByte();
                int b3 = _stream.ReadByte();
                int b4 = _stream.ReadByte();
                b1 = b1 << 24;
                b2 = b2 << 16;
                b3 = b3 << 8;
                return b1 | b2 | b3 | b4;
            }

            /// <summary>
            /// A count written as a big-endian int, then that many x and y float pairs. A count of
            /// zero gives an empty array.
            /// </summary>
            public Point[] ReadPoints()
            {
                int i = 0;
                int n = ReadInt();
                Point[] points = new Point[n];
                while (i < n)
                {
                    float x = ReadFloat();
                    float y = ReadFloat();
                    points[i++] = new Point(x, y);
                }
                return points;
            }

            /// <summary>
            /// A character count, then two bytes per character with the high byte first, rebuilt
            /// into one UTF-16 code unit each, mirroring Writer.Write(string).
            /// </summary>
            public string ReadString()
            {
                int i = 0;
                int n = ReadInt();
                CharBuffer ch = new CharBuffer();
                while (i < n)
                {
                    int b1 = _stream.ReadByte();
                    int b2 = _stream.ReadByte();
                    ch.Add((char)((b1 << 8) | b2));
                    i++;
                }
                return ch.ToString();
            }
        }

        /// <summary>
        /// Encodes the operands of canvas records. Integers are big-endian, floats use BitConverter
        /// byte order, and strings and point arrays are length-prefixed.
        /// </summary>
        public class Writer
        {
            private Stream _stream;

            public Writer(Stream stream)
            {
                _stream = stream;
            }

            public void Write(byte b)
            {
                _stream.WriteByte(b);
            }

            /// <summary>
            /// Most significant byte first. For example, 258 is written as 00 00 01 02. Record
            /// indexes for fonts, brushes, pens and images go through this overload.
            /// </summary>
            public void Write(int value)
            {
                byte b1 = (byte)(value >> 24);
                byte b2 = (byte)(value >> 16);
                byte b3 = (byte)(value >> 8);
                byte b4 = (byte)(value);
                _stream.WriteByte(b1);
                _stream.WriteByte(b2);
                _stream.WriteByte(b3);
                _stream.WriteByte(b4);
            }

            /// <summary>
            /// Bytes are taken from BitConverter.GetBytes and written in that array order, so
            /// Reader.ReadFloat must hand them back to BitConverter unchanged.
            /// </summary>
            public void Write(float value)
            {
                byte[] bytes = BitConverter.GetBytes(value);
                _stream.WriteByte(bytes[0]);
                _stream.WriteByte(bytes[1]);
                _stream.WriteByte(bytes[2]);
                _stream.WriteByte(bytes[3]);
            }

            public void Write(bool value)
            {
                if (value)
                {
                    _stream.WriteByte(1);
                }
                else
                {
                    _stream.WriteByte(0);
                }
            }

            /// <summary>
            /// Alpha first, then red, green and blue, one byte each.
            /// </summary>
            public void Write(Color color)
            {
                _stream.WriteByte(color.A);
                _stream.WriteByte(color.R);
                _stream.WriteByte(color.G);
                _stream.WriteByte(color.B);
            }

            /// <summary>
            /// Six floats in the fixed order M11, M12, M21, M22, OffsetX, OffsetY; a reader has to
            /// take them back in the same order to rebuild the matrix.
            /// </summary>
            public void Write(Matrix matrix)
            {
                Write(matrix.M11);
                Write(matrix.M12);
                Write(matrix.M21);
                Write(matrix.M22);
                Write(matrix.OffsetX);
                Write(matrix.OffsetY);
            }

			/// <summary>
			/// The length is the number of UTF-16 code units, not bytes, and each unit is split
			/// into a high and a low byte. A null text fails on Length, which is why DrawString and
			/// StartHyperlink check for null before calling this.
			/// </summary>
			public void Write(string text)
			{
				Write(text.Length);
				foreach (char ch in text)
				{
					byte h = (byte)(ch >> 8);
					byte l = (byte)ch;
					Write(h);
					Write(l);
				}
			}

			/// <summary>
			/// The point count is written first so Reader.ReadPoints can size its array. Each point
			/// is then written as two floats, X before Y.
			/// </summary>
			public void Write(Point[] points)
			{
				Write(points.Length);
				foreach (Point p in points)
				{
					Write(p.X);
					Write(p.Y);
				}
			}
		}

		#endregion

		/// <summary>
		/// Starts with an empty command stream, an identity-like new Matrix and an empty state
		/// stack. AlternateFill starts as true, so setting it to true later writes no record.
		/// </summary>
		public Canvas(Report report)
            : base(report)
        {
            _stream = new MemoryStream();
            _writer = new Writer(_stream);
            _matrix = new Matrix();
            _states = new Stack<State>();
            _alternateFill = true;
        }

        /// <summary>
        /// The recorded command stream. Every record written by _writer ends up here, and it is
        /// exposed through the Stream property.
        /// </summary>
        private MemoryStream _stream;
        private Writer _writer;
        /// <summary>
        /// Running product of every Transform call, kept so Transformation can report the current
        /// matrix without reading the stream back.
        /// </summary>
        private Matrix _matrix;
        /// <summary>
        /// Shared by SaveState/RestoreState and SaveClip/RestoreClip; both pairs push and pop the
        /// same stack.
        /// </summary>
        private Stack<State> _states;
        /// <summary>
        /// TrueType metrics for the current font, looked up or created in the Font setter. While it
        /// is null, character widths are zero and DrawString does not advance the text cursor.
        /// </summary>
        private TTF.Font _ttFont;

        private Font _font;
        private Brush _brush;
        private Pen _pen;
        private float _fontSize;
        private float _fontAscent;
        private float _fontDescent;
        private float _fontHeight;
        /// <summary>
        /// Multiplier on glyph widths, set to 1.15 when a bold font is mapped to a TrueType face
        /// that is not itself bold, and 1.0 otherwise.
        /// </summary>
        private float _boldFactor;
        private bool _hyperlinkStarted;
        private bool _hyperlinkPaused;
        /// <summary>
        /// Text cursor, moved by DrawString, DrawSpacing and the TextPosition setter so the
        /// one-argument DrawString can continue where the last text ended.
        /// </summary>
        private float _posX;
        private float _posY;
        private float _charSpacing;
        private bool _alternateFill;
        private object parent;

        /// <summary>
        /// A record is written only when the value actually changes, so repeated sets of the same
        /// value add nothing to the stream.
        /// </summary>
        public bool AlternateFill
        {
            get { return _alternateFill; }
            set
            {
                if (_alternateFill != value)
                {
                    _alternateFill = value;
                    _writer.Write(Canvas.Functions.AlternateFill);
                    _writer.Write(_alternateFill);
                }
            }
        }

        /// <summary>
        /// Comparison is by reference, so assigning the same brush object again writes nothing,
        /// while an equal but distinct object writes a new record.
        /// </summary>
        public Brush Brush
        {
            get { return _brush; }
            set
            {
                if (!Object.ReferenceEquals(_brush, value))
                {
                    _brush = value;
                    if (_brush != null)
                    {
                        // A brush already known to the report reuses its index, so a brush shared
                        // by many canvases is stored once in the report's Brushes list.
                        if (_report.BrushIndexes.ContainsKey(_brush))
                        {
                            _writer.Write(Canvas.Functions.Brush);
                            _writer.Write(_report.BrushIndexes[_brush]);
                        }
                        else
                        {
                            // New brushes take the next free index, which equals the current table
                            // size. With two brushes registered, a third gets index 2 and is
                            // appended at position 2 of Brushes, keeping the index and the list
                            // position in step.
                            int index = _report.BrushIndexes.Count;
                            _report.BrushIndexes.Add(_brush, index);
                            _report.Brushes.Add(_brush);
                            _writer.Write(Canvas.Functions.Brush);
                            _writer.Write(index);
                        }
                    }
                    else
                    {
                        // Setting null writes a reset record with no operand.
                        _writer.Write(Canvas.Functions.ResetBrush);
                    }
                }
            }
        }

        /// <summary>
        /// The spacing is stored before it is written and is also added to every character width in
        /// GetCharWidth, so it affects both the record and the measured text width.
        /// </summary>
        public float CharSpacing
        {
            get { return _charSpacing; }
            set
            {
                if (_charSpacing != value)
                {
                    _charSpacing = value;
                    _writer.Write(Canvas.Functions.CharSpacing);
                    _writer.Write(_charSpacing);
                }
            }
        }

        /// <summary>
        /// Writes the font record and, when the font is not null, refreshes the cached TrueType
        /// face and all derived metrics. Assigning the same font object again does nothing, so
        /// metrics are only recomputed on a real change.
        /// </summary>
        public Font Font
        {
            get { return _font; }
            set
            {
                if (!Object.ReferenceEquals(_font, value))
                {
                    _font = value;
                    if (_font != null)
                    {
                        // Same indexing scheme as Brush: known fonts reuse their index, new fonts
                        // take index Count and are appended to Fonts in the same position.
                        if (_report.FontIndexes.ContainsKey(_font))
                        {
                            _writer.Write(Canvas.Functions.Font);
                            _writer.Write(_report.FontIndexes[_font]);
                        }
                        else
                        {
                            int index = _report.FontIndexes.Count;
                            _report.FontIndexes.Add(_font, index);
                            _report.Fonts.Add(_font);
                            _writer.Write(Canvas.Functions.Font);
                            _writer.Write(index);
                        }

                        // TrueType faces are cached on the report by name and style, so fonts that
                        // differ only in size share one loaded face.
                        TTF.FontHashKey resourceKey = new TTF.FontHashKey(_font.Name,
                                                                            _font.Style);
                        if (_report.TTFonts.ContainsKey(resourceKey) == true)
                        {
                            _ttFont = _report.TTFonts[resourceKey];
                        }
                        else
                        {
                            _ttFont = TTF.FontFactory.CreateFont(_font);
                            _report.TTFonts.Add(resourceKey, _ttFont);
                        }

                        // The face's ascent, descent and height are multiplied by the font size.
                        // For example, a 10-point font with an ascent of 0.9 gives an ascent of 9.
                        _fontSize = _font.Size;
                        _fontAscent = _fontSize * _ttFont.Ascent;
                        _fontDescent = _fontSize * _ttFont.Descent;
                        _fontHeight = _fontSize * _ttFont.Height;

                        // The bold factor is 1.15 only when the requested style is bold but the
                        // loaded face is not; otherwise it is 1.0, so a truly bold face is not
                        // widened twice.
                        FontStyle fs = _font.Style;
                        bool b = (fs & FontStyle.Bold) == FontStyle.Bold;
                        FontStyle fsTTF = _ttFont.Style;
                        bool bTTF = (fsTTF & FontStyle.Bold) == FontStyle.Bold;
                        if (b == true && bTTF == false)
                        {
                            _boldFactor = 1.15F;
                        }
                        else
                        {
                            _boldFactor = 1.0F;
                        }
                    }
                    else
                    {
                        // Clearing the face makes GetCharWidth return 0 and stops DrawString from
                        // advancing the cursor. The cached ascent, descent and height keep their
                        // last values.
                        _writer.Write(Canvas.Functions.ResetFont);

                        _ttFont = null;
                    }
                }
            }
        }

        /// <summary>
        /// Built on each read from the values cached by the Font setter; it is all zeros until a
        /// font is first set.
        /// </summary>
        public FontMetrics FontMetrics
        {
            get { return new FontMetrics(_fontAscent, _fontDescent, _fontHeight); }
        }

        public bool HyperlinkStarted
        {
            get { return _hyperlinkStarted; }
        }

        public bool HyperlinkPaused
        {
            get { return _hyperlinkPaused; }
        }

        public object Parent
        {
            get { return parent; }
        }

        public Pen Pen
        {
            get { return _pen; }
            set
            {
                if (!Object.ReferenceEquals(_pen, value))
                {
                    _pen = value;
                    if (_pen != null)
                    {
                        if (_report.PenIndexes.ContainsKey(_pen))
                        {
                            _writer.Write(Canvas.Functions.Pen);
                            _writer.Write(_report.PenIndexes[_pen]);
                        }
                        else
                        {
                            int index = _report.PenIndexes.Count;
                            _report.PenIndexes.Add(_pen, index);
                            _report.Pens.Add(_pen);
                            _writer.Write(Canvas.Functions.Pen);
                            _writer.Write(index);
                        }
                    }
                    else
                    {
                        _writer.Write(Canvas.Functions.ResetPen);
                    }
                }
            }
        }

        public MemoryStream Stream
        {
            get { return _stream; }
        }

        /// <summary>
        /// The record is written on every set, even when the point is unchanged. SetTextPosition
        /// then moves the tracked cursor only if the change exceeds its hundredth-unit tolerance.
        /// </summary>
        public Point TextPosition
        {
            get { return new Point(_posX, _posY); }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                _writer.Write(Canvas.Functions.TextPosition);
                _writer.Write(value.X);
                _writer.Write(value.Y);
                SetTextPosition(value.X, value.Y);
            }
        }

        /// <summary>
        /// Returns a clone, so a caller changing the returned matrix does not affect the running
        /// transform.
        /// </summary>
        public Matrix Transformation
        {
            get { return _matrix.Clone(); }
        }

        /// <summary>
        /// Font, brush and pen are restored through their setters, so any difference from the
        /// current value writes its own record after the restore record. Matrix, spacing and
        /// alternate fill are assigned to the fields directly and write nothing. An empty stack
        /// would throw, so callers check Count first.
        /// </summary>
        private void PopState()
        {
            State s = _states.Pop();
            Font = s.Font;
            Brush = s.Brush;
            Pen = s.Pen;
            _matrix = s.Matrix;
            _charSpacing = s.CharSpacing;
            _alternateFill = s.AlternateFill;
        }

        /// <summary>
        /// The matrix is cloned because Transform multiplies _matrix in place; without the copy,
        /// later transforms would also change the saved state.
        /// </summary>
        private void PushState()
        {
            State s = new State();
            s.Font = _font;
            s.Brush = _brush;
            s.Pen = _pen;
            s.Matrix = _matrix.Clone();
            s.CharSpacing = _charSpacing;
            s.AlternateFill = _alternateFill;
            _states.Push(s);
        }

        /// <summary>
        /// Positions are compared after truncation to hundredths, and the cursor moves only if
        /// either axis differs by more than one hundredth. For example, with _posX at 10.00, a new
        /// x of 10.01 gives 1000 against 1001, a difference of 1, and is ignored; 10.02 gives a
        /// difference of 2 and moves the cursor.
        /// </summary>
        private void SetTextPosition(float x,
                                        float y)
        {
            int px = (int)(_posX * 100);
            int py = (int)(_posY * 100);
            int x2 = (int)(x * 100);
            int y2 = (int)(y * 100);
            int dx = Math.Abs(px - x2);
            int dy = Math.Abs(py - y2);
            if (dx > 1 || dy > 1)
            {
                _posX = x;
                _posY = y;
            }
        }

        /// <summary>
        /// Writes a clickable region as four floats; it does not touch the hyperlink flags.
        /// </summary>
        public void AddHyperlinkArea(float x,
                                        float y,
                                        float width,
                                        float height)
        {
            _writer.Write(Canvas.Functions.HyperlinkArea);
            _writer.Write(x);
            _writer.Write(y);
            _writer.Write(width);
            _writer.Write(height);
        }

        /// <summary>
        /// The Clip methods reuse the matching Draw method with PaintMode.Clip, so clip shapes are
        /// recorded exactly like drawn ones and differ only in the final mode byte.
        /// </summary>
        public void ClipArc(float x,
                            float y,
                            float width,
                            float height,
                            float startAngle,
                            float endAngle)
        {
            DrawArc(x, y, width, height, startAngle, endAngle, PaintMode.Clip);
        }

        /// <summary>
        /// Goes straight to the overload that takes a mode, so the point-count check in
        /// DrawBeziers(Point[]) does not run here.
        /// </summary>
        public void ClipBeziers(Point[] points)
        {
            DrawBeziers(points, PaintMode.Clip);
        }

        public void ClipClosedCurve(Point[] points,
                                    float tension)
        {
            DrawClosedCurve(points, tension, PaintMode.Clip);
        }

        public void ClipChord(float x,
                                float y,
                                float width,
                                float height,
                                float startAngle,
                                float endAngle)
        {
            DrawChord(x, y, width, height, startAngle, endAngle, PaintMode.Clip);
        }

        public void ClipEllipse(float x,
                                float y,
                                float width,
                                float height)
        {
            DrawEllipse(x, y, width, height, PaintMode.Clip);
        }

        public void ClipPie(float x,
                            float y,
                            float width,
                            float height,
                            float startAngle,
                            float endAngle)
        {
            DrawPie(x, y, width, height, startAngle, endAngle, PaintMode.Clip);
        }

        public void ClipPolygon(Point[] points)
        {
            DrawPolygon(points, PaintMode.Clip);
        }

        public void ClipRectangle(float x,
                                    float y,
                                    float width,
                                    float height)
        {
            DrawRectangle(x, y, width, height, PaintMode.Clip);
        }

        public void ClipRoundedRect(float x,
                                    float y,
                                    float width,
                                    float height,
                                    float ew,
                                    float eh)
        {
            DrawRoundedRect(x, y, width, height, ew, eh, PaintMode.Clip);
        }

        /// <summary>
        /// ClosePath, CurveTo, MoveTo and LineTo only write their record; nothing here checks that
        /// StartShape came first.
        /// </summary>
        public void ClosePath()
        {
            _writer.Write(Canvas.Functions.ClosePath);
        }

        public void CurveTo(float x1,
                            float y1,
                            float x2,
                            float y2,
                            float x3,
                            float y3)
        {
            _writer.Write(Canvas.Functions.CurveTo);
            _writer.Write(x1);
            _writer.Write(y1);
            _writer.Write(x2);
            _writer.Write(y2);
            _writer.Write(x3);
            _writer.Write(y3);
        }

        /// <summary>
        /// The stroke overloads delegate to the mode overloads with PaintMode.Stroke; Fill and Clip
        /// methods do the same with their own mode.
        /// </summary>
        public void DrawArc(float x,
                            float y,
                            float width,
                            float height,
                            float startAngle,
                            float endAngle)
        {
            DrawArc(x, y, width, height, startAngle, endAngle, PaintMode.Stroke);
        }

        /// <summary>
        /// Record layout is the code, six floats in argument order, then the mode as one byte.
        /// </summary>
        public void DrawArc(float x,
                            float y,
                            float width,
                            float height,
                            float startAngle,
                            float endAngle,
                            PaintMode mode)
        {
            _writer.Write(Canvas.Functions.DrawArc);
            _writer.Write(x);
            _writer.Write(y);
            _writer.Write(width);
            _writer.Write(height);
            _writer.Write(startAngle);
            _writer.Write(endAngle);
            _writer.Write((byte)mode);
        }

        /// <summary>
        /// Eight floats, four control points in argument order, with no mode byte.
        /// </summary>
        public void DrawBezier(float x1,
                                float y1,
                                float x2,
                                float y2,
                                float x3,
                                float y3,
                                float x4,
                                float y4)
        {
            _writer.Write(Canvas.Functions.DrawBezier);
            _writer.Write(x1);
            _writer.Write(y1);
            _writer.Write(x2);
            _writer.Write(y2);
            _writer.Write(x3);
            _writer.Write(y3);
            _writer.Write(x4);
            _writer.Write(y4);
        }

        /// <summary>
        /// A chain of cubic curves needs one start point plus three per segment, so 4, 7 or 10
        /// points pass, and 5 or 6 are rejected.
        /// </summary>
        public void DrawBeziers(Point[] points)
        {
            if (points == null)
            {
                throw new ArgumentNullException("points");
            }
            int n = points.Length;
            if (n < 4 || ((n - 1) % 3) != 0)
            {
                throw new ArgumentOutOfRangeException("points", "[4, ...] AND MOD 3");
            }
            DrawBeziers(points, PaintMode.Stroke);
        }

        /// <summary>
        /// The point array is written with its count prefix, followed by the mode byte; this
        /// overload performs no count check of its own.
        /// </summary>
        public void DrawBeziers(Point[] points,
                                PaintMode mode)
        {
            _writer.Write(Canvas.Functions.DrawBeziers);
            _writer.Write(points);
            _writer.Write((byte)mode);
        }

        public void DrawChord(float x,
                                float y,
                                float width,
                                float height,
                                float startAngle,
                                float endAngle)
        {
            DrawChord(x, y, width, height, startAngle, endAngle, PaintMode.Stroke);
        }

        /// <summary>
        /// Same layout as DrawArc and DrawPie: six floats and a mode byte, told apart only by the
        /// record code.
        /// </summary>
        public void DrawChord(float x,
                                float y,
                                float width,
                                float height,
                                float startAngle,
                                float endAngle,
                                PaintMode mode)
        {
            _writer.Write(Canvas.Functions.DrawChord);
            _writer.Write(x);
            _writer.Write(y);
            _writer.Write(width);
            _writer.Write(height);
            _writer.Write(startAngle);
            _writer.Write(endAngle);
            _writer.Write((byte)mode);
        }

        public void DrawClosedCurve(Point[] points,
                                    float tension)
        {
            DrawClosedCurve(points, tension, PaintMode.Stroke);
        }

        /// <summary>
        /// The checks sit in the mode overload, so stroke, fill and clip calls are all validated
        /// alike. The tension float comes after the points and before the mode.
        /// </summary>
        public void DrawClosedCurve(Point[] points,
                                    float tension,
                                    PaintMode mode)
        {
            if (points == null)
            {
                throw new ArgumentNullException("points");
            }
            if (points.Length < 4)
            {
                throw new ArgumentOutOfRangeException("points", "[4, ...]");
            }
            _writer.Write(Canvas.Functions.DrawClosedCurve);
            _writer.Write(points);
            _writer.Write(tension);
            _writer.Write((byte)mode);
        }

        /// <summary>
        /// Open curves have no mode, so the record ends with the tension.
        /// </summary>
        public void DrawCurve(Point[] points,
                                float tension)
        {
            if (points == null)
            {
                throw new ArgumentNullException("points");
            }
            if (points.Length < 4)
            {
                throw new ArgumentOutOfRangeException("points", "[4, ...]");
            }
            _writer.Write(Canvas.Functions.DrawCurve);
            _writer.Write(points);
            _writer.Write(tension);
        }

        public void DrawEllipse(float x,
                                float y,
                                float width,
                                float height)
        {
            DrawEllipse(x, y, width, height, PaintMode.Stroke);
        }

        /// <summary>
        /// Bounding box as four floats, then the mode byte.
        /// </summary>
        public void DrawEllipse(float x,
                                float y,
                                float width,
                                float height,
                                PaintMode mode)
        {
            _writer.Write(Canvas.Functions.DrawEllipse);
            _writer.Write(x);
            _writer.Write(y);
            _writer.Write(width);
            _writer.Write(height);
            _writer.Write((byte)mode);
        }

        /// <summary>
        /// The shorter overloads pass null for no transparent color and 1.0 for full opacity.
        /// </summary>
        public void DrawImage(Infragistics.Documents.Reports.Graphics.Image image,
                            float x,
                            float y,
                            float width,
                            float height)
        {
            DrawImage(image, x, y, width, height, null, 1.0f);
        }

        public void DrawImage(Infragistics.Documents.Reports.Graphics.Image image,
                            float x,
                            float y,
                            float width,
                            float height,
                            Color transparentColor)
        {
            DrawImage(image, x, y, width, height, transparentColor, 1.0f);
        }

        public void DrawImage(Infragistics.Documents.Reports.Graphics.Image image,
                                float x,
                                float y,
                                float width,
                                float height,
                                float alpha)
        {
            DrawImage(image, x, y, width, height, null, alpha);
        }

        /// <summary>
        /// Record layout is the code, the image index, four floats for placement, a flag byte, the
        /// transparent color only when the flag is set, then alpha.
        /// </summary>
        public void DrawImage(Infragistics.Documents.Reports.Graphics.Image image,
                                float x,
                                float y,
                                float width,
                                float height,
                                Color transparentColor,
                                float alpha)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }
            // A fully transparent image writes no record at all and does not register the image
            // with the report. The null check comes first, so a null image throws even when alpha
            // is zero.
            if (alpha <= 0)
            {
                return;
            }
           
           _writer.Write(Canvas.Functions.DrawImage);
            // Images follow the same report-wide indexing as fonts, brushes and pens, so an image
            // drawn many times is stored once.
            if (_report.ImageIndexes.ContainsKey(image))
            {
                _writer.Write(_report.ImageIndexes[image]);
            }
            else
            {
                int index = _report.ImageIndexes.Count;
                _report.ImageIndexes.Add(image, index);
                _report.Images.Add(image);
                _writer.Write(index);
            }
            _writer.Write(x);
            _writer.Write(y);
            _writer.Write(width);
            _writer.Write(height);
            // The flag byte tells a reader whether four color bytes follow; without it the reader
            // could not tell where alpha begins.
            if (transparentColor != null)
            {
                _writer.Write(true);
                _writer.Write(transparentColor);
            }
            else
            {
                _writer.Write(false);
            }
            _writer.Write(alpha);
        }

        /// <summary>
        /// Lines have no paint mode, so the record ends after the two end points.
        /// </summary>
        public void DrawLine(float x1,
                                float y1,
                                float x2,
                                float y2)
        {
            _writer.Write(Canvas.Functions.DrawLine);
            _writer.Write(x1);
            _writer.Write(y1);
            _writer.Write(x2);
            _writer.Write(y2);
        }

        /// <summary>
        /// At least two points are needed for one segment; the array is written with its count
        /// prefix.
        /// </summary>
        public void DrawLines(Point[] points)
        {
            if (points == null)
            {
                throw new ArgumentNullException("points");
            }
            if (points.Length < 2)
            {
                throw new ArgumentOutOfRangeException("points", "[2, ...]");
            }
            _writer.Write(Canvas.Functions.DrawLines);
            _writer.Write(points);
        }

        public void DrawPie(float x,
                            float y,
                            float width,
                            float height,
                            float startAngle,
                            float endAngle)
        {
            DrawPie(x, y, width, height, startAngle, endAngle, PaintMode.Stroke);
        }

        /// <summary>
        /// Same layout as DrawArc, with its own record code.
        /// </summary>
        public void DrawPie(float x,
                            float y,
                            float width,
                            float height,
                            float startAngle,
                            float endAngle,
                            PaintMode mode)
        {
            _writer.Write(Canvas.Functions.DrawPie);
            _writer.Write(x);
            _writer.Write(y);
            _writer.Write(width);
            _writer.Write(height);
            _writer.Write(startAngle);
            _writer.Write(endAngle);
            _writer.Write((byte)mode);
        }

        public void DrawPolygon(Point[] points)
        {
            DrawPolygon(points, PaintMode.Stroke);
        }

        /// <summary>
        /// At least three points are required; stroke, fill and clip calls all pass through this
        /// check.
        /// </summary>
        public void DrawPolygon(Point[] points,
                                PaintMode mode)
        {
            if (points == null)
            {
                throw new ArgumentNullException("points");
            }
            if (points.Length < 3)
            {
                throw new ArgumentOutOfRangeException("points", "[3, ...]");
            }
            _writer.Write(Canvas.Functions.DrawPolygon);
            _writer.Write(points);
            _writer.Write((byte)mode);
        }

        public void DrawRectangle(float x,
                                    float y,
                                    float width,
                                    float height)
        {
            DrawRectangle(x, y, width, height, PaintMode.Stroke);
        }

        /// <summary>
        /// Four floats and a mode byte. Fill and clip rectangles use this same method.
        /// </summary>
        public void DrawRectangle(float x,
                                    float y,
                                    float width,
                                    float height,
                                    PaintMode mode)
        {
            _writer.Write(Canvas.Functions.DrawRectangle);
            _writer.Write(x);
            _writer.Write(y);
            _writer.Write(width);
            _writer.Write(height);
            _writer.Write((byte)mode);
        }

        public void DrawRoundedRect(float x,
                                    float y,
                                    float width,
                                    float height,
                                    float ew,
                                    float eh)
        {
            DrawRoundedRect(x, y, width, height, ew, eh, PaintMode.Stroke);
        }

        /// <summary>
        /// ew and eh follow the box in argument order before the mode byte. The record code is
        /// DrawRoundRect.
        /// </summary>
        public void DrawRoundedRect(float x,
                                    float y,
                                    float width,
                                    float height,
                                    float ew,
                                    float eh,
                                    PaintMode mode)
        {
            _writer.Write(Canvas.Functions.DrawRoundRect);
            _writer.Write(x);
            _writer.Write(y);
            _writer.Write(width);
            _writer.Write(height);
            _writer.Write(ew);
            _writer.Write(eh);
            _writer.Write((byte)mode);
        }

        /// <summary>
        /// The gap is recorded and also added to the tracked cursor so the next one-argument
        /// DrawString starts after it. Unlike TextPosition, this move bypasses the hundredth-unit
        /// tolerance.
        /// </summary>
        public void DrawSpacing(float width)
        {
            _writer.Write(Canvas.Functions.DrawSpacing);
            _writer.Write(width);
            _posX += width;
        }

        /// <summary>
        /// Continues text at the tracked cursor left by the previous DrawString, DrawSpacing or
        /// TextPosition call.
        /// </summary>
        public void DrawString(string text)
        {
            DrawString(_posX, _posY, text);
        }

        /// <summary>
        /// The record holds the start point and the text; the cursor is then moved to the end of
        /// the measured string. For example, starting at x 20, a text measured at 35 leaves the
        /// cursor at x 55 with y unchanged.
        /// </summary>
        public void DrawString(float x,
                                float y,
                                string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }
            _writer.Write(Canvas.Functions.DrawString);
            _writer.Write(x);
            _writer.Write(y);
            _writer.Write(text);
            // Without a TrueType face the text cannot be measured, so the cursor only moves to the
            // start point, subject to the tolerance, and does not advance past the text.
            SetTextPosition(x, y);
            if (_ttFont == null)
            {
                return;
            }
            float width = GetStringWidth(text);
            _posX = x + width;
            _posY = y;
        }

        /// <summary>
        /// Clears the started flag but leaves the paused flag as it was.
        /// </summary>
        public void EndHyperlink()
        {
            _writer.Write(Canvas.Functions.EndHyperlink);
            _hyperlinkStarted = false;
        }

        public void EndShape()
        {
            _writer.Write(Canvas.Functions.EndShape);
        }

        /// <summary>
        /// Fill variants reuse the Draw mode overloads with PaintMode.Fill, so their checks and
        /// record layout are identical to the stroked forms.
        /// </summary>
        public void FillArc(float x,
                            float y,
                            float width,
                            float height,
                            float startAngle,
                            float endAngle)
        {
            DrawArc(x, y, width, height, startAngle, endAngle, PaintMode.Fill);
        }

        public void FillBeziers(Point[] points)
        {
            DrawBeziers(points, PaintMode.Fill);
        }

        public void FillChord(float x,
                                float y,
                                float width,
                                float height,
                                float startAngle,
                                float endAngle)
        {
            DrawChord(x, y, width, height, startAngle, endAngle, PaintMode.Fill);
        }

        public void FillClosedCurve(Point[] points,
                                    float tension)
        {
            DrawClosedCurve(points, tension, PaintMode.Fill);
        }

        public void FillEllipse(float x,
                                float y,
                                float width,
                                float height)
        {
            DrawEllipse(x, y, width, height, PaintMode.Fill);
        }

        public void FillPie(float x,
                            float y,
                            float width,
                            float height,
                            float startAngle,
                            float endAngle)
        {
            DrawPie(x, y, width, height, startAngle, endAngle, PaintMode.Fill);
        }

        public void FillPolygon(Point[] points)
        {
            DrawPolygon(points, PaintMode.Fill);
        }

        public void FillRectangle(float x,
                            float y,
                            float width,
                            float height)
        {
            DrawRectangle(x, y, width, height, PaintMode.Fill);
        }

        public void FillRoundedRect(float x,
                                    float y,
                                    float width,
                                    float height,
                                    float ew,
                                    float eh)
        {
            DrawRoundedRect(x, y, width, height, ew, eh, PaintMode.Fill);
        }

        /// <summary>
        /// Records go straight into the memory stream, so there is nothing buffered to flush.
        /// </summary>
        public void Flush()
        {
        }

        /// <summary>
        /// Glyph widths are scaled by size over 1000, widened by the bold factor, and then the
        /// character spacing is added. For example, a 10-point font, glyph width 500, no synthetic
        /// bold and no spacing gives 10 * 1.0 * 500 / 1000 = 5; with synthetic bold it becomes
        /// 5.75.
        /// </summary>
        public float GetCharWidth(char ch)
        {
            if (_ttFont != null)
            {
                return (_fontSize * _boldFactor * _ttFont.GlyphWidth(ch) / 1000f) + _charSpacing;
            }
            return 0;
        }

        /// <summary>
        /// Sums per-character widths; control characters below a space are measured as spaces.
        /// Character spacing is added once per character, including the last one. An empty string
        /// gives 0.
        /// </summary>
        public float GetStringWidth(string text)
        {
            float sum = 0;
            int n = text.Length;
            for (int i = 0; i < n; i++)
            {
                char ch = text[i];
                if (ch < ' ')
                {
                    ch = ' ';
                }
                sum += GetCharWidth(ch);
            }
            return sum;
        }

        /// <summary>
        /// Stores the owning object exposed by Parent; a null owner is rejected so Parent is never
        /// reset to null through this call.
        /// </summary>
        public void InitializeParent(object parent)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }
            this.parent = parent;
        }

        public void LineTo(float x,
                            float y)
        {
            _writer.Write(Canvas.Functions.LineTo);
            _writer.Write(x);
            _writer.Write(y);
        }

        public void MoveTo(float x,
                            float y)
        {
            _writer.Write(Canvas.Functions.MoveTo);
            _writer.Write(x);
            _writer.Write(y);
        }

        /// <summary>
        /// Pause and Resume only flip the paused flag and write a record; they do not check that a
        /// hyperlink was started.
        /// </summary>
        public void PauseHyperlink()
        {
            _writer.Write(Canvas.Functions.PauseHyperlink);
            _hyperlinkPaused = true;
        }

        /// <summary>
        /// Uses the same stack as RestoreState, so it undoes the most recent save of either kind.
        /// With nothing saved it writes no record and changes nothing, which keeps the stream
        /// balanced with its saves.
        /// </summary>
        public void RestoreClip()
        {
            if (_states.Count > 0)
            {
                _writer.Write(Canvas.Functions.RestoreClip);
                PopState();
            }
        }

        /// <summary>
        /// An unmatched restore is ignored entirely rather than recorded, so the stream never holds
        /// more restores than saves.
        /// </summary>
        public void RestoreState()
        {
            if (_states.Count > 0)
            {
                _writer.Write(Canvas.Functions.RestoreState);
                PopState();
            }
        }

        public void ResumeHyperlink()
        {
            _writer.Write(Canvas.Functions.ResumeHyperlink);
            _hyperlinkPaused = false;
        }

        /// <summary>
        /// Builds a rotation about the given center and passes it to Transform, so both the stream
        /// and the running matrix get it.
        /// </summary>
        public void Rotate(float centerX,
                            float centerY,
                            float angle)
        {
            Matrix matrix = new Matrix();
            matrix.RotateAt(angle, new Point(centerX, centerY), MatrixOrder.Append);
            Transform(matrix);
        }

        /// <summary>
        /// The clip rectangle is recorded and the settings are pushed, so the matching RestoreClip
        /// or RestoreState brings back the font, brush, pen, matrix and flags that were current
        /// here.
        /// </summary>
        public void SaveClip(float x,
                                float y,
                                float width,
                                float height)
        {
            _writer.Write(Canvas.Functions.SaveClip);
            _writer.Write(x);
            _writer.Write(y);
            _writer.Write(width);
            _writer.Write(height);
            PushState();
        }

        /// <summary>
        /// Scale, Shear, Skew and Translate each build a fresh matrix and send it through Transform
        /// rather than writing their own record, so a reader only ever sees full matrices.
        /// </summary>
        public void Scale(float scaleX,
                            float scaleY)
        {
            Matrix matrix = new Matrix();
            matrix.Scale(scaleX, scaleY, MatrixOrder.Append);
            Transform(matrix);
        }

        public void Shear(float shearX,
                            float shearY)
        {
            Matrix matrix = new Matrix();
            matrix.Shear(shearX, shearY, MatrixOrder.Append);
            Transform(matrix);
        }

        public void Skew(float skewX,
                            float skewY)
        {
            Matrix matrix = new Matrix();
            matrix.Skew(skewX, skewY, MatrixOrder.Append);
            Transform(matrix);
        }

        /// <summary>
        /// The record is written before the push; PushState writes nothing itself.
        /// </summary>
        public void SaveState()
        {
            _writer.Write(Canvas.Functions.SaveState);
            PushState();
        }

        /// <summary>
        /// A null reference is ignored: no record is written and the started flag stays as it was.
        /// </summary>
        public void StartHyperlink(string reference)
        {
            if (reference != null)
            {
                _writer.Write(Canvas.Functions.StartHyperlink);
                _writer.Write(reference);
                _hyperlinkStarted = true;
            }
        }

        /// <summary>
        /// Links to a place in the report by page index and position rather than by a reference
        /// string, with its own record code.
        /// </summary>
        public void StartHyperlink(int pageIndex,
                                    float x,
                                    float y)
        {
            _writer.Write(Canvas.Functions.StartPageHyperlink);
            _writer.Write(pageIndex);
            _writer.Write(x);
            _writer.Write(y);
            _hyperlinkStarted = true;
        }

        /// <summary>
        /// Opens a path built from MoveTo, LineTo, CurveTo and ClosePath records; the mode byte
        /// decides how the finished shape is painted.
        /// </summary>
        public void StartShape(PaintMode mode)
        {
            _writer.Write(Canvas.Functions.StartShape);
            _writer.Write((byte)mode);
        }

        /// <summary>
        /// The isRect argument is not recorded; the call behaves like the one-argument overload.
        /// </summary>
        public void StartShape(PaintMode mode,
                                bool isRect)
        {
			StartShape(mode);
		}

        /// <summary>
        /// Writes the matrix and appends it to the running transform, so each new transform applies
        /// after the earlier ones.
        /// </summary>
        public void Transform(Matrix matrix)
        {
            if (matrix == null)
            {
                throw new ArgumentNullException("matrix");
            }
            _writer.Write(Canvas.Functions.Transform);
            _writer.Write(matrix);
            _matrix.Multiply(matrix, MatrixOrder.Append);
        }

        public void Translate(float offsetX,
                                float offsetY)
        {
            Matrix matrix = new Matrix();
            matrix.Translate(offsetX, offsetY, MatrixOrder.Append);
            Transform(matrix);
        }

        /// <summary>
        /// t is the sum of the left and right margins and is added to both dimensions of the
        /// result. For a relative width, h is the scene width minus t, scaled by the percentage:
        /// with scene width 500, margins 10 and 10 and 50%, h = 480 * 50 / 100 = 240, w stays 0,
        /// and the result is 20 by 260. For a fixed width both sides take the fixed value.
        /// </summary>
        public override Bounds GetBounds(Projection.Composition composition,
                                            IGraphics graphics)
        {
            float w = 0;
            float h = 0;
            float t = 0;
            if (_margins != null)
            {
                t += _margins.Left + _margins.Right;
            }
            switch (_width.Type)
            {
            case WidthType.Fixed:
                {
                    w = ((FixedWidth)_width).Value;
                    h = w;
                    break;
                }
            case WidthType.Relative:
                {
                    RelativeWidth rw = (RelativeWidth)_width;
                    h = composition.Scene.Width - t;
                    h = h * rw.Value / 100;
                    if (rw.Constraint != null)
                    {
                        w = rw.Constraint.Apply(w);
                        h = rw.Constraint.Apply(h);
                    }
                    break;
                }
            case WidthType.Max:
            case WidthType.Auto:
                {
                    h = composition.Scene.Width - t;
                    break;
                }
            }
            return new Bounds(w + t, h + t);
        }

        /// <summary>
        /// Works out the content width and height, then runs a state machine kept in _state between
        /// calls, so a call that returns BreakBefore can be followed by a new call that resumes
        /// from the saved state. Returns Ok once an area has been added or no area is needed.
        /// </summary>
        public override MeasureResult Measure(Projection.Composition composition,
                                                IGraphics graphics,
                                                MeasureMode mode)
        {
            CanvasArea area = null;
            float w = 0;
            switch (_width.Type)
            {
            case WidthType.Fixed:
                {
                    w = ((FixedWidth)_width).Value;
                    break;
                }
            // A relative width is a percentage of the scene width after margins, then clamped by
            // any constraint. For example, scene 600, margins 20 and 20, 50% gives (600 - 40) * 50
            // / 100 = 280.
            case WidthType.Relative:
                {
                    RelativeWidth rw = (RelativeWidth)_width;
                    w = composition.Scene.Width;
                    if (_margins != null)
                    {
                        w -= _margins.Left + _margins.Right;
                    }
                    w = w * rw.Value / 100;
                    if (rw.Constraint != null)
                    {
                        w = rw.Constraint.Apply(w);
                    }
                    break;
                }
            case WidthType.Max:
            case WidthType.Auto:
                {
                    w = composition.Scene.Width;
                    if (_margins != null)
                    {
                        w -= _margins.Left + _margins.Right;
                    }
                    break;
                }
            }
            // Margins wider than the scene would make the width negative, so it is clamped to
            // zero.
            if (w < 0)
            {
                w = 0;
            }
            // Fixed, Relative and Max replace this starting value; Auto replaces it only outside
            // MasterFlush, so a MasterFlush auto height keeps 65535.
            float h = 65535f;
            switch (_height.Type)
            {
            case HeightType.Fixed:
                {
                    h = ((FixedHeight)_height).Value;
                    break;
                }
            // Percentages are taken of the height still free in the composition after vertical
            // margins, not of the full page.
            case HeightType.Relative:
                {
                    RelativeHeight rh = (RelativeHeight)_height;
                    h = composition.ResidualHeight;
                    if (_margins != null)
                    {
                        h -= _margins.Top + _margins.Bottom;
                    }
                    h = h * rh.Value / 100;
                    if (rh.Constraint != null)
                    {
                        h = rh.Constraint.Apply(h);
                    }
                    break;
                }
            case HeightType.Max:
                {
                    h = composition.ResidualHeight;
                    if (_margins != null)
                    {
                        h -= _margins.Top + _margins.Bottom;
                    }
                    break;
                }
            case HeightType.Auto:
                {
                    if (mode != MeasureMode.MasterFlush)
                    {
                        h = composition.ResidualHeight;
                        if (_margins != null)
                        {
                            h -= _margins.Top + _margins.Bottom;
                        }
                    }
                    break;
                }
            }
            if (h < 0)
            {
                h = 0;
            }
            // Each case sets the next state before leaving the switch, and the loop runs until
            // End. If _state is already End on entry, no area is created and Ok is returned.
            while (_state != MeasureState.End)
            {
                switch (_state)
                {
                // Normal mode checks the fit first. Flush creates the area only while some height
                // remains and otherwise ends without one. MasterFlush always creates it.
                case MeasureState.Start:
                {
                    _freshBreak = false;
                    switch (mode)
                    {
                    case MeasureMode.Normal:
                    {
                        _state = MeasureState.CheckOffset;
                        break;
                    }
                    case MeasureMode.Flush:
                    {
                        if (composition.ResidualHeight > 0)
                        {
                            _state = MeasureState.Create;
                        }
                        else
                        {
                            _state = MeasureState.End;
                        }
                        break;
                    }
                    case MeasureMode.MasterFlush:
                    {
                        _state = MeasureState.Create;
                        break;
                    }
                    }
                    break;
                }
                // Reached on the call after a BreakBefore. It routes exactly like Start but sets
                // _freshBreak, marking that the canvas is now being placed after a break.
                case MeasureState.FreshBreak:
                {
                    _freshBreak = true;
                    switch (mode)
                    {
                    case MeasureMode.Normal:
                    {
                        _state = MeasureState.CheckOffset;
                        break;
                    }
                    case MeasureMode.Flush:
                    {
                        if (composition.ResidualHeight > 0)
                        {
                            _state = MeasureState.Create;
                        }
                        else
                        {
                            _state = MeasureState.End;
                        }
                        break;
                    }
                    case MeasureMode.MasterFlush:
                    {
                        _state = MeasureState.Create;
                        break;
                    }
                    }
                    break;
                }
                case MeasureState.CheckOffset:
                {
                    // Fit is tested on the content height plus the top and bottom margins; h
                    // itself stays the content height given to the area.
                    float capacity = h;
                    if (_margins != null)
                    {
                        capacity = h + _margins.Top + _margins.Bottom;
                    }
                    // Not enough room: the state becomes FreshBreak so the next call, after the
                    // break, resumes there. For example, residual 100 with h 90 and margins 5 and
                    // 10 gives capacity 105, so it breaks.
                    if (composition.ResidualHeight < capacity)
                    {
                        _state = MeasureState.FreshBreak;
                        return MeasureResult.BreakBefore;
                    }
                    else
                    {
                        _state = MeasureState.Create;
                    }
                    break;
                }
                // The area starts at the scene's top-left and takes the computed size, borders,
                // margins, paddings and background.
                case MeasureState.Create:
                {
                    area = new Projection.Canvas.CanvasArea(this);
                    area.Parent = composition;
                    area.Left = composition.Scene.Left;
                    area.Top = composition.Scene.Top;
                    area.Width = w;
                    area.Height = h;
                    area.Borders = BordersResolved;
                    area.Margins = _margins;
                    area.Paddings = _paddings;
                    area.Background = _background;
                    // Without a panel the canvas flows: it is placed below the height already used
                    // and shifted by its left and top margins. Inside a panel, the position comes
                    // from the panel's attached properties instead and ActiveHeight is left alone.
                    if (_panel == null)
                    {
                        if (_margins != null)
                        {
                            area.Left += _margins.Left;
                            area.Top += composition.ActiveHeight + _margins.Top;
                        }
                        else
                        {
                            area.Top += composition.ActiveHeight;
                        }
                    }
                    else
                    {
                        // Left, Top and Angle default to 0 when the panel sets no value for this
                        // canvas.
                        PropertyCollection pc = _panel.AttachedProperties[this];
                        area.Left += pc.GetValue("Left", 0f);
                        area.Top += pc.GetValue("Top", 0f);
                        area.RotationAngle = pc.GetValue("Angle", 0f);
                    }
                    area.ResetScene();
                    _state = MeasureState.Layout;
                    break;
                }
                // The area is added to the composition's content. Only flowing canvases advance
                // ActiveHeight, so panel children never push later blocks down.
                case MeasureState.Layout:
                {
                    composition.Content.Add(area);
                    if (_panel == null)
                    {
                        composition.ActiveHeight += h;
                        if (_margins != null)
                        {
                            // h holds the content height only, so the margins are added here.
                            composition.ActiveHeight += _margins.Top + _margins.Bottom;
                        }
                    }
                    _state = MeasureState.End;
                    break;
                }
                }
            }
            return MeasureResult.Ok;
        }

        /// <summary>
        /// The visitor sees the canvas once through Process, then Exit; a canvas has no child
        /// blocks to visit in between.
        /// </summary>
        public override void Process(Visitor visitor)
        {
            visitor.Process(this);
            visitor.Exit(this);
        }

        public override ElementType Type
        {
            get { return ElementType.Canvas; }
        }

		/// <summary>
		/// One-byte record codes: every record in Stream starts with one of these, followed by the
		/// operands written for that call, so a reader of the stream must use the same values.
		/// </summary>
		public static class Functions
		{
			public const byte Font = 1;
			public const byte ResetFont = 2;
			public const byte Brush = 3;
			public const byte ResetBrush = 4;
			public const byte Pen = 5;
			public const byte ResetPen = 6;
			public const byte TextPosition = 7;
			public const byte CharSpacing = 8;
			public const byte AlternateFill = 9;
			public const byte SaveClip = 10;
			public const byte RestoreClip = 11;
			public const byte SaveState = 12;
			public const byte RestoreState = 13;
			public const byte Transform = 14;
			public const byte StartHyperlink = 15;
			public const byte StartPageHyperlink = 16;
			public const byte PauseHyperlink = 17;
			public const byte ResumeHyperlink = 18;
			public const byte EndHyperlink = 19;
			public const byte HyperlinkArea = 20;
			public const byte DrawString = 21;
			public const byte DrawSpacing = 22;
			public const byte DrawRectangle = 23;
			public const byte DrawRoundRect = 24;
			public const byte DrawLine = 25;
			public const byte DrawLines = 26;
			public const byte DrawPolygon = 27;
			public const byte DrawEllipse = 28;
			public const byte DrawArc = 29;
			public const byte DrawPie = 30;
			public const byte DrawChord = 31;
			public const byte DrawCurve = 32;
			public const byte DrawClosedCurve = 33;
			public const byte DrawBezier = 34;
			public const byte DrawBeziers = 35;
			public const byte StartShape = 36;
			public const byte MoveTo = 37;
			public const byte LineTo = 38;
			public const byte CurveTo = 39;
			public const byte ClosePath = 40;
			public const byte EndShape = 41;
			public const byte DrawImage = 42;
		}
    }
}
