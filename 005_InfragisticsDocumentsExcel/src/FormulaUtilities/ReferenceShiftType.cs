namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// How references of formulas follow cells that are shifted.
	/// </summary>
	internal enum ReferenceShiftType
	{
		/// <summary>References keep pointing at the same cells, wherever they move.</summary>
		MaintainReference,
	}
}
