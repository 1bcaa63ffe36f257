/*
 * Loads the contents of a worksheet XML part into the worksheet object model: data validations,
 * cell formulas, hyperlinks, inline strings, legacy drawings and cell comments, merged cells,
 * filters, outline settings and print settings. Most static handlers take the generic part manager
 * and either read the element and apply it, or cast to ObjectModelWorksheetPartManager and forward
 * to an instance method that works on _worksheet. Handlers share state through the context stack:
 * a DVInfo gathers a validation's sqref, rule and formula texts until its end element; a
 * FormattedStringElement lives from an inline string's start to its end; and the current
 * WorksheetRow plus _currentColumnIndex locate the cell being filled. Shared formulas are kept in
 * _sharedFormulas by their si number, so a master cell must be read before the cells that refer to
 * it. Legacy drawing handlers take and remove raw entries that the load manager keeps in
 * LegacyDrawingDocuments.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	/// <summary>
	/// Object model worksheet part manager that handles loading the content to the object model.
	/// </summary>
	internal sealed partial class ObjectModelWorksheetPartManager : WorksheetPartManager
	{

		/// <summary>
		/// Runs when a data validation element closes and turns the collected DVInfo into a rule on
		/// the worksheet, then parses its formula texts into that rule; if the DVInfo, its sqref or
		/// its rule is missing, nothing is added.
		/// </summary>
		private void LoadDataValidationEndElement()
		{
			DVInfo dvInfo = this.ContextStack.Get<DVInfo>();

			if (dvInfo == null || dvInfo.Sqref == null || dvInfo.Rule == null)
				return;

			WorksheetReferenceCollection references = new WorksheetReferenceCollection(_worksheet);
			references.Add(dvInfo.Sqref, CellReferenceMode.A1);
			_worksheet.DataValidationRules.AddInternal(dvInfo.Rule, references);

			WorksheetCell currentCell;

			// Validation formulas are relative to an origin cell: a single region with no space,
			// such as "B2:C5", uses its top-left cell B2, while a list such as "B2 D4" or several
			// regions falls back to A1.
			if (references.Regions.Count == 1 && dvInfo.Sqref.IndexOf(' ') < 0)
				currentCell = references.TopLeftCell;
			else
				currentCell = _worksheet.GetCell("A1", CellReferenceMode.A1);

			// Each formula text is parsed with the rule's FormulaType and handed to the matching
			// setter, so a rule keeps only the formulas that were present in the file.
			if (dvInfo.Formula1 != null)
			{
				LoadCT_FormulaElement(this, currentCell, dvInfo.Formula1, dvInfo.Rule.FormulaType,
					dvInfo.Rule.SetFormula1);
			}

			if (dvInfo.Formula2 != null)
			{
				LoadCT_FormulaElement(this, currentCell, dvInfo.Formula2, dvInfo.Rule.FormulaType,
					dvInfo.Rule.SetFormula2);
			}
		}

		private static void LoadDataValidationsElement(XmlPartManagerBase partManager)
		{
			bool disablePrompts;
			uint? xWindow;
			uint? yWindow;
			uint? count;

			// The element can appear in the 2009 SpreadsheetML extension namespace or in the main
			// namespace; the strictly qualified name picks which reader consumes its attributes.
			if (partManager.XmlReadManager.CurrentElementName.GetStrictQualifiedName(partManager.DocumentManager) == "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/dataValidations")
				NamespaceDefinitions.SpreadsheetML2009Main.ReadDataValidationsElement(partManager,
					out disablePrompts, out xWindow, out yWindow, out count);
			else
				NamespaceDefinitions.SpreadsheetMLMain.ReadDataValidationsElement(partManager,
					out disablePrompts, out xWindow, out yWindow, out count);
		}

		private static void LoadDimensionElement(XmlPartManagerBase partManager)
		{
			string dataRange;

			NamespaceDefinitions.SpreadsheetMLMain.ReadDimensionElement(partManager,
				out dataRange);
		}

		private static void LoadDrawingElement(XmlPartManagerBase partManager)
		{
			((ObjectModelWorksheetPartManager)partManager).LoadDrawingElement();
		}

		/// <summary>
		/// The drawing part has already been read, and its root-level shapes are waiting in the
		/// load manager keyed by part path; this finds them by the relationship id and attaches
		/// each one to this worksheet, attaching nothing when the path has no entry.
		/// </summary>
		private void LoadDrawingElement()
		{
			string id;

			NamespaceDefinitions.SpreadsheetMLMain.ReadDrawingElement(this,
				out id);

			ObjectModelExcelDocumentManager excelDocumentManager = this.ExcelDocumentManager;
			WorkbookLoadManagerExcel2007 loadManager = excelDocumentManager.LoadManager;
			// The relationship id is resolved to the target part path, which must match the key
			// that was used when the drawing part's shapes were stored.
			string path = PackageUtilities.GetTargetPartPath(excelDocumentManager.GetRelationshipFromActivePart(id)).OriginalString;
			List<WorksheetShape> shapes;

			if (loadManager.RootLevelShapesByDrawingPartName.TryGetValue(path, out shapes))
			{
				foreach (WorksheetShape shape in shapes)
				{
					loadManager.AttachRootLevelShapeToWorksheet(_worksheet, shape);
				}
			}
		}

		private static void LoadExtElement(XmlPartManagerBase partManager)
		{
			string url;

			NamespaceDefinitions.SpreadsheetMLMain.ReadExtElement(partManager,
				out url);
		}

		private static void LoadExtLstElement(XmlPartManagerBase partManager)
		{
		}

		/// <summary>
		/// Handles a cell's formula element; it does nothing unless a WorksheetRow is on the
		/// context stack, and the column comes from _currentColumnIndex, which the enclosing cell
		/// element set.
		/// </summary>
		private static void LoadFElement(XmlPartManagerBase partManager)
		{
			ObjectModelWorksheetPartManager pm = (ObjectModelWorksheetPartManager)partManager;
			WorksheetRow currentRow = partManager.ContextStack.Get<WorksheetRow>();

			if (currentRow == null)
				return;

			ST_CellFormulaType type = default(ST_CellFormulaType);
			bool alwaysCalculate = false;
			string sqref = null;
			bool dt2D = false, dtr = false, del1 = false, del2 = false;
			string ref1 = null, ref2 = null;
			bool ca = false;
			uint? si = null;
			bool bx = false;
			string xmlFormula = null;

			NamespaceDefinitions.SpreadsheetMLMain.ReadFElement(partManager, out
				type, out alwaysCalculate, out sqref, out dt2D, out dtr, out
				del1, out del2, out ref1, out ref2, out ca,
				out si, out bx, out xmlFormula);

			Worksheet worksheet = currentRow.Worksheet;
			ObjectModelExcelDocumentManager excelDocumentManager = GetExcelDocumentManager(partManager);
			Workbook workbook = excelDocumentManager.Workbook;
			WorksheetCell cellR1 = null, cellR2 = null;

			// With fullCalcOnLoad every formula of the file is calculated after loading.
			ca |= excelDocumentManager.LoadManager.FullCalcOnLoad;

			// The r1 and r2 attributes are A1 addresses of data table input cells; an address that
			// does not parse leaves its cell null.
			if (ref1 != null)
			{
				short ref1ColumnIndex;
				int ref1RowIndex;

				if (Utilities.ParseA1CellAddress(ref1, WorkbookFormat.Excel2007,
					System.Globalization.CultureInfo.InvariantCulture,
					out ref1ColumnIndex, out ref1RowIndex))
				{
					cellR1 = worksheet.Rows[ref1RowIndex].Cells[ref1ColumnIndex];
				}
			}

			if (ref2 != null)
			{
				short ref2ColumnIndex;
				int ref2RowIndex;

				if (Utilities.ParseA1CellAddress(ref2, WorkbookFormat.Excel2007,
					System.Globalization.CultureInfo.InvariantCulture,
					out ref2ColumnIndex, out ref2RowIndex))
				{
					cellR2 = worksheet.Rows[ref2RowIndex].Cells[ref2ColumnIndex];
				}
			}

			// The sqref is the range that an array formula or data table covers; it stays null
			// when the attribute is absent.
			WorksheetRegion formulaSqrefRegion = (sqref == null)
				? null
				: Utilities.ParseA1RegionAddress(sqref, worksheet,
					System.Globalization.CultureInfo.InvariantCulture);
			Formula formula;

			WorkbookLoadManagerExcel2007.PreprocessLoadedFormula(ref xmlFormula);

			switch (type)
			{
				// Shared formulas: the master cell carries the text and the si number, is
				// converted to a shared form relative to its own cell, is registered with the
				// worksheet for the sqref region, and is stored under si. Dependent cells carry
				// only si and apply the stored formula from the master's owning cell to the
				// current cell; if that si has not been stored yet, nothing is applied.
				case ST_CellFormulaType.shared:
					if (xmlFormula != null)
					{
						FormulaParseException parseError;
						formula = Excel.FormulaUtilities.FormulaParser.ParseFormula(xmlFormula, CellReferenceMode.A1, FormulaType.SharedFormula, workbook.CurrentFormat, System.Globalization.CultureInfo.InvariantCulture, excelDocumentManager.LoadManager.OrderedExternalReferences, currentRow.Index, pm._currentColumnIndex, out parseError);

						// A parse error stops loading by throwing; the parsed result itself is
						// replaced by the next parse.
						if (parseError != null)
							throw parseError;

						formula = Formula.Parse(xmlFormula, CellReferenceMode.A1, FormulaType.Formula, workbook.CurrentFormat, System.Globalization.CultureInfo.InvariantCulture, excelDocumentManager.LoadManager.OrderedExternalReferences);

						formula = formula.ToSharedFormula(currentRow.Index, pm._currentColumnIndex, workbook.CurrentFormat);
						if (ca)
							formula.IsDirtyOnLoad = ca;
						worksheet.OnSharedFormulaApplied(formula, worksheet.GetRegion(sqref, CellReferenceMode.A1));
						formula.ApplyTo(currentRow, pm._currentColumnIndex, ApplyFormulaFlags.None);

						if (si != null)
							pm._sharedFormulas.Add((int)si, currentRow.GetCellFormulaInternal(pm._currentColumnIndex));
					}
					else if (si != null && pm._sharedFormulas.TryGetValue((int)si, out formula))
						formula.ApplyTo(formula.OwningCellRow, formula.OwningCellColumnIndex, currentRow, pm._currentColumnIndex, ApplyFormulaFlags.None);

					// The formula put in the cell (the master's as well) is the one that calculates.
					formula = currentRow.GetCellFormulaInternal(pm._currentColumnIndex);
					if (ca && formula != null)
						formula.IsDirtyOnLoad = ca;
					break;

				// Normal formulas are parsed in a context built for the current cell. With
				// duplicate-parsing optimization on, a text already seen is cloned from
				// _parsedNormalFormulas; for example, ten cells holding "SUM(A1:A3)" parse once
				// and clone nine times.
				case ST_CellFormulaType.normal:
					if (xmlFormula != null)
					{
						FormulaType ft = FormulaType.Formula;
						Excel.FormulaUtilities.FormulaContext context = Excel.FormulaUtilities.FormulaParser.CreateFormulaContext(excelDocumentManager.Workbook, worksheet, currentRow, pm._currentColumnIndex, System.Globalization.CultureInfo.InvariantCulture, CellReferenceMode.A1, ft);

						if (excelDocumentManager.LoadManager.IsDuplicateFormulaParsingOptimized
							&& pm._parsedNormalFormulas.TryGetValue(xmlFormula, out formula))
						{
							// Cloning gives each cell its own instance instead of the cached one,
							// which the cell would otherwise share.
							formula = formula.Clone();
						}
						else
						{
							formula = Formula.Parse(xmlFormula, ft, context, excelDocumentManager.LoadManager.OrderedExternalReferences);
							// The cache is written whenever a parse happens, including when the
							// optimization is off.
							pm._parsedNormalFormulas[xmlFormula] = formula;
						}

						if (ca)
							formula.IsDirtyOnLoad = ca;

						formula.ApplyTo(currentRow, pm._currentColumnIndex, ApplyFormulaFlags.None);
					}
					break;

				// Array formulas are parsed as ArrayFormula and applied to the whole sqref region;
				// with no region, nothing is applied.
				case ST_CellFormulaType.array:
					if (xmlFormula != null)
					{
						formula = Formula.Parse(xmlFormula, CellReferenceMode.A1, FormulaType.ArrayFormula, excelDocumentManager.Workbook.CurrentFormat, System.Globalization.CultureInfo.InvariantCulture, excelDocumentManager.LoadManager.OrderedExternalReferences);
						if (ca)
							formula.IsDirtyOnLoad = ca;

						if (formulaSqrefRegion != null)
							formula.ApplyTo(formulaSqrefRegion);
					}
					break;

				// Data tables: the sqref holds only the result cells, so the region is widened one
				// row up and one column left to take in the formula row and column; for example
				// B2:D5 becomes A1:D5. A two-input table uses r1 as row input and r2 as column
				// input, a row table uses r1 as row input, and otherwise r1 is the column input.
				case ST_CellFormulaType.dataTable:
					if (formulaSqrefRegion != null)
					{
						formulaSqrefRegion = worksheet.GetCachedRegion(formulaSqrefRegion.FirstRow - 1, formulaSqrefRegion.FirstColumn - 1, formulaSqrefRegion.LastRow, formulaSqrefRegion.LastColumn);
						WorksheetCell cellRowInput = null, cellColInput = null;

						if (dt2D)
						{
							cellRowInput = cellR1;
							cellColInput = cellR2;
						}
						else if (dtr)
						{
							cellRowInput = cellR1;
						}
						else
						{
							cellColInput = cellR1;
						}

						worksheet.DataTables.Add(formulaSqrefRegion, cellColInput, cellRowInput);
					}

					break;
			}
		}

		/// <summary>
		/// Handles a formula element from the extension namespace, which several owners use. The
		/// sparkline deserializer gets the first chance to claim it; otherwise an open conditional
		/// format takes it, then an open data validation; with none of them, the element is
		/// ignored.
		/// </summary>
		private static void LoadFElement_XM(XmlPartManagerBase partManager)
		{
			if (SparklinesDeserializer.LoadF(partManager))
				return;

			ObjectModelWorksheetPartManager pm = (ObjectModelWorksheetPartManager)partManager;
			ConditionalFormatInfo cfInfo = pm == null ? null : pm.ContextStack.Get<ConditionalFormatInfo>();

			if (cfInfo != null)
				LoadFElement2006(partManager);
			else
			{
				DVInfo dvInfo = partManager.ContextStack.Get<DVInfo>();

				if (dvInfo == null)
					return;

				string formula;

				NamespaceDefinitions.Excel2006Main.ReadFElement(partManager,
					out formula);

				// Formula1IsActive is set true by the formula1 extension element and false by the
				// formula2 one, so the text goes to whichever wrapper was opened last.
				if (dvInfo.Formula1IsActive)
					dvInfo.Formula1 = formula;
				else
					dvInfo.Formula2 = formula;
			}
		}

		/// <summary>
		/// Runs when a filter column closes and builds a column filter from the filter gathered
		/// while reading its children. Inside a custom view the filter goes to that view's settings
		/// for this worksheet, otherwise to the worksheet's own settings; nothing is added without
		/// a context, a worksheet or a filter.
		/// </summary>
		private static void LoadFilterColumnEndElement(XmlPartManagerBase partManager)
		{
			ObjectModelTablePartManager.FilterColumnElementContext context = partManager.ContextStack.Get<ObjectModelTablePartManager.FilterColumnElementContext>();
			Worksheet worksheet = ((ObjectModelWorksheetPartManager)partManager)._worksheet;

			if (context == null || worksheet == null)
				return;

			if (null == context.Filter)
				return;

			CustomView cv = partManager.ContextStack.Get<CustomView>();
			Filtering.WorksheetFilterSettings settings = cv != null ? cv.GetFilterSettings(worksheet, true) : worksheet.FilterSettings;
			Filtering.WorksheetColumnFilter filter = new Filtering.WorksheetColumnFilter(settings, context.ColumnIndex);
			filter.InitializeFilter(context.Filter);
			// The link is set both ways, the column filter wrapping the loaded filter and the
			// loaded filter pointing back to it, before it joins the settings.
			context.Filter.SetOwner(filter);

			settings.AddFilter(filter);
		}

		/// <summary>
		/// The main-namespace formula1 text is stored raw in DVInfo and parsed only when the
		/// validation element closes.
		/// </summary>
		private static void LoadFormula1Element(XmlPartManagerBase partManager)
		{
			DVInfo dvInfo = partManager.ContextStack.Get<DVInfo>();

			if (dvInfo == null)
				return;

			NamespaceDefinitions.SpreadsheetMLMain.ReadFormula1Element(partManager,
				out dvInfo.Formula1);
		}

		/// <summary>
		/// In the extension form the text comes in a nested formula element, so this only marks
		/// which slot that element fills.
		/// </summary>
		private static void LoadFormula1_ExtElement(XmlPartManagerBase partManager)
		{
			DVInfo dvInfo = partManager.ContextStack.Get<DVInfo>();

			if (dvInfo == null)
				return;

			dvInfo.Formula1IsActive = true;
		}

		private static void LoadFormula2Element(XmlPartManagerBase partManager)
		{
			DVInfo dvInfo = partManager.ContextStack.Get<DVInfo>();

			if (dvInfo == null)
				return;

			NamespaceDefinitions.SpreadsheetMLMain.ReadFormula2Element(partManager,
				out dvInfo.Formula2);
		}

		private static void LoadFormula2_ExtElement(XmlPartManagerBase partManager)
		{
			DVInfo dvInfo = partManager.ContextStack.Get<DVInfo>();

			if (dvInfo == null)
				return;

			dvInfo.Formula1IsActive = false;
		}

		/// <summary>
		/// Print options come from the context stack, so the same handler serves any element that
		/// pushed a PrintOptionsBase; of the four flags read, only margin alignment and scaling are
		/// applied.
		/// </summary>
		internal static void LoadHeaderFooterElement(XmlPartManagerBase partManager)
		{
			PrintOptionsBase printOptions = partManager.ContextStack.Get<PrintOptionsBase>();

			if (printOptions == null)
				return;

			bool differentOddEven, differentFirst, scaleWithDoc, alignWithMargins;

			NamespaceDefinitions.SpreadsheetMLMain.ReadHeaderFooterElement(partManager,
				out differentOddEven, out differentFirst, out scaleWithDoc, out alignWithMargins);

			printOptions.AlignHeadersAndFootersWithMargins = alignWithMargins;
			printOptions.ScaleHeadersAndFootersWithDocument = scaleWithDoc;
		}

		private static void LoadHyperlinkElement(XmlPartManagerBase partManager)
		{
			((ObjectModelWorksheetPartManager)partManager).LoadHyperlinkElement();
		}

		/// <summary>
		/// Builds a hyperlink for the region in the ref attribute. A missing display text is taken
		/// from the region's top-left cell only when that cell holds a string value. The
		/// relationship id, if present, resolves to a Uri or a string, and that target is combined
		/// with the in-document location.
		/// </summary>
		private void LoadHyperlinkElement()
		{
			string refAttr;
			string id;
			string location;
			string tooltip;
			string display;

			NamespaceDefinitions.SpreadsheetMLMain.ReadHyperlinkElement(this,
				out refAttr, out id, out location, out tooltip, out display);

			WorksheetRegion worksheetRegion = _worksheet.GetRegion(refAttr, CellReferenceMode.A1);

			if (display == null)
			{
				object cellValue = worksheetRegion.TopRow.GetCellValueRaw(worksheetRegion.FirstColumnInternal);

				if (WorksheetCellBlock.IsStringValue(cellValue))
					display = cellValue.ToString();
			}

			string refAttrHyperlinkActualTarget = null;

			if (id != null)
			{
				object o = this.DocumentManager.GetRelationshipDataFromActivePart(id);

				Uri uri = o as Uri;

				if (uri != null)
				{
					// Absolute non-file URIs are escaped; when escaping the normalized form
					// throws, the original string is escaped instead.
					if (uri.IsAbsoluteUri && uri.Scheme.ToLower() != "file")
					{
						// Some uris may not comply with the generic URI syntax, so the encoding is done in a try/catch.
						try
						{
							refAttrHyperlinkActualTarget = Uri.EscapeUriString(uri.ToString());
						}
						catch
						{
							refAttrHyperlinkActualTarget = Uri.EscapeUriString(uri.OriginalString);
						}
					}
					else
					{
						// File URIs become a local path, and relative URIs keep their text, with
						// the original string used if ToString throws.
						if (uri.IsAbsoluteUri)
							refAttrHyperlinkActualTarget = uri.LocalPath;
						else
						{
							try
							{
								refAttrHyperlinkActualTarget = uri.ToString();
							}
							catch
							{
								refAttrHyperlinkActualTarget = uri.OriginalString;
							}
						}
					}
				}
				else if (o is string)
				{
					refAttrHyperlinkActualTarget = (string)o;
				}
			}

			object target = WorkbookLoadManager.CombineHyperlinkTargetAndLocation(_worksheet.Workbook,
				refAttrHyperlinkActualTarget, location);

			WorksheetHyperlink hyperlink = new WorksheetHyperlink(worksheetRegion, target, display, tooltip);
			// The link is flagged when a location was given and the combined target is exactly
			// that location string.
			hyperlink.IsInvalidTargetLocation = (location != null &&
				target is string && location == (string)target);
			_worksheet.Hyperlinks.Add(hyperlink);
		}

		private static void LoadHyperlinksElement(XmlPartManagerBase partManager)
		{
		}

		/// <summary>
		/// Pushes an empty FormattedStringElement that the inline string's runs fill before the end
		/// element reads it.
		/// </summary>
		private static void LoadIsElement(XmlPartManagerBase partManager)
		{
			partManager.ContextStack.Push(new FormattedStringElement());
		}

		private static void LoadIsEndElement(XmlPartManagerBase partManager)
		{
			WorksheetRow worksheetRow = partManager.ContextStack.Get<WorksheetRow>();
			FormattedStringElement formattedStringElement = partManager.ContextStack.Get<FormattedStringElement>();

			if (worksheetRow == null || formattedStringElement == null)
				return;

			ObjectModelWorksheetPartManager pm = (ObjectModelWorksheetPartManager)partManager;

			// Text with run formatting becomes a FormattedString tied to the workbook; plain text
			// is stored as an ordinary string.
			if (formattedStringElement.HasFormatting)
				worksheetRow.SetCellValue(pm._currentColumnIndex, new FormattedString(worksheetRow.Worksheet.Workbook, formattedStringElement));
			else
				worksheetRow.SetCellValue(pm._currentColumnIndex, formattedStringElement.UnformattedString);
		}

		private static void LoadLegacyDrawingElement(XmlPartManagerBase partManager)
		{
			((ObjectModelWorksheetPartManager)partManager).LoadLegacyDrawingElement();
		}

		/// <summary>
		/// Applies the legacy VML drawing that was already parsed into LegacyShapeData. Shapes
		/// placed on a cell that has comment data become that comment's appearance, and every other
		/// shape with an id becomes an UnknownShape; external relationships or missing part data
		/// end the method early.
		/// </summary>
		private void LoadLegacyDrawingElement()
		{
			string id;

			NamespaceDefinitions.SpreadsheetMLMain.ReadLegacyDrawingElement(this,
				out id);

			ObjectModelExcelDocumentManager excelDocumentManager = this.ExcelDocumentManager;
			IPackageRelationship rel = excelDocumentManager.ActivePart.GetRelationship(id);

			if (rel == null || rel.TargetMode != RelationshipTargetMode.Internal)
				return;

			List<LegacyShapeData> shapesData = excelDocumentManager.GetPartData(rel) as List<LegacyShapeData>;
			if (shapesData == null)
				return;

			// remove the part data since once we generate the objects there is nothing we need to retain the 
			// raw data. And if we are re-loading the same package we could have issues
			//
			string path = PackageUtilities.GetTargetPartPath(rel).OriginalString;
			excelDocumentManager.LoadManager.LegacyDrawingDocuments.Remove(path);

			// add the cell comment indexed by the associated position
			List<WorksheetCellCommentData> cellComments = null;

			// there should only be one comments part
			foreach (IPackageRelationship r in excelDocumentManager.ActivePart.GetRelationships())
			{
				// Only the first relationship of the comments type is used.
				if (r.RelationshipType == ObjectModelCommentsPartManager.Instance.GetRelationshipType(excelDocumentManager.Conformance))
				{
					cellComments = excelDocumentManager.GetPartData(r) as List<WorksheetCellCommentData>;
					break;
				}
			}

			// if there are none then use a dummy list so we still process the shapes below
			if (cellComments == null)
				cellComments = new List<WorksheetCellCommentData>();

			Dictionary<WorksheetCellAddress, WorksheetCellCommentData> dictCellComments = new Dictionary<WorksheetCellAddress, WorksheetCellCommentData>();
			
			foreach (WorksheetCellCommentData comment in cellComments)
			{
				// Comments are indexed by cell address so each shape finds its comment in one
				// lookup; two comments at the same address make Add throw.
				dictCellComments.Add(new WorksheetCellAddress(comment.RowIndex, comment.ColumnIndex), comment);
			}

			// iterate over the shape data
			foreach (LegacyShapeData shapeData in shapesData)
			{
				// A shape with a row and column but no comment at that cell falls through and is
				// handled like any other shape.
				if (shapeData.Row != null && shapeData.Column != null)
				{
					WorksheetRow row = _worksheet.Rows[(int)shapeData.Row];
					short columnIndex = (short)(int)shapeData.Column;

					WorksheetCellAddress cellAddr = new WorksheetCellAddress(row.Index, columnIndex);

					WorksheetCellCommentData shapeCellData;
					if (dictCellComments.TryGetValue(cellAddr, out shapeCellData))
					{
						WorksheetCellComment comment = shapeCellData.Comment;
						ApplyLegacyShapeData(comment, shapeData);
						row.SetCellCommentInternal(columnIndex, comment);
						continue;
					}
				}

				// all other shapes we do like office by creating a shape
				// that is as close to the original shape as possible
				// 
				uint? nonGroupShapeId = GetShapeId(shapeData);

				// Shapes without an id are skipped. An id that matches a shape already loaded
				// reuses it when it is an UnknownShape; otherwise a new UnknownShape is built from
				// it and the old one is removed from its collection, while a new id goes into the
				// worksheet's shapes.
				if (nonGroupShapeId != null)
				{
					// see if we already have a shape
					WorksheetShapeCollection shapes;
					WorksheetShape existingShape = _worksheet.GetShapeById((uint)nonGroupShapeId, out shapes);
					UnknownShape shape = existingShape as UnknownShape;

					if (shape == null)
					{
						if (existingShape == null)
						{
							shape = new UnknownShape();
							shapes = _worksheet.Shapes;
						}
						else
						{
							shape = new UnknownShape(existingShape);
							shapes.Remove(existingShape);
						}								
					}


					shape.ShapeData2007 = shapeData;
					ApplyLegacyShapeData(shape, shapeData);
					// The indexer overwrites, so a later shape with the same id replaces the
					// earlier entry.
					excelDocumentManager.LoadManager.LoadedLegacyShapesByShapeId[shape.ShapeId] = shape;
					// A reused shape is already in its collection, so only a new one is added.
					if (shape != existingShape)
						shapes.Add(shape);
				}
			}
		}

		private static void LoadLegacyDrawingHFElement(XmlPartManagerBase partManager)
		{
			((ObjectModelWorksheetPartManager)partManager).LoadLegacyDrawingHFElement();
		}

		/// <summary>
		/// Keeps the header/footer drawing: the raw bytes stored for the part path are kept
		/// together with the parsed shapes, and the entry is then removed; if no raw bytes are
		/// stored, nothing is set.
		/// </summary>
		private void LoadLegacyDrawingHFElement()
		{
			string id;

			NamespaceDefinitions.SpreadsheetMLMain.ReadLegacyDrawingHFElement(this,
				out id);


			ObjectModelExcelDocumentManager excelDocumentManager = this.ExcelDocumentManager;
			IPackageRelationship rel = excelDocumentManager.ActivePart.GetRelationship(id);

			if (rel == null || rel.TargetMode != RelationshipTargetMode.Internal)
				return;

			List<LegacyShapeData> shapesData = excelDocumentManager.GetPartData(rel) as List<LegacyShapeData>;
			if (shapesData == null)
				return;

			string path = PackageUtilities.GetTargetPartPath(rel).OriginalString;


			byte[] hfData;
			
			if (excelDocumentManager.LoadManager.LegacyDrawingDocuments.TryGetValue(path, out hfData))
			{
				_worksheet.LegacyDrawingHFInfo = new LegacyDrawingHFInfo(hfData, shapesData);
				excelDocumentManager.LoadManager.LegacyDrawingDocuments.Remove(path);
			}
		}

		private static void LoadMergeCellElement(XmlPartManagerBase partManager)
		{
			((ObjectModelWorksheetPartManager)partManager).LoadMergeCellElement();
		}

		/// <summary>
		/// A ref that does not parse gives a null region and adds no merged region.
		/// </summary>
		private void LoadMergeCellElement()
		{
			string refAttr;

			NamespaceDefinitions.SpreadsheetMLMain.ReadMergeCellElement(this,
				out refAttr);

			WorksheetRegion rgn = Utilities.ParseA1RegionAddress(refAttr, _worksheet, System.Globalization.CultureInfo.InvariantCulture);

			if (rgn != null)
				_worksheet.MergedCellsRegions.Add(rgn.FirstRow, rgn.FirstColumn, rgn.LastRow, rgn.LastColumn);
		}

		private static void LoadMergeCellsElement(XmlPartManagerBase partManager)
		{
			uint? count;

			// No big deal if the count doesn't agree with the number of actual merge cell regions
			NamespaceDefinitions.SpreadsheetMLMain.ReadMergeCellsElement(partManager,
				out count);
		}

		internal static void LoadOddFooterElement(XmlPartManagerBase partManager)
		{
			PrintOptionsBase printOptions = partManager.ContextStack.Get<PrintOptionsBase>();

			if (printOptions == null)
				return;

			string footer;

			NamespaceDefinitions.SpreadsheetMLMain.ReadOddFooterElement(partManager,
				out footer);

			// The footer text is assigned as read, so a missing footer sets null.
			printOptions.Footer = footer;
		}

		internal static void LoadOddHeaderElement(XmlPartManagerBase partManager)
		{
			PrintOptionsBase printOptions = partManager.ContextStack.Get<PrintOptionsBase>();

			if (printOptions == null)
				return;

			string header;

			NamespaceDefinitions.SpreadsheetMLMain.ReadOddHeaderElement(partManager,
				out header);

			// The header text is assigned as read, so a missing header sets null.
			printOptions.Header = header;
		}

		private static void LoadOutlinePrElement(XmlPartManagerBase partManager)
		{
			((ObjectModelWorksheetPartManager)partManager).LoadOutlinePrElement();
		}

		/// <summary>
		/// The summaryBelow value drives both the plain worksheet flag and the defaultable display
		/// option; applyStyles is read but not applied.
		/// </summary>
		private void LoadOutlinePrElement()
		{
			bool applyStyles;
			bool summaryBelow;
			bool summaryRight;
			bool showOutlineSymbols;

			NamespaceDefinitions.SpreadsheetMLMain.ReadOutlinePrElement(this,
				out applyStyles, out summaryBelow, out summaryRight, out showOutlineSymbols);

			_worksheet.ShowExpansionIndicatorBelowGroup = summaryBelow;
			_worksheet.DisplayOptions.ShowExpansionIndicatorBelowGroupedRows = XlsxUtilities.ToExcelDefaultableBoolean(summaryBelow);
			_worksheet.DisplayOptions.ShowExpansionIndicatorToRightOfGroupedColumns = XlsxUtilities.ToExcelDefaultableBoolean(summaryRight);
			_worksheet.DisplayOptions.ShowOutlineSymbols = showOutlineSymbols;
		}

		internal static void LoadPageMarginsElement(XmlPartManagerBase partManager)
		{
			PrintOptionsBase printOptions = partManager.ContextStack.Get<PrintOptionsBase>();

			if (printOptions == null)
				return;

			double left, right, top, bottom, header, footer;

			// All six margins are copied as read, with no range checks.
			NamespaceDefinitions.SpreadsheetMLMain.ReadPageMarginsElement(partManager,
				out left, out right, out top, out bottom, out header, out footer);

			printOptions.LeftMargin = left;
			printOptions.RightMargin = right;
			printOptions.TopMargin = top;
			printOptions.BottomMargin = bottom;
			printOptions.HeaderMargin = header;
			printOptions.FooterMargin = footer;
		}

		/// <summary>
		/// Copies page setup attributes into the print options on the context stack. Scaling
		/// factor, fit-to-page counts and page order are set only when the options are a
		/// PrintOptions, not just any PrintOptionsBase.
		/// </summary>
		internal static void LoadPageSetupElement(XmlPartManagerBase partManager)
		{
			PrintOptionsBase printOptions = partManager.ContextStack.Get<PrintOptionsBase>();

			if (printOptions == null)
				return;

			uint paperSize = 0;
			string paperHeight = null, paperWidth = null;
			uint scaleFactor = 0, startPageNumber = 0, ucFitToWidth = 0, ucFitToHeight = 0;
			ST_PageOrder pageOrder = default(ST_PageOrder);
			ST_Orientation orientationValue = default(ST_Orientation);
			bool usePrinterDefaults = false, ucPrintInBlackAndWhite = false, ucDraftQuality = false;
			ST_CellComments cellComments = default(ST_CellComments);
			bool pageNumbering = false;
			ST_PrintError printErrors = default(ST_PrintError);
			uint resolution = 0, verticalResolution = 0, copies = 0;
			string sRelId = null;

			NamespaceDefinitions.SpreadsheetMLMain.ReadPageSetupElement(partManager,
				out paperSize, out paperHeight, out paperWidth, out scaleFactor, out startPageNumber,
				out ucFitToWidth, out ucFitToHeight, out pageOrder, out orientationValue,
				out usePrinterDefaults, out ucPrintInBlackAndWhite, out ucDraftQuality,
				out cellComments, out pageNumbering, out printErrors, out resolution,
				out verticalResolution, out copies, out sRelId);


			PaperSize size = (PaperSize)paperSize;

			// A paper size with no PaperSize member, such as an unknown code, leaves the current
			// paper size as it is.
			if (Enum.IsDefined(typeof(PaperSize), size))
				printOptions.PaperSize = size;

			if (printOptions is PrintOptions)
			{
				PrintOptions options = (PrintOptions)printOptions;

				options.SetScalingFactor((int)scaleFactor, false);
				options.MaxPagesHorizontally = (int)ucFitToWidth;
				options.MaxPagesVertically = (int)ucFitToHeight;
				options.PageOrder = XlsxUtilities.ToPageOrder(pageOrder);
			}

			printOptions.StartPageNumber = (int)startPageNumber;
			printOptions.Orientation = XlsxUtilities.ToOrientation(orientationValue);
			printOptions.PrintInBlackAndWhite = ucPrintInBlackAndWhite;
			printOptions.DraftQuality = ucDraftQuality;
			printOptions.PrintNotes = XlsxUtilities.ToPrintNotes(cellComments);
			// The flag selects the explicit start page number; without it numbering is automatic.
			printOptions.PageNumbering = pageNumbering ? PageNumbering.UseStartPageNumber : PageNumbering.Automatic;
			printOptions.PrintErrors = XlsxUtilities.ToPrintErrors(printErrors);
			// Resolutions are clamped to 0..65535: 70000 becomes 65535, and a value above
			// int.MaxValue turns negative in the int cast and becomes 0.
			printOptions.Resolution = Math.Max(0, Math.Min((int)resolution, (int)ushort.MaxValue));
			printOptions.VerticalResolution = Math.Max(0, Math.Min((int)verticalResolution, (int)ushort.MaxValue));
			printOptions.NumberOfCopies = (int)copies;

			if (!string.IsNullOrEmpty(sRelId))
			{
				// Printer settings are the related part's data when it is BinaryData; any other
				// data sets null.
				BinaryData printerSettings = partManager.DocumentManager.GetRelationshipDataFromActivePart(sRelId) as BinaryData;
				printOptions.PrinterSettings = printerSettings;
			}
		}

		private static void LoadPageSetUpPrElement(XmlPartManagerBase partManager)
		{
			((ObjectModelWorksheetPartManager)partManager).LoadPageSetUpPrElement();
		}

		/// <summary>
		/// Writes straight to the worksheet's print options, not to options from the context stack:
		/// fitToPage picks FitToPages, otherwise the scaling factor is used, and autoPageBreaks is
		/// not applied.
		/// </summary>
		private void LoadPageSetUpPrElement()
		{
			bool autoPageBreaks;
			bool fitToPage;

			NamespaceDefinitions.SpreadsheetMLMain.ReadPageSetUpPrElement(this,
				out autoPageBreaks, out fitToPage);

			if (fitToPage)
				_worksheet.PrintOptions.ScalingType = ScalingType.FitToPages;
			else
				_worksheet.PrintOptions.ScalingType = ScalingType.UseScalingFactor;
		}
	}
}
