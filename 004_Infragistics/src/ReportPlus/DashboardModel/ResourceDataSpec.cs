/*
 * A data spec with no fields of its own, so every constructor only runs the base constructor. Its
 * capability flags are fixed: data filters are supported, but date and numeric aggregation,
 * tabular shape and XMLA are not. ToJson writes a type tag plus the inherited DataSourceItem,
 * Expiration and Bindings.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
    using System;
    using System.Collections.Generic;

    using Infragistics.ReportPlus.DataLayer;

    public class ResourceDataSpec: DataSpec, IDashboardModelObject, IJSONSerializable
    {
        //Constructors
        //------------
        public ResourceDataSpec()
        :base()
        {
        }

        public ResourceDataSpec(ResourceDataSpec other)
        :base(other)
        {
        }

        public ResourceDataSpec(System.Collections.Generic.IReadOnlyDictionary<System.String, System.Object> json)
        :base((System.Collections.Generic.IReadOnlyDictionary<System.String,System.Object>)json)
        {
        }

        //Methods
        //-------
        public virtual object Clone()
        {
            return new ResourceDataSpec(this);
        }

        public override System.Collections.Generic.Dictionary<string, object> ToJson()
        {
            Dictionary<String, Object> json = new Dictionary<String, Object>();
            JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
            JsonUtility.SaveJsonObject(json, "DataSourceItem", DataSourceItem);
            JsonUtility.SaveInt(json, "Expiration", Expiration);
            JsonUtility.SaveJsonObject(json, "Bindings", Bindings);
            return json;
        }


        /// <summary>
        /// These overrides are constants. For example, a pivot spec's GetSections given this data
        /// spec passes IsXmla false into both of its sections.
        /// </summary>
        public override bool SupportsDateAggregation { get { return false; } }

        public override bool SupportsDataFilters { get { return true; } }

        public override bool IsTabular { get { return false; } }

        public override bool IsXmla { get { return false; } }

        public override bool SupportsNumericAggregation { get { return false; } }
    }
}
