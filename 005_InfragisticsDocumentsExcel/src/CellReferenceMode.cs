namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Enumerator out used to declare reference mode A1 or R1C1
	/// </summary>
	public enum CellReferenceMode
	{
		/// <summary>
		/// A1 Reference mode (i.e. - D7)
		/// </summary>
		A1			= 0x0001,

		/// <summary>
		/// R1C1 Reference mode (i.e. - R7C4)
		/// </summary>
		R1C1		= 0x0000,
	}
}
