/*
 * Plays back a Windows metafile stream onto an IGraphics target, and measures the picture from its
 * header. GetSize and Playback both rewind the stream, check a four-byte key, and read a bounding
 * box and a units value. Playback then walks the records in order and dispatches on each record's
 * function code. Records that set window origin or extent, colours, modes or the current position
 * change the current State. Records that create objects go into an index table through Add, and
 * drawing records translate coordinates through the State before calling the graphics target.
 */
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Utils;
using System;
using System.Collections.Generic;
using System.IO;
namespace Infragistics.Documents.Reports.WMF
{
    internal class Metafile
    {
        /// <summary>
        /// Source of the metafile bytes. GetSize and Playback each set Position back to 0 before
        /// reading, so the two can be called in either order and more than once.
        /// </summary>
        private Stream _stream;
        /// <summary>
        /// Current drawing state: coordinate mapping, selected font, brush and pen, colours, modes
        /// and the current position. Playback mutates it in place as records are read.
        /// </summary>
        private State _state;
        /// <summary>
        /// States saved by SaveDC. They are pushed and popped in step with graphics.SaveState and
        /// RestoreState, so the target's stack and this one stay the same depth.
        /// </summary>
        private Stack<State> _states;
        /// <summary>
        /// Object table addressed by the indexes in SelectObject and DeleteObject records. Slots
        /// freed by Remove hold null and are reused by Add.
        /// </summary>
        private List<Object> _objects;
        public Metafile(Stream stream)
        {
            // A null stream is rejected here, so the later methods can use _stream without
            // checking it.
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }
            _stream = stream;
        }
        public Size GetSize()
        {
            // Reads the bounding box from the header and converts it to a size, taking the units
            // value as units per inch and multiplying by 72. Example: xmin 0, xmax 1440, inc 1440
            // gives a width of 1440 / 1440 * 72 = 72.
            Reader reader = new Reader(_stream);
            _stream.Position = 0;
            float width = 0;
            float height = 0;
            // A stream whose key does not match, or whose units value is zero, yields a size of 0
            // by 0 instead of throwing.
            if (reader.ReadUInt() == 0x9AC6CDD7)
            {
                // Skips a two-byte field after the key, so the next read starts on the bounding
                // box.
                _stream.Position += 2;
                float xmin = reader.ReadShort();
                float ymin = reader.ReadShort();
                float xmax = reader.ReadShort();
                float ymax = reader.ReadShort();
                float inc = reader.ReadShort();
                if (inc != 0)
                {
                    width = ((xmax - xmin) / inc) * 72;
                    height = ((ymax - ymin) / inc) * 72;
                }
            }
            return new Size(width, height);
        }
        /// <summary>
        /// Renders every supported record, with the picture placed at x, y and scaled by scale. It
        /// stops early, without drawing, on a bad key, a zero-sized box, a zero units value or a
        /// record size of zero or less. The x, y, width, height, xmin and similar locals are reused
        /// as scratch by every record after the header is read.
        /// </summary>
        public void Playback(IGraphics graphics, float x, float y, float scale, IFontMapper fontMapper)
        {
            Reader reader = new Reader(_stream);
            _stream.Position = 0;
            if (reader.ReadUInt() != 0x9AC6CDD7)
            {
                return;
            }
            // A fresh State is built for each playback. A default Font, Brush and Pen are set so
            // that drawing records that come before any SelectObject still have something to draw
            // with.
            _state = new State();
            _state.Font = new Font();
            _state.Brush = new Brush();
            _state.Pen = new Pen();
            _state.X = x;
            _state.Y = y;
            // The save stack and object table are rebuilt here, so objects and saved states from
            // an earlier playback never leak into this one.
            _states = new Stack<State>();
            _objects = new List<Object>(100);
            _stream.Position += 2;
            float xmin = reader.ReadShort();
            float ymin = reader.ReadShort();
            float xmax = reader.ReadShort();
            float ymax = reader.ReadShort();
            float width = xmax - xmin;
            float height = ymax - ymin;
            float inc = reader.ReadShort();
            // Zero width, height or units would become a divisor in ScaleX, ScaleY and in the
            // later divisions by ExtentX and ExtentY, so such a header ends playback.
            if (width == 0 || height == 0 || inc == 0)
            {
                return;
            }
            _state.OffsetX = xmin;
            _state.OffsetY = ymin;
            _state.ExtentX = width;
            _state.ExtentY = height;
            // Example: width 1440, inc 1440 and scale 1 give ScaleX = 1 * 72 / 100 * 1 = 0.72.
            _state.ScaleX = (width / inc) * 72 / 100 * scale;
            _state.ScaleY = (height / inc) * 72 / 100 * scale;
            // After the key (4 bytes), the skipped 2 bytes and the five shorts (10 bytes), the
            // stream is at byte 16. This skip moves it to byte 40, where the first record is read.
            _stream.Position += 24;
            while (_stream.Position < _stream.Length)
            {
                long position = _stream.Position;
                // The record size counts 16-bit words, so the record spans recordSize * 2 bytes
                // from its start. A size of zero or less would make no progress, so playback ends
                // there.
                int recordSize = reader.ReadInt();
                if (recordSize <= 0)
                {
                    return;
                }
                short type = reader.ReadShort();
                // Each record is left by jumping to nextPosition, not by trusting how much the
                // case read. Unknown record types and any unread parameters are therefore skipped
                // cleanly.
                long nextPosition = position + (recordSize * 2);
                switch (type)
                {
                    case Defs.Functions.Arc:    // META_ARC
                        {
                            // Parameters are stored last-first, so the end point comes off the
                            // stream first and the bounding box last.
                            float yend = _state.TranslateY(reader.ReadShort());
                            float xend = _state.TranslateX(reader.ReadShort());
                            float ystart = _state.TranslateY(reader.ReadShort());
                            float xstart = _state.TranslateX(reader.ReadShort());
                            ymax = _state.TranslateY(reader.ReadShort());
                            xmax = _state.TranslateX(reader.ReadShort());
                            ymin = _state.TranslateY(reader.ReadShort());
                            xmin = _state.TranslateX(reader.ReadShort());
                            float xc = (xmin + xmax) / 2;
                            float yc = (ymin + ymax) / 2;
                            // Angles are measured from the box centre, with the y difference taken
                            // as yc minus y so that positive angles point up. The end point's
                            // angle is computed the same way and passed in the sweepAngle
                            // position.
                            float startAngle = CalculateAngle(0, 0, xstart - xc, yc - ystart);
                            float sweepAngle = CalculateAngle(0, 0, xend - xc, yc - yend);
                            x = xmin;
                            y = ymin;
                            width = xmax - xmin;
                            height = ymax - ymin;
                            graphics.Pen = _state.Pen.GetPen(_state);
                            graphics.DrawArc(x, y, width, height, startAngle, sweepAngle, PaintMode.Stroke);
                        }
                        break;
                    case Defs.Functions.Chord:    // META_CHORD
                        {
                            float yend = _state.TranslateY(reader.ReadShort());
                            float xend = _state.TranslateX(reader.ReadShort());
                            float ystart = _state.TranslateY(reader.ReadShort());
                            float xstart = _state.TranslateX(reader.ReadShort());
                            ymax = _state.TranslateY(reader.ReadShort());
                            xmax = _state.TranslateX(reader.ReadShort());
                            ymin = _state.TranslateY(reader.ReadShort());
                            xmin = _state.TranslateX(reader.ReadShort());
                            float xc = (xmin + xmax) / 2;
                            float yc = (ymin + ymax) / 2;
                            float startAngle = CalculateAngle(0, 0, xstart - xc, yc - ystart);
                            float sweepAngle = CalculateAngle(0, 0, xend - xc, yc - yend);
                            x = xmin;
                            y = ymin;
                            width = xmax - xmin;
                            height = ymax - ymin;
                            graphics.Brush = _state.Brush.GetBrush(_state);
                            graphics.Pen = _state.Pen.GetPen(_state);
                            graphics.DrawChord(x, y, width, height, startAngle, sweepAngle, PaintMode.FillStroke);
                        }
                        break;
                    // Kinds of object that are not interpreted still take a slot as a plain
                    // Object. This keeps the indexes of later objects in step with the ones the
                    // records refer to.
                    case Defs.Functions.CreateBitmap:    // META_CREATEBITMAP
                        Add(new Object());
                        break;
                    case Defs.Functions.CreateBitmapIndirect:    // META_CREATEBITMAPINDIRECT
                        Add(new Object());
                        break;
                    case Defs.Functions.CreateBrushIndirect:    // META_CREATEBRUSHINDIRECT
                        {
                            Brush create = new Brush();
                            // Load reads the object's parameters from the reader at the current
                            // record position, before the table index is assigned by Add.
                            create.Load(reader);
                            Add(create);
                        }
                        break;
                    case Defs.Functions.CreateDIBPatternBrush:    // META_DIBCREATEPATTERNBRUSH
                        {
                            Brush create = new Brush();
                            create.Load(reader);
                            Add(create);
                        }
                        break;
                    case Defs.Functions.CreateFontIndirect:    // META_CREATEFONTINDIRECT
                        {
                            Font create = new Font();
                            create.Load(reader);
                            Add(create);
                        }
                        break;
                    case Defs.Functions.CreatePalette:    // META_CREATEPALETTE
                        Add(new Object());
                        break;
                    case Defs.Functions.CreatePatternBrush:    // META_CREATEPATTERNBRUSH
                        Add(new Object());
                        break;
                    case Defs.Functions.CreatePenIndirect:    // META_CREATEPEN
                        {
                            Pen create = new Pen();
                            create.Load(reader);
                            Add(create);
                        }
                        break;
                    case Defs.Functions.CreateRegion:    // META_CREATEREGION
                        Add(new Object());
                        break;
                    case Defs.Functions.DeleteObject:    // META_DELETEOBJECT
                        // Only clears the slot. If the deleted object is currently selected,
                        // _state keeps using it until another SelectObject.
                        Remove(reader.ReadShort());
                        break;
                    case Defs.Functions.Ellipse:    // META_ELLIPSE
                        ymax = _state.TranslateY(reader.ReadShort());
                        xmax = _state.TranslateX(reader.ReadShort());
                        ymin = _state.TranslateY(reader.ReadShort());
                        xmin = _state.TranslateX(reader.ReadShort());
                        x = xmin;
                        y = ymin;
                        width = xmax - xmin;
                        height = ymax - ymin;
                        graphics.Brush = _state.Brush.GetBrush(_state);
                        graphics.Pen = _state.Pen.GetPen(_state);
                        graphics.DrawEllipse(x, y, width, height, PaintMode.FillStroke);
                        break;
                    case Defs.Functions.ExtTextOut:    // META_EXTTEXTOUT
                        {
                            // The reference point comes first in the record. When the alignment
                            // has the Position flag, the stored current position replaces it. Both
                            // are in untranslated units and are translated together afterwards.
                            y = reader.ReadShort();
                            x = reader.ReadShort();
                            if ((_state.TextAlignment & Defs.TextAlignment.Position) == Defs.TextAlignment.Position)
                            {
                                y = _state.Position.Y;
                                x = _state.Position.X;
                            }
                            x = _state.TranslateX(x);
                            y = _state.TranslateY(y);
                            short size = reader.ReadShort();
                            short options = reader.ReadShort();
                            // When either option flag is set, an 8-byte block of four 16-bit
                            // values follows the options, and it is skipped to reach the string
                            // bytes.
                            if ((options & (Defs.TextOut.Opaque | Defs.TextOut.Clipped)) != 0)
                            {
                                _stream.Position += 8;
                            }
                            byte[] buffer = new byte[size];
                            for (short i = 0; i < size; i++)
                            {
                                buffer[i] = (byte)reader.ReadByte();
                            }
                            if (size != 0)
                            {
                                // Empty strings are not drawn, and neither is a string of one byte
                                // with a value of 32 or less. Longer strings are always drawn.
                                if (size != 1 || buffer[0] > 32)
                                {
                                    DrawText(graphics, x, y, buffer, fontMapper);
                                }
                            }
                        }
                        break;
                    case Defs.Functions.LineTo:    // META_LINETO
                        {
                            // The current position is stored in untranslated units and translated
                            // only when used. A later change to the window origin or extent
                            // therefore applies to it too.
                            y = reader.ReadShort();
                            x = reader.ReadShort();
                            float ys = _state.TranslateY(_state.Position.Y);
                            float xs = _state.TranslateX(_state.Position.X);
                            float ye = _state.TranslateY(y);
                            float xe = _state.TranslateX(x);
                            _state.Position = new Point(x, y);
                            graphics.Pen = _state.Pen.GetPen(_state);
                            graphics.DrawLine(xs, ys, xe, ye);
                        }
                        break;
                    case Defs.Functions.MoveTo:    // META_MOVETO
                        y = reader.ReadShort();
                        x = reader.ReadShort();
                        _state.Position = new Point(x, y);
                        break;
                    case Defs.Functions.Pie:    // META_PIE
                        {
                            float yend = _state.TranslateY(reader.ReadShort());
                            float xend = _state.TranslateX(reader.ReadShort());
                            float ystart = _state.TranslateY(reader.ReadShort());
                            float xstart = _state.TranslateX(reader.ReadShort());
                            ymax = _state.TranslateY(reader.ReadShort());
                            xmax = _state.TranslateX(reader.ReadShort());
                            ymin = _state.TranslateY(reader.ReadShort());
                            xmin = _state.TranslateX(reader.ReadShort());
                            float xc = (xmin + xmax) / 2;
                            float yc = (ymin + ymax) / 2;
                            float startAngle = CalculateAngle(0, 0, xstart - xc, yc - ystart);
                            float sweepAngle = CalculateAngle(0, 0, xend - xc, yc - yend);
                            x = xmin;
                            y = ymin;
                            width = xmax - xmin;
                            height = ymax - ymin;
                            graphics.Brush = _state.Brush.GetBrush(_state);
                            graphics.Pen = _state.Pen.GetPen(_state);
                            graphics.DrawArc(x, y, width, height, startAngle, sweepAngle, PaintMode.FillStroke);
                        }
                        break;
                    case Defs.Functions.Polygon:    // META_POLYGON
                        {
                            short count = reader.ReadShort();
                            // A negative count from a malformed record would make this array
                            // allocation throw.
                            Point[] points = new Point[count];
                            for (short i = 0; i < count; i++)
                            {
                                x = reader.ReadShort();
                                y = reader.ReadShort();
                                // The first vertex becomes the current position here, while
                                // Polyline uses the last vertex.
                                if (i == 0)
                                {
                                    _state.Position = new Point(x, y);
                                }
                                points[i] = new Point(_state.TranslateX(x), _state.TranslateY(y));
                            }
                            graphics.Brush = _state.Brush.GetBrush(_state);
                            graphics.Pen = _state.Pen.GetPen(_state);
                            graphics.DrawPolygon(points, PaintMode.FillStroke);
                        }
                        break;
                    case Defs.Functions.Polyline:    // META_POLYLINE
                        {
                            short count = reader.ReadShort();
                            Point[] points = new Point[count];
                            for (short i = 0; i < count; i++)
                            {
                                x = reader.ReadShort();
                                y = reader.ReadShort();
                                if (i == count - 1)
                                {
                                    _state.Position = new Point(x, y);
                                }
                                points[i] = new Point(_state.TranslateX(x), _state.TranslateY(y));
                            }
                            graphics.Pen = _state.Pen.GetPen(_state);
                            graphics.DrawLines(points);
                        }
                        break;
                    case Defs.Functions.PolyPolygon:    // META_POLYPOLYGON
                        {
                            // The record holds all polygon vertex counts first, then all the
                            // vertices, so the counts are read into an array before any points.
                            short count = reader.ReadShort();
                            short[] counts = new short[count];
                            for (short i = 0; i < count; i++)
                            {
                                counts[i] = reader.ReadShort();
                            }
                            graphics.Brush = _state.Brush.GetBrush(_state);
                            graphics.Pen = _state.Pen.GetPen(_state);
                            // StartShape and EndShape wrap every sub-polygon, so they are filled
                            // and stroked together as one shape. Each DrawPolygon inside uses
                            // Stroke only, adding its outline to that shape.
                            graphics.StartShape(PaintMode.FillStroke);
                            for (short i = 0; i < count; i++)
                            {
                                short polygonCount = counts[i];
                                Point[] points = new Point[polygonCount];
                                for (short j = 0; j < polygonCount; j++)
                                {
                                    x = reader.ReadShort();
                                    y = reader.ReadShort();
                                    if (j == 0)
                                    {
                                        _state.Position = new Point(x, y);
                                    }
                                    points[j] = new Point(_state.TranslateX(x), _state.TranslateY(y));
                                }
                                graphics.DrawPolygon(points, PaintMode.Stroke);
                            }
                            graphics.EndShape();
                        }
                        break;
                    case Defs.Functions.Rectangle:    // META_RECTANGLE
                        ymax = _state.TranslateY(reader.ReadShort());
                        xmax = _state.TranslateX(reader.ReadShort());
                        ymin = _state.TranslateY(reader.ReadShort());
                        xmin = _state.TranslateX(reader.ReadShort());
                        x = xmin;
                        y = ymin;
                        width = xmax - xmin;
                        height = ymax - ymin;
                        graphics.Brush = _state.Brush.GetBrush(_state);
                        graphics.Pen = _state.Pen.GetPen(_state);
                        graphics.DrawRectangle(x, y, width, height, PaintMode.FillStroke);
                        break;
                    case Defs.Functions.RestoreDC:    // META_RESTOREDC
                        {
                            short saved = reader.ReadShort();
                            short count = 0;
                            // A negative value pops that many states, capped at the stack depth.
                            // Otherwise it is taken as the depth to return to. Example: with 3
                            // saved states, -1 pops 1, 1 pops 2 (leaving 1), and 5 gives max(-2,
                            // 0) = 0, which pops nothing.
                            if (saved < 0)
                            {
                                count = Math.Min((short)-saved, (short)_states.Count);
                            }
                            else
                            {
                                count = Math.Max((short)(_states.Count - saved), (short)0);
                            }
                            if (count == 0)
                            {
                                break;
                            }
                            for (short i = 0; i < count; i++)
                            {
                                // Each pop is paired with a RestoreState, matching the SaveState
                                // done for it in SaveDC.
                                graphics.RestoreState();
                                _state = _states.Pop();
                            }
                        }
                        break;
                    case Defs.Functions.RoundRect:    // META_ROUNDRECT
                        {
                            // Corner sizes are sizes, not positions, so they are scaled by ScaleY
                            // / ExtentY and ScaleX / ExtentX, without any origin offset.
                            float height2 = (reader.ReadShort() * _state.ScaleY) / _state.ExtentY;
                            float width2 = (reader.ReadShort() * _state.ScaleX) / _state.ExtentX;
                            ymax = _state.TranslateY(reader.ReadShort());
                            xmax = _state.TranslateX(reader.ReadShort());
                            ymin = _state.TranslateY(reader.ReadShort());
                            xmin = _state.TranslateX(reader.ReadShort());
                            x = xmin;
                            y = ymin;
                            width = xmax - xmin;
                            height = ymax - ymin;
                            graphics.Brush = _state.Brush.GetBrush(_state);
                            graphics.Pen = _state.Pen.GetPen(_state);
                            graphics.DrawRoundedRect(x, y, width, height, width2, height2, PaintMode.FillStroke);
                        }
                        break;
                    case Defs.Functions.SaveDC:    // META_SAVEDC
                        graphics.SaveState();
                        // A new State is filled from the current one through Assign and pushed.
                        // _state itself stays the object that later records keep changing.
                        State save = new State();
                        save.Assign(_state);
                        _states.Push(save);
                        break;
                    case Defs.Functions.SelectObject:    // META_SELECTOBJECT
                        Select(reader.ReadShort());
                        break;
                    case Defs.Functions.SetBkColor:    // META_SETBKCOLOR
                        _state.BackColor = reader.ReadRGBColor();
                        break;
                    case Defs.Functions.SetBkMode:    // META_SETBKMODE
                        _state.BackMode = reader.ReadShort();
                        break;
                    case Defs.Functions.SetPixel:    // META_SETPIXEL
                        {
                            Color color = reader.ReadRGBColor();
                            y = reader.ReadShort();
                            x = reader.ReadShort();
                            _state.Position = new Point(x, y);
                            x = _state.TranslateX(x);
                            y = _state.TranslateY(y);
                            graphics.Brush = new SolidColorBrush(color);
                            graphics.DrawRectangle(x, y, 0.5f, 0.5f, PaintMode.Fill);
                        }
                        break;
                    case Defs.Functions.SetPolyFillMode:    // META_SETPOLYFILLMODE
                        short fill = reader.ReadShort();
                        // Any value other than Alternate turns alternate filling off on the
                        // target.
                        if (fill == Defs.FillMode.Alternate)
                        {
                            graphics.AlternateFill = true;
                        }
                        else
                        {
                            graphics.AlternateFill = false;
                        }
                        break;
                    case Defs.Functions.SetTextAlign:    // META_SETTEXTALIGN
                        _state.TextAlignment = reader.ReadShort();
                        break;
                    case Defs.Functions.SetTextCharExtra:    // META_SETTEXTCHAREXTRA
                        _state.CharacterExtra = reader.ReadShort();
                        break;
                    case Defs.Functions.SetTextColor:    // META_SETTEXTCOLOR
                        _state.TextColor = reader.ReadRGBColor();
                        break;
                    case Defs.Functions.OffsetWindowOrg:    // META_OFFSETWINDOWORG
                        // The shorts are stored Y before X, so the vertical offset is read first
                        // here and in the two window records below.
                        _state.OffsetY += reader.ReadShort();
                        _state.OffsetX += reader.ReadShort();
                        break;
                    case Defs.Functions.SetWindowExt:    // META_SETWINDOWEXT
                        // ExtentX and ExtentY are also divisors for the sizes in RoundRect, the
                        // image records and the character spacing in DrawText. A zero extent read
                        // here feeds straight into those divisions.
                        _state.ExtentY = reader.ReadShort();
                        _state.ExtentX = reader.ReadShort();
                        break;
                    case Defs.Functions.SetWindowOrg:    // META_SETWINDOWORG
                        _state.OffsetY = reader.ReadShort();
                        _state.OffsetX = reader.ReadShort();
                        break;
                    case Defs.Functions.DibStretchBlt:    // META_DIBSTRETCHBLT
                    case Defs.Functions.StretchDIBits:    // META_STRETCHDIB
                        {
                            // Skips the 12 bytes that come before the destination fields, plus two
                            // more bytes when the record type equals that constant. Both layouts
                            // then reach the destination height at the same read.
                            _stream.Position += 12;
                            if (type == 0x0F43)
                            {
                                _stream.Position += 2;
                            }
                            height = reader.ReadShort();
                            width = reader.ReadShort();
                            y = reader.ReadShort();
                            x = reader.ReadShort();
                            // The destination size is scaled like other sizes, without an origin
                            // offset. The position goes through TranslateX and TranslateY.
                            height = (height * _state.ScaleY) / _state.ExtentY;
                            width = (width * _state.ScaleX) / _state.ExtentX;
                            y = _state.TranslateY(y);
                            x = _state.TranslateX(x);
                            Image image = new Image();
                            // Image.Load reads the bitmap that follows the destination fields.
                            // Whatever it leaves unread is skipped by the jump to nextPosition.
                            image.Load(reader);
                            graphics.DrawImage(image.GetImage(), x, y, width, height);
                        }
                        break;
                    case Defs.Functions.TextOut:    // META_TEXTOUT
                        {
                            short size = reader.ReadShort();
                            byte[] buffer = new byte[size];
                            for (short i = 0; i < size; i++)
                            {
                                buffer[i] = (byte)reader.ReadByte();
                            }
                            if (size != 0)
                            {
                                if (size != 1 || buffer[0] > 32)
                                {
                                    // The string bytes are padded to an even count, so the length
                                    // is rounded up. Example: size 5 gives (6 & 0xFFFE) = 6, and 1
                                    // padding byte is skipped before the coordinates.
                                    int oddPadding = ((size + 1) & 0xFFFE);
                                    _stream.Position += (oddPadding - size);
                                    // The coordinates follow the string here, unlike ExtTextOut
                                    // where they come first. They are only read when the string
                                    // will be drawn, and nextPosition covers the other case.
                                    y = reader.ReadShort();
                                    x = reader.ReadShort();
                                    if ((_state.TextAlignment & Defs.TextAlignment.Position) == Defs.TextAlignment.Position)
                                    {
                                        y = _state.Position.Y;
                                        x = _state.Position.X;
                                    }
                                    x = _state.TranslateX(x);
                                    y = _state.TranslateY(y);
                                    DrawText(graphics, x, y, buffer, fontMapper);
                                }
                            }
                        }
                        break;
                }
                // Moves to the next record whether or not the case consumed the whole record.
                _stream.Position = nextPosition;
            }
        }
        /// <summary>
        /// Returns the angle in degrees of the vector from (x1, y1) to (x2, y2). It uses the
        /// arctangent of |dy/dx| and then places it in the right quadrant. Example: dx = -1, dy = 1
        /// gives atan 1 = 45 degrees, then 180 - 45 = 135. Example: dx = 1, dy = -1 gives 360 - 45
        /// = 315.
        /// </summary>
        private static float CalculateAngle(float x1, float y1, float x2, float y2)
        {
            float dx = x2 - x1;
            float dy = y2 - y1;
            // A vertical vector is handled before the division by dx. Straight down gives -90
            // here, not 270. When dx and dy are both zero, 0 / 0 is NaN and the result is NaN.
            if (dx == 0 && dy > 0)
            {
                return 90;
            }
            if (dx == 0 && dy < 0)
            {
                return -90;
            }
            double a = Math.Atan(Math.Abs(dy / dx));
            if (dy > 0 && dx < 0)
            {
                a = Math.PI - a;
            }
            if (dy < 0 && dx < 0)
            {
                a = Math.PI + a;
            }
            if (dy < 0 && dx > 0)
            {
                a = (2 * Math.PI) - a;
            }
            return (float)(a * (180.0 / Math.PI));
        }
        /// <summary>
        /// Puts the object in the lowest free slot, or appends it when none is free. Example: table
        /// [A, null, C] plus D becomes [A, D, C]. The index a metafile gives to a new object
        /// follows the same lowest-free-slot order.
        /// </summary>
        private void Add(Object obj)
        {
            int length = _objects.Count;
            for (int i = 0; i < length; i++)
            {
                if (_objects[i] == null)
                {
                    _objects[i] = obj;
                    return;
                }
            }
            _objects.Add(obj);
        }
        /// <summary>
        /// Draws one string at the translated reference point, applying the current font, colours,
        /// background mode, character extra and alignment. The font must be set on the target
        /// first, because the width and the font metrics are read back from the target afterwards.
        /// </summary>
        private void DrawText(IGraphics graphics, float x, float y, byte[] buffer, IFontMapper fontMapper)
        {
            graphics.Font = _state.Font.GetFont(_state, fontMapper);
            // The byte buffer is turned into text using an encoding chosen by the font's charset,
            // not a fixed code page.
            TextEncoding encoding = TextEncoding.GetEncoding(_state.Font.Charset);
            string text = encoding.Encode(buffer);
            // Character extra is a size in window units, so it is scaled by ScaleX / ExtentX like
            // other sizes.
            graphics.CharSpacing = (_state.CharacterExtra * _state.ScaleX) / _state.ExtentX;
            short align = _state.TextAlignment;
            float width = graphics.GetStringWidth(text);
            FontMetrics metrics = graphics.FontMetrics;
            float height = metrics.Height;
            float ascent = metrics.Ascent;
            float dx = 0;
            // Center is tested before Right, so when both masks match, the centred offset wins.
            // With neither, the text starts at x.
            if ((align & Defs.TextAlignment.Center) == Defs.TextAlignment.Center)
            {
                dx = width / 2;
            }
            else if ((align & Defs.TextAlignment.Right) == Defs.TextAlignment.Right)
            {
                dx = width;
            }
            x -= dx;
            float dy = 0;
            // BaseLine shifts the text up by the full font height, and Bottom by the ascent. With
            // neither, y is used unchanged.
            if ((align & Defs.TextAlignment.BaseLine) == Defs.TextAlignment.BaseLine)
            {
                dy = height;
            }
            else if ((align & Defs.TextAlignment.Bottom) == Defs.TextAlignment.Bottom)
            {
                dy = ascent;
            }
            y -= dy;
            float angle = _state.Font.Angle;
            // In opaque background mode, a rectangle of the measured width and font height is
            // filled before the text, so the text is painted on top of it.
            if (_state.BackMode == Defs.BackMode.Opaque)
            {
                graphics.Brush = new SolidColorBrush(_state.BackColor);
                if (angle == 0)
                {
                    graphics.DrawRectangle(x, y, width, height, PaintMode.Fill);
                }
                else
                {
                    // The rotation pivots on the reference point before the alignment shift, which
                    // is x + dx, y + dy. SaveState and RestoreState keep the rotation from
                    // affecting later drawing.
                    graphics.SaveState();
                    graphics.Rotate(x + dx, y + dy, angle);
                    graphics.DrawRectangle(x, y, width, height, PaintMode.Fill);
                    graphics.RestoreState();
                }
            }
            graphics.Brush = new SolidColorBrush(_state.TextColor);
            if (angle == 0)
            {
                graphics.DrawString(x, y, text);
            }
            else
            {
                graphics.SaveState();
                graphics.Rotate(x + dx, y + dy, angle);
                graphics.DrawString(x, y, text);
                graphics.RestoreState();
            }
        }
        /// <summary>
        /// Out-of-range indexes are ignored. Clearing a slot to null lets Add reuse it and makes
        /// Select skip it.
        /// </summary>
        private void Remove(int index)
        {
            if (index >= 0 && index < _objects.Count)
            {
                _objects[index] = null;
            }
        }
        /// <summary>
        /// Makes the object at the index the current font, brush or pen of _state. Out-of-range
        /// indexes, empty slots and objects of any other type leave the state unchanged.
        /// </summary>
        private void Select(int index)
        {
            if (index >= 0 && index < _objects.Count)
            {
                Object obj = _objects[index];
                if (obj == null)
                {
                    return;
                }
                switch (obj.Type)
                {
                    case ObjectType.Font:
                        _state.Font = (Font)obj;
                        break;
                    case ObjectType.Brush:
                        _state.Brush = (Brush)obj;
                        break;
                    case ObjectType.Pen:
                        _state.Pen = (Pen)obj;
                        break;
                }
            }
        }


    }
}
