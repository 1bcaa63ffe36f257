/*
 * An owner of formatted text, told when its formatting or its unformatted string changes.
 */
namespace Infragistics.Documents.Excel
{
	internal interface IFormattedTextOwner : ISheetProvider
	{
		void OnFormattingChanged(FormattedText sender);
		void OnUnformattedStringChanged(FormattedText sender);
	}
}
