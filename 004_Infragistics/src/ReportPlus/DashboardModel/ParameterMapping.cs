using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.ReportPlus.DashboardModel
{
    /// <summary>
    /// Defines how a dashboard model parameter maps to either a field from a data source or a fixed value.
    /// </summary>
    public class ParameterMapping : IDashboardModelObject, IJSONSerializable
    {
		#region Properties
        
        #region Public

        /// <summary>
        /// The name of a parameter in a dashboard
        /// </summary>
        public string ParameterName { get; set; }

        /// <summary>
        /// The name of a field in a data source
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// A fixed value from a data source
        /// </summary>
        public object FixedValue { get; set; }

        #endregion // Public

        #endregion // Properties

		#region Constructors
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterMapping" /> class.
        /// </summary>
        public ParameterMapping()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterMapping" />
        /// class that is a copy of an existing instance.
        /// </summary>
        /// <param name="other">The <see cref="ParameterMapping" /> to copy.</param>
        public ParameterMapping(ParameterMapping other)
        {
            // The names are strings and are shared as-is; FixedValue is cloned because it may be a
            // mutable object.
            this.ParameterName = other.ParameterName;
            this.FieldName = other.FieldName;
            this.FixedValue = CloneUtils.CloneObject(other.FixedValue);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterMapping" /> class that is initialized from JSON.
        /// </summary>
        /// <param name="json">The json.</param>
        public ParameterMapping(IReadOnlyDictionary<string, object> json)
        {
            this.ParameterName = JsonUtility.LoadString(json, "ParameterName");
            this.FieldName = JsonUtility.LoadString(json, "FieldName");
            // FieldName and FixedValue are both read with nothing preferring one over the other.
            // When both are set, which one applies is decided by the code that uses the mapping.
            this.FixedValue = JsonUtility.LoadObject(json, "FixedValue");
        }

        #endregion // Constructors

		#region Cloning
        
        /// <summary>
        /// Creates a new instance of the <see cref="ParameterMapping"/>
        /// class that a copy of this object.
        /// </summary>
        /// <returns>The object that is a copy of this object.</returns>
        public virtual object Clone()
        {
            return new ParameterMapping(this);
        }

        #endregion // Cloning

		#region Serialization
        
        /// <summary>
        /// Returns an object that is suitable for JSON serialization.    
        /// Any serilization customization can be done in this method as well.
        /// </summary>
		/// <returns>An json-friendly object representing this ParameterMapping/</returns>
        public virtual Dictionary<string, object> ToJson()
        {
            // No "_type" entry is written, unlike the other model classes here. Readers must build
            // this class directly, for example through FromJson.
            Dictionary<string, object> toReturn = new Dictionary<string, object>();
            JsonUtility.SaveObject(toReturn, "ParameterName", this.ParameterName);
            JsonUtility.SaveObject(toReturn, "FieldName", this.FieldName);
            // FixedValue goes through SaveJsonObject, so an object that serializes itself is
            // stored in that form.
            JsonUtility.SaveJsonObject(toReturn, "FixedValue", this.FixedValue);

            return toReturn;
        }
        
        /// <summary>
        /// Creates and returns a new instance of the <see cref="ParameterMapping"/>
        /// class from the specified JSON object.
        /// </summary>
        /// <param name="json">The json.</param>
        /// <returns>A new instance of the <see cref="ParameterMapping" /> class.</returns>
        public static ParameterMapping FromJson(IReadOnlyDictionary<string, object> json)
        {
            return new ParameterMapping(json);
        }
        
        #endregion // Serialization
    }
}
