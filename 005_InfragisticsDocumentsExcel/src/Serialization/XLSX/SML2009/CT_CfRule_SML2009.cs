/*
 * Holds the attributes and child parts of a conditional-formatting rule element in nullable
 * fields, and converts its attributes between XML and typed values through two static methods that
 * never touch an instance. Read walks the current element's attributes from the part manager's
 * read manager and returns each recognized one through an out parameter. Numbers are parsed with
 * the invariant culture, on/off flags with ST_OnOff, and enum-typed attributes with the namespace
 * definition's enum parser. Write opens an element with the given name and emits only the
 * attributes whose arguments are non-null, in an order fixed by the code. The properties are plain
 * pass-throughs to their fields, so null stands for an attribute or child that is absent or not
 * yet set.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using xlsxSML = Infragistics.Documents.Excel.Serialization.XLSX.SML;



namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
    /// <summary>
    /// Represents the &lt;cfRule&gt; element.
    /// </summary>
	internal class CT_CfRule_SML2009
    {
        #region Constants

        /// <summary>
        /// Default values for the boolean attributes; only aboveAverage defaults to true. Neither
        /// Read nor Write applies them. An absent attribute stays null on read, and Write emits any
        /// value passed to it even when that value equals its default.
        /// </summary>
        internal const bool DefaultActivePresent = false;
        internal const bool DefaultEqualAverage = false;
        internal const bool DefaultBottom = false;
        internal const bool DefaultPercent = false;
        internal const bool DefaultAboveAverage = true;
        internal const bool DefaultStopIfTrue = false;

        #endregion //Constants

        #region Member Variables

        private List<string> fField;
        /// <summary>
        /// None of these child references or lists is created by the constructor; each stays null
        /// until a caller assigns it, and setting one does not clear the others.
        /// </summary>
        private xlsxSML.CT_ColorScale colorScaleField;
        private xlsxSML.CT_DataBar dataBarField;
        private xlsxSML.CT_IconSet iconSetField;
        private xlsxSML.CT_Dxf dxfField;
        private CT_ExtensionList extLstField;
        /// <summary>
        /// Nullable so that null can mean the attribute was not present; the matching properties
        /// expose these fields with no validation.
        /// </summary>
        private ST_CfType? typeField;
        private int? priorityField;
        private bool? stopIfTrueField;
        private bool? aboveAverageField;
        private bool? percentField;
        private bool? bottomField;
        private ST_ConditionalFormattingOperator? operatorField;
        private string textField;
        private ST_TimePeriod? timePeriodField;
        private uint? rankField;
        private int? stdDevField;
        private bool? equalAverageField;
        private bool? activePresentField;
        private string idField;
        #endregion //Member Variables

        #region Constructor
        public CT_CfRule_SML2009()
		{
		}
        #endregion

        #region Methods
        #region Static Methods

        #region Read

        /// <summary>
        /// Reads the element.
        /// </summary>
        /// <param name="type">(out) Value of the attribute.</param>
        /// <param name="priority">(out) Value of the attribute.</param>
        /// <param name="stopIfTrue">(out) Value of the attribute.</param>
        /// <param name="aboveAverage">(out) Value of the attribute.</param>
        /// <param name="percent">(out) Value of the attribute.</param>
        /// <param name="bottom">(out) Value of the attribute.</param>
        /// <param name="operator">(out) Value of the attribute.</param>
        /// <param name="text">(out) Value of the attribute.</param>
        /// <param name="timePeriod">(out) Value of the attribute.</param>
        /// <param name="rank">(out) Value of the attribute.</param>
        /// <param name="stdDev">(out) Value of the attribute.</param>
        /// <param name="equalAverage">(out) Value of the attribute.</param>
        /// <param name="activePresent">(out) Value of the attribute.</param>
        /// <param name="id">(out) Value of the attribute.</param>
		internal static void Read(XmlPartManagerBase partManager, out ST_CfType? type, out int? priority, out bool? stopIfTrue, out bool? aboveAverage, out bool? percent, out bool? bottom, out ST_ConditionalFormattingOperator? @operator, out string text, out ST_TimePeriod? timePeriod, out uint? rank, out int? stdDev, out bool? equalAverage, out bool? activePresent, out string id)
		{
			// Every out parameter is set to null before the scan, so any attribute missing from
			// the element comes back as null rather than as one of the Default constants.
			type = null;
			priority = null;
			stopIfTrue = null;
			aboveAverage = null;
			percent = null;
			bottom = null;
			@operator = null;
			text = null;
			timePeriod = null;
			rank = null;
			stdDev = null;
			equalAverage = null;
			activePresent = null;
			id = null;

			// Attributes are matched by their strict qualified name. Names not listed in the
			// switch fall through and are ignored. Each case simply assigns, so a later match for
			// the same name would overwrite an earlier one.
			foreach ( AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes )
			{
				switch ( av.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "type":
						// The second argument to the enum parser differs by attribute: the enum's
						// zero value here and for operator, and ST_TimePeriod.today for
						// timePeriod.
						type = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_CfType>( av.Value, default( ST_CfType ) );
						break;
					case "priority":
						// int.Parse with the invariant culture turns priority="3" into 3. A
						// non-numeric or out-of-range value throws, and the exception propagates
						// out of Read.
						priority = int.Parse( av.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case "stopIfTrue":
						// All on/off attributes in this switch go through ST_OnOff.ParseBool.
						stopIfTrue = ST_OnOff.ParseBool( av.Value );
						break;
					case "aboveAverage":
						aboveAverage = ST_OnOff.ParseBool( av.Value );
						break;
					case "percent":
						percent = ST_OnOff.ParseBool( av.Value );
						break;
					case "bottom":
						bottom = ST_OnOff.ParseBool( av.Value );
						break;
					case "operator":
						@operator = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ConditionalFormattingOperator>( av.Value, default( ST_ConditionalFormattingOperator ) );
						break;
					case "text":
						// text and id are kept as the raw attribute string with no conversion.
						text = av.Value;
						break;
					case "timePeriod":
						timePeriod = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TimePeriod>( av.Value, ST_TimePeriod.today );
						break;
					case "rank":
						// rank is unsigned, so a value such as "-1" makes uint.Parse throw an
						// OverflowException instead of returning a number.
						rank = uint.Parse( av.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case "stdDev":
						// stdDev is signed and parsed the same way as priority, so negative values
						// are accepted.
						stdDev = int.Parse( av.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case "equalAverage":
						equalAverage = ST_OnOff.ParseBool( av.Value );
						break;
					case "activePresent":
						activePresent = ST_OnOff.ParseBool( av.Value );
						break;
					case "id":
						id = av.Value;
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
        /// <param name="operator">Value of the attribute.</param>
        /// <param name="aboveAverage">Value of the attribute.</param>
        /// <param name="activePresent">Value of the attribute.</param>
        /// <param name="bottom">Value of the attribute.</param>
        /// <param name="equalAverage">Value of the attribute.</param>
        /// <param name="id">Value of the attribute.</param>
        /// <param name="percent">Value of the attribute.</param>
        /// <param name="priority">Value of the attribute.</param>
        /// <param name="rank">Value of the attribute.</param>
        /// <param name="stdDev">Value of the attribute.</param>
        /// <param name="stopIfTrue">Value of the attribute.</param>
        /// <param name="text">Value of the attribute.</param>
        /// <param name="timePeriod">Value of the attribute.</param>
        /// <param name="type">Value of the attribute.</param>
        internal static void Write(XmlPartManagerBase partManager, string elementName,
                                ST_ConditionalFormattingOperator? @operator = null,
                                bool? aboveAverage = null,
                                bool? activePresent = null,
                                bool? bottom = null,
                                bool? equalAverage = null,
                                string id = null,
                                bool? percent = null,
                                int? priority = null,
                                uint? rank = null,
                                int? stdDev = null,
                                bool? stopIfTrue = null,
                                string text = null,
                                ST_TimePeriod? timePeriod = null,
                                ST_CfType? type = null)
        {
            #region Write Element & Attributes

            // The element is opened here but not closed in this method, so the caller writes any
            // child content and ends the element afterwards.
            partManager.XmlWriteManager.WriteStartElement(elementName);

            // attrName and attrVal are reused by every block below; each block sets both before
            // writing.
            string attrVal = null;
            string attrName = null;

            // Each attribute is written only when its argument is non-null. The output order is
            // fixed by these blocks, not by argument order: operator comes first, then the rest
            // alphabetically from aboveAverage to type.
            if (@operator != null)
            {
                attrName = "operator";
                // Enum-typed attributes (operator, timePeriod and type) are converted to text with
                // GetEnumAttributeString.
                attrVal = XmlNamespaceDefinitionBase.GetEnumAttributeString(@operator.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (aboveAverage != null)
            {
                attrName = "aboveAverage";
                // Boolean attributes are converted with ST_OnOff.ToString. A value equal to its
                // default, such as aboveAverage true, is still written.
                attrVal = ST_OnOff.ToString(aboveAverage.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (activePresent != null)
            {
                attrName = "activePresent";
                attrVal = ST_OnOff.ToString(activePresent.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (bottom != null)
            {
                attrName = "bottom";
                attrVal = ST_OnOff.ToString(bottom.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (equalAverage != null)
            {
                attrName = "equalAverage";
                attrVal = ST_OnOff.ToString(equalAverage.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (id != null)
            {
                attrName = "id";
                // id and text are written exactly as passed, with no conversion.
                attrVal = id;
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (percent != null)
            {
                attrName = "percent";
                attrVal = ST_OnOff.ToString(percent.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (priority != null)
            {
                attrName = "priority";
                // The invariant culture keeps the number's text independent of the current
                // thread's culture; for example, priority 3 is written as "3".
                attrVal = priority.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (rank != null)
            {
                attrName = "rank";
                attrVal = rank.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (stdDev != null)
            {
                attrName = "stdDev";
                attrVal = stdDev.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (stopIfTrue != null)
            {
                attrName = "stopIfTrue";
                attrVal = ST_OnOff.ToString(stopIfTrue.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (text != null)
            {
                attrName = "text";
                attrVal = text;
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (timePeriod != null)
            {
                attrName = "timePeriod";
                attrVal = XmlNamespaceDefinitionBase.GetEnumAttributeString(timePeriod.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            if (type != null)
            {
                attrName = "type";
                attrVal = XmlNamespaceDefinitionBase.GetEnumAttributeString(type.Value);
                partManager.XmlWriteManager.WriteAttribute(attrName, attrVal);
            }

            #endregion //Write Element & Attributes
        }
        #endregion //Write
        #endregion //Static Methods
        #endregion //Methods

        #region Properties
        #region Public Properties

        #region F

        public List<string> F
        {
            get { return this.fField; }
            set { this.fField = value; }
        }
        #endregion //F

        #region ColorScale

        /// <summary>
        /// Child parts are independent references; assigning one does not affect the others.
        /// </summary>
        public xlsxSML.CT_ColorScale ColorScale
        {
            get { return this.colorScaleField; }
            set { this.colorScaleField = value; }
        }
        #endregion //ColorScale

        #region DataBar

        public xlsxSML.CT_DataBar DataBar
        {
            get { return this.dataBarField; }
            set { this.dataBarField = value; }
        }
        #endregion //DataBar

        #region IconSet

        public xlsxSML.CT_IconSet IconSet
        {
            get { return this.iconSetField; }
            set { this.iconSetField = value; }
        }
        #endregion //IconSet

        #region Dxf

        public xlsxSML.CT_Dxf Dxf
        {
            get { return this.dxfField; }
            set { this.dxfField = value; }
        }
        #endregion //Dxf

        #region ExtLst

        public CT_ExtensionList ExtLst
        {
            get { return this.extLstField; }
            set { this.extLstField = value; }
        }
        #endregion //ExtLst

        #region Type

        /// <summary>
        /// Attribute properties mirror the nullable fields. Read and Write neither fill nor read
        /// them, because both methods pass values through parameters instead.
        /// </summary>
        public ST_CfType? Type
        {
            get { return this.typeField; }
            set { this.typeField = value; }
        }
        #endregion //Type

        #region Priority

        public int? Priority
        {
            get { return this.priorityField; }
            set { this.priorityField = value; }
        }
        #endregion //Priority

        #region StopIfTrue

        public bool? StopIfTrue
        {
            get { return this.stopIfTrueField; }
            set { this.stopIfTrueField = value; }
        }
        #endregion //StopIfTrue

        #region AboveAverage

        public bool? AboveAverage
        {
            get { return this.aboveAverageField; }
            set { this.aboveAverageField = value; }
        }
        #endregion //AboveAverage

        #region Percent

        public bool? Percent
        {
            get { return this.percentField; }
            set { this.percentField = value; }
        }
        #endregion //Percent

        #region Bottom

        public bool? Bottom
        {
            get { return this.bottomField; }
            set { this.bottomField = value; }
        }
        #endregion //Bottom

        #region Operator

        public ST_ConditionalFormattingOperator? Operator
        {
            get { return this.operatorField; }
            set { this.operatorField = value; }
        }
        #endregion //Operator

        #region Text

        public string Text
        {
            get { return this.textField; }
            set { this.textField = value; }
        }
        #endregion //Text

        #region TimePeriod

        public ST_TimePeriod? TimePeriod
        {
            get { return this.timePeriodField; }
            set { this.timePeriodField = value; }
        }
        #endregion //TimePeriod

        #region Rank

        public uint? Rank
        {
            get { return this.rankField; }
            set { this.rankField = value; }
        }
        #endregion //Rank

        #region StdDev

        public int? StdDev
        {
            get { return this.stdDevField; }
            set { this.stdDevField = value; }
        }
        #endregion //StdDev

        #region EqualAverage

        public bool? EqualAverage
        {
            get { return this.equalAverageField; }
            set { this.equalAverageField = value; }
        }
        #endregion //EqualAverage

        #region ActivePresent

        public bool? ActivePresent
        {
            get { return this.activePresentField; }
            set { this.activePresentField = value; }
        }
        #endregion //ActivePresent

        #region Id

        public string Id
        {
            get { return this.idField; }
            set { this.idField = value; }
        }
        #endregion //Id
        #endregion //Public Properties
        #endregion //Properties
    }
}
