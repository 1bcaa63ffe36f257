using System;
using System.IO;
using Infragistics.Imaging;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    /// <summary>
    /// Handles BMP images.
    /// </summary>
    internal sealed class BmpPartManager : ImagePartManagerBase
    {
        /// <summary>
        /// There are two shared instances. DibInstance chooses the .dib base names, while both
        /// report the image/bmp content type.
        /// </summary>
        public static readonly BmpPartManager BmpInstance = new BmpPartManager(false);
        public static readonly BmpPartManager DibInstance = new BmpPartManager(true);
        public const string ContentTypeValue = @"image/bmp";
        public const string BaseExcelPartNameValue = @"/xl/media/image.bmp";
        public const string BasePowerPointPartNameValue = @"/ppt/media/image.bmp";
        public const string BaseWordPartNameValue = @"/word/media/image.bmp";
        public const string BaseDibExcelPartNameValue = @"/xl/media/image.dib";
        public const string BaseDibPowerPointPartNameValue = @"/ppt/media/image.dib";
        public const string BaseDibWordPartNameValue = @"/word/media/image.dib";

        private readonly bool _isDib;

        /// <summary>
        /// Private, so the two static instances are the only ones that exist.
        /// </summary>
        private BmpPartManager(bool isDib)
        {
            _isDib = isDib;
        }

        /// <summary>
        /// Gets the base (shared) part name in an Excel document.
        /// </summary>
        /// <remarks>
        /// Not used for <see cref="ImagePartManagerBase"/> instances.
        /// </remarks>
        public override string BaseExcelPartName
        {
            get
            {
                return _isDib ? BaseDibExcelPartNameValue : BaseExcelPartNameValue;
            }
        }

        /// <summary>
        /// Gets the base (shared) part name in a Presentation document.
        /// </summary>
        /// <remarks>
        /// Not used for <see cref="ImagePartManagerBase"/> instances.
        /// </remarks>
        public override string BasePowerPointPartName
        {
            get
            {
                return _isDib ? BaseDibPowerPointPartNameValue : BasePowerPointPartNameValue;
            }
        }

        /// <summary>
        /// Gets the base (shared) part name in a Word document.
        /// </summary>
        public override string BaseWordPartName
        {
            get
            {
                return _isDib ? BaseDibWordPartNameValue : BaseWordPartNameValue;
            }
        }

        public sealed override string ContentType { get { return ContentTypeValue; } }

        /// <summary>
        /// Chosen only by the file extension, ignoring case. Any extension other than .dib,
        /// including none at all, is treated as BMP.
        /// </summary>
        public override ImageFormat GetFormat(string partFileName)
        {
            if (Path.GetExtension(partFileName).ToLowerInvariant() == @".dib")
            {
                return ImageFormat.Dib;
            }
            return ImageFormat.Bmp;
        }
    }
}
