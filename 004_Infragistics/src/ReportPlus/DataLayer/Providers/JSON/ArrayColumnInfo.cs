/*
 * Column for one array position, named "Col " plus the index and matched by that index.
 */
namespace Infragistics.ReportPlus.DataLayer.Providers.JSON
{
	public class ArrayColumnInfo : ColumnInfo
	{
		#region Fields
		public int index;
		#endregion //Fields

		#region Constructor
		public ArrayColumnInfo(int pIndex)
			: base("Col " + pIndex)
		{
			index = pIndex;
		}
        #endregion //Constructor
    }
}
