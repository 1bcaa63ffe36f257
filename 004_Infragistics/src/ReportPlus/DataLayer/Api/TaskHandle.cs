/*
 * Holds small data-layer value types. TaskHandle is a cancellation flag that fans out to child
 * handles and an optional callback. TimeValue is a plain time-of-day holder. XmlaCubeInfo
 * round-trips its last schema update through a JSON dictionary under the key lastSchemaUpdate.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Api.Dataset;

namespace Infragistics.ReportPlus.DataLayer.Api
{

    public class TaskHandle
    {
        private readonly DataLayerAsyncBlock onCancel;
        public bool IsCancelled { get; private set; }

        public TaskHandle InternalTask
        {
            // The getter exposes only the first child, and the setter replaces the whole child
            // list, dropping tasks added earlier through AddInternalTask.
            get => internalTasks != null && internalTasks.Count > 0 ? (TaskHandle)internalTasks[0] : null;
			set {
				internalTasks = new CPList();
				internalTasks.Add(value);
			}
		}
		private CPList internalTasks;

        public TaskHandle() : this(null) { }

        public TaskHandle(DataLayerAsyncBlock cancelHandler)
        {
            onCancel = cancelHandler;
            IsCancelled = false;
        }

        public void AddInternalTask(TaskHandle t)
        {
            if (internalTasks == null)
            {
                internalTasks = new CPList();
            }

            internalTasks.Add(t);
        }

        /// <summary>
        /// Children are cancelled depth-first before this handle's own onCancel runs. Nothing
        /// guards against repeat calls, so cancelling twice runs the children and the callback
        /// again.
        /// </summary>
        public void Cancel()
        {
            IsCancelled = true;
            if (internalTasks != null)
            {
                var len = internalTasks.Count;
                for (var i = 0; i < len; i++)
                {
                    ((TaskHandle)internalTasks[i]).Cancel();
                }
            }
            if (onCancel != null)
            {
                onCancel();
            }
        }
    }

    public class TimeValue
    {
        public int hour, minute, second, millisecond;

        public TimeValue(int h, int m, int s, int ms)
        {
            this.hour = h;
            this.minute = m;
            this.second = s;
            this.millisecond = ms;
        }
    }

    public class XmlaCubeInfo
    {

        /// <summary>
        /// Shared instance whose LastSchemaUpdate is null.
        /// </summary>
        public readonly static XmlaCubeInfo DummyCubeInfo = new XmlaCubeInfo(default(DateTime?));

        public DateTime? LastSchemaUpdate { get; private set; }

        public XmlaCubeInfo(DateTime? lastSchemaUpdate)
        {
            this.LastSchemaUpdate = lastSchemaUpdate;
        }

        /// <summary>
        /// Reads the same key that ToJson writes, so the two stay symmetric.
        /// </summary>
        public XmlaCubeInfo(Dictionary<String, Object> json)
        {
            LastSchemaUpdate = JsonUtility.LoadDateTime(json, "lastSchemaUpdate");
        }

        public Dictionary<String, Object> ToJson()
        {
            Dictionary<String, Object> json = new Dictionary<String, Object>();
            JsonUtility.SaveObject(json, "lastSchemaUpdate", LastSchemaUpdate);
            return json;
        }
    }
}
