/*
 * Names a field to filter on plus an IsDynamic flag. The copy constructor duplicates both values,
 * and ToJson and the JSON constructor use the same two keys, so a saved filter reads back with
 * equal values.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
    using System;
    using System.Collections.Generic;

    using Infragistics.ReportPlus.DataLayer;

    public class QuickFilter : IDashboardModelObject, IJSONSerializable
    {
        //Properties
        //----------
        public String FieldName 
        {
            get;
            set;
        }
        public bool IsDynamic
        {
            get;
            set;
        }

        //Constructors
        //------------
        public QuickFilter()
        {
        }

        public QuickFilter(QuickFilter other)
        {
            FieldName = other.FieldName;
            IsDynamic = other.IsDynamic;
        }

        public QuickFilter(System.Collections.Generic.IReadOnlyDictionary<System.String, System.Object> json)
        {
            // Both values are read through JsonUtility loaders keyed by the names ToJson writes.
            FieldName = JsonUtility.LoadString(json, "FieldName");
            IsDynamic = JsonUtility.LoadBool(json, "IsDynamic");
        }

        //Methods
        //-------
        public virtual object Clone()
        {
            return new QuickFilter(this);
        }

        public virtual System.Collections.Generic.Dictionary<System.String, System.Object> ToJson()
        {
            System.Collections.Generic.Dictionary<System.String, System.Object> json = new System.Collections.Generic.Dictionary<System.String, System.Object>();
            // No type tag is written, because FromJson builds a QuickFilter regardless of content.
            JsonUtility.SaveObject(json, "FieldName", FieldName);
            JsonUtility.SaveBool(json, "IsDynamic", IsDynamic);
            return json;
        }

        /// <summary>
        /// Wraps the JSON constructor so callers can deserialize through a static method.
        /// </summary>
        public static QuickFilter FromJson(System.Collections.Generic.IReadOnlyDictionary<System.String, System.Object> json)
        {
            return new QuickFilter(json);
        }
    }
}
