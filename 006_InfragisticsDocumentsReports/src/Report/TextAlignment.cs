/*
 * Describes where text sits on two axes: horizontally Left, Center, Right or Justify, and
 * vertically Top, Middle or Bottom. The setters call SealableBase.VerifyNotSealed before changing
 * anything. Four static properties return shared instances, one for each horizontal value, all at
 * the top.
 */
namespace Infragistics.Documents.Reports.Report
{
    using System;

    public class TextAlignment : SealableBase
    {
        private Alignment _h;
        private static TextAlignment _alignmentLeft = new TextAlignment(Alignment.Left);
        private static TextAlignment _alignmentCenter = new TextAlignment(Alignment.Center);
        private static TextAlignment _alignmentRight = new TextAlignment(Alignment.Right);
        private static TextAlignment _alignmentJustify = new TextAlignment(Alignment.Justify);
        private Alignment _v;

        /// <summary>
        /// The default is top left.
        /// </summary>
        public TextAlignment() : this(Alignment.Left, Alignment.Top)
        {
        }

        /// <summary>
        /// A single value sets its own axis and defaults the other to Left or Top; a value in
        /// neither group leaves both fields at their defaults and raises no exception.
        /// </summary>
        public TextAlignment(Alignment alignment)
        {
            switch (alignment)
            {
                case Alignment.Left:
                case Alignment.Center:
                case Alignment.Right:
                case Alignment.Justify:
                {
                    this._h = alignment;
                    this._v = Alignment.Top;
                    return;
                }
                case Alignment.Top:
                case Alignment.Middle:
                case Alignment.Bottom:
                {
                    this._h = Alignment.Left;
                    this._v = alignment;
                    return;
                }
            }
        }

        public TextAlignment(Alignment h, Alignment v)
        {
            // Horizontal accepts any value at or below Justify in enum order; vertical accepts the
            // range Top through Bottom, which includes Middle.
            if (h <= Alignment.Justify)
            {
                this._h = h;
            }
            else
            {
                throw new ArgumentException("Left, Center, Right, Justify", "h");
            }
            if ((v >= Alignment.Top) && (v <= Alignment.Bottom))
            {
                this._v = v;
            }
            else
            {
                throw new ArgumentException("Top, Middle, Bottom", "v");
            }
        }

        public static TextAlignment Center =>
            _alignmentCenter;

        public Alignment Horizontal
        {
            get => 
                this._h;
            set
            {
                // Setters check the seal state first and the range second; constructors make no
                // seal check.
                SealableBase.VerifyNotSealed(this);
                if (value <= Alignment.Justify)
                {
                    this._h = value;
                }
                else
                {
                    throw new ArgumentException("Left, Center, Right, Justify");
                }
            }
        }

        public static TextAlignment Justify =>
            _alignmentJustify;

        public static TextAlignment Left =>
            _alignmentLeft;

        public static TextAlignment Right =>
            _alignmentRight;

        public Alignment Vertical
        {
            get => 
                this._v;
            set
            {
                SealableBase.VerifyNotSealed(this);
                if ((value >= Alignment.Top) && (value <= Alignment.Bottom))
                {
                    this._v = value;
                }
                else
                {
                    throw new ArgumentException("Top, Middle, Bottom");
                }
            }
        }
    }
}
