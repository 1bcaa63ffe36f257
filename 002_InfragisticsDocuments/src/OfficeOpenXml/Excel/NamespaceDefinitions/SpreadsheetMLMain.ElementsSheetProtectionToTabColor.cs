/*
 * Reads and writes a run of SpreadsheetML elements, from sheetProtection through tabColor, as
 * static helpers that work through a part manager's XmlReadManager or XmlWriteManager. The
 * attribute-rich readers seed their out parameters with defaults, then walk the current element's
 * attributes by strict qualified name and overwrite only those present. The matching writers open
 * the element and emit most attributes only when they differ from those same defaults, so an
 * omitted attribute reads back as the default. Only the private sortCondition writer calls
 * WriteEndElement here; the other direct writers open an element, add attributes and return, and
 * several pairs hand off to shared CT_ helpers.
 */
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System.Diagnostics;
namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
	internal sealed partial class SpreadsheetMLMain : XmlNamespaceDefinitionBase
	{
		#region sheetProtection

		/// <summary>
		/// Writes sheetProtection with the algorithm, hash and salt attributes first, then the
		/// permission flags. Flags that default to true (formatCells, insertRows, sort and the
		/// rest) are written only when false, while sheet, objects, scenarios and the two select
		/// flags are written only when true, so a call with only default flags adds no flag
		/// attributes at all. The element is left open.
		/// </summary>
		public static void WriteSheetProtectionElement(XmlPartManagerBase partManager,
			string algorithmNameValue = null, string hashValueValue = null, string saltValueValue = null, uint? spinCountValue = null, bool sheetValue = false, bool objectsValue = false, bool scenariosValue = false, bool formatCellsValue = true, bool formatColumnsValue = true, bool formatRowsValue = true, bool insertColumnsValue = true, bool insertRowsValue = true, bool insertHyperlinksValue = true, bool deleteColumnsValue = true, bool deleteRowsValue = true, bool selectLockedCellsValue = false, bool sortValue = true, bool autoFilterValue = true, bool pivotTablesValue = true, bool selectUnlockedCellsValue = false)
		{
			partManager.XmlWriteManager.WriteStartElement(SpreadsheetMLMain.sheetProtection);

			partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.algorithmName_Attribute, algorithmNameValue);
			partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.hashValue_Attribute, hashValueValue);
			partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.saltValue_Attribute, saltValueValue);
			// spinCount is nullable so that absence can be told apart from zero; when present it
			// is formatted with the invariant culture, e.g. 100000 becomes "100000" with no group
			// separators.
			if (spinCountValue.HasValue)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.spinCount_Attribute, spinCountValue.Value.ToString(CultureInfo.InvariantCulture));

			// Write the elements/Attributes
			if (sheetValue)
			{
				// objects and scenarios are checked only inside this branch, so they reach the XML
				// only when sheet is also true; objectsValue = true with sheetValue = false writes
				// nothing for either.
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.sheet_Attribute, ST_OnOff.ToString(sheetValue));

				if (objectsValue)
					partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.objects_Attribute, ST_OnOff.ToString(objectsValue));

				if (scenariosValue)
					partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.scenarios_Attribute, ST_OnOff.ToString(scenariosValue));
			}

			// From here each flag is written relative to its default of true: passing
			// formatCellsValue = false writes formatCells with the off value, while passing true
			// writes nothing.
			if (formatCellsValue == false)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.formatCells_Attribute, ST_OnOff.ToString(formatCellsValue));

			if (formatColumnsValue == false)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.formatColumns_Attribute, ST_OnOff.ToString(formatColumnsValue));

			if (formatRowsValue == false)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.formatRows_Attribute, ST_OnOff.ToString(formatRowsValue));

			if (insertColumnsValue == false)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.insertColumns_Attribute, ST_OnOff.ToString(insertColumnsValue));

			if (insertRowsValue == false)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.insertRows_Attribute, ST_OnOff.ToString(insertRowsValue));

			if (insertHyperlinksValue == false)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.insertHyperlinks_Attribute, ST_OnOff.ToString(insertHyperlinksValue));

			if (deleteColumnsValue == false)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.deleteColumns_Attribute, ST_OnOff.ToString(deleteColumnsValue));

			if (deleteRowsValue == false)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.deleteRows_Attribute, ST_OnOff.ToString(deleteRowsValue));

			// selectLockedCells defaults to false, unlike the flags around it, so it is written
			// only when true.
			if (selectLockedCellsValue)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.selectLockedCells_Attribute, ST_OnOff.ToString(selectLockedCellsValue));

			if (sortValue == false)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.sort_Attribute, ST_OnOff.ToString(sortValue));

			if (autoFilterValue == false)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.autoFilter_Attribute, ST_OnOff.ToString(autoFilterValue));

			if (pivotTablesValue == false)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.pivotTables_Attribute, ST_OnOff.ToString(pivotTablesValue));

			if (selectUnlockedCellsValue)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.selectUnlockedCells_Attribute, ST_OnOff.ToString(selectUnlockedCellsValue));
		}

		#endregion // sheetProtection

		#region sheets

		[Conditional("DEBUG")] // Allows the compiler to ignore all calls to this method. Equivalent to #if DEBUG
		public static void ReadSheetsElement(XmlPartManagerBase partManager)
		{
		}

		/// <summary>
		/// Opens sheets with no attributes and leaves it open.
		/// </summary>
		public static void WriteSheetsElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(SpreadsheetMLMain.sheets);
		}

		#endregion // sheets

		#region sheetView

		/// <summary>
		/// Reads sheetView attributes into out parameters. Every out value starts at the default
		/// that WriteSheetViewElement leaves out, so an attribute missing from the XML yields that
		/// default; for example a sheetView carrying only workbookViewId returns showGridLines =
		/// true and colorId = 64.
		/// </summary>
		public static
		void ReadSheetViewElement(XmlPartManagerBase partManager, 
			out uint workbookViewIdValue, 
			out bool windowProtectionValue, 
			out bool showFormulasValue, 
			out bool showGridLinesValue, 
			out bool showRowColHeadersValue, 
			out bool showZerosValue, 
			out bool rightToLeftValue, 
			out bool tabSelectedValue, 
			out bool showRulerValue, 
			out bool showOutlineSymbolsValue, 
			out bool defaultGridColorValue, 
			out bool showWhiteSpaceValue, 
			out ST_SheetViewType viewValue, 
			out string topLeftCellValue, 
			out uint colorIdValue, 
			out uint zoomScaleValue, 
			out uint zoomScaleNormalValue, 
			out uint zoomScaleSheetLayoutViewValue, 
			out uint zoomScalePageLayoutViewValue)
		{
			// Initialize the out paramaters
			windowProtectionValue = false;
			showFormulasValue = false;
			showGridLinesValue = true;
			showRowColHeadersValue = true;
			showZerosValue = true;
			rightToLeftValue = false;
			tabSelectedValue = false;
			showRulerValue = true;
			showOutlineSymbolsValue = true;
			defaultGridColorValue = true;
			showWhiteSpaceValue = true;
			viewValue = ST_SheetViewType.normal;
			topLeftCellValue = null;
			colorIdValue = 64;
			// zoomScale starts from defaultIterateCountValue, the same field WriteSheetViewElement
			// compares against before writing zoomScale, so an omitted zoomScale reads back as
			// that value.
			zoomScaleValue = defaultIterateCountValue;
			zoomScaleNormalValue = 0;
			zoomScaleSheetLayoutViewValue = 0;
			zoomScalePageLayoutViewValue = 0;
			// workbookViewId is set to 0 only to satisfy definite assignment;
			// WriteSheetViewElement writes it on every call.
			workbookViewIdValue = 0;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				// Attribute names are reduced to their strict qualified form through the document
				// manager before matching, so the case labels compare against this class's
				// constant names.
				string attributeName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				string attributeValue = attribute.Value;
				switch (attributeName)
				{
					case SpreadsheetMLMain.windowProtection_Attribute:
						windowProtectionValue = ST_OnOff.ParseBool(attributeValue);
						break;
					case SpreadsheetMLMain.showFormulas_Attribute:
						showFormulasValue = ST_OnOff.ParseBool(attributeValue);
						break;
					case SpreadsheetMLMain.showGridLines_Attribute:
						showGridLinesValue = ST_OnOff.ParseBool(attributeValue);
						break;
					case SpreadsheetMLMain.showRowColHeaders_Attribute:
						showRowColHeadersValue = ST_OnOff.ParseBool(attributeValue);
						break;
					case SpreadsheetMLMain.showZeros_Attribute:
						showZerosValue = ST_OnOff.ParseBool(attributeValue);
						break;
					case SpreadsheetMLMain.rightToLeft_Attribute:
						rightToLeftValue = ST_OnOff.ParseBool(attributeValue);
						break;
					case SpreadsheetMLMain.tabSelected_Attribute:
						tabSelectedValue = ST_OnOff.ParseBool(attributeValue);
						break;
					case SpreadsheetMLMain.showRuler_Attribute:
						showRulerValue = ST_OnOff.ParseBool(attributeValue);
						break;
					case SpreadsheetMLMain.showOutlineSymbols_Attribute:
						showOutlineSymbolsValue = ST_OnOff.ParseBool(attributeValue);
						break;
					case SpreadsheetMLMain.defaultGridColor_Attribute:
						defaultGridColorValue = ST_OnOff.ParseBool(attributeValue);
						break;
					case SpreadsheetMLMain.showWhiteSpace_Attribute:
						showWhiteSpaceValue = ST_OnOff.ParseBool(attributeValue);
						break;
					case SpreadsheetMLMain.view_Attribute:
						viewValue = ParseAttributeEnumValue<ST_SheetViewType>(attributeValue, ST_SheetViewType.normal);
						break;
					case SpreadsheetMLMain.topLeftCell_Attribute:
						topLeftCellValue = attributeValue;
						break;
					case SpreadsheetMLMain.colorId_Attribute:
						// uint.Parse with the invariant culture throws FormatException or
						// OverflowException for text such as "abc" or "5000000000", so a malformed
						// number ends the read instead of keeping the default.
						colorIdValue = uint.Parse(attributeValue, CultureInfo.InvariantCulture);
						break;
					case SpreadsheetMLMain.zoomScale_Attribute:
						zoomScaleValue = uint.Parse(attributeValue, CultureInfo.InvariantCulture);
						break;
					case SpreadsheetMLMain.zoomScaleNormal_Attribute:
						zoomScaleNormalValue = uint.Parse(attributeValue, CultureInfo.InvariantCulture);
						break;
					case SpreadsheetMLMain.zoomScaleSheetLayoutView_Attribute:
						zoomScaleSheetLayoutViewValue = uint.Parse(attributeValue, CultureInfo.InvariantCulture);
						break;
					case SpreadsheetMLMain.zoomScalePageLayoutView_Attribute:
						zoomScalePageLayoutViewValue = uint.Parse(attributeValue, CultureInfo.InvariantCulture);
						break;
					case SpreadsheetMLMain.workbookViewId_Attribute:
						workbookViewIdValue = uint.Parse(attributeValue, CultureInfo.InvariantCulture);
						break;

					// Unknown attributes only trip a debug assertion; Debug.Assert is compiled out
					// of release builds, so there they are skipped and the loop goes on.
					default:
						Debug.Assert(false, "Unknown attribute '" + attributeName + "'");
						break;
				}
			}
		}

		/// <summary>
		/// Writes sheetView, emitting each attribute only when it differs from the default seeded
		/// by ReadSheetViewElement, with workbookViewId as the only required argument. For example,
		/// a right-to-left sheet with grid lines hidden and all else default gets rightToLeft,
		/// showGridLines and workbookViewId among its attributes.
		/// </summary>
		public static void WriteSheetViewElement(XmlPartManagerBase partManager,
			uint workbookViewIdValue, bool windowProtectionValue = false, bool showFormulasValue = false, bool showGridLinesValue = true, bool showRowColHeadersValue = true, bool showZerosValue = true, bool rightToLeftValue = false, bool tabSelectedValue = false, bool showRulerValue = true, bool showOutlineSymbolsValue = true, bool defaultGridColorValue = true, bool showWhiteSpaceValue = true, ST_SheetViewType viewValue = ST_SheetViewType.normal, string topLeftCellValue = null, uint colorIdValue = 64, uint zoomScaleValue = 100, uint zoomScaleNormalValue = 0, uint zoomScaleSheetLayoutViewValue = 0, uint zoomScalePageLayoutViewValue = 0)
		{
			partManager.XmlWriteManager.WriteStartElement(SpreadsheetMLMain.sheetView);

			if (windowProtectionValue == true)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.windowProtection_Attribute, ST_OnOff.ToString(windowProtectionValue));

			if (showFormulasValue == true)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.showFormulas_Attribute, ST_OnOff.ToString(showFormulasValue));

			if (showGridLinesValue == false)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.showGridLines_Attribute, ST_OnOff.ToString(showGridLinesValue));

			if (showRowColHeadersValue == false)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.showRowColHeaders_Attribute, ST_OnOff.ToString(showRowColHeadersValue));

			if (showZerosValue == false)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.showZeros_Attribute, ST_OnOff.ToString(showZerosValue));

			if (rightToLeftValue == true)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.rightToLeft_Attribute, ST_OnOff.ToString(rightToLeftValue));

			if (tabSelectedValue == true)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.tabSelected_Attribute, ST_OnOff.ToString(tabSelectedValue));

			if (showRulerValue == false)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.showRuler_Attribute, ST_OnOff.ToString(showRulerValue));

			if (showOutlineSymbolsValue == false)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.showOutlineSymbols_Attribute, ST_OnOff.ToString(showOutlineSymbolsValue));

			if (defaultGridColorValue == false)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.defaultGridColor_Attribute, ST_OnOff.ToString(defaultGridColorValue));

			if (showWhiteSpaceValue == false)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.showWhiteSpace_Attribute, ST_OnOff.ToString(showWhiteSpaceValue));

			// view goes through GetEnumAttributeString only when it is not normal, the value the
			// reader starts from.
			if (viewValue != ST_SheetViewType.normal)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.view_Attribute, GetEnumAttributeString<ST_SheetViewType>(viewValue));

			// topLeftCell has no default check; the value, null included, goes straight to
			// WriteAttribute.
			partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.topLeftCell_Attribute, topLeftCellValue);

			if (colorIdValue != 64)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.colorId_Attribute, colorIdValue.ToString(CultureInfo.InvariantCulture));

			// Compared against defaultIterateCountValue rather than a literal, matching the
			// reader's starting zoomScale so an omitted value comes back unchanged.
			if (zoomScaleValue != defaultIterateCountValue)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.zoomScale_Attribute, zoomScaleValue.ToString(CultureInfo.InvariantCulture));

			if (zoomScaleNormalValue != 0)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.zoomScaleNormal_Attribute, zoomScaleNormalValue.ToString(CultureInfo.InvariantCulture));

			if (zoomScaleSheetLayoutViewValue != 0)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.zoomScaleSheetLayoutView_Attribute, zoomScaleSheetLayoutViewValue.ToString(CultureInfo.InvariantCulture));

			if (zoomScalePageLayoutViewValue != 0)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.zoomScalePageLayoutView_Attribute, zoomScalePageLayoutViewValue.ToString(CultureInfo.InvariantCulture));

			// The workbook view id is a required attribute
			partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.workbookViewId_Attribute, workbookViewIdValue.ToString(CultureInfo.InvariantCulture));
		}

		#endregion // sheetView

		#region sheetViews

		/// <summary>
		/// Empty body: no sheetViews attributes are read, and the Conditional attribute removes
		/// calls to it outside DEBUG builds.
		/// </summary>
		[Conditional("DEBUG")]
		public static void ReadSheetViewsElement(XmlPartManagerBase partManager)
		{
		}

		public static void WriteSheetViewsElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(SpreadsheetMLMain.sheetViews);
		}

		#endregion // sheetViews

		#region si

		[Conditional("DEBUG")]
		public static void ReadSiElement(XmlPartManagerBase partManager)
		{
		}

		/// <summary>
		/// Opens an si element with no attributes and leaves it open.
		/// </summary>
		public static void WriteSiElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(SpreadsheetMLMain.si);
		}

		#endregion // si

		#region sortCondition

		/// <summary>
		/// Reads sortCondition attributes. dxfId and iconId are nullable so a missing attribute
		/// comes back as null rather than 0, while iconSet starts at _3Arrows and sortBy at value,
		/// the same defaults the writer leaves out.
		/// </summary>
		public static
		void ReadSortConditionElement(XmlPartManagerBase partManager, 
			out string refValue, 
			out bool descendingValue, 
			out ST_SortBy sortByValue, 
			out string customListValue, 
			out uint? dxfIdValue, 
			out ST_IconSetType iconSetValue, 
			out uint? iconIdValue)
		{
			// Initialize the out paramaters
			descendingValue = false;
			sortByValue = ST_SortBy.value;
			refValue = null;
			customListValue = null;
			dxfIdValue = null;
			iconSetValue = ST_IconSetType._3Arrows;
			iconIdValue = null;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string attributeName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				string attributeValue = attribute.Value;
				switch (attributeName)
				{
					case SpreadsheetMLMain.descending_Attribute:
						descendingValue = ST_OnOff.ParseBool(attributeValue);
						break;
					case SpreadsheetMLMain.sortBy_Attribute:
						sortByValue = ParseAttributeEnumValue<ST_SortBy>(attributeValue, ST_SortBy.value);
						break;
					case SpreadsheetMLMain.ref_Attribute:
						refValue = attributeValue;
						break;
					case SpreadsheetMLMain.customList_Attribute:
						customListValue = attributeValue;
						break;
					case SpreadsheetMLMain.dxfId_Attribute:
						dxfIdValue = uint.Parse(attributeValue, CultureInfo.InvariantCulture);
						break;
					case SpreadsheetMLMain.iconSet_Attribute:
						iconSetValue = ParseAttributeEnumValue<ST_IconSetType>(attributeValue, ST_IconSetType._3Arrows);
						break;
					case SpreadsheetMLMain.iconId_Attribute:
						iconIdValue = uint.Parse(attributeValue, CultureInfo.InvariantCulture);
						break;

					default:
						Debug.Assert(false, "Unknown attribute '" + attributeName + "'");
						break;
				}
			}
		}

		/// <summary>
		/// Chooses the namespace for sortCondition from iconSetValue. Members up to and including
		/// _5Quarters in ST_IconSetType's declaration order go out as a plain sortCondition; any
		/// later member is written inside an AlternateContent block whose single choice targets
		/// SpreadsheetML2009Main. Reordering that enum would change which values take which path.
		/// </summary>
		public static void WriteSortConditionElement(XmlPartManagerBase partManager,
			string refValue, bool descendingValue = false, ST_SortBy sortByValue = ST_SortBy.value, string customListValue = null, uint? dxfIdValue = null, ST_IconSetType iconSetValue = ST_IconSetType._3Arrows, uint? iconIdValue = null)
		{
			if (iconSetValue <= ST_IconSetType._5Quarters)
			{
				// Passes the plain sortCondition name with no namespace prefix, then returns so
				// the AlternateContent path below is skipped.
				SpreadsheetMLMain.WriteSortConditionElement(partManager, sortCondition, null, refValue, descendingValue, sortByValue, customListValue, dxfIdValue, iconSetValue, iconIdValue);
				return;
			}

			// The anonymous delegate captures the arguments and, when the write manager runs this
			// choice, writes the element under the 2009 namespace's qualified sortCondition name;
			// the attributes keep this class's names.
			partManager.XmlWriteManager.WriteAlternateContentElement(new AlternateContentChoice[] {
				new AlternateContentChoice(SpreadsheetML2009Main.Instance, delegate() { 
					SpreadsheetMLMain.WriteSortConditionElement(partManager, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/sortCondition", null, refValue, descendingValue, sortByValue, customListValue, dxfIdValue, iconSetValue, iconIdValue);
				})
			}, null, true);
		}

		/// <summary>
		/// Shared body for both paths: opens the element under the given name and prefix, writes
		/// the attributes, then closes it, so the AlternateContent choice above gets a complete
		/// element.
		/// </summary>
		private static void WriteSortConditionElement(XmlPartManagerBase partManager, string strictElementName, string namespacePrefix,
			string refValue, bool descendingValue = false, ST_SortBy sortByValue = ST_SortBy.value, string customListValue = null, uint? dxfIdValue = null, ST_IconSetType iconSetValue = ST_IconSetType._3Arrows, uint? iconIdValue = null)
		{
			partManager.XmlWriteManager.WriteStartElement(strictElementName, namespacePrefix);

			if (descendingValue == true)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.descending_Attribute, ST_OnOff.ToString(descendingValue));

			if (sortByValue != ST_SortBy.value)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.sortBy_Attribute, GetEnumAttributeString<ST_SortBy>(sortByValue));

			// ref and customList are written whatever their value; only the bool, enum and
			// nullable attributes are filtered.
			partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.ref_Attribute, refValue);
			partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.customList_Attribute, customListValue);

			if (dxfIdValue.HasValue)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.dxfId_Attribute, dxfIdValue.Value.ToString(CultureInfo.InvariantCulture));

			// iconSet is left out at _3Arrows, the reader's default, even when the 2009 path is
			// taken.
			if (iconSetValue != ST_IconSetType._3Arrows)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.iconSet_Attribute, GetEnumAttributeString<ST_IconSetType>(iconSetValue));

			// If there is no icon id set, we should not write a blank value
			if (iconIdValue.HasValue)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.iconId_Attribute, iconIdValue.Value.ToString(CultureInfo.InvariantCulture));

			// Write out the end element now that all attributes are written out
			partManager.XmlWriteManager.WriteEndElement();
		}

		#endregion // sortCondition

		#region sortState

		/// <summary>
		/// Reads sortState attributes; columnSort and caseSensitive stay false, sortMethod none and
		/// ref null when their attributes are absent.
		/// </summary>
		public static
		void ReadSortStateElement(XmlPartManagerBase partManager, 
			out string refValue, 
			out bool columnSortValue, 
			out bool caseSensitiveValue, 
			out ST_SortMethod sortMethodValue)
		{
			// Initialize the out paramaters
			columnSortValue = false;
			caseSensitiveValue = false;
			sortMethodValue = ST_SortMethod.none;
			refValue = null;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string attributeName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				string attributeValue = attribute.Value;
				switch (attributeName)
				{
					case SpreadsheetMLMain.columnSort_Attribute:
						columnSortValue = ST_OnOff.ParseBool(attributeValue);
						break;
					case SpreadsheetMLMain.caseSensitive_Attribute:
						caseSensitiveValue = ST_OnOff.ParseBool(attributeValue);
						break;
					case SpreadsheetMLMain.sortMethod_Attribute:
						sortMethodValue = ParseAttributeEnumValue<ST_SortMethod>(attributeValue, ST_SortMethod.none);
						break;
					case SpreadsheetMLMain.ref_Attribute:
						refValue = attributeValue;
						break;

					default:
						Debug.Assert(false, "Unknown attribute '" + attributeName + "'");
						break;
				}
			}
		}

		/// <summary>
		/// Writes sortState, skipping columnSort, caseSensitive and sortMethod at their defaults
		/// and writing ref last with no check. The element is left open.
		/// </summary>
		public static void WriteSortStateElement(XmlPartManagerBase partManager,
			string refValue, bool columnSortValue = false, bool caseSensitiveValue = false, ST_SortMethod sortMethodValue = ST_SortMethod.none)
		{
			partManager.XmlWriteManager.WriteStartElement(SpreadsheetMLMain.sortState);

			if (columnSortValue == true)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.columnSort_Attribute, ST_OnOff.ToString(columnSortValue));

			if (caseSensitiveValue == true)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.caseSensitive_Attribute, ST_OnOff.ToString(caseSensitiveValue));

			if (sortMethodValue != ST_SortMethod.none)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.sortMethod_Attribute, GetEnumAttributeString<ST_SortMethod>(sortMethodValue));

			partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.ref_Attribute, refValue);
		}

		#endregion // sortState

		#region sst

		/// <summary>
		/// count and uniqueCount stay null when absent, so a caller can tell a missing count from a
		/// count of 0.
		/// </summary>
		public static void ReadSstElement(XmlPartManagerBase partManager, out uint? countValue, out uint? uniqueCountValue)
		{
			// Initialize the out paramaters
			countValue = null;
			uniqueCountValue = null;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string attributeName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				string attributeValue = attribute.Value;
				switch (attributeName)
				{
					case SpreadsheetMLMain.count_Attribute:
						countValue = uint.Parse(attributeValue, CultureInfo.InvariantCulture);
						break;
					case SpreadsheetMLMain.uniqueCount_Attribute:
						uniqueCountValue = uint.Parse(attributeValue, CultureInfo.InvariantCulture);
						break;

					default:
						Debug.Assert(false, "Unknown attribute '" + attributeName + "'");
						break;
				}
			}
		}

		/// <summary>
		/// Writes sst and adds each count only when it has a value; e.g. countValue = 10 with
		/// uniqueCountValue = null writes count="10" alone.
		/// </summary>
		public static void WriteSstElement(XmlPartManagerBase partManager, 
			uint? countValue = null, uint? uniqueCountValue = null)
		{
			partManager.XmlWriteManager.WriteStartElement(SpreadsheetMLMain.sst);

			if (countValue.HasValue)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.count_Attribute, countValue.Value.ToString(CultureInfo.InvariantCulture));

			if (uniqueCountValue.HasValue)
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.uniqueCount_Attribute, uniqueCountValue.Value.ToString(CultureInfo.InvariantCulture));
		}

		#endregion // sst

		#region start (Start Border)

		/// <summary>
		/// start is a border-side element, so reading and writing go through the shared CT_BorderPr
		/// helpers under the start element name, with style as the only value.
		/// </summary>
		public static void ReadStartElement(XmlPartManagerBase partManager, out ST_BorderStyle styleValue)
		{
			ReadCT_BorderPrElement(partManager, SpreadsheetMLMain.start, out styleValue);
		}

		public static void WriteStartElement(XmlPartManagerBase partManager, 
			ST_BorderStyle styleValue = ST_BorderStyle.none)
		{
			WriteCT_BorderPrElement(partManager, SpreadsheetMLMain.start, styleValue);
		}

		#endregion // start (Start Border)

		#region stop (Gradient Stop)

		/// <summary>
		/// Reads the single position attribute of a gradient stop; a missing attribute gives 0, and
		/// non-numeric text makes double.Parse throw.
		/// </summary>
		public static void ReadStopElement(XmlPartManagerBase partManager, out double positionValue)
		{
			string positionString = partManager.GetOnlyAttributeValue(SpreadsheetMLMain.position_Attribute);

			if (positionString == null)
				positionValue = 0d;
			else
				positionValue = double.Parse(positionString, CultureInfo.InvariantCulture);
		}

		public static void WriteStopElement(XmlPartManagerBase partManager, double positionValue)
		{
			partManager.XmlWriteManager.WriteStartElement(SpreadsheetMLMain.stop);

			// The "R" round-trip format keeps enough digits for double.Parse in ReadStopElement to
			// recover the same double, e.g. 0.25 is written as "0.25"; the invariant culture keeps
			// "." as the decimal separator.
			string positionString = positionValue.ToString("R", CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.position_Attribute, positionString);
		}

		#endregion // stop (Gradient Stop)

		#region strike

		/// <summary>
		/// strike is a boolean-property element, so both directions use the shared
		/// CT_BooleanProperty helpers with the strike name.
		/// </summary>
		public static void ReadStrikeElement(XmlPartManagerBase partManager, out bool valValue)
		{
			ReadCT_BooleanPropertyElement(partManager, SpreadsheetMLMain.strike, out valValue);
		}

		/// <summary>
		/// val defaults to true, so a call without a value passes true to the shared writer.
		/// </summary>
		public static void WriteStrikeElement(XmlPartManagerBase partManager, 
			bool valValue = true)
		{
			WriteCT_BooleanPropertyElement(partManager, SpreadsheetMLMain.strike, valValue);
		}

		#endregion // strike

		#region styleSheet

		[Conditional("DEBUG")]
		public static void ReadStyleSheetElement(XmlPartManagerBase partManager)
		{
		}

		/// <summary>
		/// Opens styleSheet and declares the namespace of Instance on it; the declaration has to
		/// follow WriteStartElement so it attaches to styleSheet.
		/// </summary>
		public static void WriteStyleSheetElement(XmlPartManagerBase partManager)
		{
			// Start the element
			partManager.XmlWriteManager.WriteStartElement(SpreadsheetMLMain.styleSheet);

			ST_ConformanceClass documentConformance = partManager.DocumentManager.Conformance;

			// Main
			partManager.XmlWriteManager.WriteNamespaceDeclaration(Instance, false);
		}

		#endregion // styleSheet

		#region sz

		/// <summary>
		/// Reads sz the same way ReadStopElement reads position, but from val: a missing attribute
		/// gives 0 and non-numeric text throws.
		/// </summary>
		public static void ReadSzElement(XmlPartManagerBase partManager, out double valValue)
		{
			string valString = partManager.GetOnlyAttributeValue(SpreadsheetMLMain.val_Attribute);

			if (valString == null)
				valValue = 0d;
			else
				valValue = double.Parse(valString, CultureInfo.InvariantCulture);
		}

		public static void WriteSzElement(XmlPartManagerBase partManager, double valValue)
		{
			// Start the element
			partManager.XmlWriteManager.WriteStartElement(SpreadsheetMLMain.sz);

			// "R" formatting lets ReadSzElement parse back the same double, e.g. 11 is written as
			// "11" and 10.5 as "10.5".
			string valString = valValue.ToString("R", CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.val_Attribute, valString);
		}

		#endregion // sz

		#region tabColor

		/// <summary>
		/// Reads tabColor through the CT_Color reader; auto, indexed, rgb and theme come back
		/// nullable so an absent attribute can be told apart, while tint is a plain double.
		/// </summary>
		public static void ReadTabColorElement(XmlPartManagerBase partManager, out bool? autoValue, out uint? indexedValue, out ST_UnsignedIntHex? rgbValue, out uint? themeValue, out double tintValue)
		{
			// TabColor refers to the same type of element (CT_Color) as color does
			ReadCT_ColorElement(partManager, SpreadsheetMLMain.tabColor, out autoValue, out indexedValue, out rgbValue, out themeValue, out tintValue);
		}

		#endregion // tabColor
	}

}
