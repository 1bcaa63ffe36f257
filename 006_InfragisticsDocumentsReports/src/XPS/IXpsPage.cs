/*
 * Describes one XPS page: its read-only width and height, its IXpsGraphics, and a method that
 * attaches a thumbnail image.
 */
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.XPS
{
	public interface IXpsPage
	{

		float Width { get; }
		float Height { get; }

		IXpsGraphics Graphics { get; }

		void AttachThumbnail(Infragistics.Documents.Reports.Graphics.Image image);
	}
}
