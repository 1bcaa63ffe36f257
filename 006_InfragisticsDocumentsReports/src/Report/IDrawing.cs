/*
 * Draw callback that receives a graphics target and float x, y, width and height values.
 */
namespace Infragistics.Documents.Reports.Report {
    using Graphics;

    public interface IDrawing {
        void OnDraw(IGraphics graphics, float x, float y, float width, float height);
    }
}
