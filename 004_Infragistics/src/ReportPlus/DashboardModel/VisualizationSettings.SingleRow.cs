using Infragistics.ReportPlus.DataLayer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.ReportPlus.DashboardModel
{
    /// <summary>
    /// Contains the visualization specific settings for the Single Row visualization
    /// </summary>
    public class SingleRowVisualizationSettings : VisualizationSettings
    {
        /// <summary>
        /// Constructs a settings instance
        /// </summary>
        public SingleRowVisualizationSettings()
        {
        }

        /// <summary>
        /// Clones a settings instance
        /// </summary>
        public SingleRowVisualizationSettings(SingleRowVisualizationSettings other) : base(other)
        {
        }

        /// <summary>
        /// Constructs an instance with initial values from a JSON object
        /// </summary>
        /// <param name="json"></param>
        public SingleRowVisualizationSettings(IReadOnlyDictionary<string, object> json) : base(json)
        {
        }

        /// <summary>
        /// Clones a settings instance
        /// </summary>
        public virtual object Clone()
        {
            // There are no own fields, so cloning relies on the base copy constructor.
            return new SingleRowVisualizationSettings(this);
        }
        
        /// <summary>
        /// Returns a JSON object that contains this instance's properties
        /// </summary>
        /// <returns></returns>
        public override Dictionary<String, Object> ToJson()
        {
            var json = new Dictionary<String, Object>();
            // This dictionary is built from scratch instead of extending base.ToJson. Only "_type"
            // and "VisualizationType" are written, so any other base settings are not saved by
            // this override. The JSON constructor reads nothing beyond what the base reads.
            JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
            JsonUtility.SaveObject(json, "VisualizationType", this.VisualizationType);
            return json;
        }
    }
}
