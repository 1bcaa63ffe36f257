using Infragistics.ReportPlus.DataLayer.Api;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// TaskExecutionService allows us to easily run background tasks
    /// </summary>
    public class TaskExecutionService: ITaskExecutionService
    {
        private static readonly ILogger _logger = LoggerFactory.Instance.GetLogger("TaskExecutionService");

        private readonly Dictionary<string, TaskLockEntry> locks = new Dictionary<string, TaskLockEntry>();

        /// <summary>
        /// Executes the async.
        /// </summary>
        /// <param name="block">Block to execute</param>
        /// <param name="errorHandler">Error handler.</param>
        public void ExecuteAsync(DataLayerAsyncBlock block, DataLayerErrorBlock errorHandler)
        {
            Task.Run(() =>
            {
                try
                {
                    block();
                }
                catch (Exception ex)
                {
                    _logger.Error("Catched exception in ExecuteAsync. We are recovering by invoking one error handler we have at hand, but expect weird things to have happened, as some calls may not be balanced with their matching callback. Exception {}", ex);
                    if (errorHandler != null)
                        errorHandler(ReportPlusError.CreateError(ex));
                }
            });
        }

        /// <summary>
        /// Executes an async task, but will wait for a specified amount of milliseconds before doing so
        /// </summary>
        /// <param name="delayMillis">Delay mills</param>
        /// <param name="block">Block to execute</param>
        /// <param name="errorHandler">Error handler.</param>
        /// <returns>The handle to the task. This can be used for a mechanism for cancellation of the task before the delay is over </returns>
        public TaskHandle ExecuteAsync(int delayMillis, DataLayerAsyncBlock block, DataLayerErrorBlock errorHandler)
        {
            bool cancelled = false;
            var handle = new TaskHandle(() => 
            {
                cancelled = true;
            });

            Task.Delay(delayMillis).ContinueWith(t=> {
                if (cancelled)
                    return;
                try
                {
                    block();
                }
                catch (Exception ex)
                {
                    _logger.Error("Catched exception in ExecuteAsync(With delay). We are recovering by invoking one error handler we have at hand, but expect weird things to have happened, as some calls may not be balanced with their matching callback. Exception {}", ex);
                    if (errorHandler != null)
                        errorHandler(ReportPlusError.CreateError(ex));
                }
            });

            return handle;
        }

        /// <summary>
        /// Executes a unique task and can allow us to specify if we want any future calls to be waiting until this is finished
        /// </summary>
        /// <param name="category">Category to group the tasks in. Can be null</param>
        /// <param name="cacheKey">Cache key of the task</param>
        /// <param name="block">Block to execute</param>
        /// <param name="errorHandler">Error handler.</param>
        /// <returns>A handle to the task we are execution which can be used for cancellation</returns>
        public TaskHandle ExecuteUniqueTask(string category, string cacheKey, DataLayerScheduledAsyncBlock block, DataLayerErrorBlock errorHandler)
        {
            TaskLockEntry entry;

            // A null category keys by cacheKey alone; otherwise the key is "category:cacheKey".
            // Example: "a" and "b" give "a:b".
            var key = category == null ? cacheKey : category + ":" + cacheKey;

            lock (locks)
            {
                if(!locks.TryGetValue(key, out entry))
                {
                    entry = new TaskLockEntry();
                    locks[key] = entry;
                }
                Monitor.Enter(entry.executionLock);
            }

            // This blocks the calling thread until no other task with the same key is running.
            try
            {
                int counter = 0;
                while (entry.running)
                {
                    entry.waitingCount++;
                    Monitor.Wait(entry.executionLock);
                    entry.waitingCount--;
                    // The error is logged once when the counter reaches 100; waiting continues
                    // without limit.
                    if (counter == 100)
                    {
                        _logger.Error("An excessive amount of looping for {}. This will be reported just once", cacheKey);
                    }
                    else
                    {
                        counter++;
                    }
                }
                entry.running = true;
            }
            finally
            {
                Monitor.Exit(entry.executionLock);
            }

            // Takes the dictionary lock first, then the entry lock, so entries are only removed
            // while no waiter holds a reference to them.
            bool ended = false;
            DataLayerBlock endBlock = () =>
            {
                lock(locks){
                    lock (entry.executionLock)
                    {
                        if (ended)
                            return;
                        ended = true;
                        entry.running = false;
                        // The entry is removed only when no one is waiting; waiters keep it alive
                        // so they wake up on the same lock object.
                        if (entry.waitingCount == 0)
                            locks.Remove(key);
                        Monitor.PulseAll(entry.executionLock);
                    }
                }
            };

            ExecuteAsync(() =>
            {
                try
                {
                    block(endBlock);
                }
                catch (Exception ex)
                {
                    _logger.Error("Catched exception. We are recovering by invoking one error handler we have at hand, but expect weird things to have happened, as some calls may not be balanced with their matching callback. Exception {}", ex);
                    // endBlock can run more than once, through this path, the error handler or the
                    // returned handle; only the first run clears running and wakes the waiters.
                    endBlock();
                    errorHandler(ReportPlusError.CreateError(ex));
                }
            }, (error) =>
            {
                endBlock();
                errorHandler(error);
            });

            // Cancelling through this handle releases the key to waiters but does not stop a block
            // that is already running.
            return new TaskHandle(() =>
            {
                endBlock();
            });
        }

        public TaskHandle Execute(string key, TEUniqueOperationBlock uniqueOperationBlock, ObjectBlock successBlock, ObjectBlock errorBlock)
        {
            return TaskExecutionUtility.Instance.Execute(this, key, uniqueOperationBlock, successBlock, errorBlock);
        }

        public TaskExecutionService()
        {
        }
    }

    class TaskLockEntry
    {
        internal int waitingCount = 0;
        internal bool running = false;
        internal object executionLock = new object();
    }
}
