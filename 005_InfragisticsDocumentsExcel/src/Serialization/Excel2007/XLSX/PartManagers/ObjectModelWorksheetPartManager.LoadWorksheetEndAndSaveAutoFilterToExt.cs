/*
 * Reads the end of a worksheet part and writes many SpreadsheetML elements of a worksheet part
 * during XLSX save. At load end, any pending conditional-format batch is committed and invalid
 * shapes are dropped from the worksheet. Before saving, the shape tree is walked to collect legacy
 * (VML-backed) shapes and ActiveX controls into per-worksheet lists, which the controls writer
 * later reads. Each writer opens an element through a SpreadsheetMLMain, SpreadsheetML2009Main or
 * Excel2006Main call, writes any children, and closes it with XmlWriteManager.WriteEndElement, so
 * opens and closes must stay paired. The asynchronous writers return a WorkItem whose continuation
 * closes their elements, or null when nothing was written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Documents;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.Filtering;
using Infragistics.Documents.Excel.Sorting;
using System.Xml;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.Core;
using System.Drawing;

using Infragistics.Documents.Excel.Charts;


using Excel2006Main = Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.Excel2006Main;
using SpreadsheetML2009Main = Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetML2009Main;
using SpreadsheetMLMain = Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain;





namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	internal sealed partial class ObjectModelWorksheetPartManager : WorksheetPartManager
	{



        #region CONSTS

        #endregion

        #region PRIVATE VARS



        #endregion

		#region PRIVATE METHODS

		/// <summary>
		/// Static entry point for the worksheet end element: it commits the batched conditional
		/// format info and clears the field, so a repeated call has nothing left to commit, then
		/// runs the instance-level cleanup.
		/// </summary>
		private static void LoadWorksheetEndElement(XmlPartManagerBase partManager)
		{
			// Commit the batch if there is one
			var mgr = partManager as ObjectModelWorksheetPartManager;
			var cfInfo = mgr._conditionalFormatInfo;
			if (cfInfo != null)
			{
				cfInfo.Commit();
				mgr._conditionalFormatInfo = null;
			}

			((ObjectModelWorksheetPartManager)partManager).LoadWorksheetEndElement();
		}

		/// <summary>
		/// Final step of loading a worksheet: invalid shapes are pruned after all drawing parts
		/// have been processed.
		/// </summary>
		private void LoadWorksheetEndElement()
		{
			// Remove any invalid shapes from the worsheet's shape collection.
			// If there was an error loading any of the shape/drawing parts,
			// any losd shape objects will be remoed from the shape collection
			// so that we only end up with the objects we successfully loaded.
			this._worksheet.Shapes.RemoveInvalidShapes();
		}


        /// <summary>
        /// Returns the number that follows CommentShapeIdPrefix in a shape id, or null when the id
        /// is null, lacks the prefix or the rest is not an int. For example, the prefix followed by
        /// "1025" gives 1025.
        /// </summary>
        private static uint? ParseShapeId(string id)
        {
            // Parse the numeric identifier out of the ShapeId property which was originally read from
            // the shapeId attribute of the V.shape element. If an object wasn't read from a worksheet
            // the ShapeId will be null. If it was, the shapeId attribute will have a value of 
            // "_x0000_sXXXX" where XXXX is the number we want to extract.

            if (id == null)
                return null;

            if (!id.StartsWith(CommentShapeIdPrefix))
                return null;

            // Extract the string part of the shape id.
            string numPart = id.Substring(CommentShapeIdPrefix.Length);

            int shapeIdValue;

            if (!int.TryParse(numPart, out shapeIdValue))
                return null;

            return (uint)shapeIdValue;

        }

		#endregion

		#region INTERNAL METHODS
		/// <summary>
		/// Builds fresh control and legacy shape lists for the worksheet about to be saved, so
		/// nothing carries over from a previously saved worksheet. Comment shapes from the
		/// serialization cache come first, followed by qualifying shapes from the worksheet's shape
		/// tree. This must run before SaveControlsElement, which reads the control list this method
		/// creates.
		/// </summary>
		public void PopulateLegacyShapeAndControlCollections(Worksheet worksheet, WorksheetSerializationCache cache)
		{
			_controlShapesInCurrentWorksheet = new List<UnknownShape>();
			_legacyShapesInCurrentWorksheet = new List<WorksheetShape>();

			// Copy all existing comment shapes to the new list of vml shapes
			foreach (WorksheetCellComment commentShape in cache.CommentShapes)
			{
				_legacyShapesInCurrentWorksheet.Add(commentShape);
			}


			PopulateLegacyShapeAndControlCollections(worksheet.Shapes, _controlShapesInCurrentWorksheet, _legacyShapesInCurrentWorksheet);
  
		}

        /// <summary>
        /// Recurses into groups, so nested shapes are found at any depth; the group objects
        /// themselves are never added. Only an UnknownShape with ShapeData2007 counts as a legacy
        /// shape. Among those, shapes whose control data has the ActiveX content type are also
        /// added to the control list, so they appear in both lists. Shapes of any other type are
        /// skipped.
        /// </summary>
        internal static void PopulateLegacyShapeAndControlCollections(WorksheetShapeCollection shapes, List<UnknownShape> controlShapesInCurrentWorksheet, List<WorksheetShape> legacyShapesInCurrentWorksheet)
        {
            // Parse shapes and identify legacy shapes and spreadsheet controls. NOTE: This must be done after ObjectModelTablePartManager.GatherTableInfo()
            // has been called for all tables in the workbook to allow all tables to be properly reserved.
            foreach (WorksheetShape shape in shapes)
            {
                WorksheetShapeGroupBase group = shape as WorksheetShapeGroupBase;
                if (group != null)
                {
                    PopulateLegacyShapeAndControlCollections(group.Shapes, controlShapesInCurrentWorksheet, legacyShapesInCurrentWorksheet);
                }
                else
                {
                    UnknownShape us = shape as UnknownShape;
                    if (us != null && us.ShapeData2007 != null)
                    {
                        legacyShapesInCurrentWorksheet.Add(us);

                        if (us.ControlData2007 != null && us.ControlData2007.ContentType == "application/vnd.ms-office.activeX+xml")
                        {
                            controlShapesInCurrentWorksheet.Add(us);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes an autoFilter element for the filter region, or nothing when there is no region
        /// or its address is invalid. When onlyIfHasSortOrFilters is true, the element is also
        /// skipped if there are neither sort conditions nor filters. Children are written in order:
        /// filterColumn elements, then sortState, then the autoFilter element is closed.
        /// </summary>
        private void SaveAutoFilterElement(WorkbookSaveManagerExcel2007 saveManager, WorksheetFilterSettings filterSettings, bool onlyIfHasSortOrFilters)
        {
            var region = filterSettings.Region;
            if (region == null || !region.Address.IsValid)
                return;

            // When saving worksheet custom views, do not save when there's no sort 
            // or filters because the shape can end up with the wrong size.
            if (onlyIfHasSortOrFilters && filterSettings.SortSettings.SortConditions.Count == 0 && filterSettings.FiltersCount == 0)
                return;

            SpreadsheetMLMain.WriteAutoFilterElement(this, region.ToString(CellReferenceMode.A1, false, true, true));

            // The filterColumn id is the offset within the region, not the sheet column. For
            // example, a region C3:E10 has width 3, and a filter on column E is written with id 2.
            for (int i = 0; i < region.Width; i++)
            {
                var filter = filterSettings.GetFilter(i);
                if (filter == null)
                    continue;

                SpreadsheetMLMain.WriteFilterColumnElement(this, (uint)i, false, true);

                ObjectModelTablePartManager.SaveFilter(this, this.ExcelDocumentManager, saveManager, filter);

                this.XmlWriteManager.WriteEndElement();
            }

            if (filterSettings.SortSettings.SortConditions.Count > 0)
            {
                this.SaveSortStateElement(saveManager, region, filterSettings.SortSettings, true, WorksheetSortType.Rows);
            }

            this.XmlWriteManager.WriteEndElement();
        }

		/// <summary>
		/// Min and Max are optional and are passed as null when unset; the brk element has no
		/// children, so it is closed right after being written.
		/// </summary>
		private void SaveBrkElement(PageBreak pageBreak)
		{
			ObjectModelWorksheetPartManager mgr = this;
			uint pageBreakId = (uint)pageBreak.Id;
			uint? min = pageBreak.Min != null ? (uint?)pageBreak.Min.Value : null;
			uint? max = pageBreak.Max != null ? (uint?)pageBreak.Max.Value : null;
			bool manualPageBreak = pageBreak.ManuallyCreated;
			bool pt = pageBreak.CreatedByPivotTable;

			SpreadsheetMLMain.WriteBrkElement(mgr, pageBreakId, min, max, manualPageBreak, pt);

			this.XmlWriteManager.WriteEndElement();
		}

		/// <summary>
		/// Writes one c element. For a formula cell, cellValue is the formula, which goes into the
		/// f child, while cachedValue is the last calculated result, which goes into the v child.
		/// For any other cell both hold the same value. Child order is f, then v, and the c element
		/// is closed last.
		/// </summary>
		private void SaveCElement(
			WorkbookSaveManagerExcel2007 saveManager,
			WorksheetRow row,
			WorksheetRowSerializationCache rowCache,
			string rowReferenceString,
			CellDataContext cellDataContext)
		{
			WorksheetCellBlock cellBlock = cellDataContext.CellBlock;

			object cellValue = saveManager.GetSerializableCellValue(row, cellDataContext, false);
			object cachedValue;
			bool usesCalculations;

			if (cellBlock != null && cellBlock.DoesCellUseCalculations(cellDataContext.DataType, cellDataContext.CellValue))
			{
				usesCalculations = true;

				cachedValue = saveManager.GetSerializableCellValue(row, cellDataContext, true);

				// A formula with no cached result, or with an error result, sets the flag so the
				// workbook is marked for full recalculation. The flag is only ever raised here,
				// never cleared.
				if (!this._needsFullRecalc && (cachedValue == null || cachedValue.GetType() == typeof(ErrorValue)))
					this._needsFullRecalc = true;
			}
			else
			{
				usesCalculations = false;
				cachedValue = cellValue;
			}

			ST_CellType cellType;
			string cellValueString;
			WorkbookSaveManagerExcel2007.GetCellValueInfo(cachedValue, out cellType, out cellValueString);

			SpreadsheetMLMain.WriteCElement(
				this,
                this.GetColumnString(cellDataContext.ColumnIndex) + rowReferenceString,
				(uint)saveManager.GetCellFormatIndex(cellDataContext.CellFormatData),
				cellType,
				0, 0, false);

			if (usesCalculations)
			{
				SaveFElement(saveManager, row, cellDataContext.ColumnIndex, cellValue);
			}

			// Write value
			if (cellValueString != null)
			{
				// Inline strings with leading or trailing whitespace need space preservation, or
				// the padding would be lost on load. For example, " total" gets preserveSpace
				// true, while "total" does not.
				bool preserveSpace = false;
				if (cellType == ST_CellType.str && cellValueString.Length > 0)
				{
					if (Char.IsWhiteSpace(cellValueString[0]) || Char.IsWhiteSpace(cellValueString[cellValueString.Length - 1]))
						preserveSpace = true;
				}

				SpreadsheetMLMain.WriteVElementFast(this, cellValueString, preserveSpace);
				this.XmlWriteManager.WriteEndElement();

				// For a shared-string cell, the StringElementIndex is freed after its index has
				// been written.
				if (cellType == ST_CellType.s)
				{
					StringElementIndex cachedStringValue = cachedValue as StringElementIndex;
					if (cachedStringValue != null)
						cachedStringValue.Free();
				}
			}

			this.XmlWriteManager.WriteEndElement();
		}

		/// <summary>
		/// Writes nothing when there are no vertical breaks. The colBreaks element carries both the
		/// total break count and the manual break count, followed by one brk child per break.
		/// </summary>
		private void SaveColBreaksElement(PrintOptions printOptions)
		{
			if (!printOptions.HasVerticalPageBreaks)
				return;

			SpreadsheetMLMain.WriteColBreaksElement(
				this,
				(uint)printOptions.VerticalPageBreaks.Count,
				(uint)printOptions.VerticalPageBreaks.GetManualBreakCount());

			Utilities.ForEach(printOptions.VerticalPageBreaks, SaveBrkElement);
			this.XmlWriteManager.WriteEndElement();
		}

		/// <summary>
		/// Writes one col element for a block of columns. Block width is stored in 1/256ths of a
		/// character. For example, 2560 is written as 10.0. A negative width means the width was
		/// never set, so the worksheet default width is written instead.
		/// </summary>
		private void SaveColElement(WorkbookSaveManagerExcel2007 saveManager, WorksheetColumnBlock columnBlock)
		{
			double widthInCharacters = 0;

			// Don't set < 0, cause that means the width was never set
			if (columnBlock.Width >= 0)
			{
				// Convert and save with one decimal of precission (characters have units of 1/256)
				widthInCharacters = (columnBlock.Width / 256.0);     
			}
			else
			{
				widthInCharacters = (this._worksheet.DefaultColumnWidth) / 256.0;
			}

			ObjectModelWorksheetPartManager mgr = this;
			// Column indexes are zero-based in the model but one-based in the file, so a block
			// covering columns 0 through 2 is written as 1 through 3.
			uint firstColumnIndex_1Based = (uint)(columnBlock.FirstColumnIndex + 1);
			uint lastColumnIndex_1Based = (uint)(columnBlock.LastColumnIndex + 1);
			double width = widthInCharacters;
			// An empty cell format is written as index 0, and no format index is looked up for it.
			uint cellFormatIndex = columnBlock.CellFormat.IsEmpty ? 0 :
				(uint)saveManager.GetCellFormatIndex(columnBlock.CellFormat);
			bool isHidden = columnBlock.Hidden;
			bool bestFit = false; // bestFit = autofit
			// if width is an actual value (!= -1) and the column displays with a custom width - then write true
			bool customWidth = (columnBlock.Width >= 0 && (columnBlock.Width != _worksheet.DefaultColumnWidth || columnBlock.IsCustomWidth));
			bool phonetic = false;
			byte outlineLevel = columnBlock.OutlineLevel;
			bool collapsed = saveManager.DoesColumnBlockHaveCollapseIndicator(columnBlock);

			SpreadsheetMLMain.WriteColElement(
				mgr,
				firstColumnIndex_1Based,
				lastColumnIndex_1Based,
				width,
				cellFormatIndex,
				isHidden,
				bestFit,
				customWidth,
				phonetic,
				outlineLevel,
				collapsed);

			this.XmlWriteManager.WriteEndElement();
		}

		/// <summary>
		/// Column blocks are written in the order of the ColumnBlocks collection. When the only
		/// block is empty, the cols element is omitted entirely.
		/// </summary>
		private void SaveColsElement(WorkbookSaveManagerExcel2007 saveManager)
		{
			var blocks = this._worksheet.ColumnBlocks;

			if (blocks.Count == 1 && blocks[0].IsEmpty) // skip writing empty cols element if there are no cols elements anyway  
				return;

			SpreadsheetMLMain.WriteColsElement(this);

			blocks.ForEach(
					delegate (WorksheetColumnBlock block)
					{
						this.SaveColElement(saveManager, block);
					}
				);

			this.XmlWriteManager.WriteEndElement();
		}

		/// <summary>
		/// Writes nothing unless the save manager holds a conditional formatting serializer for
		/// this worksheet.
		/// </summary>
		private void SaveConditionalFormatting(WorkbookSaveManagerExcel2007 saveManager)
		{
			if (saveManager._cfSerializers != null)
			{
				ConditionalFormattingSerializer serializer = null;
				if (saveManager._cfSerializers.TryGetValue(_worksheet, out serializer))
					serializer.SaveConditionalFormatting(this, saveManager, XmlWriteManager);
			}
		}

		/// <summary>
		/// The control part is created first. The control element is written only in the
		/// continuation, because it needs the relationship id, Item2 of the result. It also carries
		/// the control's shape id and the shape id from its legacy shape data.
		/// </summary>
		private WorkItem SaveControlElement(UnknownShape control)
		{
			return ExcelDocumentManager.CreatePart(control.ControlData2007.ContentType, control.ControlData2007.PartPath, control.ControlData2007)
				.Then(t =>
				{
					var relationship = t.GetResult().Item2;

					// Write out this instance of the shape's element 
					SpreadsheetMLMain.WriteControlElement(this, control.ShapeId, relationship, ((LegacyShapeData)control.ShapeData2007).ShapeId);
					this.XmlWriteManager.WriteEndElement();
				});
		}

		/// <summary>
		/// Returns null and writes nothing when the worksheet has no ActiveX controls. Otherwise
		/// the controls wrapper is opened at once and closed only after every control element has
		/// been processed.
		/// </summary>
		private WorkItem SaveControlsElement()
		{
			var doc = ExcelDocumentManager;
			if (_controlShapesInCurrentWorksheet.Count == 0)
				return null;

			// Write out the overall wrapper tag
			SpreadsheetMLMain.WriteControlsElement(this);
			return Async.ForEach(_controlShapesInCurrentWorksheet, SaveControlElement)
				.Then(() =>
				{
					// End controls element
					this.XmlWriteManager.WriteEndElement();
				});
		}

		/// <summary>
		/// Resolves and writes one formula element through the supplied writer. The address passed
		/// to getFormula is the top-left cell of a single-region reference, in that worksheet's
		/// reference mode. When there are several regions, or the cell or its worksheet is missing,
		/// the workbook's origin "A1" or "R1C1" is used instead. A null formula writes nothing, so
		/// callers can pass formula getters unconditionally.
		/// </summary>
		private void SaveCT_Formula1Element(
			WorkbookSaveManagerExcel2007 saveManager,
			Func<string, Formula> getFormula,
			WorksheetReferenceCollection references,
			Action<XmlPartManagerBase, string> writeFormulaElement)
		{
			string referenceAddress;
			if (references.Regions.Count == 1)
			{
				WorksheetCell cell = references.TopLeftCell;
				if (cell == null || cell.Worksheet == null)
				{
					referenceAddress = saveManager.Workbook.CellReferenceMode == CellReferenceMode.R1C1 ? "R1C1" : "A1";
				}
				else
				{
					referenceAddress = cell.ToString(cell.Worksheet.CellReferenceMode, false);
				}
			}
			else
			{
				referenceAddress = saveManager.Workbook.CellReferenceMode == CellReferenceMode.R1C1 ? "R1C1" : "A1";
			}

			Formula formula = getFormula(referenceAddress);
			if (formula == null)
				return;

			writeFormulaElement(this, saveManager.GetSerializableFormula(formula));
			this.XmlWriteManager.WriteEndElement();
		}

		/// <summary>
		/// Writes one customSheetView element. The top-left cell comes from the unfrozen pane's
		/// first row and column, in A1 mode. Children follow a fixed order: pane, selections, page
		/// breaks, margins, print options, page setup, header/footer and autoFilter. The element is
		/// closed last, after all of them.
		/// </summary>
		private void SaveCustomSheetViewElement(CustomView customView, WorkbookSaveManagerExcel2007 saveManager)
		{
			ObjectModelWorksheetPartManager mgr = this;
			CustomViewDisplayOptions displayOptions = customView.GetDisplayOptions(this._worksheet, false);

			// This shouldn't happen since the calling method already checked for null when deciding
			// to save the customSheetViews element that wraps all customSheetView elements.
			if (displayOptions == null)
				return;

			HiddenRowCollection hiddenRows = customView.GetHiddenRows(this._worksheet, false);
			HiddenColumnCollection hiddenColumns = customView.GetHiddenColumns(this._worksheet, false);
			WorksheetFilterSettings filterSettings = customView.GetFilterSettings(this._worksheet, false);

				string topLeftCell = CellAddress.GetCellReferenceString(
				displayOptions.UnfrozenPaneSettings.FirstRowInTopPane,
				displayOptions.UnfrozenPaneSettings.FirstColumnInLeftPane,
				WorkbookFormat.Excel2007,
				true,
				true,
				-1,
				-1,
				false,
				CellReferenceMode.A1);

			// Several attributes are fixed to false and are not read from the view's settings. The
			// filter attribute is true only when the view's filter settings contain at least one
			// filter.
			ST_Guid guid = (ST_Guid)customView.Id;
			int scale = displayOptions.MagnificationInCurrentView;
			int colorId = displayOptions.GridlineColorIndex;
			bool showPageBreakView = false;
			bool showFormulas = displayOptions.ShowFormulasInCells;
			bool showGridLines = displayOptions.ShowGridlines;
			bool showRowCol = displayOptions.ShowRowAndColumnHeaders;
			bool outlineSymbols = displayOptions.ShowOutlineSymbols;
			bool zeroValues = displayOptions.ShowZeroValues;
			bool fitToPage = false;
			bool printArea = false;
			bool filterUnique = false;
			bool filter = filterSettings != null && filterSettings.FiltersCount > 0;
			ST_SheetState state = XlsxUtilities.ToST_SheetState(displayOptions.Visibility);
			ST_SheetViewType view = XlsxUtilities.ToST_SheetViewType(displayOptions.View);
			bool showRulerInPageLayoutView = displayOptions.ShowRulerInPageLayoutView;
			bool showAutoFilter = displayOptions.ShowAutoFilter;

			SpreadsheetMLMain.WriteCustomSheetViewElement(
				mgr,
				guid,
				(uint)scale,
				(uint)colorId,
				showPageBreakView,
				showFormulas,
				showGridLines,
				showRowCol,
				outlineSymbols,
				zeroValues,
				fitToPage,
				printArea,
				filter,
				showAutoFilter,
				hiddenRows != null && hiddenRows.Count > 0,
				hiddenColumns != null && hiddenColumns.Count > 0,
				state,
				filterUnique,
				view,
				showRulerInPageLayoutView,
				topLeftCell);

			// Save panes if we need to
			if (displayOptions.ShouldSerializeFrozenPaneSettings() || displayOptions.ShouldSerializeUnfrozenPaneSettings())
			{
				this.SavePaneElement(displayOptions);
			}

			// Save selection(s)
			this.SaveSelectionElements(displayOptions);

			// Save print options and such if we need to
			if (customView.SavePrintOptions)
			{
				PrintOptions printOptions = customView.GetPrintOptions(this._worksheet, false);
				if (printOptions != null)
				{
					// Row and column breaks
					this.SaveRowBreaksElement(printOptions);
					this.SaveColBreaksElement(printOptions);
					ObjectModelWorksheetPartManager.SavePageMarginsElement(this, printOptions);
					SavePrintOptionsElement(printOptions);
					ObjectModelWorksheetPartManager.SavePageSetupElement(this, printOptions);
					ObjectModelWorksheetPartManager.SaveHeaderFooterElement(this, printOptions);
				}
			}

			// Save all autofilter stuff
			if (customView.SaveHiddenRowsAndColumns && filterSettings != null)
			{
				// Passing true keeps a custom view with no sort or filters from writing an empty
				// autoFilter.
				this.SaveAutoFilterElement(saveManager, filterSettings, true);
			}

			this.XmlWriteManager.WriteEndElement();
		}

		/// <summary>
		/// Writes the customSheetViews wrapper only when the workbook has custom views and at least
		/// one of them has display options for this worksheet. Each view is then handed to
		/// SaveCustomSheetViewElement, which skips any view without display options for this sheet.
		/// </summary>
		private void SaveCustomSheetViewsElement(WorkbookSaveManagerExcel2007 saveManager)
		{
			Workbook workbook = this.ExcelDocumentManager.Workbook;
			if (!workbook.HasCustomViews)
				return;

			// Determine if we need to write out the wrapping element. The element gets written
			// when at least one customView has the current worksheet details about print options,
			// hidden rows or hidden columns, etc.
			bool shouldWriteWrapper = workbook.CustomViews.Any(v => v.GetDisplayOptions(this._worksheet, false) != null);
			if (!shouldWriteWrapper)
				return;

			SpreadsheetMLMain.WriteCustomSheetViewsElement(this);

			// Write out the element for each custom view for this worksheet
			Utilities.ForEach(
				workbook.CustomViews,
				delegate (CustomView cv)
				{
					this.SaveCustomSheetViewElement(cv, saveManager);
				}
			);

			// End custom sheet views element
			this.XmlWriteManager.WriteEndElement();
		}

		/// <summary>
		/// Writes one dataValidation element in one of two forms. In the extension-list form,
		/// formulas are wrapped in formula1 and formula2 elements, and sqref is a child element
		/// written after them. In the main form, sqref is an attribute and formula elements are
		/// written directly. suppressDropDown is the inverse of ShowDropdown and applies only to
		/// list rules.
		/// </summary>
		private void SaveDataValidationElement(
			WorkbookSaveManagerExcel2007 saveManager,
			KeyValuePair<DataValidationRule, WorksheetReferenceCollection> dvRuleAndReferences,
			bool isInExtLst)
		{
			DataValidationRule rule = dvRuleAndReferences.Key;
			WorksheetReferenceCollection references = dvRuleAndReferences.Value;

			bool suppressDropDown = false;
			ListDataValidationRule listRule = rule as ListDataValidationRule;
			if (listRule != null)
			{
				suppressDropDown = !listRule.ShowDropdown;
			}

			string sqref = references.ToString(CellReferenceMode.A1);

			if (isInExtLst)
			{
				SpreadsheetML2009Main.WriteDataValidationElement(
					this,
					XlsxUtilities.ToST_DataValidationType(rule.ValidationType),
					XlsxUtilities.ToST_DataValidationErrorStyle(rule.ErrorStyle),
					XlsxUtilities.ToST_DataValidationImeMode(rule.ImeMode),
					XlsxUtilities.ToST_DataValidationOperator(rule.OperatorType),
					rule.AllowNullInternal,
					suppressDropDown,
					rule.ShowInputMessage,
					rule.ShowErrorMessageForInvalidValue,
					rule.ErrorMessageTitle,
					DataValidationEscapeDescription(rule.ErrorMessageDescription),
					rule.InputMessageTitle,
					DataValidationEscapeDescription(rule.InputMessageDescription));

				// The formula is probed with a null address so the wrapper element is opened only
				// when a formula exists. Without this check, an empty formula1 or formula2 wrapper
				// could be written.
				if (rule.GetFormula1(null) != null)
				{
					SpreadsheetML2009Main.WriteFormula1Element(this);
					SaveCT_Formula1Element(saveManager, rule.GetFormula1, references, Excel2006Main.WriteFElement);
					this.XmlWriteManager.WriteEndElement();
				}

				if (rule.GetFormula2(null) != null)
				{
					SpreadsheetML2009Main.WriteFormula2Element(this);
					SaveCT_Formula1Element(saveManager, rule.GetFormula2, references, Excel2006Main.WriteFElement);
					this.XmlWriteManager.WriteEndElement();
				}

				Excel2006Main.WriteSqrefElement(this, sqref);
				this.XmlWriteManager.WriteEndElement(); // X14 TAG CLOSE
				this.XmlWriteManager.WriteEndElement(); // DATA VALIDATION TAG CLOSE
			}
			else
			{
				SpreadsheetMLMain.WriteDataValidationElement(
					this,
					sqref,
					XlsxUtilities.ToST_DataValidationType(rule.ValidationType),
					XlsxUtilities.ToST_DataValidationErrorStyle(rule.ErrorStyle),
					XlsxUtilities.ToST_DataValidationImeMode(rule.ImeMode),
					XlsxUtilities.ToST_DataValidationOperator(rule.OperatorType),
					rule.AllowNullInternal,
					suppressDropDown,
					rule.ShowInputMessage,
					rule.ShowErrorMessageForInvalidValue,
					rule.ErrorMessageTitle,
					DataValidationEscapeDescription(rule.ErrorMessageDescription),
					rule.InputMessageTitle,
					DataValidationEscapeDescription(rule.InputMessageDescription));

				// No presence check is needed here, because SaveCT_Formula1Element writes nothing
				// when the formula is null.
				SaveCT_Formula1Element(saveManager, rule.GetFormula1, references, SpreadsheetMLMain.WriteFormula1Element);
				SaveCT_Formula1Element(saveManager, rule.GetFormula2, references, SpreadsheetMLMain.WriteFormula2Element);

				this.XmlWriteManager.WriteEndElement(); // DATA VALIDATION TAG CLOSE
			}
		}

		/// <summary>
		/// Writes the main dataValidations element with a count equal to the list size, or nothing
		/// for a null or empty list. The window attributes are passed as null and prompts are not
		/// disabled.
		/// </summary>
		private void SaveDataValidationsElement(
			WorkbookSaveManagerExcel2007 saveManager,
			List<KeyValuePair<DataValidationRule, WorksheetReferenceCollection>> dataValidationsNon3d)
		{
			if (dataValidationsNon3d == null || dataValidationsNon3d.Count == 0)
				return;

			ObjectModelWorksheetPartManager mgr = this;
			bool disablePrompts = false;
			uint? xWindow = null;
			uint? yWindow = null;
			uint count = (uint)dataValidationsNon3d.Count;

			SpreadsheetMLMain.WriteDataValidationsElement(mgr, disablePrompts, xWindow, yWindow, count);

			dataValidationsNon3d.ForEach(
					delegate (KeyValuePair<DataValidationRule, WorksheetReferenceCollection> dvRule)
					{
						this.SaveDataValidationElement(saveManager, dvRule, false);
					}
				);

			this.XmlWriteManager.WriteEndElement();
		}

		/// <summary>
		/// Computes the used range from the cached bounds. The exclusive tail indexes are turned
		/// into inclusive last indexes and clamped at 0. For example, FirstRowInUndefinedTail 10
		/// gives a last row of 9, and 0 gives 0.
		/// </summary>
		private void SaveDimensionElement(WorkbookSaveManagerExcel2007 saveManager, WorksheetSerializationCache cache)
		{
			//    If the bounds aren't defined yet, we need to calculate them now, with
			// the cached max row index and column bounds
			WorksheetRegionAddress regionAddress =
					this._worksheet.GetUsedRange(
						(int)cache.FirstRow,
						Math.Max(0, (int)cache.FirstRowInUndefinedTail - 1),
						(short)cache.FirstColumn,
						(short)Math.Max(0, cache.FirstColumnInUndefinedTail - 1),
						false,
						false);

			WorksheetRegion usedRegion = this._worksheet.GetCachedRegion(regionAddress);
			// No region means no dimension element is written.
			if (usedRegion == null)
			{
				return;
			}

			// A single cell is written as a lone address such as "B2" rather than as a range.
			string rangeString = usedRegion.IsSingleCell ?
				usedRegion.TopRow.GetCellAddressString(usedRegion.FirstColumnInternal, CellReferenceMode.A1, false, true, true) :
				usedRegion.ToString(CellReferenceMode.A1, false, true, true);

			SpreadsheetMLMain.WriteDimensionElement(this, rangeString);
			this.XmlWriteManager.WriteEndElement();
		}

		/// <summary>
		/// Writes a drawing element using the specified relationship id.
		/// </summary>
		internal static void SaveDrawingElement(XmlPartManagerBase partManager, string relationshipId)
		{
			// A null relationship id means there is no drawing part to reference, so nothing is
			// written.
			if (relationshipId == null)
				return;

			SpreadsheetMLMain.WriteDrawingElement(partManager, relationshipId);
			partManager.XmlWriteManager.WriteEndElement();
		}

		/// <summary>
		/// Writes the data validations that go into an ext element, wrapped in its own
		/// dataValidations element, or nothing for a null or empty list. Namespace declarations are
		/// written right after the elements they belong to are opened. Each rule is written in its
		/// extension-list form, and the wrapper and the ext element are closed in that order.
		/// </summary>
		private void SaveExtElement_DataValidations(
			WorkbookSaveManagerExcel2007 saveManager,
			List<KeyValuePair<DataValidationRule, WorksheetReferenceCollection>> dataValidations3d)
		{
			if (dataValidations3d == null || dataValidations3d.Count == 0)
				return;

			SpreadsheetMLMain.WriteExtElement(
				this,
				"{CCE6A557-97BC-4b89-ADB6-D9C93CAAB3DF}",
				null);

			this.XmlWriteManager.WriteNamespaceDeclaration(SpreadsheetML2009Main.Instance, false);

			// CT_DataValidations (Data Validations List)
			{
				ObjectModelWorksheetPartManager mgr = this;
				bool disablePrompts = false;
				uint? xWindow = null;
				uint? yWindow = null;
				uint count = (uint)dataValidations3d.Count;

				SpreadsheetML2009Main.WriteDataValidationsElement(
					mgr,
					disablePrompts,
					xWindow,
					yWindow,
					count);
			}

			this.XmlWriteManager.WriteNamespaceDeclaration(Excel2006Main.Instance, false);

			dataValidations3d.ForEach(
					delegate (KeyValuePair<DataValidationRule, WorksheetReferenceCollection> dvRule)
					{
						this.SaveDataValidationElement(saveManager, dvRule, true);
					}
				);

			// CT_DataValidations (Data Validations List)
			this.XmlWriteManager.WriteEndElement(); // DATA VALIDATIONS CLOSE

			// EXT TAG CLOSE
			this.XmlWriteManager.WriteEndElement(); // EXT CLOSE
		}

		/// <summary>
		/// Returns null and writes nothing when the worksheet has no slicers. Otherwise the ext and
		/// slicerList elements are opened at once and closed, in that order, only after every
		/// slicer has been saved.
		/// </summary>
		private WorkItem SaveExtElement_SlicerList()
		{
			if (!this._worksheet.HasSlicers)
				return null;

			SpreadsheetMLMain.WriteExtElement(
				this,
				"{A8765BA9-456A-4dab-B4F3-ACF838C121DE}",
				null);

			this.XmlWriteManager.WriteNamespaceDeclaration(SpreadsheetML2009Main.Instance, false);

			SpreadsheetML2009Main.WriteSlicerListElement(this);

			return Async.ForEach(this._worksheet.GetSlicers(), SaveSlicerElement)
				.Then(() =>
				{
					this.XmlWriteManager.WriteEndElement(); // SLICER LIST CLOSE
					this.XmlWriteManager.WriteEndElement(); // EXT CLOSE
				});
		}

		#endregion
	}
}
