/*
 * Describes an image fill whose placement is given as an angle in degrees, an x and y scale and an
 * offset, rather than as a matrix. Setters refuse changes once the brush is sealed. SetBounds
 * turns those values and a position into a TextureDirectBrush that holds the same image and a
 * matrix built from scale, rotation and translation. Seal cascades to the image.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Infragistics.Documents.Reports.Graphics
{
    public class TextureBrush : IndirectBrush
    {
        #region Private Members

        private Image _image;
        private float _angle;
        private float _scaleX;
        private float _scaleY;
        private float _offsetX;
        private float _offsetY;

        #endregion // Private Members

        #region Constructor

        /// <summary>
        /// Defaults are no rotation, a scale of 1 on both axes and no offset.
        /// </summary>
        public TextureBrush(Image image)
            : this(image, 0, 1, 1, 0.0f, 0.0f)
        {
        }

        public TextureBrush(Image image, float angle, float scaleX, float scaleY)
            : this(image, angle, scaleX, scaleY, 0.0f, 0.0f)
        {
        }

        /// <summary>
        /// Only the image is checked for null. The angle, scales and offsets are stored as given,
        /// so a scale of 0 is accepted.
        /// </summary>
        public TextureBrush(Image image, float angle, float scaleX, float scaleY, float offsetX, float offsetY)
        {
            if (image == null)
                throw new ArgumentNullException("image");

            _image = image;
            _angle = angle;
            _scaleX = scaleX;
            _scaleY = scaleY;
            _offsetX = offsetX;
            _offsetY = offsetY;
        }

        #endregion // Constructor

        #region Properties

        public float Angle
        {
            get { return _angle; }
            set
            {
                SealableBase.VerifyNotSealed(this);
                _angle = value;
            }
        }

        public Image Image
        {
            get { return _image; }
            set
            {
                SealableBase.VerifyNotSealed(this);

                if (value == null)
                    throw new ArgumentNullException();

                _image = value;
            }
        }

        public float OffsetX
        {
            get { return _offsetX; }
            set
            {
                SealableBase.VerifyNotSealed(this);
                _offsetX = value;
            }
        }

        public float OffsetY
        {
            get { return _offsetY; }
            set
            {
                SealableBase.VerifyNotSealed(this);
                _offsetY = value;
            }
        }

        public float ScaleX
        {
            get { return _scaleX; }
            set
            {
                SealableBase.VerifyNotSealed(this);
                _scaleX = value;
            }
        }

        public float ScaleY
        {
            get { return _scaleY; }
            set
            {
                SealableBase.VerifyNotSealed(this);
                _scaleY = value;
            }
        }

        #endregion // Properties

        #region Methods

        public override Brush Clone()
        {
            return new TextureBrush(this.Image, this.Angle, this.ScaleX, this.ScaleY, this.OffsetX, this.OffsetY);
        }

        /// <summary>
        /// Each call builds a new TextureDirectBrush. Three factors are appended to a fresh Matrix
        /// in the order scale, rotation, translation. The angle is first converted to radians: 90
        /// gives π/2, with sin 1 and cos near 0, so the rotation factor is (≈0, 1, -1, ≈0). The
        /// translation adds the offset to the position, so an x of 10 with OffsetX 5 moves the fill
        /// by 15.
        /// </summary>
        public override DirectBrush SetBounds(float x, float y, float width, float height)
        {
            Matrix transform = new Matrix();

            double radius = (_angle * System.Math.PI) / 180;
            float cos = (float)System.Math.Cos(radius);
            float sin = (float)System.Math.Sin(radius);

            transform.Multiply(new Matrix(_scaleX, 0, 0, _scaleY, 0, 0), MatrixOrder.Append);
            transform.Multiply(new Matrix(cos, sin, -sin, cos, 0, 0), MatrixOrder.Append);
            transform.Multiply(new Matrix(1, 0, 0, 1, x + _offsetX, y + _offsetY), MatrixOrder.Append);

            return new TextureDirectBrush(_image, transform);
        }

        #region Seal override

        /// <summary>
        /// Seals the brush, then its image if there is one.
        /// </summary>
        public override void Seal()
        {
            base.Seal();

            if (this.Image != null)
                this.Image.Seal();
        }

        #endregion

        #endregion // Methods

        #region Base Class Overrides.

        public override BrushType Type { get { return BrushType.Texture; } }

        /// <summary>
        /// Returns false only when the image exists and is unsealed.
        /// </summary>
        internal override bool VerifyMembersSealed()
        {
            if (this.Image != null && !this.Image.IsSealed)
                return false;

            return true;
        }

        #endregion // Base Class Overrides.
    }
}
