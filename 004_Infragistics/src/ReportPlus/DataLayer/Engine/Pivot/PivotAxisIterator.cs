/*
 * Walks a PivotAxisNode tree depth-first and yields, in child order, each node that lies exactly
 * levelCount levels below the root. path holds the child index chosen at each level and current
 * holds the node reached. MoveNext advances both, and CurrentNode reads the result.
 */
namespace Infragistics.ReportPlus.DataLayer.Engine.Pivot
{
	public class PivotAxisIterator
	{
		PivotAxisNode root;
		int levelCount;
		int[] path;
		PivotAxisNode current;

		public PivotAxisIterator(PivotAxisNode rootNode, int levels)
		{
			this.root = rootNode;
			this.levelCount = levels;
			this.path = new int[this.levelCount];

			this.Reset();
		}

		public void Reset()
		{
			for (int i = 0; i < this.levelCount; i++)
			{
				this.path[0] = -1;
			}
			this.current = null;
		}

		public bool MoveNext()
		{
			// A negative first path entry means iteration has not started.
			if (this.levelCount == 0 || this.path[0] < 0)
			{
				// With no levels, or a root without children, the root itself is the only item:
				// the first call returns it and the next returns false.
				if (this.levelCount == 0 || this.root.ChildCount == 0)
				{
					if (this.current == null)
						this.current = this.root;
					else
						this.current = null;

					return this.current != null;
				}

				this.current = this.root;
				// Every node on the way down must have at least one child, since GetChildAt(0) is
				// called on it.
				for (int i = 0; i < this.levelCount; i++)
				{
					this.path[i] = 0;
					this.current = this.current.GetChildAt(0);
				}
				return true;
			}

			int levelIndex = this.levelCount - 1;
			// Climbs from current until some level has a next sibling, then steps to it; reaching
			// the root means every node was visited.
			while (this.current.parent != null)
			{
				if (this.path[levelIndex] < (this.current.parent.ChildCount - 1))
				{
					this.path[levelIndex]++;
					this.current = this.current.parent.GetChildAt(this.path[levelIndex]);
					break;
				}
				else
				{
					this.current = this.current.parent;
					levelIndex--;
				}
			}
			if (this.current.parent == null)
				return false;

			// Below the level just advanced, descends through first children back to the target
			// depth, resetting those path entries to 0.
			levelIndex++;
			for (; levelIndex < this.levelCount; levelIndex++)
			{
				this.path[levelIndex] = 0;
				this.current = this.current.GetChildAt(0);
			}

			return true;
		}

		public PivotAxisNode CurrentNode()
		{
			return this.current;
		}
	}
}
