/*
 * Holds one parameter of a dashboard action: a namespace, a name, a source kind and a value, all
 * settable. Instances come from the default constructor, from a copy, or from a JSON dictionary.
 * ToJson writes the same four keys that the JSON constructor reads, and it passes the source kind
 * through the enum serialization helpers.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DashboardModel
{
    public class ActionParameter : IDashboardModelObject, Infragistics.ReportPlus.DashboardModel.IJSONSerializable
    {
        public string Namespace { get; set; }
        public string Name { get; set; }
        public DashboardActionParameterSourceType Type { get; set; }
        public string Value { get; set; }

        #region Constructors
        public ActionParameter() 
        {
            // Only Type gets a starting value here; Namespace, Name and Value stay null until they
            // are set.
            this.Type = DashboardActionParameterSourceType.Column;
        }

        /// <summary>
        /// Copies the four properties one by one. Clone builds its copy through this constructor.
        /// other must not be null, or the first read throws NullReferenceException.
        /// </summary>
        public ActionParameter(ActionParameter other)
        {
            this.Namespace  = other.Namespace;
            this.Name       = other.Name;
            this.Type       = other.Type;
            this.Value      = other.Value;
        }

        public ActionParameter(IReadOnlyDictionary<string, object> json)
        {
            this.Namespace  = DataLayer.JsonUtility.LoadString(json, "Namespace");
            this.Name       = DataLayer.JsonUtility.LoadString(json, "Name");
            this.Type       = DashboardEnumDeserialization.ReadActionParameterSourceType(DataLayer.JsonUtility.LoadString(json, "Type"));
            this.Value      = DataLayer.JsonUtility.LoadString(json, "Value");
        }

        #endregion  // Constructors

        #region Base class overrides

        public virtual object Clone()
        {
            return new ActionParameter(this);
        }

        #endregion  // Base class overrides

        #region IJSONSerializable
        public virtual Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> json = new Dictionary<string, object>();

            DataLayer.JsonUtility.SaveObject(json, "Namespace", this.Namespace);
            DataLayer.JsonUtility.SaveObject(json, "Name", this.Name);
            // Type is stored as its text token, not as a number. A value with no case in the
            // writer is stored as "Column".
            DataLayer.JsonUtility.SaveObject(json, "Type", DashboardEnumSerialization.WriteActionParameterSourceType(this.Type));
            DataLayer.JsonUtility.SaveObject(json, "Value", this.Value);

            return json;
        }

        public static ActionParameter FromJson(IReadOnlyDictionary<string, object> json)
        {
            return new ActionParameter(json);
        }
        #endregion // IJSONSerializable
    }
}
