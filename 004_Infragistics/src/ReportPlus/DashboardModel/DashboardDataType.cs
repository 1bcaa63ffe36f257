namespace Infragistics.ReportPlus.DashboardModel
{
    // The order of this enumeration might impact on how query parameters are serialized and interpreted
	public enum DashboardDataType
	{
		/// <summary>
		/// String is 0, so an unset value reads as String; append new types at the end.
		/// </summary>
		String =0,
		Number,
		Date,
		DateTime,
		Time,
		Boolean
	}
}
