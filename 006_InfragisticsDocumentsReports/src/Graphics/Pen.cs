namespace Infragistics.Documents.Reports.Graphics
{
    using System;

    /// <summary>
    /// Defines an object used to draw lines and curves. 
    /// </summary>
    /// <threadsafety static="true" instance="false"/> 
    public class Pen : SealableBase
    {
        private Color _color;
        private float _width;
        private DashStyle _style;
        private LineCap _cap;
        private LineJoin _join;
        private float _miterLimit;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Pen"/> class with the specified color.
        /// </summary>
        /// <param name="color">The <see cref="Color"/> of the new <see cref="Pen"/>.</param> 
        public Pen( Color color )
            : this( color, 1.0f, DashStyle.Solid )
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Pen"/> class with the specified color and width.
        /// </summary>
        /// <param name="color">The <see cref="Color"/> of the new <see cref="Pen"/>.</param>
        /// <param name="width">The width of the new <see cref="Pen"/>.</param>
        public Pen( Color color, float width )
            : this( color, width, DashStyle.Solid )
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Pen"/> class with the specified color and <see cref="DashStyle"/>.
        /// </summary>
        /// <param name="color">The <see cref="Color"/> of the new <see cref="Pen"/>.</param>
        /// <param name="style">The <see cref="DashStyle"/> of the new <see cref="Pen"/>.</param>
        public Pen( Color color, DashStyle style )
            : this( color, 1.0f, style )
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Pen"/> class with the specified color, width and <see cref="DashStyle"/>.
        /// </summary>
        /// <param name="color">The <see cref="Color"/> of the new <see cref="Pen"/>.</param>
        /// <param name="width">The width of the new <see cref="Pen"/>.</param>
        /// <param name="style">The <see cref="DashStyle"/> of the new <see cref="Pen"/>.</param>
        public Pen( Color color, float width, DashStyle style )
        {
            if ( null == color )
                throw new ArgumentNullException( "color" );

            // The width must be strictly positive; zero and negative values are rejected by every
            // constructor and by the setter.
            if ( width <= 0.0f )
                throw new ArgumentOutOfRangeException( "width", "(0.0, ...]" );

            _color = color;
            _width = width;
            _style = style;
            _cap = LineCap.Flat;
            _join = LineJoin.Miter;
            // These defaults (flat cap, miter join, miter limit 10) are set here only; the
            // overload that takes all values does not apply them.
            _miterLimit = 10.0f;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Pen"/> class with the specified color.
        /// </summary>
        /// <param name="color">The <see cref="Color"/> of the new <see cref="Pen"/>.</param>
        /// <param name="width">The width of the new <see cref="Pen"/>.</param>
        /// <param name="style">The <see cref="DashStyle"/> of the new <see cref="Pen"/>.</param>
        /// <param name="cap">The <see cref="LineCap"/> of the new <see cref="Pen"/>.</param>
        /// <param name="join">The <see cref="LineJoin"/> of the new <see cref="Pen"/>.</param>
        /// <param name="miterLimit">The miter limit of the new <see cref="Pen"/>.</param>
        public Pen( Color color, float width, DashStyle style, LineCap cap, LineJoin join, float miterLimit )
        {
            if ( null == color )
                throw new ArgumentNullException( "color" );

            if ( width <= 0.0f )
                throw new ArgumentOutOfRangeException( "width", "(0.0, ...]" );

            _color = color;
            _width = width;
            _style = style;
            _cap = cap;
            _join = join;
            _miterLimit = miterLimit;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Pen"/> class from the specified <see cref="System.Drawing.Pen"/> object.
        /// </summary>
        /// <param name="pen">The <see cref="System.Drawing.Pen"/> object used as a template for the new <see cref="Pen"/>.</param>
        public Pen( System.Drawing.Pen pen )
        {
            if ( null == pen )
                throw new ArgumentNullException( "pen" );

            _color = new Color( pen.Color );
            _width = pen.Width;

            // Any native dash style without a case here, such as Custom, leaves _style at its
            // default enum value.
            switch ( pen.DashStyle )
            {
                case System.Drawing.Drawing2D.DashStyle.Dash:
                    _style = DashStyle.Dash;
                    break;
                case System.Drawing.Drawing2D.DashStyle.DashDot:
                    _style = DashStyle.DashDot;
                    break;
                case System.Drawing.Drawing2D.DashStyle.DashDotDot:
                    _style = DashStyle.DashDotDot;
                    break;
                case System.Drawing.Drawing2D.DashStyle.Dot:
                    _style = DashStyle.Dot;
                    break;
                case System.Drawing.Drawing2D.DashStyle.Solid:
                    _style = DashStyle.Solid;
                    break;
            }

            // Only StartCap is read; the native EndCap is ignored. Anchor and other cap styles
            // leave _cap at its default.
            switch ( pen.StartCap )
            {
                case System.Drawing.Drawing2D.LineCap.Round:
                    _cap = LineCap.Round;
                    break;
                case System.Drawing.Drawing2D.LineCap.Square:
                    _cap = LineCap.Square;
                    break;
                case System.Drawing.Drawing2D.LineCap.Flat:
                    _cap = LineCap.Flat;
                    break;
            }

            switch ( pen.LineJoin )
            {
                case System.Drawing.Drawing2D.LineJoin.Bevel:
                    _join = LineJoin.Bevel;
                    break;
                case System.Drawing.Drawing2D.LineJoin.Round:
                    _join = LineJoin.Round;
                    break;
                case System.Drawing.Drawing2D.LineJoin.Miter:
                    _join = LineJoin.Miter;
                    break;
            }

            _miterLimit = pen.MiterLimit;
        }

        #endregion Constructors

        #region Properties

        #region Cap

        /// <summary>
        /// Gets or sets the <see cref="LineCap"/> style to use at the end of the line.
        /// </summary>
        public LineCap Cap
        {
            get
            {
                return _cap;
            }
            set
            {
                SealableBase.VerifyNotSealed( this );
                _cap = value;
            }
        }

        #endregion Cap

        #region Color

        /// <summary>
        /// Gets or sets the <see cref="Color"/> of the current <see cref="Pen"/>.
        /// </summary>
        public Color Color
        {
            get
            {
                return _color;
            }
            set
            {
                SealableBase.VerifyNotSealed( this );

                if ( null == value )
                    throw new System.ArgumentNullException();

                _color = value;
            }
        }

        #endregion Color

        #region Join

        /// <summary>
        /// Gets or sets the join <see cref="LineJoin"/> style to use for the current <see cref="Pen"/>.
        /// </summary>
        public LineJoin Join
        {
            get
            {
                return _join;
            }
            set
            {
                SealableBase.VerifyNotSealed( this );
                _join = value;
            }
        }

        #endregion Join

        #region MiterLimit

        /// <summary>
        /// Gets or sets the miter limit of the current <see cref="Pen"/>.
        /// </summary>
        public float MiterLimit
        {
            get
            {
                return _miterLimit;
            }
            set
            {
                SealableBase.VerifyNotSealed( this );
                _miterLimit = value;
            }
        }

        #endregion MiterLimit

        #region Style

        /// <summary>
        /// Gets or sets the <see cref="DashStyle"/> enumeration of the current <see cref="Pen"/>.
        /// </summary>
        public DashStyle Style
        {
            get
            {
                return _style;
            }
            set
            {
                SealableBase.VerifyNotSealed( this );
                _style = value;
            }
        }

        #endregion Style

        #region Width

        /// <summary>
        /// Gets or sets the width of the <see cref="Pen"/>.
        /// </summary>
        public float Width
        {
            get
            {
                return _width;
            }
            set
            {
                SealableBase.VerifyNotSealed( this );

                if ( 0.0f >= value )
                    throw new System.ArgumentOutOfRangeException( null, "(0.0, ...]" );

                _width = value;
            }
        }

        #endregion Width

        #endregion Properties

        #region Methods

        #region Equals

        /// <summary>
        /// Tests whether the specified <see cref="Pen"/> is equivalent to this <see cref="Pen"/>.
        /// </summary>
        /// <param name="pen">The <see cref="Pen"/> to test.</param>
        /// <returns><b>true</b> if the specified <see cref="Pen"/> is equivalent to this <see cref="Pen"/>; otherwise, <b>false</b>.</returns>
        public bool Equals( Pen pen )
        {
            if ( null == pen )
                return false;

            if ( object.ReferenceEquals( pen, this ) )
                return true;

            // Width and miter limit use exact float equality. Pen does not override GetHashCode,
            // so use Pen.HashKey as a dictionary key.
            if ( this._color.Equals( pen.Color )
                 &&
                 this._width == pen.Width
                 &&
                 this._style == pen.Style
                 &&
                 this._cap == pen.Cap
                 &&
                 this._join == pen.Join
                 &&
                 this._miterLimit == pen.MiterLimit
               )
            {
                return true;
            }

            return false;
        }

        #endregion Equals

        #region GetStylePattern

        internal float[] GetStylePattern()
        {
            return GetStylePattern( this );
        }

        #endregion GetStylePattern

        /// <summary>
        /// A style with no case here falls back to the solid pattern, which is empty.
        /// </summary>
        internal static float[] GetStylePattern( Pen pen )
        {
            float[] pattern = DashStylePattern.Solid;
            switch ( pen.Style )
            {
                case DashStyle.Solid:
                    pattern = DashStylePattern.Solid;
                    break;
                case DashStyle.Dash:
                    pattern = DashStylePattern.Dash;
                    break;
                case DashStyle.DashDot:
                    pattern = DashStylePattern.DashDot;
                    break;
                case DashStyle.DashDotDot:
                    pattern = DashStylePattern.DashDotDot;
                    break;
                case DashStyle.Dot:
                    pattern = DashStylePattern.Dot;
                    break;
            }
            return pattern;
        }

        #endregion Methods

        /// <summary>
        /// An immutable copy of a pen's settings, made to serve as a dictionary key; Equals and
        /// GetHashCode compare the same six fields.
        /// </summary>
        internal class HashKey
        {
            private Color _color;
            private float _width;
            private DashStyle _style;
            private LineCap _cap;
            private LineJoin _join;
            private float _miterLimit;

            public HashKey( Color color, float width, DashStyle style, LineCap cap, LineJoin join, float miterLimit )
            {
                if ( null == color )
                    throw new ArgumentNullException( "color" );

                if ( width <= 0.0f )
                    throw new ArgumentOutOfRangeException( "width", "(0.0, ...]" );

                _color = color;
                _width = width;
                _style = style;
                _cap = cap;
                _join = join;
                _miterLimit = miterLimit;
            }

            public LineCap Cap
            {
                get
                {
                    return _cap;
                }
            }

            public Color Color
            {
                get
                {
                    return _color;
                }
            }

            public LineJoin Join
            {
                get
                {
                    return _join;
                }
            }

            public float MiterLimit
            {
                get
                {
                    return _miterLimit;
                }
            }

            public DashStyle Style
            {
                get
                {
                    return _style;
                }
            }

            public float Width
            {
                get
                {
                    return _width;
                }
            }

            public override bool Equals( object key )
            {
                if ( null == key )
                    return false;

                if ( object.ReferenceEquals( key, this ) )
                    return true;

                if ( key is Pen.HashKey )
                {
                    Pen.HashKey hashKey = (Pen.HashKey)key;

                    if ( this.Color.Equals( hashKey.Color )
                         &&
                         this.Width == hashKey.Width
                         &&
                         this.Style == hashKey.Style
                         &&
                         this.Cap == hashKey.Cap
                         &&
                         this.Join == hashKey.Join
                         &&
                         this.MiterLimit == hashKey.MiterLimit
                       )
                    {
                        return true;
                    }
                }

                return false;
            }

            public override int GetHashCode()
            {
                // The hash XORs the fields together. Equal keys always give equal hashes, but
                // distinct keys can collide.
                return (int)this.Color.ToARGB()
                    ^
                    this.Width.GetHashCode()
                    ^
                    this.Style.GetHashCode()
                    ^
                    this.Cap.GetHashCode()
                    ^
                    this.Join.GetHashCode()
                    ^
                    this.MiterLimit.GetHashCode();
            }
        }

    }

    /// <summary>
    /// The patterns alternate on and off lengths; an empty array means a continuous line. These
    /// arrays are public static and shared, so writing to one changes every pen that uses it.
    /// </summary>
    internal static class DashStylePattern
    {
        public static float[] Solid = new float[] { };
        public static float[] Dash = new float[] { 10, 4 };
        public static float[] DashDot = new float[] { 10, 4, 1, 4 };
        public static float[] DashDotDot = new float[] { 10, 4, 1, 2, 1, 4 };
        public static float[] Dot = new float[] { 1, 2 };
    }
}
