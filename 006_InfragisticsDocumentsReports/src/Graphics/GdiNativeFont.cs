/*
 * Builds a GDI+ font from the library's Font and exposes its size and vertical metrics in points.
 * When the source font carries embedded font bytes, they are copied into unmanaged memory and
 * loaded through a private font collection; otherwise the font is looked up by name. Ascent,
 * descent and height are computed once in the constructor from the family's design units. The
 * finalizer releases the collection and the unmanaged memory, which must outlive the GDI+ font.
 */
using Infragistics.Documents.Reports.Utils;
using System.Runtime.InteropServices;
using System.Security;
using GdiFont = System.Drawing.Font;
using GdiPrivateFontCollection = System.Drawing.Text.PrivateFontCollection;

namespace Infragistics.Documents.Reports.Graphics
{
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    internal class GdiNativeFont : INativeFont
    {
        private float _ascent, _descent, _height, _size;

        private GdiPrivateFontCollection _pfc;

        private System.IntPtr _fontPtr;

        public readonly System.Drawing.Font Font;

        public GdiNativeFont(System.Drawing.Font font, GdiPrivateFontCollection pfc = null)
        {
            this.Font = font;
            _pfc = pfc;

            _size = font.SizeInPoints;

            int cellAscent = font.FontFamily.GetCellAscent(font.Style);
            int cellDescent = font.FontFamily.GetCellDescent(font.Style);
            int cellHeight = cellAscent + cellDescent;
            int emHeight = font.FontFamily.GetEmHeight(font.Style);

            // Design units are scaled to points by size / em height. For example, size 10, cell
            // ascent 1600, descent 400 and em 2000 give ascent 8, descent 2 and height 10.
            _ascent = _size * cellAscent / emHeight;
            _descent = _size * cellDescent / emHeight;
            _height = _size * cellHeight / emHeight;
        }

        ~GdiNativeFont()
        {
            // Only a font loaded from embedded data has a pointer here, and the collection is
            // disposed before the memory it was loaded from is freed.
            if (_fontPtr != System.IntPtr.Zero)
            {
                _pfc?.Dispose();
                MarshalProxy.FreeHGlobal(_fontPtr);
                _fontPtr = System.IntPtr.Zero;
            }
        }

        public float Ascent
        {
            get
            {
                return _ascent;
            }
        }

        public float Descent
        {
            get
            {
                return _descent;
            }
        }

        public float Height
        {
            get
            {
                return _height;
            }
        }

        public bool Italic { get { return Font.Italic; } }

        public float SizeInPoints
        {
            get
            {
                return _size;
            }
        }

        /// <summary>
        /// Tries the interop path first; if that throws SecurityException, the font is rebuilt from
        /// its name, size and style alone, and any embedded font data is dropped.
        /// </summary>
        [SecuritySafeCritical]
        public static GdiNativeFont FromFont(Font font)
        {
            try
            {
                return ToNativeUnsafe(font);
            }
            catch (SecurityException)
            {
                System.Drawing.FontStyle style = default;

                if ((font.Style & FontStyle.Bold) == FontStyle.Bold)
                {
                    style |= System.Drawing.FontStyle.Bold;
                }
                if ((font.Style & FontStyle.Italic) == FontStyle.Italic)
                {
                    style |= System.Drawing.FontStyle.Italic;
                }

                GdiFont nativeFont = new GdiFont(font.Name, font.Size, style);
                return new GdiNativeFont(nativeFont, null);
            }
        }

        [SecurityCritical]
        private static GdiNativeFont ToNativeUnsafe(Font publicFont)
        {
            // Only the Bold and Italic flags are carried over to the GDI+ style.
            System.Drawing.FontStyle style = default;

            if ((publicFont.Style & FontStyle.Bold) == FontStyle.Bold)
            {
                style |= System.Drawing.FontStyle.Bold;
            }
            if ((publicFont.Style & FontStyle.Italic) == FontStyle.Italic)
            {
                style |= System.Drawing.FontStyle.Italic;
            }

            GdiFont nativeFont;
            float size = publicFont.Size;

            byte[] data = publicFont.Data;
            GdiPrivateFontCollection pfc = null;
            System.IntPtr fontPtr = System.IntPtr.Zero;
            if (data != null)
            {
                int dataLength = data.Length;
                // Marshal.SizeOf(byte) is 1, so this allocates exactly dataLength bytes.
                fontPtr = MarshalProxy.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * dataLength);

                Marshal.Copy(data, 0, fontPtr, dataLength);

                pfc = new GdiPrivateFontCollection();
                pfc.AddMemoryFont(fontPtr, dataLength);

                // The memory must stay valid while the collection is in use; the collection and
                // the memory are kept alive in the wrapper alongside the font and released when
                // the wrapper is finalized.

                nativeFont = new GdiFont(pfc.Families[0], size, style);
            }
            else
            {
                nativeFont = new GdiFont(publicFont.Name, size, style);
            }

            var result = new GdiNativeFont(nativeFont, pfc);
            // The pointer is set after construction so the finalizer knows there is memory to
            // free; it stays zero for fonts looked up by name.
            result._fontPtr = fontPtr;
            return result;
        }
    }
}
