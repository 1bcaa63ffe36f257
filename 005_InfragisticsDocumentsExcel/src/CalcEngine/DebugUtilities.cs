using System;
using System.Diagnostics;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Checks that only run in debug builds.
	/// </summary>
	internal static class DebugUtilities
	{
		[Conditional("DEBUG")]
		public static void VerifyNonNullArgument(object value, string name)
		{
			Debug.Assert(value != null, name + " is null");
		}
	}
}
