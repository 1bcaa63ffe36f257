namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Enumeration representing values for a settable boolean that has a default value.
	/// </summary>
	public enum ExcelDefaultableBoolean
	{
		/// <summary>
		/// Indicates that the value is not set and will use the default value instead.
		/// </summary>
		Default,

		/// <summary>
		/// Represents a 'true' value.
		/// </summary>
		True,

		/// <summary>
		/// Represents a 'false' value.
		/// </summary>
		False,
	}
}
