/*
 * Holds a static Fail method whose empty body makes every call a no-op.
 */
namespace Infragistics.Documents.Reports.Utils
{
	#region DebugProxy

	internal class DebugProxy
	{
	#region Constructor:

		public DebugProxy() { }

	#endregion

	#region Methods:

		internal static void Fail(string message)
		{
		}

	#endregion
	}

	#endregion // DebugProxy
}
