/*
 * Maps a run of SpreadsheetML elements to and from plain values through the part manager's
 * XmlReadManager and XmlWriteManager. Readers set every out value to its default first, then loop
 * over the current element's attributes, match each by strict qualified name and parse it; names
 * they don't match are skipped, and a repeated name keeps its last value. Writers open the element
 * and then add attributes, leaving out any attribute that holds its default, so a later read of
 * that element gives back the same values. No write method here ends the element it opens, so
 * children and the closing tag are left to the caller after it returns. Many methods only pass an
 * element name to shared CT_ helpers.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
	/// <summary>
	/// Internal class that provides access to loading and saving XML definition data.
	/// </summary>
	sealed internal partial class SpreadsheetMLMain : XmlNamespaceDefinitionBase
	{
		/// <summary>
		/// Writes a dynamicFilter whose bounds are plain doubles (val, maxVal). The other overload
		/// writes valIso and maxValIso dates instead, so callers pick one by the argument types
		/// they pass.
		/// </summary>
		public static void WriteDynamicFilterElement( XmlPartManagerBase partManager, 
			ST_DynamicFilterType typeValue, 
			double? valValue = null, 
			double? maxValValue = null)
		{
			// Begin element.
			partManager.XmlWriteManager.WriteStartElement( dynamicFilter );

			// Write attribute type.
			string strAttr = GetEnumAttributeString( typeValue );
			// The type attribute is always written, even when typeValue is the enum's _null
			// member.
			partManager.XmlWriteManager.WriteAttribute( type_Attribute, strAttr );

			// Write attribute val.
			if ( valValue.HasValue )
			{
				// NOTE: according to the 'why' notes the string should have the precise format specified.
				strAttr = valValue.Value.ToString( "R", CultureInfo.InvariantCulture );
				// "R" gives a string that parses back to the same double, and the invariant
				// culture keeps '.' as the decimal mark: 0.5 becomes "0.5", not "0,5" as under a
				// German culture.
				partManager.XmlWriteManager.WriteAttribute( val_Attribute, strAttr );
			}

			// Write attribute maxVal.
			if ( maxValValue.HasValue )
			{
				// NOTE: according to the 'why' notes the string should have the precise format specified.
				strAttr = maxValValue.Value.ToString( "R", CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( maxVal_Attribute, strAttr );
			}
		}

		/// <summary>
		/// Returns the type and the val, valIso and maxValIso attributes of the current
		/// dynamicFilter; any value that is absent stays null (type stays _null).
		/// </summary>
		public static void ReadDynamicFilterElement( XmlPartManagerBase partManager, 
			out ST_DynamicFilterType typeValue, 
			out double? valValue,
			out DateTime? valIsoValue,
			out DateTime? maxValIsoValue)
		{
			// Initialize optional attributes.
			typeValue = ST_DynamicFilterType._null;
			valValue = null;
			valIsoValue = null;
			maxValIsoValue = null;

			// Read attributes.
			foreach ( AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
				// The strict qualified name makes attribute matching independent of the prefix the
				// file used for the namespace.
				var attrName = attrValue.AttributeName.GetStrictQualifiedName( partManager.DocumentManager );

				switch ( attrName )
				{
					case type_Attribute:
						// The current value (_null at this point) goes in as the second argument
						// of the enum parse.
						typeValue = ParseAttributeEnumValue<ST_DynamicFilterType>( attrValue.Value, typeValue );
						break;
					case val_Attribute:
						{
							// A val that isn't a valid number makes double.Parse throw a
							// FormatException, which ends the whole read.
							valValue = double.Parse( attrValue.Value, CultureInfo.InvariantCulture );
						}
						break;
					case valIso_Attribute:
						{
							// Invariant-culture DateTime.Parse accepts the "s" ISO form written by
							// the overload below, so a written valIso reads back as the same date
							// and time.
							valIsoValue = DateTime.Parse( attrValue.Value, CultureInfo.InvariantCulture );
						}
						break;
					case maxValIso_Attribute:
						{
							maxValIsoValue = DateTime.Parse( attrValue.Value, CultureInfo.InvariantCulture );
						}
						break;
				}
			}
		}

		/// <summary>
		/// Same element as the double-only overload, but carries its bounds as dates in valIso and
		/// maxValIso next to an optional numeric val.
		/// </summary>
		public static void WriteDynamicFilterElement( XmlPartManagerBase partManager, 
			ST_DynamicFilterType typeValue, 
			double? valValue = null, 
			DateTime? valIsoValue = null, 
			DateTime? maxValIsoValue = null)
		{
			// Begin element.
			partManager.XmlWriteManager.WriteStartElement( dynamicFilter );

			// Write attribute type.
			string strAttr = GetEnumAttributeString( typeValue );
			partManager.XmlWriteManager.WriteAttribute( type_Attribute, strAttr );

			// Write attribute val.
			if ( valValue.HasValue )
			{
				// NOTE: according to the 'why' notes the string should have the precise format specified.
				strAttr = valValue.Value.ToString( "R", CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( val_Attribute, strAttr );
			}

			// Write attribute valIso.
			if ( valIsoValue.HasValue )
			{
				// NOTE: according to the 'why' notes the string should have the precise format specified.
				strAttr = valIsoValue.Value.ToString( "s", CultureInfo.InvariantCulture );
				// "s" writes the sortable pattern yyyy-MM-ddTHH:mm:ss, with no fractional seconds
				// and no time-zone part, so sub-second precision and the DateTime kind are not
				// kept.
				partManager.XmlWriteManager.WriteAttribute( valIso_Attribute, strAttr );
			}

			// Write attribute maxValIso.
			if ( maxValIsoValue.HasValue )
			{
				// NOTE: according to the 'why' notes the string should have the precise format specified.
				strAttr = maxValIsoValue.Value.ToString( "s", CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( maxValIso_Attribute, strAttr );
			}
		}

		#region CT_BorderPrElement
		/// <summary>
		/// The end element shares the CT_BorderPr layout, so reading and writing only pass the
		/// element name to the shared helpers.
		/// </summary>
		public static void ReadEndElement( XmlPartManagerBase partManager, out ST_BorderStyle styleValue )
		{
			ReadCT_BorderPrElement( partManager, end, out styleValue );
		}

		/// <summary>
		/// When styleValue is omitted, none is passed to the shared writer.
		/// </summary>
		public static void WriteEndElement( XmlPartManagerBase partManager, ST_BorderStyle styleValue = ST_BorderStyle.none )
		{
			WriteCT_BorderPrElement( partManager, end, styleValue );
		}
		#endregion // CT_BorderPrElement

		#region CT_HeaderFooterElement
		/// <summary>
		/// The footer text is read with PreserveSpaceMode.None, passed as-is to the shared string
		/// reader.
		/// </summary>
		public static void ReadEvenFooterElement( XmlPartManagerBase partManager, out string value )
		{
			value = XmlNamespaceDefinitionBase.ReadXmlStringElement( partManager, evenFooter, PreserveSpaceMode.None );
		}

		/// <summary>
		/// The two null arguments go to the shared string writer unchanged; only the element name
		/// and value vary between this pair and the evenHeader pair.
		/// </summary>
		public static void WriteEvenFooterElement( XmlPartManagerBase partManager, string value )
		{
			XmlNamespaceDefinitionBase.WriteXmlStringElement( partManager, evenFooter, null, value, null, PreserveSpaceMode.None );
		}

		public static void ReadEvenHeaderElement( XmlPartManagerBase partManager, out string value )
		{
			value = XmlNamespaceDefinitionBase.ReadXmlStringElement( partManager, evenHeader, PreserveSpaceMode.None );
		}

		public static void WriteEvenHeaderElement( XmlPartManagerBase partManager, string value )
		{
			XmlNamespaceDefinitionBase.WriteXmlStringElement( partManager, evenHeader, null, value, null, PreserveSpaceMode.None );
		}
		#endregion // CT_HeaderFooterElement

		#region CT_ExtensionElement
		/// <summary>
		/// Only uri is returned; the x14 namespace declaration that WriteExtElement can add is not
		/// read back.
		/// </summary>
		public static void ReadExtElement( XmlPartManagerBase partManager, out string uriValue )
		{
			// Read attributes.
			uriValue = partManager.GetOnlyAttributeValue( uri_Attribute );
			
			// NOTE: ignore the x14 attribute
		}

		/// <summary>
		/// Opens an ext element with its uri and, when x14Value is non-empty, adds a namespace
		/// declaration.
		/// </summary>
		public static void WriteExtElement( XmlPartManagerBase partManager, string uriValue, string x14Value = null)
		{
			// Begin element.
			partManager.XmlWriteManager.WriteStartElement( ext );

			// Write attribute URI
			string strAttr = uriValue;
			partManager.XmlWriteManager.WriteAttribute( uri_Attribute, strAttr );

			// Write attribute x14
			if ( !string.IsNullOrEmpty( x14Value ) )
			{
				strAttr = x14Value;
				// The "xmlns" prefix turns this attribute into a namespace declaration
				// (xmlns:name="value") rather than an ordinary attribute; null or empty x14Value
				// writes nothing.
				partManager.XmlWriteManager.WriteAttribute( "xmlns", x14_Attribute, null, strAttr );
			}
		} 
		#endregion // CT_ExtensionElement

		#region CT_BooleanPropertyElement
		/// <summary>
		/// extend uses the shared boolean-property layout, so both directions delegate with the
		/// element name.
		/// </summary>
		public static void ReadExtendElement( XmlPartManagerBase partManager, out bool valValue )
		{
			ReadCT_BooleanPropertyElement( partManager, extend, out valValue );
		}

		/// <summary>
		/// Omitting valValue writes true.
		/// </summary>
		public static void WriteExtendElement( XmlPartManagerBase partManager, bool valValue = true )
		{
			WriteCT_BooleanPropertyElement( partManager, extend, valValue );
		}
		#endregion // CT_BooleanPropertyElement

		#region CT_ExternalBookElement
		/// <summary>
		/// The id lives in the relationships namespace, so it is looked up by its full
		/// namespace-qualified name, the same form GetStrictQualifiedName gives in the loop-based
		/// readers.
		/// </summary>
		public static void ReadExternalBookElement( XmlPartManagerBase partManager, out string idValue )
		{
			// Read attributes.
			idValue = partManager.GetOnlyAttributeValue( "http://purl.oclc.org/ooxml/officeDocument/relationships/id" );
		}

		public static void WriteExternalBookElement( XmlPartManagerBase partManager, string idValue )
		{
			// Begin element.
			partManager.XmlWriteManager.WriteStartElement( externalBook );

			// Write attribute id.
			string strAttr = idValue;
			// The same qualified name is passed to the writer, so the id is written in the
			// relationships namespace.
			partManager.XmlWriteManager.WriteAttribute( "http://purl.oclc.org/ooxml/officeDocument/relationships/id", strAttr );
		}
		#endregion // CT_ExternalBookElement

		#region ExternalLink
		/// <summary>
		/// The element has no attributes to read, so the body is empty, and calls to it are kept
		/// only in builds that define DEBUG.
		/// </summary>
		[Conditional( "DEBUG" )]
		public static void ReadExternalLinkElement( XmlPartManagerBase partManager )
		{
		}

		/// <summary>
		/// externalLink is opened as a part's root, so this namespace is declared on it for all the
		/// elements written beneath.
		/// </summary>
		public static void WriteExternalLinkElement( XmlPartManagerBase partManager )
		{
			// Begin element.
			partManager.XmlWriteManager.WriteStartElement( externalLink );

			// Write namespaces.
			partManager.XmlWriteManager.WriteNamespaceDeclaration( Instance );
		}
		#endregion // ExternalLink

		#region CT_ExternalReferenceElement
		/// <summary>
		/// Same id lookup as externalBook, applied to an externalReference element.
		/// </summary>
		public static void ReadExternalReferenceElement( XmlPartManagerBase partManager, out string idValue )
		{
			// Read attributes.
			idValue = partManager.GetOnlyAttributeValue( "http://purl.oclc.org/ooxml/officeDocument/relationships/id" );
		}

		public static void WriteExternalReferenceElement( XmlPartManagerBase partManager, string idValue )
		{
			// Begin element.
			partManager.XmlWriteManager.WriteStartElement( externalReference );

			// Write attribute id.
			string strAttr = idValue;
			partManager.XmlWriteManager.WriteAttribute( "http://purl.oclc.org/ooxml/officeDocument/relationships/id", strAttr );
		}
		#endregion // CT_ExternalReferenceElement

		#region ExternalReferences
		/// <summary>
		/// No attributes to read; with Conditional("DEBUG") the calls exist only in DEBUG builds.
		/// </summary>
		[Conditional( "DEBUG" )]
		public static void ReadExternalReferencesElement( XmlPartManagerBase partManager )
		{
		}

		/// <summary>
		/// Opens the externalReferences container; its externalReference children are written after
		/// this returns.
		/// </summary>
		public static void WriteExternalReferencesElement( XmlPartManagerBase partManager )
		{
			// Begin element.
			partManager.XmlWriteManager.WriteStartElement( externalReferences );
		}
		#endregion // ExternalReferences

		#region CT_ExtensionListElement
		/// <summary>
		/// No attributes to read; calls are kept only when DEBUG is defined.
		/// </summary>
		[Conditional( "DEBUG" )]
		public static void ReadExtLstElement( XmlPartManagerBase partManager )
		{
		}

		/// <summary>
		/// Opens extLst; the ext children written by WriteExtElement follow before the caller ends
		/// it.
		/// </summary>
		public static void WriteExtLstElement( XmlPartManagerBase partManager )
		{
			// Begin element.
			partManager.XmlWriteManager.WriteStartElement( extLst );
		}
		#endregion // CT_ExtensionListElement

		#region CT_IntPropertyElement
		/// <summary>
		/// Reads the font family number from val.
		/// </summary>
		public static void ReadFamilyElement( XmlPartManagerBase partManager, out int valValue )
		{
			// Read attributes.
			string strVal = partManager.GetOnlyAttributeValue( val_Attribute );
			// A null from GetOnlyAttributeValue means val is absent and gives 0; text that isn't
			// an integer makes int.Parse throw.
			valValue = strVal == null ? 0 : int.Parse( strVal, CultureInfo.InvariantCulture );
		}

		/// <summary>
		/// val is always written, so zero goes out as "0" and reads back as 0.
		/// </summary>
		public static void WriteFamilyElement( XmlPartManagerBase partManager, int valValue )
		{
			// Begin element.
			partManager.XmlWriteManager.WriteStartElement( family );

			// Write attribute val.
			string strAttr = valValue.ToString( CultureInfo.InvariantCulture );
			partManager.XmlWriteManager.WriteAttribute( val_Attribute, strAttr );
		}
		#endregion // CT_IntPropertyElement

		#region CT_CellFormulaElement
		/// <summary>
		/// Reads a cell formula's attributes and text; each attribute starts at the value the
		/// writer treats as its default, so an attribute left out on write comes back unchanged.
		/// </summary>
		public static void ReadFElement( XmlPartManagerBase partManager, 
			out ST_CellFormulaType tValue, 
			out bool acaValue, 
			out string refValue, 
			out bool dt2DValue, 
			out bool dtrValue, 
			out bool del1Value, 
			out bool del2Value, 
			out string r1Value, 
			out string r2Value, 
			out bool caValue, 
			out uint? siValue, 
			out bool bxValue, 
			out string value)
		{
			// Initialize optional attributes.
			tValue = ST_CellFormulaType.normal;
			acaValue = false;
			refValue = null;
			dt2DValue = false;
			dtrValue = false;
			del1Value = false;
			del2Value = false;
			r1Value = null;
			r2Value = null;
			caValue = false;
			siValue = null;
			bxValue = false;

			// Read attributes.
			bool preserveSpace = false;
			// preserveSpace starts false and is set only by an xml:space attribute, which decides
			// below whether the formula text is trimmed.
			foreach ( AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
				var attrName = attrValue.AttributeName.GetStrictQualifiedName( partManager.DocumentManager );

				switch ( attrName )
				{
					case "t":
						tValue = ParseAttributeEnumValue<ST_CellFormulaType>( attrValue.Value, tValue );
						break;
					case aca_Attribute:
						acaValue = ST_OnOff.ParseBool( attrValue.Value );
						break;
					case ref_Attribute:
						refValue = attrValue.Value;
						break;
					case dt2D_Attribute:
						dt2DValue = ST_OnOff.ParseBool( attrValue.Value );
						break;
					case dtr_Attribute:
						dtrValue = ST_OnOff.ParseBool( attrValue.Value );
						break;
					case del1_Attribute:
						del1Value = ST_OnOff.ParseBool( attrValue.Value );
						break;
					case del2_Attribute:
						del2Value = ST_OnOff.ParseBool( attrValue.Value );
						break;
					case r1_Attribute:
						r1Value = attrValue.Value;
						break;
					case r2_Attribute:
						r2Value = attrValue.Value;
						break;
					case ca_Attribute:
						caValue = ST_OnOff.ParseBool( attrValue.Value );
						break;
					case si_Attribute:
						// si is read as an unsigned integer; a negative or non-numeric value makes
						// uint.Parse throw.
						siValue = uint.Parse( attrValue.Value, CultureInfo.InvariantCulture );
						break;
					case bx_Attribute:
						bxValue = ST_OnOff.ParseBool( attrValue.Value );
						break;
					// This is the strict qualified form of xml:space: the XML namespace URI
					// followed by the local name space.
					case "http://www.w3.org/XML/1998/namespace/space":
						// Any value other than exactly "preserve" (for example "default") leaves
						// trimming on.
						preserveSpace = attrValue.Value == "preserve";
						break;
				}
			}

			// Read string value.
			value = partManager.XmlReadManager.CurrentElementValue;

			// Trim the string if preserve space not specified.
			if ( value != null && !preserveSpace )
			{
				// Remove whitespace characters from both ends of the string.
				value = value.Trim();
			}
		}

		/// <summary>
		/// Writes a cell formula; the formula text comes first among the parameters, and each
		/// optional attribute defaults to the value ReadFElement assumes when the attribute is
		/// missing.
		/// </summary>
		public static void WriteFElement( XmlPartManagerBase partManager, 
			string value, 
			ST_CellFormulaType tValue = ST_CellFormulaType.normal, 
			bool acaValue = false, 
			string refValue = null, 
			bool dt2DValue = false, 
			bool dtrValue = false, 
			bool del1Value = false, 
			bool del2Value = false, 
			string r1Value = null, 
			string r2Value = null, 
			bool caValue = false, 
			uint? siValue = null, 
			bool bxValue = false)
		{
			// Begin element.
			partManager.XmlWriteManager.WriteStartElement( f );

			// Write attribute t.
			string strAttr;
			// t is left out when it is normal, the value the reader falls back to, so it
			// round-trips without being written.
			if ( tValue != ST_CellFormulaType.normal )
			{
				strAttr = GetEnumAttributeString( tValue );
				partManager.XmlWriteManager.WriteAttribute( "t", strAttr );
			}

			// Write attribute aca.
			if ( acaValue )
			{
				// Each boolean flag is written only when true; false is the reader's default, so
				// leaving it out keeps the value.
				strAttr = ST_OnOff.ToString( acaValue );
				partManager.XmlWriteManager.WriteAttribute( aca_Attribute, strAttr );
			}

			// Write attribute ref.
			strAttr = refValue;
			// ref, r1 and r2 are passed to the writer unconditionally, even when null; what
			// happens to a null is decided by WriteAttribute.
			partManager.XmlWriteManager.WriteAttribute( ref_Attribute, strAttr );

			// Write attribute dt2D.
			if ( dt2DValue )
			{
				strAttr = ST_OnOff.ToString( dt2DValue );
				partManager.XmlWriteManager.WriteAttribute( dt2D_Attribute, strAttr );
			}

			// Write attribute dtr.
			if ( dtrValue )
			{
				strAttr = ST_OnOff.ToString( dtrValue );
				partManager.XmlWriteManager.WriteAttribute( dtr_Attribute, strAttr );
			}

			// Write attribute del1.
			if ( del1Value )
			{
				strAttr = ST_OnOff.ToString( del1Value );
				partManager.XmlWriteManager.WriteAttribute( del1_Attribute, strAttr );
			}

			// Write attribute del2.
			if ( del2Value )
			{
				strAttr = ST_OnOff.ToString( del2Value );
				partManager.XmlWriteManager.WriteAttribute( del2_Attribute, strAttr );
			}

			// Write attribute r1.
			strAttr = r1Value;
			partManager.XmlWriteManager.WriteAttribute( r1_Attribute, strAttr );

			// Write attribute r2.
			strAttr = r2Value;
			partManager.XmlWriteManager.WriteAttribute( r2_Attribute, strAttr );

			// Write attribute ca.
			if ( caValue )
			{
				strAttr = ST_OnOff.ToString( caValue );
				partManager.XmlWriteManager.WriteAttribute( ca_Attribute, strAttr );
			}

			// Write attribute si.
			if ( siValue.HasValue )
			{
				// si is written as an invariant-culture integer, so 7 becomes "7".
				strAttr = siValue.Value.ToString( CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( si_Attribute, strAttr );
			}

			// Write attribute bx.
			if ( bxValue )
			{
				strAttr = ST_OnOff.ToString( bxValue );
				partManager.XmlWriteManager.WriteAttribute( bx_Attribute, strAttr );
			}

			// Write string value.
			if ( value != null )
			{
				// Write space preserve attribute if necessary.
				if ( !string.IsNullOrEmpty( value ) &&
					( Char.IsWhiteSpace( value[ 0 ] ) ||
					Char.IsWhiteSpace( value[ value.Length - 1 ] ) ) )
				{
					// Marks text with a leading or trailing whitespace character: " A1+1" gets
					// xml:space="preserve" and reads back unchanged, while without it ReadFElement
					// would trim it to "A1+1". An empty string is written without the attribute,
					// and a null value writes no text.
					XmlNamespace.WriteSpacePreserveAttribute(partManager.XmlWriteManager );
				}

				// Write element value.
				partManager.XmlWriteManager.WriteValue( value );
			}
		} 
		#endregion // CT_CellFormulaElement

		#region fgColor
		/// <summary>
		/// Foreground color delegates to the shared CT_Color reader with the fgColor name.
		/// </summary>
		public static void ReadFgColorElement( XmlPartManagerBase partManager, out bool? autoValue, out uint? indexedValue, out ST_UnsignedIntHex? rgbValue, out uint? themeValue, out double tintValue )
		{
			ReadCT_ColorElement( partManager, fgColor, out autoValue, out indexedValue, out rgbValue, out themeValue, out tintValue );
		}

		/// <summary>
		/// All color parts are optional; omitting them passes nulls and a tint of 0 to the shared
		/// writer.
		/// </summary>
		public static void WriteFgColorElement( XmlPartManagerBase partManager, bool? autoValue = null, uint? indexedValue = null, ST_UnsignedIntHex? rgbValue = null, uint? themeValue = null, double tintValue = 0 )
		{
			WriteCT_ColorElement( partManager, fgColor, autoValue, indexedValue, rgbValue, themeValue, tintValue );
		}
		#endregion // fgColor

		#region CT_FileSharingElement
		/// <summary>
		/// Legacy fileSharing form that protects with a 16-bit reservation password hash stored as
		/// hex; the overload below reads the algorithm, hash, salt and spin-count form.
		/// </summary>
		public static void ReadFileSharingElement( XmlPartManagerBase partManager, out string userNameValue, out bool readOnlyRecommendedValue, out ushort reservationPasswordValue )
		{
			// Initialize optional attributes.
			readOnlyRecommendedValue = false;

			// Initialize required attributes.
			userNameValue = null;
			// userName and reservationPassword are required by the element, but if either is
			// missing it stays null or 0.
			reservationPasswordValue = 0;

			// Read attributes.
			foreach ( AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
				var attrName = attrValue.AttributeName.GetStrictQualifiedName( partManager.DocumentManager );

				switch ( attrName )
				{
					case readOnlyRecommended_Attribute:
						readOnlyRecommendedValue = ST_OnOff.ParseBool( attrValue.Value );
						break;
					case userName_Attribute:
						userNameValue = attrValue.Value;
						break;
					case reservationPassword_Attribute:
						// The password is parsed from its hexadecimal text into a ushort.
						reservationPasswordValue = ST_UnsignedShortHex.ParseUShort( attrValue.Value );
						break;
				}
			}
		}

		/// <summary>
		/// Writes the legacy form; reservationPassword is always written, so a value of 0 still
		/// goes out as a hex attribute.
		/// </summary>
		public static void WriteFileSharingElement( XmlPartManagerBase partManager, string userNameValue, bool readOnlyRecommendedValue = false, ushort reservationPasswordValue = 0 )
		{
			// Begin element.
			partManager.XmlWriteManager.WriteStartElement( fileSharing );

			// Write attribute readOnlyRecommended.
			string strAttr;
			if ( readOnlyRecommendedValue )
			{
				strAttr = ST_OnOff.ToString( readOnlyRecommendedValue );
				partManager.XmlWriteManager.WriteAttribute( readOnlyRecommended_Attribute, strAttr );
			}

			// Write attribute userName.
			strAttr = userNameValue;
			partManager.XmlWriteManager.WriteAttribute( userName_Attribute, strAttr );

			// Write attribute reservationPassword.
			strAttr = new ST_UnsignedShortHex( reservationPasswordValue ).ToString();
			// ST_UnsignedShortHex turns the ushort back into the hex text that ParseUShort reads.
			partManager.XmlWriteManager.WriteAttribute( reservationPassword_Attribute, strAttr );
		}

		/// <summary>
		/// Reads the hashed-password form of fileSharing; the byte arrays come from Base64 and
		/// every part is null when absent.
		/// </summary>
		public static void ReadFileSharingElement( XmlPartManagerBase partManager, 
			out string userNameValue, 
			out bool readOnlyRecommendedValue, 
			out string algorithmNameValue, 
			out byte[] hashValueValue, 
			out byte[] saltValueValue, 
			out uint? spinCountValue )
		{
			// Initialize optional attributes.
			readOnlyRecommendedValue = false;
	
			// Initialize required attributes.
			userNameValue = null;
	
			// Initialize other attributes.
			algorithmNameValue = null;
			hashValueValue = null;
			saltValueValue = null;
			spinCountValue = null;

			// Read attributes.
			foreach ( AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
				var attrName = attrValue.AttributeName.GetStrictQualifiedName( partManager.DocumentManager );

				switch ( attrName )
				{
					case readOnlyRecommended_Attribute:
						readOnlyRecommendedValue = ST_OnOff.ParseBool( attrValue.Value );
						break;
					case userName_Attribute:
						userNameValue = attrValue.Value;
						break;
					case algorithmName_Attribute:
						algorithmNameValue = attrValue.Value;
						break;
					case hashValue_Attribute:
						// Text that isn't valid Base64 makes Convert.FromBase64String throw a
						// FormatException.
						hashValueValue = Convert.FromBase64String( attrValue.Value );
						break;
					case saltValue_Attribute:
						saltValueValue = Convert.FromBase64String( attrValue.Value );
						break;
					case spinCount_Attribute:
						// spinCount is parsed as an unsigned integer, so a negative or non-numeric
						// value throws.
						spinCountValue = uint.Parse( attrValue.Value );
						break;
				}
			}
		}

		/// <summary>
		/// Writes the hashed-password form; hash, salt and spin count are each written only when
		/// given.
		/// </summary>
		public static void WriteFileSharingElement( XmlPartManagerBase partManager, 
			string userNameValue, 
			bool readOnlyRecommendedValue = false, 
			string algorithmNameValue = null, 
			byte[] hashValueValue = null, 
			byte[] saltValueValue = null, 
			uint? spinCountValue = null )
		{
			// Begin element.
			partManager.XmlWriteManager.WriteStartElement( fileSharing );

			// Write attribute readOnlyRecommended.
			string strAttr;
			if ( readOnlyRecommendedValue )
			{
				strAttr = ST_OnOff.ToString( readOnlyRecommendedValue );
				partManager.XmlWriteManager.WriteAttribute( readOnlyRecommended_Attribute, strAttr );
			}

			// Write attribute userName.
			strAttr = userNameValue;
			partManager.XmlWriteManager.WriteAttribute( userName_Attribute, strAttr );

			// Write attribute algorithmName.
			strAttr = algorithmNameValue;
			// algorithmName is passed through even when null, like userName.
			partManager.XmlWriteManager.WriteAttribute( algorithmName_Attribute, strAttr );

			// Write attribute hashValue.
			if ( hashValueValue != null )
			{
				// The arrays are written as Base64, the same encoding the reader decodes.
				strAttr = Convert.ToBase64String( hashValueValue );
				partManager.XmlWriteManager.WriteAttribute( hashValue_Attribute, strAttr );
			}

			// Write attribute saltValue.
			if ( saltValueValue != null )
			{
				strAttr = Convert.ToBase64String( saltValueValue );
				partManager.XmlWriteManager.WriteAttribute( saltValue_Attribute, strAttr );
			}

			// Write attribute spinCount.
			if ( spinCountValue.HasValue )
			{
				strAttr = spinCountValue.Value.ToString();
				partManager.XmlWriteManager.WriteAttribute( spinCount_Attribute, strAttr );
			}
		}
		#endregion // CT_FileSharingElement

		#region CT_FileVersionElement
		/// <summary>
		/// Reads the fileVersion strings as raw text without parsing; each absent attribute stays
		/// null.
		/// </summary>
		public static void ReadFileVersionElement( XmlPartManagerBase partManager, out string appNameValue, out string lastEditedValue, out string lowestEditedValue, out string rupBuildValue, out string codeNameValue )
		{
			// Initialize optional attributes.
			appNameValue = null;
			lastEditedValue = null;
			lowestEditedValue = null;
			rupBuildValue = null;
			codeNameValue = null;

			// Read attributes.
			foreach ( AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
				var attrName = attrValue.AttributeName.GetStrictQualifiedName( partManager.DocumentManager );

				switch ( attrName )
				{
					case appName_Attribute:
						appNameValue = attrValue.Value;
						break;
					case lastEdited_Attribute:
						lastEditedValue = attrValue.Value;
						break;
					case lowestEdited_Attribute:
						lowestEditedValue = attrValue.Value;
						break;
					case rupBuild_Attribute:
						rupBuildValue = attrValue.Value;
						break;
#pragma warning disable CS0618 // Type or member is obsolete
					case codeName_Attribute: // obsolete attribute group
						codeNameValue = attrValue.Value;
						break;
#pragma warning restore CS0618 // Type or member is obsolete
				}
			}
		}

		/// <summary>
		/// Every attribute is passed to the writer as given, including nulls.
		/// </summary>
		public static void WriteFileVersionElement( XmlPartManagerBase partManager, 
			string appNameValue = null, 
			string lastEditedValue = null, 
			string lowestEditedValue = null, 
			string rupBuildValue = null, 
			string codeNameValue = null )
		{
			// Begin element.
			partManager.XmlWriteManager.WriteStartElement( fileVersion );

			// Write attribute appName.
			string strAttr = appNameValue;
			partManager.XmlWriteManager.WriteAttribute( appName_Attribute, strAttr );

			// Write attribute lastEdited.
			strAttr = lastEditedValue;
			partManager.XmlWriteManager.WriteAttribute( lastEdited_Attribute, strAttr );

			// Write attribute lowestEdited.
			strAttr = lowestEditedValue;
			partManager.XmlWriteManager.WriteAttribute( lowestEdited_Attribute, strAttr );

			// Write attribute rupBuild.
			strAttr = rupBuildValue;
			partManager.XmlWriteManager.WriteAttribute( rupBuild_Attribute, strAttr );

			// Write attribute codeName.
#pragma warning disable CS0618 // Type or member is obsolete
			strAttr = codeNameValue;
			// The obsolete codeName is still written so that a value read from a file can be saved
			// back.
			partManager.XmlWriteManager.WriteAttribute( codeName_Attribute, strAttr ); // obsolete attribute group
#pragma warning restore CS0618 // Type or member is obsolete
		}
		#endregion // CT_FileVersionElement

		#region CT_FillElement
		/// <summary>
		/// fill has no attributes here; calls are kept only in DEBUG builds.
		/// </summary>
		[Conditional( "DEBUG" )]
		public static void ReadFillElement( XmlPartManagerBase partManager )
		{
		}

		/// <summary>
		/// Opens fill; its pattern or gradient child follows after this returns.
		/// </summary>
		public static void WriteFillElement( XmlPartManagerBase partManager )
		{
			// Begin element.
			partManager.XmlWriteManager.WriteStartElement( fill );
		}
		#endregion // CT_FillElement

		#region CT_FillsElement
		/// <summary>
		/// Reads the optional count of fill children.
		/// </summary>
		public static void ReadFillsElement( XmlPartManagerBase partManager, out uint? countValue )
		{
			// Read attributes.
			string strVal = partManager.GetOnlyAttributeValue( count_Attribute );
			// An absent count stays null rather than 0, so the writer can tell "not given" from
			// zero.
			countValue = strVal == null ? null : (uint?)uint.Parse( strVal, CultureInfo.InvariantCulture );
		}

		/// <summary>
		/// count is written only when it has a value, so a null read comes back out as no
		/// attribute.
		/// </summary>
		public static void WriteFillsElement( XmlPartManagerBase partManager, uint? countValue = null )
		{
			// Begin element.
			partManager.XmlWriteManager.WriteStartElement( fills );

			// Write attribute count.
			if ( countValue.HasValue )
			{
				string strAttr = countValue.Value.ToString( CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( count_Attribute, strAttr );
			}
		}
		#endregion // CT_FillsElement
		#region CT_FilterColumnElement
		/// <summary>
		/// Reads a filterColumn's column index and its button flags.
		/// </summary>
		public static void ReadFilterColumnElement( XmlPartManagerBase partManager, out uint colIdValue, out bool hiddenButtonValue, out bool showButtonValue )
		{
			// Initialize required attributes.
			colIdValue = 0;
			
			// Initialize attributes with default values.
			hiddenButtonValue = false;
			// showButton defaults to true, unlike the other flags, so a filterColumn without it
			// shows its button.
			showButtonValue = true;

			// Read attributes.
			foreach ( AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
				var attrName = attrValue.AttributeName.GetStrictQualifiedName( partManager.DocumentManager );

				switch ( attrName )
				{
					case colId_Attribute:
						// colId is required; if it is missing it stays 0, the first column.
						colIdValue = uint.Parse( attrValue.Value, CultureInfo.InvariantCulture );
						break;
					case hiddenButton_Attribute:
						hiddenButtonValue = ST_OnOff.ParseBool( attrValue.Value );
						break;
					case showButton_Attribute:
						showButtonValue = ST_OnOff.ParseBool( attrValue.Value );
						break;
				}
			}
		}

		/// <summary>
		/// colId is always written; the two flags are written only when they differ from the
		/// reader's defaults.
		/// </summary>
		public static void WriteFilterColumnElement( XmlPartManagerBase partManager, uint colIdValue, bool hiddenButtonValue = false, bool showButtonValue = true )
		{
			// Begin element.
			partManager.XmlWriteManager.WriteStartElement( filterColumn );

			// Write attribute colId.
			string strAttr = colIdValue.ToString( CultureInfo.InvariantCulture );
			partManager.XmlWriteManager.WriteAttribute( colId_Attribute, strAttr );

			// Write attribute hiddenButton.
			if ( hiddenButtonValue )
			{
				strAttr = ST_OnOff.ToString( hiddenButtonValue );
				partManager.XmlWriteManager.WriteAttribute( hiddenButton_Attribute, strAttr );
			}

			// Write attribute showButton.
			if ( !showButtonValue )
			{
				// showButton is written only when false, because leaving it out already reads back
				// as true.
				strAttr = ST_OnOff.ToString( showButtonValue );
				partManager.XmlWriteManager.WriteAttribute( showButton_Attribute, strAttr );
			}
		}

		/// <summary>
		/// Reads the text value a filter element matches; it stays null when val is absent.
		/// </summary>
		public static void ReadFilterElement( XmlPartManagerBase partManager, out string valValue )
		{
			valValue = partManager.GetOnlyAttributeValue( val_Attribute );
		}

		/// <summary>
		/// val is written as given, with no formatting.
		/// </summary>
		public static void WriteFilterElement( XmlPartManagerBase partManager, string valValue )
		{
			// Begin element.
			partManager.XmlWriteManager.WriteStartElement( filter );

			// Write attribute val.
			string strAttr = valValue;
			partManager.XmlWriteManager.WriteAttribute( val_Attribute, strAttr );
		}
		#endregion // CT_FilterColumnElement

		#region CT_FiltersElement
		/// <summary>
		/// Reads the filters container's blank flag and calendar type, which default to false and
		/// none.
		/// </summary>
		public static void ReadFiltersElement( XmlPartManagerBase partManager, out bool blankValue, out ST_CalendarType calendarTypeValue )
		{
			// Initialize optional attributes.
			blankValue = false;
			calendarTypeValue = ST_CalendarType.none;
			
			// Read attributes.
			foreach ( AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes )
			{
				var attrName = attrValue.AttributeName.GetStrictQualifiedName( partManager.DocumentManager );

				switch ( attrName )
				{
					case blank_Attribute:
						blankValue = ST_OnOff.ParseBool( attrValue.Value );
						break;
					case calendarType_Attribute:
						// The current value, none, is passed as the second argument of the enum
						// parse.
						calendarTypeValue = ParseAttributeEnumValue<ST_CalendarType>( attrValue.Value, calendarTypeValue );
						break;
				}
			}
		} 
		#endregion // CT_FiltersElement
	}
}
