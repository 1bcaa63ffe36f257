/*
 * Extension methods that convert the library's ColorBlend and Color into their System.Drawing
 * equivalents.
 */
using System.Drawing;
using GdiColorBlend = System.Drawing.Drawing2D.ColorBlend;

namespace Infragistics.Documents.Reports.Graphics
{
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    internal static class GdiUtilities
    {
        internal static System.Drawing.Drawing2D.ColorBlend ToNative(this ColorBlend cb)
        {
            int count = cb.Count;
            GdiColorBlend nativeCb = new GdiColorBlend(count);

            // Colors and positions are copied in pairs, so the GDI+ blend has the same count and
            // order as the source.
            for (int i = 0; i < count; i++)
            {
                var item = cb[i];
                nativeCb.Colors[i] = item.Color.ToNative();
                nativeCb.Positions[i] = item.Position;
            }

            return nativeCb;
        }

        internal static System.Drawing.Color ToNative(this Color c)
        {
            // Alpha is kept, so a translucent library color stays translucent in GDI+.
            return System.Drawing.Color.FromArgb((int)c.A, (int)c.R, (int)c.G, (int)c.B);
        }
    }
}
