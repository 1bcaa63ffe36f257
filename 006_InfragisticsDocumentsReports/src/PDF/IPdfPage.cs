using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// A page of a PDF document; its size is fixed once the page exists.
	/// </summary>
	public interface IPdfPage
	{
		float Width { get; }

		float Height { get; }

		IPdfGraphics Graphics { get; }

		/// <summary>
		/// The thumbnail image is stored with the page as its preview.
		/// </summary>
		void AttachThumbnail(Infragistics.Documents.Reports.Graphics.Image image);
	}
}
