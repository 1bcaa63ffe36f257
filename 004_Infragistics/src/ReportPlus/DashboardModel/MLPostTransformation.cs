using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.ReportPlus.DashboardModel
{
    /// <summary>
    /// Post-processing step that runs a DataProcessingTask over the results.
    /// </summary>
    public class MLPostTransformation : PostTransformation
    {
		#region Properties

        #region Public
        
        public DataProcessingTask DataProcessingTask { get; set; }
        public bool AppendResults { get; set; }

        #endregion // Public

        #endregion // Properties

		#region Constructors
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MLPostTransformation" /> class.
        /// </summary>
        public MLPostTransformation()
        {
            // Results are not appended unless this is set; the JSON constructor also defaults to
            // false when the key is missing.
            this.AppendResults = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MLPostTransformation" />
        /// class that is a copy of an existing instance.
        /// </summary>
        /// <param name="other">The <see cref="MLPostTransformation" /> to copy.</param>
        public MLPostTransformation(MLPostTransformation other)
            : base(other)
        {
            // The task is cloned so that copies don't share it.
            this.DataProcessingTask = (DataProcessingTask)CloneUtils.CloneObject(other.DataProcessingTask);
            this.AppendResults = other.AppendResults;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MLPostTransformation" /> class that is initialized from JSON.
        /// </summary>
        /// <param name="json">The json.</param>
        public MLPostTransformation(IReadOnlyDictionary<string, object> json)
            : base(json)
        {
            if (JsonUtility.ContainsKey(json, "DataProcessingTask"))
            {
                // The key is optional; without it DataProcessingTask stays null.
                this.DataProcessingTask = DataProcessingTask.FromJson(NativeDataLayerUtility.GetJsonObject(json["DataProcessingTask"]));
            }
            this.AppendResults = JsonUtility.LoadBool(json, "AppendResults", false);
        }

        #endregion // Constructors       

		#region Cloning
        
        /// <summary>
        /// Creates a new instance of the <see cref="MLPostTransformation"/>
        /// class that a copy of this object.
        /// </summary>
        /// <returns>The object that is a copy of this object.</returns>
        public virtual object Clone()
        {
            return new MLPostTransformation(this);
        }

        #endregion // Cloning

		#region Serialization
        
        /// <summary>
        /// Returns an object that is suitable for JSON serialization.    
        /// Any serilization customization can be done in this method as well.
        /// </summary>
		/// <returns>An json-friendly object representing this MLPostTransformation/</returns>
        public override Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> toReturn = new Dictionary<string, object>();
            JsonUtility.SaveObject(toReturn, "_type", JsonUtility.GetClassTypeName(this));
            // A null task is passed to SaveJsonObject unchanged; what is written for null is up to
            // JsonUtility.
            JsonUtility.SaveJsonObject(toReturn, "DataProcessingTask", this.DataProcessingTask);
            JsonUtility.SaveBool(toReturn, "AppendResults", this.AppendResults);
            return toReturn;
        }
        
        #endregion // Serialization
    }
}
