/*
 * The owner of a load-on-demand tree. It creates items by index, maps items to their indexes and
 * reports whether an item is still valid.
 */
namespace Infragistics.Documents.Excel
{
	internal interface ILoadOnDemandTreeOwner<T> where T : class
	{
		T CreateValue(int index);
		int GetItemIndex(T item);
		void InitializeItemIndex(T item, int index, bool applyingChangesToTree);
		bool IsItemStillValid(T item);
	}
}
