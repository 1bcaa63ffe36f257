using Infragistics.ReportPlus.DataLayer;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;



namespace Infragistics.ReportPlus.DashboardModel
{
    /// <summary>
    /// Specifies an additional table with its alias and data processing task
    /// </summary>
    public class ServiceAdditionalTable : IDashboardModelObject, IJSONSerializable
    {
        /// <summary>
        /// Constructs an instance of the ServiceAdditionalTable class
        /// </summary>
        public ServiceAdditionalTable()
        {
        }

        /// <summary>
        /// Clones an instance of the ServiceAdditionalTable class
        /// </summary>
        public ServiceAdditionalTable(ServiceAdditionalTable other)
        {           
            // Alias is a string and can be shared. The task is copied through CloneUtils so the
            // clone has its own DataProcessingTask reference.
            this.Alias = other.Alias;
            this.DataProcessingTask = (DataProcessingTask)CloneUtils.CloneObject(other.DataProcessingTask);
        }

        /// <summary>
        /// Constructs an instance of the ServiceAdditionalTable class from JSON data
        /// </summary>
        public ServiceAdditionalTable(IReadOnlyDictionary<string, object> json)
        {
            this.Alias = JsonUtility.LoadString(json, "Alias");
            // When the key is absent, DataProcessingTask stays null. ToJson then passes null to
            // SaveJsonObject.
            if (JsonUtility.ContainsKey(json, "DataProcessingTask"))
            {
                this.DataProcessingTask = Infragistics.ReportPlus.DashboardModel.DataProcessingTask.FromJson(NativeDataLayerUtility.GetJsonObject(json["DataProcessingTask"]));
            }
        }

        /// <summary>
        /// The alias of this (additional) table
        /// </summary>
        public string Alias { get; set; }

        /// <summary>
        /// The data processing task for this table
        /// </summary>
        public DataProcessingTask DataProcessingTask { get; set; }

        /// <summary>
        /// Clones an instance of the ServiceAdditionalTable class
        /// </summary>
        public virtual object Clone()
        {
            return new ServiceAdditionalTable(this);
        }

        /// <summary>
        /// Saves the serialized instance in JSON format
        /// </summary>
        public virtual Dictionary<String, Object> ToJson()
        {
            // No "_type" key is written, unlike the data specs. Reading always goes through
            // FromJson on this class, which builds a ServiceAdditionalTable directly.
            var json = new Dictionary<String, Object>();
            JsonUtility.SaveObject(json, "Alias", Alias);
            JsonUtility.SaveJsonObject(json, "DataProcessingTask", DataProcessingTask);
            return json;
        }

        /// <summary>
        /// Creates an instance of the type from its JSON serialization.
        /// </summary>
        /// <returns></returns>
        public static ServiceAdditionalTable FromJson(IReadOnlyDictionary<string, object> json)
        {
            // A static factory matching the JSON constructor, so callers can load tables the same
            // way other model types are loaded.
            return new ServiceAdditionalTable(json);
        }
    }
}
