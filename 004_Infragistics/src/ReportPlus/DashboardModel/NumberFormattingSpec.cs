using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DashboardModel
{
    /// <summary>
    /// Number display settings: format kind, decimals, grouping, currency, negative style and
    /// thousands/millions scaling.
    /// </summary>
    public class NumberFormattingSpec : FormattingSpec
    {
        #region Properties

        #region Public

        /// <summary>
        /// Gets or sets the type of the format.
        /// </summary>
        /// <value>
        /// The type of the format.
        /// </value>
        public DashboardNumberFormattingType FormatType { get; set; }
        /// <summary>
        /// Gets or sets the decimal digits.
        /// </summary>
        /// <value>
        /// The decimal digits.
        /// </value>
        public int DecimalDigits { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [show grouping separator].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show grouping separator]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowGroupingSeparator { get; set; }
        /// <summary>
        /// Gets or sets the currency symbol.
        /// </summary>
        /// <value>
        /// The currency symbol.
        /// </value>
        public string CurrencySymbol { get; set; }
        /// <summary>
        /// Gets or sets the negative number format.
        /// </summary>
        /// <value>
        /// The negative number format.
        /// </value>
        public DashboardNegativeFormatType NegativeFormat { get; set; }
        /// <summary>
        /// Gets or sets the Millions and Thousands formatting type.
        /// </summary>
        /// <value>
        /// The Millions and Thousands formatting type.
        /// </value>
        public CPMKFormattingType MKFormat { get; set; }

        /// <summary>
        /// Gets or sets whether to show the values or not
        /// </summary>
        public bool ShowDataLabelsInChart { get; set; }

        #endregion // Public

        #endregion // Properties
        #region Constructors

        #region Native

        /// <summary>
        /// Initializes a new instance of the <see cref="NumberFormattingSpec" /> class.
        /// </summary>
        public NumberFormattingSpec()
        {
            this.FormatType = DashboardNumberFormattingType.Number;
            // Defaults are 2 decimals, "$", minus sign, no M/K scaling and chart labels on. The
            // JSON constructor uses the same fallbacks for DecimalDigits and
            // ShowDataLabelsInChart, but not for CurrencySymbol.
            this.DecimalDigits = 2;
            this.CurrencySymbol = "$";
            this.NegativeFormat = DashboardNegativeFormatType.MinusSign;
            this.ShowDataLabelsInChart = true;
            this.MKFormat = CPMKFormattingType.None; // default as None
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumberFormattingSpec"/>
        /// class that is a copy of an existing instance.
        /// </summary>
        /// <param name="other">The <see cref="NumberFormattingSpec" /> to copy.</param>
        public NumberFormattingSpec(NumberFormattingSpec other)
            : base(other)
        {
            this.FormatType = other.FormatType;
            this.DecimalDigits = other.DecimalDigits;
            this.ShowGroupingSeparator = other.ShowGroupingSeparator;
            this.CurrencySymbol = other.CurrencySymbol;
            this.NegativeFormat = other.NegativeFormat;
            this.MKFormat = other.MKFormat;
            this.ShowDataLabelsInChart = other.ShowDataLabelsInChart;
        }

        #endregion // Native

        #region Json

        #region Native Json

        public NumberFormattingSpec(IReadOnlyDictionary<string, object> json)
            : base(json)
        {
            this.FormatType = DashboardEnumDeserialization.ReadNumberFormattingType(JsonUtility.LoadString(json, "FormatType"));
            this.DecimalDigits = JsonUtility.LoadInt(json, "DecimalDigits", 2);
            this.ShowGroupingSeparator = JsonUtility.LoadBool(json, "ShowGroupingSeparator");
            // No default is applied here; a missing key leaves CurrencySymbol to whatever
            // LoadString returns, not "$".
            this.CurrencySymbol = JsonUtility.LoadString(json, "CurrencySymbol");
            this.NegativeFormat = DashboardEnumDeserialization.ReadNegativeFormatType(JsonUtility.LoadString(json, "NegativeFormat"));

            const string MKFormatKey = "MKFormat";
            // Newer JSON stores the enum under "MKFormat". Older JSON has only the bool
            // "ApplyMkFormat": true maps to Auto and false or missing maps to None.
            if (JsonUtility.ContainsKey(json, MKFormatKey))
            {
                this.MKFormat = DashboardEnumDeserialization.ReadMKFormattingType(JsonUtility.LoadString(json, MKFormatKey));
            }
            else
            {
                var applyMK = JsonUtility.LoadBool(json, "ApplyMkFormat");
                this.MKFormat = applyMK ? CPMKFormattingType.Auto : CPMKFormattingType.None;
            }

            this.ShowDataLabelsInChart = JsonUtility.LoadBool(json, "ShowDataLabelsInChart", true);
        }

        #endregion // Native Json
        #endregion // Json

        #endregion // Constructors

        #region Cloning

        /// <summary>
        /// Creates a new instance of the <see cref="NumberFormattingSpec" />
        /// class that a copy of this object.
        /// </summary>
        /// <returns>The object that is a copy of this object.</returns>
        public virtual object Clone()
        {
            return new NumberFormattingSpec(this);
        }

        #endregion // Cloning
        #region Serialization

        /// <summary>
        /// Returns an object that is suitable for JSON serialization.    
        /// Any serilization customization can be done in this method as well.
        /// </summary>
		/// <returns>An json-friendly object representing this NumberFormattingSpec/</returns>
        public override Dictionary<string, object> ToJson()
        {
            var toReturn = new Dictionary<string, object>();

            JsonUtility.SaveObject(toReturn, "_type", JsonUtility.GetClassTypeName(this));

            // OverrideDefaultSettings and Locale come from the base spec and must be written here,
            // since this dictionary is built from scratch.
            JsonUtility.SaveBool(toReturn, "OverrideDefaultSettings", this.OverrideDefaultSettings);
            JsonUtility.SaveObject(toReturn, "Locale", this.Locale);

            JsonUtility.SaveObject(toReturn, "FormatType", DashboardEnumSerialization.WriteNumberFormattingType(this.FormatType));
            JsonUtility.SaveInt(toReturn, "DecimalDigits", this.DecimalDigits);
            JsonUtility.SaveBool(toReturn, "ShowGroupingSeparator", this.ShowGroupingSeparator);
            JsonUtility.SaveObject(toReturn, "CurrencySymbol", this.CurrencySymbol);
            JsonUtility.SaveObject(toReturn, "NegativeFormat", DashboardEnumSerialization.WriteNegativeFormatType(this.NegativeFormat));
            
            const string MKFormatKey = "MKFormat";
            // Only "MKFormat" is written, never "ApplyMkFormat", so the older key disappears after
            // the first save.
            JsonUtility.SaveObject(toReturn, MKFormatKey, DashboardEnumSerialization.WriteMKFormattingType(this.MKFormat));
            
            JsonUtility.SaveBool(toReturn, "ShowDataLabelsInChart", this.ShowDataLabelsInChart);

            return toReturn;
        }

        #endregion // Serialization
    }
}
