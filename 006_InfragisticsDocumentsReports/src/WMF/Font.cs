/*
 * Holds a font object read from a metafile record and turns it into a reports Graphics font. Load
 * reads the record's fields in stream order and keeps the height, angle, style flags, charset and
 * up to 32 name bytes. GetFont later combines the stored height with the current State's Y scale
 * and extent to get a size. Object is the base class, with a Load that does nothing and a Default
 * type, and subclasses override both.
 */
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Utils;
using System;
namespace Infragistics.Documents.Reports.WMF
{
    internal class Font : Object
    {
        /// <summary>
        /// Face name buffer; Load clears it and then appends at most 32 characters, stopping at the
        /// first zero byte.
        /// </summary>
        private CharBuffer _name;
        private short _height;
        private FontStyle _style;
        private byte _charset;
        /// <summary>
        /// Rotation in degrees, read from a record value stored in tenths, so 900 becomes 90.
        /// </summary>
        private float _angle;
        public Font()
        {
            _name = new CharBuffer(35);
            _style = FontStyle.Regular;
        }
        public float Angle
        {
            get
            {
                return _angle;
            }
        }
        public byte Charset
        {
            get
            {
                return _charset;
            }
        }
        public Infragistics.Documents.Reports.Graphics.Font GetFont(State state, IFontMapper fontMapper)
        {
            string fontName = _name.ToString().Trim();
            if (fontMapper != null)
            {
                fontName = fontMapper.MapFont(fontName);
            }
            // The fallback is checked after mapping, so a mapper that returns an empty, Symbol or
            // System name also ends up with Arial.
            if (string.IsNullOrEmpty(fontName) || fontName == "Symbol" || fontName == "System")
            {
                fontName = "Arial";
            }
            // Example: height 240, ScaleY 72 and ExtentY 1440 give 240*72/1440 = 12. Abs keeps the
            // size positive when the scale or extent is negative.
            float fontSize = Math.Abs((_height * state.ScaleY) / state.ExtentY);
            // A zero stored height gives size 0, which falls back to 12.
            if (fontSize <= 0)
            {
                fontSize = 12;
            }
            return new Infragistics.Documents.Reports.Graphics.Font(fontName, fontSize, _style);
        }
        public override void Load(Reader reader)
        {
            // Negative and positive record heights are stored alike.
            _height = Math.Abs(reader.ReadShort());
            // Skips the two-byte field between height and angle; the next skip likewise passes the
            // field after the angle.
            reader.Stream.Position += 2;
            _angle = reader.ReadShort() / 10.0f;
            reader.Stream.Position += 2;
            _style = FontStyle.Regular;
            // A weight of 600 or more counts as bold; lower weights leave Regular.
            if (reader.ReadShort() >= 600)
            {
                _style |= FontStyle.Bold;
            }
            if (reader.ReadByte() > 0)
            {
                _style |= FontStyle.Italic;
            }
            if (reader.ReadByte() > 0)
            {
                _style |= FontStyle.Underline;
            }
            if (reader.ReadByte() > 0)
            {
                _style |= FontStyle.Strikeout;
            }
            _charset = (byte)reader.ReadByte();
            // Skips four single-byte fields between the charset and the face name.
            reader.Stream.Position += 4;
            _name.Clear();
            for (int i = 0; i < 32; i++)
            {
                int c = reader.ReadByte();
                // ReadByte returns -1 at end of stream, so either a zero terminator or the end of
                // the data ends the name.
                if (c <= 0)
                {
                    break;
                }
                _name.Add((char)c);
            }
        }
        public override ObjectType Type
        {
            get
            {
                return ObjectType.Font;
            }
        }
    }

    internal class Object
    {
        public virtual ObjectType Type
        {
            get
            {
                return ObjectType.Default;
            }
        }
        public virtual void Load(Reader reader)
        {
        }
    }
}
