

/*
 * A load-on-demand tree of row or column items that keeps its owner's worksheet and clears cached
 * extents, either on every node or only on the node holding one item index; the flag saying
 * whether only visibility changed is passed through to each node.
 */
namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The base class for the <see cref="LoadOnDemandTree&lt;T&gt;"/> objects that 
	/// are part of the WorksheetRowCollection and WorkshetColumnCollection classes. 
	/// </summary>
	/// <remarks>
	/// <para><seealso cref="LoadOnDemandTree&lt;T&gt;"/></para>
	/// </remarks>
    internal class RowColumnLoadOnDemandTree<T>: LoadOnDemandTree<T> 
        where T: RowColumnBase
	{
        protected Worksheet worksheet;

		public RowColumnLoadOnDemandTree( RowColumnCollectionBase<T> owner ): base(owner, owner.MaxCount)
		{
            this.worksheet = owner.Worksheet;
		}

		public void ResetExtentCache( bool onlyVisibilityChanged )
		{
            // Every node is reset, since any of them may hold items whose extents are cached.
            foreach (BinaryTreeNode tN in this.GetNodesEnumerator())
			{
                ((RowColumnBinaryTreeNode<T>)tN).ResetExtentCache(onlyVisibilityChanged);
			}
        }
        public void ResetExtentCache(int index, bool onlyVisibilityChanged)
        {

            // An empty tree has no nodes and so nothing to reset.
            if (this.head == null)
                return;
            FindState foundState;
            RowColumnBinaryTreeNode<T> treeNode = (RowColumnBinaryTreeNode <T>)this.head.FindOrAdd(index, this.ConvertItemIndexToTreeIndex(index), false, false, this, out foundState);
            // Only a node reported as ValueFound is reset; any other find state leaves all caches
            // as they are.
            if (foundState == FindState.ValueFound)
            {
                treeNode.ResetExtentCache(onlyVisibilityChanged);
            }
        }

	}   
}
