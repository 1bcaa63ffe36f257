/*
 * Defines chained units of deferred work and how they run. Each item holds at most one
 * continuation in m_next and a link to the head of its chain, so a scheduler handed any item
 * queues the head and runs the chain in order. Execute runs an item's work, records a thrown
 * exception instead of letting it escape, and then hands control and the recorded fault to the
 * next item; at the end of a chain the fault is rethrown. Async items start an inner chain and
 * attach themselves as its continuation, so they finish only after the inner work does. Catch
 * items clear a matching fault as it passes.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Infragistics.Documents.Core
{
	internal abstract class WorkItem
	{
		/// <summary>
		/// Fault carried along the chain: set from a thrown exception, copied from the previous
		/// item when it completes, and cleared when a catch handles it.
		/// </summary>
		private ExceptionInfo m_exceptionInfo;
		private bool m_isComplete;
		/// <summary>
		/// When true, a carried fault makes Execute skip ExecuteCore; finally steps are built with
		/// false so they still run.
		/// </summary>
		private readonly bool m_onlyRunOnNotFaulted;
		private WorkItem m_next;
		/// <summary>
		/// Head of the chain this item was attached to, or null when the item is its own head; read
		/// through RootItem.
		/// </summary>
		private WorkItem m_rootItem;
		private WorkItemContinuationType m_type;

		protected WorkItem(WorkItemContinuationType type, WorkItem previous, bool onlyRunOnNotFaulted = true)
		{
			m_type = type;
			m_onlyRunOnNotFaulted = onlyRunOnNotFaulted;

			// Attaching here makes the new item the continuation of previous and gives it
			// previous's head, so queuing the new tail still starts the chain at its head.
			if (previous != null)
				previous.SetNext(this);
		}

		private static readonly Action NoOpAction = () =>{};

		/// <summary>
		/// The Create overloads make standalone heads with no previous item; sync forms finish when
		/// the delegate returns, async forms wait on the work item the delegate returns.
		/// </summary>
		public static WorkItem Create(Action action, WorkItemContinuationType type = WorkItemContinuationType.Default)
		{
			return new WorkItemSync(action, type, onlyRunOnNotFaulted: true);
		}

		public static WorkItem Create(Func<WorkItem> asyncAction, WorkItemContinuationType type = WorkItemContinuationType.Default)
		{
			return new WorkItemAsync(asyncAction, type, onlyRunOnNotFaulted: true);
		}

		public static WorkItem<TResult> Create<TResult>(Func<TResult> action, WorkItemContinuationType type = WorkItemContinuationType.Default)
		{
			return new WorkItemSync<TResult>(action, type, onlyRunOnNotFaulted: true);
		}

		public static WorkItem<TResult> Create<TResult>(Func<WorkItem<TResult>> asyncAction, WorkItemContinuationType type = WorkItemContinuationType.Default)
		{
			return new WorkItemAsync<TResult>(asyncAction, type, onlyRunOnNotFaulted: true);
		}

		internal void Execute(WorkItemScheduler scheduler)
		{
			try
			{
				// A completed item skips its work, but the finally block below still passes
				// control to any next item.
				if (IsComplete)
					return;

				// if already faulted, do not try to run subsequent work items (e.g. Finally or Then (not ThenDefer))
				if (m_exceptionInfo != null && m_onlyRunOnNotFaulted)
				{
					// Only catch items handle here; on success the fault is cleared or replaced by
					// what the handler threw, and the following catches of the same Try are marked
					// done.
					if (TryHandleException(ref m_exceptionInfo))
					{
						SkipSubsequentCatchHandlers();
					}

					IsComplete = true;
					return;
				}

				// False means the item is waiting on an inner work item or an external event; it
				// stays incomplete and a later Execute resumes it.
				bool done = ExecuteCore(scheduler);
				if (done)
				{
					IsComplete = true;
					return;
				}
			}
			catch (Exception e)
			{
				// An exception from the work is recorded, not thrown, so it flows on to the next
				// item as a fault.
				m_exceptionInfo = new ExceptionInfo(e);
				IsComplete = true;
			}
			finally
			{
				// An incomplete item passes nothing on. If the chain ends here with a fault, the
				// rethrow escapes from this finally to the caller.
				if (IsComplete)
				{
					RunNextWorkItem(scheduler);
				}
			}
		}

		protected abstract bool ExecuteCore(WorkItemScheduler scheduler);

		/// <summary>
		/// Makes this item the continuation of the inner item returned by the async delegate, then
		/// starts the inner chain. Returning false keeps this item incomplete until the inner chain
		/// finishes and executes it again; a null inner item counts as done at once.
		/// </summary>
		private bool ExecuteCoreAsyncHelper(WorkItem workItem, WorkItemScheduler scheduler)
		{
			if (workItem == null)
				return true;

			workItem.SetNext(this);

			// Items waiting on an external event are executed at once so they record the scheduler
			// to queue themselves on later; others are queued, which starts their chain's head.
			if (!workItem.IsWaitingOnExternalEvent)
				scheduler.QueueWorkItem(workItem);
			else
				workItem.Execute(scheduler);

			return false;
		}

		/// <summary>
		/// A new work item that does nothing; each call gives its own instance, since work items
		/// are chained.
		/// </summary>
		public static WorkItem Empty
		{
			get { return FromResult<object>(null); }
		}

		public static WorkItem<T> FromResult<T>(T result)
		{
			return new WorkItemSync<T>(() => result, WorkItemContinuationType.Synchronous);
		}

		public static WorkItem<T> FromResultCompleted<T>(T result)
		{
			WorkItem<T> workItem = FromResult(result);
			// Runs the item directly on a new synchronous scheduler; a WorkItemSync with no next
			// item completes within this call.
			workItem.Execute(WorkItemScheduler.Synchronous());
			return workItem;
		}

		protected virtual void OnPreviousWorkCompleted(WorkItem previous)
		{
			// clear this relationship so if we there is additional work using this continuation,
			// then the correct chain is returned
			previous.SetNext(null);
			// Detaching also made this item its own head, so it is queued by itself rather than
			// through the finished root; the previous item's fault, or null, is then taken over.
			m_exceptionInfo = previous.m_exceptionInfo;
		}

		public void RethrowIfExceptional()
		{
			if (m_exceptionInfo == null)
				return;

			m_exceptionInfo.Rethrow();
		}

		private void RunNextWorkItem(WorkItemScheduler scheduler)
		{
			WorkItem next = m_next;

			if (next != null)
			{
				next.OnPreviousWorkCompleted(this);

				if (!next.IsWaitingOnExternalEvent)
					scheduler.QueueWorkItem(next);
				else
					next.Execute(scheduler);
			}
			else
			{
				// if finished with execution and there no remaining work, this is the root item
				// and thus the exception should propagate
				RethrowIfExceptional();
			}
		}

		protected void SetExceptionInfo(ExceptionInfo exceptionInfo)
		{
			m_exceptionInfo = exceptionInfo;
		}

		private void SetNext(WorkItem newValue)
		{
			// Repeat assignments are ignored; clearing an already empty link also returns here, so
			// the null branch below always has an m_next.
			if (ReferenceEquals(m_next, newValue))
				return;
			if (newValue == null)
			{
				m_next.m_rootItem= null;
			}
			else
			{
				if (m_next != null)
					throw new InvalidOperationException("This work item has other work already scheduled after it.");
				// Only the new item's head link is updated; it inherits this item's head.
				newValue.m_rootItem = RootItem;
			}

			m_next = newValue;
		}

		/// <summary>
		/// Walks forward over consecutive items flagged as subsequent catches, handing each the
		/// updated fault and marking it complete without running its handler. Example: Try with
		/// catch1 and catch2 where catch1 handles the exception; catch2 is marked done and does not
		/// fire.
		/// </summary>
		private void SkipSubsequentCatchHandlers()
		{
			WorkItem previousWorkItem = this;
			WorkItem workItem = m_next;
			while (workItem != null && workItem.IsSubsequentCatch)
			{
				workItem.OnPreviousWorkCompleted(previousWorkItem);
				workItem.IsComplete = true;

				previousWorkItem = workItem;
				workItem = workItem.m_next;
			}
		}

		/// <summary>
		/// Catch items override this; the base never handles a fault.
		/// </summary>
		protected virtual bool TryHandleException(ref ExceptionInfo info)
		{
			return false;
		}

		public Exception Exception
		{
			get
			{
				if (m_exceptionInfo == null)
					return null;
				return m_exceptionInfo.Exception;
			}
		}

		protected virtual bool IsSubsequentCatch
		{
			get { return false; }
		}

		public bool IsComplete
		{
			get { return m_isComplete; }
			protected set { m_isComplete = value; }
		}

		public virtual bool IsWaitingOnExternalEvent
		{
			get { return false; }
		}

		internal WorkItem RootItem
		{
			get { return m_rootItem ?? this; }
		}

		public WorkItemContinuationType Type
		{
			get { return m_type; }
		}

		/// <summary>
		/// Wraps a caught exception together with an ExceptionDispatchInfo captured at the same
		/// moment, when that type can be found.
		/// </summary>
		protected class ExceptionInfo
		{
			private readonly Exception m_exception;
			private readonly object m_exceptionDispatchInfo;

			public ExceptionInfo(Exception e)
			{
				m_exception = e;
				m_exceptionDispatchInfo = TryCaptureExceptionDispatchInfo(e);
			}

			public void Rethrow()
			{
				// Returns without throwing when no dispatch info was captured, so the plain throw
				// below is the fallback, which resets the stack trace.
				TryThrowExceptionDispatchInfo(m_exceptionDispatchInfo);
				throw m_exception;
			}

			public Exception Exception
			{
				get { return m_exception; }
			}

			/// <summary>
			/// Built once; ExceptionDispatchInfo is looked up by name at runtime and any failure
			/// yields a null delegate.
			/// </summary>
			private static readonly Func<Exception, object> TryCaptureExceptionDispatchInfo = CreateTryCaptureExceptionDispatchInfoFunc();

			private static Func<Exception, object> CreateTryCaptureExceptionDispatchInfoFunc()
			{
				try
				{
					Type exceptionDispatchInfoType = typeof(object).GetTypeInfo().Assembly.GetType("System.Runtime.ExceptionServices.ExceptionDispatchInfo");
					if (exceptionDispatchInfoType == null)
						return null;

					MethodInfo captureMethod = exceptionDispatchInfoType
						.GetMethod("Capture", BindingFlags.Public | BindingFlags.Static);

					DynamicMethod dynamicMethod = new DynamicMethod("TryCaptureExceptionDispatchInfo",
						exceptionDispatchInfoType, new[] { typeof(Exception) });

					ILGenerator ilGenerator = dynamicMethod.GetILGenerator();
					// IL: pass the exception to ExceptionDispatchInfo.Capture and return the
					// captured object.
					ilGenerator.Emit(OpCodes.Ldarg_0);
					ilGenerator.Emit(OpCodes.Call, captureMethod);
					ilGenerator.Emit(OpCodes.Ret);
					return (Func<Exception, object>) dynamicMethod.CreateDelegate(typeof (Func<Exception, object>));
				}
				catch
				{
					return null;
				}
			}

			private static readonly Action<object> TryThrowExceptionDispatchInfo = CreateTryThrowExceptionDispatchInfoAction();

			private static Action<object> CreateTryThrowExceptionDispatchInfoAction()
			{
				try
				{
					Type exceptionDispatchInfoType = Utilities.GetAssemblyFromType(typeof(object))
						.GetType("System.Runtime.ExceptionServices.ExceptionDispatchInfo");

					if (exceptionDispatchInfoType == null)
						return null;

					MethodInfo throwExceptionInfoMethod = exceptionDispatchInfoType.GetMethod("Throw",
						BindingFlags.Public | BindingFlags.Instance);

					DynamicMethod dynamicMethod = new DynamicMethod("TryThrowExceptionDispatchInfo", (Type) null,
						new[] { typeof(object) });

					ILGenerator ilGenerator = dynamicMethod.GetILGenerator();
					Label done = ilGenerator.DefineLabel();
					ilGenerator.Emit(OpCodes.Ldarg_0); // object
					// A null argument branches straight to return; otherwise the object is cast
					// and its Throw rethrows the original exception with its stack trace.
					ilGenerator.Emit(OpCodes.Brfalse_S, done);
					ilGenerator.Emit(OpCodes.Ldarg_0); // object
					ilGenerator.Emit(OpCodes.Castclass, exceptionDispatchInfoType);
					ilGenerator.Emit(OpCodes.Callvirt, throwExceptionInfoMethod);
					ilGenerator.MarkLabel(done);
					ilGenerator.Emit(OpCodes.Ret);
					return (Action<object>) dynamicMethod.CreateDelegate(typeof (Action<object>));
				}
				catch
				{
					return null;
				}
			}
		}

		internal class WorkItemSync : WorkItem
		{
			readonly Action m_action;

			public WorkItemSync(Action action, WorkItemContinuationType type, WorkItem previous = null, bool onlyRunOnNotFaulted = true)
				: base(type, previous, onlyRunOnNotFaulted)
			{
				m_action = action;
			}

			protected override bool ExecuteCore(WorkItemScheduler scheduler)
			{
				m_action();

				return true;
			}
		}

		internal class WorkItemSync<TResult> : WorkItem<TResult>
		{
			readonly Func<TResult> m_action;

			public WorkItemSync(Func<TResult> action, WorkItemContinuationType type, WorkItem previous = null, bool onlyRunOnNotFaulted = true)
				: base(type, previous, onlyRunOnNotFaulted)
			{
				m_action = action;
			}

			protected override bool ExecuteCore(WorkItemScheduler scheduler)
			{
				ResultInternal = m_action();

				return true;
			}
		}

		internal class WorkItemAsync : WorkItem
		{
			bool m_preformedAction;
			readonly Func<WorkItem> m_asyncAction;

			public WorkItemAsync(Func<WorkItem> asyncAction, WorkItemContinuationType type, WorkItem previous = null, bool onlyRunOnNotFaulted = true)
				: base(type, previous, onlyRunOnNotFaulted)
			{
				m_asyncAction = asyncAction;
			}

			protected override bool ExecuteCore(WorkItemScheduler scheduler)
			{
				// The first pass starts the inner work; the second, run when the inner chain
				// completes and executes this item as its continuation, just completes it, so the
				// delegate runs once.
				if (!m_preformedAction)
				{
					m_preformedAction = true;
					return ExecuteCoreAsyncHelper(m_asyncAction(), scheduler);
				}

				return true;
			}
		}

		internal class WorkItemAsync<TResult> : WorkItem<TResult>
		{
			bool m_preformedAction;
			readonly Func<WorkItem<TResult>> m_asyncAction;

			public WorkItemAsync(Func<WorkItem<TResult>> asyncAction, WorkItemContinuationType type, WorkItem previous = null, bool onlyRunOnNotFaulted = true)
				: base(type, previous, onlyRunOnNotFaulted)
			{
				m_asyncAction = asyncAction;
			}

			protected override bool ExecuteCore(WorkItemScheduler scheduler)
			{
				if (!m_preformedAction)
				{
					m_preformedAction = true;
					var workItem = m_asyncAction();
					// Kept so the inner item's result can be copied when it finishes.
					PendingResultWorkItem = workItem;

					return ExecuteCoreAsyncHelper(workItem, scheduler);
				}

				return true;
			}

			protected override void OnPreviousWorkCompleted(WorkItem previous)
			{
				// Set only while waiting on an inner item; as an ordinary continuation this is
				// null and only the base step runs. A faulted inner item leaves ResultInternal at
				// its default.
				if (PendingResultWorkItem != null)
				{
					if (PendingResultWorkItem.Exception == null)
						ResultInternal = PendingResultWorkItem.GetResult();

					PendingResultWorkItem = null;
				}

				base.OnPreviousWorkCompleted(previous);
			}

			public WorkItem<TResult> PendingResultWorkItem { get; set; }
		}

		internal class WorkItemCatch<TException> : WorkItem
			where TException : Exception
		{
			readonly Action<TException> m_action;

			/// <summary>
			/// The base default onlyRunOnNotFaulted of true routes a carried fault into
			/// TryHandleException instead of ExecuteCore.
			/// </summary>
			public WorkItemCatch(Action<TException> action, WorkItem previous, bool isSubsequentCatch)
				: base(WorkItemContinuationType.Synchronous, previous)
			{
				m_action = action;
				m_isSubsequentCatch = isSubsequentCatch;
			}

			private readonly bool m_isSubsequentCatch;

			protected override bool IsSubsequentCatch
			{
				get { return m_isSubsequentCatch; }
			}

			protected override bool ExecuteCore(WorkItemScheduler scheduler)
			{
				return true;
			}

			protected override bool TryHandleException(ref ExceptionInfo info)
			{
				var typedException = info.Exception as TException;
				if (typedException != null)
				{
					try
					{
						m_action(typedException);
						// Handled: the fault is cleared so later items run normally.
						info = null;
					}
					catch (Exception e)
					{
						// A handler that throws replaces the fault with its own exception.
						info = new ExceptionInfo(e);
					}
					return true;
				}

				// Other exception types pass through unchanged to the next item.
				return false;
			}
		}
	}

	internal abstract class WorkItem<TResult> : WorkItem
	{
		protected WorkItem(WorkItemContinuationType type, WorkItem previous, bool onlyRunOnNotFaulted = true) : base(type, previous, onlyRunOnNotFaulted) {}

		public TResult ResultInternal { get; protected set; }
	}
}
