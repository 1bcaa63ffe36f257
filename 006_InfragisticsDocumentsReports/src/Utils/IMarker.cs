/*
 * Exposes a FileBuffer; IWriter.Close returns this marker.
 */
namespace Infragistics.Documents.Reports.Utils
{
	public interface IMarker
	{
		FileBuffer FileBuffer { get; }
	}
}
