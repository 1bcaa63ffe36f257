/*
 * Static helpers that read and write the WordprocessingML elements from r through start. Each
 * writer opens its element with the "w" prefix, then adds only the attributes whose arguments are
 * non-null, and leaves the element open. None of these writers closes an element, so child content
 * or an end tag must be written afterwards. Each reader walks the attributes of the element the
 * read manager is positioned on. It matches each attribute by its strict qualified name and
 * returns the values through out parameters, which keep their defaults when an attribute is
 * absent. Many readers and writers only forward to shared CT_ helpers, passing the element name so
 * that one attribute layout serves several elements.
 */
namespace Infragistics.Documents.OfficeOpenXml.Word.NamespaceDefinitions
{
	using System.Collections.Generic;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System.Diagnostics;

	internal sealed partial class WordProcessingMLMain: XmlNamespaceDefinitionBase
	{
        #region R element

        /// <summary>
        /// Opens w:r and adds up to three rsid attributes, in the order rsidRPr, rsidDel, rsidR,
        /// skipping any argument that is null. Calling it with no optional arguments writes a bare
        /// w:r. Attributes must come before child content, so run children can only be added after
        /// this returns.
        /// </summary>
        public static void WriteRElement(XmlPartManagerBase partManager, ST_LongHexNumber? rsidRPrValue = null, ST_LongHexNumber? rsidDelValue = null, ST_LongHexNumber? rsidRValue = null)
        {
            partManager.XmlWriteManager.WriteStartElement(r, "w");

            if (rsidRPrValue.HasValue)
            {
                // HasValue is true here, so ToString on the nullable gives the text of the wrapped
                // ST_LongHexNumber rather than an empty string.
                string attributeValue = rsidRPrValue.ToString();
                partManager.XmlWriteManager.WriteAttribute(rsidRPr, attributeValue);
            }
            if (rsidDelValue.HasValue)
            {
                string attributeValue = rsidDelValue.ToString();
                partManager.XmlWriteManager.WriteAttribute(rsidDel, attributeValue);
            }
            if (rsidRValue.HasValue)
            {
                string attributeValue = rsidRValue.ToString();
                partManager.XmlWriteManager.WriteAttribute(rsidR, attributeValue);
            }
        }

        #endregion // R element

		#region RFonts element


		/// <summary>
		/// Fills nine out values from the attributes of the current element, which should be
		/// w:rFonts. A value stays null when its attribute is missing, and attributes matching no
		/// case are ignored. For example, an element with only ascii and hint set returns those
		/// two, and the other seven come back null.
		/// </summary>
		public static void ReadRFontsElement(XmlPartManagerBase partManager,
			out ST_Hint? hintValue,
			out string asciiValue,
			out string hAnsiValue,
			out string eastAsiaValue,
			out string csValue,
			out ST_Theme? asciiThemeValue,
			out ST_Theme? hAnsiThemeValue,
			out ST_Theme? eastAsiaThemeValue,
			out ST_Theme? csthemeValue)
		{
			// Initialize out parameters to their default values.
			hintValue = null;
			asciiValue = null;
			hAnsiValue = null;
			eastAsiaValue = null;
			csValue = null;
			asciiThemeValue = null;
			hAnsiThemeValue = null;
			eastAsiaThemeValue = null;
			csthemeValue = null;

			// CurrentElementAttributes is read from the shared read manager, so the reader must
			// already be positioned on the element before this is called.
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				// The attribute name is resolved through the document manager into the form used
				// by the name constants in the switch, so comparison goes through this resolved
				// name and not the raw text.
				string strictName = attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (strictName)
				{
					case hint:
						// ST_Hint._default is the second argument given to
						// ParseAttributeEnumValue, which is the default used when it parses the
						// attribute text.
						hintValue = ParseAttributeEnumValue<ST_Hint>(attr.Value, ST_Hint._default);
						break;

					case ascii:
						// The four font-name attributes are copied as raw strings, with no parsing
						// or validation.
						asciiValue = attr.Value;
						break;

					case hAnsi:
						hAnsiValue = attr.Value;
						break;

					case eastAsia:
						eastAsiaValue = attr.Value;
						break;

					case cs:
						csValue = attr.Value;
						break;

					case asciiTheme:
						// All four theme attributes pass ST_Theme.majorEastAsia as the second
						// argument to ParseAttributeEnumValue.
						asciiThemeValue = ParseAttributeEnumValue<ST_Theme>(attr.Value, ST_Theme.majorEastAsia);
						break;

					case hAnsiTheme:
						hAnsiThemeValue = ParseAttributeEnumValue<ST_Theme>(attr.Value, ST_Theme.majorEastAsia);
						break;

					case eastAsiaTheme:
						eastAsiaThemeValue = ParseAttributeEnumValue<ST_Theme>(attr.Value, ST_Theme.majorEastAsia);
						break;

					case cstheme:
						csthemeValue = ParseAttributeEnumValue<ST_Theme>(attr.Value, ST_Theme.majorEastAsia);
						break;
				}
			}
		}

		/// <summary>
		/// Writes w:rFonts with each attribute present only when its argument is non-null. The
		/// order is fixed: hint, the four font names, then the four theme values. Enum values are
		/// turned into text by GetEnumAttributeString, and strings are written as given.
		/// </summary>
		public static void WriteRFontsElement(XmlPartManagerBase partManager,
			ST_Hint? hintValue = null,
			string asciiValue = null,
			string hAnsiValue = null,
			string eastAsiaValue = null,
			string csValue = null,
			ST_Theme? asciiThemeValue = null,
			ST_Theme? hAnsiThemeValue = null,
			ST_Theme? eastAsiaThemeValue = null,
			ST_Theme? csthemeValue = null)
		{
			partManager.XmlWriteManager.WriteStartElement(rFonts, "w");

			if (hintValue != null)
			{
				string attributeValue = GetEnumAttributeString<ST_Hint>(hintValue.Value);
				partManager.XmlWriteManager.WriteAttribute(hint, attributeValue);
			}
			// Only null is skipped, so an empty string still produces an ascii attribute with
			// empty text. The same holds for the other three name strings.
			if (asciiValue != null)
			{
				string attributeValue = asciiValue;
				partManager.XmlWriteManager.WriteAttribute(ascii, attributeValue);
			}
			if (hAnsiValue != null)
			{
				string attributeValue = hAnsiValue;
				partManager.XmlWriteManager.WriteAttribute(hAnsi, attributeValue);
			}
			if (eastAsiaValue != null)
			{
				string attributeValue = eastAsiaValue;
				partManager.XmlWriteManager.WriteAttribute(eastAsia, attributeValue);
			}
			if (csValue != null)
			{
				string attributeValue = csValue;
				partManager.XmlWriteManager.WriteAttribute(cs, attributeValue);
			}
			if (asciiThemeValue != null)
			{
				string attributeValue = GetEnumAttributeString<ST_Theme>(asciiThemeValue.Value);
				partManager.XmlWriteManager.WriteAttribute(asciiTheme, attributeValue);
			}
			if (hAnsiThemeValue != null)
			{
				string attributeValue = GetEnumAttributeString<ST_Theme>(hAnsiThemeValue.Value);
				partManager.XmlWriteManager.WriteAttribute(hAnsiTheme, attributeValue);
			}
			if (eastAsiaThemeValue != null)
			{
				string attributeValue = GetEnumAttributeString<ST_Theme>(eastAsiaThemeValue.Value);
				partManager.XmlWriteManager.WriteAttribute(eastAsiaTheme, attributeValue);
			}
			if (csthemeValue != null)
			{
				string attributeValue = GetEnumAttributeString<ST_Theme>(csthemeValue.Value);
				partManager.XmlWriteManager.WriteAttribute(cstheme, attributeValue);
			}
		}


		#endregion // RFonts element

		#region right element

		/// <summary>
		/// Forwards to the shared CT_Border reader with the element name right, so w:right is read
		/// with the same attribute set and defaults as every other border element.
		/// </summary>
		public static void ReadRightElement(XmlPartManagerBase partManager,
			out ST_Border valValue,
			out ST_HexColor? colorValue,
			out ST_ThemeColor? themeColorValue,
			out ST_UcharHexNumber? themeTintValue,
			out ST_UcharHexNumber? themeShadeValue,
			out ST_EighthPointMeasure? szValue,
			out ST_PointMeasure? spaceValue,
			out bool? shadowValue,
			out bool? frameValue)
		{
			ReadCT_BorderElement(partManager, right,
				out valValue,
				out colorValue,
				out themeColorValue,
				out themeTintValue,
				out themeShadeValue,
				out szValue,
				out spaceValue,
				out shadowValue,
				out frameValue,
				true);
		}
		/// <summary>
		/// valValue is not nullable, so every call supplies a border style. Whether each nullable
		/// attribute is written is decided inside WriteCT_BorderElement.
		/// </summary>
		public static void WriteRightElement(XmlPartManagerBase partManager,
			ST_Border valValue,
			ST_HexColor? colorValue,
			ST_ThemeColor? themeColorValue,
			ST_UcharHexNumber? themeTintValue,
			ST_UcharHexNumber? themeShadeValue,
			ST_EighthPointMeasure? szValue,
			ST_PointMeasure? spaceValue,
			bool? shadowValue,
			bool? frameValue)
		{
			WriteCT_BorderElement(partManager, right,
				valValue,
				colorValue,
				themeColorValue,
				themeTintValue,
				themeShadeValue,
				szValue,
				spaceValue,
				shadowValue,
				frameValue);
		}

		#endregion // right element

		#region rPrDefault

		/// <summary>
		/// Because of Conditional("DEBUG"), calls to this empty method are removed from builds that
		/// do not define DEBUG. It reads nothing in either build.
		/// </summary>
		[Conditional("DEBUG")]
		public static void ReadRPrDefaultElement(XmlPartManagerBase partManager)
		{
		}

		/// <summary>
		/// Opens w:rPrDefault with no attributes. Its children follow through later calls, such as
		/// WriteRPrElement.
		/// </summary>
		public static void WriteRPrDefaultElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(rPrDefault, "w");
		}

		#endregion // rPrDefault

		#region rPr

		/// <summary>
		/// Empty and DEBUG-only like the other container readers here. w:rPr carries no attributes
		/// to read at this level.
		/// </summary>
		[Conditional("DEBUG")]
		public static void ReadRPrElement(XmlPartManagerBase partManager)
		{
		}

		/// <summary>
		/// Opens w:rPr. The run properties that follow, such as rFonts, rStyle or shd, become its
		/// children until the element is closed.
		/// </summary>
		public static void WriteRPrElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(rPr, "w");
		}

		#endregion // rPr

		#region rStyle

		/// <summary>
		/// w:rStyle uses the shared CT_String layout, so the style identifier is its single val
		/// attribute.
		/// </summary>
		public static void ReadRStyleElement(XmlPartManagerBase partManager,
			out string valValue)
		{
			ReadCT_StringElement(partManager, rStyle,
				out valValue);
		}

		public static void WriteRStyleElement(XmlPartManagerBase partManager, string valValue)
		{
			WriteCT_StringElement(partManager, rStyle, valValue);
		}

		#endregion // rStyle

		#region rtl

		/// <summary>
		/// w:rtl is an on/off element. The shared CT_OnOff reader turns its val into a plain bool,
		/// so there is no null state.
		/// </summary>
		public static void ReadRtlElement(XmlPartManagerBase partManager,
			out bool valValue)
		{
			ReadCT_OnOffElement(partManager, rtl,
				out valValue);
		}

		/// <summary>
		/// The bool is handed to the CT_OnOff writer, which decides how it is written for w:rtl.
		/// </summary>
		public static void WriteRtlElement(XmlPartManagerBase partManager, bool valValue)
		{
			WriteCT_OnOffElement(partManager, rtl, valValue);
		}

		#endregion // rtl

		#region sdt

		[Conditional("DEBUG")]
		public static void ReadSdtElement(XmlPartManagerBase partManager)
		{
		}

		/// <summary>
		/// Opens w:sdt without attributes. Its content element, sdtContent, is opened by a separate
		/// call.
		/// </summary>
		public static void WriteSdtElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(sdt, "w");
		}

		#endregion // sdt

		#region sdtContent

		[Conditional("DEBUG")]
		public static void ReadSdtContentElement(XmlPartManagerBase partManager)
		{
		}

		public static void WriteSdtContentElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(sdtContent, "w");
		}

		#endregion // sdtContent

		#region semiHidden

		/// <summary>
		/// Same CT_OnOff pattern as rtl, applied to w:semiHidden.
		/// </summary>
		public static void ReadSemiHiddenElement(XmlPartManagerBase partManager,
			out bool valValue)
		{
			ReadCT_OnOffElement(partManager, semiHidden,
				out valValue);
		}

		public static void WriteSemiHiddenElement(XmlPartManagerBase partManager, bool valValue)
		{
			WriteCT_OnOffElement(partManager, semiHidden, valValue);
		}

		#endregion // semiHidden

		#region settings


		[Conditional("DEBUG")]
		public static void ReadSettingsElement(XmlPartManagerBase partManager)
		{
		}

		/// <summary>
		/// Opens w:settings and is the only writer here that also writes a namespace declaration,
		/// for this class's namespace (Instance). The declaration must follow WriteStartElement
		/// directly, before any child is written, so that the "w" prefix used by descendants
		/// resolves.
		/// </summary>
		public static void WriteSettingsElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(settings, "w");
			partManager.XmlWriteManager.WriteNamespaceDeclaration(Instance, false);
		}


		#endregion // settings

		#region shadow

		/// <summary>
		/// Same on/off pattern, for w:shadow. This is a separate element from the shadow attribute
		/// read by the border helpers.
		/// </summary>
		public static void ReadShadowElement(XmlPartManagerBase partManager,
			out bool valValue)
		{
			ReadCT_OnOffElement(partManager, shadow,
				out valValue);
		}

		public static void WriteShadowElement(XmlPartManagerBase partManager, bool valValue)
		{
			WriteCT_OnOffElement(partManager, shadow, valValue);
		}

		#endregion // shadow

		#region shd


		/// <summary>
		/// Reads w:shd. Unlike the other values, val is not nullable and starts as ST_Shd.nil.
		/// Every other attribute stays null unless present.
		/// </summary>
		public static void ReadShdElement(XmlPartManagerBase partManager,
			out ST_Shd valValue,
			out ST_HexColor? colorValue,
			out ST_ThemeColor? themeColorValue,
			out ST_UcharHexNumber? themeTintValue,
			out ST_UcharHexNumber? themeShadeValue,
			out ST_HexColor? fillValue,
			out ST_ThemeColor? themeFillValue,
			out ST_UcharHexNumber? themeFillTintValue,
			out ST_UcharHexNumber? themeFillShadeValue)
		{
			// Initialize out parameters to their default values.
			valValue = ST_Shd.nil;
			colorValue = null;
			themeColorValue = null;
			themeTintValue = null;
			themeShadeValue = null;
			fillValue = null;
			themeFillValue = null;
			themeFillTintValue = null;
			themeFillShadeValue = null;

			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string strictName = attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (strictName)
				{
					case val:
						// The current valValue, which is still nil, is passed as the parse
						// default, so shd val text that does not parse leaves nil in place.
						valValue = ParseAttributeEnumValue<ST_Shd>(attr.Value, valValue);
						break;

					case color:
						// Color and fill go through ST_HexColor.Parse, while tint and shade go
						// through ST_UcharHexNumber.Parse. Only the two theme enums use
						// ParseAttributeEnumValue, with ST_ThemeColor.none as their default.
						colorValue = ST_HexColor.Parse(attr.Value);
						break;

					case themeColor:
						themeColorValue = ParseAttributeEnumValue<ST_ThemeColor>(attr.Value, ST_ThemeColor.none);
						break;

					case themeTint:
						themeTintValue = ST_UcharHexNumber.Parse(attr.Value);
						break;

					case themeShade:
						themeShadeValue = ST_UcharHexNumber.Parse(attr.Value);
						break;

					case fill:
						fillValue = ST_HexColor.Parse(attr.Value);
						break;

					case themeFill:
						themeFillValue = ParseAttributeEnumValue<ST_ThemeColor>(attr.Value, ST_ThemeColor.none);
						break;

					case themeFillTint:
						themeFillTintValue = ST_UcharHexNumber.Parse(attr.Value);
						break;

					case themeFillShade:
						themeFillShadeValue = ST_UcharHexNumber.Parse(attr.Value);
						break;
				}
			}
		}

		public static void WriteShdElement(XmlPartManagerBase partManager,
			ST_Shd valValue,
			ST_HexColor? colorValue,
			ST_ThemeColor? themeColorValue,
			ST_UcharHexNumber? themeTintValue,
			ST_UcharHexNumber? themeShadeValue,
			ST_HexColor? fillValue,
			ST_ThemeColor? themeFillValue,
			ST_UcharHexNumber? themeFillTintValue,
			ST_UcharHexNumber? themeFillShadeValue)
		{
			// Opens w:shd. val is always written, even when it is ST_Shd.nil, so the element
			// always carries it. The eight nullable attributes follow only when set, sharing one
			// attributeValue variable.
			partManager.XmlWriteManager.WriteStartElement(shd, "w");

			string attributeValue = GetEnumAttributeString<ST_Shd>(valValue);
			partManager.XmlWriteManager.WriteAttribute(val, attributeValue);

			if (colorValue != null)
			{
				// colorValue is non-null here, so ToString gives the ST_HexColor text rather than
				// an empty string. The same holds for the fill, tint and shade values below.
				attributeValue = colorValue.ToString();
				partManager.XmlWriteManager.WriteAttribute(color, attributeValue);
			}
			if (themeColorValue != null)
			{
				attributeValue = GetEnumAttributeString<ST_ThemeColor>(themeColorValue.Value);
				partManager.XmlWriteManager.WriteAttribute(themeColor, attributeValue);
			}
			if (themeTintValue != null)
			{
				attributeValue = themeTintValue.ToString();
				partManager.XmlWriteManager.WriteAttribute(themeTint, attributeValue);
			}
			if (themeShadeValue != null)
			{
				attributeValue = themeShadeValue.ToString();
				partManager.XmlWriteManager.WriteAttribute(themeShade, attributeValue);
			}
			if (fillValue != null)
			{
				attributeValue = fillValue.ToString();
				partManager.XmlWriteManager.WriteAttribute(fill, attributeValue);
			}
			if (themeFillValue != null)
			{
				attributeValue = GetEnumAttributeString<ST_ThemeColor>(themeFillValue.Value);
				partManager.XmlWriteManager.WriteAttribute(themeFill, attributeValue);
			}
			if (themeFillTintValue != null)
			{
				attributeValue = themeFillTintValue.ToString();
				partManager.XmlWriteManager.WriteAttribute(themeFillTint, attributeValue);
			}
			if (themeFillShadeValue != null)
			{
				attributeValue = themeFillShadeValue.ToString();
				partManager.XmlWriteManager.WriteAttribute(themeFillShade, attributeValue);
			}
		}

		#endregion // shd

		#region smallCaps

		public static void ReadSmallCapsElement(XmlPartManagerBase partManager,
			out bool valValue)
		{
			// w:smallCaps follows the shared CT_OnOff read path.
			ReadCT_OnOffElement(partManager, smallCaps,
				out valValue);
		}

		public static void WriteSmallCapsElement(XmlPartManagerBase partManager, bool valValue)
		{
			WriteCT_OnOffElement(partManager, smallCaps, valValue);
		}

		#endregion // smallCaps

		#region snapToGrid

		public static void ReadSnapToGridElement(XmlPartManagerBase partManager,
			out bool valValue)
		{
			// w:snapToGrid follows the shared CT_OnOff read path.
			ReadCT_OnOffElement(partManager, snapToGrid,
				out valValue);
		}

		public static void WriteSnapToGridElement(XmlPartManagerBase partManager, bool valValue)
		{
			WriteCT_OnOffElement(partManager, snapToGrid, valValue);
		}

		#endregion // snapToGrid

		#region spacing

		/// <summary>
		/// The single-value form of w:spacing reads one signed twips measure from val. The overload
		/// below reads the before/after/line attribute form instead, and the caller picks one by
		/// the out parameters it passes.
		/// </summary>
		public static void ReadSpacingElement(XmlPartManagerBase partManager,
			out ST_SignedTwipsMeasure valValue)
		{
			ReadCT_SignedTwipsMeasureElement(partManager, spacing,
				out valValue);
		}

		public static void WriteSpacingElement(XmlPartManagerBase partManager, ST_SignedTwipsMeasure valValue)
		{
			WriteCT_SignedTwipsMeasureElement(partManager, spacing, valValue);
		}

		/// <summary>
		/// Reads the multi-attribute form of w:spacing into eight nullable values, each null when
		/// its attribute is absent. For example, an element with before="240" and lineRule="auto"
		/// returns only those two.
		/// </summary>
		public static void ReadSpacingElement(XmlPartManagerBase partManager,
			out ST_TwipsMeasure? beforeValue,
			out ST_DecimalNumber? beforeLinesValue,
			out bool? beforeAutospacingValue,
			out ST_TwipsMeasure? afterValue,
			out ST_DecimalNumber? afterLinesValue,
			out bool? afterAutospacingValue,
			out ST_SignedTwipsMeasure? lineValue,
			out ST_LineSpacingRule? lineRuleValue)
		{
			// Initialize out parameters to their default values.
			beforeValue = null;
			beforeLinesValue = null;
			beforeAutospacingValue = null;
			afterValue = null;
			afterLinesValue = null;
			afterAutospacingValue = null;
			lineValue = null;
			lineRuleValue = null;

			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string strictName = attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (strictName)
				{
					case before:
						beforeValue = ST_TwipsMeasure.Parse(attr.Value);
						break;

					case beforeLines:
						beforeLinesValue = ST_DecimalNumber.Parse(attr.Value);
						break;

					case beforeAutospacing:
						// The autospacing flags are read with ST_OnOff.ParseBool, so they take
						// on/off text and return a bool.
						beforeAutospacingValue = ST_OnOff.ParseBool(attr.Value);
						break;

					case after:
						afterValue = ST_TwipsMeasure.Parse(attr.Value);
						break;

					case afterLines:
						afterLinesValue = ST_DecimalNumber.Parse(attr.Value);
						break;

					case afterAutospacing:
						afterAutospacingValue = ST_OnOff.ParseBool(attr.Value);
						break;

					case line:
						lineValue = ST_SignedTwipsMeasure.Parse(attr.Value);
						break;

					case lineRule:
						// ST_LineSpacingRule.auto is the default handed to the lineRule parse.
						lineRuleValue = ParseAttributeEnumValue<ST_LineSpacingRule>(attr.Value, ST_LineSpacingRule.auto);
						break;
				}
			}
		}


		/// <summary>
		/// Writes the multi-attribute w:spacing in a fixed order, skipping null arguments. If all
		/// eight are null, a bare w:spacing is written.
		/// </summary>
		public static void WriteSpacingElement(XmlPartManagerBase partManager,
			ST_TwipsMeasure? beforeValue,
			ST_DecimalNumber? beforeLinesValue,
			bool? beforeAutospacingValue,
			ST_TwipsMeasure? afterValue,
			ST_DecimalNumber? afterLinesValue,
			bool? afterAutospacingValue,
			ST_SignedTwipsMeasure? lineValue,
			ST_LineSpacingRule? lineRuleValue)
		{
			partManager.XmlWriteManager.WriteStartElement(spacing, "w");
			if (beforeValue != null)
			{
				string attributeValue = beforeValue.ToString();
				partManager.XmlWriteManager.WriteAttribute(before, attributeValue);
			}
			if (beforeLinesValue != null)
			{
				string attributeValue = beforeLinesValue.ToString();
				partManager.XmlWriteManager.WriteAttribute(beforeLines, attributeValue);
			}
			if (beforeAutospacingValue != null)
			{
				// ST_OnOff.ToString is used to write the bool, mirroring ParseBool on the read
				// side.
				string attributeValue = ST_OnOff.ToString(beforeAutospacingValue.Value);
				partManager.XmlWriteManager.WriteAttribute(beforeAutospacing, attributeValue);
			}
			if (afterValue != null)
			{
				string attributeValue = afterValue.ToString();
				partManager.XmlWriteManager.WriteAttribute(after, attributeValue);
			}
			if (afterLinesValue != null)
			{
				string attributeValue = afterLinesValue.ToString();
				partManager.XmlWriteManager.WriteAttribute(afterLines, attributeValue);
			}
			if (afterAutospacingValue != null)
			{
				string attributeValue = ST_OnOff.ToString(afterAutospacingValue.Value);
				partManager.XmlWriteManager.WriteAttribute(afterAutospacing, attributeValue);
			}
			if (lineValue != null)
			{
				string attributeValue = lineValue.ToString();
				partManager.XmlWriteManager.WriteAttribute(line, attributeValue);
			}
			if (lineRuleValue != null)
			{
				// lineRuleValue was just checked for null, so GetValueOrDefault yields the same
				// value as .Value would.
				string attributeValue = GetEnumAttributeString<ST_LineSpacingRule>(lineRuleValue.GetValueOrDefault());
				partManager.XmlWriteManager.WriteAttribute(lineRule, attributeValue);
			}
		}

		#endregion // spacing

		#region specVanish

		public static void ReadSpecVanishElement(XmlPartManagerBase partManager,
			out bool valValue)
		{
			// w:specVanish follows the shared CT_OnOff read path.
			ReadCT_OnOffElement(partManager, specVanish,
				out valValue);
		}

		public static void WriteSpecVanishElement(XmlPartManagerBase partManager, bool valValue)
		{
			WriteCT_OnOffElement(partManager, specVanish, valValue);
		}

		#endregion // specVanish

		#region start

		/// <summary>
		/// This overload reads w:start as a CT_DecimalNumber with one val. The overload further
		/// down reads the CT_TblWidth form with w and type.
		/// </summary>
		public static void ReadStartElement(XmlPartManagerBase partManager,
			out ST_DecimalNumber valValue)
		{
			ReadCT_DecimalNumberElement(partManager, start,
				out valValue);
		}

		/// <summary>
		/// This is a static writer for the w:start element taking an ST_DecimalNumber. It is
		/// distinct from XmlWriteManager.WriteStartElement, which the other writers call to open
		/// elements.
		/// </summary>
		public static void WriteStartElement(XmlPartManagerBase partManager, ST_DecimalNumber valValue)
		{
			WriteCT_DecimalNumberElement(partManager, start, valValue);
		}

		public static void ReadStartElement(XmlPartManagerBase partManager,
			out ST_MeasurementOrPercent wValue,
			out ST_TblWidth typeValue,
			bool verifyElementName = true)
		{
			// verifyElementName is passed through unchanged, so callers can turn off the name
			// check that ReadCT_TblWidthElement makes. It is true by default.
			ReadCT_TblWidthElement(partManager, start,
				out wValue,
				out typeValue,
				verifyElementName);
		}
		public static void WriteStartElement(XmlPartManagerBase partManager,
			ST_MeasurementOrPercent wValue, ST_TblWidth typeValue)
		{
			// Writes w:start in the table-width form, with the measurement and its type both
			// forwarded to the shared CT_TblWidth writer.
			WriteCT_TblWidthElement(partManager, start, wValue, typeValue);
		}

		#endregion // start
	}
}
