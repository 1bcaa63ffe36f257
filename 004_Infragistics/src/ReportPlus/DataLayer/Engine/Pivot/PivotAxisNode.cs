/*
 * Holds one node of a pivot axis tree: its value, the value it sorts by, its children kept in
 * sorted order, and a count of the leaves beneath it. AddChild finds or inserts a child. It uses a
 * search that returns the child's index or, when the child is absent, a negative code for where it
 * belongs. Adding a leaf raises leafCount on the node and on every ancestor. Values are compared
 * as numbers, dates or strings according to the field's data type.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine;

namespace Infragistics.ReportPlus.DataLayer.Engine.Pivot
{
	public class PivotAxisNode
	{
		internal PivotAxisNode parent;
		private int leafCount;
		private List<object> children;
		private object value;
		private object sortValue;
		public int identifier;
		public PivotDataContainer dataContainer;

		public int ChildCount  { get { return this.children != null ? this.children.Count : 0; } }
		public object Value { get { return this.value; } }
		public int LeafCount { get { return leafCount; } }

		public PivotAxisNode(PivotAxisNode parentNode, object v, object sv)
		{
			this.parent = parentNode;
			this.value = v;
			this.sortValue = sv;
			this.identifier = -1;
		}

		public PivotAxisNode AddChild(object value, object sortValue, DashboardDataType type, 
			DashboardDataType sortValueType, DashboardSortingType sorting, bool isLeaf, bool isSortingByField)
		{
			int index;
			// When sorting by another field, children are ordered by sortValue rather than value,
			// so an existing child is found by exact value with a linear scan.
			if (isSortingByField)
			{
				index = this.GetChildIndex(value, type);
				if (index < 0)
				{
					// A child with an equal sortValue but a different value is not a match; its
					// index is turned into the code for inserting just before it, so 2 becomes -3.
					index = this.GetChildIndex(sortValue, sortValueType, sorting, true);
					if (index >= 0)
					{
						index = -index - 1;
					}
				}
			}
			else
			{
				index = this.GetChildIndex(value, type, sorting, false);
			}

			if (index < 0)
			{
				PivotAxisNode child = new PivotAxisNode(this, value, sortValue);
				if (this.children == null)
					this.children = new List<object>();
				// A negative index n encodes insertion point -n-1: -1 inserts at 0 and -4 inserts
				// at 3.
				this.children.Insert(-index - 1, child);

				if (isLeaf)
				{
					this.LeafAdded();
				}
				
				return child;
			}
			
			return (PivotAxisNode) this.children[index];
		}

		/// <summary>
		/// Adds the new leaf to this node's count and to every ancestor's, so each node's LeafCount
		/// covers its whole subtree.
		/// </summary>
		private void LeafAdded()
		{
			this.leafCount++;
			if (this.parent != null)
				this.parent.LeafAdded();
		}

		public PivotAxisNode GetChildAt(int index)
		{
			return (PivotAxisNode) this.children[index];
		}

		/// <summary>
		/// Binary search that narrows start..end to one candidate child and returns its index on a
		/// match. Otherwise it returns -start-1 to insert before children[start], or -start-2 to
		/// insert after it; Desc reverses the direction of the comparisons. For example, with Asc
		/// children 1, 3, 5 and value 4, mid 1 moves start to 1 and mid 2 moves end to 2. Since 4
		/// &gt; 3 the result is -3, meaning insert at 2.
		/// </summary>
		private int GetChildIndex(object value, DashboardDataType type, DashboardSortingType sorting, bool isSortingByField)
		{
			// children is created together with its first child, so when it is non-null
			// children[start] exists.
			if (this.children != null)
			{
				int start = 0;
				int end = this.children.Count;

				while ((end - start) > 1)
				{
					int mid = start + (end - start) / 2;
					PivotAxisNode child = (PivotAxisNode) this.children[mid];
					int comp = this.Compare(value, isSortingByField? child.sortValue : child.value, type);
					if (comp == 0)
					{
						return mid;
					}
					if (sorting == DashboardSortingType.Asc)
					{
						if (comp > 0)
						{
							start = mid;
						}
						else
						{
							end = mid;
						}
					}
					else
					{
						if (comp < 0)
						{
							start = mid;
						}
						else
						{
							end = mid;
						}
					}

				}

				PivotAxisNode midChild = (PivotAxisNode) this.children[start];

				int comp2 = this.Compare(value, isSortingByField? midChild.sortValue : midChild.value, type);

				if (comp2 == 0)
				{
					return start;
				}
				else if (sorting == DashboardSortingType.Asc? comp2 > 0 : comp2 < 0)
				{
					return -start - 2;
				}

				return -start - 1;
			}

			// No children yet, so the code means insert at 0.
			return -1;
		}
		
		/// <summary>
		/// Linear search by value alone, returning -1 when the value is absent.
		/// </summary>
		private int GetChildIndex(object value, DashboardDataType type)
		{
			if (this.children != null)
			{
				int size = this.children.Count;

				for (int i = 0; i < size; i++)
				{
					PivotAxisNode child = (PivotAxisNode) this.children[i];
					if (this.Compare(value, child.value, type) == 0)
					{
						return i;
					}
				}
			
			}

			return -1;
		}
		
		private int Compare(object a, object b, DashboardDataType type)
		{
			switch (type)
			{
					case DashboardDataType.Number:
						return this.CompareNumbers(a,b);
					case DashboardDataType.DateTime:
					case DashboardDataType.Date:
					case DashboardDataType.Time:
						return this.CompareDates(a,b);
					default:
						return this.CompareStrings(a,b);
			}
		}
		
		private int CompareDates(object a, object b)
		{
			if (a == null && b == null)
			{
				return 0;
			}

			// Two nulls are equal; otherwise a non-date a sorts first, and a date a sorts after a
			// non-date b.
			if (!(a is DateTime))
				return -1;
			if (!(b is DateTime))
				return 1;

			return NativeDataLayerUtility.CompareDates((DateTime) a, (DateTime) b);
		}
		
		private int CompareNumbers(object a, object b)
		{
			if (a == null && b == null)
			{
				return 0;
			}

			if (!(a is double))
				return -1;
			if (!(b is double))
				return 1;

			// The sign of the difference decides the order; NaN on either side makes d NaN and so
			// returns 0.
			double d = (double) a - (double) b;
			if (d > 0)
				return 1;
			else if (d < 0)
				return -1;
			return 0;
		}

		private int CompareStrings(object a, object b)
		{
			if (a == null && b == null)
			{
				return 0;
			}

			if (!(a is string))
				return -1;
			if (!(b is string))
				return 1;

			// Compares case-insensitively first so that "abc" and "ABC" sort together, then
			// case-sensitively so they remain distinct children.
			int i = NativeDataLayerUtility.CompareLiteralCaseInsensitive((string) a, (string) b);
			if (i == 0)
				i = NativeDataLayerUtility.CompareLiteralCaseSensitive((string) a, (string) b);
			return i;
		}
	}
}
