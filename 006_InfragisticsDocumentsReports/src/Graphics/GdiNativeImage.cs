/*
 * Wraps a GDI+ Image and turns its pixels into packed 3-byte RGB data plus an optional mask of one
 * alpha byte per pixel. GetRgbData passes the image, the alpha array and the transparency map
 * color to GetData, which tries a LockBits path and falls back to per-pixel GetPixel when that
 * throws SecurityException. Pixels with zero alpha are replaced by the map color, or by white when
 * none is set. The alpha array is allocated lazily but filled only as a side effect of GetData, so
 * it holds zeros until GetRgbData has run.
 */
using Infragistics.Documents.Reports.Utils;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;

namespace Infragistics.Documents.Reports.Graphics
{
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    internal class GdiNativeImage : INativeImage
    {
        internal readonly System.Drawing.Image Image;
        internal readonly Color TransparentMapColor;

        /// <summary>
        /// Holds one byte per pixel, indexed row * width + col.
        /// </summary>
        private byte[] _alphaChannel;
        private bool _enablePixelTransparency;

        /// <summary>
        /// Leaves TransparentMapColor null, so fully transparent pixels are written white.
        /// </summary>
        internal GdiNativeImage(System.Drawing.Image image, bool enablePixelTransparency)
        {
            Image = image;
            _enablePixelTransparency = enablePixelTransparency;
        }

        /// <summary>
        /// Leaves pixel transparency off, so AlphaChannel stays null and transparent pixels take
        /// the map color.
        /// </summary>
        internal GdiNativeImage(System.Drawing.Image image, Color transparentMapColor)
        {
            Image = image;
            TransparentMapColor = transparentMapColor;
        }

        public byte[] AlphaChannel
        {
            get
            {
                // The array is allocated once, and only when pixel transparency is enabled;
                // GetAlphaChannelData returns an empty array of the right size, which GetData
                // fills later.
                if (_enablePixelTransparency && _alphaChannel == null)
                {
                    _alphaChannel = GetAlphaChannelData(Image);
                }

                return _alphaChannel;
            }
        }

        public int Height
        {
            get
            {
                return Image.Height;
            }
        }

        public int Width
        {
            get
            {
                return Image.Width;
            }
        }

        public byte[] GetRgbData()
        {
            return GetData(Image, AlphaChannel, TransparentMapColor);
        }

        public INativeBitmap ToBitmap()
        {
            // A GdiNativeBitmap is already a bitmap, so it is returned as it is rather than
            // copied.
            if (this is INativeBitmap)
            {
                return (INativeBitmap)(object)this;
            }

            // Any image that is not a Bitmap, such as a metafile, is drawn into a new Bitmap of
            // the same size.
            Bitmap gdiBmp = Image as Bitmap ?? new Bitmap(Image);
            return new GdiNativeBitmap(gdiBmp, _enablePixelTransparency);
        }

        internal static byte[] GetAlphaChannelData(System.Drawing.Image image)
        {
            return new byte[image.Width * image.Height];
        }

        [SecuritySafeCritical]
        internal static byte[] GetData(System.Drawing.Image image, byte[] alphaChannel = null, Color transparentMapColor = null)
        {
            try
            {
                return GetDataInterop(image, alphaChannel, transparentMapColor);
            }
            catch (SecurityException)
            {
                return GetDataSafe(image, alphaChannel, transparentMapColor);
            }
        }

        [SecurityCritical]
        private static byte[] GetDataInterop(System.Drawing.Image image, byte[] alphaChannel, Color transparentMapColor)
        {
            // Copying into a new Bitmap lets LockBits request 32bpp ARGB whatever the source
            // format is; the copy is disposed at the end.
            Bitmap bmp = new Bitmap(image);
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height);

            var bmpData = bmp.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            IntPtr scanPtr = bmpData.Scan0;
            byte[] buffer = new byte[bmpData.Stride * bmpData.Height];

            Marshal.Copy(scanPtr, buffer, 0, buffer.Length);

            byte[] rgb = new byte[bmpData.Width * bmpData.Height * 3];

            for (int nRow = 0; nRow < bmp.Height; nRow++)
            {
                int nStrideOffset = bmpData.Stride * nRow;

                for (int col = 0; col < bmpData.Width; col++)
                {
                    // For these 32bpp rows, stride * 0.75 gives the row's start in the RGB array.
                    // For example, width 10 gives stride 40, and row 2 starts at 80 * 0.75 = 60.
                    int rgbOffset = (int)((nStrideOffset * 0.75) + col * 3);
                    int bufferOffset = col * 4 + nStrideOffset;

                    // GDI+ stores 32bpp pixels as B, G, R, A, so byte 3 is alpha.
                    byte alpha = buffer[bufferOffset + 3];

                    if (alphaChannel != null)
                    {
                        alphaChannel[nRow * bmp.Width + col] = alpha;
                    }

                    if (alpha == 0)
                    {
                        if (transparentMapColor != null)
                        {
                            rgb[rgbOffset] = transparentMapColor.R;
                            rgb[rgbOffset + 1] = transparentMapColor.G;
                            rgb[rgbOffset + 2] = transparentMapColor.B;
                        }
                        else
                        {
                            // whiten it, PDF viewers don't know about transparency
                            rgb[rgbOffset] = 255;
                            rgb[rgbOffset + 1] = 255;
                            rgb[rgbOffset + 2] = 255;
                        }
                    }
                    else
                    {
                        // Blue and red change places because the source is BGRA and the output is
                        // RGB.
                        rgb[rgbOffset + 2] = buffer[bufferOffset];
                        rgb[rgbOffset + 1] = buffer[bufferOffset + 1];
                        rgb[rgbOffset] = buffer[bufferOffset + 2];
                    }

                    // With an alpha array, every channel is scaled by alpha/255, so 200 at alpha
                    // 128 becomes 25600 / 255 = 100. At alpha 0 this also turns the mapped or
                    // white color into 0, 0, 0.
                    if (alphaChannel != null)
                    {
                        // premultiplied alpha
                        rgb[rgbOffset] = (byte)(rgb[rgbOffset] * alpha / 0xFF);
                        rgb[rgbOffset + 1] = (byte)(rgb[rgbOffset + 1] * alpha / 0xFF);
                        rgb[rgbOffset + 2] = (byte)(rgb[rgbOffset + 2] * alpha / 0xFF);
                    }
                }
            }

            bmp.UnlockBits(bmpData);
            bmp.Dispose();

            return rgb;
        }

        /// <summary>
        /// Builds the same layout with GetPixel, which returns channels already in R, G, B order;
        /// here the mapped or white color for alpha 0 is written unscaled.
        /// </summary>
        private static byte[] GetDataSafe(System.Drawing.Image image, byte[] alphaChannel, Color transparentMapColor)
        {
            Bitmap bmp = new Bitmap(image);
            byte[] rgb = new byte[bmp.Width * bmp.Height * 3];

            for (int row = 0; row < bmp.Height; row++)
            {
                // rgbOffset is reset at the start of each row and then moves three bytes per pixel
                // through the post-increments.
                int rgbOffset = row * bmp.Width * 3;
                for (int col = 0; col < bmp.Width; col++)
                {
                    System.Drawing.Color color = bmp.GetPixel(col, row);

                    if (alphaChannel != null)
                    {
                        alphaChannel[row * bmp.Width + col] = color.A;
                    }

                    if (color.A == 0)
                    {
                        if (transparentMapColor != null)
                        {
                            rgb[rgbOffset++] = transparentMapColor.R;
                            rgb[rgbOffset++] = transparentMapColor.G;
                            rgb[rgbOffset++] = transparentMapColor.B;
                        }
                        else
                        {
                            // whiten it, PDF viewers don't know about transparency
                            rgb[rgbOffset++] = 255;
                            rgb[rgbOffset++] = 255;
                            rgb[rgbOffset++] = 255;
                        }
                    }
                    else
                        if (alphaChannel != null)
                        {
                            rgb[rgbOffset++] = (byte)(color.R * color.A / 0xFF);
                            rgb[rgbOffset++] = (byte)(color.G * color.A / 0xFF);
                            rgb[rgbOffset++] = (byte)(color.B * color.A / 0xFF);
                        }
                        else
                        {
                            rgb[rgbOffset++] = color.R;
                            rgb[rgbOffset++] = color.G;
                            rgb[rgbOffset++] = color.B;
                        }
                }
            }

            return rgb;
        }
    }
}
