/*
 * Stores the attributes and colors of a data-bar element and converts its attributes between XML
 * and typed values. Read scans the current element's attributes, first setting each out parameter
 * to null and then filling only those present. It parses the lengths as unsigned integers with the
 * invariant culture, the flags with ST_OnOff, and direction and axis position with the enum
 * parser. Write opens the named element and emits each non-null argument in alphabetical order of
 * attribute name. The cfvo list and the five color references are plain properties that neither
 * static method reads or writes.
 */
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using excel2007 = Infragistics.Documents.Excel.Serialization.Excel2007;
using xlsxSML = Infragistics.Documents.Excel.Serialization.XLSX.SML;



namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
    /// <summary>
    /// Represents the &lt;dataBar&gt; element.
    /// </summary>
	internal class CT_DataBar_SML2009
    {
        #region Constants

        /// <summary>
        /// Defaults for the attributes: lengths of 10 and 90; gradient, showValue and
        /// negativeBarBorderColorSameAsPositive true; border and negativeBarColorSameAsPositive
        /// false. Read and Write do not use them, so absent attributes read as null and values
        /// equal to a default are still written.
        /// </summary>
        internal const bool DefaultNegativeBarBorderColorSameAsPositive = true;
        internal const bool DefaultNegativeBarColorSameAsPositive = false;
        internal const bool DefaultGradient = true;
        internal const bool DefaultBorder = false;
        internal const bool DefaultShowValue = true;
        internal const uint DefaultMaxLength = 90;
        internal const uint DefaultMinLength = 10;

        #endregion //Constants

        #region Member Variables

        /// <summary>
        /// Not created by the constructor; null until assigned.
        /// </summary>
        private List<xlsxSML.CT_Cfvo> cfvoField;
        /// <summary>
        /// Colors for the fill, border, negative fill, negative border and axis. Each is an
        /// independent ColorInfo reference with no attribute form in Read or Write.
        /// </summary>
        private excel2007.ColorInfo fillColorField;
        private excel2007.ColorInfo borderColorField;
        private excel2007.ColorInfo negativeFillColorField;
        private excel2007.ColorInfo negativeBorderColorField;
        private excel2007.ColorInfo axisColorField;
        /// <summary>
        /// Nullable so that null marks an attribute that was absent or not set.
        /// </summary>
        private uint? minLengthField;
        private uint? maxLengthField;
        private bool? showValueField;
        private bool? borderField;
        private bool? gradientField;
        private ST_DataBarDirection? directionField;
        private bool? negativeBarColorSameAsPositiveField;
        private bool? negativeBarBorderColorSameAsPositiveField;
        private ST_DataBarAxisPosition? axisPositionField;

        #endregion //Member Variables

        #region Constructor
        public CT_DataBar_SML2009()
		{
		}
        #endregion

        #region Methods
        #region Static Methods

        #region Read

        /// <summary>
        /// Reads the element.
        /// </summary>
        /// <param name="minLength">(out) Value of the attribute.</param>
        /// <param name="maxLength">(out) Value of the attribute.</param>
        /// <param name="showValue">(out) Value of the attribute.</param>
        /// <param name="border">(out) Value of the attribute.</param>
        /// <param name="gradient">(out) Value of the attribute.</param>
        /// <param name="direction">(out) Value of the attribute.</param>
        /// <param name="negativeBarColorSameAsPositive">(out) Value of the attribute.</param>
        /// <param name="negativeBarBorderColorSameAsPositive">(out) Value of the attribute.</param>
        /// <param name="axisPosition">(out) Value of the attribute.</param>
		internal static void Read(XmlPartManagerBase partManager, out uint? minLength, out uint? maxLength, out bool? showValue, out bool? border, out bool? gradient, out ST_DataBarDirection? direction, out bool? negativeBarColorSameAsPositive, out bool? negativeBarBorderColorSameAsPositive, out ST_DataBarAxisPosition? axisPosition)
		{
			// All nine outputs start as null, so an attribute missing from the element stays null
			// instead of taking the matching Default constant.
			minLength = null;
			maxLength = null;
			showValue = null;
			border = null;
			gradient = null;
			direction = null;
			negativeBarColorSameAsPositive = null;
			negativeBarBorderColorSameAsPositive = null;
			axisPosition = null;

			// Unknown attribute names fall through the switch and are ignored. Each case assigns,
			// so a later match for the same name would overwrite an earlier one.
			foreach ( AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes )
			{
				switch ( av.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "minLength":
						// uint.Parse with the invariant culture turns minLength="10" into 10,
						// while "-5" or a non-number throws and the exception leaves Read. Nothing
						// compares minLength with maxLength, so values of 50 and 20 are returned
						// as given.
						minLength = uint.Parse( av.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case "maxLength":
						maxLength = uint.Parse( av.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case "showValue":
						showValue = ST_OnOff.ParseBool( av.Value );
						break;
					case "border":
						border = ST_OnOff.ParseBool( av.Value );
						break;
					case "gradient":
						gradient = ST_OnOff.ParseBool( av.Value );
						break;
					case "direction":
						// The enum parser receives ST_DataBarDirection.context here, and
						// ST_DataBarAxisPosition.automatic for axisPosition, as its second
						// argument.
						direction = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_DataBarDirection>( av.Value, ST_DataBarDirection.context );
						break;
					case "negativeBarColorSameAsPositive":
						negativeBarColorSameAsPositive = ST_OnOff.ParseBool( av.Value );
						break;
					case "negativeBarBorderColorSameAsPositive":
						negativeBarBorderColorSameAsPositive = ST_OnOff.ParseBool( av.Value );
						break;
					case "axisPosition":
						axisPosition = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_DataBarAxisPosition>( av.Value, ST_DataBarAxisPosition.automatic );
						break;
				}
			}
		}
        #endregion //Read

        #region Write

        /// <summary>
        /// Writes the element.
        /// </summary>
        /// <param name="elementName">Name of the element.</param>
        /// <param name="axisPosition">Value of the attribute.</param>
        /// <param name="border">Value of the attribute.</param>
        /// <param name="direction">Value of the attribute.</param>
        /// <param name="gradient">Value of the attribute.</param>
        /// <param name="maxLength">Value of the attribute.</param>
        /// <param name="minLength">Value of the attribute.</param>
        /// <param name="negativeBarBorderColorSameAsPositive">Value of the attribute.</param>
        /// <param name="negativeBarColorSameAsPositive">Value of the attribute.</param>
        /// <param name="showValue">Value of the attribute.</param>
        internal static void Write(XmlPartManagerBase partManager, string elementName,
                                ST_DataBarAxisPosition? axisPosition = null,
                                bool? border = null,
                                ST_DataBarDirection? direction = null,
                                bool? gradient = null,
                                uint? maxLength = null,
                                uint? minLength = null,
                                bool? negativeBarBorderColorSameAsPositive = null,
                                bool? negativeBarColorSameAsPositive = null,
                                bool? showValue = null)
        {
            #region Write Element & Attributes

            // The element is opened but left open; the caller writes any children and closes it.
            partManager.XmlWriteManager.WriteStartElement(elementName);

            // attrName and attrVal are reused by every block below; each block sets both before
            // writing.
            string attrVal = null;
            string attrName = null;

            // Each attribute is written only when its argument is non-null. The output runs
            // alphabetically by attribute name regardless of argument order, with axisPosition
            // first and showValue last.
            if (axisPosition != null)
            {
                attrName = "axisPosition";
                // Enum-typed attributes (axisPosition and direction) are converted to text with
                // GetEnumAttributeString.
                attrVal = XmlNamespaceDefinitionBase.GetEnumAttributeString(axisPosition.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (border != null)
            {
                attrName = "border";
                // Flags are converted with ST_OnOff.ToString. A border of false is still written
                // even though false is its default.
                attrVal = ST_OnOff.ToString(border.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (direction != null)
            {
                attrName = "direction";
                attrVal = XmlNamespaceDefinitionBase.GetEnumAttributeString(direction.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (gradient != null)
            {
                attrName = "gradient";
                attrVal = ST_OnOff.ToString(gradient.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (maxLength != null)
            {
                attrName = "maxLength";
                // The invariant culture keeps the digits free of culture-specific formatting; for
                // example, maxLength 90 is written as "90". minLength and maxLength are written
                // independently, without comparing them.
                attrVal = maxLength.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (minLength != null)
            {
                attrName = "minLength";
                attrVal = minLength.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (negativeBarBorderColorSameAsPositive != null)
            {
                attrName = "negativeBarBorderColorSameAsPositive";
                attrVal = ST_OnOff.ToString(negativeBarBorderColorSameAsPositive.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (negativeBarColorSameAsPositive != null)
            {
                attrName = "negativeBarColorSameAsPositive";
                attrVal = ST_OnOff.ToString(negativeBarColorSameAsPositive.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (showValue != null)
            {
                attrName = "showValue";
                attrVal = ST_OnOff.ToString(showValue.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            #endregion //Write Element & Attributes
        }
        #endregion //Write
        #endregion //Static Methods
        #endregion //Methods

        #region Properties
        #region Public Properties

        #region Cfvo

        /// <summary>
        /// Properties are plain pass-throughs with no validation. Read and Write do not fill or
        /// read them, and take values through parameters instead.
        /// </summary>
        public List<xlsxSML.CT_Cfvo> Cfvo
        {
            get { return this.cfvoField; }
            set { this.cfvoField = value; }
        }
        #endregion //Cfvo

        #region FillColor

        public excel2007.ColorInfo FillColor
        {
            get { return this.fillColorField; }
            set { this.fillColorField = value; }
        }
        #endregion //FillColor

        #region BorderColor

        public excel2007.ColorInfo BorderColor
        {
            get { return this.borderColorField; }
            set { this.borderColorField = value; }
        }
        #endregion //BorderColor

        #region NegativeFillColor

        public excel2007.ColorInfo NegativeFillColor
        {
            get { return this.negativeFillColorField; }
            set { this.negativeFillColorField = value; }
        }
        #endregion //NegativeFillColor

        #region NegativeBorderColor

        public excel2007.ColorInfo NegativeBorderColor
        {
            get { return this.negativeBorderColorField; }
            set { this.negativeBorderColorField = value; }
        }
        #endregion //NegativeBorderColor

        #region AxisColor

        public excel2007.ColorInfo AxisColor
        {
            get { return this.axisColorField; }
            set { this.axisColorField = value; }
        }
        #endregion //AxisColor

        #region MinLength

        /// <summary>
        /// MinLength and MaxLength accept any uint, including a MinLength above MaxLength.
        /// </summary>
        public uint? MinLength
        {
            get { return this.minLengthField; }
            set { this.minLengthField = value; }
        }
        #endregion //MinLength

        #region MaxLength

        public uint? MaxLength
        {
            get { return this.maxLengthField; }
            set { this.maxLengthField = value; }
        }
        #endregion //MaxLength

        #region ShowValue

        public bool? ShowValue
        {
            get { return this.showValueField; }
            set { this.showValueField = value; }
        }
        #endregion //ShowValue

        #region Border

        public bool? Border
        {
            get { return this.borderField; }
            set { this.borderField = value; }
        }
        #endregion //Border

        #region Gradient

        public bool? Gradient
        {
            get { return this.gradientField; }
            set { this.gradientField = value; }
        }
        #endregion //Gradient

        #region Direction

        public ST_DataBarDirection? Direction
        {
            get { return this.directionField; }
            set { this.directionField = value; }
        }
        #endregion //Direction

        #region NegativeBarColorSameAsPositive

        public bool? NegativeBarColorSameAsPositive
        {
            get { return this.negativeBarColorSameAsPositiveField; }
            set { this.negativeBarColorSameAsPositiveField = value; }
        }
        #endregion //NegativeBarColorSameAsPositive

        #region NegativeBarBorderColorSameAsPositive

        public bool? NegativeBarBorderColorSameAsPositive
        {
            get { return this.negativeBarBorderColorSameAsPositiveField; }
            set { this.negativeBarBorderColorSameAsPositiveField = value; }
        }
        #endregion //NegativeBarBorderColorSameAsPositive

        #region AxisPosition

        public ST_DataBarAxisPosition? AxisPosition
        {
            get { return this.axisPositionField; }
            set { this.axisPositionField = value; }
        }
        #endregion //AxisPosition
        #endregion //Public Properties
        #endregion //Properties
    }
}
