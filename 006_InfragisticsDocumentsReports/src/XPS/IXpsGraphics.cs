/*
 * Extends IGraphics with a read-only Page of type IXpsPage, which in turn exposes its Graphics.
 */
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.XPS
{
	public interface IXpsGraphics : IGraphics
	{
		IXpsPage Page { get; }
    }
}
