namespace Infragistics.Documents.Reports.Graphics
{
    using System;
    using NativeRectangle = global::System.Drawing.RectangleF;
    using NativePoint = global::System.Drawing.Point;
    
    /// <summary>
    /// Stores the corner coordinates, width, and height of a rectangle.
    /// </summary>
    /// <threadsafety static="true" instance="false"/> 
    public class Rectangle : SealableBase
    {
        private float _x;
        private float _y;
        private float _width;
        private float _height;
        /// <summary>
        /// Initializes a new instance of the <see cref="Rectangle"/> class.
        /// </summary>
        public Rectangle()
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="Rectangle"/> class.
        /// </summary>
        /// <param name="point">Position of the rectangle.</param>
        /// <param name="size">Size of the rectangle.</param>
        public Rectangle( Point point, Size size )
            : this( point.X, point.Y, size.Width, size.Height )
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Rectangle"/> class.
        /// </summary>
        /// <param name="x">X coordinate of the rectangle.</param>
        /// <param name="y">Y coordinate of the rectangle.</param>
        /// <param name="width">Width of the rectangle.</param>
        /// <param name="height">Height of the rectangle.</param>
        public Rectangle( float x, float y, float width, float height )
        {
            _x = x;
            _y = y;
            _width = width;
            _height = height;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Rectangle"/> class.
        /// </summary>
        /// <param name="rectangle">The .Net Frameworkd rectangle to convert to a Reporting Rectangle.</param>
        public Rectangle( NativeRectangle rectangle )
        {
            _x = rectangle.X;
            _y = rectangle.Y;
            _width = rectangle.Width;
            _height = rectangle.Height;
        }

        #region Height

        /// <summary>
        /// Gets or sets the height of the <see cref="Rectangle"/>.
        /// </summary>
        public float Height
        {
            get
            {
                return _height;
            }
            set
            {
                SealableBase.VerifyNotSealed( this );
                _height = value;
            }
        }

        #endregion Height

        #region IsEmpty

        /// <summary>
        /// Tests whether all numeric properties of this <see cref="Rectangle"/> have values of zero.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // Only all four values being zero counts as empty; a zero-width rectangle at a
                // non-zero position is not empty.
                if ( 0.0f == _x && 0.0f == _y && 0.0f == _width && 0.0f == _height )
                    return true;
                return false;
            }
        }

        #endregion IsEmpty

        #region Location

        /// <summary>
        /// Gets or sets the coordinates of the upper-left corner of this <see cref="Rectangle"/>.
        /// </summary>
        public Point Location
        {
            get
            {
                return new Point( _x, _y );
            }
            set
            {
                SealableBase.VerifyNotSealed( this );

                if ( null == value )
                    throw new System.ArgumentNullException();

                _x = value.X;
                _y = value.Y;
            }
        }

        #endregion Location

        #region Size

        /// <summary>
        /// Gets or sets the size of this <see cref="Rectangle"/>.
        /// </summary>
        public Size Size
        {
            get
            {
                return new Size( _width, _height );
            }
            set
            {
                SealableBase.VerifyNotSealed( this );

                if ( null == value )
                    throw new ArgumentNullException();

                _width = value.Width;
                _height = value.Height;
            }
        }

        #endregion Size

        #region Width

        /// <summary>
        /// Gets or sets the width of the <see cref="Rectangle"/>.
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
                _width = value;
            }
        }

        #endregion Width

        #region X

        /// <summary>
        /// Gets or sets the X coordinate of the <see cref="Rectangle"/>.
        /// </summary>
        public float X
        {
            get
            {
                return _x;
            }
            set
            {
                SealableBase.VerifyNotSealed( this );
                _x = value;
            }
        }

        #endregion X

        #region Y

        /// <summary>
        /// Gets or sets the Y coordinate of the <see cref="Rectangle"/>.
        /// </summary>
        public float Y
        {
            get
            {
                return _y;
            }
            set
            {
                SealableBase.VerifyNotSealed( this );
                _y = value;
            }
        }

        #endregion Y

        #region Methods

        #region ToNative

        /// <summary>
        /// Converts this instance to .Net Framework Rectangle.
        /// </summary>
        internal System.Drawing.RectangleF ToNative()
        {
            return new System.Drawing.RectangleF( _x, _y, _width, _height );
        }

        #endregion ToNative

        #region Clone

        /// <summary>
        /// Returns a copy of this <see cref="Rectangle"/> with all the values set as in the current object.
        /// </summary>
        public Rectangle Clone()
        {
            return new Rectangle( _x, _y, _width, _height );
        }

        #endregion Clone

        #region Equals

        /// <summary>
        /// Tests whether the specified <see cref="Rectangle"/> is equivalent to this <see cref="Rectangle"/>.
        /// </summary>
        /// <param name="rectangle">The <see cref="Rectangle"/> to test.</param>
        public bool Equals( Rectangle rectangle )
        {
            if ( null == rectangle )
                return false;

            if ( object.ReferenceEquals( rectangle, this ) )
                return true;

            if ( this._x == rectangle.X && this._y == rectangle.Y && this._width == rectangle.Width && this._height == rectangle.Height )
                return true;

            return false;
        }

        #endregion Equals

        #region Intersection

        /// <summary>
        /// Creates a new instance of the <see cref="Rectangle"/> structure that represents the intersection between
        /// a parameter-defined rectangle and this <see cref="Rectangle"/>.
        /// </summary>
        /// <param name="x">The X-coordinate of the defining rectangle for the intersection.</param>
        /// <param name="y">The Y-coordinate of the defining rectangle for the intersection.</param>
        /// <param name="width">The width of the defining rectangle for the intersection.</param>
        /// <param name="height">The height of the defining rectangle for the intersection.</param>
        public Rectangle Intersection( float x, float y, float width, float height )
        {
            // Returns null, not an empty rectangle, when there is no overlap. Callers must check
            // for null.
            if ( Intersects( x, y, width, height ) )
            {
                float left1 = this._x;
                float top1 = this._y;
                float right1 = left1 + this._width;
                float bottom1 = top1 + this._height;

                float left2 = x;
                float top2 = y;
                float right2 = left2 + width;
                float bottom2 = top2 + height;

                if ( left1 < left2 )
                    left1 = left2;
                if ( top1 < top2 )
                    top1 = top2;
                if ( right1 > right2 )
                    right1 = right2;
                if ( bottom1 > bottom2 )
                    bottom1 = bottom2;

                return new Rectangle( left1, top1, right1 - left1, bottom1 - top1 );
            }

            return null;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="Rectangle"/> structure that represents the intersection between
        /// the specified <see cref="Rectangle"/> object and this <see cref="Rectangle"/>.
        /// </summary>
        /// <param name="rectangle">A <see cref="Rectangle"/> object.</param>
        public Rectangle Intersection( Rectangle rectangle )
        {
            if ( null == rectangle )
                throw new ArgumentNullException( "rectangle" );

            return Intersection( rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height );
        }

        #endregion Intersection

        #region Intersects

        /// <summary>
        /// Tests whether the <see cref="Rectangle"/> specified by the coordinates, width and height, obtains any points inside
        /// or bounds with this <see cref="Rectangle"/>.
        /// </summary>
        /// <param name="x">The X-coordinate of the other rectangle.</param>
        /// <param name="y">The Y-coordinate of the other rectangle.</param>
        /// <param name="width">The width of the other rectangle.</param>
        /// <param name="height">The height of the other rectangle.</param>
        public bool Intersects( float x, float y, float width, float height )
        {
            // Edges that only touch do not count: a rectangle whose right edge equals this left
            // edge does not intersect.
            if ( ( x + width ) <= this._x || ( y + height ) <= this._y || x >= ( this._x + this._width ) || y >= ( this._y + this._height ) )
                return false;

            return true;
        }

        /// <summary>
        /// Tests whether the specified <see cref="Rectangle"/> obtains any points inside or bounds with this <see cref="Rectangle"/>.
        /// </summary>
        /// <param name="rectangle">The other <see cref="Rectangle"/>.</param>
        public bool Intersects( Rectangle rectangle )
        {
            if ( null == rectangle )
                throw new ArgumentNullException( "rectangle" );

            return Intersects( rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height );
        }

        #endregion Intersects

        #region IsPointInside

        /// <summary>
        /// Tests whether a point specified by coordinates is located within the <see cref="Rectangle"/>.
        /// </summary>
        /// <param name="x">The X-coordinate of the point.</param>
        /// <param name="y">The Y-coordinate of the point.</param>
        /// <returns><b>true</b> if the point is inside the <see cref="Rectangle"/>; otherwise <b>false</b>.</returns>
        public bool IsPointInside( float x, float y )
        {
            // The test is half-open: the left and top edges are inside, the right and bottom edges
            // are not. A zero or negative width or height contains no point.
            if ( x >= _x && ( x - _x ) < _width
                 &&
                 y >= _y && ( y - _y ) < _height )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tests whether the specified <see cref="Point"/> is contained within this <see cref="Rectangle"/>.
        /// </summary>
        /// <param name="point">The <see cref="Point"/> object to test.</param>
        /// <returns><b>true</b> if the specified <see cref="Point"/> is contained within this <see cref="Rectangle"/>;
        /// otherwise, <b>false</b>.</returns>
        public bool PointInside( Point point )
        {
            if ( null == point )
                throw new ArgumentNullException( "point" );

            return IsPointInside( point.X, point.Y );
        }

        #endregion IsPointInside

        #region Seal

        /// <summary>
        /// Seals this instance preventing it from being further modified. Internal references of sealable members are also sealed.
        /// </summary>
        public override void Seal()
        {
            base.Seal();

            // Location and Size build new objects on every read, so sealing them here does not
            // affect this rectangle; only base.Seal blocks changes.
            if ( null != this.Location )
                this.Location.Seal();
            if ( null != this.Size )
                this.Size.Seal();
        }

        #endregion Seal

        #region Union

        /// <summary>
        /// Creates a new <see cref="Rectangle"/> that is the union of a current rectangle and a specified rectangle.
        /// </summary>
        /// <param name="x">The X-coordinate of the other rectangle.</param>
        /// <param name="y">The Y-coordinate of the other rectangle.</param>
        /// <param name="width">The width of the other rectangle.</param>
        /// <param name="height">The height of the other rectangle.</param>
        public Rectangle Union( float x, float y, float width, float height )
        {
            // Assumes width and height are not negative; a negative size makes the min and max use
            // the wrong edges.
            float left = System.Math.Min( _x, x );
            float top = System.Math.Min( _y, y );
            float right = System.Math.Max( _x + _width, x + width );
            float bottom = System.Math.Max( _y + _height, y + height );
            return new Rectangle( left, top, right - left, bottom - top );
        }

        /// <summary>
        /// Creates a new <see cref="Rectangle"/> that is the union of a current rectangle and a specified rectangle.
        /// </summary>
        /// <param name="rectangle">The other <see cref="Rectangle"/>.</param>
        public Rectangle Union( Rectangle rectangle )
        {
            if ( null == rectangle )
                throw new ArgumentNullException( "rectangle" );

            return Union( rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height );
        }

        /// <summary>
        /// Creates a new <see cref="Rectangle"/> that is the union of a current rectangle and a specified point, represented by it's coordinates.
        /// </summary>
        /// <param name="x">The X-coordinate of the point.</param>
        /// <param name="y">The Y-coordinate of the point.</param>
        public Rectangle Union( float x, float y )
        {
            // A point on the far edge makes the union reach that coordinate, even though
            // IsPointInside would treat such a point as outside.
            float left = System.Math.Min( _x, x );
            float top = System.Math.Min( _y, y );
            float right = System.Math.Max( _x + _width, x );
            float bottom = System.Math.Max( _y + _height, y );
            return new Rectangle( left, top, right - left, bottom - top );
        }

        /// <summary>
        /// Creates a new <see cref="Rectangle"/> that is the union of a current rectangle and a specified point.
        /// </summary>
        /// <param name="point">The specified <see cref="Point"/>.</param>
        public Rectangle Union( Point point )
        {
            if ( null == point )
                throw new ArgumentNullException( "point" );

            return Union( point.X, point.Y );
        }

        #endregion Union

        #endregion Methods
    }
}
