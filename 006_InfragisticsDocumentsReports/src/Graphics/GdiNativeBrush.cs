/*
 * Holds a GDI+ Brush behind the INativeBrush interface and adds no behaviour of its own.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Infragistics.Documents.Reports.Graphics
{
    internal class GdiNativeBrush : INativeBrush
    {
        internal readonly System.Drawing.Brush Brush;

        internal GdiNativeBrush(System.Drawing.Brush brush)
        {
            Brush = brush;
        }
    }
}
