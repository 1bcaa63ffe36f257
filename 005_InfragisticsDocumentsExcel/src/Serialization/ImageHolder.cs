using Infragistics.Imaging;

namespace Infragistics.Documents.Excel.Serialization
{
    /// <summary>
    /// Class containing an <see cref="ExcelImage"/> and the preferred <see cref="ImageFormat"/> used when serializing it
    /// </summary>
    internal class ImageHolder
    {
        #region Constructors
        /// <summary>
        /// Creates and initializes a <see cref="ImageHolder"/> instance
        /// </summary>
        /// <param name="image"><see cref="ExcelImage"/>.</param>
        /// <param name="preferredFormat"><see cref="ImageFormat"/> in which the <see cref="ExcelImage"/> should be serialized.</param>
        public ImageHolder(ExcelImage image, ImageFormat preferredFormat)
        {
            // Pairs an image with the format to write it in. Both are fixed here because the class
            // has no setters.
            this.image = image;
            this.preferredFormat = preferredFormat;
        }
        #endregion //Constructors

        #region Public Properties

        #region Image

        /// <summary>
        /// Returns the <see cref="ExcelImage"/> in the <see cref="ImageHolder"/>.
        /// </summary>
        public ExcelImage Image
        {
            get { return this.image; }
        }

        #endregion //Image

        #region PreferredFormat

        /// <summary>
        /// Returns the preferred <see cref="ImageFormat"/> in which the <see cref="Image"/> should be serialized.
        /// </summary>
        public ImageFormat PreferredFormat
        {
            get { return this.preferredFormat; }
        }

        #endregion //PreferredFormat
        #endregion //Public Properties

        #region Member Variables

        private ExcelImage image;
        private ImageFormat preferredFormat;   
        
        #endregion //Member Variables
    }
}
