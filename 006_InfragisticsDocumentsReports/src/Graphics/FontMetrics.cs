/*
 * Holds three float measurements of a font: ascent, descent and height. The constructor sets all
 * three at once, and each property can be rewritten later with no range check and no link kept
 * between them.
 */
using System.Drawing;
using System.Drawing.Text;

namespace Infragistics.Documents.Reports.Graphics
{
    public class FontMetrics
    {
        private float _ascent;
        private float _descent;
        private float _height;

        public FontMetrics(float ascent, float descent, float height)
        {
            _ascent = ascent;
            _descent = descent;
            _height = height;
        }

        public float Ascent
        {
            get { return _ascent; }
            set { _ascent = value; }
        }

        public float Descent
        {
            get { return _descent; }
            set { _descent = value; }
        }

        public float Height
        {
            get { return _height; }
            set { _height = value; }
        }
    }
}
