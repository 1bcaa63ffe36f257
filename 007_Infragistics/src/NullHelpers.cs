namespace Infragistics
{
	/// <summary>
	/// Null and string helpers used by the SalesForce and SharePoint requests.
	/// </summary>
	internal static class NullHelpers
	{
		public static bool IsNull(object value)
		{
			return value == null;
		}

		public static string ToStringOrEmpty(object value)
		{
			return value == null ? "" : value.ToString();
		}
	}
}
