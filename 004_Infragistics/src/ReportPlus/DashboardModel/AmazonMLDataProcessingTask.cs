/*
 * Adds a Url and a Key to the shared DataProcessingTask members. The base constructors set up the
 * inherited members for both copying and JSON loading. ToJson writes the inherited InputFields,
 * OutputFields and Parameters itself, together with a "_type" class name and the two new strings,
 * without calling a base version.
 */
using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DashboardModel
{
    public class AmazonMLDataProcessingTask: DataProcessingTask, IDashboardModelObject, IJSONSerializable
    {

        public string Url { get; set; }
        public string Key { get; set; }

        public AmazonMLDataProcessingTask()
        : base()
        {
        }

        public AmazonMLDataProcessingTask(AmazonMLDataProcessingTask other) : base(other)
        {
            Url = other.Url;
            Key = other.Key;
        }

        public AmazonMLDataProcessingTask(IReadOnlyDictionary<string, object> json) : base(json)
        {
            Url = JsonUtility.LoadString(json, "Url");
            Key = JsonUtility.LoadString(json, "Key");
        }


        public virtual object Clone()
        {
            return new AmazonMLDataProcessingTask(this);
        }

        public override Dictionary<string, object> ToJson()
        {
            var dictionary = new Dictionary<string, object>();
            // Writes the concrete class name first, following the "_type" convention the model's
            // polymorphic loaders switch on.
            JsonUtility.SaveObject(dictionary, "_type", JsonUtility.GetClassTypeName(this));
            // These three inherited lists are saved here because ToJson builds its dictionary from
            // scratch rather than extending a base result.
            JsonUtility.SaveContainer(dictionary, "InputFields", InputFields);
            JsonUtility.SaveContainer(dictionary, "OutputFields", OutputFields);
            JsonUtility.SaveContainer(dictionary, "Parameters", Parameters);
            JsonUtility.SaveObject(dictionary, "Url", Url);
            JsonUtility.SaveObject(dictionary, "Key", Key);
            return dictionary;
        }
    }
}
