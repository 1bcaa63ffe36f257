/*
 * Holds a pen object from a metafile record and converts it to a reports Graphics pen. Load reads
 * the style, the width and an RGB color. GetPen returns null for the null style; otherwise it
 * scales the width by the current State's X scale and extent and maps the style code to a dash
 * style.
 */
using Infragistics.Documents.Reports.Graphics;
using System;
namespace Infragistics.Documents.Reports.WMF
{
    internal class Pen : Object
    {
        private Color _color;
        private float _width;
        private short _style;
        public Pen()
        {
            _color = Colors.Black;
            _style = 0;//PS_SOLID;
        }
        public override void Load(Reader reader)
        {
            _style = reader.ReadShort();
            // The width is read as a short; the two bytes after it are skipped before the color.
            _width = reader.ReadShort();
            reader.Stream.Position += 2;
            _color = reader.ReadRGBColor();
        }
        public override ObjectType Type
        {
            get
            {
                return ObjectType.Pen;
            }
        }
        public Infragistics.Documents.Reports.Graphics.Pen GetPen(State state)
        {
            if (_style == Defs.PenStyle.Null)//PS_NULL
            {
                return null;
            }
            // Example: width 20, ScaleX 72 and ExtentX 1440 give 1. Widths below 0.01, including a
            // stored width of zero, are raised to 0.01.
            float width = Math.Abs(_width * state.ScaleX / state.ExtentX);
            if (width < 0.01)
            {
                width = 0.01f;
            }
            DashStyle dashStyle = DashStyle.Solid;
            // Style codes outside 0 to 4 keep the Solid default set above.
            switch (_style)
            {
                case (0):// PS_SOLID:
                    dashStyle = DashStyle.Solid;
                    break;
                case (2):// PS_DOT:
                    dashStyle = DashStyle.Dot;
                    break;
                case (1):// PS_DASH:
                    dashStyle = DashStyle.Dash;
                    break;
                case (3):// PS_DASHDOT:
                    dashStyle = DashStyle.DashDot;
                    break;
                case (4):// PS_DASHDOTDOT:
                    dashStyle = DashStyle.DashDotDot;
                    break;
            }
            return new Infragistics.Documents.Reports.Graphics.Pen(_color, width, dashStyle);
        }
    }
}
