using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The result of looking an item up in a <see cref="LoadOnDemandTree{T}"/>.
	/// </summary>
	internal enum FindState
	{
		NotFound,
		NodeFound,
		ValueFound,
	}

	/// <summary>
	/// Holds the items of a very long sparse list (rows or columns of a worksheet): only the items
	/// that were asked for exist, created through the owner, in nodes of
	/// <see cref="NodeSize"/> consecutive indexes kept in index order.
	/// </summary>
	internal class LoadOnDemandTree<T> where T : class
	{
		internal const int NodeSize = 32;

		protected readonly ILoadOnDemandTreeOwner<T> owner;
		protected readonly int maxCount;
		protected BinaryTreeNode head;
		private readonly SortedList<int, BinaryTreeNode> nodes = new SortedList<int, BinaryTreeNode>();

		public LoadOnDemandTree(ILoadOnDemandTreeOwner<T> owner, int maxCount)
		{
			this.owner = owner;
			this.maxCount = maxCount;
		}

		public int ConvertItemIndexToTreeIndex(int itemIndex)
		{
			return itemIndex / NodeSize;
		}

		// The item at the index, created through the owner when create is true.
		public T GetItem(int index, bool create)
		{
			BinaryTreeNode node;
			if (!this.nodes.TryGetValue(this.ConvertItemIndexToTreeIndex(index), out node))
			{
				if (!create)
					return null;
				node = this.AddNode(this.ConvertItemIndexToTreeIndex(index));
			}

			T item = node.Values[index % NodeSize];
			if (item == null && create)
			{
				item = this.owner.CreateValue(index);
				node.Values[index % NodeSize] = item;
			}
			return item;
		}

		// The items that exist in the range, in index order (or backwards).
		public IEnumerable<T> GetItemsInRange(int startIndex, int endIndex, bool forwards)
		{
			if (startIndex > endIndex)
				yield break;

			IList<int> keys = this.nodes.Keys;
			int firstNode = this.ConvertItemIndexToTreeIndex(startIndex);
			int lastNode = this.ConvertItemIndexToTreeIndex(endIndex);

			List<BinaryTreeNode> inRange = new List<BinaryTreeNode>();
			foreach (int key in keys)
			{
				if (key >= firstNode && key <= lastNode)
					inRange.Add(this.nodes[key]);
			}

			if (!forwards)
				inRange.Reverse();

			foreach (BinaryTreeNode node in inRange)
			{
				int baseIndex = node.TreeIndex * NodeSize;
				for (int i = 0; i < NodeSize; i++)
				{
					int offset = forwards ? i : NodeSize - 1 - i;
					int index = baseIndex + offset;
					if (index < startIndex || index > endIndex)
						continue;

					T item = node.Values[offset];
					if (item != null)
						yield return item;
				}
			}
		}

		public IEnumerable<BinaryTreeNode> GetNodesEnumerator()
		{
			return new List<BinaryTreeNode>(this.nodes.Values);
		}

		public void Remove(int index)
		{
			BinaryTreeNode node;
			if (this.nodes.TryGetValue(this.ConvertItemIndexToTreeIndex(index), out node))
				node.Values[index % NodeSize] = null;
		}

		// Moves the items of startIndex..endIndex by the amount; items moved past the ends, or
		// overwritten, are dropped and returned.
		public List<T> Shift(int startIndex, int endIndex, int amount)
		{
			List<T> moved = new List<T>(this.GetItemsInRange(startIndex, endIndex, true));
			List<T> dropped = new List<T>();

			foreach (T item in moved)
				this.Remove(this.owner.GetItemIndex(item));

			foreach (T item in moved)
			{
				int newIndex = this.owner.GetItemIndex(item) + amount;
				if (newIndex < 0 || this.maxCount <= newIndex)
				{
					dropped.Add(item);
					continue;
				}

				T existing = this.GetItem(newIndex, false);
				if (existing != null)
					dropped.Add(existing);

				BinaryTreeNode node;
				int treeIndex = this.ConvertItemIndexToTreeIndex(newIndex);
				if (!this.nodes.TryGetValue(treeIndex, out node))
					node = this.AddNode(treeIndex);
				node.Values[newIndex % NodeSize] = item;
				this.owner.InitializeItemIndex(item, newIndex, true);
			}

			return dropped;
		}

		// Rows and columns get nodes that cache their extents.
		protected virtual BinaryTreeNode CreateNode(int treeIndex)
		{
			if (typeof(RowColumnBase).IsAssignableFrom(typeof(T)))
				return (BinaryTreeNode)Activator.CreateInstance(typeof(RowColumnBinaryTreeNode<>).MakeGenericType(typeof(T)), treeIndex);

			return new BinaryTreeNode(treeIndex);
		}

		private BinaryTreeNode AddNode(int treeIndex)
		{
			BinaryTreeNode node = this.CreateNode(treeIndex);
			this.nodes.Add(treeIndex, node);
			this.head = this.nodes.Values[0];
			return node;
		}

		/// <summary>
		/// The items of <see cref="NodeSize"/> consecutive indexes.
		/// </summary>
		internal class BinaryTreeNode
		{
			public readonly int TreeIndex;
			public readonly T[] Values = new T[NodeSize];

			public BinaryTreeNode(int treeIndex)
			{
				this.TreeIndex = treeIndex;
			}

			// The node of the tree index, added when addNode is true; state tells whether the
			// item of the index exists.
			public BinaryTreeNode FindOrAdd(int index, int treeIndex, bool addNode, bool addValue, LoadOnDemandTree<T> tree, out FindState state)
			{
				BinaryTreeNode node;
				if (!tree.nodes.TryGetValue(treeIndex, out node))
				{
					if (!addNode)
					{
						state = FindState.NotFound;
						return null;
					}
					node = tree.AddNode(treeIndex);
				}

				if (addValue)
					tree.GetItem(index, true);

				state = node.Values[index % NodeSize] != null ? FindState.ValueFound : FindState.NodeFound;
				return node;
			}
		}
	}
}
