namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Enumeration used for specifying the font subscript/superscript style properties
	/// </summary>
	public enum FontSuperscriptSubscriptStyle
	{
		/// <summary>
		/// When assigned to <see cref="CellFormat.FontSuperscriptSubscriptStyle"/> the style is resolved.
		/// When assigned to <see cref="WorkbookFontDefaults.Superscript"/> it represents the system default.
		/// </summary>
		Default = -1,

		/// <summary>
		/// None explicitly means no vertical alignment, which is distinct from Default (-1) meaning
		/// unset.
		/// </summary>
		None = 0,

		/// <summary>
		/// Corresponds to Excel's schema attribute "vertAlign" with the enumerated value "superscript"
		/// </summary>
		Superscript = 1,

		/// <summary>
		/// Corresponds to Excel's schema attribute "vertAlign" with the enumerated value "subscript"
		/// </summary>
		Subscript = 2,
	}
}
