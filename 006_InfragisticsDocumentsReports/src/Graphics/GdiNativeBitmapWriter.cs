/*
 * Fills a GDI+ Bitmap pixel by pixel and returns it as a GdiNativeBitmap from Close. The safe
 * writer calls Bitmap.SetPixel for each pixel. The interop writer locks the bitmap once, gathers
 * pixels in a managed buffer, and on Close copies that buffer into the locked memory and unlocks
 * the bitmap, so every SetPixel call must come before Close.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Infragistics.Documents.Reports.Graphics
{
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    internal class GdiNativeBitmapWriterSafe : INativeBitmapWriter
    {
        private bool _supportAlpha;
        private Bitmap _bmp;

        internal GdiNativeBitmapWriterSafe(Bitmap bitmap, bool supportAlpha)
        {
            _supportAlpha = supportAlpha;
            _bmp = bitmap;
        }

        public void SetPixel(int x, int y, int argb)
        {
            _bmp.SetPixel(x, y, System.Drawing.Color.FromArgb(argb));
        }

        public INativeBitmap Close()
        {
            return new GdiNativeBitmap(_bmp, _supportAlpha);
        }
    }

    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    internal class GdiNativeBitmapWriterInterop : INativeBitmapWriter
    {
        private bool _supportAlpha;
        private readonly Bitmap _bmp;
        private readonly BitmapData _bmd;
        private readonly byte[] _buffer;
        private readonly int _size;

        internal GdiNativeBitmapWriterInterop(Bitmap bitmap, bool supportAlpha)
        {
            _supportAlpha = supportAlpha;
            _bmp = bitmap;

            _size = supportAlpha ? 4 : 3;

            System.Drawing.Rectangle imageSize = new System.Drawing.Rectangle(0, 0, _bmp.Width, _bmp.Height);
            _bmd = _bmp.LockBits(imageSize, ImageLockMode.WriteOnly,
                supportAlpha ? PixelFormat.Format32bppArgb : PixelFormat.Format24bppRgb);

            var ptr = _bmd.Scan0;

            // The buffer mirrors the locked memory row by row, stride padding included, and starts
            // zeroed; Close copies all of it, so pixels never set come out as zero bytes.
            _buffer = new byte[_bmp.Height * _bmd.Stride];
        }

        public void SetPixel(int x, int y, int argb)
        {
            int offset = (y * _bmd.Stride) + (x * _size);

            // Bytes go in B, G, R order, then A when alpha is kept, as in GDI+ pixel memory. For
            // example, a 24bpp image of width 4 has stride 12, so x=2, y=1 starts at byte 18, and
            // 0xFF102030 stores 0x30, 0x20, 0x10 there.
            _buffer[offset] = (byte)(argb & 0xFF);
            _buffer[offset + 1] = (byte)((argb >> 8) & 0xFF);
            _buffer[offset + 2] = (byte)((argb >> 16) & 0xFF);

            if (_supportAlpha)
            {
                _buffer[offset + 3] = (byte)((argb >> 24) & 0xFF);
            }
        }

        public INativeBitmap Close()
        {
            var ptr = _bmd.Scan0;
            Marshal.Copy(_buffer, 0, ptr, _buffer.Length);
            _bmp.UnlockBits(_bmd);

            return new GdiNativeBitmap(_bmp, _supportAlpha);
        }
    }
}
