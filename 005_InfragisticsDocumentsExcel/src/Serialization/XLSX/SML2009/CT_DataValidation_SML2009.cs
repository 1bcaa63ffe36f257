/*
 * Reads and writes the XML attributes of data validation elements and of icon-set conditional
 * formatting elements. Each static Read method walks the attributes of the element the part
 * manager's read manager is on, matches each one by its resolved name, and returns the values
 * through out parameters, with null meaning the attribute was absent. Each Write method opens an
 * element with the given name and writes only the attributes it receives as non-null, then leaves
 * the element open for the caller. The instance properties are plain storage that Read and Write
 * never touch, so callers copy values between them and the static methods.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using Infragistics.Documents.Excel.Serialization.XLSX.Excel2006;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
    /// <summary>
    /// Holds the attributes, two formulas and the cell ranges of one data validation rule. Read and
    /// Write are static and exchange values through parameters, so the caller fills or reads an
    /// instance around those calls.
    /// </summary>
    internal class CT_DataValidation_SML2009
    {
		#region Constant Members

		/// <summary>
		/// Default values for the four optional flags. Neither Read nor Write applies them: Read
		/// reports an absent flag as null and Write leaves out a null flag, so code that needs a
		/// concrete bool has to fall back to these itself.
		/// </summary>
		internal const Boolean DefaultShowErrorMessage = false;
		internal const Boolean DefaultShowInputMessage = false;
		internal const Boolean DefaultShowDropDown = false;
		internal const Boolean DefaultAllowBlank = false;

		#endregion //Constant Members

		#region Member Variables

		/// <summary>
		/// First and second formula of the rule; the static Read and Write methods here do not
		/// handle them.
		/// </summary>
		private CT_DataValidationFormula formula1Field;

		private CT_DataValidationFormula formula2Field;

		/// <summary>
		/// Cell ranges the rule applies to; not handled by Read or Write.
		/// </summary>
		private CT_Sqref sqrefField;

		/// <summary>
		/// Nullable so that "attribute absent" stays distinct from every enum member, including the
		/// member equal to the enum's default.
		/// </summary>
		private ST_DataValidationType? typeField;

		private ST_DataValidationErrorStyle? errorStyleField;

		private ST_DataValidationImeMode? imeModeField;

		private ST_DataValidationOperator? operatorField;

		/// <summary>
		/// Tri-state flags: null means the attribute was absent when read, or is not to be written.
		/// </summary>
		private Boolean? allowBlankField;

		private Boolean? showDropDownField;

		private Boolean? showInputMessageField;

		private Boolean? showErrorMessageField;

		/// <summary>
		/// Raw attribute text. Read copies it without conversion, Write emits it as given, and null
		/// suppresses the attribute.
		/// </summary>
		private String errorTitleField;

		private String errorField;

		private String promptTitleField;

		private String promptField;
		#endregion //Member Variables

		#region Base Class Overrides

		#region Read

        /// <summary>
        /// Every output starts as null, so any attribute missing from the element is reported as
        /// null, and names not in the switch are skipped without error. Example: an element with
        /// only type and allowBlank sets those two outputs and leaves the other ten null.
        /// </summary>
        internal static void Read( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
              out ST_DataValidationType? type, out ST_DataValidationErrorStyle? errorStyle, out ST_DataValidationImeMode? imeMode, 
				out ST_DataValidationOperator? @operator, out Boolean? allowBlank, out Boolean? showDropDown, 
				out Boolean? showInputMessage, out Boolean? showErrorMessage, out String errorTitle, out String error, 
				out String promptTitle, out String prompt )
        {
			type = null;
			errorStyle = null;
			imeMode = null;
			@operator = null;
			allowBlank = null;
			showDropDown = null;
			showInputMessage = null;
			showErrorMessage = null;
			errorTitle = null;
			error = null;
			promptTitle = null;
			prompt = null;

			foreach ( var attributeValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
				var name = attributeValue.AttributeName;

				// Each attribute name is resolved through the document manager first, and only
				// that resolved form is compared with the case labels.
				switch ( name.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "type":
						type = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(attributeValue.Value, default(ST_DataValidationType));
						break;
					case "errorStyle":
						errorStyle = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(attributeValue.Value, default(ST_DataValidationErrorStyle));
						break;
					case "imeMode":
						imeMode = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(attributeValue.Value, default(ST_DataValidationImeMode));
						break;
					case "operator":
						@operator = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(attributeValue.Value, default(ST_DataValidationOperator));
						break;
					case "allowBlank":
						// All four flags go through ST_OnOff.ParseBool, and ST_OnOff.ToString
						// produces the text that Write emits for them.
						allowBlank = ST_OnOff.ParseBool(attributeValue.Value);
						break;
					case "showDropDown":
						showDropDown = ST_OnOff.ParseBool(attributeValue.Value);
						break;
					case "showInputMessage":
						showInputMessage = ST_OnOff.ParseBool(attributeValue.Value);
						break;
					case "showErrorMessage":
						showErrorMessage = ST_OnOff.ParseBool(attributeValue.Value);
						break;
					case "errorTitle":
						// The four text attributes are stored exactly as read, with no parsing.
						errorTitle = attributeValue.Value;
						break;
					case "error":
						error = attributeValue.Value;
						break;
					case "promptTitle":
						promptTitle = attributeValue.Value;
						break;
					case "prompt":
						prompt = attributeValue.Value;
						break;
				}
			}
		}
		#endregion //Read

		#region Write

		/// <summary>
		/// Parameters are optional and meant to be passed by name, so callers give only what should
		/// appear. For example, Write(pm, name, type: t, allowBlank: true) emits allowBlank and
		/// then type. The element is left open, and the caller closes it after writing any child
		/// content.
		/// </summary>
		internal static void Write(
			  Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName
			, ST_DataValidationOperator? @operator = null, Boolean? allowBlank = null
			, String error = null, ST_DataValidationErrorStyle? errorStyle = null, String errorTitle = null
			, ST_DataValidationImeMode? imeMode = null, String prompt = null, String promptTitle = null
			, Boolean? showDropDown = null, Boolean? showErrorMessage = null, Boolean? showInputMessage = null
			, ST_DataValidationType? type = null )
        {
			// Opens the element before any attribute, because attributes can only be attached
			// while its start tag is still open.
			partManager.XmlWriteManager.WriteStartElement(elementName);

			// Declare the locals once since we write the attributes in lexicographical order
			String attributeName = null;
			String attributeValue = null;

			#region @operator

			// Each block below writes one attribute only when its value is non-null, so a null
			// argument drops the attribute from the XML instead of writing a default.
			if ( @operator != null )
			{
				attributeName = "operator";
				// GetEnumAttributeString turns the enum back into attribute text, mirroring the
				// ParseAttributeEnumValue call in Read.
				attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(@operator.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}

			#endregion //@operator

			#region allowBlank

			if ( allowBlank != null )
			{
				attributeName = "allowBlank";
				// The cast unwraps the nullable and cannot throw here because of the null check
				// just above.
				attributeValue = ST_OnOff.ToString((Boolean)allowBlank);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion //allowBlank

			#region error

			// Strings are passed to WriteAttribute as given, with no conversion in this method.
			if ( error != null )
			{
				attributeName = "error";
				attributeValue = error;
                partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion //error

			#region errorStyle

			if ( errorStyle != null )
			{
				attributeName = "errorStyle";
				attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(errorStyle.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion //errorStyle

			#region errorTitle

			if ( errorTitle != null )
			{
				attributeName = "errorTitle";
				attributeValue = errorTitle;
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion //errorTitle

			#region imeMode

			if ( imeMode != null )
			{
				attributeName = "imeMode";
				attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(imeMode.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion //imeMode

			#region prompt

			if ( prompt != null )
			{
				attributeName = "prompt";
				attributeValue = prompt;

				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion //prompt

			#region promptTitle

			if ( promptTitle != null )
			{
				attributeName = "promptTitle";
				attributeValue = promptTitle;
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion //promptTitle

			#region showDropDown

			if ( showDropDown != null )
			{
				attributeName = "showDropDown";
				attributeValue = ST_OnOff.ToString((Boolean)showDropDown);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion //showDropDown

			#region showErrorMessage

			if ( showErrorMessage != null )
			{
				attributeName = "showErrorMessage";
				attributeValue = ST_OnOff.ToString((Boolean)showErrorMessage);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion //showErrorMessage

			#region showInputMessage

			if ( showInputMessage != null )
			{
				attributeName = "showInputMessage";
				attributeValue = ST_OnOff.ToString((Boolean)showInputMessage);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion //showInputMessage

			#region type

			// Type is written last, matching its place as the final optional parameter.
			if ( type != null )
			{
				attributeName = "type";
				attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(type.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion //type
		} 
		#endregion //Write

		#endregion //Base Class Overrides

		#region Public Properties

		#region Formula1

		/// <summary>
		/// These properties are plain storage with no validation or side effects; Read and Write
		/// neither fill nor consult them.
		/// </summary>
		public CT_DataValidationFormula Formula1
        {
            get
            {
                return this.formula1Field;
            }
            set
            {
				this.formula1Field=value;
            }
        }
		#endregion //Formula1

		#region Formula2

		public CT_DataValidationFormula Formula2
		{
			get
			{
                return this.formula2Field;
			}
			set
			{
				this.formula2Field=value;
			}
		}
		#endregion //Formula2

		#region Sqref

		public CT_Sqref Sqref
        {
            get
            {
                return this.sqrefField;
            }
            set
            {
				this.sqrefField=value;
            }
        }
		#endregion //Sqref

		#region Type

		public ST_DataValidationType? Type
		{
			get
			{
				return this.typeField;
			}
			set
			{
				this.typeField = value;
			}
		}
		#endregion //Type

		#region ErrorStyle

		public ST_DataValidationErrorStyle? ErrorStyle
		{
			get
			{
				return this.errorStyleField;
			}
			set
			{
				this.errorStyleField = value;
			}
		}
		#endregion //ErrorStyle

		#region ImeMode

		public ST_DataValidationImeMode? ImeMode
		{
			get
			{
				return this.imeModeField;
			}
			set
			{
				this.imeModeField = value;
			}
		}
		#endregion //ImeMode

		#region Operator

		public ST_DataValidationOperator? Operator
		{
			get
			{
				return this.operatorField;
			}
			set
			{
				this.operatorField = value;
			}
		}
		#endregion //Operator

		#region AllowBlank

		public Boolean? AllowBlank
		{
			get
			{
				return this.allowBlankField;
			}
			set
			{
				this.allowBlankField = value;
			}
		}
		#endregion //AllowBlank

		#region ShowDropDown

		public Boolean? ShowDropDown
		{
			get
			{
				return this.showDropDownField;
			}
			set
			{
				this.showDropDownField = value;
			}
		}
		#endregion //ShowDropDown

		#region ShowInputMessage

		public Boolean? ShowInputMessage
		{
			get
			{
				return this.showInputMessageField;
			}
			set
			{
				this.showInputMessageField = value;
			}
		}
		#endregion //ShowInputMessage

		#region ShowErrorMessage

		public Boolean? ShowErrorMessage
		{
			get
			{
				return this.showErrorMessageField;
			}
			set
			{
				this.showErrorMessageField = value;
			}
		}
		#endregion //ShowErrorMessage

		#region ErrorTitle

		public String ErrorTitle
		{
			get
			{
				return this.errorTitleField;
			}
			set
			{
				this.errorTitleField = value;
			}
		}
		#endregion //ErrorTitle

		#region Error

		public String Error
		{
			get
			{
				return this.errorField;
			}
			set
			{
				this.errorField = value;
			}
		}
		#endregion //Error

		#region PromptTitle

		public String PromptTitle
		{
			get
			{
				return this.promptTitleField;
			}
			set
			{
				this.promptTitleField = value;
			}
		}
		#endregion //PromptTitle

		#region Prompt

		public String Prompt
		{
			get
			{
				return this.promptField;
			}
			set
			{
				this.promptField = value;
			}
		}
		#endregion //Prompt

		#endregion //Public Properties
	}

	/// <summary>
	/// Container for a list of validation rules plus the attributes they share. The DataValidation
	/// list holds the SML CT_DataValidation type rather than CT_DataValidation_SML2009.
	/// </summary>
	internal class CT_DataValidations_SML2009
    {
		#region Constant Members

		/// <summary>
		/// As with the per-rule defaults, Read reports a missing disablePrompts as null and does
		/// not apply this value.
		/// </summary>
		internal const Boolean DefaultDisablePrompts = false;

		#endregion //Constant Members
	
        #region Member Variables
        /// <summary>
        /// Stays null until a caller assigns a list; nothing in this class creates one.
        /// </summary>
        private List<Serialization.XLSX.SML.CT_DataValidation> dataValidationField;

		private Boolean? disablePromptsField;

        /// <summary>
        /// Unsigned, so a negative attribute value cannot be stored; Read throws on one rather than
        /// clamping it.
        /// </summary>
        private UInt32? xWindowField;

        private UInt32? yWindowField;

        private UInt32? countField;
        #endregion //Member Variables

		#region Base Class Overrides

		#region Read

		/// <summary>
		/// Follows the same pattern as the per-rule Read: all four outputs start null, unknown
		/// attributes are skipped, and the three numeric attributes are parsed strictly.
		/// </summary>
		internal static void Read( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			  out Boolean? disablePrompts, out UInt32? xWindow, out UInt32? yWindow, out UInt32? count )
        {
			disablePrompts = null;
			xWindow = null;
			yWindow = null;
			count = null;

			foreach ( var attributeValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
				var name = attributeValue.AttributeName;

				switch ( name.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "disablePrompts":
						disablePrompts = ST_OnOff.ParseBool(attributeValue.Value);
						break;
					case "xWindow":
						// UInt32.Parse with the invariant culture throws OverflowException on text
						// such as "-1" or "4294967296" and FormatException on non-numeric text.
						// Nothing here catches either, so reading this element fails.
						xWindow = UInt32.Parse(attributeValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "yWindow":
						yWindow = UInt32.Parse(attributeValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "count":
						// Count is taken as written and is not checked against the number of
						// entries in the DataValidation list.
						count = UInt32.Parse(attributeValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
				}
			}
		} 
		#endregion //Read

		#region Write

		/// <summary>
		/// Writes count, disablePrompts, xWindow and yWindow in that order, each only when
		/// non-null, and leaves the element open for the caller.
		/// </summary>
		internal static void Write(
			  Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName
			, UInt32? count = null, Boolean? disablePrompts = null
			, UInt32? xWindow = null, UInt32? yWindow = null )
        {
			partManager.XmlWriteManager.WriteStartElement(elementName);

			// Declare the locals once since we write the attributes in lexicographical order
			String attributeName = null;
			String attributeValue = null;

			#region count

			if ( count != null )
			{
				attributeName = "count";
				// Formatting here and parsing in Read both use the invariant culture, so a value
				// survives the round trip unchanged: 1234 is written as "1234" and parses back to
				// 1234.
				attributeValue = ((UInt32)count).ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}

			#endregion //count

			#region disablePrompts

			if ( disablePrompts != null )
			{
				attributeName = "disablePrompts";
				attributeValue = ST_OnOff.ToString((Boolean)disablePrompts);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion //disablePrompts

			#region xWindow

			if ( xWindow != null )
			{
				attributeName = "xWindow";
				attributeValue = ((UInt32)xWindow).ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion //xWindow

			#region yWindow

			if ( yWindow != null )
			{
				attributeName = "yWindow";
				attributeValue = ((UInt32)yWindow).ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion //yWindow
		} 
		#endregion //Write

		#endregion //Base Class Overrides

		#region Public Properties

		#region DataValidation

		public List<Serialization.XLSX.SML.CT_DataValidation> DataValidation
		{
			get
			{
				return this.dataValidationField;
			}
			set
			{
				this.dataValidationField = value;
			}
		}
		#endregion //DataValidation

		#region DisablePrompts

		public Boolean? DisablePrompts
		{
			get
			{
				return this.disablePromptsField;
			}
			set
			{
				this.disablePromptsField = value;
			}
		}
		#endregion //DisablePrompts

		#region XWindow

		public UInt32? XWindow
		{
			get
			{
				return this.xWindowField;
			}
			set
			{
				this.xWindowField = value;
			}
		}
		#endregion //XWindow

		#region YWindow

		public UInt32? YWindow
		{
			get
			{
				return this.yWindowField;
			}
			set
			{
				this.yWindowField = value;
			}
		}
		#endregion //YWindow

		#region Count

		public UInt32? Count
		{
			get
			{
				return this.countField;
			}
			set
			{
				this.countField = value;
			}
		}
		#endregion //Count

		#endregion //Public Properties
	}

	/// <summary>
	/// Pairs an icon set type with an icon id. The class has a Write method but no Read, and both
	/// of its attributes are mandatory.
	/// </summary>
	internal class CT_CfIcon
    {
		#region Member Variables

		private ST_IconSetType iconSetField;

		private UInt32 iconIdField;

		#endregion //Member Variables

		#region Base Class Overrides

		/// <summary>
		/// Both parameters are non-nullable, so iconId and iconSet are always written in that
		/// order. For example, an iconId of 2 writes iconId="2", followed by the set's attribute
		/// text.
		/// </summary>
		internal static void Write(
			  Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName
			, UInt32 iconId, ST_IconSetType iconSet)
        {
			partManager.XmlWriteManager.WriteStartElement(elementName);

			// Declare the locals once since we write the attributes in lexicographical order
			String attributeName = null;
			String attributeValue = null;

			#region iconId

			attributeName = "iconId";
			// Formatted with the invariant culture, like the other numeric attributes in this
			// file.
			attributeValue = iconId.ToString(System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

			#endregion //iconId

			#region iconSet

			attributeName = "iconSet";
			attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(iconSet);
			partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

			#endregion //iconSet
		} 
		#endregion //Base Class Overrides

		#region Public Properties

		#region IconSet

		public ST_IconSetType IconSet
        {
            get
            {
                return iconSetField;
            }
            set
            {
                iconSetField=value;
            }
        }
		#endregion //IconSet

		#region IconId

		public UInt32 IconId
		{
			get
			{
				return iconIdField;
			}
			set
			{
				iconIdField = value;
			}
		}
		#endregion //IconId
		#endregion //Public Properties
	}

	/// <summary>
	/// Describes an icon set rule: five attributes plus a list of value entries and a list of
	/// per-icon overrides. Read and Write handle only the five attributes, and the caller fills the
	/// lists. The Cfvo list holds SML CT_Cfvo rather than CT_Cfvo_SML2009.
	/// </summary>
	internal class CT_IconSet_SML2009
    {
		#region Constant Members

		/// <summary>
		/// DefaultPercent and DefaultShowValue are true, while DefaultCustom and DefaultReverse are
		/// false; Read applies none of them.
		/// </summary>
		internal const Boolean DefaultCustom = false;
		internal const Boolean DefaultReverse = false;
		internal const Boolean DefaultPercent = true;
		internal const Boolean DefaultShowValue = true;

		#endregion //Constant Members

		#region Member Variables

		/// <summary>
		/// Value entries of the rule; null until a caller assigns a list.
		/// </summary>
		private List<Serialization.XLSX.SML.CT_Cfvo> cfvoField;

        /// <summary>
        /// Per-icon overrides; null until a caller assigns a list.
        /// </summary>
        private List<CT_CfIcon> cfIconField;

        private ST_IconSetType? iconSetField;

		private Boolean? showValueField;

		private Boolean? percentField;

		private Boolean? reverseField;

		private Boolean? customField;
		#endregion //Member Variables

		#region Base Class Overrides

		#region Read

		/// <summary>
		/// The five outputs start null and are set only for attributes present on the element;
		/// unknown names are ignored.
		/// </summary>
		internal static void Read( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
				  out ST_IconSetType? iconSet, out Boolean? showValue, out Boolean? percent, 
				out Boolean? reverse, out Boolean? custom  )
        {
			iconSet = null;
			showValue = null;
			percent = null;
			reverse = null;
			custom = null;

			foreach ( var attributeValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
				var name = attributeValue.AttributeName;

				switch ( name.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "iconSet":
						iconSet = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(attributeValue.Value, default(ST_IconSetType));
						break;
					case "showValue":
						showValue = ST_OnOff.ParseBool(attributeValue.Value);
						break;
					case "percent":
						percent = ST_OnOff.ParseBool(attributeValue.Value);
						break;
					case "reverse":
						reverse = ST_OnOff.ParseBool(attributeValue.Value);
						break;
					case "custom":
						custom = ST_OnOff.ParseBool(attributeValue.Value);
						break;
				}
			}
		}
		#endregion //Read

		#region Write

		/// <summary>
		/// Writes custom, iconSet, percent, reverse and showValue in that order, each only when
		/// non-null. With every argument null, only the bare start tag is written.
		/// </summary>
		internal static void Write(
			  Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName
			, Boolean? custom = null, ST_IconSetType? iconSet = null
			, Boolean? percent = null, Boolean? reverse = null, Boolean? showValue = null )
        {
			partManager.XmlWriteManager.WriteStartElement(elementName);

			// Declare the locals once since we write the attributes in lexicographical order
			String attributeName = null;
			String attributeValue = null;

			#region custom

			if ( custom != null )
			{
				attributeName = "custom";
				attributeValue = ST_OnOff.ToString((Boolean)custom);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}

			#endregion //custom

			#region iconSet

			if ( iconSet != null )
			{
				attributeName = "iconSet"; 
				attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(iconSet.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion //iconSet

			#region percent

			if ( percent != null )
			{
				attributeName = "percent";
				attributeValue = ST_OnOff.ToString((Boolean)percent);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion //percent

			#region reverse

			if ( reverse != null )
			{
				attributeName = "reverse";
				attributeValue = ST_OnOff.ToString((Boolean)reverse);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion //reverse

			#region showValue

			if ( showValue != null )
			{
				attributeName = "showValue";
				attributeValue = ST_OnOff.ToString((Boolean)showValue);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}
			#endregion //showValue
		} 
		#endregion //Write

		#endregion //Base Class Overrides

		#region Public Properties

		#region Cfvo

		public List<Serialization.XLSX.SML.CT_Cfvo> Cfvo
		{
			get
			{
				return this.cfvoField;
			}
			set
			{
				this.cfvoField = value;
			}
		}
		#endregion //Cfvo

		#region CfIcon

		public List<CT_CfIcon> CfIcon
		{
			get
			{
				return this.cfIconField;
			}
			set
			{
				this.cfIconField = value;
			}
		}
		#endregion //CfIcon

		#region IconSet

		public ST_IconSetType? IconSet
		{
			get
			{
				return this.iconSetField;
			}
			set
			{
				this.iconSetField = value;
			}
		}
		#endregion //IconSet

		#region ShowValue

		public Boolean? ShowValue
		{
			get
			{
				return this.showValueField;
			}
			set
			{
				this.showValueField = value;
			}
		}
		#endregion //ShowValue

		#region Percent

		public Boolean? Percent
		{
			get
			{
				return this.percentField;
			}
			set
			{
				this.percentField = value;
			}
		}
		#endregion //Percent

		#region Reverse

		public Boolean? Reverse
		{
			get
			{
				return this.reverseField;
			}
			set
			{
				this.reverseField = value;
			}
		}
		#endregion //Reverse

		#region Custom

		public Boolean? Custom
		{
			get
			{
				return this.customField;
			}
			set
			{
				this.customField = value;
			}
		}
		#endregion //Custom

		#endregion //Public Properties
	}

	/// <summary>
	/// One value entry with a type, an optional gte flag, formula text and an extension list. Write
	/// covers only gte and type, and there is no Read.
	/// </summary>
	internal class CT_Cfvo_SML2009
    {
		#region Constant Members

		/// <summary>
		/// Write does not fall back to this value: when gte is passed as null, the attribute is
		/// simply omitted.
		/// </summary>
		internal const Boolean DefaultGte = true;

		#endregion //Constant Members

		#region Member Variables

		private string fField;

        private CT_ExtensionList extLstField;

        /// <summary>
        /// Plain enum, unlike the nullable fields elsewhere, so an instance always carries some
        /// type value.
        /// </summary>
        private ST_CfvoType typeField;

		private Boolean? gteField;
        #endregion //Member Variables

		#region Base Class Overrides

		#region Write

		/// <summary>
		/// For example, gte false writes gte and then type, while gte null writes type alone.
		/// </summary>
		internal static void Write(
			  Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName
			, Boolean? gte, ST_CfvoType type)
        {
			partManager.XmlWriteManager.WriteStartElement(elementName);

			// Declare the locals once since we write the attributes in lexicographical order
			String attributeName = null;
			String attributeValue = null;

			#region gte

			if ( gte != null )
			{
				attributeName = "gte";
				attributeValue = ST_OnOff.ToString((Boolean)gte);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			}

			#endregion //gte

			#region type

			// Type has no null check because it is a plain enum parameter, so every call writes
			// it.
			attributeName = "type";
			attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(type);
			partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

			#endregion //type
		} 
		#endregion //Write

		#endregion //Base Class Overrides

		#region Public Properties

		#region F

		/// <summary>
		/// Formula text of the entry; Write does not emit it.
		/// </summary>
		public string F
		{
			get
			{
				return this.fField;
			}
			set
			{
				this.fField = value;
			}
		}
		#endregion //F

		#region ExtLst

		/// <summary>
		/// Extension list of the entry; Write does not emit it.
		/// </summary>
		public CT_ExtensionList ExtLst
		{
			get
			{
				return this.extLstField;
			}
			set
			{
				this.extLstField = value;
			}
		}
		#endregion //ExtLst

		#region Type

		public ST_CfvoType Type
		{
			get
			{
				return this.typeField;
			}
			set
			{
				this.typeField = value;
			}
		}
		#endregion //Type

		#region Gte

		public Boolean? Gte
		{
			get
			{
				return this.gteField;
			}
			set
			{
				this.gteField = value;
			}
		}
		#endregion //Gte

		#endregion //Public Properties
	}
}
