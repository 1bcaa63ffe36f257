/*
 * Reads and writes the attributes of the SpreadsheetML elements for tab color, table, table
 * columns, table parts and table styles, as static helpers in a partial class. Each Read method
 * first sets every out value to a default, then walks the current element's attributes from the
 * part manager's read manager, matching each strict qualified name and parsing its text. Each
 * Write method opens its element through the write manager and writes only attributes, leaving the
 * element open for the caller's child content and closing. Writers skip an attribute whose value
 * equals the default its reader assigns when that attribute is absent, so a write followed by a
 * read gives back the same values. Numbers are formatted and parsed with the invariant culture in
 * both directions.
 */
#region Using directives
using Infragistics.Documents.OfficeOpenXml.Core;
using System.IO.Packaging;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

#endregion // Using directives

namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
	internal sealed partial class SpreadsheetMLMain : XmlNamespaceDefinitionBase
	{
		#region WriteTabColorElement

		/// <summary>
		/// Writes the tab color through the shared CT_Color writer, passing the tabColor element
		/// name and every color value unchanged, so tab colors follow the same attribute rules as
		/// other color elements. The tint is the only non-nullable color value and is always passed
		/// on.
		/// </summary>
		public static void WriteTabColorElement( XmlPartManagerBase partManager, bool? autoValue, uint? indexedValue, ST_UnsignedIntHex? rgbValue, uint? themeValue, double tintValue )
		{
			WriteCT_ColorElement( partManager, tabColor, autoValue, indexedValue, rgbValue, themeValue, tintValue );
		}

		#endregion // WriteTabColorElement		

		#region ReadTableColumnElement

		/// <summary>
		/// Reads a tableColumn element's attributes into out values. An attribute that is absent
		/// leaves the default assigned first: id 0, totals function none, and null for every string
		/// and optional number.
		/// </summary>
		public static void ReadTableColumnElement( XmlPartManagerBase partManager, out uint idValue, out string uniqueNameValue, out string nameValue, out ST_TotalsRowFunction totalsRowFunctionValue, out string totalsRowLabelValue, out uint? queryTableFieldIdValue, out uint? headerRowDxfIdValue, out uint? dataDxfIdValue, out uint? totalsRowDxfIdValue, out string headerRowCellStyleValue, out string dataCellStyleValue, out string totalsRowCellStyleValue )
		{
			// Every out value must be assigned before the loop, because the loop sets only the
			// values whose attributes actually appear.
			idValue = 0;
			uniqueNameValue = null;
			nameValue = null;
			totalsRowFunctionValue = ST_TotalsRowFunction.none;
			totalsRowLabelValue = null;
			queryTableFieldIdValue = null;
			headerRowDxfIdValue = null;
			dataDxfIdValue = null;
			totalsRowDxfIdValue = null;
			headerRowCellStyleValue = null;
			dataCellStyleValue = null;
			totalsRowCellStyleValue = null;


			// The switch has no default branch, so an attribute with an unknown name is ignored.
			// If the same name appears twice, the later value overwrites the earlier one.
			foreach ( AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				switch ( attribute.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case id_Attribute:
						// uint.Parse throws on non-numeric text and on values outside 0 to
						// 4294967295. "-1" or "4294967296" therefore ends the read with an
						// exception instead of falling back to a default.
						idValue = uint.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case uniqueName_Attribute:
						uniqueNameValue = attribute.Value;
						break;
					case name_Attribute:
						nameValue = attribute.Value;
						break;
					case totalsRowFunction_Attribute:
						// The second argument repeats the default none. That is also the value the
						// writer treats as a reason to omit the attribute.
						totalsRowFunctionValue = ParseAttributeEnumValue<ST_TotalsRowFunction>( attribute.Value, ST_TotalsRowFunction.none );
						break;
					case totalsRowLabel_Attribute:
						totalsRowLabelValue = attribute.Value;
						break;
					case queryTableFieldId_Attribute:
						// Any parsed number, including 0, turns the nullable from null into a
						// value. Absence and an explicit zero stay distinguishable.
						queryTableFieldIdValue = uint.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case headerRowDxfId_Attribute:
						headerRowDxfIdValue = uint.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case dataDxfId_Attribute:
						dataDxfIdValue = uint.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case totalsRowDxfId_Attribute:
						totalsRowDxfIdValue = uint.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case headerRowCellStyle_Attribute:
						headerRowCellStyleValue = attribute.Value;
						break;
					case dataCellStyle_Attribute:
						dataCellStyleValue = attribute.Value;
						break;
					case totalsRowCellStyle_Attribute:
						totalsRowCellStyleValue = attribute.Value;
						break;
				}
			}
		}

		#endregion // ReadTableColumnElement

		#region WriteTableColumnElement

		/// <summary>
		/// Opens a tableColumn element and writes its attributes. The optional parameter defaults
		/// match the values ReadTableColumnElement assigns when attributes are missing.
		/// </summary>
		public static void WriteTableColumnElement( XmlPartManagerBase partManager, uint idValue, string uniqueNameValue = null, string nameValue = null, ST_TotalsRowFunction totalsRowFunctionValue = ST_TotalsRowFunction.none, string totalsRowLabelValue = null, uint? queryTableFieldIdValue = null, uint? headerRowDxfIdValue = null, uint? dataDxfIdValue = null, uint? totalsRowDxfIdValue = null, string headerRowCellStyleValue = null, string dataCellStyleValue = null, string totalsRowCellStyleValue = null )
		{
			partManager.XmlWriteManager.WriteStartElement( tableColumn, null );

			// The id is always written with the invariant culture, so 12 becomes "12" whatever the
			// thread's number format is.
			string strValue = idValue.ToString( System.Globalization.CultureInfo.InvariantCulture );
			partManager.XmlWriteManager.WriteAttribute( id_Attribute, strValue );

			// String attributes are passed to WriteAttribute without a null check, unlike the
			// nullable numbers below. Whether a null string emits anything is up to
			// WriteAttribute.
			strValue = uniqueNameValue;
			partManager.XmlWriteManager.WriteAttribute( uniqueName_Attribute, strValue );

			strValue = nameValue;
			partManager.XmlWriteManager.WriteAttribute( name_Attribute, strValue );

			// none is the reader's default, so it is skipped. A reader of this output gets none
			// back whether or not the attribute was written.
			if ( totalsRowFunctionValue != ST_TotalsRowFunction.none )
			{
				strValue = GetEnumAttributeString<ST_TotalsRowFunction>( totalsRowFunctionValue );
				partManager.XmlWriteManager.WriteAttribute( totalsRowFunction_Attribute, strValue );
			}

			strValue = totalsRowLabelValue;
			partManager.XmlWriteManager.WriteAttribute( totalsRowLabel_Attribute, strValue );

			// Each nullable id is written only when it has a value. A null is therefore stored as
			// an absent attribute and reads back as null.
			if ( queryTableFieldIdValue != null )
			{
				strValue = queryTableFieldIdValue.Value.ToString( System.Globalization.CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( queryTableFieldId_Attribute, strValue );
			}

			if ( headerRowDxfIdValue != null )
			{
				strValue = headerRowDxfIdValue.Value.ToString( System.Globalization.CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( headerRowDxfId_Attribute, strValue );
			}

			if ( dataDxfIdValue != null )
			{
				strValue = dataDxfIdValue.Value.ToString( System.Globalization.CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( dataDxfId_Attribute, strValue );
			}

			if ( totalsRowDxfIdValue != null )
			{
				strValue = totalsRowDxfIdValue.Value.ToString( System.Globalization.CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( totalsRowDxfId_Attribute, strValue );
			}

			strValue = headerRowCellStyleValue;
			partManager.XmlWriteManager.WriteAttribute( headerRowCellStyle_Attribute, strValue );

			strValue = dataCellStyleValue;
			partManager.XmlWriteManager.WriteAttribute( dataCellStyle_Attribute, strValue );

			strValue = totalsRowCellStyleValue;
			partManager.XmlWriteManager.WriteAttribute( totalsRowCellStyle_Attribute, strValue );


		}

		#endregion // WriteTableColumnElement

		#region ReadTableColumnsElement

		/// <summary>
		/// Reads only the count attribute of tableColumns. If the attribute is missing the result
		/// is null; otherwise the text goes through uint.Parse and throws if it is not a valid
		/// unsigned number.
		/// </summary>
		public static void ReadTableColumnsElement( XmlPartManagerBase partManager, out uint? countValue )
		{
			string value = partManager.GetOnlyAttributeValue( count_Attribute );

			if ( value == null )
				countValue = null;
			else
				countValue = uint.Parse( value, System.Globalization.CultureInfo.InvariantCulture );
		}

		#endregion // ReadTableColumnsElement

		#region WriteTableColumnsElement

		/// <summary>
		/// Opens tableColumns and writes count only when it is given. The caller writes the
		/// tableColumn children, and nothing here checks count against how many of them follow.
		/// </summary>
		public static void WriteTableColumnsElement( XmlPartManagerBase partManager, uint? countValue = null )
		{
			partManager.XmlWriteManager.WriteStartElement( tableColumns, null );

			if ( countValue != null )
			{
				// With a count of 3 this writes the text "3". Zero is written as "0" rather than
				// skipped, because only null is left out.
				string strValue = countValue.Value.ToString( System.Globalization.CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( count_Attribute, strValue );
			}
		}

		#endregion // WriteTableColumnsElement

		#region ReadTableElement

		/// <summary>
		/// Reads a table element. The starting values match the writer's optional parameters:
		/// worksheet type, one header row, zero totals rows, totalsRowShown true, false for the
		/// other flags, and null for everything optional. An element carrying only id, name,
		/// displayName and ref therefore reads back with exactly those defaults.
		/// </summary>
		public static void ReadTableElement( XmlPartManagerBase partManager, out uint idValue, out string nameValue, out string displayNameValue, out string commentValue, out string refValue, out ST_TableType tableTypeValue, out uint headerRowCountValue, out bool insertRowValue, out bool insertRowShiftValue, out uint totalsRowCountValue, out bool totalsRowShownValue, out bool publishedValue, out uint? headerRowDxfIdValue, out uint? dataDxfIdValue, out uint? totalsRowDxfIdValue, out uint? headerRowBorderDxfIdValue, out uint? tableBorderDxfIdValue, out uint? totalsRowBorderDxfIdValue, out string headerRowCellStyleValue, out string dataCellStyleValue, out string totalsRowCellStyleValue, out uint? connectionIdValue )
		{
			idValue = 0;
			nameValue = null;
			displayNameValue = null;
			commentValue = null;
			refValue = null;
			// These defaults must stay in step with WriteTableElement's omission checks. If one
			// changes without the other, values that were skipped on write would read back
			// differently.
			tableTypeValue = ST_TableType.worksheet;
			headerRowCountValue = 1;
			insertRowValue = false;
			insertRowShiftValue = false;
			totalsRowCountValue = 0;
			// totalsRowShown is the only flag here that starts as true. Only an explicit off value
			// in the document turns it false.
			totalsRowShownValue = true;
			publishedValue = false;
			headerRowDxfIdValue = null;
			dataDxfIdValue = null;
			totalsRowDxfIdValue = null;
			headerRowBorderDxfIdValue = null;
			tableBorderDxfIdValue = null;
			totalsRowBorderDxfIdValue = null;
			headerRowCellStyleValue = null;
			dataCellStyleValue = null;
			totalsRowCellStyleValue = null;
			connectionIdValue = null;


			foreach ( AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				switch ( attribute.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case id_Attribute:
						idValue = uint.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case name_Attribute:
						nameValue = attribute.Value;
						break;
					case displayName_Attribute:
						displayNameValue = attribute.Value;
						break;
					case comment_Attribute:
						commentValue = attribute.Value;
						break;
					case ref_Attribute:
						refValue = attribute.Value;
						break;
					case tableType_Attribute:
						// The fallback given here matches the starting value, so the same value
						// results whether the attribute is missing or handed to
						// ParseAttributeEnumValue.
						tableTypeValue = ParseAttributeEnumValue<ST_TableType>( attribute.Value, ST_TableType.worksheet );
						break;
					case headerRowCount_Attribute:
						// An explicit headerRowCount of 0 is kept as 0. The default 1 applies only
						// when the attribute is missing.
						headerRowCountValue = uint.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case insertRow_Attribute:
						// On/off attributes are converted by ST_OnOff.ParseBool, the counterpart
						// of the ST_OnOff.ToString calls the writer uses.
						insertRowValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case insertRowShift_Attribute:
						insertRowShiftValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case totalsRowCount_Attribute:
						totalsRowCountValue = uint.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case totalsRowShown_Attribute:
						totalsRowShownValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case published_Attribute:
						publishedValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case headerRowDxfId_Attribute:
						headerRowDxfIdValue = uint.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case dataDxfId_Attribute:
						dataDxfIdValue = uint.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case totalsRowDxfId_Attribute:
						totalsRowDxfIdValue = uint.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case headerRowBorderDxfId_Attribute:
						headerRowBorderDxfIdValue = uint.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case tableBorderDxfId_Attribute:
						tableBorderDxfIdValue = uint.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case totalsRowBorderDxfId_Attribute:
						totalsRowBorderDxfIdValue = uint.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case headerRowCellStyle_Attribute:
						headerRowCellStyleValue = attribute.Value;
						break;
					case dataCellStyle_Attribute:
						dataCellStyleValue = attribute.Value;
						break;
					case totalsRowCellStyle_Attribute:
						totalsRowCellStyleValue = attribute.Value;
						break;
					case connectionId_Attribute:
						connectionIdValue = uint.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
				}
			}
		}

		#endregion // ReadTableElement

		#region WriteTableElement

		/// <summary>
		/// Opens a table element and writes its attributes in a fixed order. id, name, displayName,
		/// comment and ref are passed every time, while the remaining attributes are skipped when
		/// they equal the defaults ReadTableElement assigns.
		/// </summary>
		public static void WriteTableElement( XmlPartManagerBase partManager, uint idValue, string nameValue, string displayNameValue, string commentValue, string refValue, ST_TableType tableTypeValue = ST_TableType.worksheet, uint headerRowCountValue = 1, bool insertRowValue = false, bool insertRowShiftValue = false, uint totalsRowCountValue = 0, bool totalsRowShownValue = true, bool publishedValue = false, uint? headerRowDxfIdValue = null, uint? dataDxfIdValue = null, uint? totalsRowDxfIdValue = null, uint? headerRowBorderDxfIdValue = null, uint? tableBorderDxfIdValue = null, uint? totalsRowBorderDxfIdValue = null, string headerRowCellStyleValue = null, string dataCellStyleValue = null, string totalsRowCellStyleValue = null, uint? connectionIdValue = null )
		{
			partManager.XmlWriteManager.WriteStartElement( table, null );

			string strValue = idValue.ToString( System.Globalization.CultureInfo.InvariantCulture );
			partManager.XmlWriteManager.WriteAttribute( id_Attribute, strValue );

			strValue = nameValue;
			partManager.XmlWriteManager.WriteAttribute( name_Attribute, strValue );

			strValue = displayNameValue;
			partManager.XmlWriteManager.WriteAttribute( displayName_Attribute, strValue );

			strValue = commentValue;
			partManager.XmlWriteManager.WriteAttribute( comment_Attribute, strValue );

			strValue = refValue;
			partManager.XmlWriteManager.WriteAttribute( ref_Attribute, strValue );

			// worksheet is the reader's default type, so only other table types produce the
			// attribute.
			if ( tableTypeValue != ST_TableType.worksheet )
			{
				strValue = GetEnumAttributeString<ST_TableType>( tableTypeValue );
				partManager.XmlWriteManager.WriteAttribute( tableType_Attribute, strValue );
			}

			// With headerRowCount 1, nothing is written and the value reads back as 1. With 0, "0"
			// is written so the reader does not fall back to 1.
			if ( headerRowCountValue != 1 )
			{
				strValue = headerRowCountValue.ToString( System.Globalization.CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( headerRowCount_Attribute, strValue );
			}

			// insertRow, insertRowShift and published default to false, so each is written only
			// when true.
			if ( insertRowValue )
			{
				strValue = ST_OnOff.ToString( insertRowValue );
				partManager.XmlWriteManager.WriteAttribute( insertRow_Attribute, strValue );
			}

			if ( insertRowShiftValue )
			{
				strValue = ST_OnOff.ToString( insertRowShiftValue );
				partManager.XmlWriteManager.WriteAttribute( insertRowShift_Attribute, strValue );
			}

			// A totals row count of 0 is the reader's default and is omitted. A count of 1 is
			// written as "1".
			if ( totalsRowCountValue != 0 )
			{
				strValue = totalsRowCountValue.ToString( System.Globalization.CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( totalsRowCount_Attribute, strValue );
			}

			// totalsRowShown defaults to true, so only false is written; true is implied when the
			// attribute is absent.
			if ( totalsRowShownValue == false)
			{
				strValue = ST_OnOff.ToString( totalsRowShownValue );
				partManager.XmlWriteManager.WriteAttribute( totalsRowShown_Attribute, strValue );
			}

			if ( publishedValue )
			{
				strValue = ST_OnOff.ToString( publishedValue );
				partManager.XmlWriteManager.WriteAttribute( published_Attribute, strValue );
			}

			// The six format ids follow the same rule as in the column writer: each is written
			// only when non-null and always in the same order.
			if ( headerRowDxfIdValue != null )
			{
				strValue = headerRowDxfIdValue.Value.ToString( System.Globalization.CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( headerRowDxfId_Attribute, strValue );
			}

			if ( dataDxfIdValue != null )
			{
				strValue = dataDxfIdValue.Value.ToString( System.Globalization.CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( dataDxfId_Attribute, strValue );
			}

			if ( totalsRowDxfIdValue != null )
			{
				strValue = totalsRowDxfIdValue.Value.ToString( System.Globalization.CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( totalsRowDxfId_Attribute, strValue );
			}

			if ( headerRowBorderDxfIdValue != null )
			{
				strValue = headerRowBorderDxfIdValue.Value.ToString( System.Globalization.CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( headerRowBorderDxfId_Attribute, strValue );
			}

			if ( tableBorderDxfIdValue != null )
			{
				strValue = tableBorderDxfIdValue.Value.ToString( System.Globalization.CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( tableBorderDxfId_Attribute, strValue );
			}

			if ( totalsRowBorderDxfIdValue != null )
			{
				strValue = totalsRowBorderDxfIdValue.Value.ToString( System.Globalization.CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( totalsRowBorderDxfId_Attribute, strValue );
			}

			// As in the column writer, the three cell style names go to WriteAttribute unguarded,
			// including null.
			strValue = headerRowCellStyleValue;
			partManager.XmlWriteManager.WriteAttribute( headerRowCellStyle_Attribute, strValue );

			strValue = dataCellStyleValue;
			partManager.XmlWriteManager.WriteAttribute( dataCellStyle_Attribute, strValue );

			strValue = totalsRowCellStyleValue;
			partManager.XmlWriteManager.WriteAttribute( totalsRowCellStyle_Attribute, strValue );

			// connectionId is written last, after the cell style names, and only when it is set.
			if ( connectionIdValue != null )
			{
				strValue = connectionIdValue.Value.ToString( System.Globalization.CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( connectionId_Attribute, strValue );
			}
		}

		#endregion // WriteTableElement

		#region ReadTablePartElement

		/// <summary>
		/// Reads a tablePart's relationship id as a string, looking it up by its full
		/// namespace-qualified attribute name instead of a named constant. As the count readers'
		/// null checks show, a missing attribute comes back as null; the text is not parsed or
		/// checked.
		/// </summary>
		public static void ReadTablePartElement( XmlPartManagerBase partManager, out string idValue )
		{
			idValue = partManager.GetOnlyAttributeValue( "http://purl.oclc.org/ooxml/officeDocument/relationships/id" );
		}

		#endregion // ReadTablePartElement

		#region WriteTablePartElement

		/// <summary>
		/// Opens a tablePart and writes its relationship id under the same qualified name the
		/// reader looks up. The id is not validated, and a null id is passed on as it is.
		/// </summary>
		public static void WriteTablePartElement( XmlPartManagerBase partManager, string idValue = null )
		{
			partManager.XmlWriteManager.WriteStartElement( tablePart, null );

			string strValue = idValue;
			partManager.XmlWriteManager.WriteAttribute( "http://purl.oclc.org/ooxml/officeDocument/relationships/id", strValue );
		}

		#endregion // WriteTablePartElement

		#region ReadTablePartsElement

		/// <summary>
		/// Works the same way as ReadTableColumnsElement but for tableParts: null when count is
		/// missing, otherwise uint.Parse, which throws on bad text.
		/// </summary>
		public static void ReadTablePartsElement( XmlPartManagerBase partManager, out uint? countValue )
		{
			string value = partManager.GetOnlyAttributeValue( count_Attribute );

			if ( value == null )
				countValue = null;
			else
				countValue = uint.Parse( value, System.Globalization.CultureInfo.InvariantCulture );
		}

		#endregion // ReadTablePartsElement

		#region WriteTablePartsElement

		/// <summary>
		/// Opens tableParts and writes count only when it has a value. The tablePart children and
		/// the closing of the element are left to the caller.
		/// </summary>
		public static void WriteTablePartsElement( XmlPartManagerBase partManager, uint? countValue = null )
		{
			partManager.XmlWriteManager.WriteStartElement( tableParts, null );

			if ( countValue != null )
			{
				string strValue = countValue.Value.ToString( System.Globalization.CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( count_Attribute, strValue );
			}
		}

		#endregion // WriteTablePartsElement

		#region ReadTableStyleElement

		/// <summary>
		/// Reads a tableStyle element. pivot and table both start as true, so a style that carries
		/// neither attribute reads back with both true, and count stays null unless it is present.
		/// </summary>
		public static void ReadTableStyleElement( XmlPartManagerBase partManager, out string nameValue, out bool pivotValue, out bool tableValue, out uint? countValue )
		{
			nameValue = null;
			pivotValue = true;
			tableValue = true;
			countValue = null;


			foreach ( AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				switch ( attribute.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case name_Attribute:
						nameValue = attribute.Value;
						break;
					case pivot_Attribute:
						// Only an explicit off value turns pivot or table false; anything
						// ParseBool accepts as on keeps them true.
						pivotValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case table_Attribute:
						tableValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case count_Attribute:
						countValue = uint.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
				}
			}
		}

		#endregion // ReadTableStyleElement

		#region WriteTableStyleElement

		/// <summary>
		/// Opens tableStyle. name is always passed, pivot and table are written only when false to
		/// match the reader's true defaults, and count is written only when set.
		/// </summary>
		public static void WriteTableStyleElement( XmlPartManagerBase partManager, string nameValue, bool pivotValue = true, bool tableValue = true, uint? countValue = null )
		{
			partManager.XmlWriteManager.WriteStartElement( tableStyle, null );

			string strValue = nameValue;
			partManager.XmlWriteManager.WriteAttribute( name_Attribute, strValue );

			if ( pivotValue == false )
			{
				strValue = ST_OnOff.ToString( pivotValue );
				partManager.XmlWriteManager.WriteAttribute( pivot_Attribute, strValue );
			}

			if ( tableValue == false )
			{
				strValue = ST_OnOff.ToString( tableValue );
				partManager.XmlWriteManager.WriteAttribute( table_Attribute, strValue );
			}

			if ( countValue != null )
			{
				strValue = countValue.Value.ToString( System.Globalization.CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( count_Attribute, strValue );
			}
		}

		#endregion // WriteTableStyleElement

		#region ReadTableStyleElementElement

		/// <summary>
		/// Reads a tableStyleElement. When attributes are missing, type defaults to wholeTable,
		/// size to 1 and dxfId to null. A size of 0 parsed from text is kept, not replaced by 1.
		/// </summary>
		public static void ReadTableStyleElementElement( XmlPartManagerBase partManager, out ST_TableStyleType typeValue, out uint sizeValue, out uint? dxfIdValue )
		{
			typeValue = ST_TableStyleType.wholeTable;
			sizeValue = 1;
			dxfIdValue = null;

			foreach ( AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				switch ( attribute.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case type_Attribute:
						// The fallback wholeTable matches the starting value, so the method gives
						// the same result for a missing type attribute and for one passed to
						// ParseAttributeEnumValue.
						typeValue = ParseAttributeEnumValue<ST_TableStyleType>( attribute.Value, ST_TableStyleType.wholeTable );
						break;
					case size_Attribute:
						sizeValue = uint.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case dxfId_Attribute:
						dxfIdValue = uint.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
				}
			}
		}

		#endregion // ReadTableStyleElementElement

		#region WriteTableStyleElementElement

		/// <summary>
		/// Opens a tableStyleElement. Unlike the other enum attributes here, type is always
		/// written, even when it equals the reader's wholeTable default.
		/// </summary>
		public static void WriteTableStyleElementElement( XmlPartManagerBase partManager, ST_TableStyleType typeValue, uint sizeValue = 1, uint? dxfIdValue = null )
		{
			partManager.XmlWriteManager.WriteStartElement( tableStyleElement, null );

			string strValue = GetEnumAttributeString<ST_TableStyleType>( typeValue );
			partManager.XmlWriteManager.WriteAttribute( type_Attribute, strValue );

			// size is omitted at 1, the reader's default. A size of 2 is written as "2" and reads
			// back as 2.
			if ( sizeValue != 1 )
			{
				strValue = sizeValue.ToString( System.Globalization.CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( size_Attribute, strValue );
			}

			if ( dxfIdValue != null )
			{
				strValue = dxfIdValue.Value.ToString( System.Globalization.CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( dxfId_Attribute, strValue );
			}
		}

		#endregion // WriteTableStyleElementElement

		#region ReadTableStyleInfoElement

		/// <summary>
		/// Reads tableStyleInfo into nullable flags, so a missing attribute stays null and remains
		/// distinct from an explicit false. Callers can tell "not stated" apart from "off".
		/// </summary>
		public static void ReadTableStyleInfoElement( XmlPartManagerBase partManager, out string nameValue, out bool? showFirstColumnValue, out bool? showLastColumnValue, out bool? showRowStripesValue, out bool? showColumnStripesValue )
		{
			nameValue = null;
			showFirstColumnValue = null;
			showLastColumnValue = null;
			showRowStripesValue = null;
			showColumnStripesValue = null;


			foreach ( AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				switch ( attribute.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case name_Attribute:
						nameValue = attribute.Value;
						break;
					case showFirstColumn_Attribute:
						showFirstColumnValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case showLastColumn_Attribute:
						showLastColumnValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case showRowStripes_Attribute:
						showRowStripesValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case showColumnStripes_Attribute:
						showColumnStripesValue = ST_OnOff.ParseBool( attribute.Value );
						break;
				}
			}
		}

		#endregion // ReadTableStyleInfoElement

		#region WriteTableStyleInfoElement

		/// <summary>
		/// Opens tableStyleInfo. Each flag is written only when it has a value, so null, false and
		/// true are stored as absent, explicit off and explicit on, and read back the same way.
		/// </summary>
		public static void WriteTableStyleInfoElement( XmlPartManagerBase partManager, string nameValue, bool? showFirstColumnValue, bool? showLastColumnValue, bool? showRowStripesValue, bool? showColumnStripesValue )
		{
			partManager.XmlWriteManager.WriteStartElement( tableStyleInfo, null );

			string strValue = nameValue;
			partManager.XmlWriteManager.WriteAttribute( name_Attribute, strValue );

			if ( showFirstColumnValue != null )
			{
				strValue = ST_OnOff.ToString( showFirstColumnValue.Value );
				partManager.XmlWriteManager.WriteAttribute( showFirstColumn_Attribute, strValue );
			}

			if ( showLastColumnValue != null )
			{
				strValue = ST_OnOff.ToString( showLastColumnValue.Value );
				partManager.XmlWriteManager.WriteAttribute( showLastColumn_Attribute, strValue );
			}

			if ( showRowStripesValue != null )
			{
				strValue = ST_OnOff.ToString( showRowStripesValue.Value );
				partManager.XmlWriteManager.WriteAttribute( showRowStripes_Attribute, strValue );
			}

			if ( showColumnStripesValue != null )
			{
				strValue = ST_OnOff.ToString( showColumnStripesValue.Value );
				partManager.XmlWriteManager.WriteAttribute( showColumnStripes_Attribute, strValue );
			}
		}

		#endregion // WriteTableStyleInfoElement

		#region ReadTableStylesElement

		/// <summary>
		/// Reads tableStyles. All three values start as null, so an element with no attributes
		/// yields no count and no default style names.
		/// </summary>
		public static void ReadTableStylesElement( XmlPartManagerBase partManager, out uint? countValue, out string defaultTableStyleValue, out string defaultPivotStyleValue )
		{
			countValue = null;
			defaultTableStyleValue = null;
			defaultPivotStyleValue = null;


			foreach ( AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				switch ( attribute.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case count_Attribute:
						// count is parsed in the invariant culture and throws on text that is not
						// an unsigned number, like every other numeric attribute here.
						countValue = uint.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case defaultTableStyle_Attribute:
						defaultTableStyleValue = attribute.Value;
						break;
					case defaultPivotStyle_Attribute:
						defaultPivotStyleValue = attribute.Value;
						break;
				}
			}
		}

		#endregion // ReadTableStylesElement

		#region WriteTableStylesElement

		/// <summary>
		/// Opens tableStyles. count is written only when it has a value, but the two default style
		/// names are passed to WriteAttribute as they are.
		/// </summary>
		public static void WriteTableStylesElement( XmlPartManagerBase partManager, uint? countValue = null, string defaultTableStyleValue = null, string defaultPivotStyleValue = null )
		{
			partManager.XmlWriteManager.WriteStartElement( tableStyles, null );

			// strValue is declared without a value here because count may be skipped; both later
			// paths assign it before it is used.
			string strValue;

			if ( countValue != null )
			{
				strValue = countValue.Value.ToString( System.Globalization.CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( count_Attribute, strValue );
			}

			strValue = defaultTableStyleValue;
			partManager.XmlWriteManager.WriteAttribute( defaultTableStyle_Attribute, strValue );

			strValue = defaultPivotStyleValue;
			partManager.XmlWriteManager.WriteAttribute( defaultPivotStyle_Attribute, strValue );
		}

		#endregion // WriteTableStylesElement

	}
}
