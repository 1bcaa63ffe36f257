using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel.Filtering;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	/// <summary>
	/// An <see cref="XmlPartManagerBase"/> class for supporting loading and saving XLSX worksheets into the Workbook object model.
	/// </summary>
	/// <seealso cref="ObjectModelXmlPartManagerBase"/>
	/// <seealso cref="XmlPartManagerBase"/>
	/// <seealso cref="ObjectModelExcelDocumentManager"/>
	/// <seealso cref="ObjectModelWorksheetPartManager"/>
	internal sealed partial class ObjectModelWorksheetPartManager : WorksheetPartManager
	{
		#region Constants


		#endregion // Constants

		#region Member Variables







		#endregion // Member Variables
		#region Methods
		#region Overrides

		#region GetUnknownElementAction

		/// <summary>
		/// Returns what action should be performed when an unknown element is encountered.
		/// </summary>
		/// <param name="strictElementName">The fully qualified path to the element being gathered, using the strict format.</param>
		/// <returns>An enum value indicating the action to be performed.</returns>
		/// <seealso cref="UnknownElementAction"/>
		public override UnknownElementAction GetUnknownElementAction(string strictElementName)
		{
			// Conditional formatting in the strict namespace is gathered as raw XML so that it can
			// be round-tripped.
			if (strictElementName == "http://purl.oclc.org/ooxml/spreadsheetml/main/conditionalFormatting")
				return UnknownElementAction.CacheStructure;
			return base.GetUnknownElementAction(strictElementName);
		}

		#endregion // GetUnknownElementAction

		#region LoadCore

		/// <summary>
		/// Loads the specified part into the current workbook object model.
		/// </summary>
		protected override WorkItem<object> LoadCore()
		{
			this._sharedFormulas = new Dictionary<int, Formula>();
			this._parsedNormalFormulas = new Dictionary<string, Formula>();

			ObjectModelExcelDocumentManager manager = this.ExcelDocumentManager;
			string uri = manager.ActivePart.Uri.ToString();
			this._worksheet = manager.LoadManager.GetWorksheet(uri);

			// A part the load manager does not map to a worksheet is skipped and loads nothing.
			if (this._worksheet == null)
				return null;

			return base.LoadCore();
		}

		#endregion // LoadCore

		#region OnUnknownStructureLoaded

		/// <summary>
		/// Stores unknown structures in the <see cref="Worksheet"/> object.
		/// </summary>
		/// <param name="unknownStructure"></param>
		public override void OnUnknownStructureLoaded(UnknownStructure unknownStructure)
		{
			string strictName = unknownStructure.RootElement.ElementName.GetStrictQualifiedName(this.DocumentManager);
			// The strict conditional formatting is not stored as an unknown structure, because
			// TryOverwriteRoundTripData already handles it.
			if (strictName != "http://purl.oclc.org/ooxml/spreadsheetml/main/conditionalFormatting")
			{
				base.OnUnknownStructureLoaded(unknownStructure);
			}
		}

		#endregion // OnUnknownStructureLoaded

		#region SaveCore

		/// <summary>
		/// Saves the specified object in the current workbook object model into the specified part.
		/// </summary>
		protected override WorkItem SaveCore(object context)
		{
			Worksheet worksheet = context as Worksheet;
			if (worksheet == null)
				return null;

			this._worksheet = worksheet;
			this._currentFormatDuringSave = this._worksheet.Workbook.CurrentFormat;
			ObjectModelExcelDocumentManager manager = this.ExcelDocumentManager;
			WorkbookSaveManagerExcel2007 saveManager = manager.SaveManager;
			WorksheetSerializationCache cache = saveManager.GetSerializationCache(worksheet);

			// If the VmlDrawingManager is going to save the a legacy vml, we must make sure any comments
			// have been converted to legacy shapes.
			this.PopulateLegacyShapeAndControlCollections(worksheet, cache);

			bool currentWorksheetHasShapes = false;

			// A drawing part is only created if at least one shape resolves for saving.
			for (int i = 0; i < worksheet.Shapes.Count; i++)
			{
				WorksheetShape shape = saveManager.GetResolvedShape(worksheet.Shapes[i]);

				if (shape != null)
				{
					currentWorksheetHasShapes = true;
					break;
				}
			}

			// Keep track of the part relationships for this worksheet so that we
			// can cache them. We'll need these later to optimize some of the 
			// serialization of the part contents that require this data.
			SheetRelationships relationships = new SheetRelationships();

			ISheetBackground sheetBackground = worksheet;
			ExcelImage image = sheetBackground.SheetBackground == null ? null : sheetBackground.SheetBackground.ToImage(worksheet.PreferredImageBackgroundFormat);

			// The related parts are created first so that their relationship ids exist when the
			// worksheet element is written last.
			return Async.If(image != null,
				() => manager.CreateImagePart(image, worksheet.PreferredImageBackgroundFormat, null).Then(t => cache.ImageBackgroundId = t.GetResult().Item2))
			.Then(() => Async.If(currentWorksheetHasShapes,
					() => manager.CreatePart(ObjectModelDrawingPartManager.Instance, worksheet).Then(t => relationships.DrawingRelationshipId = t.GetResult().Item2)
				))
			.Then(() => Async.If(cache.CommentShapes.Count > 0,
					() => manager.CreatePart(ObjectModelCommentsPartManager.Instance, worksheet)
				))
			.Then(() => Async.If(_legacyShapesInCurrentWorksheet.Count > 0,
					() => manager.CreatePart(ObjectModelVmlDrawingPartManager.Instance, this._legacyShapesInCurrentWorksheet)
							.Then(t => relationships.LegacyDrawingRelationshipId = t.GetResult().Item2)
				))
			// If the low level has built up the hffill stream this represents an HF drawing. If we add this to the 
			// shapes collection it will be saved out any time that collection has a count > 0 but we need to persist
			// that out even when there are no shapes as well as maintain the fact that the worksheet does not contain 
			// the 'shapes' at the top-level of the worksheet.
			.Then(() => Async.If(worksheet.LegacyDrawingHFInfo != null,
					() => manager.CreatePart(ObjectModelVmlDrawingPartManager.Instance, worksheet.LegacyDrawingHFInfo)
							.Then(t => relationships.LegacyDrawingHFRelationshipId = t.GetResult().Item2)
				))
			.Then(() => Async.For(0, worksheet.Tables.Count, 1, i => manager.CreatePart(ObjectModelTablePartManager.Instance, worksheet.Tables[i]))
			)
			.Then(() => Async.ForEach(worksheet.GetPivotTables(), pivotTable => manager.CreatePart(ObjectModelPivotTablePartManager.Instance, pivotTable))
			)
			.Then(() => SaveWorksheetElement(saveManager, relationships));
		}

		#endregion // SaveCore

		#region ShouldLoadChildren

		/// <summary>
		/// Returns a boolean indicating whether the children of the identified element should be loaded.
		/// </summary>
		/// <param name="strictElementName">The fully qualified strict identifier of the element to be loaded.</param>
		/// <returns>True to continue loading the element; false to skip the element.</returns>
		/// <seealso cref="XmlPartManagerBase.ReadElementUri"/>
		/// <seealso cref="XmlPartManagerBase.ReadOpenElement()"/>
		/// <seealso cref="XmlPartManagerBase.ReadCloseElement()"/>
		public override bool ShouldLoadChildren(string strictElementName)
		{
			if (strictElementName == "http://purl.oclc.org/ooxml/spreadsheetml/main/ext")
			{
				string uri;
				SpreadsheetMLMain.ReadExtElement(this, out uri);

				// obviously the markup compatibility and extensibility namespaces are not supported. Same goes for newly supported excel extensibility
				// features. Another thing you may think of are chart extensions. But since we want to preserve all of the information a chart may 
				// have and since we don't parse any of the charting information don't attempt to load the children for any extension elements.
				// In future there may be other extensibility features we will want to study in depth, but until then punt.

				// extensions we support:
				// 200809010 EXT_ID_X12_iWorkbookProperties14 							{CCE6A557-97BC-4b89-ADB6-D9C93CAAB3DF}
				// 200809011 EXT_ID_X12_WorkbookView 									{A8765BA9-456A-4dab-B4F3-ACF838C121DE}
				// 200809031 EXT_ID_X12_IconFilter 										{78C0D931-6437-407d-A8EE-F0AAD7539E65}
				// 200809032 EXT_ID_X12_ConditionalFormattingRuleURI					{B025F937-C7B1-47D3-B67F-A62EFF666E3E}
				// 200809033 EXT_ID_X12_DataValidationUri								{05C60535-1F16-4fd2-B633-F4F36F0B64E0}

				// ignore the others
				if (uri == "{CCE6A557-97BC-4b89-ADB6-D9C93CAAB3DF}" ||
					uri == "{A8765BA9-456A-4dab-B4F3-ACF838C121DE}" ||
					uri == "{78C0D931-6437-407d-A8EE-F0AAD7539E65}" ||
					uri == "{B025F937-C7B1-47D3-B67F-A62EFF666E3E}" ||
					uri == "{05C60535-1F16-4fd2-B633-F4F36F0B64E0}")
				{
					return true;
				}

				return false;
			}

			return base.ShouldLoadChildren(strictElementName);
		}

		#endregion // ShouldLoadChildren

		#region TryOverwriteRoundTripData

		/// <summary>
		/// Called when about to load element information that has been preserved so that the partmanager can modify the 
		/// contents of that element.
		/// </summary>
		/// <param name="elementData">The data collected about the element.</param>
		/// <param name="ancestorStack">The hierarchy of ancestors to this element including the containing element.</param>
		/// <returns>
		/// A value indicating the impact of this operation on the processing of the element data.
		/// </returns>
		/// <seealso cref="UnknownElementCache"/>
		public override OverwriteRoundTripDataResult TryOverwriteRoundTripData(UnknownElementCache elementData, Stack<UnknownElementCache> ancestorStack)
		{
			string elementName = elementData.ElementName.GetStrictQualifiedName(this.ExcelDocumentManager);

			switch (elementName)
			{
				case "http://purl.oclc.org/ooxml/spreadsheetml/main/conditionalFormatting":
					{
						List<object> regions = elementData.RoundTripTag as List<object>;

						if (regions != null)
						{
							StringBuilder sb = new StringBuilder();

							// The stored regions are written back as a space-separated sqref.
							// Cells or regions whose worksheet is now null, for example because
							// they were removed, are dropped.
							foreach (object obj in regions)
							{
								string cellRef = null;

								WorksheetCell cell = obj as WorksheetCell;
								if (cell != null)
								{
									if (cell.Worksheet != null)
										cellRef = cell.ToString(CellReferenceMode.A1, false, true, true);
								}
								else
								{
									WorksheetRegion region = ((WorksheetRegion)obj);
									if (region.Worksheet != null)
										cellRef = region.ToString(CellReferenceMode.A1, false, true, true);
								}

								if (cellRef != null)
								{
									if (sb.Length > 0)
										sb.Append(' ');

									sb.Append(cellRef);
								}
							}

							// If every region is gone, the whole conditionalFormatting element is
							// left out of the saved file.
							if (sb.Length == 0)
								return OverwriteRoundTripDataResult.ElementAndDescendantsWritten;

							for (int i = 0; i < elementData.Attributes.Count; i++)
							{
								AttributeValue attr = elementData.Attributes[i];

								if (attr.AttributeName.LocalName == "sqref")
								{
									elementData.Attributes[i] = new AttributeValue(attr.AttributeName, sb.ToString());
									break;
								}
							}
						}

						break;
					}
				case "http://purl.oclc.org/ooxml/spreadsheetml/main/cfRule":
					{
						WorksheetCellFormatData cellFormatData = elementData.RoundTripTag as WorksheetCellFormatData;

						if (cellFormatData != null)
						{
							// We'll need to assign the correct dxf index at save-time.
							uint index = this.ExcelDocumentManager.SaveManager.AddDxf(cellFormatData);

							for (int i = 0; i < elementData.Attributes.Count; i++)
							{
								AttributeValue attr = elementData.Attributes[i];

								if (attr.AttributeName.LocalName == "dxfId")
								{
									elementData.Attributes[i] = new AttributeValue(attr.AttributeName, index.ToString());
									break;
								}
							}
						}

						break;
					}
				case "http://purl.oclc.org/ooxml/spreadsheetml/main/cfvo":
					{
						Tuple<SingleTargetFormula, string> formulaInfo = elementData.RoundTripTag as Tuple<SingleTargetFormula, string>;

						if (formulaInfo != null)
						{
							WorkbookSaveManagerExcel2007 saveManager = this.ExcelDocumentManager.SaveManager;
							// The formula is re-serialized from the model, so any reference
							// changes made since loading are kept.
							string formula = saveManager.GetSerializableFormula(formulaInfo.Item1);

							for (int i = 0; i < elementData.Attributes.Count; i++)
							{
								AttributeValue attr = elementData.Attributes[i];

								if (attr.AttributeName.LocalName == "val")
								{
									elementData.Attributes[i] = new AttributeValue(attr.AttributeName, formula);
									break;
								}
							}
						}

						break;
					}

				case "http://purl.oclc.org/ooxml/spreadsheetml/main/formula":
					{
						// Also handle the gathering of a 2009 cf rule which may include a conditional formatting 
						// formula. This is the same as the two cf rule scenarios above, except the data is stored
						// in the element value instead of an attribute. This code is invoked when the element is 
						// closed when Excel might be persisting out information about it.
						//
						Tuple<SingleTargetFormula, string> formulaInfo = elementData.RoundTripTag as Tuple<SingleTargetFormula, string>;

						if (formulaInfo != null)
						{
							WorkbookSaveManagerExcel2007 saveManager = this.ExcelDocumentManager.SaveManager;
							elementData.Value = saveManager.GetSerializableFormula(formulaInfo.Item1);
						}

						break;
					}
			}

			return OverwriteRoundTripDataResult.NothingWritten;
		}

		#endregion // TryOverwriteRoundTripData

		#endregion // Overrides

		#region Private

		private void ApplyLegacyShapeData(WorksheetShape shape, LegacyShapeData shapeData)
		{
			string style = shapeData.Style;

			// style is a comma separated list:
			if (style != null)
			{
				bool isHidden = false;

				int index = style.IndexOf("visibility:");

				if (index >= 0)
				{
					int valueStart = index + "visibility:".Length;

					// This compares only the text right after "visibility:", so
					// "visibility:hidden" and "visibility:hiddenX" both count as hidden. Any other
					// value, or no visibility entry at all, leaves the shape visible.
					if (String.Compare(style, valueStart, "hidden", 0, "hidden".Length) == 0)
						isHidden = true;
				}

				shape.Visible = !isHidden;
			}

			// see x5845a - Comment Object and Behaviors
			// for get VML documents the positioning mode impacts whether the x and y
			// values are relative to the top-left corner or the top-left corner of the 
			// anchor cell. for the set these affect the col and row properties which are 
			// zero-based.
			bool sizeWithCells = shapeData.SizeWithCells != true;
			// Both flags are inverted: a SizeWithCells or MoveWithCells value of true yields false
			// here, and a null or false value yields true. So only when both are true does the
			// shape end up as DontMoveOrSizeWithCells; when only SizeWithCells is true it gets
			// MoveWithCells.
			bool moveWithCells = shapeData.MoveWithCells != true;

			if (sizeWithCells)
				shape.PositioningMode = ShapePositioningMode.MoveAndSizeWithCells;
			else if (moveWithCells)
				shape.PositioningMode = ShapePositioningMode.MoveWithCells;
			else
				shape.PositioningMode = ShapePositioningMode.DontMoveOrSizeWithCells;

			// the anchor data is stored:
			int startCol = shapeData.AnchorData[0];
			// AnchorData must hold at least eight entries in the order col, col offset, row, row
			// offset for the start corner, then the same four for the end corner. A shorter array
			// throws here.
			int startColOffsetInPixels = shapeData.AnchorData[1];
			int startRow = shapeData.AnchorData[2];
			int startRowOffsetInPixels = shapeData.AnchorData[3];
			int endCol = shapeData.AnchorData[4];
			int endColOffsetInPixels = shapeData.AnchorData[5];
			int endRow = shapeData.AnchorData[6];
			int endRowOffsetInPixels = shapeData.AnchorData[7];

			// set cell references
			shape.TopLeftCornerCell = this._worksheet.Rows[startRow].Cells[startCol];
			shape.BottomRightCornerCell = this._worksheet.Rows[endRow].Cells[endCol];

			// set offsets
			double startColWidthPixels = this._worksheet.GetColumnWidthInPixels(startCol, true);
			double startRowHeightPixels = this._worksheet.GetRowHeightInPixels(startRow, true);

			// Pixel offsets become a percentage of the anchor cell's width or height. For example,
			// a 32 pixel offset in a 64 pixel wide column gives 50. A zero-sized column or row
			// gives 0 instead of dividing by zero.
			shape.TopLeftCornerPosition = Utilities.CreatePointF(
				(float)(startColWidthPixels == 0 ? 0 : (100 * startColOffsetInPixels) / startColWidthPixels),
				(float)(startRowHeightPixels == 0 ? 0 : (100 * startRowOffsetInPixels) / startRowHeightPixels));

			double endColWidthPixels = this._worksheet.GetColumnWidthInPixels(endCol, true);
			double endRowHeightPixels = this._worksheet.GetRowHeightInPixels(endRow, true);

			shape.BottomRightCornerPosition = Utilities.CreatePointF(
				(float)(endColWidthPixels == 0 ? 0 : (100 * endColOffsetInPixels) / endColWidthPixels),
				(float)(endRowHeightPixels == 0 ? 0 : (100 * endRowOffsetInPixels) / endRowHeightPixels));

			// apply other properties
			uint? shapeId = GetShapeId(shapeData);
			if (shapeId != null)
				shape.ShapeId = (uint)shapeId;

			if (!string.IsNullOrEmpty(shapeData.FmlaLink))
			{
				try
				{
					// An unparsable link formula is swallowed on purpose, so the rest of the shape
					// still loads with FormulaLinkCell left unset.
					shape.FormulaLinkCell = this._worksheet.GetCell(shapeData.FmlaLink);
				}
				catch (Exception)
				{
				}
			}
		}

		private static string DataValidationEscapeDescription(string description)
		{
			if (description == null)
				return null;

			// "\r\n" is replaced first, so that a CRLF pair becomes a single escape and not two.
			string escaped = description.Replace("\r\n", DescriptionNewline);
			escaped = escaped.Replace("\n", DescriptionNewline);
			return escaped;
		}

		private static string DataValidationUnescapeDescription(string description)
		{
			if (description == null)
				return null;

			// Unescaping ignores case, so an escape written in upper or lower case both turn back
			// into "\n".
			return Regex.Replace(description, DescriptionNewline, "\n", RegexOptions.IgnoreCase);
		}

		private string GetColumnString(short columnIndex)
		{
			return CellAddress.GetColumnString(columnIndex, true, this._currentFormatDuringSave, columnIndex);
		}

		private static uint? GetShapeId(LegacyShapeData shapeData)
		{
			// first try the vml specific spid
			uint? shapeId = ParseShapeId(shapeData.SpId);

			if (shapeId != null)
				return shapeId;

			shapeId = ParseShapeId(shapeData.ShapeId);

			if (shapeId != null)
				return shapeId;

			return null;
		}

		private bool Has3dReferences(Formula formula)
		{
			if (formula == null)
				return false;

			// Any external-name or 3D reference token counts, no matter whether it uses the
			// reference, value or array operand class.
			foreach (FormulaToken formulaToken in formula.PostfixTokenList)
			{
				switch (formulaToken.Token)
				{
					case Token.OP_NAMEX:
					case Token.OP_NAMEXA:
					case Token.OP_NAMEXR:
					case Token.OP_REF3d:
					case Token.OP_REF3dA:
					case Token.OP_REF3dR:
					case Token.OP_AREA3d:
					case Token.OP_AREA3dA:
					case Token.OP_AREA3dR:
					case Token.OP_REFERR3d:
					case Token.OP_REFERR3dA:
					case Token.OP_REFERR3dR:
					case Token.OP_AREARR3d:
					case Token.OP_AREARR3dA:
					case Token.OP_AREARR3dR:
						return true;
				}
			}

			return false;
		}

		private static void LoadAutoFilterElement(XmlPartManagerBase partManager)
		{
			ObjectModelWorksheetPartManager partManagerImpl = partManager as ObjectModelWorksheetPartManager;
			string rangeRef;
			SpreadsheetMLMain.ReadAutoFilterElement(partManager, out rangeRef);

			if (false == string.IsNullOrEmpty(rangeRef))
			{
				int rowIndex1, rowIndex2;
				short columnIndex1, columnIndex2;
				Worksheet worksheet = partManagerImpl._worksheet;
				Workbook workbook = worksheet.Workbook;

				Utilities.ParseRegionAddress(
					rangeRef,
					workbook.CurrentFormat,
					CellReferenceMode.A1,
					CultureInfo.InvariantCulture,
					null,
					-1,
					out rowIndex1,
					out columnIndex1,
					out rowIndex2,
					out columnIndex2);

				WorksheetRegionAddress region = new WorksheetRegionAddress(rowIndex1, rowIndex2, columnIndex1, columnIndex2);
				CustomView view = partManager.ContextStack.Get<CustomView>();
				// Inside a custom view, the filter range belongs to that view's settings rather
				// than to the worksheet's own.
				WorksheetFilterSettings filterSettings = view != null ? view.GetFilterSettings(partManagerImpl._worksheet, true) : partManagerImpl._worksheet.FilterSettings;
				filterSettings.SetRegion(region.ToString(false, false, worksheet.CurrentFormat, CellReferenceMode.A1), CellReferenceMode.A1);
				// This stays true until the autoFilter end element clears it. It is only set when
				// a non-empty ref was read.
				partManagerImpl._loadingAutoFilter = true;
			}
		}

		private static void LoadAutoFilterEndElement(XmlPartManagerBase partManager)
		{
			ObjectModelWorksheetPartManager partManagerImpl = partManager as ObjectModelWorksheetPartManager;
			partManagerImpl._loadingAutoFilter = false;
		}

		private static void LoadBrkElement(XmlPartManagerBase partManager)
		{
			PrintOptions printOptions = partManager.ContextStack.Get<PrintOptions>();
			if (printOptions == null) return;

			HorizontalPageBreakCollection rowBreaks = partManager.ContextStack.Get<HorizontalPageBreakCollection>();
			VerticalPageBreakCollection columnBreaks = partManager.ContextStack.Get<VerticalPageBreakCollection>();
			if (rowBreaks == null && columnBreaks == null) return;

			uint id;
			uint? min, max;
			bool manualBreak, pivotTable;
			SpreadsheetMLMain.ReadBrkElement(partManager, out id, out min, out max, out manualBreak, out pivotTable);
			Workbook workbook = GetExcelDocumentManager(partManager).Workbook;

			// Which collection the breaks were pushed under decides the break type. A colBreaks
			// context makes vertical breaks, and anything else makes horizontal ones.
			bool columnPageBreak = columnBreaks != null;
			int? minIndex = min != null ? (int?)min : null;
			int? maxIndex = max != null ? (int?)max : null;
			PageBreak pageBreak = !columnPageBreak
				? new HorizontalPageBreak((int)id, minIndex, maxIndex)
				: new VerticalPageBreak((int)id, minIndex, maxIndex);
			pageBreak.ManuallyCreated = manualBreak;
			pageBreak.CreatedByPivotTable = pivotTable;

			pageBreak.PrintArea = printOptions.PrintAreas.GetPrintArea(pageBreak.Id, pageBreak.Min, pageBreak.Max, columnPageBreak);

			if (columnPageBreak) columnBreaks.Add((VerticalPageBreak)pageBreak);
			else rowBreaks.Add((HorizontalPageBreak)pageBreak);
		}

		private static void LoadCElement(XmlPartManagerBase partManager)
		{
			WorksheetRow currentRow = partManager.ContextStack.Get<WorksheetRow>();
			if (currentRow == null) return;

			string referenceAddress = default(string);
			uint styleId = default(uint);
			ST_CellType dataType = default(ST_CellType);
			uint cellMetadataIndex = default(uint), valueMetadataIndex = default(uint);
			bool showPhonetic = default(bool);

			SpreadsheetMLMain.ReadCElement(partManager, out referenceAddress, out styleId, out dataType, out cellMetadataIndex, out valueMetadataIndex, out showPhonetic);
			ObjectModelWorksheetPartManager omPartManager = (ObjectModelWorksheetPartManager)partManager;
			ObjectModelExcelDocumentManager excelDocumentManager = GetExcelDocumentManager(partManager);
			if (referenceAddress != null)
			{
				int unused;
				// An explicit r attribute resets the column cursor. When it is absent, the cell
				// takes the column after the last loaded one. The unchecked cast wraps instead of
				// throwing if the index passes short.MaxValue.
				if (Utilities.ParseA1CellAddress(referenceAddress, WorkbookFormat.Excel2007, CultureInfo.InvariantCulture, out omPartManager._currentColumnIndex, out unused))
					currentRow.Cells.LastLoadedIndex = omPartManager._currentColumnIndex;
			}
			else
				currentRow.Cells.LastLoadedIndex = omPartManager._currentColumnIndex = unchecked((short)(++currentRow.Cells.LastLoadedIndex));

			WorksheetCellFormatData xf;
			// A style index beyond the loaded cell formats falls back to the workbook default
			// format and is not rejected.
			if (styleId < excelDocumentManager.LoadManager.CellXfs.Count)
				xf = excelDocumentManager.LoadManager.CellXfs[(int)styleId].FormatDataObject;
			else
			{
				xf = excelDocumentManager.Workbook.CellFormats.DefaultElement;
			}

			// OPTIMIZATION - instead of setting the style directly on the data object here, let the
			// caller do it so that it can optimize this by knowing that this is a set of cells that it can
			// have style applied all at once
			currentRow.SetCellFormatWhileLoading(omPartManager._currentColumnIndex, xf);

			// The cell type is pushed so the value and formula children can see it. The matching
			// end handler is expected to pop it.
			partManager.ContextStack.Push(KnownBoxes.Get(dataType));
		}

		private static void LoadColBreaksElement(XmlPartManagerBase partManager)
		{
			PrintOptions printOptions = partManager.ContextStack.Get<PrintOptions>();
			if (printOptions == null) return;

			uint count, manualBreakCount;
			SpreadsheetMLMain.ReadColBreaksElement(partManager, out count, out manualBreakCount);
			// Child brk elements find this collection on the context stack and, through it, know
			// they are column breaks.
			partManager.ContextStack.Push(printOptions.VerticalPageBreaks);
		}

		private static void LoadColElement(XmlPartManagerBase partManager)
		{
			((ObjectModelWorksheetPartManager)partManager).LoadColElement();
		}

		private void LoadColElement()
		{
			uint minimum, maximum;
			double? width;
			uint xf;
			bool hidden, bestFit, customWidth, phonetic;
			byte outlineLevel;
			bool collapsed;
			SpreadsheetMLMain.ReadColElement(this, out minimum, out maximum, out width, out xf, out hidden, out bestFit, out customWidth, out phonetic, out outlineLevel, out collapsed);
			ObjectModelExcelDocumentManager excelDocumentManager = GetExcelDocumentManager(this);
			Workbook wb = excelDocumentManager.Workbook;
			int columnPixelWidth = _worksheet.DefaultColumnWidth;

			if (width != null)
			{
				// The col width is a character count scaled to 256ths. For example, a width of
				// 8.43 gives 2158 (8.43 * 256 = 2158.08, rounded away from zero). Despite the
				// variable name, the value is in those units and not in pixels.
				columnPixelWidth = (int)MathUtilities.MidpointRoundingAwayFromZero((double)width * 256.0);

				// Setting the default width causes the entire column block to be processed
				// on each iteration. this results in a very poor first-time load performance
				// when there is no width set in the model. the col element tells us what the
				// default is. if our default is 0 then go ahead and set the worksheet's default
				// even if this particular range of columns is different. otherwise we will process
				// the default again in the final iteration (since the default setting will be placed
				// in the containing workbook object model via the preceding code).
				//
				if (maximum == 16384 && _worksheet.DefaultColumnWidth == 0)
					_worksheet.DefaultColumnWidth = columnPixelWidth;
			}

			bool hasData = false;

			// A column block is handed to the worksheet only when something differs from the
			// defaults. Plain columns stay out of the model and keep loading cheap.
			if (customWidth == true)
				hasData = true;
			else if (columnPixelWidth != _worksheet.DefaultColumnWidth)
				hasData = true;
			else if (hidden == true)
				hasData = true;
			else if (outlineLevel > 0)
				hasData = true;

			WorksheetCellFormatData xfData = null;
			// An xf index outside the loaded CellXfs, or one equal to the workbook default format,
			// leaves xfData null.
			if (xf < excelDocumentManager.LoadManager.CellXfs.Count)
			{
				WorksheetCellFormatData loadedXfData = excelDocumentManager.LoadManager.CellXfs[(int)xf].FormatDataObject;

				// the format may have been set in which case we should allow the row/col
				// object to at least be applied
				if (loadedXfData.EqualsInternal(wb.CellFormats.DefaultElement) == false)
				{
					xfData = loadedXfData;
					hasData = true;
				}
			}

			if (hasData == false)
				return;

			// The col element's min and max are 1-based and inclusive, while the model's columns
			// are 0-based.
			_worksheet.OnColumnBlockLoaded((short)(minimum - 1), (short)(maximum - 1), columnPixelWidth, hidden, outlineLevel, xfData, customWidth);
		}

		private static void LoadColsElement(XmlPartManagerBase partManager)
		{
		}

		private static void LoadConditionalFormattingsElement2009(XmlPartManagerBase partManager)
		{
			// the container for 2009 conditional formatting
		}

		private static void LoadConditionalFormattingElement2009(XmlPartManagerBase partManager)
		{
			ObjectModelWorksheetPartManager partManagerImpl = partManager as ObjectModelWorksheetPartManager;

			// arbitrarily we will prioritize the old cf Element over the new. if there isn't a cf element below
			// we no longer serialize out the shared information in the conditionalFormatting/icons element so if
			// no cf was stored there we'll treat the x14 version as authoritative
			if (partManagerImpl._conditionalFormatInfo == null)
				partManagerImpl._conditionalFormatInfo = new ConditionalFormatInfo(partManagerImpl._worksheet, partManagerImpl.ExcelDocumentManager.LoadManager);

			partManagerImpl.ContextStack.Push(partManagerImpl._conditionalFormatInfo);
		}

		private static void LoadConditionalFormattingElement(XmlPartManagerBase partManager)
		{
			ObjectModelWorksheetPartManager partManagerImpl = partManager as ObjectModelWorksheetPartManager;
			List<string> regions;
			bool pivotTable;
			SpreadsheetMLMain.ReadConditionalFormattingElement(partManager, out regions, out pivotTable);
			Worksheet worksheet = partManagerImpl._worksheet;

			// Each classic conditionalFormatting element reuses one info object. Reset clears the
			// previous element's regions before the new ones are filled in.
			if (partManagerImpl._conditionalFormatInfo == null)
				partManagerImpl._conditionalFormatInfo = new ConditionalFormatInfo(worksheet, partManagerImpl.ExcelDocumentManager.LoadManager);
			else
				partManagerImpl._conditionalFormatInfo.Reset();

			ConditionalFormatInfo info = partManagerImpl._conditionalFormatInfo;
			info.IsPivotTable = pivotTable;
			ConditionalFormatInfo.PopulateRegions(info, regions);

			partManagerImpl.ContextStack.Push(partManagerImpl._conditionalFormatInfo);
		}

		private static void LoadConditionalFormattingEndElement(XmlPartManagerBase partManager)
		{
			ObjectModelWorksheetPartManager partManagerImpl = partManager as ObjectModelWorksheetPartManager;
			partManagerImpl.ContextStack.Pop();
		}

		private static void LoadConditionalFormattingEndElement2009(XmlPartManagerBase partManager)
		{
			ObjectModelWorksheetPartManager partManagerImpl = partManager as ObjectModelWorksheetPartManager;
			ConditionalFormatInfo info = partManagerImpl._conditionalFormatInfo;

			if (!ConditionalFormatInfo.Assert(info))
				return;

			// 2009 rules with no classic counterpart are parked in TempRules until their regions
			// are known. They are committed here and inherit the element's pivot-table flag.
			foreach (CfRuleInfo ruleInfo in info.TempRules)
			{
				// Materialize this with its regions
				ruleInfo.SetRegions(info);

				// assume the pivot table setting like the cf rules
				ruleInfo.IsPivotTable = info.IsPivotTable;

				info.Rules.Add(ruleInfo);
			}

			// TempRules is cleared so that rules are never added twice by a later 2009 element.
			info.TempRules.Clear();
			info.Reset();

			partManagerImpl.ContextStack.Pop();
		}

		private static void LoadCfRuleElement2009(XmlPartManagerBase partManager)
		{
			ObjectModelWorksheetPartManager partManagerImpl = partManager as ObjectModelWorksheetPartManager;
			ConditionalFormatInfo info = partManagerImpl._conditionalFormatInfo;

			if (!ConditionalFormatInfo.Assert(info))
				return;

			// create a new rule object
			CfRuleInfo rule = CfRuleInfo.FromElement2009(info, partManager);
			info.CurrentRule = rule;
		}

		private static void LoadCfRuleEndElement2009(XmlPartManagerBase partManager)
		{
			ObjectModelWorksheetPartManager partManagerImpl = partManager as ObjectModelWorksheetPartManager;
			ConditionalFormatInfo info = partManagerImpl._conditionalFormatInfo;

			if (!ConditionalFormatInfo.Assert(info))
				return;

			CfRuleInfo rule = info.CurrentRule;

			if (!CfRuleInfo.Assert(rule))
				return;

			CfRuleInfo pendingRule = null;

			// A rule whose id is already pending came first in the classic section. The x14 data
			// is merged into it instead of creating a second rule.
			if (!string.IsNullOrEmpty(rule.Id) && info.ExtLstPending.TryGetValue(rule.Id, out pendingRule))
			{
				// if we can remove it from the pending collection then the cf rule was serialized before the extLst
				// so we just need to provide it with the x14 extended data
				pendingRule.SetX14Rule(rule);
				info.ExtLstPending.Remove(rule.Id);
			}
			else
			{
				// otherwise, we will need to store it as a temp rule until we can get the region information to add it to
				// the correct part manager
				info.TempRules.Add(rule);
			}
		}
		#endregion // Private
		#endregion // Methods
	}
}
