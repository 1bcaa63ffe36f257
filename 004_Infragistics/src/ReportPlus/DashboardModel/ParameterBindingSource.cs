using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.ReportPlus.DashboardModel
{
    /// <summary>
    /// Defines a widget binding to parameter source
    /// </summary>
    public class ParameterBindingSource : BindingSource
    {
		#region Properties
        
        #region Public

        /// <summary>
        /// Name of the dashboard parameter the widget binds to. It is not checked here.
        /// </summary>
        public string ParameterName { get; set; }

        #endregion // Public

        #endregion // Properties

		#region Constructors
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterBindingSource" /> class.
        /// </summary>
        public ParameterBindingSource()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterBindingSource" />
        /// class that is a copy of an existing instance.
        /// </summary>
        /// <param name="other">The <see cref="ParameterBindingSource" /> to copy.</param>
        public ParameterBindingSource(ParameterBindingSource other)
            : base(other)
        {
            this.ParameterName = other.ParameterName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterBindingSource" /> class that is initialized from JSON.
        /// </summary>
        /// <param name="json">The json.</param>
        public ParameterBindingSource(IReadOnlyDictionary<string, object> json)
            : base(json)
        {
            // A missing key leaves ParameterName to LoadString's default.
            this.ParameterName = JsonUtility.LoadString(json, "ParameterName");
        }

        #endregion // Constructors

		#region Cloning
        
        /// <summary>
        /// Creates a new instance of the <see cref="ParameterBindingSource"/>
        /// class that a copy of this object.
        /// </summary>
        /// <returns>The object that is a copy of this object.</returns>
        public virtual object Clone()
        {
            return new ParameterBindingSource(this);
        }

        #endregion // Cloning

		#region Serialization
        
        /// <summary>
        /// Returns an object that is suitable for JSON serialization.    
        /// Any serilization customization can be done in this method as well.
        /// </summary>
		/// <returns>An json-friendly object representing this ParameterBindingSource/</returns>
        public override Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> toReturn = new Dictionary<string, object>();
            // Only the type and ParameterName are written, so any base BindingSource state is not
            // saved.
            JsonUtility.SaveObject(toReturn, "_type", JsonUtility.GetClassTypeName(this));
            JsonUtility.SaveObject(toReturn, "ParameterName", this.ParameterName);

            return toReturn;
        }
        
        #endregion // Serialization
    }
}
