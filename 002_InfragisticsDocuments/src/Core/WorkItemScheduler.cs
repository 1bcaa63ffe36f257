/*
 * Runs work items on the calling thread through a FIFO queue; each Default or Synchronous call
 * returns a new scheduler with its own queue. Queuing enqueues an item's chain head, and Execute
 * drains the queue, so items queued while running run in the same call.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Core
{
	internal abstract class WorkItemScheduler
	{
		public static WorkItemScheduler Default()
		{
			return Synchronous();
		}

		public static WorkItemScheduler Synchronous()
		{
			return new SynchronousImpl();
		}

		private class SynchronousImpl : WorkItemScheduler
		{
			readonly Queue<WorkItem> m_workItems;

			public SynchronousImpl()
			{
				m_workItems = new Queue<WorkItem>();
			}

			public override void Execute(WorkItem workItem)
			{
				if (workItem == null)
					return;

				QueueWorkItem(workItem);

				// Returns once the queue is empty, even while an item still waits on an external
				// event.
				while (m_workItems.Count != 0)
				{
					var currentItem = m_workItems.Dequeue();

					if (currentItem != null)
						currentItem.Execute(this);
				}
			}

			public override void QueueWorkItem(WorkItem workItem)
			{
				m_workItems.Enqueue(workItem.RootItem);
			}

			public override void SwitchToSynchronous()
			{ }
		}

		public abstract void Execute(WorkItem workItem);

		public abstract void QueueWorkItem(WorkItem workItem);

		public abstract void SwitchToSynchronous();
	}
}
