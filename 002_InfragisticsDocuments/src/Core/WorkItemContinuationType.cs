namespace Infragistics.Documents.Core
{
	/// <summary>
	/// How a work item continues after the one before it. The synchronous scheduler runs every
	/// kind in order on the calling thread.
	/// </summary>
	internal enum WorkItemContinuationType
	{
		Default,
		Synchronous,
		Asynchronous,
		OnBackgroundThread,
		Rebound,
		DoNotThrowForExceptionalTask,
	}
}
