using System;
using System.IO;
using SkiaSharp;

namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// Images of the exports: bitmaps travel in JSON as base64 PNG data and go into the exported
    /// files as PNG.
    /// </summary>
    public class NativeDataLayerImageUtility
    {
        /// <summary>
        /// Null or empty text, or data that isn't an image, gives null.
        /// </summary>
        public static SKBitmap ConvertBase64StringToImage(string base64Image)
        {
            if (string.IsNullOrEmpty(base64Image))
            {
                return null;
            }
            return SKBitmap.Decode(Convert.FromBase64String(base64Image));
        }

        public static string GetBase64ImageData(SKBitmap image)
        {
            byte[] data = GetImageFileData(image);
            return data == null ? null : Convert.ToBase64String(data);
        }

        public static byte[] GetImageFileData(SKBitmap image)
        {
            if (image == null)
            {
                return null;
            }
            using (SKImage skImage = SKImage.FromBitmap(image))
            using (SKData data = skImage.Encode(SKEncodedImageFormat.Png, 100))
            {
                return data.ToArray();
            }
        }
    }
}
