/*
 * Stores the settings for a visualization's AI-generated description (text, manual and disabled
 * flags, status, pending text and resolution) and converts them to and from a string-keyed
 * dictionary. The JSON constructor and ToJson read and write the same keys, so a saved object can
 * be loaded back. The copy constructor, used by Clone, copies only the four public settings.
 * ShouldSerialize lets callers skip saving an object whose description and both flags are unset.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;


namespace Infragistics.ReportPlus.DashboardModel
{
	public class VisualizationAI : IDashboardModelObject, IJSONSerializable
    {
        #region Properties

        public string Description { get; set; }
        public bool? Manual { get; set; }
        public bool? Disabled { get; set; }
        public string Status { get; set; }

        #region for internal use
        public string PendingDescription { get; set; }
        public string Resolution { get; set; }

        #endregion //for internal use
        #endregion //Properties

        #region Constructor

        public VisualizationAI()
        {
        }

        /// <summary>
        /// Copies Description, Manual, Disabled and Status only, so a clone starts with
        /// PendingDescription and Resolution null.
        /// </summary>
        public VisualizationAI(VisualizationAI other)
        {
            this.Description = other.Description;
            this.Manual = other.Manual;
            this.Disabled = other.Disabled;
            this.Status = other.Status;
        }

        #endregion // Constructor
        #region IJSONSerializable members

        /// <summary>
        /// IJSONSerializable constructor
        /// </summary>
        /// <param name="json"></param>
        public VisualizationAI(IReadOnlyDictionary<string, object> json)
        {


            // Description is read only when its key exists and otherwise stays null, which matches
            // ToJson leaving the key out when it is null.
            if(JsonUtility.ContainsKey(json, "Description"))
            {
                this.Description = JsonUtility.LoadString(json, "Description");
            }
            this.Manual = JsonUtility.LoadOptionalBool(json, "Manual");
            this.Disabled = JsonUtility.LoadOptionalBool(json, "Disabled");
            this.Status = JsonUtility.LoadString(json, "Status");
            this.PendingDescription = JsonUtility.LoadString(json, "PendingDescription");
            this.Resolution = JsonUtility.LoadString(json, "Resolution");

        }

        #endregion

        #region IDashboardModelObject Members

        public object Clone()
        {
            return new VisualizationAI(this);
        }

        #endregion

        #region IJSONSerializable Members

        #region ToJson method

        /// <summary>
        /// Returns a dictionary describing the state of the object.
        /// </summary>
        /// <returns>A dictionary with string keys and java-serializable values.</returns>
        public Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> json = new Dictionary<string, object>();
            JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));

            // A null Description is left out of the dictionary rather than written, so reloading
            // keeps it null.
            if(this.Description != null)
            {
                JsonUtility.SaveObject(json, "Description", this.Description);
            }

            JsonUtility.SaveOptionalBool(json, "Manual", this.Manual);
            JsonUtility.SaveOptionalBool(json, "Disabled", this.Disabled);
            JsonUtility.SaveObject(json, "Status", this.Status);

            #region for internal use
            JsonUtility.SaveObject(json, "PendingDescription", this.PendingDescription);
            JsonUtility.SaveObject(json, "Resolution", this.Resolution);
            #endregion

            return json;
        }

        /// <summary>
        /// Returns true if Description is set or either flag holds a value. Status,
        /// PendingDescription and Resolution alone never make it true.
        /// </summary>
        public bool ShouldSerialize()
        {
            return this.Description != null ||
                !NativeNullableUtility.IsNullBool(this.Disabled) ||
                !NativeNullableUtility.IsNullBool(this.Manual);
                
        }

        #endregion
        #endregion
    }
}
