using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.ReportPlus.DashboardModel
{
    /// <summary>
    /// Post-processing step with no settings of its own; only its type is kept.
    /// </summary>
    public class OutliersTransformation : PostTransformation
    {
		#region Constructors
        
        /// <summary>
        /// Initializes a new instance of the <see cref="OutliersTransformation" /> class.
        /// </summary>
        public OutliersTransformation()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OutliersTransformation" />
        /// class that is a copy of an existing instance.
        /// </summary>
        /// <param name="other">The <see cref="OutliersTransformation" /> to copy.</param>
        public OutliersTransformation(OutliersTransformation other)
            : base(other)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OutliersTransformation" /> class that is initialized from JSON.
        /// </summary>
        /// <param name="json">The json.</param>
        public OutliersTransformation(IReadOnlyDictionary<string, object> json)
            : base(json)
        {
        }

        #endregion // Constructors

		#region Cloning
        
        /// <summary>
        /// Creates a new instance of the <see cref="OutliersTransformation"/>
        /// class that a copy of this object.
        /// </summary>
        /// <returns>The object that is a copy of this object.</returns>
        public virtual object Clone()
        {
            return new OutliersTransformation(this);
        }

        #endregion // Cloning

		#region Serialization
        
        /// <summary>
        /// Returns an object that is suitable for JSON serialization.    
        /// Any serilization customization can be done in this method as well.
        /// </summary>
		/// <returns>An json-friendly object representing this OutliersTransformation/</returns>
        public override Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> toReturn = new Dictionary<string, object>();
            // Only "_type" is written, so any state held by the base PostTransformation is not
            // kept in JSON.
            JsonUtility.SaveObject(toReturn, "_type", JsonUtility.GetClassTypeName(this));
            return toReturn;
        }
        
        #endregion // Serialization
    }
}
