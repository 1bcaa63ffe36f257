/*
 * A page with read-only float Width and Height and a Draw method that takes an IGraphics target.
 */
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Projection
{
    public interface IProjectionPage
    {
        float Width { get; }
        float Height { get; }
        void Draw(IGraphics graphics);
    }
}
