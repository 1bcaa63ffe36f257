/*
 * Implements the native graphics factory on SkiaSharp: fonts resolve to typefaces by family name
 * and bold/italic style, font bytes are read back from that typeface, and bitmaps, canvases,
 * images, pens and brushes are wrapped in Skia-backed native types. GetTypeface is shared by font
 * creation and font-data extraction, so both resolve the same typeface for a given name and style.
 * CreateGraphics needs a bitmap that is a SkiaNativeBitmap.
 */
using System;
using System.IO;
using Infragistics.Documents.Reports;
using Infragistics.Documents.Reports.TTF;
using Infragistics.Documents.Reports.Utils;
using SkiaSharp;

namespace Infragistics.Documents.Reports.Graphics
{
    internal class SkiaNativeGraphicsFactory : NativeGraphicsFactory
    {
        internal static readonly INativeGraphicsFactory Instance = new SkiaNativeGraphicsFactory();

        private static SKTypeface GetTypeface(string name, bool bold, bool italic)
        {
            // The nested conditional maps the two flags onto four styles; for example bold=true,
            // italic=false gives Bold.
            SKFontStyle skFontStyle =
                bold ? italic ? SKFontStyle.BoldItalic : SKFontStyle.Bold :
                italic ? SKFontStyle.Italic : SKFontStyle.Normal;
            return SKTypeface.FromFamilyName(name, skFontStyle);
        }

        private static MemoryStream GetFontData(string name, bool bold, bool italic)
        {
            SKTypeface tf = GetTypeface(name, bold, italic);
            if (tf != null)
            {
                // Matches a face within a font collection when its name entry at index 1 or 6
                // equals the resolved family name.
                Func<Name, bool> predicate = (tableName) =>
                {
                    if (tableName.Names[1] == tf.FamilyName ||
                        tableName.Names[6] == tf.FamilyName)
                    {
                        return true;
                    }
                    return false;
                };
                byte[] data;
                // When the typeface exposes collection table data, only the matching face is
                // extracted rather than the whole collection.
                if (tf.TryGetTableData(Defs.TagTTC, out data))
                {
                    return TTF.Font.GetTtcData(data, predicate);
                }

                int ttcIndex = 0;
                using (SKStreamAsset stream = tf.OpenStream(out ttcIndex))
                {
                    SKData skData = SKData.Create(stream);
                    data = skData.ToArray();
                    // The raw stream is also checked for the 'ttcf' header that marks a
                    // collection; a single font falls through and is returned whole.
                    if (data.Length > 4 &&
                        data[0] == 't' && data[1] == 't' && data[2] == 'c' && data[3] == 'f')
                    {
                        return TTF.Font.GetTtcData(data, predicate);
                    }
                }
                return new MemoryStream(data);
            }
            // Null is returned when no typeface resolves for the name and style.
            return null;
        }

        #region NativeGraphicsFactory Implementation

        public override INativeBitmapWriter CreateBitmapWriter(int width, int height, bool supportsAlpha)
        {
            // The bitmap is created non-opaque; supportsAlpha is handed to the writer.
            SKBitmap bmp = new SKBitmap(width, height, false);
            return new SkiaNativeBitmapWriterSafe(bmp, supportsAlpha);
        }

        public override INativeFont CreateFont(Font font)
        {
            SKTypeface tf = GetTypeface(font.Name,  font.Bold, font.Italic);
            SKFont skFont = new SKFont(tf, font.Size);
            return new SkiaNativeFont(skFont);
        }

        public override INativeGraphics CreateGraphics(INativeBitmap bitmap)
        {
            // Throws InvalidCastException if the bitmap is not a SkiaNativeBitmap.
            SKBitmap skBitmap = ((SkiaNativeBitmap)bitmap).Bitmap;
            SKCanvas skCanvas = new SKCanvas(skBitmap);
            return new SkiaGraphics(skCanvas);
        }

        public override INativeImage CreateImage(Stream stream, bool enablePixelTransparency)
        {
            // Decoding from a copy: SKBitmap.Decode(Stream) disposes the stream it reads, and the
            // callers read the same stream again.
            MemoryStream copy = new MemoryStream();
            stream.CopyTo(copy);
            SKBitmap skBitmap = SKBitmap.Decode(copy.ToArray());
            return new SkiaNativeBitmap(skBitmap, enablePixelTransparency);
        }

        public override MemoryStream GetFontData(Font font)
        {
            return GetFontData(font.Name, font.Bold, font.Italic);
        }

        public override INativePen CreatePen(Pen pen)
        {
            return new SkiaPen(pen);
        }

        protected override INativeBrush CreateNativeBrush(Brush brush)
        {
            return new SkiaBrush(brush);
        }

        protected override bool IsValidBrush(INativeBrush brush)
        {
            // Only SkiaBrush instances, as produced by CreateNativeBrush, count as valid for this
            // factory.
            return brush is SkiaBrush;
        }

        #endregion
    }
}
