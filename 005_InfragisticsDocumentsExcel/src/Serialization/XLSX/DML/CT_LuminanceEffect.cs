/*
 * Holds the brightness and contrast of a DrawingML luminance effect as nullable integers, null
 * meaning the attribute is absent. The static Read fills out parameters from the reader's current
 * element attributes, and the static Write opens an "a"-prefixed element and writes the values
 * that are present, leaving it open for the caller. Neither method touches an instance, so the
 * caller copies the properties to or from their parameters.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    #region Using directives

    using System;
    using System.Globalization;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;


    #endregion


    internal class CT_LuminanceEffect
    {
        #region Constants

        /// <summary>
        /// Read leaves a missing attribute null instead of substituting these.
        /// </summary>
        internal const int DefaultContrast = 0;
        internal const int DefaultBright = 0;

        #endregion // Constants

        #region Member variables

        private int? brightField;

		private int? contrastField;
        #endregion // Member variables

        #region Constructor

        public CT_LuminanceEffect() 
		{
            
		}

        #endregion // Constructor

        #region Properties
        
		
		public int? Bright
        {
            get
            {
                return this.brightField;
            }
            set
            {
                this.brightField = value;
            }
        }
		
		public int? Contrast
        {
            get
            {
                return this.contrastField;
            }
            set
            {
                this.contrastField = value;
            }
        }

        #endregion // Properties

        #region Methods

        #region Static Methods

        #region Read

        internal static void Read(XmlPartManagerBase partManager, out int? bright, out int? contrast)
        {
            // Outputs start null so an absent attribute stays null; other attribute names are
            // skipped and a repeated name keeps its last value.
            bright = null;
            contrast = null;

            foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
            {
                switch (av.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "bright":
                        // Invariant culture parsing: "-20000" yields -20000, while text that is
                        // not a plain integer within int range throws.
                        bright = int.Parse(av.Value, CultureInfo.InvariantCulture);
                        continue;
                    case "contrast":
                        contrast = int.Parse(av.Value, CultureInfo.InvariantCulture);
                        continue;
                }
            }
        } 

        #endregion // Read

        #region Write

        /// <summary>
        /// Parameters follow the same bright-then-contrast order as Read; for example bright 10000
        /// with contrast null writes only bright="10000", and both null give an element with no
        /// attributes.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, String elementName, int? bright = null, int? contrast = null)
        {
            // The element is left open; the caller must write the end element.
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");
            String displayValue = null;
            String attName = null;
            // Write optional attribute "bright"
            if (bright.HasValue)
            {
                // Now write out the data
                attName = "bright";
                displayValue = bright.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attName, displayValue);
            }
            // Write optional attribute "contrast"
            if (contrast.HasValue)
            {
                // Now write out the data
                attName = "contrast";
                displayValue = contrast.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attName, displayValue);
            }
        } 

        #endregion // Write

        #endregion // Static Methods

        #region Overrides

        public override string ToString()
        {
            // Uses the runtime type, so subclasses report their own name.
            Type type = this.GetType();

            if (type == null)
                return base.ToString();			

            return type.Name;
        } 

        #endregion // Overrides

        #endregion // Methods
    }
}
