/*
 * Describes an image fill placed by an explicit transform matrix, the form that
 * TextureBrush.SetBounds produces. It is made either from an image and a matrix or by converting a
 * GDI+ TextureBrush. Setters refuse changes once the brush is sealed, reject null and clear
 * CachedNativeBrush. Seal cascades to the image and transform, and VerifyMembersSealed checks
 * both.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Infragistics.Documents.Reports.Graphics
{
    public class TextureDirectBrush : DirectBrush
    {
        private Image _image;
        private Matrix _transform;

        /// <summary>
        /// Both arguments must be non-null and are stored directly.
        /// </summary>
        public TextureDirectBrush(Image image, Matrix transform)
        {
            if (image == null)
                throw new ArgumentNullException("image");

            if (transform == null)
                throw new ArgumentNullException("transform");

            _image = image;
            _transform = transform;
        }

        /// <summary>
        /// The GDI+ image and transform are wrapped in this library's Image and Matrix types.
        /// </summary>
        public TextureDirectBrush(System.Drawing.TextureBrush brush)
        {
            if (brush == null)
                throw new ArgumentNullException("brush");

            _image = new Image(brush.Image);
            _transform = new Matrix(brush.Transform);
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
                this.CachedNativeBrush = null;
            }
        }

        public Matrix Transform
        {
            get { return _transform; }
            set
            {
                SealableBase.VerifyNotSealed(this);

                if (value == null)
                    throw new ArgumentNullException();

                _transform = value;
                this.CachedNativeBrush = null;
            }
        }

        /// <summary>
        /// Goes through the two-argument constructor with the current image and transform, so the
        /// copy passes the same null checks.
        /// </summary>
        public override Brush Clone()
        {
            return new TextureDirectBrush(this.Image, this.Transform);
        }

        #region Seal override

        public override void Seal()
        {
            base.Seal();

            if (this.Image != null)
                this.Image.Seal();

            if (this.Transform != null)
                this.Transform.Seal();
        }

        #endregion

        #region Base Class Overrides.

        public override BrushType Type { get { return BrushType.TextureDirect; } }

        /// <summary>
        /// Returns false when the image or transform exists but is unsealed. Null members count as
        /// sealed.
        /// </summary>
        internal override bool VerifyMembersSealed()
        {
            if (this.Image != null && !this.Image.IsSealed)
                return false;

            if (this.Transform != null && !this.Transform.IsSealed)
                return false;

            return true;
        }

        #endregion // Base Class Overrides.
    }
}
