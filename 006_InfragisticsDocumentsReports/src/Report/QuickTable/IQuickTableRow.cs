/*
 * A quick table row from IQuickTable.AddRow: AddCell() yields an IContainerCell, AddCell(string)
 * an ITextCell and AddCell(Image) an IImageCell. Parent returns the IQuickTable.
 */
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.QuickTable
{
	using Image = Infragistics.Documents.Reports.Graphics.Image;
    public interface IQuickTableRow
    {
        Height Height { get; set; }
        bool KeepSolid { get; set; }
        bool KeepWithNext { get; set; }
        IContainerCell AddCell();
        ITextCell AddCell(string text);
        IImageCell AddCell(Image image);
        IQuickTable Parent { get; }
    }
}
