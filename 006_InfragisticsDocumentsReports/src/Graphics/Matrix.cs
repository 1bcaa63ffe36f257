namespace Infragistics.Documents.Reports.Graphics
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.Versioning;

    /// <summary>
    /// The <see cref="Matrix"/> object represents a three-by-three affine matrix that defines a geometric
    /// transform. Use a <see cref="Matrix"/> object to represent the geometric transformations
    /// that consist of any combination of scaling, shearing (skewing), rotation, and translation.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    public class Matrix : SealableBase
    {
        private float _m11;
        private float _m12;
        private float _m21;
        private float _m22;
        private float _offsetX;
        private float _offsetY;
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Matrix"/> class with the identity transform.
        /// </summary>
        public Matrix()
            : this( 1.0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f )
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Matrix"/> class with the given elements.
        /// </summary>
        /// <param name="m11">The element in the first row and first column.</param>
        /// <param name="m12">The element in the first row and second column.</param>
        /// <param name="m21">The element in the second row and first column.</param>
        /// <param name="m22">The element in the second row and second column.</param>
        /// <param name="offsetX">The translation in the horizontal direction.</param>
        /// <param name="offsetY">The translation in the vertical direction.</param>
        public Matrix( float m11, float m12, float m21, float m22, float offsetX, float offsetY )
        {
            _m11 = m11;
            _m12 = m12;
            _m21 = m21;
            _m22 = m22;
            _offsetX = offsetX;
            _offsetY = offsetY;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Matrix"/> class from a native one
        /// </summary>
        /// <param name="matrix">The native matrix from which to create an instance in our format</param>
        public Matrix( System.Drawing.Drawing2D.Matrix matrix )
        {
            if ( null == matrix )
                throw new ArgumentNullException( "matrix" );

            // The Elements property is read once per field here; all six values come from a single
            // native matrix.
            _m11 = matrix.Elements[ 0 ];
            _m12 = matrix.Elements[ 1 ];
            _m21 = matrix.Elements[ 2 ];
            _m22 = matrix.Elements[ 3 ];
            _offsetX = matrix.Elements[ 4 ];
            _offsetY = matrix.Elements[ 5 ];
        }

        #endregion Constructors

        #region IsIdentity

        /// <summary>
        /// Tests whether this <see cref="Matrix"/> object is the identity matrix.
        /// </summary>
        public bool IsIdentity
        {
            get
            {
                // An exact float compare; a matrix that is only close to identity after rotation
                // rounding counts as not identity.
                if ( 1.0f == this._m11 && 0.0f == this._m12 && 0.0f == this._m21 && 1.0f == this._m22 && 0 == this._offsetX && 0.0f == this._offsetY )
                    return true;

                return false;
            }
        }

        #endregion IsIdentity

        #region M11

        /// <summary>
        /// Gets or sets a <see cref="System.Single"/> that represents the x-coordinate scaling element of the 3x3 matrix.
        /// </summary>
        public float M11
        {
            get
            {
                return _m11;
            }
            set
            {
                SealableBase.VerifyNotSealed( this );
                _m11 = value;
            }
        }

        #endregion M11

        #region M12

        /// <summary>
        /// Gets or sets a <see cref="System.Single"/> that represents the x-rotation (or y-shearing) element of the 3x3 matrix.
        /// </summary>
        public float M12
        {
            get
            {
                return _m12;
            }
            set
            {
                SealableBase.VerifyNotSealed( this );
                _m12 = value;
            }
        }

        #endregion M12

        #region M21

        /// <summary>
        /// Gets or sets a <see cref="System.Single"/> that represents the y-rotation (or x-shearing) element of the 3x3 matrix.
        /// </summary>
        public float M21
        {
            get
            {
                return _m21;
            }
            set
            {
                SealableBase.VerifyNotSealed( this );
                _m21 = value;
            }
        }

        #endregion M21

        #region M22

        /// <summary>
        /// Gets or sets a <see cref="System.Single"/> that represents the y-coordinate scaling element of the 3x3 matrix.
        /// </summary>
        public float M22
        {
            get
            {
                return _m22;
            }
            set
            {
                SealableBase.VerifyNotSealed( this );
                _m22 = value;
            }
        }

        #endregion M22

        #region OffsetX

        /// <summary>
        /// Gets or sets a <see cref="System.Single"/> that represents the x-translation element of the 3x3 matrix.
        /// </summary>
        public float OffsetX
        {
            get
            {
                return _offsetX;
            }
            set
            {
                SealableBase.VerifyNotSealed( this );
                _offsetX = value;
            }
        }

        #endregion OffsetX

        #region OffsetY

        /// <summary>
        /// Gets or sets a <see cref="System.Single"/> that represents the y-translation element of the 3x3 matrix.
        /// </summary>
        public float OffsetY
        {
            get
            {
                return _offsetY;
            }
            set
            {
                SealableBase.VerifyNotSealed( this );
                _offsetY = value;
            }
        }

        #endregion OffsetY

        /// <summary>
        /// Gets a <see cref="Matrix"/> that represents an identity matrix.
        /// </summary>
        public static Matrix Identity { get { return new Matrix(); } }

        #region Methods

        #region ToNative

        /// <summary>
        /// Converts this instance to a Framework <see cref="System.Drawing.Drawing2D.Matrix"/> object.
        /// </summary>
        [SupportedOSPlatform( "windows" )]
        public System.Drawing.Drawing2D.Matrix ToNative()
        {
            return new System.Drawing.Drawing2D.Matrix( _m11, _m12, _m21, _m22, _offsetX, _offsetY );
        }

        #endregion ToNative

        #region Clone

        /// <summary>
        /// Create a deep copy of this instance.
        /// </summary>
        public Matrix Clone()
        {
            return new Matrix( _m11, _m12, _m21, _m22, _offsetX, _offsetY );
        }

        #endregion Clone

        #region Multiply

        /// <summary>
        /// Multiply the source Matrix by the specified Matrix object.
        /// </summary>
        /// <param name="matrix">The Matrix object by which to multiply.</param>
        public void Multiply( Matrix matrix )
        {
            // With no order given, the argument is applied first, as in GDI+; the same default is
            // used for every transform below.
            this.Multiply( matrix, MatrixOrder.Prepend );
        }

        /// <summary>
        /// Multiply the source Matrix by the specified Matrix object.
        /// </summary>
        /// <param name="matrix">The Matrix object by which to multiply.</param>
        /// <param name="order">A MatrixOrder enumeration member that specifies the order of the 
        /// multiplication operation: MatrixOrder.Prepend to specify that matrix goes before the 
        /// source matrix; MatrixOrder.Append to specify that matrix goes after the source matrix.</param>
        public void Multiply( Matrix matrix, MatrixOrder order )
        {
            // Rows are written as [m11 m12; m21 m22; dx dy], so points are row vectors: x' = x*m11
            // + y*m21 + dx. Append computes this*matrix, meaning the argument acts after this
            // transform; Prepend computes matrix*this.
            SealableBase.VerifyNotSealed( this );

            if ( null == matrix )
                throw new ArgumentNullException( "matrix" );

            // WHERE:
            //     R = is the resultant matrix
            //     A = is the source matrix
            //     B = is the matrix by which we multiply the source matrix
            //
            // MATRIXES LAYOUT:
            //     R = [ A ][ B ]
            //
            //         | a  b |       | A  B | 
            //         | c  e |       | C  E |
            //         | g  h |       | G  H |
            //     R = | *  * |,  A = | *  * |,  B = | r  s | 
            //         | *  * |       | *  * |       | t  v |
            //         | *  * |       | *  * |       | x  y |
            //         | *  * |       | *  * |       | *  * |
            //
            // FOR:
            //     MatrixOrder.Prepend
            //         a = r * A + s * C
            //         b = r * B + s * E                            
            //         c = t * A + v * C    
            //         e = t * B + v * E
            //         g = x * A + y * C + G
            //         h = x * B + y * E + H
            //     MatrixOrder.Append
            //         a = A * r + B * t
            //         b = A * s + B * v                            
            //         c = C * r + E * t    
            //         e = C * s + E * v
            //         g = G * r + H * t + x
            //         h = G * s + H * v + y

            float a, b, c, e, g, h, r, s, t, v, x, y;

            // In both branches the formula below is the same; the branches only swap which matrix
            // is on the left.
            if ( MatrixOrder.Append == order )
            {
                a = _m11;
                b = _m12;
                c = _m21;
                e = _m22;
                g = _offsetX;
                h = _offsetY;
                r = matrix.M11;
                s = matrix.M12;
                t = matrix.M21;
                v = matrix.M22;
                x = matrix.OffsetX;
                y = matrix.OffsetY;
            }
            else
            {
                a = matrix.M11;
                b = matrix.M12;
                c = matrix.M21;
                e = matrix.M22;
                g = matrix.OffsetX;
                h = matrix.OffsetY;
                r = _m11;
                s = _m12;
                t = _m21;
                v = _m22;
                x = _offsetX;
                y = _offsetY;
            }

            // All inputs are copied into locals above, so overwriting the fields here cannot feed
            // partial results into later lines, even when matrix is this same object.
            _m11 = a * r + b * t;
            _m12 = a * s + b * v;
            _m21 = c * r + e * t;
            _m22 = c * s + e * v;
            _offsetX = g * r + h * t + x;
            _offsetY = g * s + h * v + y;
        }

        #endregion Multiply

        #region Reset

        /// <summary>
        /// Resets the current <see cref="Matrix"/> to the identity matrx.
        /// </summary>
        public void Reset()
        {
            SealableBase.VerifyNotSealed( this );
            _m11 = 1.0f;
            _m12 = 0.0f;
            _m21 = 0.0f;
            _m22 = 1.0f;
            _offsetX = 0.0f;
            _offsetY = 0.0f;
        }

        #endregion Reset

        #region Rotate

        /// <summary>
        /// Applies the specified rotation to the transformation matrix (prepending the rotation transformation by default).
        /// </summary>
        /// <param name="angle">The angle of rotation in degrees.</param>
        public void Rotate( float angle )
        {
            Rotate( angle, MatrixOrder.Prepend );
        }

        /// <summary>
        /// Applies the specified rotation to the transformation matrix.
        /// </summary>
        /// <param name="angle">The angle of rotation in degrees.</param>
        /// <param name="order">A <see cref="MatrixOrder"/> enumeration member that specifies the order in which to perform the operation.</param>
        public void Rotate( float angle, MatrixOrder order )
        {
            SealableBase.VerifyNotSealed( this );

            //
            // The matrix (using 3x3 presentation) for rotation by the angle theta is:
            //
            //     | cos(theta)  sin(theta)  0 |
            //     | -sin(theta) cos(theta)  0 |
            //     | 0           0           1 |
            //
            // It could also be represented with 2x2 matrix
            //
            //         | Cos Sin |  
            // Rotate = | -Sin Cos|, where:
            //         | 0   0   |
            //     
            //     Cos = Math.Cos( theta ), Sin = Math.Sin( theta )
            //
            double theta = angle * ( System.Math.PI / 180.0 );
            float cos = (float)System.Math.Cos( theta );
            float sin = (float)System.Math.Sin( theta );
            // Worked example: an angle of 90 gives cos = 0 and sin = 1, which maps (1, 0) to (0,
            // 1). In the y-down device space this is a clockwise turn.
            Matrix rotationMatrix = new Matrix( cos, sin, -sin, cos, 0.0f, 0.0f );

            this.Multiply( rotationMatrix, order );
        }

        #endregion Rotate

        #region RotateAt

        /// <summary>
        /// Applies a clockwise rotation about the specified point to the transformation matrix (prepending the rotation transformation by default). 
        /// </summary>
        /// <param name="angle">The angle of rotation in degrees.</param>
        /// <param name="center">The center of rotation.</param>
        public void RotateAt( float angle, Point center )
        {
            RotateAt( angle, center, MatrixOrder.Prepend );
        }

        /// <summary>
        /// Applies a clockwise rotation about the specified point to the specified transformation matrix.
        /// </summary>
        /// <param name="angle">The angle of rotation in degrees.</param> 
        /// <param name="center">The center of rotation.</param>
        /// <param name="order">A <see cref="MatrixOrder"/> enumeration member that specifies the order in which to perform the operation.</param>
        public void RotateAt( float angle, Point center, MatrixOrder order )
        {
            SealableBase.VerifyNotSealed( this );

            if ( null == center )
                throw new ArgumentNullException( "center" );

            //
            // The Rotate-At transform can also be decomposed in the following way:
            //     
            //     RotateAt = [ -T ][ Rotate ][ T ], where:
            //         [ -T ][ T ] is the Translate transform
            //         [ Rotate ] is the Rotate transform
            //
            
            // Translatee matrix layout (3x3 predentation).
            //
            //     | 1  0  0 |
            //     | 0  1  0 |
            //     | cx cy 1 |
            // 
            // Such matrix is equivalent to the following 2x2 matrix
            //
            //           | 1  0 |  
            // Translate = | 0  1 |, where:
            //           | cx cy|
            //                             
            //     cx = center.X, cy = center.Y
            //   
            // In order to decompose [ -T ][ T ] we create two translate matrixes:
            Matrix tm1 = new Matrix( 1.0f, 0.0f, 0.0f, 1.0f, -center.X, -center.Y );
            Matrix tm2 = new Matrix( 1.0f, 0.0f, 0.0f, 1.0f,  center.X,  center.Y );

            // Rotate matrix layout (3x3 predentation)
            //
            //     | cos(theta)  sin(theta) 0 |
            //     | -sin(theta) cos(theta) 0 |
            //     | 0           0          1 |
            //
            // Cos = Math.Cos( theta ), Sin = Math.Sin( theta )
            double theta = angle * ( System.Math.PI / 180.0 );
            float cos = (float)System.Math.Cos( theta );
            float sin = (float)System.Math.Sin( theta );
            Matrix rm = new Matrix( cos, sin, -sin, cos, 0.0f, 0.0f );

            // R = [ tm1 ][ rm ][ tm2 ]
            tm1.Multiply( rm, MatrixOrder.Append );
            tm1.Multiply( tm2, MatrixOrder.Append );
            this.Multiply( tm1, order );
        }

        #endregion RotateAt

        #region Scale

        /// <summary>
        /// Applies the specified scaling operation to the transformation matrix, prepending by default.
        /// </summary>
        /// <param name="scaleX">The x-axis scale factor.</param>
        /// <param name="scaleY">The y-axis scale factor.</param>
        public void Scale( float scaleX, float scaleY )
        {
            Scale( scaleX, scaleY, MatrixOrder.Prepend );
        }

        /// <summary>
        /// Applies the specified scaling operation to the transformation matrix.
        /// </summary>
        /// <param name="scaleX">The x-axis scale factor.</param>
        /// <param name="scaleY">The y-axis scale factor.</param>
        /// <param name="order">A <see cref="MatrixOrder"/> enumeration member that specifies the order in which to perform the operation.</param>
        public void Scale( float scaleX, float scaleY, MatrixOrder order )
        {
            SealableBase.VerifyNotSealed( this );

            // Scalee matrix layout (3x3 predentation).
            //
            //     | Sx 0  0 |
            //     | 0  Sy 0 |
            //     | 0  0  1 |
            // 
            // Where Sx and Sy are the scale factors in direction X and Y
            // Such matrix is equivalent to the following 2x2 matrix
            //
            //           | Sx 0  |  
            // Scale   = | 0  Sy | 
            //           | 0  0  |
            Matrix scaleMatrix = new Matrix( scaleX, 0.0f, 0.0f, scaleY, 0.0f, 0.0f );

            this.Multiply( scaleMatrix, order );
        }

        #endregion Scale

        #region ScaleAt

        /// <summary>
        /// Applies the specified scaling operation to the transformation matrix about a point, prepending by default.
        /// </summary>
        /// <param name="scaleX">The x-axis scale factor.</param>
        /// <param name="scaleY">The y-axis scale factor.</param>
        /// <param name="center">The center of rotation.</param>
        public void ScaleAt( float scaleX, float scaleY, Point center )
        {
            ScaleAt( scaleX, scaleY, center, MatrixOrder.Prepend );
        }

        /// <summary>
        /// Applies the specified scaling operation to the transformation matrix about a point.
        /// </summary>
        /// <param name="scaleX">The x-axis scale factor.</param>
        /// <param name="scaleY">The y-axis scale factor.</param>
        /// <param name="center">The center of rotation.</param>
        /// <param name="order">A <see cref="MatrixOrder"/> enumeration member that specifies the order in which to perform the operation.</param>
        public void ScaleAt( float scaleX, float scaleY, Point center, MatrixOrder order )
        {
            SealableBase.VerifyNotSealed( this );

            if ( null == center )
                throw new ArgumentNullException( "center" );
            
            //
            // The Scale-At transform can also be decomposed in the following way:
            // 
            //     Scale At = [ -T ][ Scale ][ T ], where:
            //         [ -T ][ T ] is the Translate transform
            //         [ Scale ] is the Scale transform
            //

            // Translatee matrix layout (3x3 predentation).
            //
            //     | 1  0  0 |
            //     | 0  1  0 |
            //     | cx cy 1 |
            // 
            // Such matrix is equivalent to the following 2x2 matrix
            //
            //           | 1  0 |  
            // Translate = | 0  1 |, where:
            //           | cx cy|
            //                             
            //     cx = center.X, cy = center.Y
            //   
            // In order to decompose [ -T ][ T ] we create two translate matrixes:
            Matrix tm = new Matrix( 1.0f, 0.0f, 0.0f, 1.0f, -center.X, -center.Y );

            // Scalee matrix layout (3x3 predentation).
            //
            //     | Sx 0  0 |
            //     | 0  Sy 0 |
            //     | 0  0  1 |
            // 
            // Where Sx and Sy are the scale factors in direction X and Y
            // Such matrix is equivalent to the following 2x2 matrix
            //
            //           | Sx 0  |  
            // Scale   = | 0  Sy | 
            //           | 0  0  |
            Matrix sm = new Matrix( scaleX, 0.0f, 0.0f, scaleY, 0.0f, 0.0f );

            Matrix tmInv = new Matrix( 1.0f, 0.0f, 0.0f, 1.0f, center.X, center.Y );

            // R = [ tm ][ sm ][ tmInv ]
            tm.Multiply( sm, MatrixOrder.Append );
            tm.Multiply( tmInv, MatrixOrder.Append );
            this.Multiply( tm, order );
        }

        #endregion ScaleAt

        #region Shear

        /// <summary>
        /// Applies the specified shear vector to the transformation matrix, prepending by default.
        /// </summary>
        /// <param name="shearX">The horizontal shear factor.</param>
        /// <param name="shearY">The vertical shear factor.</param>
        public void Shear( float shearX, float shearY )
        {
            Shear( shearX, shearY, MatrixOrder.Prepend );
        }

        /// <summary>
        /// Applies the specified shear vector to the transformation matrix in the specified order.
        /// </summary>
        /// <param name="shearX">The horizontal shear factor.</param>
        /// <param name="shearY">The vertical shear factor.</param>
        /// <param name="order">A <see cref="MatrixOrder"/> enumeration member that specifies the order in which to perform the operation.</param>
        public void Shear( float shearX, float shearY, MatrixOrder order )
        {
            SealableBase.VerifyNotSealed( this );

            // Sheare matrix layout (3x3 predentation).
            //
            //     | 1      shearY 0 |
            //     | shearX 1      0 |
            //     | 0      0      1 |
            // 
            // Such matrix is equivalent to the following 2x2 matrix
            //
            //           | 1      shearY | 
            // Shear  =  | shearX 1      |
            //           | 0      0      |
            Matrix shearMatrix = new Matrix( 1.0f, shearY, shearX, 1.0f, 0.0f, 0.0f );

            this.Multiply( shearMatrix, order );
        }

        #endregion Shear

        #region ShearAt

        /// <summary>
        /// Applies the specified shear vector to the transformation matrix about a point, prepending by default.
        /// </summary>
        /// <param name="shearX">The horizontal shear factor.</param>
        /// <param name="shearY">The vertical shear factor.</param>
        /// <param name="center">The center of the shear operation.</param>
        public void ShearAt( float shearX, float shearY, Point center )
        {
            ShearAt( shearX, shearY, center, MatrixOrder.Prepend );
        }

        /// <summary>
        /// Applies the specified shear vector to the transformation matrix about a point in the specified order.
        /// </summary>
        /// <param name="shearX">The horizontal shear factor.</param>
        /// <param name="shearY">The vertical shear factor.</param>
        /// <param name="center">The center of the shear operation.</param>
        /// <param name="order">A <see cref="MatrixOrder"/> enumeration member that specifies the order in which to perform the operation.</param>
        public void ShearAt( float shearX, float shearY, Point center, MatrixOrder order )
        {
            SealableBase.VerifyNotSealed( this );

            if ( null == center )
                throw new ArgumentNullException( "center" );
            
            // 
            // The Shear-At transform can also be decomposed in the following way:
            //
            //     ShearAt = [ -T ][ Shear ][ T ], where:
            //         [ -T ][ T ] is the Translate transform
            //         [ Shear ] is the Shear transform
            //

            // Translatee matrix layout (3x3 predentation).
            //
            //     | 1  0  0 |
            //     | 0  1  0 |
            //     | cx cy 1 |
            // 
            // Such matrix is equivalent to the following 2x2 matrix
            //
            //           | 1  0 |  
            // Translate = | 0  1 |, where:
            //           | cx cy|
            //                             
            //     cx = center.X, cy = center.Y
            //   
            // In order to decompose [ -T ][ T ] we create two translate matrixes:
            Matrix tm = new Matrix( 1.0f, 0.0f, 0.0f, 1.0f, -center.X, -center.Y );

            // Sheare matrix layout (3x3 predentation).
            //
            //     | 1      shearY 0 |  
            //     | shearX 1      0 | 
            //     | 0      0      1 |
            // 
            // Such matrix is equivalent to the following 2x2 matrix
            //
            //           | 1      shearY | 
            // Shear  =  | shearX 1      |
            //           | 0      0      |
            Matrix shearMatrix = new Matrix( 1.0f, shearY, shearX, 1.0f, 0.0f, 0.0f );

            Matrix tmInv = new Matrix( 1.0f, 0.0f, 0.0f, 1.0f, center.X, center.Y );

            // R = [ tm ][ shearMatrix ][ tmInv ]
            tm.Multiply( shearMatrix, MatrixOrder.Append );
            tm.Multiply( tmInv, MatrixOrder.Append );
            this.Multiply( tm, order );
        }

        #endregion ShearAt

        #region Skew

        /// <summary>
        /// Applies the specified skew vector to the transformation matrix, prepending by default.
        /// </summary>
        /// <param name="skewX">The horizontal skew factor.</param>
        /// <param name="skewY">The vertical skew factor.</param>
        public void Skew( float skewX, float skewY )
        {
            Skew( skewX, skewY, MatrixOrder.Prepend );
        }

        /// <summary>
        /// Applies the specified skew vector to the transformation matrix in the specified order.
        /// </summary>
        /// <param name="skewX">The horizontal skew factor.</param>
        /// <param name="skewY">The vertical skew factor.</param>
        /// <param name="order">A <see cref="MatrixOrder"/> enumeration member that specifies the order in which to perform the operation.</param>
        public void Skew( float skewX, float skewY, MatrixOrder order )
        {
            SealableBase.VerifyNotSealed( this );

            //
            // The matrix (using 3x3 presentation) for a skew based on angles skewX and skewY is:
            //     
            //     | 1              tan(skewY) 0 |  
            //     | tan( skewX )   1          0 |  
            //     | 0              0          1 |
            //   
            //     It could also be represented with 2x2 matrix
            //
            //           | 1            tan(skewY) | 
            //     Skew  = | tan( skewX ) 1          |
            //           | 0            0          |
            //
            double skewXRadians = skewX * ( System.Math.PI / 180.0 );
            // Skew takes angles in degrees and stores their tangents. An angle of 90 or -90 gives
            // a huge tangent instead of an error.
            double skewYRadians = skewY * ( System.Math.PI / 180.0 );
            float tanX = (float)System.Math.Tan( skewXRadians );
            float tanY = (float)System.Math.Tan( skewYRadians );
            Matrix skewMatrix = new Matrix( 1.0f, tanY, tanX, 1.0f, 0.0f, 0.0f );

            this.Multiply( skewMatrix, order );
        }

        #endregion Skew

        #region SkewAt

        /// <summary>
        /// Applies the specified skew vector to the transformation matrix about a point, prepending by default.
        /// </summary>
        /// <param name="skewX">The horizontal skew factor.</param>
        /// <param name="skewY">The vertical skew factor.</param>
        /// <param name="center">The center of the skew operation.</param>
        public void SkewAt( float skewX, float skewY, Point center )
        {
            SkewAt( skewX, skewY, center, MatrixOrder.Prepend );
        }

        /// <summary>
        /// Applies the specified skew vector to the transformation matrix about a point in the specified order.
        /// </summary>
        /// <param name="skewX">The horizontal skew factor.</param>
        /// <param name="skewY">The vertical skew factor.</param>
        /// <param name="center">The center of the skew operation.</param>
        /// <param name="order">A <see cref="MatrixOrder"/> enumeration member that specifies the order in which to perform the operation.</param>
        public void SkewAt( float skewX, float skewY, Point center, MatrixOrder order )
        {
            SealableBase.VerifyNotSealed( this );

            if ( null == center )
                throw new ArgumentNullException( "center" );

            // 
            // The Skew-At transform can also be decomposed in the following way:
            //
            //     SkewAt = [ -T ][ Skew ][ T ], where:
            //         [ -T ][ T ] is the Translate transform
            //         [ Skew ] is the Skew transform
            //
           
            // Translatee matrix layout (3x3 predentation).
            //
            //     | 1  0  0 |
            //     | 0  1  0 |
            //     | cx cy 1 |
            // 
            // Such matrix is equivalent to the following 2x2 matrix
            //
            //           | 1  0 |  
            // Translate = | 0  1 |, where:
            //           | cx cy|
            //                             
            //     cx = center.X, cy = center.Y
            //   
            // In order to decompose [ -T ][ T ] we create two translate matrixes:
            Matrix tm = new Matrix( 1.0f, 0.0f, 0.0f, 1.0f, -center.X, -center.Y );

            //
            // The matrix (using 3x3 presentation) for a skew based on angles skewX and skewY is:
            //     
            //     | 1              tan(skewY) 0 |  
            //     | tan( skewX )   1          0 |  
            //     | 0              0          1 |
            //   
            // It could also be represented with 2x2 matrix
            //
            //           | 1            tan(skewY) | 
            //     Skew  = | tan( skewX ) 1          |
            //           | 0            0          |
            //
            double skewXRadians = skewX * ( System.Math.PI / 180.0 );
            double skewYRadians = skewY * ( System.Math.PI / 180.0 );
            float tanX = (float)System.Math.Tan( skewXRadians );
            float tanY = (float)System.Math.Tan( skewYRadians );
            Matrix skewMatrix = new Matrix( 1.0f, tanY, tanX, 1.0f, 0.0f, 0.0f );

            Matrix tmInv = new Matrix( 1.0f, 0.0f, 0.0f, 1.0f, center.X, center.Y );

            // R = [ tm ][ skewMatrix ][ tmInv ]
            tm.Multiply( skewMatrix, MatrixOrder.Append );
            tm.Multiply( tmInv, MatrixOrder.Append );
            this.Multiply( tm, order );
        }

        #endregion SkewAt

        #region TransformPoint

        /// <summary>
        /// Applies the transform represented by this matrix to the point represented by (x, y) and returns the
        /// transformed point.
        /// </summary>
        /// <param name="x">The x-coordinate.</param>
        /// <param name="y">The y-coordinate.</param>
        public Point TransformPoint( float x, float y )
        {
            // Uses the same row-vector layout as Multiply: offsets are added after the linear
            // part.
            float newX = x * _m11 + y * _m21 + _offsetX;
            float newY = x * _m12 + y * _m22 + _offsetY;
            return new Point( newX, newY );
        }

        /// <summary>
        /// Applies the transform represented by this matrix to the given point and returns the transformed point.
        /// </summary>
        /// <param name="point">The <see cref="Point"/> to transform.</param>
        public Point TransformPoint( Point point )
        {
            if ( null == point )
                throw new ArgumentNullException( "point" );

            return this.TransformPoint( point.X, point.Y );
        }

        #endregion TransformPoint

        #region TransformPoints

        /// <summary>
        /// Applies the transform represented by this matrix to the given array of <see cref="Point"/> instances.
        /// </summary>
        /// <param name="points">An array of <see cref="Point"/> instances that represent points to transform.</param>
        public void TransformPoints( Point[] points )
        {
            if ( null == points )
                throw new ArgumentNullException( "points" );

            // Point is a class, so each element is changed in place; the array itself is not
            // replaced. A null element throws a NullReferenceException.
            foreach ( Point p in points )
            {
                float x = p.X * _m11 + p.Y * _m21 + _offsetX;
                float y = p.X * _m12 + p.Y * _m22 + _offsetY;
                p.X = x;
                p.Y = y;
            }
        }

        /// <summary>
        /// Applies the transform represented by this matrix to the given collection of <see cref="Point"/> instances.
        /// </summary>
        /// <param name="points">A collection of <see cref="Point"/> instances that represent points to transform.</param>
        public void TransformPoints( PointCollection points )
        {
            if ( null == points )
                throw new ArgumentNullException( "points" );

            foreach ( Point p in points )
            {
                float x = p.X * _m11 + p.Y * _m21 + _offsetX;
                float y = p.X * _m12 + p.Y * _m22 + _offsetY;
                p.X = x;
                p.Y = y;
            }
        }

        #endregion TransformPoints

        #region Translate

        /// <summary>
        /// Applies the specified translation vector to the transformation matrix, prepending by default.
        /// </summary>
        /// <param name="offsetX">The horizontal translation value.</param>
        /// <param name="offsetY">The vertical translation value.</param>
        public void Translate( float offsetX, float offsetY )
        {
            Translate( offsetX, offsetY, MatrixOrder.Prepend );
        }

        /// <summary>
        /// Applies the specified translation vector to the transformation matrix in the specified order.
        /// </summary>
        /// <param name="offsetX">The horizontal translation value.</param>
        /// <param name="offsetY">The vertical translation value.</param>
        /// <param name="order">A <see cref="MatrixOrder"/> enumeration member that specifies the order in which to perform the operation.</param>
        public void Translate( float offsetX, float offsetY, MatrixOrder order )
        {
            SealableBase.VerifyNotSealed( this );

            // Translatee matrix layout (3x3 predentation).
            //
            //     | 1  0  0 |
            //     | 0  1  0 |
            //     | cx cy 1 |
            // 
            // Such matrix is equivalent to the following 2x2 matrix
            //
            //           | 1  0 |  
            // Translate = | 0  1 |, where:
            //           | cx cy|
            //                             
            //     cx = offsetX, cy = offsetY
            //   
            Matrix translateMatrix = new Matrix( 1.0f, 0.0f, 0.0f, 1.0f, offsetX, offsetY );

            this.Multiply( translateMatrix, order );
        }

        #endregion Translate

        #endregion Methods
    }
}
