namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Owner notified when a formatted string's text or formatting changes. It also supplies the
    /// font defaults used to resolve runs.
    /// </summary>
    internal interface IFormattedStringOwner : ISheetProvider
    {
		void OnUnformattedStringChanged(FormattedString sender);
		void OnFormattingChanged();
		IWorkbookFontDefaultsResolver GetFontDefaultsResolver();

		/// <summary>
		/// Tells whether default values are allowed for this owner.
		/// </summary>
		bool AllowDefaultValues { get; }

		/// <summary>
		/// Returns the default font used for the item -- this serves the following functions:
		/// 1) represents the default font for a font script element
		/// 2) the font to use for preventing certain runs of text that specify the same property as the default font
		/// </summary>
		IWorkbookFont GetDefaultFont();
    }
}
