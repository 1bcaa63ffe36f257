/*
 * Runs asynchronous operations so that concurrent requests with the same key start the work once
 * and all receive its outcome. The second Execute records each caller as a watcher on a per-key
 * Operation kept in a dictionary under a lock. Only the caller that finds the operation idle
 * schedules the unique operation on the task execution service. When that operation completes,
 * Finished removes the key and schedules each watcher's success or error callback. The first
 * Execute adds a cache check before and inside that deduplicated run, and RunAll waits for a set
 * of callback-style tasks to complete.
 */
using Infragistics.ReportPlus.DataLayer.Api;
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// Per-key state: the callers waiting for the result and whether the shared work has started;
    /// it is read and changed only while the utility's lock is held.
    /// </summary>
    public class Operation
    {
        public CPList Watchers => _watchers;
        public bool IsRunning { get; set; }

        private readonly CPList _watchers = new CPList();

        public OperationWatcher AddWatcher(ObjectBlock successBlock, ObjectBlock errorBlock)
        {
            OperationWatcher op = new OperationWatcher(successBlock, errorBlock);
            _watchers.Add(op);

            return op;
        }
    }

    public class OperationWatcher
    {
        public OperationWatcher(ObjectBlock successBlock, ObjectBlock errorBlock)
        {
            SuccessBlock = successBlock;
            ErrorBlock = errorBlock;
        }

        public ObjectBlock SuccessBlock { get; private set; }
        public ObjectBlock ErrorBlock { get; private set; }
    }

    public class TaskExecutionUtility
    {
        public static TaskExecutionUtility Instance => _instance;
        /// <summary>
        /// Serves from cache when it can and otherwise falls back to the deduplicated Execute.
        /// checkCacheBlock must answer with a cached result, a ReportPlusError, or null for a miss;
        /// its flag is false on this first check and true on the recheck inside the unique
        /// operation. The bool given to successBlock is true on a cache hit and for the caller
        /// whose delegate ran the operation, and false for callers that joined a run already in
        /// progress.
        /// </summary>
        public TaskHandle Execute(ITaskExecutionService taskExecSrv, string key, Action<Action<object>, bool> checkCacheBlock, TEUniqueOperationBlock uniqueOperationBlock,
            Action<object, bool> successBlock, ObjectBlock errorBlock)
        {
            TaskHandle th = new TaskHandle();
            // th is returned at once; InternalTask is set only on a miss, which may happen after
            // return if checkCacheBlock answers later.
            checkCacheBlock(delegate (object cachedResult)
            {
                if (cachedResult is ReportPlusError)
                {
                    errorBlock((ReportPlusError)cachedResult);
                    return;
                }
                if (cachedResult != null)
                {
                    successBlock(cachedResult, true);
                    return;
                }

                // Becomes true only if the deduplicated Execute invokes this call's delegate,
                // which happens only when this call started the run.
                bool ownsResult = false;
                var tHandle = Execute(taskExecSrv, key, delegate (TEUniqueOperationCompletionBlock finishedBlock)
                {
                    ownsResult = true;
                    // Rechecks the cache once the run is owned, because another run for this key
                    // may have filled it since the first check; a hit completes the run without
                    // calling uniqueOperationBlock.
                    checkCacheBlock(delegate (object cachedResult2)
                   {
                       if (cachedResult2 is ReportPlusError)
                       {
                           finishedBlock(false, cachedResult2);
                       }
                       else if (cachedResult2 != null)
                       {
                           finishedBlock(true, cachedResult2);
                       }
                       else
                       {
                           uniqueOperationBlock(finishedBlock);
                       }
                   }, true);
                }, delegate (object o)
                {
                    successBlock(o, ownsResult);
                }, errorBlock);


                th.InternalTask = tHandle;
                return;
            }, false);

            return th;
        }

        /// <summary>
        /// The returned handle removes only this caller's watcher so it is not notified; the shared
        /// operation still completes for the other watchers.
        /// </summary>
        public TaskHandle Execute(ITaskExecutionService taskExecSrv, string key, TEUniqueOperationBlock uniqueOperationBlock, ObjectBlock successBlock, ObjectBlock errorBlock)
        {
            bool callOperation = false;
            OperationWatcher watcher = null;

            // Adding the watcher and testing IsRunning in one locked step lets exactly one caller
            // per run see the operation idle; EnsureOperation takes the same lock again, which
            // Monitor allows on the same thread.
            lock (_lock)
            {
                Operation op = EnsureOperation(key);
                watcher = op.AddWatcher(successBlock, errorBlock);

                if (!op.IsRunning)
                {
                    op.IsRunning = true;
                    callOperation = true;
                }
            }

            if (callOperation)
            {
                taskExecSrv.ExecuteAsync(new DataLayerAsyncBlock(delegate ()
                {
                    uniqueOperationBlock(delegate (bool succeed, object resultOrError)
                    {
                        Finished(taskExecSrv, key, succeed, resultOrError);
                    });

                }), new DataLayerErrorBlock(delegate (ReportPlusError e)
                {
                    // Without a completion the watchers would never hear back, so Finished is
                    // called with the error to release them all.
                    _logger.Error("ExecuteAsync failed for {} when executing the unique operation. We'll be calling Finished to avoid, as much as possible, a lack of response to the client. However, this is an abnormal situation that should be investigated.",
                    key);
                    Finished(taskExecSrv, key, false, e);

                })
               );
            }

            return new TaskHandle(new DataLayerAsyncBlock(delegate ()
            {
                RemoveWatcher(key, watcher);
            }));
        }

        private Operation EnsureOperation(string key) {
            Operation op = null;
            lock (_lock) {
                op = (Operation)_operations.Get(key);
                if (op == null) {
                    op = new Operation();
                    _operations[key] = op;
                }
            }

            return op;
        }

        private void RemoveWatcher(string key, OperationWatcher watcher) {
            lock (_lock) {
                Operation op = (Operation)_operations.Get(key);
                if (op != null) {
                    op.Watchers.Remove(watcher);
                }
            } 
        }

        /// <summary>
        /// The key is removed before notifying, so a later Execute with the same key starts a new
        /// run instead of joining this finished one. A missing key is only logged, so a second
        /// completion for the same run is ignored.
        /// </summary>
        private void Finished(ITaskExecutionService taskExecSrv, string key, bool succeed, object resultOrError)
        {
            lock (_lock)
            {
                Operation op = (Operation)_operations.Get(key);
                if (op == null)
                {
                    _logger.Error("Finished was called for a non-existent operation, for {}. Likely, a success or errorHandler was called more than once. Check previous log messages.", key);
                    return;
                }

                _operations.Remove(key);

                int watchersCount = op.Watchers.Count;
                // Taken once so DebugInfo can measure the delay until the last watcher's callback
                // begins.
                long baseTime = NativeDataLayerUtility.GetCurrentTime();
                for (int i = 0; i < watchersCount; i++)
                {
                    // Each callback is handed to ExecuteAsync instead of being called here, and
                    // only the last index gets lastOne set.
                    NotifyWatcher(taskExecSrv, (OperationWatcher)op.Watchers[i], succeed, resultOrError, key, i == watchersCount - 1, baseTime);
                }
            }
        }

        private static void NotifyWatcher(ITaskExecutionService taskExecSrv, OperationWatcher watcher, bool succeed, object resultOrError, string key, bool lastOne, long startTime) {
            taskExecSrv.ExecuteAsync(new DataLayerAsyncBlock(delegate ()
            {
                if (lastOne) {
                    DebugInfo(key, startTime);
                }
                if (succeed)
                {
                    watcher.SuccessBlock(resultOrError);
                }
                else {
                    watcher.ErrorBlock(resultOrError);
                }
            }), new DataLayerErrorBlock(delegate (ReportPlusError e)
            {
                _logger.Error("ExecuteAsync failed for {} when invoking the callback {}. This is an abnormal situation that should be investigated.",
               key, succeed);
            }));
        }

        /// <summary>
        /// Logs only when more than 500 milliseconds have passed since baseTime was taken in
        /// Finished.
        /// </summary>
        private static void DebugInfo(string key, long startTime) {
            long elapsed = NativeDataLayerUtility.GetElapsedMilliseconds(startTime);
            if (elapsed > 500) {
                _logger.Debug("Notifying all watchers took {} for {}", elapsed, key);
            }

        }

        /// <summary>
        /// Starts every task, each an Action&lt;Action&gt; that must call its completion callback
        /// exactly once, and calls handler once, on whichever thread completes last. With three
        /// tasks the counter goes 1, 2, 3 and only the third completion runs handler; an empty list
        /// runs handler at once.
        /// </summary>
        public static void RunAll(CPList tasks, Action handler) {
            if (tasks.Count == 0) {
                handler();
                return;
            }
            // The one-element array gives the closures a shared counter and an object to lock on.
            int[] finishedCountWrapper = new int[1];

            for (int i = 0; i < tasks.Count; i++) {
                ((Action<Action>)tasks[i])(delegate ()
                {
                    bool allFinished = false;
                    lock (finishedCountWrapper) {
                        finishedCountWrapper[0] = finishedCountWrapper[0] + 1;
                        allFinished = finishedCountWrapper[0] == tasks.Count;
                    }

                    if (allFinished)
                    {
                        handler();
                    }
                });     
            }       
        }

        private readonly object _lock = new object();
        private readonly CPDictionary _operations = new CPDictionary();

        private static readonly TaskExecutionUtility _instance = new TaskExecutionUtility();
        private static readonly ILogger _logger = LoggerFactory.Instance.GetLogger("TaskExecutionUtility");
    }
}
