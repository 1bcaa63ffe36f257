using System;

namespace Infragistics.Documents.Core
{
    /// <summary>
    /// Extension methods that chain work items with Then and run them on a synchronous or default
    /// scheduler.
    /// </summary>
    internal static class WorkItemExtensions
    {
        public static void ExecuteSynchronously( this WorkItem @this )
        {
            // A null work item is ignored rather than reported.
            if ( @this != null )
                WorkItemScheduler.Synchronous().Execute( @this );
        }

        /// <summary>
        /// A step that rethrows is appended, so a failed item raises its exception through the
        /// default scheduler rather than being dropped.
        /// </summary>
        public static void ExecuteWithDefaultScheduler( this WorkItem @this )
        {
            // we shouldn't ask the result, because if we throw any exceptions that don't have a workitem to send it with once we use the while not completed pattern,
            // we'll end up with unhandled exceptions that will cause the app to crash
            WorkItemScheduler.Default().Execute( @this.Then( t => t.RethrowIfExceptional() ) );
        }

        /// <summary>
        /// Already-complete, no-op item passed to continuations in place of a null previous item,
        /// so callbacks never receive null.
        /// </summary>
        private class WorkItemCompleted : WorkItem
        {
            public static readonly WorkItemCompleted Instance = new WorkItemCompleted();

            private WorkItemCompleted()
                : base( WorkItemContinuationType.Synchronous, null, true )
            {
                this.IsComplete = true;
            }

            protected override bool ExecuteCore( WorkItemScheduler scheduler )
            {
                // no-op
                return true;
            }

            protected override void OnPreviousWorkCompleted( WorkItem previous )
            {
                base.OnPreviousWorkCompleted( previous );
            }
        }

        /// <summary>
        /// Generic form of the completed item; each T gets its own shared instance, whose result is
        /// the default value.
        /// </summary>
        private class WorkItemCompleted<T> : WorkItem<T>
        {
            public static readonly WorkItemCompleted<T> Instance = new WorkItemCompleted<T>();

            private WorkItemCompleted()
                : base( WorkItemContinuationType.Synchronous, null, true )
            {
                this.IsComplete = true;
            }

            protected override bool ExecuteCore( WorkItemScheduler scheduler )
            {
                // no-op
                return true;
            }

            protected override void OnPreviousWorkCompleted( WorkItem previous )
            {
                base.OnPreviousWorkCompleted( previous );
            }
        }

        /// <summary>
        /// A null item and a completed item whose result is null both give default(TResult), so
        /// callers cannot tell them apart.
        /// </summary>
        public static TResult GetResult<TResult>( this WorkItem<TResult> @this )
        {
            // NOTE: result can be null - so no easy way to throw exception (by design)
            if ( @this == null )
                return default( TResult );

            // Runs the item on the calling thread, which blocks until a result exists.
            if ( !@this.IsComplete )
            {
                // NOTE: this is necessary because we must block until the result IS available
                WorkItemScheduler.Synchronous().Execute( @this );
            }

            // Rethrow before reading the result so a failed item never silently returns a default
            // value.
            @this.RethrowIfExceptional();

            return @this.ResultInternal;
        }

        /// <summary>
        /// Overloads whose callback does not receive the previous item pass true as the last
        /// argument; those that pass it along use false.
        /// </summary>
        public static WorkItem Then( this WorkItem @this, Action action, WorkItemContinuationType type = WorkItemContinuationType.Default )
        {
            return new WorkItem.WorkItemSync( action, type, @this, true );
        }

        /// <summary>
        /// The callback receives the previous item, or the completed singleton when the previous
        /// item is null.
        /// </summary>
        public static WorkItem Then( this WorkItem @this, Action<WorkItem> action, WorkItemContinuationType type = WorkItemContinuationType.Default )
        {
            // NOTE: work item must be captured to avoid modified closure on value-type
            return new WorkItem.WorkItemSync( () => action( @this ?? WorkItemCompleted.Instance ), type, @this, false );
        }

        public static WorkItem Then<T>( this WorkItem<T> @this, Action<WorkItem<T>> action, WorkItemContinuationType type = WorkItemContinuationType.Default )
        {
            // NOTE: work item must be captured to avoid modified closure on value-type/tuple
            return new WorkItem.WorkItemSync( () => action( @this ?? WorkItemCompleted<T>.Instance ), type, @this, false );
        }

        /// <summary>
        /// Async overloads take a callback that returns a further work item instead of running the
        /// work directly.
        /// </summary>
        public static WorkItem Then( this WorkItem @this, Func<WorkItem> asyncAction, WorkItemContinuationType type = WorkItemContinuationType.Default )
        {
            return new WorkItem.WorkItemAsync( asyncAction, type, @this, true );
        }

        public static WorkItem Then( this WorkItem @this, Func<WorkItem, WorkItem> asyncAction, WorkItemContinuationType type = WorkItemContinuationType.Default )
        {
            // NOTE: work item must be captured to avoid modified closure on value-type
            return new WorkItem.WorkItemAsync( () => asyncAction( @this ?? WorkItemCompleted.Instance ), type, @this, false );
        }

        public static WorkItem Then<T>( this WorkItem<T> @this, Func<WorkItem<T>, WorkItem> asyncAction, WorkItemContinuationType type = WorkItemContinuationType.Default )
        {
            // NOTE: work item must be captured to avoid modified closure on value-type/tuple
            return new WorkItem.WorkItemAsync( () => asyncAction( @this ?? WorkItemCompleted<T>.Instance ), type, @this, false );
        }

        /// <summary>
        /// Overloads that produce a value return WorkItem&lt;TResult&gt;, so GetResult can read the
        /// value later.
        /// </summary>
        public static WorkItem<TResult> Then<TResult>( this WorkItem @this, Func<TResult> action, WorkItemContinuationType type = WorkItemContinuationType.Default )
        {
            return new WorkItem.WorkItemSync<TResult>( action, type, @this, true );
        }

        public static WorkItem<TResult> Then<TResult>( this WorkItem @this, Func<WorkItem, TResult> action, WorkItemContinuationType type = WorkItemContinuationType.Default )
        {
            // NOTE: work item must be captured to avoid modified closure on value-type
            return new WorkItem.WorkItemSync<TResult>( () => action( @this ?? WorkItemCompleted.Instance ), type, @this, false );
        }

        public static WorkItem<TResult> Then<T, TResult>( this WorkItem<T> @this, Func<WorkItem<T>, TResult> action, WorkItemContinuationType type = WorkItemContinuationType.Default )
        {
            // NOTE: work item must be captured to avoid modified closure on value-type/tuple
            return new WorkItem.WorkItemSync<TResult>( () => action( @this ?? WorkItemCompleted<T>.Instance ), type, @this, false );
        }

        public static WorkItem<TResult> Then<TResult>( this WorkItem @this, Func<WorkItem<TResult>> asyncAction, WorkItemContinuationType type = WorkItemContinuationType.Default )
        {
            return new WorkItem.WorkItemAsync<TResult>( asyncAction, type, @this, true );
        }

        public static WorkItem<TResult> Then<TResult>( this WorkItem @this, Func<WorkItem, WorkItem<TResult>> asyncAction, WorkItemContinuationType type = WorkItemContinuationType.Default )
        {
            // NOTE: work item must be captured to avoid modified closure on value-type
            return new WorkItem.WorkItemAsync<TResult>( () => asyncAction( @this ?? WorkItemCompleted.Instance ), type, @this, false );
        }

        public static WorkItem<TResult> Then<T, TResult>( this WorkItem<T> @this, Func<WorkItem<T>, WorkItem<TResult>> asyncAction, WorkItemContinuationType type = WorkItemContinuationType.Default )
        {
            // NOTE: work item must be captured to avoid modified closure on value-type/tuple
            return new WorkItem.WorkItemAsync<TResult>( () => asyncAction( @this ?? WorkItemCompleted<T>.Instance ), type, @this, false );
        }
    }
}
