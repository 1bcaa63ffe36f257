/*
 * Holds four page-edge margins as floats, in whatever unit the caller uses. Every constructor and
 * setter rejects negative values with ArgumentOutOfRangeException, so no side can be made negative
 * through these members. The four sides can be read and written one by one. All, Horizontal and
 * Vertical are write-only shortcuts that set several sides in one assignment. The parameterless
 * constructor leaves every side at zero. Rule builds one of these with zero left and right when it
 * attaches vertical spacing to its area.
 */
using System;


namespace Infragistics.Documents.Reports.Report
{
    public class Margins
    {
        /// <summary>
        /// All four sides start at 0 when the parameterless constructor is used, and they stay at 0
        /// until a setter runs.
        /// </summary>
        private float _left;
        private float _right;
        private float _top;
        private float _bottom;


        public Margins()
        {
        }

        /// <summary>
        /// One value goes to every side, so Margins(5) yields left, right, top and bottom of 5.
        /// Zero is accepted, and only a negative value throws.
        /// </summary>
        public Margins(float value)
        {
            if (value < 0.0f)
                throw new ArgumentOutOfRangeException("value", "[0.0, ...]");

            _left = value;
            _right = value;
            _top = value;
            _bottom = value;
        }

        /// <summary>
        /// h fills left and right, and v fills top and bottom. For example, Margins(10, 4) gives
        /// left = right = 10 and top = bottom = 4.
        /// </summary>
        public Margins(float h, float v)
        {
            if (h < 0.0f)
                throw new ArgumentOutOfRangeException("h", "[0.0, ...]");

            if (v < 0.0f)
                throw new ArgumentOutOfRangeException("v", "[0.0, ...]");

            _left = h;
            _right = h;
            _top = v;
            _bottom = v;
        }

        /// <summary>
        /// All four arguments are checked before any field is assigned, so the first negative one
        /// named in the exception aborts construction.
        /// </summary>
        public Margins(float left, float right, float top, float bottom)
        {
            if (left < 0.0f)
                throw new ArgumentOutOfRangeException("left", "[0.0, ...]");

            if (right < 0.0f)
                throw new ArgumentOutOfRangeException("right", "[0.0, ...]");

            if (top < 0.0f)
                throw new ArgumentOutOfRangeException("top", "[0.0, ...]");

            if (bottom < 0.0f)
                throw new ArgumentOutOfRangeException("bottom", "[0.0, ...]");

            _left = left;
            _right = right;
            _top = top;
            _bottom = bottom;
        }


        /// <summary>
        /// Write-only, with no getter, because the sides can differ afterwards; read Left, Right,
        /// Top or Bottom instead.
        /// </summary>
        public float All
        {
            set
            {
                // A rejected value throws before any field changes, so all four sides keep their
                // previous values.
                if (value < 0.0f)
                    throw new ArgumentOutOfRangeException(null, "[0.0, ...]");

                _left = value;
                _right = value;
                _top = value;
                _bottom = value;
            }
        }

        public float Bottom
        {
            get
            {
                return _bottom;
            }
            set
            {
                // The exception carries a null parameter name, and the same holds for the other
                // property setters in this class.
                if (value < 0.0f)
                    throw new ArgumentOutOfRangeException(null, "[0.0, ...]");

                _bottom = value;
            }
        }

        /// <summary>
        /// Sets only left and right; top and bottom keep their current values.
        /// </summary>
        public float Horizontal
        {
            set
            {
                if (value < 0.0f)
                    throw new ArgumentOutOfRangeException(null, "[0.0, ...]");

                _left = value;
                _right = value;
            }
        }

        public float Left
        {
            get
            {
                return _left;
            }
            set
            {
                if (value < 0.0f)
                    throw new ArgumentOutOfRangeException(null, "[0.0, ...]");

                _left = value;
            }
        }

        public float Right
        {
            get
            {
                return _right;
            }
            set
            {
                if (value < 0.0f)
                    throw new ArgumentOutOfRangeException(null, "[0.0, ...]");

                _right = value;
            }
        }

        public float Top
        {
            get
            {
                return _top;
            }
            set
            {
                if (value < 0.0f)
                    throw new ArgumentOutOfRangeException(null, "[0.0, ...]");

                _top = value;
            }
        }

        /// <summary>
        /// Sets only top and bottom; left and right keep their current values.
        /// </summary>
        public float Vertical
        {
            set
            {
                if (value < 0.0f)
                    throw new ArgumentOutOfRangeException(null, "[0.0, ...]");

                _top = value;
                _bottom = value;
            }
        }
    }
}
