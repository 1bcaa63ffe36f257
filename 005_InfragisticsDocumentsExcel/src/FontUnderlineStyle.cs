namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Enumeration used for specifying the font underline style properties
	/// </summary>
	public enum FontUnderlineStyle
	{
		/// <summary>
		/// When assigned to <see cref="CellFormat.FontUnderlineStyle"/> the style is resolved.
		/// When assigned to <see cref="WorkbookFontDefaults.UnderlineStyle"/> the system default is represented.
		/// </summary>
		Default = -1,

		/// <summary>
		/// None explicitly means no underline, which is distinct from Default (-1) meaning unset.
		/// The accounting styles jump to 0x21 and 0x22, so the values are not contiguous.
		/// </summary>
		None = 0,

		/// <summary>
		/// Corresponds to Excel's schema attribute "u" with the enumerated value "single"
		/// </summary>
		Single = 1,

		/// <summary>
		/// Corresponds to Excel's schema attribute "u" with the enumerated value "double"
		/// </summary>
		Double = 2,

		/// <summary>
		/// Corresponds to Excel's schema attribute "u" with the enumerated value "singleAccounting"
		/// </summary>
		SingleAccounting = 0x21,

		/// <summary>
		/// Corresponds to Excel's schema attribute "u" with the enumerated value "doubleAccounting"
		/// </summary>
		DoubleAccounting = 0x22,
	}
}
