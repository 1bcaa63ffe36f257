using System;

namespace Infragistics.Imaging
{
    /// <summary>
    /// Specifies the file format of an image.
    /// </summary>
    public class ImageFormat
    {
        /// <summary>
        /// Protected, so callers obtain formats from the static fields rather than constructing
        /// them.
        /// </summary>
        protected ImageFormat(Guid formatGuid)
        {
            this.Guid = formatGuid;
        }
        /// <summary>
        /// GUID is a unique 128-bit identifier.
        /// </summary>
        public Guid Guid { get; private set; }

        #region Predefined formats

        /// <summary>
        /// Microsoft Windows BMP image format guid.
        /// </summary>
        public static readonly Guid BmpGuid = new Guid("B96B3CAB-0728-11D3-9D7B-0000F81EF32E");

        /// <summary>
        /// DIB image format guid.
        /// </summary>
        public static readonly Guid DibGuid = new Guid("824CA8E2-A984-4668-8A14-077225372B1C");

        /// <summary>
        /// Microsoft Windows EMF image format guid.
        /// </summary>
        public static readonly Guid EmfGuid = new Guid("B96B3CAC-0728-11D3-9D7B-0000F81EF32E");

        /// <summary>
        /// GIF image format guid.
        /// </summary>
        public static readonly Guid GifGuid = new Guid("1FE88D21-FE3D-4F4A-ABD3-8DBAD86C510A");

        /// <summary>
        /// JPEG image format guid.
        /// </summary>
        public static readonly Guid JpegGuid = new Guid("0C487171-1412-4D76-B20A-4AEA380FFAA7");

        /// <summary>
        /// Memory bitmap image format guid.
        /// </summary>
        public static readonly Guid MemoryBmpGuid = new Guid("B96b3CAA-0728-11D3-9D7B-0000F81EF32E");

        /// <summary>
        /// Portable Network Graphics (PNG) image format guid.
        /// </summary>
        public static readonly Guid PngGuid = new Guid("7B369CF6-0507-4F15-ABE8-5768C70D1454");

        /// <summary>
        /// Tag Image File Format (TIFF) image format guid.
        /// </summary>
        public static readonly Guid TiffGuid = new Guid("069B1E5E-A617-4498-AAEA-D71AF8933FD3");

        /// <summary>
        /// Microsoft Windows Meta File (WMF) image format guid.
        /// </summary>
        public static readonly Guid WmfGuid = new Guid("B96B3CAD-0728-11D3-9D7B-0000F81EF32E");

        /// <summary>
        /// Microsoft Windows BMP image format object.
        /// </summary>
        public static readonly ImageFormat Bmp = new ImageFormat(BmpGuid);

        /// <summary>
        /// DIB image format object.
        /// </summary>
        public static readonly ImageFormat Dib = new ImageFormat(DibGuid);

        /// <summary>
        /// Microsoft Windows Enhanced Meta File (EMF) image format object.
        /// </summary>
        public static readonly ImageFormat Emf = new ImageFormat(EmfGuid);

        /// <summary>
        /// Graphics interchange format (GIF) image format object.
        /// </summary>
        public static readonly ImageFormat Gif = new ImageFormat(GifGuid);

        /// <summary>
        /// Joint Photograhic Experts Group (JPEG) image format object.
        /// </summary>
        public static readonly ImageFormat Jpeg = new ImageFormat(JpegGuid);

        /// <summary>
        /// Memory bitmap image format object.
        /// </summary>
        public static readonly ImageFormat MemoryBmp = new ImageFormat(MemoryBmpGuid);

        /// <summary>
        /// Portable Network Graphics (PNG) image format object.
        /// </summary>
        public static readonly ImageFormat Png = new ImageFormat(PngGuid);

        /// <summary>
        /// Tag Image File Format (TIFF) image format object.
        /// </summary>
        public static readonly ImageFormat Tiff = new ImageFormat(TiffGuid);

        /// <summary>
        /// Microsoft Windows Meta File (WMF) image format object.
        /// </summary>
        public static readonly ImageFormat Wmf = new ImageFormat(WmfGuid);
       
        #endregion //Predefined formats
    }
}
