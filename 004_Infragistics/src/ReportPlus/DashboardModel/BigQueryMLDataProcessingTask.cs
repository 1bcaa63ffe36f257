/*
 * A data processing task that adds a ModelId string to the fields inherited from
 * DataProcessingTask. It is built empty, copied or read from JSON, and Clone goes through the copy
 * constructor. ToJson writes the class type name, the inherited InputFields, OutputFields and
 * Parameters containers, and ModelId.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
    public class BigQueryMLDataProcessingTask : DataProcessingTask, IDashboardModelObject
    {
        public string ModelId { get; set; }

        public BigQueryMLDataProcessingTask()
            : base()
        {
        }

        public BigQueryMLDataProcessingTask(BigQueryMLDataProcessingTask other)
            : base(other)
        {
            this.ModelId = other.ModelId;
        }

        public BigQueryMLDataProcessingTask(IReadOnlyDictionary<string, object> json)
            : base(json)
        {
            this.ModelId = JsonUtility.LoadString(json, "ModelId");
        }

        /// <summary>
        /// Clone returns a new instance built by the copy constructor, which first runs the base
        /// copy constructor.
        /// </summary>
        public virtual object Clone()
        {
            return new BigQueryMLDataProcessingTask(this);
        }

        /// <summary>
        /// The "ModelId" key written here is the same one the JSON constructor reads back.
        /// </summary>
        public override Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> json = new Dictionary<string, object>();
            JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
            JsonUtility.SaveContainer(json, "InputFields", InputFields);
            JsonUtility.SaveContainer(json, "OutputFields", OutputFields);
            JsonUtility.SaveContainer(json, "Parameters", Parameters);
            JsonUtility.SaveObject(json, "ModelId", ModelId);
            return json;
        }

    }
}
