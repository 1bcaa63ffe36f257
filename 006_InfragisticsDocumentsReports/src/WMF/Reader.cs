/*
 * Reads little-endian values from a metafile stream and tracks the drawing state that record
 * handlers consult. Reader wraps a Stream and exposes it, so callers skip fields by moving
 * Position directly. Every read pulls single bytes, so reading past the end folds -1 bytes into
 * the result rather than throwing. State holds the selected objects, colors, text settings and the
 * mapping from logical to output coordinates; Assign copies another State, and TranslateX and
 * TranslateY apply that mapping.
 */
using Infragistics.Documents.Reports.Graphics;
using System;
using System.IO;
namespace Infragistics.Documents.Reports.WMF
{
    internal class Reader
    {
        private Stream _stream;
        /// <summary>
        /// Throws ArgumentNullException for a null stream. Callers move Position directly, so the
        /// stream must support seeking.
        /// </summary>
        public Reader(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }
            _stream = stream;
        }
        public Stream Stream
        {
            get
            {
                return _stream;
            }
        }
        /// <summary>
        /// Reads four bytes: blue, green and red, then a reserved byte.
        /// </summary>
        public Color ReadBGRColor()
        {
            byte b = (byte)_stream.ReadByte();
            byte g = (byte)_stream.ReadByte();
            byte r = (byte)_stream.ReadByte();
            _stream.Position++; // Reserved, always zero.
            return new Color(r, g, b);
        }
        /// <summary>
        /// Returns the raw byte from 0 to 255, or -1 at end of stream; Font.Load tests for that
        /// when reading the name.
        /// </summary>
        public int ReadByte()
        {
            return _stream.ReadByte();
        }
        /// <summary>
        /// Assembles four bytes with the least significant first, so bytes 01 02 03 04 give
        /// 0x04030201. A missing byte at end of stream reads as -1, and its sign bits spread
        /// through the OR.
        /// </summary>
        public int ReadInt()
        {
            int b1 = _stream.ReadByte();
            int b2 = _stream.ReadByte();
            int b3 = _stream.ReadByte();
            int b4 = _stream.ReadByte();
            b2 <<= 8;
            b3 <<= 16;
            b4 <<= 24;
            return b4 | b3 | b2 | b1;
        }
        /// <summary>
        /// Same four-byte layout as ReadBGRColor, but with red first; Pen.Load uses it.
        /// </summary>
        public Color ReadRGBColor()
        {
            byte r = (byte)_stream.ReadByte();
            byte g = (byte)_stream.ReadByte();
            byte b = (byte)_stream.ReadByte();
            _stream.Position++; // Reserved, always zero.
            return new Color(r, g, b);
        }
        /// <summary>
        /// Two bytes, low byte first; the cast keeps the sign, so FF FF gives -1 and 00 80 gives
        /// -32768.
        /// </summary>
        public short ReadShort()
        {
            int b1 = _stream.ReadByte();
            int b2 = _stream.ReadByte();
            b2 <<= 8;
            return (short)(b2 | b1);
        }
        /// <summary>
        /// Same assembly as ReadInt but reinterpreted as unsigned, so FF FF FF FF gives 4294967295
        /// instead of -1. unchecked stops the int-to-uint cast from throwing under checked
        /// arithmetic when the top bit is set.
        /// </summary>
        public uint ReadUInt()
        {
            int b1 = _stream.ReadByte();
            int b2 = _stream.ReadByte();
            int b3 = _stream.ReadByte();
            int b4 = _stream.ReadByte();
            b2 <<= 8;
            b3 <<= 16;
            b4 <<= 24;
            unchecked
            {
                return (uint)(b4 | b3 | b2 | b1);
            }
        }
    }
    internal class State
    {
        private Font _font;
        private Brush _brush;
        private Pen _pen;
        private Infragistics.Documents.Reports.Graphics.Point _position;
        private Color _textColor;
        private Color _backColor;
        private short _backMode;
        private short _textAlignment;
        private short _characterExtra;
        /// <summary>
        /// _x and _y are the output origin, added after scaling; _offsetX and _offsetY are the
        /// logical origin, subtracted before scaling.
        /// </summary>
        private float _x;
        private float _y;
        private float _offsetX;
        private float _offsetY;
        /// <summary>
        /// Extents are divisors in TranslateX and TranslateY and in the pen and font size formulas.
        /// The constructor sets them and the scales to 1, so a new State maps coordinates
        /// unchanged.
        /// </summary>
        private float _extentX;
        private float _extentY;
        private float _scaleX;
        private float _scaleY;
        public State()
        {
            _position = new Infragistics.Documents.Reports.Graphics.Point();
            _textColor = Colors.Black;
            _backColor = Colors.White;
            _backMode = 2;
            _extentX = 1;
            _extentY = 1;
            _scaleX = 1;
            _scaleY = 1;
        }
        public Color BackColor
        {
            get
            {
                return _backColor;
            }
            // Null is rejected, so BackColor always holds a value; TextColor and Position guard
            // their setters the same way.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                _backColor = value;
            }
        }
        public short BackMode
        {
            get
            {
                return _backMode;
            }
            set
            {
                _backMode = value;
            }
        }
        public Brush Brush
        {
            get
            {
                return _brush;
            }
            set
            {
                _brush = value;
            }
        }
        public short CharacterExtra
        {
            get
            {
                return _characterExtra;
            }
            set
            {
                _characterExtra = value;
            }
        }
        public float ExtentX
        {
            get
            {
                return _extentX;
            }
            set
            {
                _extentX = value;
            }
        }
        public float ExtentY
        {
            get
            {
                return _extentY;
            }
            set
            {
                _extentY = value;
            }
        }
        public Font Font
        {
            get
            {
                return _font;
            }
            set
            {
                _font = value;
            }
        }
        public float OffsetX
        {
            get
            {
                return _offsetX;
            }
            set
            {
                _offsetX = value;
            }
        }
        public float OffsetY
        {
            get
            {
                return _offsetY;
            }
            set
            {
                _offsetY = value;
            }
        }
        public Pen Pen
        {
            get
            {
                return _pen;
            }
            set
            {
                _pen = value;
            }
        }
        public Infragistics.Documents.Reports.Graphics.Point Position
        {
            get
            {
                return _position;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                _position = value;
            }
        }
        public float ScaleX
        {
            get
            {
                return _scaleX;
            }
            set
            {
                _scaleX = value;
            }
        }
        public float ScaleY
        {
            get
            {
                return _scaleY;
            }
            set
            {
                _scaleY = value;
            }
        }
        public short TextAlignment
        {
            get
            {
                return _textAlignment;
            }
            set
            {
                _textAlignment = value;
            }
        }
        public Color TextColor
        {
            get
            {
                return _textColor;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                _textColor = value;
            }
        }
        public float X
        {
            get
            {
                return _x;
            }
            set
            {
                _x = value;
            }
        }
        public float Y
        {
            get
            {
                return _y;
            }
            set
            {
                _y = value;
            }
        }
        /// <summary>
        /// Assigns each field from another state's properties, including the selected font, brush
        /// and pen. A null argument leaves this state unchanged.
        /// </summary>
        public void Assign(State state)
        {
            if (state != null)
            {
                _font = state.Font;
                _brush = state.Brush;
                _pen = state.Pen;
                _position = state.Position;
                _textColor = state.TextColor;
                _backColor = state.BackColor;
                _backMode = state.BackMode;
                _textAlignment = state.TextAlignment;
                _characterExtra = state.CharacterExtra;
                _x = state.X;
                _y = state.Y;
                _offsetX = state.OffsetX;
                _offsetY = state.OffsetY;
                _extentX = state.ExtentX;
                _extentY = state.ExtentY;
                _scaleX = state.ScaleX;
                _scaleY = state.ScaleY;
            }
        }
        /// <summary>
        /// Example: _x 10, offset 100, scale 72 and extent 1440 map the value 1540 to 10 +
        /// (1440*72)/1440 = 82.
        /// </summary>
        public float TranslateX(float value)
        {
            return _x + ((value - _offsetX) * _scaleX) / _extentX;
        }
        /// <summary>
        /// Same mapping on the y axis. A negative scale or extent flips the direction here, whereas
        /// the font and pen sizes take absolute values.
        /// </summary>
        public float TranslateY(float value)
        {
            return _y + ((value - _offsetY) * _scaleY) / _extentY;
        }
    }
}
