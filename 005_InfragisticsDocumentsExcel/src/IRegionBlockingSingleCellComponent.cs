/*
 * A single-cell part that reports the region-blocking value it belongs to.
 */
namespace Infragistics.Documents.Excel
{
	internal interface IRegionBlockingSingleCellComponent
	{
		IRegionBlockingValue OwningValue { get; }
	}
}
