namespace Infragistics.ReportPlus.DashboardModel
{
    // Order impacts on serialization, don't change.
	public enum DashboardUrlTargetType
	{
		/// <summary>
		/// Blank is 0 and Self 1; a zero-initialized field reads as Blank.
		/// </summary>
		Blank=0,
		Self
	}
}
