/*
 * A table of contents whose formatting is built up one AddLevel call at a time.
 */
namespace Infragistics.Documents.Reports.Report.TOC
{
	public interface ITOC
	{
		ILevel AddLevel();
	}
}
