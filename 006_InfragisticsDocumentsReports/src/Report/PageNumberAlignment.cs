/*
 * Holds the horizontal and vertical placement of a page number; every constructor and setter
 * restricts horizontal to Left, Center or Right and vertical to Top or Bottom. The static Left,
 * Center and Right properties return shared instances set at the bottom of the page.
 */
namespace Infragistics.Documents.Reports.Report
{
    using System;

    public class PageNumberAlignment
    {
        private Alignment _h;
        /// <summary>
        /// Built once; each read of Left, Center or Right returns the same object, so a change made
        /// through its setters is seen by every caller.
        /// </summary>
        private static PageNumberAlignment _alignmentLeft = new PageNumberAlignment(Alignment.Left);
        private static PageNumberAlignment _alignmentCenter = new PageNumberAlignment(Alignment.Center);
        private static PageNumberAlignment _alignmentRight = new PageNumberAlignment(Alignment.Right);
        private Alignment _v;

        /// <summary>
        /// The default is bottom right.
        /// </summary>
        public PageNumberAlignment()
            : this(Alignment.Right, Alignment.Bottom)
        {
        }

        /// <summary>
        /// A single value sets its own axis and defaults the other: a horizontal value is paired
        /// with Bottom, a vertical one with Right, and any other value throws ArgumentException.
        /// </summary>
        public PageNumberAlignment(Alignment alignment)
        {
            switch (alignment)
            {
                case Alignment.Left:
                case Alignment.Center:
                case Alignment.Right:
                    this._h = alignment;
                    this._v = Alignment.Bottom;
                    return;
                case Alignment.Top:
                case Alignment.Bottom:
                    this._h = Alignment.Right;
                    this._v = alignment;
                    return;
            }
            throw new ArgumentException("Left, Center, Right, Top, Bottom", "alignment");
        }

        public PageNumberAlignment(Alignment h, Alignment v)
        {
            // This accepts every Alignment at or below Right in enum order; the setter uses the
            // same test.
            if (h <= Alignment.Right)
            {
                this._h = h;
            }
            else
            {
                throw new ArgumentException("Left, Center, Right", "h");
            }
            // Middle is rejected here, though TextAlignment accepts it.
            if ((v == Alignment.Top) || (v == Alignment.Bottom))
            {
                this._v = v;
            }
            else
            {
                throw new ArgumentException("Top, Bottom", "v");
            }
        }

        public static PageNumberAlignment Center =>
            _alignmentCenter;

        public Alignment Horizontal
        {
            get => 
                this._h;
            set
            {
                if (value <= Alignment.Right)
                {
                    this._h = value;
                }
                else
                {
                    throw new ArgumentException("Left, Center, Right");
                }
            }
        }

        public static PageNumberAlignment Left =>
            _alignmentLeft;

        public static PageNumberAlignment Right =>
            _alignmentRight;

        public Alignment Vertical
        {
            get => 
                this._v;
            set
            {
                if ((value == Alignment.Top) || (value == Alignment.Bottom))
                {
                    this._v = value;
                }
                else
                {
                    throw new ArgumentException("Top, Bottom");
                }
            }
        }
    }
}
