/*
 * Holds the identifier strings for a table item type and the tables group.
 */
namespace Infragistics.ReportPlus.DataLayer.Providers.JSON
{
	public class JSONProviderModel
	{
		#region Constants
		public static readonly string TableItemType = "TYPE-TABLE";

		public static readonly string TablesGroupId = "GROUP-TABLES";

		#endregion //Constants
	}
}
