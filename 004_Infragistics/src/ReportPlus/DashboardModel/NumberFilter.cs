using Infragistics.ReportPlus.DataLayer;
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DashboardModel
{
    /// <summary>
    /// Column filter for number fields.
    /// It can filter by rule type and a value.
    /// </summary>
    public class NumberFilter : Filter
    {
        #region Properties

        #region Public

        /// <summary>
        /// Available number rule types
        /// </summary>
        public DashboardNumberRuleType RuleType { get; set; }

        /// <summary>
        /// Gets or sets the filter value.
        /// </summary>
        /// <value>
        /// The filter value.
        /// </value>
        public Double? Value { get; set; }

        #endregion // Public

        #endregion // Properties

        #region Constructors        

        #region Native
        
        /// <summary>
        /// Initializes a new instance of the <see cref="NumberFilter"/> class.
        /// </summary>
        public NumberFilter()
            : base()
        {
            // Starts with no rule and a null Value.
            this.RuleType = DashboardNumberRuleType.None;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumberFilter"/> class from another instance.
        /// </summary>
        /// <param name="other">The <see cref="NumberFilter"/> object to copy from.</param>
        public NumberFilter(NumberFilter other)
            : base(other)
        {
            this.RuleType = other.RuleType;
            this.Value = other.Value;
        }

        #endregion // Native

        #region JSON

        /// <summary>
        /// Initializes a new instance of the <see cref="NumberFilter"/> class from an instance serialized as JSON.
        /// </summary>
        /// <param name="json">The object containing serialized properties of a <see cref="NumberFilter"/></param>
        public NumberFilter(IReadOnlyDictionary<string, object> json)
            : base(json)
        {
            // RuleType is read back with the same enum string format that WriteNumberRuleType
            // produces in ToJson.
            this.RuleType = DashboardEnumDeserialization.ReadNumberRuleType(JsonUtility.LoadString(json, "RuleType"));
            // Value is optional. A missing key gives null rather than zero, so "no value" stays
            // distinct from 0.
            this.Value = JsonUtility.LoadOptionalDouble(json, "Value");
        }

        #endregion // JSON     

        #endregion // Constructors

        #region Cloning

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public virtual object Clone()
        {
            return new NumberFilter(this);
        }

        #endregion // Cloning

        #region Serialization

        /// <summary>
        /// Returns an object that is suitable for JSON serialization.    
        /// Any serialization customization can be done in this method as well.
        /// </summary>
		/// <returns>An json-friendly object representing this NumberFilter/</returns>
        public override Dictionary<string, object> ToJson()
        {
            var toReturn = new Dictionary<string, object>();

            JsonUtility.SaveObject(toReturn, "_type", JsonUtility.GetClassTypeName(this));
            // Filter fields from the base class are written here by hand. Only FilterType and
            // SelectedValues are saved, so any other base state is not kept.
            JsonUtility.SaveObject(toReturn, "FilterType", DashboardEnumSerialization.WriteFilterEnumType(this.FilterType));
            JsonUtility.SaveContainer(toReturn, "SelectedValues", this.SelectedValues);

            JsonUtility.SaveObject(toReturn, "RuleType", DashboardEnumSerialization.WriteNumberRuleType(this.RuleType));
            JsonUtility.SaveOptionalDouble(toReturn, "Value", this.Value);
            
            return toReturn;
        }

        #endregion // Serialization
    }
}
