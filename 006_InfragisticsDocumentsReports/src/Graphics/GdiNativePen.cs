/*
 * Holds a GDI+ Pen behind the INativePen interface and adds no behaviour of its own.
 */
using System.Drawing;

namespace Infragistics.Documents.Reports.Graphics
{
    internal class GdiNativePen : INativePen
    {
        internal readonly System.Drawing.Pen Pen;

        internal GdiNativePen(System.Drawing.Pen pen)
        {
            Pen = pen;
        }
    }
}
