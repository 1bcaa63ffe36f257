namespace Infragistics
{
	/// <summary>
	/// Null and string helpers used by the SalesForce and SharePoint requests.
	/// </summary>
	internal static class EXT
	{
		public static bool ISNULL(object value)
		{
			return value == null;
		}

		public static string TOSTR(object value)
		{
			return value == null ? "" : value.ToString();
		}
	}
}
