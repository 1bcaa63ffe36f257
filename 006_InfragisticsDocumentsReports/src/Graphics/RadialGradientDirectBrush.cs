/*
 * Describes a radial gradient fill by a color blend, a center, two radii, a focus point and a
 * transform, plus a Circular flag. It is made either from those values or by converting a GDI+
 * PathGradientBrush, whose bounding rectangle supplies the center and radii. Setters refuse
 * changes once the brush is sealed. Seal cascades to the blend, center and focus, and
 * VerifyMembersSealed checks the same three.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Infragistics.Documents.Reports.Graphics
{
    public class RadialGradientDirectBrush : DirectBrush
    {
        #region Private members

        private ColorBlend _blend;
        private Point _center;
        private float _radiusX;
        private float _radiusY;
        private Point _focus;

        private Matrix _transform;

        /// <summary>
        /// Neither constructor sets this flag, so it starts false, and Clone copies it separately.
        /// </summary>
        private bool _circular;
        #endregion

        #region Constructors

        /// <summary>
        /// The four object arguments must be non-null. The radii are taken as given, with no range
        /// check.
        /// </summary>
        public RadialGradientDirectBrush(ColorBlend blend, Point center, float radiusX, float radiusY, Point focus, Matrix transform)
        {
            if (blend == null)
                throw new ArgumentNullException("blend");

            if (center == null)
                throw new ArgumentNullException("center");

            if (focus == null)
                throw new ArgumentNullException("focus");

            if (transform == null)
                throw new ArgumentNullException("transform");

            _blend = blend;
            _center = center;
            _radiusX = radiusX;
            _radiusY = radiusY;
            _focus = focus;
            _transform = transform;
        }

        public RadialGradientDirectBrush(PathGradientBrush brush)
        {
            if (brush == null)
                throw new ArgumentNullException("brush");

            // Starts with no blend, so the check below can tell whether one was built from
            // InterpolationColors.
            _blend = null;

            // The test skips a blend that is exactly one Color.Empty entry. Any other content is
            // tried, and a failure while building the ColorBlend is swallowed, which leaves _blend
            // null.
            if (brush.InterpolationColors.Colors.Length != 1 || brush.InterpolationColors.Colors[0] != System.Drawing.Color.Empty)
            {
                try
                {
                    _blend = new ColorBlend(brush.InterpolationColors);
                }
                catch { }
            }

            // The fallback blend has two stops: CenterColor at position 0 and the first of
            // SurroundColors at position 1.
            if (_blend == null)
            {
                _blend = new ColorBlend();
                _blend.Add(new Color(brush.CenterColor), 0);
                _blend.Add(new Color(brush.SurroundColors[0]), 1);
            }

            // Each radius is half the bounding rectangle's size, and the center is its middle. For
            // a rectangle at left 10, top 20, width 40 and height 30, RadiusX is 20, RadiusY is 15
            // and the center is (30, 35).
            _radiusX = brush.Rectangle.Width / 2f;
            _radiusY = brush.Rectangle.Height / 2f;
            _center = new Point(brush.Rectangle.Left + _radiusX, brush.Rectangle.Top + _radiusY);

            // The focus is the GDI+ CenterPoint, which can differ from the rectangle's middle
            // computed above.
            _focus = new Point(brush.CenterPoint.X, brush.CenterPoint.Y);
            _transform = new Matrix(brush.Transform);
        }

        #endregion

        /// <summary>
        /// The constructor has no Circular parameter, so the flag is copied onto the result
        /// afterwards.
        /// </summary>
        public override Brush Clone()
        {
            RadialGradientDirectBrush result = new RadialGradientDirectBrush(
                this.Blend,
                this.Center,
                this.RadiusX,
                this.RadiusY,
                this.Focus,
                this.Transform);
            result.Circular = this.Circular;


            return result;
        }

        #region Seal override

        /// <summary>
        /// Seals the brush, then the blend, center and focus when they are non-null.
        /// </summary>
        public override void Seal()
        {
            base.Seal();

            if (this.Blend != null)
                this.Blend.Seal();

            if (this.Center != null)
                this.Center.Seal();

            if (this.Focus != null)
                this.Focus.Seal();
        }

        #endregion

        public override BrushType Type { get { return BrushType.RadialGradientDirect; } }

        /// <summary>
        /// Returns false when the blend, center or focus exists but is unsealed. Null members count
        /// as sealed.
        /// </summary>
        internal override bool VerifyMembersSealed()
        {
            if (this.Blend != null && !this.Blend.IsSealed)
                return false;

            if (this.Center != null && !this.Center.IsSealed)
                return false;

            if (this.Focus != null && !this.Focus.IsSealed)
                return false;

            return true;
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

        public Point Center
        {
            get { return _center; }
            set
            {
                SealableBase.VerifyNotSealed(this);

                if (value == null)
                    throw new ArgumentNullException();

                _center = value;

                this.CachedNativeBrush = null;
            }
        }

        public bool Circular
        {
            get { return _circular; }
            set
            {
                SealableBase.VerifyNotSealed(this);
                _circular = value;
            }
        }

        public Point Focus
        {
            get { return _focus; }
            set
            {
                SealableBase.VerifyNotSealed(this);

                if (value == null)
                    throw new ArgumentNullException();

                _focus = value;

                this.CachedNativeBrush = null;
            }
        }

        /// <summary>
        /// The radii are floats, so no null check is needed and any value is stored.
        /// </summary>
        public float RadiusX
        {
            get { return _radiusX; }
            set
            {
                SealableBase.VerifyNotSealed(this);
                _radiusX = value;

                this.CachedNativeBrush = null;
            }
        }

        public float RadiusY
        {
            get { return _radiusY; }
            set
            {
                SealableBase.VerifyNotSealed(this);
                _radiusY = value;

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
    }
}
