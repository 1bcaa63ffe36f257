using System.Diagnostics;

namespace Infragistics.Documents
{
	internal static class ExceptionUtilities
	{
		/// <summary>
		/// Reports a state that should not occur; only debug builds stop on it.
		/// </summary>
		[Conditional("DEBUG")]
		public static void DebugFail(string message)
		{
			Debug.Fail(message);
		}
	}
}
