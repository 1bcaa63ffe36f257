/*
 * Wraps a GDI+ Bitmap as a native bitmap. Pixel reads and writes go straight to the Bitmap as
 * packed ARGB integers, and the bitmap can be written to a stream as JPEG at a given quality or as
 * PNG. The base class receives the same object, so image-level members and these pixel members
 * share one Bitmap.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Infragistics.Documents.Reports.Graphics
{
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    internal class GdiNativeBitmap : GdiNativeImage, INativeBitmap
    {
        internal readonly Bitmap Bitmap;

        internal GdiNativeBitmap(Bitmap image, bool enablePixelTransparency)
            : base(image, enablePixelTransparency)
        {
            Bitmap = image;
        }

        public int GetPixel(int x, int y)
        {
            var c = Bitmap.GetPixel(x, y);
            return c.ToArgb();
        }

        public void SetPixel(int x, int y, int argb)
        {
            Bitmap.SetPixel(x, y, System.Drawing.Color.FromArgb(argb));
        }

        public void SaveAsJpeg(System.IO.Stream stream, int quality)
        {
            // The JPEG codec is looked up by MIME type, and a single Quality parameter passes the
            // requested level to the encoder.
            var encoder = Infragistics.Documents.Reports.Graphics.Image.GetEncoderInfo("image/jpeg");
            var enc = System.Drawing.Imaging.Encoder.Quality;
            var eparams = new EncoderParameters(1);
            var epar = new EncoderParameter(enc, (long)quality);
            eparams.Param[0] = epar;

            Bitmap.Save(stream, encoder, eparams);
        }

        public void SaveAsPng(System.IO.Stream stream, Color transparentColor)
        {
            if (transparentColor != null)
            {
                // MakeTransparent changes the wrapped Bitmap itself, so the color stays
                // transparent in later reads and saves, not only in this PNG.
                Bitmap.MakeTransparent(GdiUtilities.ToNative(transparentColor));
            }

            Bitmap.Save(stream, ImageFormat.Png);
        }

    }
}
