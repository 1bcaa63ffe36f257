/*
 * Adds Then continuations to tasks that run a function only when the source task completed
 * successfully. Each overload chains with ContinueWith on the given scheduler, or on
 * TaskScheduler.Current when none is given, and flattens the resulting nested task with Unwrap. A
 * canceled source makes the continuation rethrow its cancellation. A faulted source passes its
 * exceptions on to the returned task without calling the function.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Infragistics {
    /// <summary>
    /// Task extension methods.
    /// </summary>
    public static class TaskExtensions {
        /// <summary>
        /// Forwards to the full overload with no cancellation token and default continuation
        /// options.
        /// </summary>
        public static Task<TNewResult> Then<TResult, TNewResult>(this Task<TResult> source, Func<TResult, TNewResult> continuationFunction, TaskScheduler scheduler) {
            return Then(
                source,
                continuationFunction,
                CancellationToken.None,
                TaskContinuationOptions.None,
                scheduler);
        }
        public static Task<TNewResult> Then<TResult, TNewResult>(
            this Task<TResult> source,
            Func<TResult, TNewResult> continuationFunction,
            CancellationToken cancellationToken = default(CancellationToken),
            TaskContinuationOptions continuationOptions = TaskContinuationOptions.None,
            TaskScheduler scheduler = null) {
            if(scheduler == null) {
                // TaskScheduler.Current is the scheduler of the task running this call, or the
                // default thread-pool scheduler when no task is running.
                scheduler = TaskScheduler.Current;
            }

            // ContinueWith yields a task of a task; Unwrap returns a single task that completes
            // with the inner task, carrying its result or its exceptions.
            return source.ContinueWith(
                t => {
                    // GetResult on a canceled task throws, so t.Result below is never reached for
                    // a canceled source.
                    if(t.IsCanceled)
                        t.GetAwaiter().GetResult();
                    if(t.IsFaulted) {
                        var tcs = new TaskCompletionSource<TNewResult>();
                        // Copying InnerExceptions keeps each original exception instead of nesting
                        // the source's AggregateException inside another one.
                        tcs.SetException(t.Exception.InnerExceptions);
                        return tcs.Task;
                    } else
                        return Task.FromResult(continuationFunction(t.Result));
                },
                cancellationToken,
                continuationOptions,
                scheduler).Unwrap();
        }
        /// <summary>
        /// Unlike the other overloads, this one takes no token or options and always continues with
        /// CancellationToken.None and default options.
        /// </summary>
        public static Task Then<TResult>(
            this Task<TResult> source,
            Action<TResult> continuationFunction,
            TaskScheduler scheduler = null) {
            if(scheduler == null) {
                scheduler = TaskScheduler.Current;
            }

            return source.ContinueWith(
                t => {
                    if(t.IsCanceled)
                        t.GetAwaiter().GetResult();

                    if(t.IsFaulted) {
                        // Only the first inner exception is forwarded to the returned task.
                        return Task.FromException(t.Exception.InnerException);
                    } else {
                        continuationFunction(t.Result);
                        return Task.CompletedTask;
                    }
                },
                CancellationToken.None,
                TaskContinuationOptions.None,
                scheduler).Unwrap();
        }
        /// <summary>
        /// Continues a non-generic task with a function that takes no argument and returns its
        /// value once the source completes successfully.
        /// </summary>
        public static Task<TResult> Then<TResult>(
            this Task source,
            Func<TResult> continuationFunction,
            CancellationToken cancellationToken = default(CancellationToken),
            TaskContinuationOptions continuationOptions = TaskContinuationOptions.None,
            TaskScheduler scheduler = null) {
            if(scheduler == null) {
                scheduler = TaskScheduler.Current;
            }

            return source.ContinueWith(
                t => {
                    if(t.IsCanceled)
                        t.GetAwaiter().GetResult();

                    if(t.IsFaulted) {
                        var tcs = new TaskCompletionSource<TResult>();
                        tcs.SetException(t.Exception.InnerExceptions);
                        return tcs.Task;
                    } else
                        return Task.FromResult(continuationFunction());
                },
                cancellationToken,
                continuationOptions,
                scheduler).Unwrap();
        }
    }
}
