using System.Diagnostics;
using System.Globalization;
#if !SILVERLIGHT
using System.Linq;
#endif

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
	#region SpreadsheetMLMain class

	/// <summary>
	/// A class defining the &lt;a href="http://purl.oclc.org/ooxml/schemaLibrary/spreadsheetml.xsd"&gt;http://purl.oclc.org/ooxml/spreadsheetml/main&lt;/a&gt; XML namespace and associated XML parsing logic.
	/// </summary>
	internal sealed partial class SpreadsheetMLMain : XmlNamespaceDefinitionBase
	{
		#region Method Ref Element Methods

		#region ReadTElement

		/// <summary>
		/// Reads &lt;t&gt; element's attributes and performs any actions necessary when reading the end tag for the element.
		/// </summary>
		/// <param name="partManager">The current <see cref="XmlPartManagerBase"/></param>
		/// <param name="value">Receives the string value of the element that still needs to be unescaped.</param>
		public static void ReadTElement( XmlPartManagerBase partManager, out string value )
		{
			value = ReadXmlStringElement( partManager, SpreadsheetMLMain.t, PreserveSpaceMode.None );
			value = UnescapeVString( value, false);
		}

		#endregion  // ReadTElement

		#region WriteTElement

		/// <summary>
		/// Writes the &lt;t&gt; element.
		/// </summary>
		/// <param name="partManager">The current <see cref="XmlPartManagerBase"/></param>
		/// <param name="value">Contains the escaped value.</param>
		public static void WriteTElement( XmlPartManagerBase partManager, string value )
		{
			value = EscapeVString( value );
			WriteXmlStringElement( partManager, SpreadsheetMLMain.t, 
				null, value, 
				null, PreserveSpaceMode.None );
		}

		#endregion  // WriteTElement

		#endregion  // Method Ref Element Methods

		#region Method Defined Element Methods

		#region ReadTextElement

		/// <summary>
		/// Reads &lt;text&gt; element's attributes and performs any actions necessary when reading its start tag.
		/// </summary>
		/// <param name="partManager">The current <see cref="XmlPartManagerBase"/></param>
		[Conditional("DEBUG")]
		public static void ReadTextElement( XmlPartManagerBase partManager )
		{
		}

		#endregion  // ReadTextElement

		#region WriteTextElement

		/// <summary>
		/// Writes the &lt;text&gt; element.
		/// </summary>
		/// <param name="partManager">The current <see cref="XmlPartManagerBase"/></param>
		public static void WriteTextElement( XmlPartManagerBase partManager )
		{
			partManager.XmlWriteManager.WriteStartElement( text );
		}

		#endregion  // WriteTextElement

		#endregion  // Method Defined Element Methods

		#region Simple Element Methods

		#region ReadTopElement

		/// <summary>
		/// Reads &lt;top&gt; element's attributes and performs any actions necessary when reading the end tag for the element.
		/// </summary>
		/// <param name="partManager">The current <see cref="XmlPartManagerBase"/></param>
		/// <param name="styleValue">Receives the style value of the element.</param>
		public static void ReadTopElement(XmlPartManagerBase partManager, out ST_BorderStyle styleValue)
		{
			ReadCT_BorderPrElement(partManager, top, out styleValue);
		}

		#endregion  // ReadTopElement

		#region WriteTopElement

		/// <summary>
		/// Writes the &lt;top&gt; element.
		/// </summary>
		/// <param name="partManager">The current <see cref="XmlPartManagerBase"/></param>
		/// <param name="styleValue">Defines the border type for the selected edge of the border.</param>
		public static void WriteTopElement(XmlPartManagerBase partManager, ST_BorderStyle styleValue = ST_BorderStyle.none)
		{
			WriteCT_BorderPrElement(partManager, top, styleValue);
		}
		#endregion  // WriteTopElement

		#region ReadTop10Element

		/// <summary>
		/// Reads &lt;top10&gt; element's attributes and performs any actions necessary when reading the end tag for the element.
		/// </summary>
		/// <param name="partManager">The current <see cref="XmlPartManagerBase"/></param>
		/// <param name="valValue">Receives the value of the val attribute.</param>
		/// <param name="topValue">Receives the value of the top attribute.</param>
		/// <param name="percentValue">Receives the value of the percent attribute.</param>
		/// <param name="filterValValue">Receives the value of the filterVal attribute.</param>
		public static void ReadTop10Element( XmlPartManagerBase partManager, out double valValue, out bool topValue, out bool percentValue, out double? filterValValue )
		{
			topValue = true;
			percentValue = false;
			valValue = default(double);
			filterValValue = null;

			foreach ( var attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				switch ( attribute.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case top_Attribute:
						topValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case percent_Attribute:
						percentValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case val_Attribute:
						valValue = double.Parse( attribute.Value, CultureInfo.InvariantCulture );
						break;
					case filterVal_Attribute:
						filterValValue = double.Parse( attribute.Value, CultureInfo.InvariantCulture );
						break;
					default:
						break;
				}
			}
		}

		#endregion  // ReadTop10Element

		#region WriteTop10Element

		/// <summary>
		/// Writes the &lt;top10&gt; element.
		/// </summary>
		/// <param name="partManager">The current <see cref="XmlPartManagerBase"/></param>
		/// <param name="valValue">Defines the number or percent of items to show</param>
		/// <param name="topValue">Defines whether we should show the top or bottom N items</param>
		/// <param name="percentValue">Defines whether we are showing a N percent or N items</param>
		/// <param name="filterValValue">Defines the value of the filter being applied (which may be greater the val attribute)</param>
		public static void WriteTop10Element( XmlPartManagerBase partManager, double valValue, bool topValue = true, bool percentValue = false, double? filterValValue = null )
		{
			partManager.XmlWriteManager.WriteStartElement( top10 );

			if ( topValue != true )
			{
				var attrValue = ST_OnOff.ToString( topValue );
				partManager.XmlWriteManager.WriteAttribute( top_Attribute, attrValue );
			}

			if ( percentValue == true )
			{
				var attrValue = ST_OnOff.ToString( percentValue );
				partManager.XmlWriteManager.WriteAttribute( percent_Attribute, attrValue );
			}

			{
				var attrValue = valValue.ToString( "R", CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( val_Attribute, attrValue );
			}

			if ( filterValValue != null )
			{
				var attrValue = ( (double)filterValValue ).ToString( "R", CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( filterVal_Attribute, attrValue );
			}
		}

		#endregion  // WriteTop10Element

		#region ReadTotalsRowFormulaElement

		/// <summary>
		/// Reads &lt;totalsRowFormula&gt; element's attributes and performs any actions necessary when reading the end tag for the element.
		/// </summary>
		/// <param name="partManager">The current <see cref="XmlPartManagerBase"/></param>
		/// <param name="value">Receives the value of the element which corresponds to an ST_Formula simple type.</param>
		/// <param name="arrayValue">Receives the value of the array attribute.</param>
		public static void ReadTotalsRowFormulaElement(XmlPartManagerBase partManager, out string value, out bool arrayValue)
		{
			ReadCT_TableFormulaElement(partManager, totalsRowFormula, out value, out arrayValue);
		}

		#endregion  // ReadTotalsRowFormulaElement

		#region WriteTotalsRowFormulaElement

		/// <summary>
		/// Writes the &lt;totalsRowFormula&gt; element.
		/// </summary>
		/// <param name="partManager">The current <see cref="XmlPartManagerBase"/></param>
		/// <param name="value">Specifies the value contained within the element.</param>
		/// <param name="arrayValue">Specifies whether the contained formula is an array formula or not.</param>
		public static void WriteTotalsRowFormulaElement(XmlPartManagerBase partManager, string value, bool arrayValue = false)
		{
			WriteCT_TableFormulaElement(partManager, totalsRowFormula, value, arrayValue);
		}

		#endregion  // WriteTotalsRowFormulaElement

		#region ReadUElement

		/// <summary>
		/// Reads &lt;u&gt; element's attributes and performs any actions necessary when reading the end tag for the element.
		/// </summary>
		/// <param name="partManager">The current <see cref="XmlPartManagerBase"/></param>
		/// <param name="valValue">Receives the value value of the element.</param>
		public static void ReadUElement( XmlPartManagerBase partManager, out ST_UnderlineValues valValue )
		{
			valValue = ST_UnderlineValues._single;
			var valAttr = partManager.GetOnlyAttributeValue( val_Attribute );

			if( valAttr != null )
				valValue = ParseAttributeEnumValue<ST_UnderlineValues>( valAttr, valValue );
		}

		#endregion  // ReadUElement

		#region WriteUElement

		/// <summary>
		/// Writes the &lt;u&gt; element.
		/// </summary>
		/// <param name="partManager">The current <see cref="XmlPartManagerBase"/></param>
		/// <param name="valValue">Specifies the underline style for text run. The possible values for this attribute are defined by the ST_UnderlineValues simple type.</param>
		public static void WriteUElement( XmlPartManagerBase partManager, ST_UnderlineValues valValue = ST_UnderlineValues._single )
		{
			partManager.XmlWriteManager.WriteStartElement( u );

			if ( valValue != default(ST_UnderlineValues) )
			{
				var valAttr = GetEnumAttributeString( valValue );
				partManager.XmlWriteManager.WriteAttribute( val_Attribute, valAttr );
			}
		}

		#endregion  // WriteUElement

		#region ReadVElement

		/// <summary>
		/// Reads &lt;v&gt; element's attributes and performs any actions necessary when reading the end tag for the element.
		/// </summary>
		/// <param name="partManager">The current <see cref="XmlPartManagerBase"/></param>
		/// <param name="value">Receives the raw value of the v element.</param>
		public static void ReadVElement( XmlPartManagerBase partManager, out string value )
		{
			value = ReadXmlStringElement( partManager, SpreadsheetMLMain.v, PreserveSpaceMode.None );
		}

		#endregion  // ReadVElement

		#region WriteVElement

		/// <summary>
		/// Writes the &lt;v&gt; element.
		/// </summary>
		/// <param name="partManager">The current <see cref="XmlPartManagerBase"/></param>
		/// <param name="value">Contains the value (isn't allowed to be null).</param>
		public static void WriteVElement( XmlPartManagerBase partManager, string value )
		{
			WriteXmlStringElement( partManager, SpreadsheetMLMain.v, 
				null, value, 
				null, PreserveSpaceMode.None );
		}

		#endregion  // WriteVElement

		#region WriteVElementFast

		/// <summary>
		/// Writes the &lt;v&gt; element.
		/// </summary>
		/// <param name="partManager">The current <see cref="XmlPartManagerBase"/></param>
		/// <param name="value">Contains the value (isn't allowed to be null).</param>
		/// <param name="preserveWhitespace">True when the escaped value has leading or trailing whitespace</param>
		public static void WriteVElementFast( XmlPartManagerBase partManager, string value, bool preserveWhitespace )
		{
			partManager.XmlWriteManager.WriteStartElementLocal( "v" );

			if ( preserveWhitespace )
				XmlNamespace.WriteSpacePreserveAttribute( partManager.XmlWriteManager );

			partManager.XmlWriteManager.WriteValue( value );
		}

		#endregion  // WriteVElementFast

		#region ReadVertAlignElement

		/// <summary>
		/// Reads &lt;vertAlign&gt; element's attributes and performs any actions necessary when reading the end tag for the element.
		/// </summary>
		/// <param name="partManager">The current <see cref="XmlPartManagerBase"/></param>
		/// <param name="valValue">Receives the value value of the element.</param>
		public static void ReadVertAlignElement( XmlPartManagerBase partManager, out ST_VerticalAlignRun valValue )
		{
			valValue = ST_VerticalAlignRun.baseline;
			var valAttr = partManager.GetOnlyAttributeValue( val_Attribute );

			if( valAttr != null )
				valValue = ParseAttributeEnumValue<ST_VerticalAlignRun>( valAttr, valValue );
		}

		#endregion  // ReadVertAlignElement

		#region WriteVertAlignElement

		/// <summary>
		/// Writes the &lt;vertAlign&gt; element.
		/// </summary>
		/// <param name="partManager">The current <see cref="XmlPartManagerBase"/></param>
		/// <param name="valValue">Specifies the vertical alignment for the text run. This attribute's possible values are defined by the ST_VerticalAlignRun simple type.</param>
		public static void WriteVertAlignElement( XmlPartManagerBase partManager, ST_VerticalAlignRun valValue )
		{
			partManager.XmlWriteManager.WriteStartElement( vertAlign );
			var valAttr = GetEnumAttributeString( valValue );
			partManager.XmlWriteManager.WriteAttribute( val_Attribute, valAttr );
		}

		#endregion  // WriteVertAlignElement

		#region ReadVerticalElement

		/// <summary>
		/// Reads &lt;vertical&gt; element's attributes and performs any actions necessary when reading the end tag for the element.
		/// </summary>
		/// <param name="partManager">The current <see cref="XmlPartManagerBase"/></param>
		/// <param name="styleValue">Receives the style value of the element.</param>
		public static void ReadVerticalElement(XmlPartManagerBase partManager, out ST_BorderStyle styleValue)
		{
			ReadCT_BorderPrElement(partManager, vertical, out styleValue);
		}

		#endregion  // ReadVerticalElement

		#region WriteVerticalElement

		/// <summary>
		/// Writes the &lt;vertical&gt; element.
		/// </summary>
		/// <param name="partManager">The current <see cref="XmlPartManagerBase"/></param>
		/// <param name="styleValue">Defines the border type for the selected edge of the border.</param>
		public static void WriteVerticalElement(XmlPartManagerBase partManager, ST_BorderStyle styleValue = ST_BorderStyle.none)
		{
			WriteCT_BorderPrElement(partManager, vertical, styleValue);
		}

		#endregion  // WriteVerticalElement

		#region ReadWorkbookElement

		/// <summary>
		/// Reads &lt;workbook&gt; element's attributes and performs any actions necessary when reading the end tag for the element.
		/// </summary>
		/// <param name="partManager">The current <see cref="XmlPartManagerBase"/></param>
		/// <param name="conformanceValue">Receives the conformance class of the WorkbookPart (its contained XML).</param>
		public static void ReadWorkbookElement(XmlPartManagerBase partManager, out ST_ConformanceClass conformanceValue)
		{
			conformanceValue = ST_ConformanceClass.transitional;
			var attrValue = partManager.GetOnlyAttributeValue( conformance_Attribute );
			if ( attrValue != null )
				conformanceValue = ParseAttributeEnumValue<ST_ConformanceClass>( attrValue, conformanceValue );
		}

		#endregion  // ReadWorkbookElement

		#region WriteWorkbookElement

		/// <summary>
		/// Writes the local &lt;workbook&gt; element and the namespace declarators for the http://schemas.openxmlformats.org/officeDocument/2006/relationships and http://purl.oclc.org/ooxml/spreadsheetml/main namespaces.
		/// </summary>
		/// <param name="partManager">The current <see cref="XmlPartManagerBase"/></param>
		/// <param name="conformanceValue">Designates the conformance class of the document.</param>
		public static void WriteWorkbookElement(XmlPartManagerBase partManager, ST_ConformanceClass conformanceValue = ST_ConformanceClass.transitional)
		{
			partManager.XmlWriteManager.WriteStartElement( workbook );

			partManager.XmlWriteManager.WriteNamespaceDeclaration(OfficeDocumentRelationships.Instance, false);
			partManager.XmlWriteManager.WriteNamespaceDeclaration(Instance, false);

			var conformanceValueAttr = GetEnumAttributeString( conformanceValue, default(ST_ConformanceClass), false );
			partManager.XmlWriteManager.WriteAttribute( conformance_Attribute, conformanceValueAttr );
		}

		#endregion  // WriteWorkbookElement

		#region ReadWorkbookPrElement

		/// <summary>
		/// Reads &lt;workbookPr&gt; element's attributes and performs any actions necessary when reading the end tag for the element.
		/// </summary>
		/// <param name="partManager">The current <see cref="XmlPartManagerBase"/></param>
		/// <param name="date1904Value">Receives the value of the date1904 attribute.</param>
		/// <param name="showObjectsValue">Receives the value of the showObjects attribute.</param>
		/// <param name="showBorderUnselectedTablesValue">Receives the value of the showBorderUnselectedTables attribute.</param>
		/// <param name="filterPrivacyValue">Receives the value of the filterPrivacy attribute.</param>
		/// <param name="promptedSolutionsValue">Receives the value of the promptedSolutions attribute.</param>
		/// <param name="showInkAnnotationValue">Receives the value of the showInkAnnotation attribute.</param>
		/// <param name="backupFileValue">Receives the value of the backupFile attribute.</param>
		/// <param name="saveExternalLinkValuesValue">Receives the value of the saveExternalLinkValues attribute.</param>
		/// <param name="updateLinksValue">Receives the value of the updateLinks attribute.</param>
		/// <param name="codeNameValue">Receives the value of the codeName attribute.</param>
		/// <param name="hidePivotFieldListValue">Receives the value of the hidePivotFieldList attribute.</param>
		/// <param name="showPivotChartFilterValue">Receives the value of the showPivotChartFilter attribute.</param>
		/// <param name="allowRefreshQueryValue">Receives the value of the allowRefreshQuery attribute.</param>
		/// <param name="publishItemsValue">Receives the value of the publishItems attribute.</param>
		/// <param name="checkCompatibilityValue">Receives the value of the checkCompatibility attribute.</param>
		/// <param name="autoCompressPicturesValue">Receives the value of the autoCompressPictures attribute.</param>
		/// <param name="refreshAllConnectionsValue">Receives the value of the refreshAllConnections attribute.</param>
		/// <param name="defaultThemeVersionValue">Receives the value of the defaultThemeVersion attribute.</param>
		/// <param name="dateCompatibilityValue">Receives the value of the dateCompatibility attribute.</param>
		public static void ReadWorkbookPrElement( XmlPartManagerBase partManager, out bool date1904Value, out ST_Objects showObjectsValue, out bool showBorderUnselectedTablesValue, out bool filterPrivacyValue, out bool promptedSolutionsValue, out bool showInkAnnotationValue, out bool backupFileValue, out bool saveExternalLinkValuesValue, out ST_UpdateLinks updateLinksValue, out string codeNameValue, out bool hidePivotFieldListValue, out bool showPivotChartFilterValue, out bool allowRefreshQueryValue, out bool publishItemsValue, out bool checkCompatibilityValue, out bool autoCompressPicturesValue, out bool refreshAllConnectionsValue, out uint? defaultThemeVersionValue, out bool dateCompatibilityValue )
		{
			date1904Value = default(bool);
			showObjectsValue = ST_Objects.all;
			showBorderUnselectedTablesValue = true;
			filterPrivacyValue = default(bool);
			promptedSolutionsValue = default(bool);
			showInkAnnotationValue = true;
			backupFileValue = default(bool);
			saveExternalLinkValuesValue = true;
			updateLinksValue = ST_UpdateLinks.userSet;
			codeNameValue = null;
			hidePivotFieldListValue = default(bool);
			showPivotChartFilterValue = default(bool);
			allowRefreshQueryValue = default(bool);
			publishItemsValue = default(bool);
			checkCompatibilityValue = default(bool);
			autoCompressPicturesValue = true;
			refreshAllConnectionsValue = default(bool);
			defaultThemeVersionValue = null;
			dateCompatibilityValue = true;

			foreach ( var attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				switch ( attribute.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case date1904_Attribute:
						date1904Value = ST_OnOff.ParseBool( attribute.Value );
						break;
					case showObjects_Attribute:
						showObjectsValue = ParseAttributeEnumValue<ST_Objects>( attribute.Value, showObjectsValue );
						break;
					case showBorderUnselectedTables_Attribute:
						showBorderUnselectedTablesValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case filterPrivacy_Attribute:
						filterPrivacyValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case promptedSolutions_Attribute:
						promptedSolutionsValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case showInkAnnotation_Attribute:
						showInkAnnotationValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case backupFile_Attribute:
						backupFileValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case saveExternalLinkValues_Attribute:
						saveExternalLinkValuesValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case updateLinks_Attribute:
						updateLinksValue = ParseAttributeEnumValue<ST_UpdateLinks>( attribute.Value, updateLinksValue );
						break;
					case codeName_Attribute:
						codeNameValue = attribute.Value;
						break;
					case hidePivotFieldList_Attribute:
						hidePivotFieldListValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case showPivotChartFilter_Attribute:
						showPivotChartFilterValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case allowRefreshQuery_Attribute:
						allowRefreshQueryValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case publishItems_Attribute:
						publishItemsValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case checkCompatibility_Attribute:
						checkCompatibilityValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case autoCompressPictures_Attribute:
						autoCompressPicturesValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case refreshAllConnections_Attribute:
						refreshAllConnectionsValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case defaultThemeVersion_Attribute:
						defaultThemeVersionValue = uint.Parse( attribute.Value, CultureInfo.InvariantCulture );
						break;
					case dateCompatibility_Attribute:
						dateCompatibilityValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					default:
						break;
				}
			}
		}

		#endregion  // ReadWorkbookPrElement

		#region WriteWorkbookPrElement

		/// <summary>
		/// Writes the &lt;workbookPr&gt; element.
		/// </summary>
		/// <param name="partManager">The current <see cref="XmlPartManagerBase"/></param>
		/// <param name="date1904Value">Specifies whether to use the 1904 date system when calculating date values. </param>
		/// <param name="showObjectsValue">Specifies how to show objects within the workbook. </param>
		/// <param name="showBorderUnselectedTablesValue">Specifies whether to show the border around tables that are not selected. </param>
		/// <param name="filterPrivacyValue">Specifies whether to filter private information. </param>
		/// <param name="promptedSolutionsValue">Specifies whether to prompt users to install solutions. </param>
		/// <param name="showInkAnnotationValue">Specifies whether to show ink annotations. </param>
		/// <param name="backupFileValue">Specifies whether a backup copy of the workbook will be created. </param>
		/// <param name="saveExternalLinkValuesValue">Specifies whether to save values of external data links within the workbook. </param>
		/// <param name="updateLinksValue">Specifies how to prompt and update links to external files. </param>
		/// <param name="codeNameValue">Specifies the code name of the workbook. </param>
		/// <param name="hidePivotFieldListValue">Specifies whether to hide the pivot field list and disable it from showing up again in the future. </param>
		/// <param name="showPivotChartFilterValue">Specifies whether to include the pivot table fields in the pivot chart when saving a file. </param>
		/// <param name="allowRefreshQueryValue">Specifies whether to allow refreshing query tables on load. </param>
		/// <param name="publishItemsValue">Specifies whether to publish list items to any linked SharePoint sites. </param>
		/// <param name="checkCompatibilityValue">Specifies whether to check compatibility when saving the workbook. </param>
		/// <param name="autoCompressPicturesValue">Specifies whether to automatically compress images. </param>
		/// <param name="refreshAllConnectionsValue">Specifies whether to refresh all connections when refreshing data. </param>
		/// <param name="defaultThemeVersionValue">Specifies the default theme version. </param>
		/// <param name="dateCompatibilityValue">Specifies whether to use compatibility mode when converting 2-digit years to 4-digit years. </param>
		public static void WriteWorkbookPrElement( XmlPartManagerBase partManager, bool date1904Value = default(bool), ST_Objects showObjectsValue = ST_Objects.all, bool showBorderUnselectedTablesValue = true, bool filterPrivacyValue = default(bool), bool promptedSolutionsValue = default(bool), bool showInkAnnotationValue = true, bool backupFileValue = default(bool), bool saveExternalLinkValuesValue = true, ST_UpdateLinks updateLinksValue = ST_UpdateLinks.userSet, string codeNameValue = null, bool hidePivotFieldListValue = default(bool), bool showPivotChartFilterValue = default(bool), bool allowRefreshQueryValue = default(bool), bool publishItemsValue = default(bool), bool checkCompatibilityValue = default(bool), bool autoCompressPicturesValue = true, bool refreshAllConnectionsValue = default(bool), uint? defaultThemeVersionValue = null, bool dateCompatibilityValue = true )
		{
			partManager.XmlWriteManager.WriteStartElement( workbookPr );

			if ( date1904Value != default(bool) )
			{
				var attrValue = ST_OnOff.ToString( date1904Value );
				partManager.XmlWriteManager.WriteAttribute( date1904_Attribute, attrValue );
			}

			if ( showObjectsValue != default(ST_Objects) )
			{
				var attrValue = GetEnumAttributeString( showObjectsValue );
				partManager.XmlWriteManager.WriteAttribute( showObjects_Attribute, attrValue );
			}

			if ( showBorderUnselectedTablesValue != true )
			{
				var attrValue = ST_OnOff.ToString( showBorderUnselectedTablesValue );
				partManager.XmlWriteManager.WriteAttribute( showBorderUnselectedTables_Attribute, attrValue );
			}

			if ( filterPrivacyValue != default(bool) )
			{
				var attrValue = ST_OnOff.ToString( filterPrivacyValue );
				partManager.XmlWriteManager.WriteAttribute( filterPrivacy_Attribute, attrValue );
			}

			if ( promptedSolutionsValue != default(bool) )
			{
				var attrValue = ST_OnOff.ToString( promptedSolutionsValue );
				partManager.XmlWriteManager.WriteAttribute( promptedSolutions_Attribute, attrValue );
			}

			if ( showInkAnnotationValue != true )
			{
				var attrValue = ST_OnOff.ToString( showInkAnnotationValue );
				partManager.XmlWriteManager.WriteAttribute( showInkAnnotation_Attribute, attrValue );
			}

			if ( backupFileValue != default(bool) )
			{
				var attrValue = ST_OnOff.ToString( backupFileValue );
				partManager.XmlWriteManager.WriteAttribute( backupFile_Attribute, attrValue );
			}

			if ( saveExternalLinkValuesValue != true )
			{
				var attrValue = ST_OnOff.ToString( saveExternalLinkValuesValue );
				partManager.XmlWriteManager.WriteAttribute( saveExternalLinkValues_Attribute, attrValue );
			}

			if ( updateLinksValue != default(ST_UpdateLinks) )
			{
				var attrValue = GetEnumAttributeString( updateLinksValue );
				partManager.XmlWriteManager.WriteAttribute( updateLinks_Attribute, attrValue );
			}

			if ( codeNameValue != null )
			{
				var attrValue = codeNameValue;
				partManager.XmlWriteManager.WriteAttribute( codeName_Attribute, attrValue );
			}

			if ( hidePivotFieldListValue != default(bool) )
			{
				var attrValue = ST_OnOff.ToString( hidePivotFieldListValue );
				partManager.XmlWriteManager.WriteAttribute( hidePivotFieldList_Attribute, attrValue );
			}

			if ( showPivotChartFilterValue != default(bool) )
			{
				var attrValue = ST_OnOff.ToString( showPivotChartFilterValue );
				partManager.XmlWriteManager.WriteAttribute( showPivotChartFilter_Attribute, attrValue );
			}

			if ( allowRefreshQueryValue != default(bool) )
			{
				var attrValue = ST_OnOff.ToString( allowRefreshQueryValue );
				partManager.XmlWriteManager.WriteAttribute( allowRefreshQuery_Attribute, attrValue );
			}

			if ( publishItemsValue != default(bool) )
			{
				var attrValue = ST_OnOff.ToString( publishItemsValue );
				partManager.XmlWriteManager.WriteAttribute( publishItems_Attribute, attrValue );
			}

			if ( checkCompatibilityValue != default(bool) )
			{
				var attrValue = ST_OnOff.ToString( checkCompatibilityValue );
				partManager.XmlWriteManager.WriteAttribute( checkCompatibility_Attribute, attrValue );
			}

			if ( autoCompressPicturesValue != true )
			{
				var attrValue = ST_OnOff.ToString( autoCompressPicturesValue );
				partManager.XmlWriteManager.WriteAttribute( autoCompressPictures_Attribute, attrValue );
			}

			if ( refreshAllConnectionsValue != default(bool) )
			{
				var attrValue = ST_OnOff.ToString( refreshAllConnectionsValue );
				partManager.XmlWriteManager.WriteAttribute( refreshAllConnections_Attribute, attrValue );
			}

			if ( defaultThemeVersionValue != null )
			{
				var attrValue = ( (uint)defaultThemeVersionValue ).ToString( CultureInfo.InvariantCulture );
				partManager.XmlWriteManager.WriteAttribute( defaultThemeVersion_Attribute, attrValue );
			}

			if ( dateCompatibilityValue != true )
			{
				var attrValue = ST_OnOff.ToString( dateCompatibilityValue );
				partManager.XmlWriteManager.WriteAttribute( dateCompatibility_Attribute, attrValue );
			}
		}

		#endregion  // WriteWorkbookPrElement

		#region ReadWorkbookProtectionElement

		/// <summary>
		/// Reads &lt;workbookProtection&gt; element's attributes and performs any actions necessary when reading the end tag for the element.
		/// </summary>
		/// <param name="partManager">The current <see cref="XmlPartManagerBase"/></param>
		/// <param name="lockStructureValue">Receives the value of the lockStructure attribute.</param>
		/// <param name="lockWindowsValue">Receives the value of the lockWindows attribute.</param>
		/// <param name="lockRevisionValue">Receives the value of the lockRevision attribute.</param>
		/// <param name="workbookPasswordValue">Receives the value of the workbookPassword attribute.</param>
		/// <param name="revisionsPasswordValue">Receives the value of the revisionsPassword attribute.</param>
		public static void ReadWorkbookProtectionElement( XmlPartManagerBase partManager, out bool lockStructureValue, out bool lockWindowsValue, out bool lockRevisionValue, out ushort? workbookPasswordValue, out ushort? revisionsPasswordValue )
		{
			lockStructureValue = default(bool);
			lockWindowsValue = default(bool);
			lockRevisionValue = default(bool);
			workbookPasswordValue = null;
			revisionsPasswordValue = null;

			foreach ( var attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				switch ( attribute.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case lockStructure_Attribute:
						lockStructureValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case lockWindows_Attribute:
						lockWindowsValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case lockRevision_Attribute:
						lockRevisionValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case workbookPassword_Attribute:
						workbookPasswordValue = ST_UnsignedShortHex.ParseUShort( attribute.Value );
						break;
					case revisionsPassword_Attribute:
						revisionsPasswordValue = ST_UnsignedShortHex.ParseUShort( attribute.Value );
						break;
					default:
						break;
				}
			}
		}

		#endregion  // ReadWorkbookProtectionElement

		#region WriteWorkbookProtectionElement

		/// <summary>
		/// Writes the &lt;workbookProtection&gt; element.
		/// </summary>
		/// <param name="partManager">The current <see cref="XmlPartManagerBase"/></param>
		/// <param name="lockStructureValue">Specifies whether to lock the structure of a workbook. Locking the structure of a workbook will prevent users from inserting, moving, deleting, hiding, and renaming worksheets.</param>
		/// <param name="lockWindowsValue">Specifies whether to lock the window positions of the workbook.</param>
		/// <param name="lockRevisionValue">Specifies whether to lock revisions within the workbook.</param>
		/// <param name="workbookPasswordValue">Specifies the password hash from an xsd:unsignedShort hexadecimal string containing the password hash for the structure of the workbook.</param>
		/// <param name="revisionsPasswordValue">Specifies the password hash from an xsd:unsignedShort hexadecimal string containing the password hash for the revisions of the workbook.</param>
		public static void WriteWorkbookProtectionElement( XmlPartManagerBase partManager, bool lockStructureValue = default(bool), bool lockWindowsValue = default(bool), bool lockRevisionValue = default(bool), ushort? workbookPasswordValue = null, ushort? revisionsPasswordValue = null )
		{
			partManager.XmlWriteManager.WriteStartElement( workbookProtection );

			if ( lockStructureValue != default(bool) )
			{
				var attrValue = ST_OnOff.ToString( lockStructureValue );
				partManager.XmlWriteManager.WriteAttribute( lockStructure_Attribute, attrValue );
			}

			if ( lockWindowsValue != default(bool) )
			{
				var attrValue = ST_OnOff.ToString( lockWindowsValue );
				partManager.XmlWriteManager.WriteAttribute( lockWindows_Attribute, attrValue );
			}

			if ( lockRevisionValue != default(bool) )
			{
				var attrValue = ST_OnOff.ToString( lockRevisionValue );
				partManager.XmlWriteManager.WriteAttribute( lockRevision_Attribute, attrValue );
			}

			if ( revisionsPasswordValue != null )
			{
				var attrValue = new ST_UnsignedShortHex( (ushort)revisionsPasswordValue ).ToString();
				partManager.XmlWriteManager.WriteAttribute( revisionsPassword_Attribute, attrValue );
			}

			if ( workbookPasswordValue != null )
			{
				var attrValue = new ST_UnsignedShortHex( (ushort)workbookPasswordValue ).ToString();
				partManager.XmlWriteManager.WriteAttribute( workbookPassword_Attribute, attrValue );
			}
		}

		#endregion  // WriteWorkbookProtectionElement

		#region ReadWorkbookProtectionElement

		/// <summary>
		/// Reads &lt;workbookProtection&gt; element's attributes and performs any actions necessary when reading the end tag for the element.
		/// </summary>
		/// <param name="partManager">The current <see cref="XmlPartManagerBase"/></param>
		/// <param name="lockStructureValue">Receives the value of the lockStructure attribute.</param>
		/// <param name="lockWindowsValue">Receives the value of the lockWindows attribute.</param>
		/// <param name="lockRevisionValue">Receives the value of the lockRevision attribute.</param>
		/// <param name="revisionsAlgorithmNameValue">Receives the value of the revisionsAlgorithmName attribute.</param>
		/// <param name="revisionsHashValueValue">Receives the value of the revisionsHashValue attribute.</param>
		/// <param name="revisionsSaltValueValue">Receives the value of the revisionsSaltValue attribute.</param>
		/// <param name="revisionsSpinCountValue">Receives the value of the revisionsSpinCount attribute.</param>
		/// <param name="workbookAlgorithmNameValue">Receives the value of the workbookAlgorithmName attribute.</param>
		/// <param name="workbookHashValueValue">Receives the value of the workbookHashValue attribute.</param>
		/// <param name="workbookSaltValueValue">Receives the value of the workbookSaltValue attribute.</param>
		/// <param name="workbookSpinCountValue">Receives the value of the workbookSpinCount attribute.</param>
		public static void ReadWorkbookProtectionElement( XmlPartManagerBase partManager, out bool lockStructureValue, out bool lockWindowsValue, out bool lockRevisionValue, out string revisionsAlgorithmNameValue, out string revisionsHashValueValue, out string revisionsSaltValueValue, out uint? revisionsSpinCountValue, out string workbookAlgorithmNameValue, out string workbookHashValueValue, out string workbookSaltValueValue, out uint? workbookSpinCountValue )
		{
			lockStructureValue = default(bool);
			lockWindowsValue = default(bool);
			lockRevisionValue = default(bool);
			revisionsAlgorithmNameValue = null;
			revisionsHashValueValue = null;
			revisionsSaltValueValue = null;
			revisionsSpinCountValue = null;
			workbookAlgorithmNameValue = null;
			workbookHashValueValue = null;
			workbookSaltValueValue = null;
			workbookSpinCountValue = null;

			foreach ( var attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				switch ( attribute.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case lockStructure_Attribute:
						lockStructureValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case lockWindows_Attribute:
						lockWindowsValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case lockRevision_Attribute:
						lockRevisionValue = ST_OnOff.ParseBool( attribute.Value );
						break;
					case revisionsAlgorithmName_Attribute:
						revisionsAlgorithmNameValue = attribute.Value;
						break;
					case revisionsHashValue_Attribute:
						revisionsHashValueValue = attribute.Value;
						break;
					case revisionsSaltValue_Attribute:
						revisionsSaltValueValue = attribute.Value;
						break;
					case revisionsSpinCount_Attribute:
						revisionsSpinCountValue = uint.Parse( attribute.Value, CultureInfo.InvariantCulture );
						break;
					case workbookAlgorithmName_Attribute:
						workbookAlgorithmNameValue = attribute.Value;
						break;
					case workbookHashValue_Attribute:
						workbookHashValueValue = attribute.Value;
						break;
					case workbookSaltValue_Attribute:
						workbookSaltValueValue = attribute.Value;
						break;
					case workbookSpinCount_Attribute:
						workbookSpinCountValue = uint.Parse( attribute.Value, CultureInfo.InvariantCulture );
						break;
					default:
						break;
				}
			}
		}

		#endregion  // ReadWorkbookProtectionElement

		#endregion  // Simple Element Methods
	}

	#endregion  // SpreadsheetMLMain class
}
