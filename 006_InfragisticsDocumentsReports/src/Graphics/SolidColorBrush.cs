namespace Infragistics.Documents.Reports.Graphics
{
    using System;
    
    /// <summary>
    /// Represents a <see cref="Brush"/> that uses a solid color as its source.
    /// </summary>
    /// <threadsafety static="true" instance="false"/> 
    public class SolidColorBrush : DirectBrush
    {
        private Color _color;
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SolidColorBrush"/> class with the specified <see cref="Color"/> object.
        /// </summary>
        /// <param name="color">The <see cref="Color"/> object.</param>
        public SolidColorBrush( Color color )
        {
            // Color is checked against null as a reference type, so it is a class and the brush
            // holds the caller's instance.
            if ( null == color )
                throw new ArgumentNullException( "color" );

            _color = color;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SolidColorBrush"/> class with the specified <see cref="System.Drawing.SolidBrush"/> object.
        /// </summary>
        /// <param name="brush">The <see cref="System.Drawing.SolidBrush"/> object.</param>
        public SolidColorBrush( System.Drawing.SolidBrush brush )
        {
            if ( null == brush )
                throw new ArgumentNullException( "brush" );

            _color = new Color( brush.Color );
        }

        #endregion Constructors

        #region Base class overrides

        #region Clone

        /// <summary>
        /// Returns a new instance of <see cref="SolidColorBrush"/> of the same type and with the same propereties.
        /// </summary>
        /// <returns></returns>
        public override Brush Clone()
        {
            return new SolidColorBrush( this.Color );
        }

        #endregion Clone

        #region Type

        /// <summary>
        /// Gets the type of the brush.
        /// </summary>
        public override BrushType Type
        {
            get
            {
                return BrushType.SolidColor;
            }
        }

        #endregion Type
        #endregion Base class overrides

        #region Color

        /// <summary>
        /// Gets or sets the color of this <see cref="SolidColorBrush"/> object. 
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
                // Clears the cached native brush so the next render rebuilds it with the new
                // colour. Setting _color without this would leave the old colour on screen.
                this.CachedNativeBrush = null;
            }
        }
        #endregion Color
    }
}
