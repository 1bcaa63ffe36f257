/*
 * Holds the hue, saturation and luminance of a DrawingML HSL effect as nullable integers, where
 * null means the attribute is absent. The static Read takes them from the reader's current element
 * through out parameters, and the static Write opens an "a"-prefixed element and writes whichever
 * values are present, leaving the element open for the caller to close. Read and Write work on
 * parameters, not on an instance, so callers move values between them and the properties.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    #region Using directives

    using System;
    using System.Globalization;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;


    #endregion


    /// <summary>
    /// Hue, saturation, luminance model.
    /// </summary>
    internal class CT_HSLEffect
    {
        #region Constants

        /// <summary>
        /// Read reports a missing attribute as null, not as these values.
        /// </summary>
        internal const int DefaultLum = 0;
        internal const int DefaultSat = 0;
        internal const int DefaultHue = 0;

        #endregion // Constants

        #region Member variables

        private int? hueField;

		private int? satField;

		private int? lumField;
        #endregion // Member variables

        #region Constructor

        public CT_HSLEffect() 
		{
            
		}

        #endregion // Constructor

        #region Properties
        
		/// <summary>
		/// Gets or sets Hue
		/// </summary>
		public int? Hue
        {
            get
            {
                return this.hueField;
            }
            set
            {
                this.hueField = value;
            }
        }
		
		/// <summary>
		/// Gets or sets Sat
		/// </summary>
		public int? Sat
        {
            get
            {
                return this.satField;
            }
            set
            {
                this.satField = value;
            }
        }
		
		/// <summary>
		/// Gets or sets Lum
		/// </summary>
		public int? Lum
        {
            get
            {
                return this.lumField;
            }
            set
            {
                this.lumField = value;
            }
        }

        #endregion // Properties

        #region Methods

        #region Static Methods

        #region Read

        internal static void Read(XmlPartManagerBase partManager, out int? hue, out int? sat, out int? lum)
        {
            // Every output starts null so an attribute missing from the element stays null;
            // unknown attributes fall through the switch and are ignored, and a repeated one keeps
            // its last value.
            hue = null;
            sat = null;
            lum = null;

            foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (av.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "hue":
                        // Parsing uses the invariant culture, so "-5000" gives -5000, while
                        // "1,000" or a value beyond int range throws instead of being skipped,
                        // ending the read.
                        hue = int.Parse(av.Value, CultureInfo.InvariantCulture);
                        continue;
                    case "sat":
                        sat = int.Parse(av.Value, CultureInfo.InvariantCulture);
                        continue;
                    case "lum":
                        lum = int.Parse(av.Value, CultureInfo.InvariantCulture);
                        continue;
                }
            }
        } 

        #endregion // Read

        #region Write

        /// <summary>
        /// The optional parameters run hue, lum, sat, unlike Read's hue, sat, lum, so positional
        /// callers must swap the last two; named arguments avoid the mix-up.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, String elementName, int? hue = null, int? lum = null, int? sat = null)
        {
            // The start element is not closed here; the caller writes any children and the end
            // element.
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");
            String displayValue = null;
            String attName = null;
            // Write optional attribute "hue"
            if (hue.HasValue)
            {
                // Now write out the data
                attName = "hue";
                // Example: hue 120, lum null and sat 50 write hue="120" and sat="50" and no lum
                // attribute; with all three null the element has no attributes.
                displayValue = hue.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attName, displayValue);
            }
            // Write optional attribute "lum"
            if (lum.HasValue)
            {
                // Now write out the data
                attName = "lum";
                displayValue = lum.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attName, displayValue);
            }
            // Write optional attribute "sat"
            if (sat.HasValue)
            {
                // Now write out the data
                attName = "sat";
                displayValue = sat.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attName, displayValue);
            }
        } 

        #endregion // Write

        #endregion // Static Methods

        #region Overrides

        /// <summary>
        /// Returns the type name.
        /// </summary>
        public override string ToString()
        {
            // Uses the runtime type, so a subclass reports its own name.
            Type type = this.GetType();

            if (type == null)
                return base.ToString();			

            return type.Name;
        } 

        #endregion // Overrides

        #endregion // Methods
    }
}
