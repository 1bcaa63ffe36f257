/*
 * Reads and writes the attributes of elements in the x14 spreadsheet extension namespace. One
 * shared instance serves as the namespace definition for the base class. Each Read method first
 * sets its out values to defaults, then scans the current element's attributes from the part
 * manager's read manager and matches each one by its strict qualified name. Each Write method
 * opens an element with the x14 prefix and writes only the attributes that differ from the
 * defaults its matching Read method assumes, so absent attributes read back as those defaults.
 * Write methods open elements but never close them, so the caller writes any child content and
 * ends each element.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
	/// <summary>
	/// Represents the "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main" namespace.
	/// </summary>
	internal sealed class SpreadsheetML2009Main : XmlNamespaceDefinitionBase
	{
		#region Constructor

		// The only instance of this type.
		public static readonly SpreadsheetML2009Main Instance = new SpreadsheetML2009Main();


		// Private constructor to prevent instantiation outside of this class.
		private SpreadsheetML2009Main()
		{
		}

		#endregion Constructor

		#region Base class overrides

		/// <summary>
		/// Gets the namespace URI for the provided conformance class.
		/// </summary>
		/// <param name="conformance">A member of the <see cref="ST_ConformanceClass"/> enumeration.</param>
		/// <returns>The URI of the namespace as a string.</returns>
		public override string GetNamespaceUri( ST_ConformanceClass conformance )
		{
			// The conformance argument is ignored, so every conformance class yields the same URI,
			// the one held in Namespace.
			return Namespace;
		}

		/// <summary>
		/// Returns the namespace prefix that is used when serializing to XML.
		/// </summary>
		public override string NamespacePrefix
		{
			// Returns the same field that the Write methods pass to WriteStartElement, so the
			// prefix reported to the base class matches the prefix on the elements written here.
			get { return _NamespacePrefix; }
		}

		#endregion Base class overrides

		#region Private Members

		#region Namespace and Namespace Prefix

		/// <summary>
		/// Base of every element URI constant below: each one is this string plus a slash and the
		/// element's local name, so dataBar is Namespace followed by "/dataBar".
		/// </summary>
		internal const string Namespace = "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main";

		/// <summary>
		/// Prefix given to every WriteStartElement call in this class, so written elements appear
		/// as x14:localName.
		/// </summary>
		internal const string _NamespacePrefix = "x14";

		#endregion Namespace and Namespace Prefix

		#region Element URIs

		// These should be in alphabetical order.

		public const string axisColor = Namespace + "/axisColor";
		/// <summary>
		/// These constants are compile-time concatenations used as the element argument to
		/// WriteStartElement and ReadXmlStringElement. The id constant is also the qualified
		/// attribute name compared in ReadConditionalFormattingElement.
		/// </summary>
		public const string borderColor = Namespace + "/borderColor";
		public const string conditionalFormatting = Namespace + "/conditionalFormatting";
		public const string conditionalFormattings = Namespace + "/conditionalFormattings";
		public const string cfIcon = Namespace + "/cfIcon";
		public const string cfRule = Namespace + "/cfRule";
		public const string cfvo = Namespace + "/cfvo";
		public const string color = Namespace + "/color";
		public const string colorScale = Namespace + "/colorScale";
		public const string dataBar = Namespace + "/dataBar";
		public const string dataValidation = Namespace + "/dataValidation";
		public const string dataValidations = Namespace + "/dataValidations";
		public const string dxf = Namespace + "/dxf";
		public const string fillColor = Namespace + "/fillColor";
		public const string formula1 = Namespace + "/formula1";
		public const string formula2 = Namespace + "/formula2";
		public const string iconFilter = Namespace + "/iconFilter";
		public const string iconSet = Namespace + "/iconSet";
		public const string id = Namespace + "/id";
		public const string negativeBorderColor = Namespace + "/negativeBorderColor";
		public const string negativeFillColor = Namespace + "/negativeFillColor";
		public const string oleItem = Namespace + "/oleItem";
		public const string pivotCaches = Namespace + "/pivotCaches";
		public const string slicer = Namespace + "/slicer";
		public const string slicerCache = Namespace + "/slicerCache";
		public const string slicerCaches = Namespace + "/slicerCaches";
		public const string slicerList = Namespace + "/slicerList";
		public const string sortCondition = Namespace + "/sortCondition";
		/// <summary>
		/// The sparkline and color constants from here to the end of the region are internal, and
		/// no method in this class reads or writes them.
		/// </summary>
		internal const string sparkline = Namespace + "/sparkline";
		internal const string sparklineGroup = Namespace + "/sparklineGroup";
		internal const string sparklineGroups = Namespace + "/sparklineGroups";
		internal const string sparklines = Namespace + "/sparklines";
		internal const string colorAxis = Namespace + "/colorAxis";
		internal const string colorFirst = Namespace + "/colorFirst";
		internal const string colorHigh = Namespace + "/colorHigh";
		internal const string colorLast = Namespace + "/colorLast";
		internal const string colorLow = Namespace + "/colorLow";
		internal const string colorMarkers = Namespace + "/colorMarkers";
		internal const string colorNegative = Namespace + "/colorNegative";
		internal const string colorSeries = Namespace + "/colorSeries";

		#endregion Element URIs

		#region Attribute URIs

		// These should be in alphabetical order.

		private const string advise_Attribute = "advise";
		/// <summary>
		/// Bare local names, compared against the result of GetStrictQualifiedName in the Read
		/// methods and passed unchanged to WriteAttribute. A match therefore needs the strict
		/// qualified name to equal this bare text exactly.
		/// </summary>
		private const string allowBlank_Attribute = "allowBlank";
		private const string axisPosition_Attribute = "axisPosition";
		private const string border_Attribute = "border";
		private const string count_Attribute = "count";
		private const string disablePrompts_Attribute = "disablePrompts";
		private const string direction_Attribute = "direction";
		private const string error_Attribute = "error";
		private const string errorStyle_Attribute = "errorStyle";
		private const string errorTitle_Attribute = "errorTitle";
		private const string gradient_Attribute = "gradient";
		private const string icon_Attribute = "icon";
		private const string iconId_Attribute = "iconId";
		private const string iconSet_Attribute = "iconSet";
		private const string imeMode_Attribute = "imeMode";
		private const string maxLength_Attribute = "maxLength";
		private const string minLength_Attribute = "minLength";
		private const string name_Attribute = "name";
		private const string negativeBarBorderColorSameAsPositive_Attribute = "negativeBarBorderColorSameAsPositive";
		private const string negativeBarColorSameAsPositive_Attribute = "negativeBarColorSameAsPositive";
		private const string operator_Attribute = "operator";
		private const string preferPic_Attribute = "preferPic";
		private const string prompt_Attribute = "prompt";
		private const string promptTitle_Attribute = "promptTitle";
		private const string showDropDown_Attribute = "showDropDown";
		private const string showErrorMessage_Attribute = "showErrorMessage";
		private const string showInputMessage_Attribute = "showInputMessage";
		private const string type_Attribute = "type";
		private const string xWindow_Attribute = "xWindow";
		private const string yWindow_Attribute = "yWindow";

		#endregion Attribute URIs

		#endregion Private Members

		#region Public Members

		#region DataValidation URIs

		/// <summary>
		/// A braced identifier string exposed for callers. No method in this class uses it.
		/// </summary>
		public const string DataValidationsUri = "{CCE6A557-97BC-4b89-ADB6-D9C93CAAB3DF}";

		#endregion DataValidation URIs

		#region Slicer URIs

		/// <summary>
		/// Like DataValidationsUri, this one and the next are exposed for callers and are not used
		/// within this class.
		/// </summary>
		public const string SlicerCacheUri = "{BBE1A952-AA13-448e-AADC-164F8A28A991}";
		public const string SlicerListUri = "{A8765BA9-456A-4dab-B4F3-ACF838C121DE}";

		#endregion Slicer URIs

		#region PivotCache URIs

		/// <summary>
		/// Exposed for callers only, like the other braced identifiers.
		/// </summary>
		public const string PivotCacheUri = "{876F7934-8845-4945-9796-88D515C7AA90}";

		#endregion PivotCache URIs

		#region ConditionalFormatting URIs

		/// <summary>
		/// Exposed for callers only, like the other braced identifiers.
		/// </summary>
		public const string ConditionalFormattingUri = "{78C0D931-6437-407d-A8EE-F0AAD7539E65}";

		#endregion ConditionalFormatting URIs

		#region Spark Line URIs

		/// <summary>
		/// Exposed for callers only, like the other braced identifiers.
		/// </summary>
		public const string SparklineGroupsUri = "{05C60535-1F16-4fd2-B633-F4F36F0B64E0}";

		#endregion Spark Line URIs

		#region DataValidation

		/// <summary>
		/// Fills twelve out values from the current dataValidation element. Every out value is set
		/// before the scan, so the method returns defined values even when the element has no
		/// attributes. These defaults equal the values WriteDataValidationElement leaves out, so
		/// writing and then reading an unchanged validation returns the same values.
		/// </summary>
		public static void ReadDataValidationElement( XmlPartManagerBase partManager,
			out ST_DataValidationType typeValue, out ST_DataValidationErrorStyle errorStyleValue,
			out ST_DataValidationImeMode imeModeValue, out ST_DataValidationOperator operatorValue,
			out bool allowBlankValue, out bool showDropDownValue, out bool showInputMessageValue,
			out bool showErrorMessageValue, out string errorTitleValue, out string errorValue,
			out string promptTitleValue, out string promptValue )
		{
			// Assign default values.
			typeValue = ST_DataValidationType.none;
			errorStyleValue = ST_DataValidationErrorStyle.stop;
			imeModeValue = ST_DataValidationImeMode.noControl;
			operatorValue = ST_DataValidationOperator.between;
			allowBlankValue = false;
			showDropDownValue = false;
			showInputMessageValue = false;
			showErrorMessageValue = false;
			errorTitleValue = null;
			errorValue = null;
			promptTitleValue = null;
			promptValue = null;

			// Read attributes
			foreach ( AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				// Unrecognised attribute names fall through the switch and are ignored. A repeated
				// attribute overwrites the earlier value, so the last occurrence wins.
				switch ( attribute.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case type_Attribute:
						typeValue = ParseAttributeEnumValue<ST_DataValidationType>( attribute.Value, typeValue );
						break;
					case errorStyle_Attribute:
						errorStyleValue = ParseAttributeEnumValue<ST_DataValidationErrorStyle>( attribute.Value, errorStyleValue );
						break;
					case imeMode_Attribute:
						imeModeValue = ParseAttributeEnumValue<ST_DataValidationImeMode>( attribute.Value, imeModeValue );
						break;
					case operator_Attribute:
						operatorValue = ParseAttributeEnumValue<ST_DataValidationOperator>( attribute.Value, operatorValue );
						break;
					case allowBlank_Attribute:
						// Boolean attributes are parsed by ST_OnOff.ParseBool, the same type whose
						// ToString produces the text on write.
						allowBlankValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case showDropDown_Attribute:
						showDropDownValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case showInputMessage_Attribute:
						showInputMessageValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case showErrorMessage_Attribute:
						showErrorMessageValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case errorTitle_Attribute:
						// String attributes are taken verbatim, and any that are absent stay null.
						errorTitleValue = attribute.Value;
						break;
					case error_Attribute:
						errorValue = attribute.Value;
						break;
					case promptTitle_Attribute:
						promptTitleValue = attribute.Value;
						break;
					case prompt_Attribute:
						promptValue = attribute.Value;
						break;
				}
			}
		}

		/// <summary>
		/// Parameter defaults equal the Read defaults, and each enum or flag is written only when
		/// it differs from that default. For example, operatorValue between with allowBlankValue
		/// false writes neither attribute, and reading that element back yields between and false
		/// again.
		/// </summary>
		public static void WriteDataValidationElement( XmlPartManagerBase partManager,
			ST_DataValidationType typeValue = ST_DataValidationType.none,
			ST_DataValidationErrorStyle errorStyleValue = ST_DataValidationErrorStyle.stop,
			ST_DataValidationImeMode imeModeValue = ST_DataValidationImeMode.noControl,
			ST_DataValidationOperator operatorValue = ST_DataValidationOperator.between,
			bool allowBlankValue = false, bool showDropDownValue = false,
			bool showInputMessageValue = false, bool showErrorMessageValue = false,
			string errorTitleValue = null, string errorValue = null,
			string promptTitleValue = null, string promptValue = null )
		{
			// Opens x14:dataValidation and leaves it open for the caller to add child content and
			// close.
			partManager.XmlWriteManager.WriteStartElement( dataValidation, _NamespacePrefix );

			string attributeValueString;

			// A type of none is left out, matching the reader's default of none when the attribute
			// is absent.
			if ( typeValue != ST_DataValidationType.none )
			{
				attributeValueString = GetEnumAttributeString( typeValue );
				partManager.XmlWriteManager.WriteAttribute( type_Attribute, attributeValueString );
			}

			if ( errorStyleValue != ST_DataValidationErrorStyle.stop )
			{
				attributeValueString = GetEnumAttributeString( errorStyleValue );
				partManager.XmlWriteManager.WriteAttribute( errorStyle_Attribute, attributeValueString );
			}

			if ( imeModeValue != ST_DataValidationImeMode.noControl )
			{
				attributeValueString = GetEnumAttributeString( imeModeValue );
				partManager.XmlWriteManager.WriteAttribute( imeMode_Attribute, attributeValueString );
			}

			if ( operatorValue != ST_DataValidationOperator.between )
			{
				attributeValueString = GetEnumAttributeString( operatorValue );
				partManager.XmlWriteManager.WriteAttribute( operator_Attribute, attributeValueString );
			}

			// Flags are written only when true, so ST_OnOff.ToString is only ever called with true
			// in these four blocks.
			if ( allowBlankValue )
			{
				attributeValueString = ST_OnOff.ToString( allowBlankValue );
				partManager.XmlWriteManager.WriteAttribute( allowBlank_Attribute, attributeValueString );
			}

			if ( showDropDownValue )
			{
				attributeValueString = ST_OnOff.ToString( showDropDownValue );
				partManager.XmlWriteManager.WriteAttribute( showDropDown_Attribute, attributeValueString );
			}

			if ( showInputMessageValue )
			{
				attributeValueString = ST_OnOff.ToString( showInputMessageValue );
				partManager.XmlWriteManager.WriteAttribute( showInputMessage_Attribute, attributeValueString );
			}

			if ( showErrorMessageValue )
			{
				attributeValueString = ST_OnOff.ToString( showErrorMessageValue );
				partManager.XmlWriteManager.WriteAttribute( showErrorMessage_Attribute, attributeValueString );
			}

			// Unlike the conditional writes above, these four string attributes are passed to
			// WriteAttribute with no null check. What a null value produces is decided by
			// WriteAttribute.
			attributeValueString = errorTitleValue;
			partManager.XmlWriteManager.WriteAttribute( errorTitle_Attribute, attributeValueString );

			attributeValueString = errorValue;
			partManager.XmlWriteManager.WriteAttribute( error_Attribute, attributeValueString );

			attributeValueString = promptTitleValue;
			partManager.XmlWriteManager.WriteAttribute( promptTitle_Attribute, attributeValueString );

			attributeValueString = promptValue;
			partManager.XmlWriteManager.WriteAttribute( prompt_Attribute, attributeValueString );
		}

		/// <summary>
		/// The window positions and count are nullable, so an absent attribute stays distinct from
		/// an explicit zero. The only flag defaults to false.
		/// </summary>
		public static void ReadDataValidationsElement( XmlPartManagerBase partManager, out bool disablePromptsValue,
			out uint? xWindowValue, out uint? yWindowValue, out uint? countValue )
		{
			// Assign default values
			disablePromptsValue = false;
			xWindowValue = null;
			yWindowValue = null;
			countValue = null;

			// Read attributes
			foreach ( AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				switch ( attribute.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case disablePrompts_Attribute:
						disablePromptsValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case xWindow_Attribute:
						// uint.Parse with the invariant culture throws FormatException for
						// non-numeric text and OverflowException for values such as -1 or
						// 4294967296. That exception propagates to the caller.
						xWindowValue = uint.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case yWindow_Attribute:
						yWindowValue = uint.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case count_Attribute:
						countValue = uint.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
				}
			}
		}

		/// <summary>
		/// Each nullable is written only when it has a value, as invariant-culture digits, which
		/// mirrors the reader. A count of 3 becomes count="3" and reads back as 3, while null is
		/// left out and reads back as null. disablePrompts is written only when true.
		/// </summary>
		public static void WriteDataValidationsElement( XmlPartManagerBase partManager,
			bool disablePromptsValue = false, uint? xWindowValue = null, uint? yWindowValue = null, uint? countValue = null )
		{
			partManager.XmlWriteManager.WriteStartElement( dataValidations, _NamespacePrefix );

			string attributeValueString;

			if ( disablePromptsValue )
			{
				attributeValueString = ST_OnOff.ToString( disablePromptsValue );
				partManager.XmlWriteManager.WriteAttribute( disablePrompts_Attribute, attributeValueString );
			}

			if ( xWindowValue != null )
			{
				attributeValueString = xWindowValue.Value.ToString( System.Globalization.CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( xWindow_Attribute, attributeValueString );
			}

			if ( yWindowValue != null )
			{
				attributeValueString = yWindowValue.Value.ToString( System.Globalization.CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( yWindow_Attribute, attributeValueString );
			}

			if ( countValue != null )
			{
				attributeValueString = countValue.Value.ToString( System.Globalization.CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( count_Attribute, attributeValueString );
			}
		}

		/// <summary>
		/// Because of the Conditional attribute, calls to this method are dropped unless DEBUG is
		/// defined. The body is empty, so no state changes in either case.
		/// </summary>
		[System.Diagnostics.Conditional( "DEBUG" )]
		public static void ReadFormula1Element( XmlPartManagerBase partManager )
		{
			// This element has no attributes, which is the default.  Nothing to do ...
		}

		/// <summary>
		/// Opens x14:formula1 only. The caller writes the content and closes the element.
		/// </summary>
		public static void WriteFormula1Element( XmlPartManagerBase partManager )
		{
			partManager.XmlWriteManager.WriteStartElement( formula1, _NamespacePrefix );
		}

		/// <summary>
		/// Same empty, DEBUG-only pattern as ReadFormula1Element.
		/// </summary>
		[System.Diagnostics.Conditional( "DEBUG" )]
		public static void ReadFormula2Element( XmlPartManagerBase partManager )
		{
			// This element has no attributes, which is the default.  Nothing to do ...
		}

		/// <summary>
		/// Opens x14:formula2 only, leaving its content and closing to the caller.
		/// </summary>
		public static void WriteFormula2Element( XmlPartManagerBase partManager )
		{
			partManager.XmlWriteManager.WriteStartElement( formula2, _NamespacePrefix );
		}

		/// <summary>
		/// Reads the element's text through the shared ReadXmlStringElement helper, identifying it
		/// by the id URI and applying no space preservation.
		/// </summary>
		public static void ReadIdElement( XmlPartManagerBase partManager,
			out string idVal )
		{
			idVal = ReadXmlStringElement( partManager, id, PreserveSpaceMode.None );
		}

		/// <summary>
		/// Counterpart of ReadIdElement, passing the same id URI and space mode, plus Namespace and
		/// the value.
		/// </summary>
		public static void WriteIdElement( XmlPartManagerBase partManager, string value )
		{
			WriteXmlStringElement( partManager, id, Namespace, value, null, PreserveSpaceMode.None );
		}
		#endregion DataValidation

		#region ConditionalFormatting

		/// <summary>
		/// Opens the x14:conditionalFormattings container, which has no attributes.
		/// </summary>
		public static void WriteConditionalFormattingsElement( XmlPartManagerBase partManager )
		{
			partManager.XmlWriteManager.WriteStartElement( conditionalFormattings, _NamespacePrefix );
		}

		/// <summary>
		/// Unlike the other readers, this one compares the strict qualified name with the full id
		/// URI (Namespace plus "/id") rather than with a bare local name. Only an attribute whose
		/// name resolves to that string sets id; otherwise id stays null, and if several match the
		/// last one wins.
		/// </summary>
		public static void ReadConditionalFormattingElement( XmlPartManagerBase partManager, out string id )
		{
			id = null;
			foreach ( AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
				if ( attrValue.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) == SpreadsheetML2009Main.id )
					id = attrValue.Value;
			}
		}

		/// <summary>
		/// A null or empty xmAttributeValue skips the namespace declaration. A non-empty value is
		/// written as an xmlns:xm declaration whose value is that string.
		/// </summary>
		public static void WriteConditionalFormattingElement( XmlPartManagerBase partManager, string xmAttributeValue, bool? isPivot )
		{
			partManager.XmlWriteManager.WriteStartElement( conditionalFormatting, _NamespacePrefix );

			string attrValue = null;
			if ( !String.IsNullOrEmpty( xmAttributeValue ) )
			{
				attrValue = xmAttributeValue;
				partManager.XmlWriteManager.WriteAttribute( "xmlns", "xm", null, attrValue );
			}
			// pivot is written only for true. Null and false both leave it out, so they read back
			// the same way.
			if ( isPivot != null && isPivot.Value == true )
			{
				attrValue = ST_OnOff.ToString( isPivot.Value );
				partManager.XmlWriteManager.WriteAttribute( "pivot", attrValue );
			}
		}

		public static void WriteColorScaleElement( XmlPartManagerBase partManager )
		{
			partManager.XmlWriteManager.WriteStartElement( colorScale, _NamespacePrefix );
		}

		/// <summary>
		/// Delegates to SpreadsheetMLMain.WriteCfRuleElement with the x14 cfRule URI. It passes
		/// null for dxfId, aboveAverage, percent, bottom, text, timePeriod, rank, stdDev and one
		/// further argument, so this path can set only type, priority, stopIfTrue, operator, id and
		/// activePresent.
		/// </summary>
		public static void WriteCfRuleElement( XmlPartManagerBase partManager, string id, ST_CfType? typeValue = null, int priorityValue = 0, bool stopIfTrueValue = false, ST_ConditionalFormattingOperator? operatorValue = null, bool? activePresent = null )
		{
			uint? dxfIdValue = null;
			bool? aboveAverageValue = null;
			bool? percentValue = null;
			bool? bottomValue = null;
			string textValue = null;
			ST_TimePeriod? timePeriodValue = null;
			uint? rankValue = null;
			int? stdDevValue = null;

			SpreadsheetMLMain.WriteCfRuleElement( partManager, cfRule, typeValue, dxfIdValue, priorityValue,
				stopIfTrueValue, aboveAverageValue, percentValue, bottomValue, operatorValue, textValue,
				timePeriodValue, rankValue, stdDevValue, null, id, activePresent );
		}

		/// <summary>
		/// Shares its parsing with the main-namespace cfvo helper and differs only in passing the
		/// x14 cfvo URI.
		/// </summary>
		public static void ReadCfvoElement( XmlPartManagerBase partManager, out ST_CfvoType typeValue, out string valValue, out bool gteValue )
		{
			SpreadsheetMLMain.ReadCfvoElementHelper( partManager, cfvo, out typeValue, out valValue, out gteValue );
		}

		/// <summary>
		/// type is always written, and gte is written only when false. With the default of true,
		/// gte is left out.
		/// </summary>
		public static void WriteCfvoElement( XmlPartManagerBase partManager, ST_CfvoType typeValue, bool gteValue = true )
		{
			partManager.XmlWriteManager.WriteStartElement( cfvo, _NamespacePrefix );

			string attributeValueString = GetEnumAttributeString( typeValue );
			partManager.XmlWriteManager.WriteAttribute( type_Attribute, attributeValueString );

			if ( gteValue == false )
			{
				attributeValueString = ST_OnOff.ToString( gteValue );
				partManager.XmlWriteManager.WriteAttribute( "gte", attributeValueString );
			}
		}

		/// <summary>
		/// All nine out values start as null, so null means the attribute was absent rather than
		/// holding a schema default. minLength and maxLength appear here in the opposite order from
		/// WriteDatabarElement's parameters.
		/// </summary>
		public static void ReadDatabarElement( XmlPartManagerBase partManager, out uint? maxLength, out uint? minLength, out bool? showValue, out bool? hasBorder, out bool? hasGradient, out ST_DataBarDirection? direction, out bool? negativeBarColorSameAsPositive, out bool? negativeBarBorderColorSameAsPositive, out ST_DataBarAxisPosition? axisPosition )
		{
			//Default Values
			maxLength = null; minLength = null;
			showValue = null;
			hasBorder = null;
			hasGradient = null;
			direction = null;
			negativeBarColorSameAsPositive = null;
			negativeBarBorderColorSameAsPositive = null;
			axisPosition = null;

			foreach ( AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes )
			{
				switch ( attr.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case minLength_Attribute:
						minLength = uint.Parse( attr.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case maxLength_Attribute:
						maxLength = uint.Parse( attr.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case "showValue":
						showValue = ST_OnOff.ParseBool( attr.Value );
						break;
					case border_Attribute:
						hasBorder = ST_OnOff.ParseBool( attr.Value );
						break;
					case gradient_Attribute:
						hasGradient = ST_OnOff.ParseBool( attr.Value );
						break;
					case direction_Attribute:
						// The second argument is context, the same direction that
						// WriteDatabarElement declines to write.
						direction = ParseAttributeEnumValue<ST_DataBarDirection>( attr.Value, ST_DataBarDirection.context );
						break;
					case negativeBarColorSameAsPositive_Attribute:
						negativeBarColorSameAsPositive = ST_OnOff.ParseBool( attr.Value );
						break;
					case negativeBarBorderColorSameAsPositive_Attribute:
						negativeBarBorderColorSameAsPositive = ST_OnOff.ParseBool( attr.Value );
						break;
					case axisPosition_Attribute:
						// The second argument is automatic, the same axis position that
						// WriteDatabarElement declines to write.
						axisPosition = ParseAttributeEnumValue<ST_DataBarAxisPosition>( attr.Value, ST_DataBarAxisPosition.automatic );
						break;
				}
			}
		}


		/// <summary>
		/// Each attribute is written only when it is non-null and differs from the value this
		/// writer skips. showValue, gradient and negativeBarBorderColorSameAsPositive are written
		/// only when false; border and negativeBarColorSameAsPositive only when true; direction
		/// unless it is context; axisPosition unless it is automatic. For example, passing
		/// showValue as true writes nothing, and ReadDatabarElement then returns null for it, not
		/// true.
		/// </summary>
		public static void WriteDatabarElement( XmlPartManagerBase partManager, uint? minLength, uint? maxLength, bool? showValue, bool? border, bool? gradient, ST_DataBarDirection? direction, bool? negativeBarColorSameAsPositive, bool? negativeBarBorderColorSameAsPositive, ST_DataBarAxisPosition? axisPosition )
		{
			partManager.XmlWriteManager.WriteStartElement( dataBar, _NamespacePrefix );

			string attrValueString;
			// minLength is the first length parameter here but the second out value in
			// ReadDatabarElement, so callers must keep the two orders straight.
			if ( minLength != null )
			{
				attrValueString = minLength.Value.ToString( System.Globalization.CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( minLength_Attribute, attrValueString );
			}
			if ( maxLength != null )
			{
				attrValueString = maxLength.Value.ToString( System.Globalization.CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( maxLength_Attribute, attrValueString );
			}
			if ( showValue != null && showValue.Value == false )
			{
				attrValueString = ST_OnOff.ToString( showValue.Value );
				partManager.XmlWriteManager.WriteAttribute( "showValue", attrValueString );
			}
			if ( border != null && border.Value == true )
			{
				attrValueString = ST_OnOff.ToString( border.Value );
				partManager.XmlWriteManager.WriteAttribute( border_Attribute, attrValueString );
			}
			if ( gradient != null && gradient.Value == false )
			{
				attrValueString = ST_OnOff.ToString( gradient.Value );
				partManager.XmlWriteManager.WriteAttribute( gradient_Attribute, attrValueString );
			}
			if ( direction != null && direction.Value != ST_DataBarDirection.context )
			{
				attrValueString = GetEnumAttributeString( direction.Value );
				partManager.XmlWriteManager.WriteAttribute( direction_Attribute, attrValueString );
			}
			if ( negativeBarColorSameAsPositive != null && negativeBarColorSameAsPositive.Value == true )
			{
				attrValueString = ST_OnOff.ToString( negativeBarColorSameAsPositive.Value );
				partManager.XmlWriteManager.WriteAttribute( negativeBarColorSameAsPositive_Attribute, attrValueString );
			}
			if ( negativeBarBorderColorSameAsPositive != null && negativeBarBorderColorSameAsPositive.Value == false )
			{
				attrValueString = ST_OnOff.ToString( negativeBarBorderColorSameAsPositive.Value );
				partManager.XmlWriteManager.WriteAttribute( negativeBarBorderColorSameAsPositive_Attribute, attrValueString );
			}
			if ( axisPosition != null && axisPosition.Value != ST_DataBarAxisPosition.automatic )
			{
				attrValueString = GetEnumAttributeString( axisPosition.Value );
				partManager.XmlWriteManager.WriteAttribute( axisPosition_Attribute, attrValueString );
			}
		}

		/// <summary>
		/// Both out values get defaults before the scan, so absent attributes yield
		/// _3TrafficLights1 and 0.
		/// </summary>
		public static void ReadCfIconElement( XmlPartManagerBase partManager, out ST_IconSetType iconSet, out uint iconId )
		{
			iconSet = ST_IconSetType._3TrafficLights1;
			iconId = 0;
			foreach ( AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes )
			{
				switch ( attr.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case iconSet_Attribute:
						iconSet = ParseAttributeEnumValue<ST_IconSetType>( attr.Value, ST_IconSetType._3Arrows );
						break;
					case iconId_Attribute:
						// Non-numeric text throws FormatException, and negative or too-large text
						// throws OverflowException.
						iconId = uint.Parse( attr.Value );
						break;
				}
			}
		}

		/// <summary>
		/// Both attributes are always written. iconId is written as invariant-culture digits, so 2
		/// becomes iconId="2".
		/// </summary>
		public static void WriteCfIconElement( XmlPartManagerBase partManager, ST_IconSetType iconSet, uint iconId )
		{
			partManager.XmlWriteManager.WriteStartElement( cfIcon, _NamespacePrefix );

			string attrValueString = GetEnumAttributeString( iconSet );
			partManager.XmlWriteManager.WriteAttribute( iconSet_Attribute, attrValueString );
			attrValueString = iconId.ToString( System.Globalization.CultureInfo.InvariantCulture );
			partManager.XmlWriteManager.WriteAttribute( iconId_Attribute, attrValueString );
		}

		#endregion ConditionalFormatting

		#region OLE Item

		/// <summary>
		/// An absent name stays null. The three flags default to false, the same values
		/// WriteOleItemElement leaves out.
		/// </summary>
		public static void ReadOleItemElement( XmlPartManagerBase partManager, out string nameValue, out bool iconValue, out bool adviseValue, out bool preferPicValue )
		{
			//Default Values
			nameValue = null;
			iconValue = false;
			adviseValue = false;
			preferPicValue = false;

			foreach ( AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes )
			{
				switch ( attr.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case name_Attribute:
						nameValue = attr.Value;
						break;
					case icon_Attribute:
						iconValue = ST_OnOff.ParseBool( attr.Value );
						break;
					case advise_Attribute:
						adviseValue = ST_OnOff.ParseBool( attr.Value );
						break;
					case preferPic_Attribute:
						preferPicValue = ST_OnOff.ParseBool( attr.Value );
						break;
				}
			}
		}

		/// <summary>
		/// name is always passed to WriteAttribute, even when it is null. The three flags are
		/// written only when true.
		/// </summary>
		public static void WriteOleItemElement( XmlPartManagerBase partManager, string nameValue = null, bool iconValue = false, bool adviseValue = false, bool preferPicValue = false )
		{
			partManager.XmlWriteManager.WriteStartElement( oleItem, _NamespacePrefix );

			string attrValueString = nameValue;
			partManager.XmlWriteManager.WriteAttribute( name_Attribute, attrValueString );

			if ( iconValue )
			{
				attrValueString = ST_OnOff.ToString( iconValue );
				partManager.XmlWriteManager.WriteAttribute( icon_Attribute, attrValueString );
			}
			if ( adviseValue )
			{
				attrValueString = ST_OnOff.ToString( adviseValue );
				partManager.XmlWriteManager.WriteAttribute( advise_Attribute, attrValueString );
			}
			if ( preferPicValue )
			{
				attrValueString = ST_OnOff.ToString( preferPicValue );
				partManager.XmlWriteManager.WriteAttribute( preferPic_Attribute, attrValueString );
			}
		}
		#endregion OLE Item

		#region PivotCaches

		/// <summary>
		/// A DEBUG-only placeholder whose calls are dropped in other builds. Its empty body has no
		/// effect either way.
		/// </summary>
		[System.Diagnostics.Conditional( "DEBUG" )]
		public static void ReadPivotCachesElement( XmlPartManagerBase partManager )
		{
			// This element has no attributes, which is the default.  Nothing to do ...
		}

		/// <summary>
		/// Opens the x14:pivotCaches container without attributes.
		/// </summary>
		public static void WritePivotCachesElement( XmlPartManagerBase partManager )
		{
			partManager.XmlWriteManager.WriteStartElement( pivotCaches, _NamespacePrefix );
		}

		#endregion PivotCaches

		#region Slicers

		/// <summary>
		/// Fetches the relationship id by its fully qualified attribute name through
		/// GetOnlyAttributeValue, rather than scanning the attributes as the other readers do.
		/// </summary>
		public static void ReadSlicerElement( XmlPartManagerBase partManager, out string idValue )
		{
			idValue = partManager.GetOnlyAttributeValue( "http://purl.oclc.org/ooxml/officeDocument/relationships/id" );
		}

		/// <summary>
		/// Writes the relationship id under the same qualified name string the reader looks up. The
		/// two stay in step only while both literals are identical.
		/// </summary>
		public static void WriteSlicerElement( XmlPartManagerBase partManager, string idValue )
		{
			partManager.XmlWriteManager.WriteStartElement( slicer, _NamespacePrefix );

			string attrValueString = idValue;
			partManager.XmlWriteManager.WriteAttribute( "http://purl.oclc.org/ooxml/officeDocument/relationships/id", attrValueString );
		}

		/// <summary>
		/// Identical to ReadSlicerElement apart from the element it is called for.
		/// </summary>
		public static void ReadSlicerCacheElement( XmlPartManagerBase partManager, out string idValue )
		{
			idValue = partManager.GetOnlyAttributeValue( "http://purl.oclc.org/ooxml/officeDocument/relationships/id" );
		}

		/// <summary>
		/// Same as WriteSlicerElement, but opens x14:slicerCache.
		/// </summary>
		public static void WriteSlicerCacheElement( XmlPartManagerBase partManager, string idValue )
		{
			partManager.XmlWriteManager.WriteStartElement( slicerCache, _NamespacePrefix );

			string attrValueString = idValue;
			partManager.XmlWriteManager.WriteAttribute( "http://purl.oclc.org/ooxml/officeDocument/relationships/id", attrValueString );
		}

		/// <summary>
		/// A DEBUG-only placeholder. The element has no attributes to read.
		/// </summary>
		[System.Diagnostics.Conditional( "DEBUG" )]
		public static void ReadSlicerCachesElement( XmlPartManagerBase partManager )
		{
			// This element has no attributes, which is the default.  Nothing to do ...
		}

		/// <summary>
		/// Opens the x14:slicerCaches container without attributes.
		/// </summary>
		public static void WriteSlicerCachesElement( XmlPartManagerBase partManager )
		{
			partManager.XmlWriteManager.WriteStartElement( slicerCaches, _NamespacePrefix );
		}

		/// <summary>
		/// A DEBUG-only placeholder. The element has no attributes to read.
		/// </summary>
		[System.Diagnostics.Conditional( "DEBUG" )]
		public static void ReadSlicerListElement( XmlPartManagerBase partManager )
		{
			// This element has no attributes, which is the default.  Nothing to do ...
		}

		/// <summary>
		/// Opens the x14:slicerList container without attributes.
		/// </summary>
		public static void WriteSlicerListElement( XmlPartManagerBase partManager )
		{
			partManager.XmlWriteManager.WriteStartElement( slicerList, _NamespacePrefix );
		}

		#endregion //Slicers

		#endregion Public Members
	}
}
