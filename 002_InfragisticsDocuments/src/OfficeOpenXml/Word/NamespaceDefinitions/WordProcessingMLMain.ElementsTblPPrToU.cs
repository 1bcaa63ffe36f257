/*
 * Reads and writes WordprocessingML table, cell, row, text and underline elements, from the
 * floating-table position element through the underline element, for the package part that the
 * passed part manager is processing. Each Write method opens its element with the "w" prefix and
 * then adds attributes, or hands the element name to a shared CT_ helper that writes the
 * content-type shape. None of the Write methods here writes an end element, so the element stays
 * open for child content and must be closed elsewhere. Each Read method works on the element the
 * reader currently sits on: it takes attribute values and gives back defaults or nulls for
 * anything absent.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;


using Infragistics.Documents.OfficeOpenXml;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Word.NamespaceDefinitions
{
    #region WordProcessingMLMain

    internal sealed partial class WordProcessingMLMain : XmlNamespaceDefinitionBase
    {
		#region Methods

		#region Write/Read Element Methods

	#region tblPPr

		/// <summary>
		/// Writes the tblpPr element. A null argument leaves its attribute out, so only the values
		/// that were set reach the XML. Twips values are written with their own ToString, and enum
		/// values go through GetEnumAttributeString. Attributes come out in a fixed order: the four
		/// text distances, then the two anchors, then X spec, X, Y spec and Y.
		/// </summary>
		public static void WriteTblPPrElement(XmlPartManagerBase partManager, ST_TwipsMeasure? leftFromTextValue, ST_TwipsMeasure? rightFromTextValue, ST_TwipsMeasure? topFromTextValue, ST_TwipsMeasure? bottomFromTextValue, ST_VAnchor? vertAnchorValue, ST_HAnchor? horzAnchorValue, ST_XAlign? tblpXSpecValue, ST_SignedTwipsMeasure? tblpXValue, ST_YAlign? tblpYSpecValue, ST_SignedTwipsMeasure? tblpYValue )
		{
			// Opens the element before any attribute is written. WriteAttribute then attaches each
			// value to this open element, so the start element must come first.
			partManager.XmlWriteManager.WriteStartElement( tblpPr, "w" );

			if( leftFromTextValue.HasValue )
			{
				// With HasValue true, Nullable ToString returns the wrapped measure's ToString.
				string attributeValue = leftFromTextValue.ToString();
				partManager.XmlWriteManager.WriteAttribute( leftFromText, attributeValue );
			}

			if( rightFromTextValue.HasValue )
			{
				string attributeValue = rightFromTextValue.ToString();
				partManager.XmlWriteManager.WriteAttribute( rightFromText, attributeValue );
			}

			if( topFromTextValue.HasValue )
			{
				string attributeValue = topFromTextValue.ToString();
				partManager.XmlWriteManager.WriteAttribute( topFromText, attributeValue );
			}

			if( bottomFromTextValue.HasValue )
			{
				string attributeValue = bottomFromTextValue.ToString();
				partManager.XmlWriteManager.WriteAttribute( bottomFromText, attributeValue );
			}

			if( vertAnchorValue.HasValue )
			{
				// Anchors and alignment specs are enums, so they go through GetEnumAttributeString
				// rather than ToString. Plain ToString would give the CLR member name, not the
				// attribute text.
				string attributeValue = GetEnumAttributeString( vertAnchorValue.Value );
				partManager.XmlWriteManager.WriteAttribute( vertAnchor, attributeValue );
			}

			if( horzAnchorValue.HasValue )
			{
				string attributeValue = GetEnumAttributeString( horzAnchorValue.Value );
				partManager.XmlWriteManager.WriteAttribute( horzAnchor, attributeValue );
			}

			if( tblpXSpecValue.HasValue )
			{
				string attributeValue = GetEnumAttributeString( tblpXSpecValue.Value );
				partManager.XmlWriteManager.WriteAttribute( tblpXSpec, attributeValue );
			}

			if( tblpXValue.HasValue )
			{
				// The X offset is a signed twips measure, so negative offsets are written as they
				// are. Here and for Y, the alignment spec and the offset are separate attributes.
				string attributeValue = tblpXValue.ToString();
				partManager.XmlWriteManager.WriteAttribute( tblpX, attributeValue );
			}

			if( tblpYSpecValue.HasValue )
			{
				string attributeValue = GetEnumAttributeString( tblpYSpecValue.Value );
				partManager.XmlWriteManager.WriteAttribute( tblpYSpec, attributeValue );
			}

			if( tblpYValue.HasValue )
			{
				string attributeValue = tblpYValue.ToString();
				partManager.XmlWriteManager.WriteAttribute( tblpY, attributeValue );
			}
		}

		#endregion // tblPPr

	#region tblPr

		/// <summary>
		/// The Conditional attribute makes the compiler drop every call to this method unless DEBUG
		/// is defined. The method reads nothing either way.
		/// </summary>
		[Conditional( "DEBUG" )]
		public static void ReadTblPrElement( XmlPartManagerBase partManager )
		{
		}

		/// <summary>
		/// Writes only the start tag of tblPr, with no attributes. Its child properties are written
		/// by the separate element writers.
		/// </summary>
		public static void WriteTblPrElement( XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement( tblPr, "w" );
		}

		#endregion // tblPr

	#region tblPrEx

		/// <summary>
		/// Empty read method whose calls are compiled in only when DEBUG is defined.
		/// </summary>
		[Conditional( "DEBUG" )]
		public static void ReadTblPrExElement( XmlPartManagerBase partManager )
		{
		}
		/// <summary>
		/// Opens the tblPrEx element without attributes. Its child content and end element are
		/// written elsewhere.
		/// </summary>
		public static void WriteTblPrExElement( XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement( tblPrEx, "w" );
		}

		#endregion // tblPrEx

	#region tblStyleColBandSize

		/// <summary>
		/// Passes the tblStyleColBandSize name to the shared decimal-number reader, which fills
		/// valValue.
		/// </summary>
		public static void ReadTblStyleColBandSizeElement( XmlPartManagerBase partManager, out ST_DecimalNumber valValue )
		{	
			ReadCT_DecimalNumberElement( partManager, tblStyleColBandSize, out valValue );
		}

		/// <summary>
		/// Writes the column band size as a decimal-number element named tblStyleColBandSize.
		/// </summary>
		public static void WriteTblStyleColBandSizeElement( XmlPartManagerBase partManager, ST_DecimalNumber valValue )
		{
			WriteCT_DecimalNumberElement( partManager, tblStyleColBandSize, valValue );
		}

		#endregion // tblStyleColBandSize

	#region tblStyle

		/// <summary>
		/// Reads the table style reference through the shared string-element reader.
		/// </summary>
		public static void ReadTblStyleElement( XmlPartManagerBase partManager, out string valValue )
		{
			ReadCT_StringElement( partManager, tblStyle, out valValue);
		}

		/// <summary>
		/// Writes the table style reference through the shared string-element writer, under the
		/// tblStyle name.
		/// </summary>
		public static void WriteTblStyleElement( XmlPartManagerBase partManager, string valValue )
		{
			WriteCT_StringElement( partManager, tblStyle, valValue);
		}

		#endregion // tblStyle

	#region tblStylePr
		/// <summary>
		/// Gives back the conditional-formatting type of a tblStylePr element. If the type
		/// attribute is missing, the result stays wholeTable.
		/// </summary>
		public static void ReadTblStylePrElement( XmlPartManagerBase partManager, out ST_TblStyleOverrideType typeValue )
		{
			typeValue = ST_TblStyleOverrideType.wholeTable;
			// GetOnlyAttributeValue returns null when the attribute is absent. The null check
			// skips parsing in that case and keeps the default.
			string attributeValue = partManager.GetOnlyAttributeValue( type );
			if( attributeValue != null )
			{
				// The current default, wholeTable, is passed as the fallback argument to the enum
				// parser.
				typeValue = ParseAttributeEnumValue<ST_TblStyleOverrideType>( attributeValue, typeValue );
			}
		}

		/// <summary>
		/// The type attribute is always written here, even when it is wholeTable. Unlike the tblpPr
		/// attributes, it is not optional in this writer.
		/// </summary>
		public static void WriteTblStylePrElement( XmlPartManagerBase partManager, ST_TblStyleOverrideType typeValue )
		{
			partManager.XmlWriteManager.WriteStartElement( tblStylePr, "w" );

			string attributeValue = GetEnumAttributeString( typeValue );
			partManager.XmlWriteManager.WriteAttribute( type, attributeValue );
		}

		#endregion // tblStylePr

	#region tblStyleRowBandSize

		/// <summary>
		/// Reads the row band size through the same decimal-number helper as the column band size,
		/// with a different element name.
		/// </summary>
		public static void ReadTblStyleRowBandSizeElement( XmlPartManagerBase partManager, out ST_DecimalNumber valValue )
		{	
			ReadCT_DecimalNumberElement( partManager, tblStyleRowBandSize, out valValue );
		}

		/// <summary>
		/// Writes the row band size as a decimal-number element named tblStyleRowBandSize.
		/// </summary>
		public static void WriteTblStyleRowBandSizeElement( XmlPartManagerBase partManager, ST_DecimalNumber valValue )
		{
			WriteCT_DecimalNumberElement( partManager, tblStyleRowBandSize, valValue );
		}

		#endregion // tblStyleRowBandSize

	#region tblW

		/// <summary>
		/// Table width gives back a measurement-or-percent value and a width type. It shares the
		/// width helper with tcW and the TblWidth forms of top, left and right.
		/// </summary>
		public static void ReadTblWElement( XmlPartManagerBase partManager, out ST_MeasurementOrPercent wValue, out ST_TblWidth typeValue )
		{
			ReadCT_TblWidthElement( partManager, tblW, out wValue, out typeValue );
		}

		/// <summary>
		/// Writes the table width through the shared width writer, under the tblW name.
		/// </summary>
		public static void WriteTblWElement( XmlPartManagerBase partManager, ST_MeasurementOrPercent wValue, ST_TblWidth typeValue )
		{
			WriteCT_TblWidthElement( partManager, tblW, wValue, typeValue );
		}

		#endregion // tblW

	#region tcBorders

		/// <summary>
		/// Debug-only empty reader. Outside DEBUG builds, calls to it disappear.
		/// </summary>
		[Conditional( "DEBUG" )]
		public static void ReadTcBordersElement( XmlPartManagerBase partManager )
		{
		}
		/// <summary>
		/// Opens tcBorders with no attributes. The individual border elements are written as its
		/// children.
		/// </summary>
		public static void WriteTcBordersElement( XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement( tcBorders, "w" );
		}

		#endregion // tcBorders

	#region cell

		/// <summary>
		/// Gives back the cell's id attribute unchanged. idValue is null when the attribute is
		/// absent.
		/// </summary>
		public static void ReadTcElement( XmlPartManagerBase partManager, out string idValue)
		{
			idValue = partManager.GetOnlyAttributeValue( id );
		}

		/// <summary>
		/// The id argument is optional. With the default null, the tc element is opened without an
		/// id attribute.
		/// </summary>
		public static void WriteTcElement( XmlPartManagerBase partManager, string idValue = null)
		{
			partManager.XmlWriteManager.WriteStartElement( tc, "w" );

			if( idValue != null )
			{
				string attributeValue = idValue;
				partManager.XmlWriteManager.WriteAttribute( id, attributeValue );
			}
		}

		#endregion // cell

	#region tcFitText

		/// <summary>
		/// Reads tcFitText as an on/off element through the shared boolean reader.
		/// </summary>
		public static void ReadTcFitTextElement( XmlPartManagerBase partManager, out bool valValue )
		{	
			ReadCT_OnOffElement( partManager, tcFitText, out valValue );
		}

		/// <summary>
		/// Writes tcFitText as an on/off element through the shared boolean writer.
		/// </summary>
		public static void WriteTcFitTextElement( XmlPartManagerBase partManager, bool valValue )
		{
			WriteCT_OnOffElement( partManager, tcFitText, valValue );
		}

		#endregion // tcFitText

	#region tcMar

		/// <summary>
		/// Debug-only empty reader for the cell margin container.
		/// </summary>
		[Conditional( "DEBUG" )]
		public static void ReadTcMarElement( XmlPartManagerBase partManager )
		{
		}
		/// <summary>
		/// Opens tcMar without attributes. The margin sides, such as top, left and right below, are
		/// written as its children.
		/// </summary>
		public static void WriteTcMarElement( XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement( tcMar, "w" );
		}

		#endregion // tcMar

	#region tcPr

		/// <summary>
		/// Debug-only empty reader for the cell properties container.
		/// </summary>
		[Conditional( "DEBUG" )]
		public static void ReadTcPrElement( XmlPartManagerBase partManager )
		{
		}
		/// <summary>
		/// Opens the tcPr element with no attributes.
		/// </summary>
		public static void WriteTcPrElement( XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement( tcPr, "w" );
		}

		#endregion // tcPr

	#region tcW

		/// <summary>
		/// Cell width is read with the same width helper as tblW.
		/// </summary>
		public static void ReadTcWElement( XmlPartManagerBase partManager, out ST_MeasurementOrPercent wValue, out ST_TblWidth typeValue )
		{
			ReadCT_TblWidthElement( partManager, tcW, out wValue, out typeValue );
		}

		/// <summary>
		/// Writes the cell width through the shared width writer, under the tcW name.
		/// </summary>
		public static void WriteTcWElement( XmlPartManagerBase partManager, ST_MeasurementOrPercent wValue, ST_TblWidth typeValue )
		{
			WriteCT_TblWidthElement( partManager, tcW, wValue, typeValue);
		}

		#endregion // tcW

	#region t

		/// <summary>
		/// Reads the text run content through the shared text-element reader. The text comes back
		/// in value.
		/// </summary>
		public static void ReadTElement( XmlPartManagerBase partManager, out string value )
		{
			ReadCT_TextElement( partManager, t, out value );
		}

		/// <summary>
		/// The optional callback is passed through to WriteCT_TextElement together with the text.
		/// With the default null, the text is written without a callback.
		/// </summary>
		public static void WriteTElement( XmlPartManagerBase partManager, string value, Action beforeWriteValueCallback = null )
		{
			WriteCT_TextElement( partManager, t, value, beforeWriteValueCallback );
		}

		#endregion // t

	#region textAlignment

		/// <summary>
		/// Gives back the textAlignment value, or auto when the val attribute is absent.
		/// </summary>
		public static void ReadTextAlignmentElement( XmlPartManagerBase partManager, out ST_TextAlignment valValue )
		{
			valValue = ST_TextAlignment.auto;
			string attributeValue = partManager.GetOnlyAttributeValue( val );
			if( attributeValue != null )
			{
				// Passes auto as the fallback argument to the generic enum parser.
				valValue = ParseAttributeEnumValue<ST_TextAlignment>( attributeValue, valValue );
			}
		}

		/// <summary>
		/// The val attribute is always written, including when the value is auto.
		/// </summary>
		public static void WriteTextAlignmentElement( XmlPartManagerBase partManager, ST_TextAlignment valValue )
		{
			partManager.XmlWriteManager.WriteStartElement( textAlignment, "w" );

			string attributeValue = GetEnumAttributeString( valValue );
			partManager.XmlWriteManager.WriteAttribute( val, attributeValue );
		}
		#endregion // textAlignment

	#region textDirection

		/// <summary>
		/// Defaults to tb when the val attribute is absent.
		/// </summary>
		public static void ReadTextDirectionElement( XmlPartManagerBase partManager, out ST_TextDirection valValue )
		{
			valValue = ST_TextDirection.tb;
			string attributeValue = partManager.GetOnlyAttributeValue( val );
			if( attributeValue != null )
			{
				#region ST_TextDirection

				// Text direction uses its own converter, which also takes the part manager,
				// instead of the generic ParseAttributeEnumValue used for the other enums here.
				valValue = ParseST_TextDirectionText( attributeValue, valValue, partManager );

				#endregion // ST_TextDirection
			}
		}

		public static void WriteTextDirectionElement( XmlPartManagerBase partManager, ST_TextDirection valValue )
		{
			partManager.XmlWriteManager.WriteStartElement( textDirection, "w" );

			#region ST_TextDirection

			// The write side matches the read side and uses the dedicated direction converter
			// instead of GetEnumAttributeString.
			string attributeValue = GetST_TextDirectionText( partManager, valValue );

			#endregion // ST_TextDirection
			partManager.XmlWriteManager.WriteAttribute( val, attributeValue );
		}

		#endregion // textDirection

	#region themeFontLang

		/// <summary>
		/// Gives back the three language tags of themeFontLang (val, eastAsia and bidi) from the
		/// shared language-element reader.
		/// </summary>
		public static void ReadThemeFontLangElement( XmlPartManagerBase partManager, out string valValue, out string eastAsiaValue, out string bidiValue)
		{	
			ReadCT_LanguageElement( partManager, themeFontLang, out valValue, out eastAsiaValue, out bidiValue );
		}

		/// <summary>
		/// Writes themeFontLang with its three language tags through the shared language writer.
		/// </summary>
		public static void WriteThemeFontLangElement( XmlPartManagerBase partManager, string valValue, string eastAsiaValue, string bidiValue )
		{
			WriteCT_LanguageElement( partManager, themeFontLang, valValue, eastAsiaValue, bidiValue );
		}

		#endregion // themeFontLang

	#region tl2br

		/// <summary>
		/// Reads the top-left to bottom-right diagonal border. It has the same nine-value border
		/// shape as tr2bl and the border form of top.
		/// </summary>
		public static void ReadTl2brElement( XmlPartManagerBase partManager, out ST_Border valValue, out ST_HexColor? colorValue, out ST_ThemeColor? themeColorValue, out ST_UcharHexNumber? themeTintValue, out ST_UcharHexNumber? themeShadeValue, out ST_EighthPointMeasure? szValue, out ST_PointMeasure? spaceValue, out bool? shadowValue, out bool? frameValue )
		{
			ReadCT_BorderElement( partManager, tl2br, out valValue, out colorValue, out themeColorValue, out themeTintValue, out themeShadeValue, out szValue, out spaceValue, out shadowValue, out frameValue );
		}

		/// <summary>
		/// Writes the diagonal border. The nullable arguments are passed to the shared border
		/// writer as they are.
		/// </summary>
		public static void WriteTl2brElement( XmlPartManagerBase partManager, ST_Border valValue, ST_HexColor? colorValue, ST_ThemeColor? themeColorValue, ST_UcharHexNumber? themeTintValue, ST_UcharHexNumber? themeShadeValue, ST_EighthPointMeasure? szValue, ST_PointMeasure? spaceValue, bool? shadowValue, bool? frameValue )
		{
			WriteCT_BorderElement( partManager, tl2br, valValue, colorValue, themeColorValue, themeTintValue, themeShadeValue, szValue, spaceValue, shadowValue, frameValue );
		}

		#endregion // tl2br

	#region top

		/// <summary>
		/// top has two forms. This overload treats it as a width (w plus type), as in a margin
		/// container.
		/// </summary>
		public static void ReadTopElement( XmlPartManagerBase partManager, out ST_MeasurementOrPercent wValue, out ST_TblWidth typeValue )
		{
			ReadCT_TblWidthElement( partManager, top, out wValue, out typeValue );
		}

		/// <summary>
		/// Width form of top. The compiler picks this overload or the border overload by argument
		/// types, so passing a border value selects the other one.
		/// </summary>
		public static void WriteTopElement( XmlPartManagerBase partManager, ST_MeasurementOrPercent wValue, ST_TblWidth typeValue )
		{
			WriteCT_TblWidthElement( partManager, top, wValue, typeValue);
		}

		/// <summary>
		/// This is the border form of top, read like tl2br and
		/// tr2bl.
		/// </summary>
		public static void ReadTopElement( XmlPartManagerBase partManager, out ST_Border valValue, out ST_HexColor? colorValue, out ST_ThemeColor? themeColorValue, out ST_UcharHexNumber? themeTintValue, out ST_UcharHexNumber? themeShadeValue, out ST_EighthPointMeasure? szValue, out ST_PointMeasure? spaceValue, out bool? shadowValue, out bool? frameValue )
		{
			ReadCT_BorderElement( partManager, top, out valValue, out colorValue, out themeColorValue, out themeTintValue, out themeShadeValue, out szValue, out spaceValue, out shadowValue, out frameValue );
		}

		/// <summary>
		/// Border form of top. It shares the element name with the width overload above but writes
		/// border attributes.
		/// </summary>
		public static void WriteTopElement( XmlPartManagerBase partManager, ST_Border valValue, ST_HexColor? colorValue, ST_ThemeColor? themeColorValue, ST_UcharHexNumber? themeTintValue, ST_UcharHexNumber? themeShadeValue, ST_EighthPointMeasure? szValue, ST_PointMeasure? spaceValue, bool? shadowValue, bool? frameValue )
		{
			WriteCT_BorderElement( partManager, top, valValue, colorValue, themeColorValue, themeTintValue, themeShadeValue, szValue, spaceValue, shadowValue, frameValue );
		}

		#endregion // top

	#region left

		/// <summary>
		/// Only a width writer for left is in this file. It writes the margin form through the
		/// shared width helper.
		/// </summary>
		public static void WriteLeftElement( XmlPartManagerBase partManager, ST_MeasurementOrPercent wValue, ST_TblWidth typeValue )
		{
			WriteCT_TblWidthElement( partManager, left, wValue, typeValue );
		}

		#endregion // left

	#region right

		/// <summary>
		/// Width writer for right, matching left.
		/// </summary>
		public static void WriteRightElement( XmlPartManagerBase partManager, ST_MeasurementOrPercent wValue, ST_TblWidth typeValue )
		{
			WriteCT_TblWidthElement( partManager, right, wValue, typeValue );
		}

		#endregion // right

	#region topLinePunct

		/// <summary>
		/// Reads topLinePunct as an on/off element.
		/// </summary>
		public static void ReadTopLinePunctElement( XmlPartManagerBase partManager, out bool valValue )
		{	
			ReadCT_OnOffElement( partManager, topLinePunct, out valValue );
		}

		/// <summary>
		/// Writes topLinePunct as an on/off element.
		/// </summary>
		public static void WriteTopLinePunctElement( XmlPartManagerBase partManager, bool valValue )
		{
			WriteCT_OnOffElement( partManager, topLinePunct, valValue );
		}

		#endregion // topLinePunct

	#region tr2bl

		/// <summary>
		/// Reads the top-right to bottom-left diagonal border through the shared border reader.
		/// </summary>
		public static void ReadTr2blElement( XmlPartManagerBase partManager, out ST_Border valValue, out ST_HexColor? colorValue, out ST_ThemeColor? themeColorValue, out ST_UcharHexNumber? themeTintValue, out ST_UcharHexNumber? themeShadeValue, out ST_EighthPointMeasure? szValue, out ST_PointMeasure? spaceValue, out bool? shadowValue, out bool? frameValue )
		{
			ReadCT_BorderElement( partManager, tr2bl, out valValue, out colorValue, out themeColorValue, out themeTintValue, out themeShadeValue, out szValue, out spaceValue, out shadowValue, out frameValue );
		}

		/// <summary>
		/// Writes the top-right to bottom-left diagonal border through the shared border writer.
		/// </summary>
		public static void WriteTr2blElement( XmlPartManagerBase partManager, ST_Border valValue, ST_HexColor? colorValue, ST_ThemeColor? themeColorValue, ST_UcharHexNumber? themeTintValue, ST_UcharHexNumber? themeShadeValue, ST_EighthPointMeasure? szValue, ST_PointMeasure? spaceValue, bool? shadowValue, bool? frameValue )
		{
			WriteCT_BorderElement( partManager, tr2bl, valValue, colorValue, themeColorValue, themeTintValue, themeShadeValue, szValue, spaceValue, shadowValue, frameValue );
		}

		#endregion // tr2bl
	
	#region tr

		/// <summary>
		/// Gives back the four revision-id attributes of a table row. Each one stays null unless
		/// its attribute is present.
		/// </summary>
		public static void ReadTrElement( XmlPartManagerBase partManager, out ST_LongHexNumber? rsidRPrValue, out ST_LongHexNumber? rsidRValue, out ST_LongHexNumber? rsidDelValue, out ST_LongHexNumber? rsidTrValue )
		{
			// All outputs are cleared before the scan because an out parameter must be assigned,
			// and an absent attribute must come back as null.
			rsidRPrValue = null;
			rsidRValue = null;
			rsidDelValue = null;
			rsidTrValue = null;
			// Scans every attribute on the current element instead of looking up each name, so a
			// single pass covers all four ids.
			foreach( AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				// Compares the strict qualified name, resolved through the document manager,
				// against the name constants. Attributes that match no case are skipped without
				// error.
				switch( attribute.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case rsidRPr:
						// If the same name appears twice, a later match overwrites the earlier
						// one.
						rsidRPrValue = ST_LongHexNumber.Parse( attribute.Value );
						break;
					case rsidR:
						rsidRValue = ST_LongHexNumber.Parse( attribute.Value );
						break;
					case rsidDel:
						rsidDelValue = ST_LongHexNumber.Parse( attribute.Value );
						break;
					case rsidTr:
						rsidTrValue = ST_LongHexNumber.Parse( attribute.Value );
						break;
				}
			}
		}

		/// <summary>
		/// All four ids are optional. A plain call writes a bare tr start element.
		/// </summary>
		public static void WriteTrElement( XmlPartManagerBase partManager, ST_LongHexNumber? rsidRPrValue = null, ST_LongHexNumber? rsidRValue = null, ST_LongHexNumber? rsidDelValue = null, ST_LongHexNumber? rsidTrValue = null)
		{
			partManager.XmlWriteManager.WriteStartElement( tr, "w" );

			// Comparing a nullable with null is the same as testing HasValue. A set id is written
			// with the ToString of its value.
			if( rsidRPrValue != null )
			{
				string attributeValue = rsidRPrValue.ToString();
				partManager.XmlWriteManager.WriteAttribute( rsidRPr, attributeValue );
			}

			if( rsidRValue != null )
			{
				string attributeValue = rsidRValue.ToString();
				partManager.XmlWriteManager.WriteAttribute( rsidR, attributeValue );
			}

			if( rsidDelValue != null )
			{
				string attributeValue = rsidDelValue.ToString();
				partManager.XmlWriteManager.WriteAttribute( rsidDel, attributeValue );
			}

			if( rsidTrValue != null )
			{
				string attributeValue = rsidTrValue.ToString();
				partManager.XmlWriteManager.WriteAttribute( rsidTr, attributeValue );
			}
		}

		#endregion // tr
	
	#region trHeight

		/// <summary>
		/// Gives back the row height and its rule. Either one is null when its attribute is absent.
		/// </summary>
		public static void ReadTrHeightElement( XmlPartManagerBase partManager, out ST_TwipsMeasure? valValue, out ST_HeightRule? hRuleValue )
		{
			valValue = null;
			hRuleValue = null;
			foreach( AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				switch( attribute.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case val:
						// The height is parsed as twips with the twips measure's Parse.
						valValue = ST_TwipsMeasure.Parse( attribute.Value );
						break;
					case hRule:
						// auto is the fallback argument for the rule parser. This only applies
						// when an hRule attribute is present; without it, hRuleValue stays null.
						hRuleValue = ParseAttributeEnumValue<ST_HeightRule>( attribute.Value, ST_HeightRule.auto );
						break;
				}
			}
		}

		/// <summary>
		/// Each of the two attributes is written only when its argument is set.
		/// </summary>
		public static void WriteTrHeightElement( XmlPartManagerBase partManager, ST_TwipsMeasure? valValue, ST_HeightRule? hRuleValue )
		{
			partManager.XmlWriteManager.WriteStartElement( trHeight, "w" );

			if( valValue.HasValue )
			{
				string attributeValue = valValue.ToString();
				partManager.XmlWriteManager.WriteAttribute( val, attributeValue );
			}

			if( hRuleValue != null )
			{
				// GetValueOrDefault only runs after the null check, so it always returns the real
				// rule here and never the default.
				string attributeValue = GetEnumAttributeString( hRuleValue.GetValueOrDefault() );
				partManager.XmlWriteManager.WriteAttribute( hRule, attributeValue );
			}
		}

		#endregion // trHeight

	#region trPr

		/// <summary>
		/// Debug-only empty reader for the row properties container.
		/// </summary>
		[Conditional( "DEBUG" )]
		public static void ReadTrPrElement( XmlPartManagerBase partManager )
		{
		}
		/// <summary>
		/// Opens trPr with no attributes. Row settings such as trHeight are written as its
		/// children.
		/// </summary>
		public static void WriteTrPrElement( XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement( trPr, "w" );
		}

		#endregion // trPr

	#region u

		/// <summary>
		/// Reads the underline style and color attributes in one pass over the attributes. Any
		/// attribute that is missing comes back null.
		/// </summary>
		public static void ReadUElement( XmlPartManagerBase partManager, out ST_Underline? valValue, out ST_HexColor? colorValue, out ST_ThemeColor? themeColorValue, out ST_UcharHexNumber? themeTintValue, out ST_UcharHexNumber? themeShadeValue )
		{
			// Every output starts as null, so a missing attribute reads as unset rather than as a
			// default value.
			valValue = null;
			colorValue = null;
			themeColorValue = null;
			themeTintValue = null;
			themeShadeValue = null;
			foreach( AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				switch( attribute.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case val:
						// none is passed as the parser's fallback for both the underline style and
						// the theme color. It applies only once the attribute is present.
						valValue = ParseAttributeEnumValue<ST_Underline>( attribute.Value, ST_Underline.none );
						break;
					case color:
						colorValue = ST_HexColor.Parse( attribute.Value );
						break;
					case themeColor:
						themeColorValue = ParseAttributeEnumValue<ST_ThemeColor>( attribute.Value, ST_ThemeColor.none );
						break;
					case themeTint:
						// Tint and shade are both parsed as single-byte hex numbers through the
						// same type.
						themeTintValue = ST_UcharHexNumber.Parse( attribute.Value );
						break;
					case themeShade:
						themeShadeValue = ST_UcharHexNumber.Parse( attribute.Value );
						break;
				}
			}
		}

		#endregion // u


		#endregion // Write/Read Element Methods 

		#endregion // Methods
    }
    #endregion // WordProcessingMLMain
}
