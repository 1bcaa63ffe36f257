namespace Infragistics.Documents.Reports.Graphics
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// Represents a gradient <see cref="Brush"/> that interpolates colors along a line.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    public class LinearGradientBrush : IndirectBrush
    {
        /// <summary>
        /// The blend is shared by reference, not copied; the blend constructor keeps the caller's
        /// ColorBlend, so a change made through one shows in the other until it is sealed. Clone
        /// gives the copy its own unsealed blend.
        /// </summary>
        private ColorBlend _blend;
        private float _angle;
        #region Constructor

        /// <summary>
        /// Initialized a new instance of the <see cref="LinearGradientBrush"/> class with an angle of zero
        /// and no colors.
        /// </summary>
        public LinearGradientBrush()
            : this( 0.0f )
        {
        }

        /// <summary>
        /// Initialized a new instance of the <see cref="LinearGradientBrush"/> class with the specified
        /// angle and no colors.
        /// </summary>
        /// <param name="angle">The angle, in degrees, measured clockwise from the x-axis that the gradient<br></br>
        /// is oriented.</param>
        public LinearGradientBrush( float angle )
        {
            _blend = new ColorBlend();
            _angle = angle;
        }

        /// <summary>
        /// Initialized a new instance of the <see cref="LinearGradientBrush"/> class with two colors.
        /// </summary>
        /// <param name="startColor">The starting color of the gradient, which is at offset 0.0.</param>
        /// <param name="endColor">The ending color of the gradient, which is at offset 1.0.</param>
        public LinearGradientBrush( Color startColor, Color endColor )
            : this( startColor, endColor, 0.0f )
        {
        }

        /// <summary>
        /// Initialized a new instance of the <see cref="LinearGradientBrush"/> class with two colors and angle.
        /// </summary>
        /// <param name="startColor">The starting color of the gradient, which is at offset 0.0.</param>
        /// <param name="endColor">The ending color of the gradient, which is at offset 1.0.</param>
        /// <param name="angle">The angle, in degrees, measured clockwise from the x-axis that the gradient<br></br>
        /// is oriented.</param>
        public LinearGradientBrush( Color startColor, Color endColor, float angle )
            : this( angle )
        {
            if ( null == startColor )
                throw new ArgumentNullException( "startColor" );

            if ( null == endColor )
                throw new ArgumentNullException( "endColor" );

            this._blend.Add( startColor, 0.0f );
            this._blend.Add( endColor, 1.0f );
        }

        /// <summary>
        /// Initialized a new instance of the <see cref="LinearGradientBrush"/> class with the specified blend and angle.
        /// </summary>
        /// <param name="blend">The blend to use.</param>
        /// <param name="angle">The angle, in degrees, measured clockwise from the x-axis that the gradient<br></br>
        /// is oriented.</param>
        public LinearGradientBrush( ColorBlend blend, float angle )
        {
            if ( null == blend )
                throw new ArgumentNullException( "blend" );

            _blend = blend;
            _angle = angle;
        }

        #endregion Constructors

        #region Angle

        /// <summary>
        /// Gets or sets the angle of the gradient measured clockwise from the X axis in degrees.
        /// </summary>
        public float Angle
        {
            get
            {
                return _angle;
            }
            set
            {
                SealableBase.VerifyNotSealed( this );
                _angle = value;
            }
        }

        #endregion Angle

        #region Blend

        /// <summary>
        /// Gets or sets the blend to use for the simple interpolation mode of the brush.
        /// </summary>
        public ColorBlend Blend
        {
            get
            {
                return _blend;
            }
            set
            {
                SealableBase.VerifyNotSealed( this );

                if ( null == value )
                    throw new System.ArgumentNullException();

                _blend = value;
            }
        }

        #endregion Blend

        #region Base class overrides

        #region Clone

        /// <summary>
        /// Returns a new instance of <see cref="LinearGradientBrush"/> of the same type and with the same propereties.
        /// </summary>
        /// <returns></returns>
        public override Brush Clone()
        {
            return new LinearGradientBrush( this.Blend.Clone(), this.Angle );
        }

        #endregion Clone

        #region Seal

        /// <summary>
        /// Seals this instance preventing it from being further modified. Internal references of sealable members are also sealed.
        /// </summary>
        public override void Seal()
        {
            base.Seal();

            if ( null != this.Blend )
                this.Blend.Seal();
        }

        #endregion Seal

        #region SetBounds

        /// <summary>
        /// Sets the rectangular grid within which the current <see cref="DirectBrush"/> will be rendered.
        /// </summary>
        /// <param name="x">An X-coordinate of the rectangular grid to set.</param>
        /// <param name="y">An Y-coordinate of the rectangular grid to set.</param>
        /// <param name="width">A width of the rectangular grid to set.</param>
        /// <param name="height">A height of the rectangular grid to set.</param>
        /// <returns>
        /// If this method is called for a <see cref="DirectBrush"/> instance, 
        /// then it should return a reference to the same object on which it is called.
        /// If this method is called for a <see cref="IndirectBrush"/> instance,
        /// then it should return a reference to a <see cref="DirectBrush"/> object.
        /// Due to the immutability of <see cref="DirectBrush"/>-s, an <see cref="IndirectBrush"/> can decide 
        /// to return the same object sometimes when this method is called or a different one -
        /// it really depends on the implementation of this method in the derived class.
        /// </returns>
        public override DirectBrush SetBounds( float x, float y, float width, float height )
        {
            // Fewer than two stops cannot form a gradient, so a solid brush is returned instead of
            // a LinearGradientDirectBrush.
            int count = _blend.Count;

            // With no stops at all the brush paints black rather than failing.
            if ( count == 0 )
                return new SolidColorBrush( Colors.Black );

            if ( count == 1 )
                return new SolidColorBrush( _blend[ 0 ].Color );

            // cx and cy are the centre of the bounds; the rotation turns about this point so the
            // gradient stays centred on the shape.
            float cx = x + ( width / 2.0f );
            float cy = y + ( height / 2.0f );
            // Worked example: an angle of 90 gives theta = pi/2, so ratioY = cos = 0 and ratioX =
            // sin = 1.
            double theta = _angle * ( System.Math.PI / 180.0 );
            float ratioY = (float)System.Math.Cos( theta );
            float ratioX = (float)System.Math.Sin( theta );
            // The scale stretches the gradient so that, once rotated, it still covers the whole
            // bounds. For example, with width 100, height 50 and angle 90: scaleX = (100*0 +
            // 50*1)/100 = 0.5 and scaleY = (100*1 + 50*0)/50 = 2. A width or height of zero
            // divides by zero here and gives an infinite or NaN scale.
            float scaleX = (float)( width * System.Math.Abs( ratioY ) + height * System.Math.Abs( ratioX ) ) / width;
            float scaleY = (float)( width * System.Math.Abs( ratioX ) + height * System.Math.Abs( ratioY ) ) / height;

            // rotate and scale
            Matrix matrix = new Matrix();
            // The order matters. Each step is appended, so points are first moved so the centre
            // sits at the origin, then scaled, then rotated, then moved back. Swapping the order
            // would turn the gradient about the origin instead of the centre.
            matrix.Multiply( new Matrix( 1.0f, 0.0f, 0.0f, 1.0f, -cx, -cy ), MatrixOrder.Append ); // -> Translate( -cx, -cy )
            matrix.Multiply( new Matrix( scaleX, 0.0f, 0.0f, scaleY, 0.0f, 0.0f ), MatrixOrder.Append ); // -> Scale(scaleX, scaleY)
            // This matrix uses the same cos, sin, -sin, cos layout as Matrix.Rotate, so it rotates
            // by _angle degrees.
            matrix.Multiply( new Matrix( ratioY, ratioX, -ratioX, ratioY, 0.0f, 0.0f ), MatrixOrder.Append ); // -> Rotate(angle)
            matrix.Multiply( new Matrix( 1.0f, 0.0f, 0.0f, 1.0f, cx, cy ), MatrixOrder.Append ); // -> Translate(cx, cy)

            return new LinearGradientDirectBrush( this._blend, new Rectangle( x, y, width, height ), matrix );
        }

        #endregion SetBounds

        #region Type

        /// <summary>
        /// Gets the type of this brush.
        /// </summary>
        public override BrushType Type
        {
            get
            {
                return BrushType.LinearGradient;
            }
        }

        /// <summary>
        /// Reports whether the blend is also sealed, so a sealed brush is never left holding a
        /// blend that can still change.
        /// </summary>
        internal override bool VerifyMembersSealed()
        {
            if ( null != this.Blend && false == this.Blend.IsSealed )
                return false;

            return true;
        }

        #endregion Type

        #endregion Base class overrides

        #region CreateGlassBrush

        /// <summary>
        /// Mixes baseColor toward white. An opacity of 0 keeps baseColor and 255 gives pure white;
        /// values outside that range are clamped first. For example, a base R of 100 at opacity 51
        /// gives 0.8*100 + 0.2*255 = 131.
        /// </summary>
        private static Color GetGlassColor( Color baseColor, int opacity )
        {
            if ( opacity < 0 )
                opacity = 0;
            if ( opacity > 255 )
                opacity = 255;

            //get 2 factors from the opacity
            float f255 = opacity / 255f;
            float f0 = (255 - opacity) / 255f;

            //compute this way to avoid int overflows
            byte r = (byte)(f0 * baseColor.R + f255 * 255f);
            byte g = (byte)(f0 * baseColor.G + f255 * 255f);
            byte b = (byte)(f0 * baseColor.B + f255 * 255f);

            return new Color( r, g, b );
        }

        /// <summary>
        /// Creates a linear gradinet brush with the glass effect. </summary>
        /// <param name="backColor">The background color. </param>
        /// <param name="backColor2">The second background color for the gradient. </param>
        /// <param name="gradientStyle">The style of the gradient coresponding to the postion and size of the glass highlight and the reflection light. </param>
        public static LinearGradientBrush CreateGlassBrush( Color backColor, Color backColor2, GlassGradientStyle gradientStyle )
        {
            // Any style not listed below keeps the bright setting, because isBright starts as
            // true.
            bool isBright = true;
            switch ( gradientStyle )
            {
                case GlassGradientStyle.GlassTop20: // Glass reflections that use 20% of the control area.
                case GlassGradientStyle.GlassBottom20:
                case GlassGradientStyle.GlassLeft20:
                case GlassGradientStyle.GlassRight20:
                case GlassGradientStyle.GlassTop37: // Glass reflections that use 37% of the control area.
                case GlassGradientStyle.GlassBottom37:
                case GlassGradientStyle.GlassLeft37:
                case GlassGradientStyle.GlassRight37:
                case GlassGradientStyle.GlassTop50: // Glass reflections that use 50% of the control area.
                case GlassGradientStyle.GlassBottom50:
                case GlassGradientStyle.GlassLeft50:
                case GlassGradientStyle.GlassRight50:
                    isBright = false;
                    break;
                case GlassGradientStyle.GlassTop20Bright: // Bright glass reflections that use 20% of the control area.
                case GlassGradientStyle.GlassBottom20Bright:
                case GlassGradientStyle.GlassLeft20Bright:
                case GlassGradientStyle.GlassRight20Bright:
                case GlassGradientStyle.GlassTop37Bright: // Bright glass reflections that use 37% of the control area.
                case GlassGradientStyle.GlassBottom37Bright:
                case GlassGradientStyle.GlassLeft37Bright:
                case GlassGradientStyle.GlassRight37Bright:
                case GlassGradientStyle.GlassTop50Bright: // Bright glass reflections that use 50% of the control area.
                case GlassGradientStyle.GlassBottom50Bright:
                case GlassGradientStyle.GlassLeft50Bright:
                case GlassGradientStyle.GlassRight50Bright:
                    isBright = true;
                    break;
            }

            // A style not listed below leaves glassPortion at 0, which puts both middle stops at
            // offset 0.
            float glassPortion = 0;
            switch ( gradientStyle )
            {
                case GlassGradientStyle.GlassTop20: // Glass reflections that use 20% of the control area.
                case GlassGradientStyle.GlassBottom20:
                case GlassGradientStyle.GlassLeft20:
                case GlassGradientStyle.GlassRight20:
                case GlassGradientStyle.GlassTop20Bright: // Bright glass reflections that use 20% of the control area.
                case GlassGradientStyle.GlassBottom20Bright:
                case GlassGradientStyle.GlassLeft20Bright:
                case GlassGradientStyle.GlassRight20Bright:
                    glassPortion = 0.2f;
                    break;
                case GlassGradientStyle.GlassTop37: // Glass reflections that use 37% of the control area.
                case GlassGradientStyle.GlassBottom37:
                case GlassGradientStyle.GlassLeft37:
                case GlassGradientStyle.GlassRight37:
                case GlassGradientStyle.GlassTop37Bright: // Bright glass reflections that use 37% of the control area.
                case GlassGradientStyle.GlassBottom37Bright:
                case GlassGradientStyle.GlassLeft37Bright:
                case GlassGradientStyle.GlassRight37Bright:
                    glassPortion = 0.375f;
                    break;
                case GlassGradientStyle.GlassTop50: // Glass reflections that use 50% of the control area.
                case GlassGradientStyle.GlassBottom50:
                case GlassGradientStyle.GlassLeft50:
                case GlassGradientStyle.GlassRight50:
                case GlassGradientStyle.GlassTop50Bright: // Bright glass reflections that use 50% of the control area.
                case GlassGradientStyle.GlassBottom50Bright:
                case GlassGradientStyle.GlassLeft50Bright:
                case GlassGradientStyle.GlassRight50Bright:
                    glassPortion = 0.5f;
                    break;
            }

            float angle;
            switch ( gradientStyle )
            {
                case GlassGradientStyle.GlassBottom20: // Glass reflections at the bottom (20% of the height).
                case GlassGradientStyle.GlassBottom37: // Glass reflections at the bottom (37% of the height).
                case GlassGradientStyle.GlassBottom50: // Glass reflections at the bottom (50% of the height).
                case GlassGradientStyle.GlassBottom20Bright: // Bright glass reflections at the bottom (20% of the height).
                case GlassGradientStyle.GlassBottom37Bright: // Bright glass reflections at the bottom (37% of the height).
                case GlassGradientStyle.GlassBottom50Bright: // Bright glass reflections at the bottom (50% of the height).
                    angle = -90.0f;
                    break;
                case GlassGradientStyle.GlassLeft20: // Glass reflections on the left side (20% of the width).
                case GlassGradientStyle.GlassLeft37: // Glass reflections on the left side (37% of the width).
                case GlassGradientStyle.GlassLeft50: // Glass reflections on the left side (50% of the width).
                case GlassGradientStyle.GlassLeft20Bright: // Bright glass reflections on the left side (20% of the width).
                case GlassGradientStyle.GlassLeft37Bright: // Bright glass reflections on the left side (37% of the width).
                case GlassGradientStyle.GlassLeft50Bright: // Bright glass reflections on the left side (50% of the width).
                    angle = 0.0f;
                    break;
                case GlassGradientStyle.GlassRight20: // Glass reflections on the right side (20% of the width).
                case GlassGradientStyle.GlassRight37: // Glass reflections on the right side (37% of the width).
                case GlassGradientStyle.GlassRight50: // Glass reflections on the right side (50% of the width).
                case GlassGradientStyle.GlassRight20Bright: // Bright glass reflections on the right side (20% of the width).
                case GlassGradientStyle.GlassRight37Bright: // Bright glass reflections on the right side (37% of the width).
                case GlassGradientStyle.GlassRight50Bright: // Bright glass reflections on the right side (50% of the width).
                    angle = 180.0f;
                    break;
                // This covers the Top styles and any value not named in the cases above.
                default: // Glass reflections at the top
                    angle = 90.0f;
                    break;
            }

            LinearGradientBrush linearBrush = new LinearGradientBrush();
            linearBrush.Angle = angle;
            // These are opacities toward white for GetGlassColor: the highlight is lighter at
            // offset 0 (240, or 140 when not bright) and fades to 50, or 20, at the glass edge.
            int unglassedPortion = ( isBright ? 50 : 20 );
            int unglassedPortion2 = ( isBright ? 240 : 140 );
            Color brightColor1 = GetGlassColor( backColor, unglassedPortion );
            Color brightColor2 = GetGlassColor( backColor, unglassedPortion2 );

            ColorBlend blend = linearBrush.Blend;
            // Two stops share the offset glassPortion, which makes a hard edge between the lighter
            // glass band and the plain gradient from backColor to backColor2.
            blend.Add( brightColor2, 0.0f );
            blend.Add( brightColor1, glassPortion );
            blend.Add( backColor, glassPortion );
            blend.Add( backColor2, 1.0f );

            // The returned brush is sealed, so callers must Clone it before changing it.
            linearBrush.Seal();
            return linearBrush;
        }

        #endregion CreateGlassBrush
    }
}
