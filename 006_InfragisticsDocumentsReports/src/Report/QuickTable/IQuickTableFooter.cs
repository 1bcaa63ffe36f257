/*
 * A quick table footer; AddCell with no argument, a string or an Image returns a container, text
 * or image cell.
 */
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.QuickTable
{
	using Image = Infragistics.Documents.Reports.Graphics.Image;
    public interface IQuickTableFooter
    {
        bool Repeat { get; set; }
        Height Height { get; set; }
        IContainerCell AddCell();
        ITextCell AddCell(string text);
        IImageCell AddCell(Image image);
    }
}
