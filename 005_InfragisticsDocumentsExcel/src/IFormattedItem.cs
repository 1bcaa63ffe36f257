/*
 * An item with formatted text that can find the run owner at a start index.
 */
namespace Infragistics.Documents.Excel
{
	internal interface IFormattedItem : IWorkbookProvider
	{
		object Owner { get; }
		IFormattedRunOwner GetOwnerAt(int startIndex);
		void OnFormattingChanged();
	}
}
