/*
 * Describes a two-color hatched fill, made either from a style and two colors or by converting a
 * GDI+ hatch brush. Every setter first calls SealableBase.VerifyNotSealed, then stores the value
 * and clears CachedNativeBrush, so a cached native brush built from the old values is dropped.
 * GetStylePattern maps the current style to its byte pattern in HatchStylePattern and uses the
 * Cross pattern for any value its switch does not list.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;


namespace Infragistics.Documents.Reports.Graphics


{
    public class HatchBrush : DirectBrush
    {
        #region Private Members

        /// <summary>
        /// The class sits inside this namespace, so HatchStyle and Color bind to this library's
        /// types rather than the GDI+ ones brought in by the using directives.
        /// </summary>
        private HatchStyle _style;
        private Color _foreColor;
        private Color _backColor;

        #endregion // Private Members

        #region Constructor

        /// <summary>
        /// Both colors must be non-null. The style is stored as given, with no check that it is a
        /// named member.
        /// </summary>
        public HatchBrush(HatchStyle style, Color foreColor, Color backColor)
        {
            if (foreColor == null)
                throw new ArgumentNullException("foreColor");

            if (backColor == null)
                throw new ArgumentNullException("backColor");

            _style = style;
            _foreColor = foreColor;
            _backColor = backColor;
        }

        /// <summary>
        /// Copies a GDI+ hatch brush. Its style is matched by name into this library's HatchStyle,
        /// and its two colors are wrapped as this library's Color.
        /// </summary>
        public HatchBrush(System.Drawing.Drawing2D.HatchBrush brush)
        {
            if (brush == null)
                throw new ArgumentNullException("brush");

            // Only the 29 GDI+ styles that share a name with a HatchStyle member are matched. Any
            // other GDI+ style hits no case, so _style keeps the field default 0, which is
            // HatchStyle.BackwardDiagonal as the enum's first member.
            switch (brush.HatchStyle)
            {
                case (System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal): _style = HatchStyle.BackwardDiagonal; break;
                case (System.Drawing.Drawing2D.HatchStyle.Cross): _style = HatchStyle.Cross; break;
                case (System.Drawing.Drawing2D.HatchStyle.DiagonalBrick): _style = HatchStyle.DiagonalBrick; break;
                case (System.Drawing.Drawing2D.HatchStyle.DiagonalCross): _style = HatchStyle.DiagonalCross; break;
                case (System.Drawing.Drawing2D.HatchStyle.Divot): _style = HatchStyle.Divot; break;
                case (System.Drawing.Drawing2D.HatchStyle.ForwardDiagonal): _style = HatchStyle.ForwardDiagonal; break;
                case (System.Drawing.Drawing2D.HatchStyle.Horizontal): _style = HatchStyle.Horizontal; break;
                case (System.Drawing.Drawing2D.HatchStyle.HorizontalBrick): _style = HatchStyle.HorizontalBrick; break;
                case (System.Drawing.Drawing2D.HatchStyle.OutlinedDiamond): _style = HatchStyle.OutlinedDiamond; break;
                case (System.Drawing.Drawing2D.HatchStyle.Percent05): _style = HatchStyle.Percent05; break;
                case (System.Drawing.Drawing2D.HatchStyle.Percent10): _style = HatchStyle.Percent10; break;
                case (System.Drawing.Drawing2D.HatchStyle.Percent20): _style = HatchStyle.Percent20; break;
                case (System.Drawing.Drawing2D.HatchStyle.Percent25): _style = HatchStyle.Percent25; break;
                case (System.Drawing.Drawing2D.HatchStyle.Percent30): _style = HatchStyle.Percent30; break;
                case (System.Drawing.Drawing2D.HatchStyle.Percent40): _style = HatchStyle.Percent40; break;
                case (System.Drawing.Drawing2D.HatchStyle.Percent50): _style = HatchStyle.Percent50; break;
                case (System.Drawing.Drawing2D.HatchStyle.Percent60): _style = HatchStyle.Percent60; break;
                case (System.Drawing.Drawing2D.HatchStyle.Percent70): _style = HatchStyle.Percent70; break;
                case (System.Drawing.Drawing2D.HatchStyle.Percent75): _style = HatchStyle.Percent75; break;
                case (System.Drawing.Drawing2D.HatchStyle.Percent80): _style = HatchStyle.Percent80; break;
                case (System.Drawing.Drawing2D.HatchStyle.Percent90): _style = HatchStyle.Percent90; break;
                case (System.Drawing.Drawing2D.HatchStyle.Shingle): _style = HatchStyle.Shingle; break;
                case (System.Drawing.Drawing2D.HatchStyle.SolidDiamond): _style = HatchStyle.SolidDiamond; break;
                case (System.Drawing.Drawing2D.HatchStyle.Sphere): _style = HatchStyle.Sphere; break;
                case (System.Drawing.Drawing2D.HatchStyle.Trellis): _style = HatchStyle.Trellis; break;
                case (System.Drawing.Drawing2D.HatchStyle.Vertical): _style = HatchStyle.Vertical; break;
                case (System.Drawing.Drawing2D.HatchStyle.Wave): _style = HatchStyle.Wave; break;
                case (System.Drawing.Drawing2D.HatchStyle.Weave): _style = HatchStyle.Weave; break;
                case (System.Drawing.Drawing2D.HatchStyle.ZigZag): _style = HatchStyle.ZigZag; break;
            }

            // ForegroundColor becomes ForeColor and BackgroundColor becomes BackColor, each
            // through this library's Color constructor that takes a GDI+ color. Both are taken
            // whatever the style mapping did.
            _foreColor = new Color(brush.ForegroundColor);
            _backColor = new Color(brush.BackgroundColor);
        }

        #endregion // Constructor

        #region Properties

        /// <summary>
        /// All three setters follow the same steps. A sealed brush throws before the value is
        /// looked at. A null color then throws ArgumentNullException with no parameter name. Only
        /// after both checks is the value stored and CachedNativeBrush cleared.
        /// </summary>
        public Color BackColor
        {
            get { return _backColor; }
            set
            {
                SealableBase.VerifyNotSealed(this);

                if (value == null)
                    throw new ArgumentNullException();

                _backColor = value;
                this.CachedNativeBrush = null;
            }
        }

        public Color ForeColor
        {
            get { return _foreColor; }
            set
            {
                SealableBase.VerifyNotSealed(this);

                if (value == null)
                    throw new ArgumentNullException();

                _foreColor = value;
                this.CachedNativeBrush = null;
            }
        }

        /// <summary>
        /// Style is an enum, so this setter has no null check. Like the color setters, a change
        /// clears CachedNativeBrush.
        /// </summary>
        public HatchStyle Style
        {
            get { return _style; }
            set
            {
                SealableBase.VerifyNotSealed(this);
                _style = value;
                this.CachedNativeBrush = null;
            }
        }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Goes through the three-argument constructor with the current style and colors, so the
        /// copy passes the same null checks.
        /// </summary>
        public override Brush Clone()
        {
            return new HatchBrush(this.Style, this.ForeColor, this.BackColor);
        }

        #endregion // Methods

        #region Base Class Overrides.

        /// <summary>
        /// Reports the hatch kind through the shared BrushType, so code holding a base Brush can
        /// tell this subclass apart.
        /// </summary>
        public override BrushType Type { get { return BrushType.Hatch; } }

        #endregion // Base Class Overrides.

        #region Internal

        /// <summary>
        /// Instance shortcut for the static overload below, passing this brush.
        /// </summary>
        internal byte[] GetStylePattern()
        {
            return GetStylePattern(this);
        }

        /// <summary>
        /// brush must not be null, because its Style is read at once. Each named HatchStyle member
        /// has a case that picks the matching HatchStylePattern array. A value outside them, such
        /// as (HatchStyle)100, matches no case and keeps the Cross default. The array returned is
        /// whatever HatchStylePattern exposes for that name.
        /// </summary>
        internal static byte[] GetStylePattern(HatchBrush brush)
        {
            // Cross is the fallback for any style the switch does not match.
            byte[] bytes = HatchStylePattern.Cross;
            switch (brush.Style)
            {
                case HatchStyle.BackwardDiagonal: bytes = HatchStylePattern.BackwardDiagonal; break;
                case HatchStyle.Cross: bytes = HatchStylePattern.Cross; break;
                case HatchStyle.DiagonalBrick: bytes = HatchStylePattern.DiagonalBrick; break;
                case HatchStyle.DiagonalCross: bytes = HatchStylePattern.DiagonalCross; break;
                case HatchStyle.Divot: bytes = HatchStylePattern.Divot; break;
                case HatchStyle.ForwardDiagonal: bytes = HatchStylePattern.ForwardDiagonal; break;
                case HatchStyle.Horizontal: bytes = HatchStylePattern.Horizontal; break;
                case HatchStyle.HorizontalBrick: bytes = HatchStylePattern.HorizontalBrick; break;
                case HatchStyle.OutlinedDiamond: bytes = HatchStylePattern.OutlinedDiamond; break;
                case HatchStyle.Percent05: bytes = HatchStylePattern.Percent05; break;
                case HatchStyle.Percent10: bytes = HatchStylePattern.Percent10; break;
                case HatchStyle.Percent20: bytes = HatchStylePattern.Percent20; break;
                case HatchStyle.Percent25: bytes = HatchStylePattern.Percent25; break;
                case HatchStyle.Percent30: bytes = HatchStylePattern.Percent30; break;
                case HatchStyle.Percent40: bytes = HatchStylePattern.Percent40; break;
                case HatchStyle.Percent50: bytes = HatchStylePattern.Percent50; break;
                case HatchStyle.Percent60: bytes = HatchStylePattern.Percent60; break;
                case HatchStyle.Percent70: bytes = HatchStylePattern.Percent70; break;
                case HatchStyle.Percent75: bytes = HatchStylePattern.Percent75; break;
                case HatchStyle.Percent80: bytes = HatchStylePattern.Percent80; break;
                case HatchStyle.Percent90: bytes = HatchStylePattern.Percent90; break;
                case HatchStyle.Shingle: bytes = HatchStylePattern.Shingle; break;
                case HatchStyle.SolidDiamond: bytes = HatchStylePattern.SolidDiamond; break;
                case HatchStyle.Sphere: bytes = HatchStylePattern.Sphere; break;
                case HatchStyle.Trellis: bytes = HatchStylePattern.Trellis; break;
                case HatchStyle.Vertical: bytes = HatchStylePattern.Vertical; break;
                case HatchStyle.Wave: bytes = HatchStylePattern.Wave; break;
                case HatchStyle.Weave: bytes = HatchStylePattern.Weave; break;
                case HatchStyle.ZigZag: bytes = HatchStylePattern.ZigZag; break;
            }
            return bytes;
        }

        #endregion // Internal
    }
}
