/*
 * A value that blocks a worksheet region. It can be removed from that region and raises the
 * exceptions that match each conflict.
 */
namespace Infragistics.Documents.Excel
{
	internal interface IRegionBlockingValue
	{
		void RemoveFromRegion();
		void ThrowBlockingException();
		void ThrowExceptionWhenMergedCellsInRegion();
		void ThrowExceptionWhenTableInRegion();

		WorksheetRegion BlockedRegion { get; }

	}
}
