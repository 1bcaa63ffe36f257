/*
 * Pairs a data source with a widget and supports copying and a JSON round trip under the keys
 * "DataSource" and "Widget". Copies go through CloneUtils.CloneObject for each member.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
    using System;
    using System.Collections.Generic;

    using Infragistics.ReportPlus.DataLayer;

    public class PublicWidget : IDashboardModelObject, IJSONSerializable
    {
        //Properties
        //----------
        public BaseDataSource DataSource { set; get; }
        public Widget Widget { set; get; }

        //Constructors
        //------------
        public PublicWidget() 
        {
        }

        public PublicWidget(PublicWidget other)
        {
            DataSource = (BaseDataSource)CloneUtils.CloneObject(other.DataSource);
            Widget = (Widget)CloneUtils.CloneObject(other.Widget);
        }

        public PublicWidget(System.Collections.Generic.IReadOnlyDictionary<System.String, System.Object> json)
        {
            //DataSource
            if (JsonUtility.ContainsKey(json, "DataSource")) {
                // The data source goes through BaseDataSource.FromJson, which picks its concrete
                // type, while the widget is constructed directly. An absent key leaves the
                // matching property null.
                this.DataSource = BaseDataSource.FromJson(NativeDataLayerUtility.GetJsonObject(json["DataSource"]));
            }

            //Widget
            if (JsonUtility.ContainsKey(json, "Widget")) {
                this.Widget = new Widget(NativeDataLayerUtility.GetJsonObject(json["Widget"]));
            }
        }

        //Methods
        //-------
        public virtual System.Object Clone()
        {
            return new PublicWidget(this);
        }

        public virtual System.Collections.Generic.Dictionary<System.String, System.Object> ToJson()
        {
            System.Collections.Generic.Dictionary<System.String, System.Object> json = new System.Collections.Generic.Dictionary<System.String, System.Object>();
            // No "_type" entry is written. The JSON constructor needs none, since it always builds
            // a PublicWidget.
            JsonUtility.SaveJsonObject(json, "DataSource", DataSource);
            JsonUtility.SaveJsonObject(json, "Widget", Widget);
            return json;
        }

        /// <summary>
        /// Static entry point that simply runs the JSON constructor.
        /// </summary>
        public static PublicWidget FromJson(System.Collections.Generic.IReadOnlyDictionary<System.String, System.Object> json)
        {
            return new PublicWidget(json);
        }
    }
}
