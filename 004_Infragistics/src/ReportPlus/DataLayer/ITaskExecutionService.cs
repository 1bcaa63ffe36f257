namespace Infragistics.ReportPlus.DataLayer
{
    using Infragistics.ReportPlus.DataLayer.Api;
    using Infragistics.ReportPlus.DataLayer.Engine;
    using Infragistics.ReportPlus.DashboardModel;

    /// <summary>
    /// Defines a service per Provider
    /// </summary>
    public interface ITaskExecutionService
    {
        /// <summary>
        /// Executes a task through the TaskExecution service on the background
        /// </summary>
        /// <param name="block">Task to execute</param>
        void ExecuteAsync(DataLayerAsyncBlock block, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Executes a task through the TaskExecution service on the background
        /// </summary>
        /// <param name="block">Task to execute</param>
        TaskHandle ExecuteAsync(int delayMillis, DataLayerAsyncBlock block, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Executed a task that will return the same result for same request.  If one task is already running then, instead of
        /// execting another, this one will wait for the first one to return and use its results when done.
        /// </summary>
        /// <param name="category">Task category</param>
        /// <param name="cacheKey">Unique key of task and request (so two tasks with same key will output same results)</param>
        /// <param name="block">Block to execute and attach any requests to</param>
        /// <param name="errorHandler">An error handler when the task is completed</param>
        /// <returns></returns>
        TaskHandle ExecuteUniqueTask(string category, string cacheKey, DataLayerScheduledAsyncBlock block, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Execute a unique operation so that attempting to run the operation again before it completes will not happen.
        /// This may not be needed anymore because Database executor processes commands one after another so they're inherently
        /// unique and wont conflict
        /// </summary>
        /// <param name="key">Unique operation key</param>
        /// <param name="uniqueOperationBlock">The block to run which takes completion block when done</param>
        /// <param name="successBlock">Success block for whatever request started it</param>
        /// <param name="errorBlock">Error block for whatever request started it</param>
        /// <returns>Task handle</returns>
        TaskHandle Execute(string key, TEUniqueOperationBlock uniqueOperationBlock, ObjectBlock successBlock, ObjectBlock errorBlock);
    }
}
