/*
 * Describes a linear gradient fill as a color blend, a bounding rectangle and a transform. It is
 * made either from those three values or by converting a GDI+ LinearGradientBrush. Setters refuse
 * changes once the brush is sealed, reject null and clear CachedNativeBrush. Sealing the brush
 * also seals the blend, rectangle and transform, and VerifyMembersSealed reports whether each of
 * them has been sealed.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Infragistics.Documents.Reports.Graphics
{
    public class LinearGradientDirectBrush : DirectBrush
    {
        private ColorBlend _blend;
        private Rectangle _rectangle;
        private Matrix _transform;

        /// <summary>
        /// All three arguments must be non-null and are stored directly.
        /// </summary>
        public LinearGradientDirectBrush(ColorBlend blend, Rectangle rectangle, Matrix transform)
        {
            if (blend == null)
                throw new ArgumentNullException("blend");

            if (rectangle == null)
                throw new ArgumentNullException("rectangle");

            if (transform == null)
                throw new ArgumentNullException("transform");

            _blend = blend;
            _rectangle = rectangle;
            _transform = transform;
        }

        public LinearGradientDirectBrush(System.Drawing.Drawing2D.LinearGradientBrush brush)
        {
            if (brush == null)
                throw new ArgumentNullException("brush");

            // A GDI+ brush with no interpolation colors set can throw when InterpolationColors is
            // read. Any exception here, whether from that read or from building the ColorBlend,
            // leads to the fallback below.
            try
            {
                _blend = new ColorBlend(brush.InterpolationColors);
            }
            catch
            {
                // The fallback blend has two stops: the first of LinearColors at position 0 and
                // the second at position 1, which gives the plain start-to-end gradient.
                _blend = new ColorBlend();
                _blend.Add(new Color(brush.LinearColors[0]), 0);
                _blend.Add(new Color(brush.LinearColors[1]), 1);
            }

            // The GDI+ rectangle and transform are converted to this library's Rectangle and
            // Matrix types.
            _rectangle = new Rectangle(brush.Rectangle);
            _transform = new Matrix(brush.Transform);
        }

        public ColorBlend Blend
        {
            get { return _blend; }
            set
            {
                SealableBase.VerifyNotSealed(this);

                if (value == null)
                    throw new ArgumentNullException();

                _blend = value;

                this.CachedNativeBrush = null;
            }
        }

        public Rectangle Rectangle
        {
            get { return _rectangle; }
            set
            {
                SealableBase.VerifyNotSealed(this);

                if (value == null)
                    throw new ArgumentNullException();

                _rectangle = value;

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

        public override Brush Clone()
        {
            return new LinearGradientDirectBrush(this.Blend, this.Rectangle, this.Transform);
        }

        #region Seal override

        /// <summary>
        /// Seals the brush first, then each non-null member. These are the same members that
        /// VerifyMembersSealed checks.
        /// </summary>
        public override void Seal()
        {
            base.Seal();

            if (this.Blend != null)
                this.Blend.Seal();

            if (this.Rectangle != null)
                this.Rectangle.Seal();

            if (this.Transform != null)
                this.Transform.Seal();
        }

        #endregion

        #region Base Class Overrides.

        public override BrushType Type { get { return BrushType.LinearGradientDirect; } }

        /// <summary>
        /// Returns false as soon as any non-null member is unsealed. Null members count as sealed.
        /// </summary>
        internal override bool VerifyMembersSealed()
        {
            if (this.Blend != null && !this.Blend.IsSealed)
                return false;

            if (this.Rectangle != null && !this.Rectangle.IsSealed)
                return false;

            if (this.Transform != null && !this.Transform.IsSealed)
                return false;

            return true;
        }


        #endregion // Base Class Overrides.
    }
}
