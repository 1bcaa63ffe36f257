/*
 * Callbacks a tree node's owner answers to recalculate height and check the balance of a child.
 */
namespace Infragistics.Documents.Excel
{
	internal interface IBinaryTreeNodeOwner<T> where T : class
	{
		bool RecalculateHeight();
		bool VerifyBalanceOfChild(LoadOnDemandTree<T>.BinaryTreeNode node);
	}
}
