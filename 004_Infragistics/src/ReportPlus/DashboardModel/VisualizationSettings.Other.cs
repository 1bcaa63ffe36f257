/*
 * Settings for the Script visualization pair a language name and script text with the base
 * visualization settings. The copy constructor, the JSON constructor and ToJson each handle both
 * strings, with Clone going through the copy constructor.
 */
using Infragistics.ReportPlus.DataLayer;
using System;
using System.Collections.Generic;


namespace Infragistics.ReportPlus.DashboardModel
{
    /// <summary>
    /// Specifies extra settings for the Script visualization
    /// </summary>
    public class ScriptVisualizationSettings : VisualizationSettings
    {
		public string Language { get; set; }
		public string Script { get; set; }

        public ScriptVisualizationSettings()
        {
        }

        public ScriptVisualizationSettings(ScriptVisualizationSettings other) : base(other)
        {
            this.Language = other.Language;
            this.Script = other.Script;
        }

        /// <summary>
        /// The base constructor reads its own fields from the same dictionary before Language and
        /// Script are loaded by key.
        /// </summary>
        public ScriptVisualizationSettings(IReadOnlyDictionary<string, object> json) : base(json)
        {
            this.Language = JsonUtility.LoadString(json, "Language");
            this.Script = JsonUtility.LoadString(json, "Script");
        }

        public virtual object Clone()
        {
            return new ScriptVisualizationSettings(this);
        }

        /// <summary>
        /// Only a type name, VisualizationType, Language and Script are written. base.ToJson is not
        /// called.
        /// </summary>
        public override Dictionary<String, Object> ToJson()
        {
            var json = new Dictionary<String, Object>();
            JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));

            JsonUtility.SaveObject(json, "VisualizationType", VisualizationType);
            JsonUtility.SaveObject(json, "Language", Language);
			JsonUtility.SaveObject(json, "Script", Script);
            return json;
        }

    }   
}
