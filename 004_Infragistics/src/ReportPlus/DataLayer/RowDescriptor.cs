/*
 * Holds a root row index and an array of parent indexes, and converts them to and from one flat
 * int array whose first element is the root.
 */
namespace Infragistics.ReportPlus.DataLayer
{
	public class RowDescriptor
	{
		/* PROPERTIES */
		private int rootRowIndex;
		private int[] aboluteIndexesOfParents;

		/// <summary>
		/// rawData must hold at least one element. For example, {5, 0, 2} gives RootRowIndex 5 and
		/// AbsoluteIndexesToParents {0, 2}, and GetRaw rebuilds {5, 0, 2}.
		/// </summary>
		public RowDescriptor(int[] rawData)
		{
			rootRowIndex = rawData[0];
			
			AbsoluteIndexesToParents = new int[rawData.Length - 1];

			for (int i = 0; i < rawData.Length - 1; i++)
				AbsoluteIndexesToParents[i] = rawData[i+1];
		}

		public RowDescriptor(int rootRowIndex, int[] indexesToParents)
		{
			this.rootRowIndex = rootRowIndex;
			AbsoluteIndexesToParents = indexesToParents;
		}

		public RowDescriptor Clone() => new RowDescriptor(rootRowIndex, ArrayUtility.CopyIntArray(aboluteIndexesOfParents));

		public int[] GetRaw()
		{
			int[] _raw = new int[AbsoluteIndexesToParents.Length + 1];
			_raw[0] = RootRowIndex;

			for (int i = 0; i < AbsoluteIndexesToParents.Length; i++)
				_raw[i+1] = AbsoluteIndexesToParents[i];

			return _raw;
		}

		public int RootRowIndex
		{
			get { return rootRowIndex; }
			set { rootRowIndex = value; }
		}

		public int[] AbsoluteIndexesToParents
		{ 
			get { return aboluteIndexesOfParents; }
			set { aboluteIndexesOfParents = value; }
		}
	}
}
