namespace Infragistics.ReportPlus.DataLayer
{
	/// <summary>
	/// DefaultMode is 0, so an unset mode applies the default rules.
	/// </summary>
	public enum CacheUsageMode
	{
		DefaultMode = 0, // Default rules
		RebuildCaches, // Don't use incremental data, and rebuild everything, even if the cache is not expired
		UseEvenIfExpired, // Use the the cache the first time if it's available, regardless of expiration
		DontUseCaches // Just a simple linear load, no caching involved
	}
}
