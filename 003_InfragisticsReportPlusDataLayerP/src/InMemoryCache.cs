/*
 * Keeps one cached value per key in ExcelParser.cache and builds that value for only one caller at
 * a time per key. Each key gets its own lock object, created under a double-checked lock on the
 * shared map. Concurrent GetOrCreate calls for the same key therefore run one after another, and
 * later calls find the stored value, while different keys proceed in parallel.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Engine.Db;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel
{
    internal static class InMemoryCache
    {        
        class ProcessQueueManager
        {
            private static readonly IDictionary<string, object> Requests = new ConcurrentDictionary<string, object>();

            public T EnqueueAndRun<T>(string key, Func<T> func)
            {
                object lockObject;
                if (!Requests.TryGetValue(key, out lockObject))
                    lock (Requests)
                        if (!Requests.TryGetValue(key, out lockObject))
                            Requests[key] = lockObject = new object();

                lock (lockObject)
                {
                    return func.Invoke();
                }
            }
        }

        private static ProcessQueueManager _processManager;
        /// <summary>
        /// Created lazily without a lock; an extra instance would still share the static Requests
        /// map.
        /// </summary>
        private static ProcessQueueManager ProcessManager
        {
            get
            {
                if (_processManager == null)
                    _processManager = new ProcessQueueManager();

                return _processManager;
            }
        }

        public static T GetOrCreate<T>(string key, DateTime? createdAfter, Func<T> produce)
        {
            return ProcessManager.EnqueueAndRun(key, (() =>
            {
                T data = default(T);
                // data is read right after this call, so only a result delivered before
                // GetCachedObject returns counts as a hit; failures are logged and treated as a
                // miss.
                ExcelParser.cache.GetCachedObject(key, createdAfter, res =>
                {
                    data = (T)res;   
                }, e =>
                {
                    LoggerFactory.Instance.GetLogger().Error("Failed to get cached object in excel parser: {}", e);
                });

                if (data == null)
                {
                    data = produce();

                    // Store failures are only logged; the produced value is returned either way.
                    ExcelParser.cache.StoreObject(key, data, () => { }, e =>
                    {
                        LoggerFactory.Instance.GetLogger().Error("Failed to save cached object in excel parser: {}", e);
                    });
                }

                return data;
            }));
        }
    }
}
