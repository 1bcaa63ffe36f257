namespace Infragistics.Documents.Reports.Graphics
{
    using NativeSize = global::System.Drawing.SizeF;
    
    /// <summary>
    /// Stores an ordered pair of floating-point numbers, typically the width and height of a rectangle. 
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    public class Size : SealableBase
    {
        private float _width;
        private float _height; 
        /// <summary>
        /// Initializes a new instance of the <see cref="Size"/> class.
        /// </summary>
        public Size()
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="Size"/> class.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        public Size( float width, float height )
        {
            _width = width;
            _height = height;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Size"/> class.
        /// </summary>
        /// <param name="size">The native size that is to clone.</param>
        public Size( NativeSize size )
        {
            // This copies the native values; NativeSize is a struct, so later changes to it do not
            // reach this instance.
            _width = size.Width;
            _height = size.Height;
        }

        #region Height

        /// <summary>
        /// Gets or sets the height of the <see cref="Size"/> object.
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
        /// Tests whether both the width and the height of this <see cref="Size"/> are zero.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // Exact float compare; only an exact zero in both width and height counts as
                // empty.
                if ( 0.0f == _width && 0.0f == _height )
                    return true;
                return false;
            }
        }

        #endregion IsEmpty

        #region Width

        /// <summary>
        /// Gets or sets the width of the <see cref="Size"/> instance.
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

        #region Methods

        #region Clone

        /// <summary>
        /// Creates a deep copy of this instance.
        /// </summary>
        public Size Clone()
        {
            return new Size( _width, _height );
        }

        #endregion Clone

        #region Equals

        /// <summary>
        /// Returns whether the passed <see cref="Size"/> instance is the same as this instance. 
        /// </summary>
        /// <param name="size">The <see cref="Size"/> instance to compare with.</param>
        public bool Equals( Size size )
        {
            if ( null == size )
                return false;

            if ( object.ReferenceEquals( size, this ) )
                return true;

            // Both values use exact float equality, with no tolerance.
            if ( this._width == size.Width && this._height == size.Height )
                return true;

            return false;
        }
        #endregion Equals
        #region ToNative

        /// <summary>
        /// Converts this instance to a .Net Framework size.
        /// </summary>
        public NativeSize ToNative()
        {
            return new NativeSize( _width, _height );
        }

        #endregion ToNative

        #endregion Methods
    }
}
