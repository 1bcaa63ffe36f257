/*
 * Wraps a picture for a workbook either as a System.Drawing image or as raw encoded bytes with a
 * format, width, height and compression flag, depending on whether System.Drawing is usable. The
 * static factories pick which form to build, and GetPublicImage can later decode the bytes into a
 * native image once. Native images map to one shared instance through a weak cache. Save and
 * ToRGBPixelArray prefer the native image when present and otherwise work from the stored bytes,
 * decompressing metafile data or decoding BMP data as needed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords;
using Infragistics.Imaging;
using System.Text;
using System.Drawing;
using Image = System.Drawing.Image;
using ImageFormat = Infragistics.Imaging.ImageFormat;
using System.Drawing.Drawing2D;

using System.IO;
using System.Runtime.CompilerServices;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Runtime.Versioning;

namespace Infragistics.Documents.Excel
{
    internal class ExcelImage
    {
        [SupportedOSPlatform("windows")]
        private ExcelImage(Image image)
        {
            _publicImage = image;
            Width = image.Width;
            Height = image.Height;
            RawFormat = FromNativeFormat(image.RawFormat);
        }

        /// <summary>
        /// A width or height of 0 means no stored size, which ToRGBPixelArray checks before
        /// overriding its decoded size. The stream is read fully into ImageData, so the caller
        /// keeps ownership of the stream.
        /// </summary>
        internal ExcelImage(ImageFormat imageFormat, Stream stream, int width = 0, int height = 0, bool isCompressed = false, Guid? secondaryId = null)
        {
            RawFormat = imageFormat;
            ImageData = Infragistics.Documents.Core.Utilities.StreamToArray(stream);
            Width = width;
            Height = height;
            IsCompressed = isCompressed;
            SecondaryId = secondaryId;
        }

        public byte[] ImageData { get; private set; }

        internal bool IsCompressed { get; private set; }
        private bool IsBmp
        {
            get { return this.RawFormat == ImageFormat.Bmp; }
        }
        private bool IsPng
        {
            get { return this.RawFormat == ImageFormat.Png; }
        }
        private bool IsJpeg
        {
            get { return this.RawFormat == ImageFormat.Jpeg; }
        }
        private bool IsEmf
        {
            get { return this.RawFormat == ImageFormat.Emf; }
        }
        private bool IsWmf
        {
            get { return this.RawFormat == ImageFormat.Wmf; }
        }

        public Guid? SecondaryId { get; private set; }

        public int Width { get; private set; }

        public int Height { get; private set; }

        Image _publicImage;

        ImageFormat _rawFormat;
        public ImageFormat RawFormat { get { if (_publicImage != null) { var f = _publicImage.RawFormat; } return _rawFormat; } private set { _rawFormat = value; } }


        /// <summary>
        /// Keys are native images and values are weak references, so neither the Image nor its
        /// ExcelImage is kept alive by this cache.
        /// </summary>
        static ConditionalWeakTable<Image, WeakReference> _cachedImages = new System.Runtime.CompilerServices.ConditionalWeakTable<Image, WeakReference>();

        /// <summary>
        /// Set before decoding starts, so a failed or null decode is not retried on later calls.
        /// </summary>
        bool _attemptedImageCreation = false;

        public Image GetPublicImage(bool createIfNull)
        {
            // Without System.Drawing no decoding is attempted; the result is whatever native image
            // was supplied at construction, possibly null.
            if (!Utilities.IsSystemDrawingAvailable)
                return this._publicImage;

            if (_publicImage == null && createIfNull && !this._attemptedImageCreation)
            {
                this._attemptedImageCreation = true;

                // Metafile bytes may be compressed and go through ImageDataFromEmfData first. If
                // that returns null, _publicImage stays null for good because the attempt flag is
                // already set.
                if (IsEmf || IsWmf)
                {
                    byte[] imgData = Utilities.ImageDataFromEmfData(IsCompressed, ImageData);
                    if (imgData != null)
                        _publicImage = Image.FromStream(new MemoryStream(imgData));
                }
                else
                {
                    using (MemoryStream ms = new MemoryStream(ImageData))
                    {
                        System.Drawing.Imaging.ImageFormat fmt;
                        _publicImage = Utilities.CreateBitmap(ms, out fmt);
                    }
                }
            }
            return _publicImage;
        }

        /// <summary>
        /// Returns null for a null image. Passing the same Image twice yields the same ExcelImage
        /// while the earlier one is still reachable.
        /// </summary>
        public static ExcelImage FromNativeImage(Image image)
        {
            ExcelImage excelImage = null;

            if (image != null)
            {
                // Caching of Image and ExcelImage objects allows us to save on memory in the event 
                // that the user takes existing drawings from Excel files and inserts them into other Excel
                // files
                if (_cachedImages.TryGetValue(image, out WeakReference wr))
                {
                    try
                    {
                        // A collected target gives null here and falls through to creating a new
                        // wrapper. If the cast throws, the stale entry is dropped first.
                        excelImage = (ExcelImage)wr.Target;
                    }
                    catch
                    {                        
                        _cachedImages.Remove(image);
                    }

                }

                if (excelImage == null)
                {
                    excelImage = new ExcelImage(image);
                    // AddOrUpdate replaces an entry whose weak target was collected, so the table
                    // never holds two entries for one image.
                    _cachedImages.AddOrUpdate(image, new WeakReference(excelImage));
                }
            }

            return excelImage;
        }

        /// <summary>
        /// Matching is by format GUID rather than by reference. A null format gives null, and any
        /// GUID not listed falls back to Bmp.
        /// </summary>
        public static ImageFormat FromNativeFormat(System.Drawing.Imaging.ImageFormat format)
        {
            if (format == null)
                return null;
            else
            {
                var guid = format.Guid;
                if (guid == System.Drawing.Imaging.ImageFormat.Bmp.Guid)
                    return ImageFormat.Bmp;
                else if (guid == System.Drawing.Imaging.ImageFormat.Emf.Guid)
                    return ImageFormat.Emf;
                else if (guid == System.Drawing.Imaging.ImageFormat.Gif.Guid)
                    return ImageFormat.Gif;
                else if (guid == System.Drawing.Imaging.ImageFormat.Jpeg.Guid)
                    return ImageFormat.Jpeg;
                else if (guid == System.Drawing.Imaging.ImageFormat.MemoryBmp.Guid)
                    return ImageFormat.MemoryBmp;
                else if (guid == System.Drawing.Imaging.ImageFormat.Png.Guid)
                    return ImageFormat.Png;
                else if (guid == System.Drawing.Imaging.ImageFormat.Tiff.Guid)
                    return ImageFormat.Tiff;
                else if (guid == System.Drawing.Imaging.ImageFormat.Wmf.Guid)
                    return ImageFormat.Wmf;

                return ImageFormat.Bmp;
            }
        }

        /// <summary>
        /// Dib has no native counterpart and maps to Bmp. A format not listed falls back to Jpeg,
        /// so Save then encodes such images as JPEG.
        /// </summary>
        public static System.Drawing.Imaging.ImageFormat ToNativeFormat(ImageFormat format)
        {
            if (format == null)
                return null;
            else if (format == ImageFormat.Bmp)
                return System.Drawing.Imaging.ImageFormat.Bmp;
            else if (format == ImageFormat.Dib)
                return System.Drawing.Imaging.ImageFormat.Bmp;
            else if (format == ImageFormat.Emf)
                return System.Drawing.Imaging.ImageFormat.Emf;
            else if (format == ImageFormat.Gif)
                return System.Drawing.Imaging.ImageFormat.Gif;
            else if (format == ImageFormat.Jpeg)
                return System.Drawing.Imaging.ImageFormat.Jpeg;
            else if (format == ImageFormat.MemoryBmp)
                return System.Drawing.Imaging.ImageFormat.MemoryBmp;
            else if (format == ImageFormat.Png)
                return System.Drawing.Imaging.ImageFormat.Png;
            else if (format == ImageFormat.Tiff)
                return System.Drawing.Imaging.ImageFormat.Tiff;
            else if (format == ImageFormat.Wmf)
                return System.Drawing.Imaging.ImageFormat.Wmf;

            return System.Drawing.Imaging.ImageFormat.Jpeg;
        }

        /// <summary>
        /// The imageFormat argument is used only when System.Drawing is unavailable; otherwise the
        /// format detected by CreateBitmap overrides it.
        /// </summary>
        public static ExcelImage FromBitmapStream(ImageFormat imageFormat, Stream stream)
        {
            if (!Utilities.IsSystemDrawingAvailable)
                return FromStream(imageFormat, stream);

            System.Drawing.Imaging.ImageFormat fmt;
            Bitmap bmp = Utilities.CreateBitmap(stream, out fmt);

            ExcelImage image = new ExcelImage(bmp);
            image.RawFormat = ExcelImage.FromNativeFormat(fmt);
            return image;
        }

        /// <summary>
        /// As in FromBitmapStream, the passed format matters only without System.Drawing. In that
        /// case Width and Height stay 0 because no decoding takes place.
        /// </summary>
        public static ExcelImage FromStream(ImageFormat imageFormat, Stream stream)
        {
            if (!Utilities.IsSystemDrawingAvailable)
                return new ExcelImage(imageFormat, stream);

            Image img = System.Drawing.Image.FromStream(stream);

            ExcelImage image = new ExcelImage(img);
            image.Width = img.Width;
            image.Height = img.Height;
            image.RawFormat = ExcelImage.FromNativeFormat(img.RawFormat);

            return image;
        }

        public ExcelImage ToImage(ImageFormat preferredFormat)
        {
            var fmt = preferredFormat;



            var convert = RawFormat;

            return this;
        }

        /// <summary>
        /// A native Bitmap is used first. Otherwise only BMP bytes are decoded, and every other
        /// case returns null with both sizes 0.
        /// </summary>
        internal byte[] ToRGBPixelArray(out ushort width, out ushort height)
        {
            if (_publicImage is Bitmap)
            {
                int nativeWidth, nativeHeight;
                byte[] pixels = Utilities.NativeImageToRGBPixelArray((Bitmap)_publicImage, out nativeWidth, out nativeHeight);
                width = (ushort)nativeWidth;
                height = (ushort)nativeHeight;
                return pixels;
            }
            else if (IsBmp)
            {
                int decodedWidth, decodedHeight;
                byte[] rgbValues = Utilities.ImageBytesToRGBPixelArray(this.ImageData, out decodedWidth, out decodedHeight);
                width = (ushort)decodedWidth;
                height = (ushort)decodedHeight;

                if (rgbValues != null)
                {
                    // When a stored size is known, it replaces the size from the pixel decode. Values above
                    // 65535 wrap, so a width of 70000 becomes 4464.
                    if (Width != 0 && Height != 0)
                    {
                        width = (ushort)Width;
                        height = (ushort)Height;
                    }

                    return rgbValues;
                }
            }

            width = 0;
            height = 0;
            return null;
        }

        /// <summary>
        /// Without System.Drawing the pixels are wrapped as BMP bytes and the given size is stored.
        /// Otherwise a native image is built and its own size is used.
        /// </summary>
        internal static ExcelImage FromRGBPixelArray(byte[] rgbValues, ushort width, ushort height)
        {
            if (!Utilities.IsSystemDrawingAvailable)
            {
                byte[] bmpData = Utilities.ImageBytesFromRGBPixelArray(rgbValues, width, height);
                return new ExcelImage(ImageFormat.Bmp, new MemoryStream(bmpData), width, height);
            }

            return new ExcelImage((Image)Utilities.NativeImageFromRGBPixelArray(rgbValues, width, height));
        }

        /// <summary>
        /// Does not call GetPublicImage, so it returns null when no native image has been created
        /// yet or when that image is not a Bitmap.
        /// </summary>
        public Bitmap ToBitmap()
        {
            return this._publicImage as Bitmap;
        }

        /// <summary>
        /// Two images with the same size and format are equal if they share the same native Image
        /// instance or have byte-for-byte identical ImageData. An instance holding only a native
        /// image never equals one holding only bytes.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == this)
                return true;

            ExcelImage image = obj as ExcelImage;

            if (image != null && image.Width == this.Width && image.Height == this.Height && image.RawFormat == this.RawFormat)
            {
                if (image._publicImage != null && _publicImage != null && (image._publicImage == this._publicImage))
                    return true;
                else if (image.ImageData != null && ImageData != null && image.ImageData.Length == this.ImageData.Length)
                {
                    byte[] myData = this.ImageData;
                    byte[] otherData = image.ImageData;
                    bool isSame = true;

                    for (int i = 0; i < myData.Length; i++)
                    {
                        if (myData[i] != otherData[i])
                        {
                            isSame = false;
                            break;
                        }
                    }

                    if (isSame)
                        return true;
                }
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Only size and format are mixed, which keeps it consistent with Equals. For example,
            // height 10 and width 20 give 10 | 5120 = 5130 before the format hash is ORed in at
            // bit 16.
            return this.Height.GetHashCode() | this.Width.GetHashCode() << 8 | this.RawFormat.GetHashCode() << 16;
        }

        public void Save(Stream stream, ImageFormat preferredFormat)
        {
            if (_publicImage != null)
            {
                // Metafiles asked for as EMF or WMF are first written as they are. If that fails,
                // encoding continues below as PNG.
                if (_publicImage is System.Drawing.Imaging.Metafile metafile)
                {
                    if (ImageFormat.Emf.Equals(preferredFormat) || ImageFormat.Wmf.Equals(preferredFormat))
                    {
                        var mf = (System.Drawing.Imaging.Metafile)_publicImage;

                        // If we can successfully save the emf image as is, return otherwise
                        // we will convert it below to a png.
                        if (Serialization.BIFF8.EscherRecords.BLIP.TrySaveEmfFile(mf, stream))
                        {
                            stream.Flush();
                            return;
                        }

                        preferredFormat = ImageFormat.Png;
                    }
                }

                var nativeFormat = ToNativeFormat(preferredFormat);

                // When no encoder matches the format, the image is saved with the plain format
                // overload and no quality parameter.
                var imgEncoder = Utilities.GetEncoderInfo(nativeFormat);

                if (imgEncoder != null)
                {
                    // Create an Encoder object based on the GUID
                    // for the Quality parameter category.
                    System.Drawing.Imaging.Encoder myEncoder =
                        System.Drawing.Imaging.Encoder.Quality;

                    // Create an EncoderParameters object.
                    // An EncoderParameters object has an array of EncoderParameter
                    // objects. In this case, there is only one
                    // EncoderParameter object in the array.
                    EncoderParameters myEncoderParameters = new EncoderParameters(1);

                    // Save the image with the highest quality level.
                    EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, 100L);
                    myEncoderParameters.Param[0] = myEncoderParameter;
                    _publicImage.Save(stream, imgEncoder, myEncoderParameters);
                    stream.Flush();
                }
                else
                {
                    _publicImage.Save(stream, nativeFormat);
                }
            }
            else
            {
                // Without a native image the stored bytes are written. Only compressed EMF or WMF
                // data is decompressed, and other compressed formats are written unchanged.
                if (IsCompressed)
                {
                    if (IsEmf || IsWmf)
                    {
                        byte[] data = Utilities.ImageDataFromEmfData(IsCompressed, ImageData);

                        if (data == null)
                            data = ImageData;
                        else if ((data.Length - ImageData.Length) < 50000)
                        {
                            IsCompressed = false;
                            ImageData = data;
                        }

                        stream.Write(data, 0, data.Length);
                        return;
                    }
                }

                stream.Write(ImageData, 0, ImageData.Length);
            }
        }
    }
}
