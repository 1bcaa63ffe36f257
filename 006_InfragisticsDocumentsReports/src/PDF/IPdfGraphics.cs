using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// Drawing surface bound to a single PDF page.
	/// </summary>
	public interface IPdfGraphics : IGraphics
	{
		IPdfPage Page { get; }
	}
}
