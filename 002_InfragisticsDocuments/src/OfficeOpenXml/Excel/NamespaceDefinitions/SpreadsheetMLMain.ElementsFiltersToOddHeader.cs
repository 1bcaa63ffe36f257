/*
 * Reads and writes a run of SpreadsheetML elements: autofilter pieces, fonts, formulas, fills,
 * header/footer settings, borders, hyperlinks, icon sets, merged cells and number formats. Each
 * static reader looks at the attributes of the element the part manager's read manager is on and
 * returns them through out parameters, ignoring attribute names it does not recognise. Each writer
 * opens its element through the part manager's write manager and adds attributes. Writers skip an
 * attribute when its value equals the default that the matching reader assigns when the attribute
 * is absent, so a read after a write gives back the same values. Of the writers here that call
 * WriteStartElement directly, only the private icon filter writer also calls WriteEndElement; for
 * the rest, the caller writes any children and then closes the element.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System;
using System.Diagnostics;
using System.IO.Packaging;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System.Globalization;

namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
	#region SpreadsheetMLMain
	internal sealed partial class SpreadsheetMLMain : XmlNamespaceDefinitionBase
	{
		#region Methods

		#region Reads

		#region WriteFiltersElement
		/// <summary>
		/// Opens a filters element and leaves it open for child filter elements. A blank value of
		/// false and a calendar type of none are both treated as defaults and are not written.
		/// </summary>
		public static void WriteFiltersElement(
			XmlPartManagerBase partManager,
			bool blankValue = false,
			ST_CalendarType calendarTypeValue = ST_CalendarType.none
		) {
			// The start element is written before any attribute, because the write manager
			// attaches attributes to the element it opened last.
			partManager.XmlWriteManager.WriteStartElement(filters);

			#region WriteAttributes
			// blank
			if (blankValue) {
				var blank_String = ST_OnOff.ToString(blankValue);
				partManager.XmlWriteManager.WriteAttribute(blank_Attribute, blank_String);
			}

			// calendarType
			if (calendarTypeValue != ST_CalendarType.none) {
				var calendarType_String = XmlNamespaceDefinitionBase.GetEnumAttributeString(calendarTypeValue);
				partManager.XmlWriteManager.WriteAttribute(calendarType_Attribute, calendarType_String);
			}
			#endregion WriteAttributes
		}
		#endregion WriteFiltersElement

		#region ReadFirstFooterElement
		/// <summary>
		/// Reads the text content of firstFooter as a string element, with no space-preservation
		/// mode.
		/// </summary>
		public static void ReadFirstFooterElement(
			XmlPartManagerBase partManager,
			out String value
		) {
			value = ReadXmlStringElement(partManager, firstFooter, PreserveSpaceMode.None);
		}
		#endregion ReadFirstFooterElement

		#region WriteFirstFooterElement
		/// <summary>
		/// Writes firstFooter as a string element, using the same PreserveSpaceMode as
		/// ReadFirstFooterElement.
		/// </summary>
		public static void WriteFirstFooterElement(
			XmlPartManagerBase partManager,
			String value
		) {
			WriteXmlStringElement(partManager, firstFooter, null, value, null, PreserveSpaceMode.None);
		}
		#endregion WriteFirstFooterElement

		#region ReadFirstHeaderElement
		public static void ReadFirstHeaderElement(
			XmlPartManagerBase partManager,
			out String value
		) {
			value = ReadXmlStringElement(partManager, firstHeader, PreserveSpaceMode.None);
		}
		#endregion ReadFirstHeaderElement

		#region WriteFirstHeaderElement
		public static void WriteFirstHeaderElement(
			XmlPartManagerBase partManager,
			String value
		) {
			WriteXmlStringElement(partManager, firstHeader, null, value, null, PreserveSpaceMode.None);
		}
		#endregion WriteFirstHeaderElement

		#region ReadFontElement
		/// <summary>
		/// The Conditional attribute removes every call to this empty reader from builds that do
		/// not define DEBUG. Because of that, it cannot return values; a font element's content is
		/// handled by its child elements.
		/// </summary>
		[Conditional("DEBUG")]
		public static void ReadFontElement(
		  XmlPartManagerBase partManager
		) {
		}
		#endregion ReadFontElement

		#region WriteFontElement
		/// <summary>
		/// Opens a font element with no attributes; the caller writes the child properties and then
		/// closes it.
		/// </summary>
		public static void WriteFontElement(
			XmlPartManagerBase partManager
		) {
			partManager.XmlWriteManager.WriteStartElement(font);
		}
		#endregion WriteFontElement

		#region ReadFontsElement
		/// <summary>
		/// Reads the optional count attribute of fonts. An absent attribute gives null rather than
		/// zero, so "no count" stays distinct from "count of 0".
		/// </summary>
		public static void ReadFontsElement(
			XmlPartManagerBase partManager,
			out uint? countValue
		) {
			{
				// GetOnlyAttributeValue looks up one attribute on the current element; a null
				// result means the attribute is absent.
				var att = partManager.GetOnlyAttributeValue(count_Attribute);
				if (att == null) {
					countValue = null;
				} else {
					// uint.Parse with the invariant culture accepts digits such as "12". It throws
					// on text that is negative, non-numeric, or larger than uint.MaxValue.
					countValue = uint.Parse(att, CultureInfo.InvariantCulture);
				}
			}
		}
		#endregion ReadFontsElement

		#region WriteFontsElement
		/// <summary>
		/// Opens fonts and writes count only when the caller supplies one. For example, null gives
		/// a bare fonts element, and 3 gives count="3".
		/// </summary>
		public static void WriteFontsElement(
			XmlPartManagerBase partManager,
			uint? countValue = null
		) {
			partManager.XmlWriteManager.WriteStartElement(fonts);

			#region WriteAttributes
			// count
			if (countValue != null) {
				var count_String = countValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(count_Attribute, count_String);
			}
			#endregion WriteAttributes
		}
		#endregion WriteFontsElement

		#region ReadFormulaElement
		/// <summary>
		/// The formula, formula1 and formula2 readers and writers all go through the shared
		/// CT_Formula helpers and differ only in the element name they pass.
		/// </summary>
		public static void ReadFormulaElement(
			XmlPartManagerBase partManager,
			out String value
		) {
			ReadCT_FormulaElement(partManager, formula, out value);
		}
		#endregion ReadFormulaElement

		#region WriteFormulaElement
		public static void WriteFormulaElement(
			XmlPartManagerBase partManager,
			String value
		) {
			WriteCT_FormulaElement(partManager, formula, value);
		}
		#endregion WriteFormulaElement

		#region ReadFormula1Element
		/// <summary>
		/// formula1 uses the same CT_Formula layout as formula, so the text comes back through the
		/// same out parameter.
		/// </summary>
		public static void ReadFormula1Element(
			XmlPartManagerBase partManager,
			out String value
		) {
			ReadCT_FormulaElement(partManager, formula1, out value);
		}
		#endregion ReadFormula1Element

		#region WriteFormula1Element
		public static void WriteFormula1Element(
			XmlPartManagerBase partManager,
			String value
		) {
			WriteCT_FormulaElement(partManager, formula1, value);
		}
		#endregion WriteFormula1Element

		#region ReadFormula2Element
		public static void ReadFormula2Element(
			XmlPartManagerBase partManager,
			out String value
		) {
			ReadCT_FormulaElement(partManager, formula2, out value);
		}
		#endregion ReadFormula2Element

		#region WriteFormula2Element
		public static void WriteFormula2Element(
			XmlPartManagerBase partManager,
			String value
		) {
			WriteCT_FormulaElement(partManager, formula2, value);
		}
		#endregion WriteFormula2Element

		#region ReadGradientFillElement
		/// <summary>
		/// Reads gradientFill attributes. Anything absent keeps the default set below: linear type
		/// and zero for degree and all four edge positions.
		/// </summary>
		public static void ReadGradientFillElement(
		  XmlPartManagerBase partManager,
		  out ST_GradientType typeValue,
		  out double degreeValue,
		  out double leftValue,
		  out double rightValue,
		  out double topValue,
		  out double bottomValue
		) {
			// The defaults are assigned first because out parameters must be set on every path,
			// including an element with no attributes.
			typeValue = ST_GradientType.linear;
			degreeValue = 0;
			leftValue = 0;
			rightValue = 0;
			topValue = 0;
			bottomValue = 0;

			// Each attribute name is reduced to its strict qualified form before the switch, so
			// names written with other prefixes still match these constants.
			foreach( AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes ) {
				switch( attributeValue.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) ) {
					case type_Attribute: {
						// ParseAttributeEnumValue is given the current value as its fallback, so
						// text it cannot map leaves the linear default in place.
						typeValue = ParseAttributeEnumValue<ST_GradientType>( attributeValue.Value, typeValue );
						break;
					}
					case degree_Attribute: {
						// The numeric attributes use double.Parse with the invariant culture, so
						// "90" and "0.5" parse on any machine; malformed text throws instead of
						// falling back.
						degreeValue = double.Parse( attributeValue.Value, CultureInfo.InvariantCulture );
						break;
					}
					case left_Attribute: {
						leftValue = double.Parse( attributeValue.Value, CultureInfo.InvariantCulture );
						break;
					}
					case right_Attribute: {
						rightValue = double.Parse( attributeValue.Value, CultureInfo.InvariantCulture );
						break;
					}
					case top_Attribute: {
						topValue = double.Parse( attributeValue.Value, CultureInfo.InvariantCulture );
						break;
					}
					case bottom_Attribute: {
						bottomValue = double.Parse( attributeValue.Value, CultureInfo.InvariantCulture );
						break;
					}
				}
			}
		}
		#endregion ReadGradientFillElement

		#region WriteGradientFillElement
		/// <summary>
		/// Writes gradientFill, leaving out each attribute that equals the default
		/// ReadGradientFillElement uses. For example, degree 45 with all other values at their
		/// defaults gives only degree="45".
		/// </summary>
		public static void WriteGradientFillElement(
			XmlPartManagerBase partManager,
			ST_GradientType typeValue = ST_GradientType.linear,
			double degreeValue = 0,
			double leftValue = 0,
			double rightValue = 0,
			double topValue = 0,
			double bottomValue = 0
		) {
			partManager.XmlWriteManager.WriteStartElement(gradientFill);

			#region WriteAttributes
			// type
			if( typeValue != ST_GradientType.linear ) {
				String type_String = GetEnumAttributeString( typeValue );
				partManager.XmlWriteManager.WriteAttribute( type_Attribute, type_String );
			}

			// degree
			if( degreeValue != 0 ) {
				// The "R" round-trip format with the invariant culture produces text that
				// double.Parse in the reader turns back into the same double.
				String degree_String = degreeValue.ToString( "R", CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( degree_Attribute, degree_String );
			}

			// left
			if( leftValue != 0 ) {
				String left_String = leftValue.ToString( "R", CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( left_Attribute, left_String );
			}

			// right
			if( rightValue != 0 ) {
				String right_String = rightValue.ToString( "R", CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( right_Attribute, right_String );
			}

			// top
			if( topValue != 0 ) {
				String top_String = topValue.ToString( "R", CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( top_Attribute, top_String );
			}

			// bottom
			if( bottomValue != 0 ) {
				String bottom_String = bottomValue.ToString( "R", CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( bottom_Attribute, bottom_String );
			}
			#endregion WriteAttributes
		}
		#endregion WriteGradientFillElement

		#region ReadHeaderFooterElement
		/// <summary>
		/// Reads headerFooter flags. differentOddEven and differentFirst default to false, while
		/// scaleWithDoc and alignWithMargins default to true.
		/// </summary>
		public static void ReadHeaderFooterElement(
			XmlPartManagerBase partManager,
			out Boolean differentOddEvenValue,
			out Boolean differentFirstValue,
			out Boolean scaleWithDocValue,
			out Boolean alignWithMarginsValue
		) {
			differentOddEvenValue = false;
			differentFirstValue = false;
			// These two flags start as true, so an element that omits them is read as scaling with
			// the document and aligning with the margins.
			scaleWithDocValue = true;
			alignWithMarginsValue = true;

			// ST_OnOff.ParseBool converts each flag's text. A flag repeated on the element takes
			// its last value.
			foreach( AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes ) {
				switch( attributeValue.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) ) {
					case differentOddEven_Attribute: {
						differentOddEvenValue = ST_OnOff.ParseBool( attributeValue.Value );
						break;
					}
					case differentFirst_Attribute: {
						differentFirstValue = ST_OnOff.ParseBool( attributeValue.Value );
						break;
					}
					case scaleWithDoc_Attribute: {
						scaleWithDocValue = ST_OnOff.ParseBool( attributeValue.Value );
						break;
					}
					case alignWithMargins_Attribute: {
						alignWithMarginsValue = ST_OnOff.ParseBool( attributeValue.Value );
						break;
					}
				}
			}
		}
		#endregion ReadHeaderFooterElement

		#region WriteHeaderFooterElement
		/// <summary>
		/// Writes headerFooter with the same defaults as the reader, so each flag is written only
		/// when it differs from its default. For example, all defaults give a bare element, while
		/// scaleWithDoc false adds only that one attribute.
		/// </summary>
		public static void WriteHeaderFooterElement(
			XmlPartManagerBase partManager,
			Boolean differentOddEvenValue = false,
			Boolean differentFirstValue = false,
			Boolean scaleWithDocValue = true,
			Boolean alignWithMarginsValue = true
		) {
			partManager.XmlWriteManager.WriteStartElement(headerFooter);

			#region WriteAttributes
			// differentOddEven
			if( differentOddEvenValue ) {
				var differentOddEven_String = ST_OnOff.ToString( differentOddEvenValue );
				partManager.XmlWriteManager.WriteAttribute( differentOddEven_Attribute, differentOddEven_String );
			}

			// differentFirst
			if( differentFirstValue ) {
				var differentFirst_String = ST_OnOff.ToString( differentFirstValue );
				partManager.XmlWriteManager.WriteAttribute( differentFirst_Attribute, differentFirst_String );
			}

			// scaleWithDoc
			if( !scaleWithDocValue ) {
				var scaleWithDoc_String = ST_OnOff.ToString( scaleWithDocValue );
				partManager.XmlWriteManager.WriteAttribute( scaleWithDoc_Attribute, scaleWithDoc_String );
			}

			// alignWithMargins
			if( !alignWithMarginsValue ) {
				var alignWithMargins_String = ST_OnOff.ToString( alignWithMarginsValue );
				partManager.XmlWriteManager.WriteAttribute( alignWithMargins_Attribute, alignWithMargins_String );
			}
			#endregion WriteAttributes
		}
		#endregion WriteHeaderFooterElement

		#region ReadHorizontalElement
		/// <summary>
		/// The horizontal and left border readers and writers pass their own element name to the
		/// shared CT_BorderPr helpers.
		/// </summary>
		public static void ReadHorizontalElement(
			XmlPartManagerBase partManager,
			out ST_BorderStyle styleValue
		) {
			ReadCT_BorderPrElement( partManager, horizontal, out styleValue );
		}
		#endregion ReadHorizontalElement

		#region WriteHorizontalElement
		/// <summary>
		/// The default style of none matches the default of the other border writers in this class.
		/// </summary>
		public static void WriteHorizontalElement(
			XmlPartManagerBase partManager,
			ST_BorderStyle styleValue = ST_BorderStyle.none
		) {
			WriteCT_BorderPrElement( partManager, horizontal, styleValue );
		}
		#endregion WriteHorizontalElement

		#region ReadHyperlinkElement
		/// <summary>
		/// Reads the hyperlink attributes into locals and copies them out at the end. Any attribute
		/// that is absent comes back as null, and unrecognised attributes are skipped.
		/// </summary>
		public static void ReadHyperlinkElement(
			XmlPartManagerBase partManager,
			out String refValue,
			out String idValue,
			out String locationValue,
			out String tooltipValue,
			out String displayValue
		) {
			// Starting every local at null is what makes a missing attribute read as null rather
			// than empty text.
			String _ref = null;
			String _id = null;
			String _location = null;
			String _tooltip = null;
			String _display = null;

			// The r:id relationship attribute is matched against the base class's r_id_Attribute
			// constant instead of a name in this namespace.
			foreach( AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes ) {
				var attributeName = attributeValue.AttributeName.GetStrictQualifiedName( partManager.DocumentManager );

				switch( attributeName ) {
					case ref_Attribute: {
						_ref = attributeValue.Value;
						break;
					}
					case XmlNamespaceDefinitionBase.r_id_Attribute: {
						_id = attributeValue.Value;
						break;
					}
					case location_Attribute: {
						_location = attributeValue.Value;
						break;
					}
					case tooltip_Attribute: {
						_tooltip = attributeValue.Value;
						break;
					}
					case display_Attribute: {
						_display = attributeValue.Value;
						break;
					}
				}
			}

			// set read value
			refValue = _ref;
			// All five out parameters are assigned together after the loop, so each holds the last
			// value found for its attribute.
			idValue = _id;
			locationValue = _location;
			tooltipValue = _tooltip;
			displayValue = _display;
		}
		#endregion ReadHyperlinkElement

		#region WriteHyperlinkElement
		/// <summary>
		/// Opens hyperlink and passes all five attributes to WriteAttribute, whether or not they
		/// are null. Unlike the other writers here, it has no default check of its own.
		/// </summary>
		public static void WriteHyperlinkElement(
			XmlPartManagerBase partManager,
			String refValue = null,
			String idValue = null,
			String locationValue = null,
			String tooltipValue = null,
			String displayValue = null
		) {
			partManager.XmlWriteManager.WriteStartElement(hyperlink);

			#region WriteAttributes
			// ref
			String ref_String = refValue;
			// ref is written first and r:id second, and the rest follow in the order of the
			// parameters.
			partManager.XmlWriteManager.WriteAttribute(ref_Attribute, ref_String);

			// r:id
			String r_id_String = idValue;
			partManager.XmlWriteManager.WriteAttribute(XmlNamespaceDefinitionBase.r_id_Attribute, r_id_String);

			// location
			String location_String = locationValue;
			partManager.XmlWriteManager.WriteAttribute(location_Attribute, location_String);

			// tooltip
			String tooltip_String = tooltipValue;
			partManager.XmlWriteManager.WriteAttribute(tooltip_Attribute, tooltip_String);

			// display
			String display_String = displayValue;
			partManager.XmlWriteManager.WriteAttribute(display_Attribute, display_String);
			#endregion WriteAttributes
		}
		#endregion WriteHyperlinkElement

		#region ReadHyperlinksElement
		/// <summary>
		/// The Conditional attribute compiles calls to this empty reader only in DEBUG builds.
		/// </summary>
		[Conditional("DEBUG")]
		public static void ReadHyperlinksElement(
		  XmlPartManagerBase partManager
		) {
		}
		#endregion ReadHyperlinksElement

		#region WriteHyperlinksElement
		public static void WriteHyperlinksElement(
			XmlPartManagerBase partManager
		) {
			partManager.XmlWriteManager.WriteStartElement(hyperlinks);
		}
		#endregion WriteHyperlinksElement

		#region ReadIconFilterElement
		/// <summary>
		/// Reads iconFilter. iconSet defaults to _3Arrows and iconId stays null unless the
		/// attribute is present.
		/// </summary>
		public static void ReadIconFilterElement(
			XmlPartManagerBase partManager,
			out ST_IconSetType iconSetValue,
			out uint? iconIdValue
		) {
			// _3Arrows is also the fallback value given to ParseAttributeEnumValue when the
			// iconSet text is not recognised.
			iconSetValue = ST_IconSetType._3Arrows;
			iconIdValue = null;

			foreach( AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes ) {
				String attributeName = attributeValue.AttributeName.GetStrictQualifiedName( partManager.DocumentManager );

				switch( attributeName ) {
					case iconSet_Attribute: {
						// set read value
						iconSetValue = ParseAttributeEnumValue<ST_IconSetType>( attributeValue.Value, iconSetValue );
						break;
					}
					case iconId_Attribute: {
						// iconId goes through uint.Parse, so a negative or non-numeric value
						// throws instead of staying null.
						iconIdValue = uint.Parse( attributeValue.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					}
				}
			}
		}
		#endregion ReadIconFilterElement

		#region WriteIconFilterElement
		/// <summary>
		/// Writes a complete iconFilter element, closed before it returns, so unlike the other
		/// public writers the caller must not close it.
		/// </summary>
		public static void WriteIconFilterElement(
			XmlPartManagerBase partManager,
			ST_IconSetType iconSetValue,
			uint? iconIdValue = null
		) {
			// The icon sets listed in these cases go straight into a plain iconFilter element in
			// this namespace; any other icon set goes through the default branch.
			switch( iconSetValue ) {
				case ST_IconSetType._3Arrows:
				case ST_IconSetType._3ArrowsGray:
				case ST_IconSetType._3Flags:
				case ST_IconSetType._3TrafficLights1:
				case ST_IconSetType._3TrafficLights2:
				case ST_IconSetType._3Signs:
				case ST_IconSetType._3Symbols:
				case ST_IconSetType._3Symbols2:
				case ST_IconSetType._4Arrows:
				case ST_IconSetType._4ArrowsGray:
				case ST_IconSetType._4Rating:
				case ST_IconSetType._4RedToBlack:
				case ST_IconSetType._4TrafficLights:
				case ST_IconSetType._5Arrows:
				case ST_IconSetType._5ArrowsGray:
				case ST_IconSetType._5Quarters:
				case ST_IconSetType._5Rating: {
					WriteIconFilterElement( partManager, iconFilter, null, iconSetValue, iconIdValue );
					break;
				}
				// Any other icon set is wrapped in alternate content. It offers a choice in the
				// SpreadsheetML 2009 namespace and a fallback made of the custom filters that
				// follow.
				default: {
					// The choice is given as a lambda that calls the private writer with a full
					// namespace-qualified element name. The write manager invokes it when it emits
					// the choice.
					partManager.XmlWriteManager.WriteAlternateContentElement(
						new AlternateContentChoice[] {
							new AlternateContentChoice( SpreadsheetML2009Main.Instance, () => WriteIconFilterElement( partManager, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/iconFilter", null, iconSetValue, iconIdValue ) )
						},
						() => {
							// The fallback opens customFilters and writes two customFilter
							// children: one that is equal to a single space and one that is not
							// equal to it.
							WriteCustomFiltersElement( partManager, false );
							// Each customFilter is closed explicitly right after it is opened,
							// because the write helpers leave their elements open.
							WriteCustomFilterElement( partManager, " ", ST_FilterOperator.equal );
							partManager.XmlWriteManager.WriteEndElement();
							WriteCustomFilterElement( partManager, " ", ST_FilterOperator.notEqual );
							partManager.XmlWriteManager.WriteEndElement();
							// This last WriteEndElement closes the customFilters element opened at
							// the start of the fallback.
							partManager.XmlWriteManager.WriteEndElement();
						},
						true
					);
					break;
				}
			}
		}
		/// <summary>
		/// Shared by both branches of the public writer. It takes the element name and prefix from
		/// the caller and, unlike the public writers here, closes the element itself.
		/// </summary>
		private static void WriteIconFilterElement(
			XmlPartManagerBase partManager,
			String strictElementName,
			String defaultPrefix,
			ST_IconSetType iconSetValue,
			uint? iconIdValue = null
		) {
			// An element name passed as a full namespace string lets the 2009 choice write its
			// element outside the main namespace.
			partManager.XmlWriteManager.WriteStartElement( strictElementName, defaultPrefix );

			#region WriteAttributes
			// iconSet
			String iconSet_String = GetEnumAttributeString(iconSetValue);
			// iconSet is always written here, even for the reader's _3Arrows default, so the
			// element names its icon set explicitly.
			partManager.XmlWriteManager.WriteAttribute(iconSet_Attribute, iconSet_String);

			// iconId
			if( iconIdValue != null ) {
				String iconId_String = iconIdValue.Value.ToString( CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( iconId_Attribute, iconId_String );
			}
			#endregion WriteAttributes

			// The element is closed here, so neither the direct branch nor the alternate-content
			// choice adds another WriteEndElement.
			partManager.XmlWriteManager.WriteEndElement();
		}
		#endregion WriteIconFilterElement

		#region ReadIconSetElement
		/// <summary>
		/// Reads iconSet attributes. The defaults are _3TrafficLights1, percent true, reverse
		/// false, showValue unset, and custom false.
		/// </summary>
		public static void ReadIconSetElement(
			XmlPartManagerBase partManager,
			out ST_IconSetType iconSetValue,
			out Boolean percent,
			out Boolean reverse,
			out Boolean? showValue,
			out Boolean custom
		) {
			// _3TrafficLights1 matches the value that WriteIconSetElement leaves unwritten, so the
			// write-then-read cycle is consistent for the icon set.
			iconSetValue = ST_IconSetType._3TrafficLights1;
			percent = true;
			reverse = false;
			// showValue stays null when the attribute is absent. Because the writer only writes
			// false, a true value that is written and read again comes back as null.
			showValue = null;
			custom = false;

			foreach( AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes ) {
				var strictAttributeName = attributeValue.AttributeName.GetStrictQualifiedName( partManager.DocumentManager );

				switch( strictAttributeName ) {
					case iconSet_Attribute: {
						iconSetValue = ParseAttributeEnumValue<ST_IconSetType>( attributeValue.Value, iconSetValue );
						break;
					}
					case percent_Attribute: {
						percent = ST_OnOff.ParseBool( attributeValue.Value );
						break;
					}
					case reverse_Attribute: {
						reverse = ST_OnOff.ParseBool( attributeValue.Value );
						break;
					}
					case showValue_Attribute: {
						showValue = ST_OnOff.ParseBool( attributeValue.Value );
						break;
					}
					case custom_Attribute: {
						custom = ST_OnOff.ParseBool( attributeValue.Value );
						break;
					}
				}
			}
		}
		#endregion ReadIconSetElement

		#region WriteIconSetElement
		/// <summary>
		/// Opens the named element and writes each nullable attribute only when it is set and
		/// differs from its default. For example, percent false and reverse true produce exactly
		/// those two attributes. The element is left open.
		/// </summary>
		public static void WriteIconSetElement(
			XmlPartManagerBase partManager,
			String strictElementName,
			ST_IconSetType? iconSetValue,
			Boolean? percent,
			Boolean? reverse,
			Boolean? showValue,
			Boolean? custom
		) {
			partManager.XmlWriteManager.WriteStartElement( strictElementName );

			#region WriteAttributes
			// iconSet
			if( iconSetValue != null && iconSetValue.Value != ST_IconSetType._3TrafficLights1 ) {
				String iconSet_String = GetEnumAttributeString( iconSetValue.Value );
				partManager.XmlWriteManager.WriteAttribute( iconSet_Attribute, iconSet_String );
			}

			// percent
			if( percent != null && percent.Value == false ) {
				String percent_String = ST_OnOff.ToString( percent.Value );
				partManager.XmlWriteManager.WriteAttribute( percent_Attribute, percent_String );
			}

			// reverse
			if( reverse != null && reverse.Value == true ) {
				String reverse_String = ST_OnOff.ToString( reverse.Value );
				partManager.XmlWriteManager.WriteAttribute( reverse_Attribute, reverse_String );
			}

			// showValue
			if( showValue != null && showValue.Value == false ) {
				String showValue_String = ST_OnOff.ToString( showValue.Value );
				partManager.XmlWriteManager.WriteAttribute( showValue_Attribute, showValue_String );
			}

			// custom
			if( custom != null && custom.Value == true ) {
				String custom_String = ST_OnOff.ToString( custom.Value );
				partManager.XmlWriteManager.WriteAttribute( custom_Attribute, custom_String );
			}
			#endregion WriteAttributes
		}
		#endregion WriteIconSetElement

		#region ReadIElement
		/// <summary>
		/// The i element is read as a CT_BooleanProperty, whose value is delivered through the val
		/// out parameter.
		/// </summary>
		public static void ReadIElement(
			XmlPartManagerBase partManager,
			out Boolean valValue
		) {
			ReadCT_BooleanPropertyElement( partManager, i, out valValue );
		}
		#endregion ReadIElement

		#region WriteIElement
		/// <summary>
		/// valValue defaults to true, the same default as the other boolean property writers that
		/// share this helper.
		/// </summary>
		public static void WriteIElement(
			XmlPartManagerBase partManager,
			Boolean valValue = true
		) {
			WriteCT_BooleanPropertyElement( partManager, i, valValue );
		}
		#endregion WriteIElement

		#region ReadIndexedColorsElement
		/// <summary>
		/// The Conditional attribute compiles calls to this empty reader only in DEBUG builds.
		/// </summary>
		[Conditional("DEBUG")]
		public static void ReadIndexedColorsElement(
			XmlPartManagerBase partManager
		) {
		}
		#endregion ReadIndexedColorsElement

		#region WriteIndexedColorsElement
		public static void WriteIndexedColorsElement(
			XmlPartManagerBase partManager
		) {
			partManager.XmlWriteManager.WriteStartElement(indexedColors);
		}
		#endregion WriteIndexedColorsElement

		#region ReadIsElement
		/// <summary>
		/// The Conditional attribute compiles calls to this empty reader only in DEBUG builds. Its
		/// writer opens the element under the _is field.
		/// </summary>
		[Conditional("DEBUG")]
		public static void ReadIsElement(
			XmlPartManagerBase partManager
		) {
		}
		#endregion ReadIsElement

		#region WriteIsElement
		public static void WriteIsElement(
			XmlPartManagerBase partManager
		) {
			partManager.XmlWriteManager.WriteStartElement(_is);
		}
		#endregion WriteIsElement

		#region ReadLeftElement
		/// <summary>
		/// The left border uses the same CT_BorderPr helpers as horizontal, with only the element
		/// name changed.
		/// </summary>
		public static void ReadLeftElement(
			XmlPartManagerBase partManager,
			out ST_BorderStyle styleValue
		) {
			ReadCT_BorderPrElement( partManager, left, out styleValue );
		}
		#endregion ReadLeftElement

		#region WriteLeftElement
		public static void WriteLeftElement(
			XmlPartManagerBase partManager,
			ST_BorderStyle styleValue = ST_BorderStyle.none
		) {
			WriteCT_BorderPrElement( partManager, left, styleValue );
		}
		#endregion WriteLeftElement

		#region ReadLegacyDrawingElement
		/// <summary>
		/// Reads only the relationship id from legacyDrawing. An absent attribute gives null.
		/// </summary>
		public static void ReadLegacyDrawingElement(
		  XmlPartManagerBase partManager,
		  out String idValue
		) {
			// The unqualified r_id_Attribute here resolves to the same base constant that the
			// hyperlink reader names explicitly.
			idValue = partManager.GetOnlyAttributeValue(r_id_Attribute);
		}
		#endregion ReadLegacyDrawingElement

		#region WriteLegacyDrawingElement
		/// <summary>
		/// Opens legacyDrawing and writes its r:id attribute; the caller closes the element.
		/// </summary>
		public static void WriteLegacyDrawingElement(
			XmlPartManagerBase partManager,
			String idValue
		) {
			partManager.XmlWriteManager.WriteStartElement(legacyDrawing);

			#region WriteAttributes
			// r:id
			String r_id_Value = idValue;
			partManager.XmlWriteManager.WriteAttribute(r_id_Attribute, r_id_Value);
			#endregion WriteAttributes
		}
		#endregion WriteLegacyDrawingElement

		#region ReadLegacyDrawingHFElement
		public static void ReadLegacyDrawingHFElement(
			XmlPartManagerBase partManager,
			out String idValue
		) {
			idValue = partManager.GetOnlyAttributeValue(r_id_Attribute);
		}
		#endregion ReadLegacyDrawingHFElement

		#region WriteLegacyDrawingHFElement
		public static void WriteLegacyDrawingHFElement(
			XmlPartManagerBase partManager,
			String idValue
		) {
			partManager.XmlWriteManager.WriteStartElement(legacyDrawingHF);

			#region WriteAttributes
			// r:id
			String r_id_Value = idValue;
			partManager.XmlWriteManager.WriteAttribute(r_id_Attribute, r_id_Value);
			#endregion WriteAttributes
		}
		#endregion WriteLegacyDrawingHFElement

		#region ReadMergeCellElement
		/// <summary>
		/// Reads the ref attribute of mergeCell as text without parsing it, or gets null when the
		/// attribute is absent.
		/// </summary>
		public static void ReadMergeCellElement(
			XmlPartManagerBase partManager,
			out String refValue
		) {
			refValue = partManager.GetOnlyAttributeValue( ref_Attribute );
		}
		#endregion ReadMergeCellElement

		#region WriteMergeCellElement
		/// <summary>
		/// Opens mergeCell with its ref and leaves it open for the caller to close.
		/// </summary>
		public static void WriteMergeCellElement(
			XmlPartManagerBase partManager,
			String refValue
		) {
			partManager.XmlWriteManager.WriteStartElement(mergeCell);

			#region WriteAttributes
			// ref
			String ref_String = refValue;
			partManager.XmlWriteManager.WriteAttribute(ref_Attribute, ref_String);
			#endregion WriteAttributes
		}
		#endregion WriteMergeCellElement

		#region ReadMergeCellsElement
		/// <summary>
		/// Uses the same count handling as ReadFontsElement: null when absent, and uint.Parse
		/// otherwise, which throws on invalid text.
		/// </summary>
		public static void ReadMergeCellsElement(
			XmlPartManagerBase partManager,
			out uint? countValue
		) {
			{
				var att = partManager.GetOnlyAttributeValue(count_Attribute);
				if( att == null ) {
					countValue = null;
				} else {
					countValue = uint.Parse( att, CultureInfo.InvariantCulture );
				}
			}
		}
		#endregion ReadMergeCellsElement

		#region WriteMergeCellsElement
		/// <summary>
		/// Opens mergeCells and writes count only when non-null, using invariant formatting that
		/// matches the reader.
		/// </summary>
		public static void WriteMergeCellsElement(
			XmlPartManagerBase partManager,
			uint? countValue = null
		) {
			partManager.XmlWriteManager.WriteStartElement(mergeCells);

			#region WriteAttributes
			// count
			if (countValue != null) {
				var count_String = countValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(count_Attribute, count_String);
			}
			#endregion WriteAttributes
		}
		#endregion WriteMergeCellsElement

		#region ReadNameElement
		/// <summary>
		/// Reads the val attribute of name as raw text, or gets null when the attribute is absent.
		/// </summary>
		public static void ReadNameElement(
			XmlPartManagerBase partManager,
			out String valValue
		) {
			valValue = partManager.GetOnlyAttributeValue(val_Attribute);
		}
		#endregion ReadNameElement

		#region WriteNameElement
		/// <summary>
		/// Opens name and writes its val attribute; the caller closes the element.
		/// </summary>
		public static void WriteNameElement(
			XmlPartManagerBase partManager,
			String valValue
		) {
			partManager.XmlWriteManager.WriteStartElement(name);

			#region WriteAttributes
			// val
			String val_String = valValue;
			partManager.XmlWriteManager.WriteAttribute(val_Attribute, val_String);
			#endregion WriteAttributes
		}
		#endregion WriteNameElement

		#region ReadNumFmtElement
		/// <summary>
		/// Reads numFmt into locals before assigning the out parameters. An absent numFmtId reads
		/// as 0 and an absent formatCode as null.
		/// </summary>
		public static void ReadNumFmtElement(
		  XmlPartManagerBase partManager,
		  out uint numFmtIdValue,
		  out String formatCodeValue
		) {
			uint _numFmtId;
			String _formatCode;

				// 0 is the fallback for a missing numFmtId, so a missing id cannot be told apart
				// from an explicit id of 0.
				_numFmtId = 0;
				_formatCode = null;

				foreach( AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes ) {
					switch( attributeValue.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) ) {
						case numFmtId_Attribute: {
							// A numFmtId that is not a valid unsigned integer makes uint.Parse
							// throw rather than fall back to 0.
							_numFmtId = uint.Parse( attributeValue.Value, System.Globalization.CultureInfo.InvariantCulture );
							break;
						}
						case formatCode_Attribute: {
							_formatCode = attributeValue.Value;
							break;
						}
					}
				}

			numFmtIdValue = _numFmtId;
			formatCodeValue = _formatCode;
		}
		#endregion ReadNumFmtElement

		#region WriteNumFmtElement
		/// <summary>
		/// Opens numFmt and always writes both attributes, with no default check; the caller closes
		/// the element.
		/// </summary>
		public static void WriteNumFmtElement(
			XmlPartManagerBase partManager,
			uint numFmtIdValue,
			String formatCodeValue
		) {
			partManager.XmlWriteManager.WriteStartElement(numFmt);

			#region WriteAttributes
			// numFmtId
			String numFmtId_String = numFmtIdValue.ToString( CultureInfo.InvariantCulture );
			partManager.XmlWriteManager.WriteAttribute(numFmtId_Attribute, numFmtId_String);

			// formatCode
			String formatCode_String = formatCodeValue;
			partManager.XmlWriteManager.WriteAttribute(formatCode_Attribute, formatCode_String);
			#endregion WriteAttributes
		}
		#endregion WriteNumFmtElement

		#region ReadNumFmtsElement
		/// <summary>
		/// Uses the same nullable count handling as the fonts and mergeCells readers.
		/// </summary>
		public static void ReadNumFmtsElement(
			XmlPartManagerBase partManager,
			out uint? countValue
		) {
			{
				var att = partManager.GetOnlyAttributeValue(count_Attribute);
				if( att == null ) {
					countValue = null;
				} else {
					countValue = uint.Parse( att, CultureInfo.InvariantCulture );
				}
			}
		}
		#endregion ReadNumFmtsElement

		#region WriteNumFmtsElement
		/// <summary>
		/// Opens numFmts and writes count only when the caller supplies a value.
		/// </summary>
		public static void WriteNumFmtsElement(
			XmlPartManagerBase partManager,
			uint? countValue = null
		) {
			partManager.XmlWriteManager.WriteStartElement(numFmts);

			#region WriteAttributes
			// count
			if (countValue != null) {
				var count_String = countValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(count_Attribute, count_String);
			}
			#endregion WriteAttributes
		}
		#endregion WriteNumFmtsElement

		#region ReadOddFooterElement
		/// <summary>
		/// The odd footer and odd header readers use the same string-element path and
		/// PreserveSpaceMode.None as the first footer and first header readers.
		/// </summary>
		public static void ReadOddFooterElement(
			XmlPartManagerBase partManager,
			out String value
		) {
			value = ReadXmlStringElement(partManager, oddFooter, PreserveSpaceMode.None);
		}
		#endregion ReadOddFooterElement

		#region WriteOddFooterElement
		/// <summary>
		/// Writes oddFooter through the shared string-element writer, with the same settings as
		/// WriteFirstFooterElement.
		/// </summary>
		public static void WriteOddFooterElement(
			XmlPartManagerBase partManager,
			String value
		) {
			WriteXmlStringElement(partManager, oddFooter, null, value, null, PreserveSpaceMode.None);
		}
		#endregion WriteOddFooterElement

		#region ReadOddHeaderElement
		/// <summary>
		/// Reads the text content of oddHeader with no space-preservation mode.
		/// </summary>
		public static void ReadOddHeaderElement(
			XmlPartManagerBase partManager,
			out String value
		) {
			value = ReadXmlStringElement(partManager, oddHeader, PreserveSpaceMode.None);
		}
		#endregion ReadOddHeaderElement

		#region WriteOddHeaderElement
		/// <summary>
		/// Writes oddHeader as a string element, using the same PreserveSpaceMode as its reader.
		/// </summary>
		public static void WriteOddHeaderElement(
			XmlPartManagerBase partManager,
			String value
		) {
			WriteXmlStringElement(partManager, oddHeader, null, value, null, PreserveSpaceMode.None);
		}
		#endregion WriteOddHeaderElement

		#endregion Reads

		#endregion Methods
	}
	#endregion SpreadsheetMLMain
}
