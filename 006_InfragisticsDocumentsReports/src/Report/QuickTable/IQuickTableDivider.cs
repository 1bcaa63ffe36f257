/*
 * A quick table divider with an Inner flag and a Height; its three AddCell overloads pick the cell
 * kind by argument.
 */
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.QuickTable
{
	using Image = Infragistics.Documents.Reports.Graphics.Image;
    public interface IQuickTableDivider
    {
        bool Inner { get; set; }
        Height Height { get; set; }
        IContainerCell AddCell();
        ITextCell AddCell(string text);
        IImageCell AddCell(Image image);
    }
}
