/*
 * Holds line-number settings for a section: style, first number, whether numbering continues, and
 * X/Y offsets. Defaults are first number 1, Continue on and both offsets 0. Only the Style setter
 * validates its input, rejecting null.
 */
using System;
using Infragistics.Documents.Reports.Report.Text;


namespace Infragistics.Documents.Reports.Report.Section
{
    public class SectionLineNumbering
    {
        private Style _style;

        private Int32 _first;
        private bool _continue;

        private Single _offsetX;
        private Single _offsetY;


        public SectionLineNumbering()
        {
            // Assigns Text.Text.DefaultStyle itself, unlike PageNumbering, which builds a new
            // Style from a default style's font and brush.
            _style = Text.Text.DefaultStyle;

            _first = 1;
            _continue = true;
        }


        public bool Continue
        {
            get
            {
                return _continue;
            }
            set
            {
                _continue = value;
            }
        }

        public Int32 First
        {
            get
            {
                return _first;
            }
            set
            {
                _first = value;
            }
        }

        public Single OffsetX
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

        public Single OffsetY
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

        public Style Style
        {
            get
            {
                return _style;
            }
            set
            {
                // Style is set in the constructor and this setter rejects null.
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                _style = value;
            }
        }
    }
}
