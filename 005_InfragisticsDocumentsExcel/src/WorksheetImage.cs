using System;
using System.Drawing;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Represents an <see cref="WorksheetShapeType.ImageObject"/> type <see cref="WorksheetShape"/>
    /// </summary>
    public class WorksheetImage : WorksheetShape, IWorksheetImage
    {
        private ExcelImage image;

        private Infragistics.Imaging.ImageFormat preferredFormat;

        #region Constructor

        /// <summary>
        /// Leaves the image null, so SetBoundsInTwips with maintained aspect ratio needs an image
        /// set first.
        /// </summary>
        internal WorksheetImage()
        {
        }

        internal WorksheetImage(bool initializeDefaults)
            : base(initializeDefaults)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="WorksheetImage"/>.
        /// </summary>
        /// <param name="image"><see cref="Image"/></param>
        public WorksheetImage(Image image)
        {
            // The public constructor rejects null, so images built through it always have an
            // image.
            if (image == null)
                throw new ArgumentNullException("image", Utilities.GetString("LE_ArgumentNullException_Image"));

            this.image = Utilities.InternalImageFromPublicImage(image);
        } 
        #endregion //Constructor

        #region Base Class Overrides

        #region Accept

        internal override TResult Accept<TArg, TResult>(IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument)
        {
            return visitor.VisitWorksheetImage(this, argument);
        } 
        #endregion //Accept


        #region HasFillAndOutlineInitially

        internal override bool HasFillAndOutlineInitially
        {
            get { return false; }
        }

        #endregion // HasFillAndOutlineInitially

        #region Type2003
		/// <summary>
		/// Shows as a Picture shape in the older format; the newer format uses no preset shape
		/// type.
		/// </summary>
		internal override ShapeType? Type2003
        {
            get { return ShapeType.Picture; }
        }
		#endregion //Type2003

        #region Type2007
		internal override Infragistics.Documents.OfficeOpenXml.Core.ST_ShapeType? Type2007
        {
            get { return null; }
        }
        #endregion //Type2007
       
        #endregion //Base Class Overrides

        #region Methods

        #region SetBoundsInTwips

        /// <summary>
        /// Sets the shape bounds by specifying the physical cordinates of the start anchor, end anchor and the maintain aspect ratio attribute.
        /// </summary>
        /// <param name="worksheet">Sheet Object that will host the shape</param>
        /// <param name="bounds">Physical bounds of the shape</param>
        /// <param name="maintainAspectRatio">Whether the shape is to be resized proportionately on changing the height or the width of the shape.</param>
        public void SetBoundsInTwips(Worksheet worksheet, Rectangle bounds, bool maintainAspectRatio)
        {
            this.SetBoundsInTwips(worksheet, bounds, maintainAspectRatio, PositioningOptions.None);
        }

        /// <summary>
        /// Sets the shape bounds by specifying the physical cordinates of the start anchor, end anchor and the maintain aspect ratio attribute.
        /// </summary>
        /// <param name="worksheet">Sheet Object that will host the shape</param>
        /// <param name="bounds">Physical bounds of the shape</param>
        /// <param name="maintainAspectRatio">Whether the shape is to be resized proportionately on changing the height or the width of the shape.</param>
        /// <param name="options">Cell Related Options</param>
        public void SetBoundsInTwips(Worksheet worksheet, Rectangle bounds, bool maintainAspectRatio, PositioningOptions options)
        {
            // Without aspect ratio the bounds are used as given.
            if (!maintainAspectRatio)
            {
                base.SetBoundsInTwips(worksheet, bounds, options);
                return;
            }

            // A zero width gives an infinite or undefined ratio, and the size arithmetic below
            // then fails.
            float ratio = (float)this.image.Height/this.image.Width;

            // Two fits are tried: full height, or full width; the full-height fit is used when its
            // width fits in the bounds.
            Size newSize1 = new Size((int)(bounds.Height / ratio), bounds.Height);
            Size newSize2 = new Size(bounds.Width, (int)(bounds.Width * ratio));

            Size newSize;

            if (newSize1.Width <= bounds.Width)
                newSize = newSize1;
            else
                newSize = newSize2;

            // The fitted image is centred in the bounds. A 200x100 image in 300x300 bounds takes
            // the full width, becomes 300x150, and starts 75 lower.
            Point location = new Point(bounds.X + (bounds.Width - newSize.Width) / 2, bounds.Y + (bounds.Height - newSize.Height) / 2);
            Rectangle rect = new Rectangle(location, newSize);

            base.SetBoundsInTwips(worksheet, rect, options);            
        }
        #endregion //SetBoundsInTwips
        #endregion //Methods

        #region Properties

        #region Image

        /// <summary>
        /// Gets or sets the  <see cref="Image"/> for this <see cref="WorksheetImage"/>
        /// </summary>
        public Image Image
        {
            get { return Utilities.InternalImageToPublicImage(this.image); }
            // Stored in internal form; the getter converts back on each read, so callers may get a
            // new object each time.
            internal set { this.image = Utilities.InternalImageFromPublicImage(value); }
        }

        #endregion //Image
        #endregion //Properties


        #region IImageShape Members

        ExcelImage IWorksheetImage.Image
        {
            get
            {
                return this.image;
            }
            set
            {
                this.image = value;
            }
        }

        Infragistics.Imaging.ImageFormat IWorksheetImage.PreferredFormat
        {
            get { return this.preferredFormat; }
            set { this.preferredFormat = value; }
        }

        #endregion
    }
}
