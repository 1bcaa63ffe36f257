/*
 * Provides a shared ascending comparer for int that returns exactly -1, 0 or 1. Its constructor is
 * private, so the only instance is the one in the Instance field.
 */
using System.Collections.Generic;
namespace Infragistics.Documents.Excel
{
    internal class UtilitiesInt32Comparer : Comparer<int>
	{
        private UtilitiesInt32Comparer()
        { 
        }
		#region Compare
		public override int Compare(int x, int y)
		{
			if (x < y)
			{
				return -1;
			}
			if (y < x)
			{
				return 1;
			}
			return 0;
		}
		#endregion	//Compare
		#region Instance 
		public readonly static UtilitiesInt32Comparer Instance = new UtilitiesInt32Comparer();
		#endregion	//Instance
	}
}
