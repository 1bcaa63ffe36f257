/*
 * Adds five strings to the shared DataProcessingTask members: Url, MetadataUrl, Key, and input and
 * output attribute names. A task made with the default constructor starts with the attribute names
 * "input1" and "output1". The copy and JSON constructors pass the inherited members to the base.
 * ToJson writes "_type", the inherited InputFields, OutputFields and Parameters, and the five
 * strings, without calling a base version.
 */
using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DashboardModel
{
    public class AzureMLDataProcessingTask : DataProcessingTask, IDashboardModelObject, IJSONSerializable
    {

        public string Url { get; set; }
        public string MetadataUrl { get; set; }
        public string Key { get; set; }
        public string InputAttributeName { get; set; }
        public string OutputAttributeName { get; set; }

        public AzureMLDataProcessingTask()
        : base()
        {
            // The JSON constructor does not run this constructor, so a loaded task takes its
            // attribute names only from the JSON and not from these defaults.
            InputAttributeName = "input1";
            OutputAttributeName = "output1";
        }

        public AzureMLDataProcessingTask(AzureMLDataProcessingTask other) : base(other)
        {
            Url = other.Url;
            MetadataUrl = other.MetadataUrl;
            Key = other.Key;
            InputAttributeName = other.InputAttributeName;
            OutputAttributeName = other.OutputAttributeName;
        }

        public AzureMLDataProcessingTask(IReadOnlyDictionary<string, object> json) : base(json)
        {
            Url = JsonUtility.LoadString(json, "Url");
            MetadataUrl = JsonUtility.LoadString(json, "MetadataUrl");
            Key = JsonUtility.LoadString(json, "Key");
            // Whatever LoadString returns for these keys replaces the values directly, with no
            // fallback to "input1" or "output1".
            InputAttributeName = JsonUtility.LoadString(json, "InputAttributeName");
            OutputAttributeName = JsonUtility.LoadString(json, "OutputAttributeName");
        }


        public virtual object Clone()
        {
            return new AzureMLDataProcessingTask(this);
        }

        /// <summary>
        /// The first four keys follow the same layout as AmazonMLDataProcessingTask.ToJson; the
        /// last five belong to this class.
        /// </summary>
        public override Dictionary<string, object> ToJson()
        {
            var dictionary = new Dictionary<string, object>();
            JsonUtility.SaveObject(dictionary, "_type", JsonUtility.GetClassTypeName(this));
            JsonUtility.SaveContainer(dictionary, "InputFields", InputFields);
            JsonUtility.SaveContainer(dictionary, "OutputFields", OutputFields);
            JsonUtility.SaveContainer(dictionary, "Parameters", Parameters);
            JsonUtility.SaveObject(dictionary, "Url", Url);
            JsonUtility.SaveObject(dictionary, "MetadataUrl", MetadataUrl);
            JsonUtility.SaveObject(dictionary, "Key", Key);
            JsonUtility.SaveObject(dictionary, "InputAttributeName", InputAttributeName);
            JsonUtility.SaveObject(dictionary, "OutputAttributeName", OutputAttributeName);
            return dictionary;
        }
    }
}
