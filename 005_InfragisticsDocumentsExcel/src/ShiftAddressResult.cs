/*
 * Immutable outcome of shifting a cell address: whether it moved and, if it was deleted, why.
 */
using Infragistics.Documents.Excel;


namespace Infragistics.Documents.Excel

{
internal class ShiftAddressResult
{
	/// <summary>
	/// Shared instances reused for the two outcomes that involve no deletion.
	/// </summary>
	public static readonly ShiftAddressResult NoShiftResult = new ShiftAddressResult(didShift: false);

	public static readonly ShiftAddressResult DidShiftResult = new ShiftAddressResult(didShift: true);

	private CellShiftDeleteReason _deleteReason;

	private bool _didShift;

	public CellShiftDeleteReason DeleteReason => _deleteReason;

	public bool DidShift => _didShift;

	/// <summary>
	/// True for any reason other than NotDeleted, independent of DidShift.
	/// </summary>
	public bool IsDeleted => _deleteReason != CellShiftDeleteReason.NotDeleted;

	private ShiftAddressResult(bool didShift)
		: this(didShift, CellShiftDeleteReason.NotDeleted)
	{
	}

	public ShiftAddressResult(bool didShift, CellShiftDeleteReason deleteReason)
	{
		_didShift = didShift;
		_deleteReason = deleteReason;
	}
}

}
