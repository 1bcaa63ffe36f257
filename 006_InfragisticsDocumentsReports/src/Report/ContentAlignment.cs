using System;

namespace Infragistics.Documents.Reports.Report
{
    /// <summary>
    /// ContentAlignment has two properties, Horizontal of the type Alignment
    /// and Vertical of the type Alignment, 
    /// 
    /// If Horizontal is set to Alignment.Left and Vertical is set to Alignment.Top,
    /// the content is aligned to the top left corner of its container, and so on.
    /// </summary>
	public class ContentAlignment : SealableBase
    {
        #region Predefined Alignments

        /// <summary>
        /// Predefined alignments, handed out as copies; each has the given horizontal alignment with vertical Top.
        /// </summary>
        private static ContentAlignment _alignmentLeft = new ContentAlignment(
            Alignment.Left
            );
        private static ContentAlignment _alignmentCenter = new ContentAlignment(
            Alignment.Center
            );
        private static ContentAlignment _alignmentRight = new ContentAlignment(
            Alignment.Right
            );
        private static ContentAlignment _alignmentJustify = new ContentAlignment(
            Alignment.Justify
            );

        #endregion Predefined Alignments

        #region ContentAlignment Members

        private Alignment _h;
        private Alignment _v;

        #endregion ContentAlignment Members

        #region Constructors

        /// <summary>
        /// The <b>Default Constructor</b> for the 
        /// Content Alignment object.
        /// </summary>
        public ContentAlignment()
            : this(Alignment.Left, Alignment.Top)
        {
        }

        /// <summary>
        /// The <b>Alignment Based Constructor</b> for the 
        /// Content Alignment object.
        /// </summary>
        /// <param name="alignment">
        /// An Alignment object. It determines the alignment of the 
        /// content inside its parent.
        /// </param>
        public ContentAlignment(Alignment alignment)
        {
            // A single value sets one axis and defaults the other to Left or Top; Justify counts
            // as horizontal here. Any other value leaves both fields at the enum default without
            // an exception, unlike the two-argument constructor.
            switch (alignment)
            {
                case Alignment.Left:
                case Alignment.Center:
                case Alignment.Right:
                case Alignment.Justify:
                    this._h = alignment;
                    this._v = Alignment.Top;
                    break;
                case Alignment.Top:
                case Alignment.Middle:
                case Alignment.Bottom:
                    this._h = Alignment.Left;
                    this._v = alignment;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The <b>Horizontal / Vertical Based Constructor</b> for the 
        /// Content Alignment object.
        /// </summary>
        /// <param name="h">
        /// An Alignment object. It determines the <b>horizontal</b> alignment of 
        /// the content inside its parent.
        /// </param>
        /// <param name="v">
        /// An Alignment object. It determines the <b>vertical</b> alignment of 
        /// the content inside its parent.
        /// </param>
        public ContentAlignment(
            Alignment h,
            Alignment v
            )
        {
            switch (h)
            {
                case Alignment.Left:
                case Alignment.Center:
                case Alignment.Right:
                case Alignment.Justify:
                    this._h = h;
                    break;
                default:
                    throw new ArgumentException(
                        "Left, Center, Right, Justify",
                        "h" 
                        );
            }
            switch (v)
            {
                case Alignment.Top:
                case Alignment.Middle:
                case Alignment.Bottom:
                // Justify is accepted on both axes, while Left, Center and Right are horizontal
                // only and Top, Middle and Bottom vertical only.
                case Alignment.Justify:
                    this._v = v;
                    break;
                default:
                    throw new ArgumentException(
                        "Top, Middle, Bottom, Justify",
                        "v"
                        );
            }
        }

        #endregion Constructors

        #region Properties

        public static ContentAlignment Center
        {
            get
            {
                return new ContentAlignment(_alignmentCenter.Horizontal, _alignmentCenter.Vertical);
            }
        }

        public static ContentAlignment Justify
        {
            get
            {
                return new ContentAlignment(_alignmentJustify.Horizontal, _alignmentJustify.Vertical);
            }
        }

        public static ContentAlignment Left
        {
            get
            {
                return new ContentAlignment(_alignmentLeft.Horizontal, _alignmentLeft.Vertical);
            }
        }

        public static ContentAlignment Right
        {
            get
            {
                return new ContentAlignment(_alignmentRight.Horizontal, _alignmentRight.Vertical);
            }
        }

        public Alignment Horizontal
        {
            get
            {
                return this._h;
            }
            set
            {
                // The setters throw once the object is sealed, so shared instances can be
                // protected from change.
                VerifyNotSealed(this);
                switch (value)
                {
                    case Alignment.Left:
                    case Alignment.Center:
                    case Alignment.Right:
                    case Alignment.Justify:
                        this._h = value;
                        break;
                    default:
                        throw new ArgumentException(
                            "Left, Center, Right, Justify"
                            );
                }
            }
        }

        public Alignment Vertical
        {
            get
            {
                return this._v;
            }
            set
            {
                VerifyNotSealed(this);
                switch (value)
                {
                    case Alignment.Top:
                    case Alignment.Middle:
                    case Alignment.Bottom:
                    case Alignment.Justify:
                        this._v = value;
                        break;
                    default:
                        throw new ArgumentException(
                            "Top, Middle, Bottom, Justify"
                            );
                }
            }
        }

        #endregion Properties
    }
}
