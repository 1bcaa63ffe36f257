using System;

namespace Infragistics.Documents.Core
{
	/// <summary>
	/// Allows the creation of a <see cref="WorkItem"/> that can be signaled from an event from
	/// an external component (such as networking) and does not require knowledge of the internal workings of the <see cref="WorkItem"/> class.
	/// To use, chain subsequent work items to the continuation returned from this work item's constructor. Once
	/// a dependent networking operation has flagged this object as complete, use <see cref="Signal"/> to signal and
	/// schedule the continuation to run. Subsequent <see cref="Signal"/> calls are ignored.
	/// </summary>
	internal class ExternalEventWorkItem : WorkItem
	{
		/// <summary>
		/// Set by Signal. A signal that arrives before the item first runs lets ExecuteCore
		/// complete at once.
		/// </summary>
		bool m_eventOccurred;
		WorkItemScheduler m_scheduler;
		public ExternalEventWorkItem()
			: base(WorkItemContinuationType.Asynchronous, null, onlyRunOnNotFaulted: false)
		{
		}

		protected override bool ExecuteCore(WorkItemScheduler scheduler)
		{
			if (m_eventOccurred)
				return true;

			// The scheduler is kept so Signal can queue this item again. Returning false leaves
			// the item incomplete, so its continuation keeps waiting.
			m_scheduler = scheduler;
			return false;
		}

		public override bool IsWaitingOnExternalEvent
		{
			get { return !m_eventOccurred; }
		}

		/// <summary>
		/// Signals that the external event has occurred and schedules the continuation included
		/// in constructor.
		/// </summary>
		/// <param name="exception">Exception to pass to dependent subsequent actions.</param>
		public void Signal(Exception exception = null)
		{
			// The fault is stored before the item is requeued, so the rerun passes it to the
			// continuation.
			if (exception != null)
				SetExceptionInfo(new ExceptionInfo(exception));

			m_eventOccurred = true;

			// With no scheduler yet, the item has not run. Its first run sees the flag and
			// completes.
			if (m_scheduler != null)
				m_scheduler.QueueWorkItem(this);
		}
	}

	internal class ExternalEventWorkItem<T> : WorkItem<T>
	{
		bool m_eventOccurred;
		WorkItemScheduler m_scheduler;

		public ExternalEventWorkItem()
			: base(WorkItemContinuationType.Asynchronous, null, onlyRunOnNotFaulted: false)
		{
		}

		protected override bool ExecuteCore(WorkItemScheduler scheduler)
		{
			if (m_eventOccurred)
				return true;

			m_scheduler = scheduler;
			return false;
		}

		public override bool IsWaitingOnExternalEvent
		{
			get { return !m_eventOccurred; }
		}

		/// <summary>
		/// Signals that the external event has occurred and schedules the continuation included
		/// in constructor.
		/// </summary>
		/// <param name="result">The result of the operation to pass on to subsequent actions.</param>
		/// <param name="exception">Exception to pass to dependent subsequent actions.</param>
		public void Signal(T result, Exception exception = null)
		{
			// The result is stored before requeueing so continuations can read it.
			ResultInternal = result;
			if (exception != null)
				SetExceptionInfo(new ExceptionInfo(exception));

			m_eventOccurred = true;

			if (m_scheduler != null)
				m_scheduler.QueueWorkItem(this);
		}
	}
}
