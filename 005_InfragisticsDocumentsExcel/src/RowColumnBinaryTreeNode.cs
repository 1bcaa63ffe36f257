namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A node of rows or columns that caches the total extent (height or width) of its items.
	/// </summary>
	internal class RowColumnBinaryTreeNode<T> : LoadOnDemandTree<T>.BinaryTreeNode where T : RowColumnBase
	{
		private int? _extent;
		private int? _visibleExtent;

		public RowColumnBinaryTreeNode(int treeIndex)
			: base(treeIndex)
		{
		}

		// Forgets the cached extents (only the one that counts hidden items when only visibility changed).
		public void ResetExtentCache(bool onlyVisibilityChanged)
		{
			_visibleExtent = null;
			if (!onlyVisibilityChanged)
				_extent = null;
		}
	}
}
