/*
 * Reads and writes the SpreadsheetML chartsheet part for a Chartsheet in the object model. On
 * load, LoadCore looks up the sheet already registered for the active part's URI. The base loader
 * then walks the XML and fires the element callbacks registered in the constructor, which push
 * print and display option objects onto the context stack and copy attribute values onto the
 * sheet, its protection and its custom views. On save, SaveCore first creates the related parts
 * (background image, drawing, VML drawings) to collect their relationship ids, and
 * SaveChartsheetElement then writes the child elements in schema order using those ids. One shared
 * instance serves every chartsheet, so the current sheet and the shape lists live in fields that
 * each load or save call reassigns before use.
 */
namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Infragistics.Documents.Core;
    using Infragistics.Documents.Core.MsoCrypto;
    using Infragistics.Documents.Core.Packaging;
    using Infragistics.Documents.Excel.Charts;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Excel;
    using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

    internal sealed class ObjectModelChartsheetPartManager : ChartsheetPartManager
    {
        #region Fields (4) 

        /// <summary>
        /// The constructor is private, so this is the only instance. Because it is shared by every
        /// chartsheet, per-sheet data must be held in the fields below and set again at the start
        /// of each LoadCore or SaveCore.
        /// </summary>
        public static readonly ObjectModelChartsheetPartManager Instance = new ObjectModelChartsheetPartManager();

        /// <summary>
        /// Filled by PopulateLegacyShapeAndControlCollections from the sheet's shapes during save.
        /// It is rebuilt as a new list on each save so that entries from a previous sheet do not
        /// carry over.
        /// </summary>
        private List<UnknownShape> _controlShapesInCurrentWorksheet;
        /// <summary>
        /// Set in SaveCore from the owning workbook's current format at the start of each save.
        /// </summary>
        private WorkbookFormat _currentFormatDuringSave;
        /// <summary>
        /// Shapes that must go into a VML legacy drawing part. SaveCore creates that part only when
        /// this list has at least one entry.
        /// </summary>
        private List<WorksheetShape> _legacyShapesInCurrentWorksheet;
        /// <summary>
        /// The sheet being loaded or saved. Every instance callback and save helper reads it, so it
        /// must be assigned in LoadCore or SaveCore before the base loader or the save chain runs.
        /// </summary>
        private Chartsheet _chartsheet;

        #endregion Fields 
    
        #region Constructors (1) 

        private ObjectModelChartsheetPartManager()
        {
            // The chartsheet root gets two callbacks. The start callback pushes the sheet's print
            // options, and the children-loaded callback prunes invalid shapes once the drawing
            // element has attached them.
            this.RegisterOnElementLoadedCallback(SpreadsheetMLMain.chartsheet, LoadChartsheetElement, true);
            this.RegisterOnChildrenLoadedCallback(SpreadsheetMLMain.chartsheet, LoadChartsheetEndElement, true);
            this.RegisterOnElementLoadedCallback(SpreadsheetMLMain.customSheetView, LoadCustomSheetViewElement, true);
            this.RegisterOnElementLoadedCallback(SpreadsheetMLMain.customSheetViews, LoadCustomSheetViewsElement, true);
            this.RegisterOnElementLoadedCallback(SpreadsheetMLMain.drawing, LoadDrawingElement, true);
            // Header/footer, margin and page setup elements are shared with worksheets, so the
            // worksheet part manager's static loaders are reused here instead of
            // chartsheet-specific ones.
            this.RegisterOnElementLoadedCallback(SpreadsheetMLMain.headerFooter, ObjectModelWorksheetPartManager.LoadHeaderFooterElement, true);
            this.RegisterOnElementLoadedCallback(SpreadsheetMLMain.oddFooter, ObjectModelWorksheetPartManager.LoadOddFooterElement, true);
            this.RegisterOnElementLoadedCallback(SpreadsheetMLMain.oddHeader, ObjectModelWorksheetPartManager.LoadOddHeaderElement, true);
            this.RegisterOnElementLoadedCallback(SpreadsheetMLMain.pageMargins, ObjectModelWorksheetPartManager.LoadPageMarginsElement, true);
            this.RegisterOnElementLoadedCallback(SpreadsheetMLMain.pageSetup, ObjectModelWorksheetPartManager.LoadPageSetupElement, true);
            this.RegisterOnElementLoadedCallback(SpreadsheetMLMain.picture, LoadPictureElement, true);
            this.RegisterOnElementLoadedCallback(SpreadsheetMLMain.sheetPr, LoadSheetPrElement, true);
            this.RegisterOnElementLoadedCallback(SpreadsheetMLMain.sheetProtection, LoadSheetProtectionElement, true);
            this.RegisterOnElementLoadedCallback(SpreadsheetMLMain.sheetView, LoadSheetViewElement, true);
            this.RegisterOnElementLoadedCallback(SpreadsheetMLMain.sheetViews, LoadSheetViewsElement, true);
            this.RegisterOnElementLoadedCallback(SpreadsheetMLMain.tabColor, LoadTabColorElement, true);
        }

        #endregion Constructors 

        #region Properties (1) 

        /// <summary>
        /// Casts the generic DocumentManager to the object-model manager, which exposes the
        /// workbook, the load and save managers, and the part-creation helpers used throughout this
        /// class.
        /// </summary>
        public ObjectModelExcelDocumentManager ExcelDocumentManager
        {
            get { return GetExcelDocumentManager(this); }
        }

        #endregion Properties 

        #region Methods (1) 

        // Public Methods (1) 

        public override bool ShouldLoadChildren(string strictElementName)
        {
            string ext;

            // Do not need to load "ext" elements within extLst as these are extensions to a given worksheet.
            if (strictElementName == SpreadsheetMLMain.ext)
            {
                // Returning false keeps the loader from descending into the children of an
                // extension element. Every other element defers to the base rule.
                SpreadsheetMLMain.ReadExtElement(this, out ext);
                return false;
            }

            return base.ShouldLoadChildren(strictElementName);
        }

        #endregion Methods 

        #region Override Methods (2) 

        // Protected Methods (2) 

        protected override WorkItem<object> LoadCore()
        {
            var manager = this.ExcelDocumentManager;
            // The load manager keys sheets by part URI, so the active part's URI string finds the
            // Chartsheet created for this part when the workbook was read.
            string path = manager.ActivePart.Uri.ToString();
            _chartsheet = (Chartsheet)manager.LoadManager.GetSheet(path);
            // Returning null before base.LoadCore means no element callbacks run for this part, so
            // none of them can dereference a null _chartsheet.
            if (_chartsheet == null)
                return null;

            return base.LoadCore();
        }

        protected override WorkItem SaveCore(object context)
        {
            // Only a Chartsheet context is saved. Any other context, including null, yields a null
            // work item and writes nothing.
            Chartsheet sheet = context as Chartsheet;
            if (sheet == null)
                return null;

            _chartsheet = sheet;
            _currentFormatDuringSave = _chartsheet.Workbook.CurrentFormat;
            var manager = this.ExcelDocumentManager;
            var saveManager = manager.SaveManager;
            SheetSerializationCache cache = saveManager.GetSheetSerializationCache(sheet);
            // This must run before the chain below, because the third step reads
            // _legacyShapesInCurrentWorksheet.Count.
            PopulateLegacyShapeAndControlCollections(sheet, cache);

            bool currentWorksheetHasShapes = false;
            // The loop stops at the first shape the save manager resolves to a non-null value. One
            // resolvable shape is enough to require a drawing part, and shapes that resolve to
            // null alone do not create one.
            for (int i = 0; i < sheet.ShapesInternal.Count; i++)
            {
                var shape = saveManager.GetResolvedShape(sheet.ShapesInternal[i]);
                if (shape != null)
                {
                    currentWorksheetHasShapes = true;
                    break;
                }
            }

            SheetRelationships relationships = new SheetRelationships();
            ISheetBackground background = sheet;
            // This is null when the sheet has no background. Otherwise the background is converted
            // to the sheet's preferred image format, and the same format is passed to
            // CreateImagePart.
            ExcelImage image = background.SheetBackground == null ? null : background.SheetBackground.ToImage(sheet.PreferredImageBackgroundFormat);
            // The steps run one after another so that each part's relationship id (Item2 of the
            // result) is stored before SaveChartsheetElement writes the elements that reference
            // it. The background id goes onto the serialization cache for the picture element, and
            // the others go onto relationships. Each Async.If skips its part when its condition is
            // false, which leaves that id null.
            return
                Async.If(image != null,
                    () => manager.CreateImagePart(image, sheet.PreferredImageBackgroundFormat).Then(
                        t => cache.ImageBackgroundId = t.GetResult().Item2)).
                Then(() => Async.If(currentWorksheetHasShapes,
                    () => manager.CreatePart(ObjectModelDrawingPartManager.Instance, sheet).Then(t => relationships.DrawingRelationshipId = t.GetResult().Item2))).
                Then(() => Async.If(_legacyShapesInCurrentWorksheet.Count > 0,
                    () => manager.CreatePart(ObjectModelVmlDrawingPartManager.Instance, _legacyShapesInCurrentWorksheet).Then(t => relationships.LegacyDrawingRelationshipId = t.GetResult().Item2))).
                Then(() => Async.If(sheet.LegacyDrawingHFInfo != null,
                    () => manager.CreatePart(ObjectModelVmlDrawingPartManager.Instance, sheet.LegacyDrawingHFInfo).Then(t => relationships.LegacyDrawingHFRelationshipId = t.GetResult().Item2))).
                Then(() => SaveChartsheetElement(saveManager, relationships));
        }

        #endregion Override Methods 

        #region Private Methods (13) 

        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(XmlPartManagerBase partManager)
        {
            // A direct cast, so a document manager of any other type throws InvalidCastException
            // rather than returning null.
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }

        /// <summary>
        /// The registered callbacks receive the base part manager type. These static wrappers cast
        /// it back to this class and forward to the instance method that uses _chartsheet.
        /// </summary>
        private static void LoadChartsheetElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelChartsheetPartManager)partManager).LoadChartsheetElement();
        }

        private static void LoadChartsheetEndElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelChartsheetPartManager)partManager).LoadChartsheetEndElement();
        }

        private static void LoadCustomSheetViewElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelChartsheetPartManager)partManager).LoadCustomSheetViewElement();
        }

        private static void LoadCustomSheetViewsElement(XmlPartManagerBase partManager)
        {
            // shapes are parsed before it is known what is a custom view, therefore
            // nothing to do here except eat the element, if it exists
        }

        private static void LoadDrawingElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelChartsheetPartManager)partManager).LoadDrawingElement();
        }

        private static void LoadPictureElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelChartsheetPartManager)partManager).LoadPictureElement();
        }

        private static void LoadSheetPrElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelChartsheetPartManager)partManager).LoadSheetPrElement();
        }

        private static void LoadSheetProtectionElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelChartsheetPartManager)partManager).LoadSheetProtectionElement();
        }

        private static void LoadSheetViewElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelChartsheetPartManager)partManager).LoadSheetViewElement();
        }

        private static void LoadSheetViewsElement(XmlPartManagerBase partManager)
        {
            // nothing to do here except eat the element, if it exists
        }

        private static void LoadTabColorElement(XmlPartManagerBase partManager)
        {
            ((ObjectModelChartsheetPartManager)partManager).LoadTabColorElement();
        }

        private void LoadChartsheetElement()
        {
            // This makes the chartsheet's own print options the current context object for the
            // elements that follow inside the root, such as page margins, page setup and
            // header/footer.
            this.ContextStack.Push(_chartsheet.PrintOptionsBase);
        }

        private void LoadChartsheetEndElement()
        {
            // it is valid to have drawing support even for cases where it does not exist. since
            // this extra support should be removed during loading if not in use in order to prevent
            // unnecessary serialization of said content, do so here
            _chartsheet.ShapesInternal.RemoveInvalidShapes();
        }

        private void LoadCustomSheetViewElement()
        {
            ST_Guid guid = default(ST_Guid);
            uint zoomScale = 0;
            ST_SheetState sheetState = default(ST_SheetState);
            bool zoomToFit = false;

            // The four locals above only give the out parameters definite values. Their content
            // comes entirely from the element read here.
            SpreadsheetMLMain.ReadCustomChartSheetViewElement(this, out guid, out zoomScale, out sheetState, out zoomToFit);

            // At the time of loading this element, the custom views must be loaded already, or
            // else the guid will simply not exist, so we should be safe to go ahead and retrieve
            // the data container for this worksheet at this particular view
            var manager = this.ExcelDocumentManager;
            Workbook book = manager.Workbook;
            CustomViewCollection views = book.CustomViews;
            // The custom view id is stored as ST_Guid in the file and converted to Guid to index
            // the workbook's custom view collection. A view that does not exist yields null, and
            // the element is then ignored.
            CustomView view = views[(Guid)guid];
            if (view == null)
                return; // better be a bug if this happens...

            // Passing true on load, and false on save, is the same distinction
            // SaveCustomSheetViewElement relies on. Pushing the view's print options lets any
            // nested print elements apply to this view instead of to the sheet's own options.
            PrintOptionsBase printOptions = view.GetSheetPrintOptions(_chartsheet, true);
            if (printOptions != null)
                this.ContextStack.Push(printOptions);

            // The cast assumes a chartsheet always gets chart-specific display options from a
            // custom view. A different type would throw InvalidCastException here.
            CustomViewChartDisplayOptions displayOptions = (CustomViewChartDisplayOptions)
                view.GetSheetDisplayOptions(_chartsheet, true);
            if (displayOptions == null)
                return; // better be a bug if this happens...

            this.ContextStack.Push(displayOptions);

            // Unlike LoadSheetViewElement, the zoom value is stored as read, without passing
            // through EnsureMagnificationIsValid.
            displayOptions.Magnification = (int)zoomScale;
            displayOptions.Visibility = XlsxUtilities.ToWorksheetVisibility(sheetState);
            // The zoomToFit value is stored in SizeWithWindow; the save path writes it
            // back from the same property.
            displayOptions.SizeWithWindow = zoomToFit;
        }

        private void LoadDrawingElement()
        {
            // shapes associated with worksheets are connected to worksheets by way of the "drawing" element.
            // this element is only the relationship identifier to the actual drawing part however, so use that
            // to locate the set of shapes we earlier resolved as part of the drawing part's loading process.
            // as a precondition for this manager having been loaded the drawing manager must necessarily be
            // loaded earlier, so that shapes will always be available for attachment to whichever worksheet
            // we are currently loading (assuming some delayed loading mechanism such as leaf node loading
            // doesn't intervene which would be an obvious serious bug in that architecture)
            string relationshipId;
            // Only the relationship id is read. The shapes themselves were built when the drawing
            // part was loaded and are found by that part's path.
            SpreadsheetMLMain.ReadDrawingElement(this, out relationshipId);
            var manager = this.ExcelDocumentManager;
            WorkbookLoadManagerExcel2007 loadManager = manager.LoadManager;
            // The relationship from the active part is resolved to its target part path, which is
            // the key RootLevelShapesByDrawingPartName uses.
            string partName = PackageUtilities.GetTargetPartPath(manager.GetRelationshipFromActivePart(relationshipId)).OriginalString;

            List<WorksheetShape> shapesInDrawingPart;
            // If the drawing part produced no root-level shapes, no entry exists and nothing is
            // attached.
            if (loadManager.RootLevelShapesByDrawingPartName.TryGetValue(partName, out shapesInDrawingPart))
            {
                foreach (WorksheetShape shape in shapesInDrawingPart)
                    loadManager.AttachRootLevelShapeToWorksheet(_chartsheet, shape);
            }
        }

        private void LoadPictureElement()
        {
            // chart sheets use this element to define the picture to fill the sheet background, as they don't have the shapes support of worksheets
            string relationshipId;
            SpreadsheetMLMain.ReadPictureElement(this, out relationshipId);

            var manager = this.ExcelDocumentManager;
            // Relationship data that is not image data, or that is missing, leaves the background
            // unset.
            ImageData part = manager.GetRelationshipDataFromActivePart(relationshipId) as ImageData;
            if (part == null)
                return;

            ImageHolder holder = XlsxUtilities.GetImageHolder(part);
            ((ISheetBackground)_chartsheet).SheetBackground = Excel.Utilities.ToBitmap(holder);
            // The preferred format is kept so that SaveCore can write the background back in the
            // same image format.
            _chartsheet.PreferredImageBackgroundFormat = holder.PreferredFormat;
        }

        private void LoadSheetPrElement()
        {
            bool published;
            string codeName;
            // Only the code name is applied to the sheet. The published flag is read so the
            // element is fully parsed.
            SpreadsheetMLMain.ReadChartsheetPrElement(this, out published, out codeName);
            _chartsheet.VBAObjectName = codeName;
        }

        private void LoadSheetProtectionElement()
        {
            ProtectionValidationInfo pvi = null;
            bool objectsAreProtected, contentsAreProtected;
            // The strict schema stores a hashed password with algorithm, salt and spin count,
            // while the other schema stores a 16-bit XOR password value. Which form is read
            // depends on the element.
            if (SpreadsheetMLMain.ShouldReadStrictSheetProtectionElement(this))
            {
                string algorithmName;
                string hashValueString;
                string saltValueString;
                uint? spinCount;
                SpreadsheetMLMain.ReadChartSheetProtectionElement(this,
                    out algorithmName,
                    out hashValueString,
                    out saltValueString,
                    out spinCount,
                    out objectsAreProtected,
                    out contentsAreProtected);

                // Validation info is built only when hash, salt and spin count are all present.
                // Both strings are Base64 and are decoded to bytes here, so a malformed string
                // throws FormatException.
                if (hashValueString != null && saltValueString != null && spinCount.HasValue)
                    pvi = ProtectionValidationInfo.Create(algorithmName, Convert.FromBase64String(hashValueString), Convert.FromBase64String(saltValueString), spinCount.Value);
            }
            else
            {
                ST_UnsignedShortHex? passwordValue;
                SpreadsheetMLMain.ReadChartSheetProtectionElement(this,
                    out passwordValue,
                    out objectsAreProtected,
                    out contentsAreProtected);

                if (passwordValue != null)
                    pvi = ProtectionValidationInfo.Create(passwordValue.Value.ToUnsignedShort());
            }

            var protection = _chartsheet.Protection;
            // The file stores "protected" flags and the object model stores "allow edit" flags, so
            // each is inverted. For example, objects protected and contents not protected gives
            // AllowEditObjects false, AllowEditContents true, and IsProtected true.
            protection.AllowEditObjects = !objectsAreProtected;
            protection.AllowEditContents = !contentsAreProtected;
            // The password is not checked here. The validation info is held as pending, and the
            // sheet counts as protected if either flag was set, even with no password.
            protection.PasswordInfo.PendingValidationInfo = pvi;
            protection.PasswordInfo.InitializeIsProtected(objectsAreProtected || contentsAreProtected);
        }

        private void LoadSheetViewElement()
        {
            uint workbookViewIndex;
            bool tabSelected;
            uint magnification;

            // the workbook view index is always 0 for chartsheets
            bool sizeWithWindow;
            SpreadsheetMLMain.ReadChartsheetViewElement(this,
                out workbookViewIndex,
                out tabSelected, out magnification,
                out sizeWithWindow);

            // The display options are pushed before the duplicate check, so any nested elements of
            // a second sheetView still have a context object even though its attributes are
            // ignored.
            var offFormulaDisplayOptions = _chartsheet.DisplayOptions;
            this.ContextStack.Push(offFormulaDisplayOptions);

            // only one 'sheetView' element is supported per chartsheet
            if (_chartsheet.HasLoadedSheetView)
                return;

            // The flag makes the first sheetView win, and later ones are skipped by the check
            // above.
            _chartsheet.HasLoadedSheetView = true;
            _chartsheet.IsTabSelected = tabSelected;

            // magnification is the same as zoom in the UI
            int newValue = (int)magnification;
            // The value read from the file is clamped through EnsureMagnificationIsValid before it
            // reaches the display options, so an out-of-range zoom in the file does not reach the
            // object model unchecked.
            Excel.Utilities.EnsureMagnificationIsValid(ref newValue);
            offFormulaDisplayOptions.Magnification = newValue;
            offFormulaDisplayOptions.SizeWithWindow = sizeWithWindow; // display resize bars in the UI
        }

        private void LoadTabColorElement()
        {
            // The shared color loader reads the tabColor attributes through ReadTabColorElement
            // and returns the color info, which replaces the sheet's tab color.
            _chartsheet.TabColorInfo = ObjectModelCommonPartHelpers.LoadColorInfo(this, SpreadsheetMLMain.ReadTabColorElement);
        }

        public void PopulateLegacyShapeAndControlCollections(Chartsheet sheet, SheetSerializationCache cache)
        {
            // Both lists are created fresh for each sheet. The worksheet manager's static helper
            // then sorts the sheet's shapes into controls and legacy VML shapes.
            _controlShapesInCurrentWorksheet = new List<UnknownShape>();
            _legacyShapesInCurrentWorksheet = new List<WorksheetShape>();
            ObjectModelWorksheetPartManager.PopulateLegacyShapeAndControlCollections(
                sheet.ShapesInternal,
                _controlShapesInCurrentWorksheet,
                _legacyShapesInCurrentWorksheet);
        }

        private WorkItem SaveChartsheetElement(WorkbookSaveManagerExcel2007 saveManager, SheetRelationships relationships)
        {
            var workbook = saveManager.Workbook;
            var printOptions = _chartsheet.PrintOptions;
            // This is the cache on which SaveCore stored the background image id.
            // SavePictureElement takes it from here to write the picture element.
            SheetSerializationCache cache = saveManager.GetSheetSerializationCache(_chartsheet);

            // This opens the root chartsheet element. The calls below write its children in the
            // sequence the chartsheet schema defines, so reordering them would produce elements
            // out of schema order.
            SpreadsheetMLMain.WriteChartsheetElement(this);

            // if using the legacy file format, specify the vml namespace since the legacy support
            // requires it
            if (relationships.LegacyDrawingRelationshipId != null || relationships.LegacyDrawingHFRelationshipId != null)
                this.XmlWriteManager.WriteNamespaceDeclaration(VmlNamespace.Instance);

            SaveSheetPrElement();
            SaveSheetViewsElement();
            SaveSheetProtectionElement();
            SaveCustomSheetViewsElement();

            ObjectModelWorksheetPartManager.SavePageMarginsElement(this, printOptions);
            ObjectModelWorksheetPartManager.SavePageSetupElement(this, printOptions);
            ObjectModelWorksheetPartManager.SaveHeaderFooterElement(this, printOptions);
            ObjectModelWorksheetPartManager.SaveDrawingElement(this, relationships.DrawingRelationshipId);
            ObjectModelWorksheetPartManager.SaveLegacyDrawingElement(this, relationships.LegacyDrawingRelationshipId);
            ObjectModelWorksheetPartManager.SaveLegacyDrawingHFElement(this, relationships.LegacyDrawingHFRelationshipId);
            ObjectModelWorksheetPartManager.SavePictureElement(this, saveManager, cache);

            // Everything is written synchronously, so there is no further work to chain and null
            // is returned.
            return null;
        }

        private void SavePageSetupElement(ChartsheetPrintOptions printOptions)
        {
            // Nothing is written unless the print options report that page setup needs
            // serializing.
            if (!printOptions.ShouldSerializePageSetupInfo())
                return;

            string printerSettingsRelationshipId = null;
            if (printOptions.PrinterSettings != null)
            {
                // The printer settings part is created synchronously by blocking on GetResult. A
                // null result leaves the relationship id null, so no reference to printer settings
                // is written.
                var t = this.DocumentManager.CreatePart(ObjectModelPrinterSettingsPartManager.Instance, printOptions.PrinterSettings).GetResult();
                if (t != null)
                    printerSettingsRelationshipId = t.Item2;
            }

            // The scale of 100 and fit-to-page values of 1 and 1 are fixed. The page numbering
            // flag is true only when PageNumbering is UseStartPageNumber, and the enum values are
            // cast directly to the unsigned attribute values.
            SpreadsheetMLMain.WritePageSetupElement(this,
                (uint)printOptions.PaperSize,
                null, null, // unspecified paper size
                100u,
                (uint)printOptions.StartPageNumber,
                1, 1, // print auto paging not supported by OM
                default(ST_PageOrder),
                XlsxUtilities.ToST_Orientation(printOptions.Orientation),
                true, // use default print resolution (always 600 across all printers) not user exposed
                printOptions.PrintInBlackAndWhite,
                printOptions.DraftQuality,
                XlsxUtilities.ToST_CellComments(printOptions.PrintNotes),
                printOptions.PageNumbering == PageNumbering.UseStartPageNumber,
                XlsxUtilities.ToST_PrintError(printOptions.PrintErrors),
                (uint)printOptions.Resolution,
                (uint)printOptions.VerticalResolution,
                (uint)printOptions.NumberOfCopies,
                printerSettingsRelationshipId
            );

            this.XmlWriteManager.WriteEndElement();
        }

        private void SaveCustomSheetViewElement(CustomView customView)
        {
            // Views that hold no display options for this sheet are skipped entirely, so
            // SaveCustomSheetViewsElement can iterate over all views without filtering.
            var displayOptions = (ChartsheetDisplayOptionsBase)customView.GetSheetDisplayOptions(_chartsheet, false);
            if (displayOptions == null)
                return;

            // These are the same attributes LoadCustomSheetViewElement reads. SizeWithWindow is
            // written as the zoomToFit value, which keeps load and save symmetric.
            SpreadsheetMLMain.WriteCustomChartSheetViewElement(this,
                (ST_Guid)customView.Id,
                (uint)displayOptions.Magnification,
                XlsxUtilities.ToST_SheetState(displayOptions.Visibility),
                displayOptions.SizeWithWindow);

            // Nested print elements are written only for views that save print options and that
            // actually have options for this sheet.
            if (customView.SavePrintOptions)
            {
                PrintOptionsBase printOptions = customView.GetSheetPrintOptions(_chartsheet, false);
                if (printOptions != null)
                {
                    ObjectModelWorksheetPartManager.SavePageMarginsElement(this, printOptions);
                    ObjectModelWorksheetPartManager.SavePageSetupElement(this, printOptions);
                    ObjectModelWorksheetPartManager.SaveHeaderFooterElement(this, printOptions);
                }
            }

            // This closes the customSheetView element opened by WriteCustomChartSheetViewElement,
            // after any nested print elements.
            this.XmlWriteManager.WriteEndElement();
        }

        private void SaveCustomSheetViewsElement()
        {
            Workbook workbook = this.ExcelDocumentManager.Workbook;
            if (!workbook.HasCustomViews)
                return;

            // Do not serialize the set of custom views if none of them have any chart sheet
            // specific data to store.
            if (!workbook.CustomViews.Any(v => v.GetSheetDisplayOptions(_chartsheet, false) != null))
                return;

            SpreadsheetMLMain.WriteCustomSheetViewsElement(this);
            Utilities.ForEach(
                workbook.CustomViews,
                this.SaveCustomSheetViewElement);
            this.XmlWriteManager.WriteEndElement();
        }

        private void SaveSheetPrElement()
        {
            string vbaCodeName = null;
            // A code name is written only when the workbook carries VBA data. Otherwise it is
            // null, even if the sheet has a VBAObjectName.
            if (_chartsheet.Workbook.VBAData2007 != null)
                vbaCodeName = _chartsheet.VBAObjectName;

            SpreadsheetMLMain.WriteSheetPrElement(
                this,
                false,
                false, // no 'autoPageBreaks' attribute in 2007 format
                null, // no 'codeName' in 2007 format
                false,
                false, // 'transition' feature not supported
                true,
                vbaCodeName, // 'codeName' in previous format
                false,
                true); // 'published' feature not supported

            // The tab color is written before the end element, so it becomes a child of sheetPr.
            this.SaveTabColorElement();
            this.XmlWriteManager.WriteEndElement();
        }

        private void SaveSheetProtectionElement()
        {
            ChartsheetProtection protection = _chartsheet.Protection;

            // Any conformance class other than the enum's default value forces the strict, hashed
            // protection schema.
            bool useStrictSheetProtectionSchema = this.DocumentManager.Conformance != default(ST_ConformanceClass);
            if (!useStrictSheetProtectionSchema)
            {
                ushort? xorPasswordValue = protection.PasswordInfo.GetXorPasswordValue();
                // The comparison on a nullable value is true only when a value exists and equals
                // 0. For example, an XOR value of 0 switches to the strict branch, while a null
                // XOR value stays on the branch below and writes no password attribute.
                if (xorPasswordValue == 0)
                    useStrictSheetProtectionSchema = true;
            }

            if (useStrictSheetProtectionSchema)
            {
                string algorithmName;
                byte[] hashValue;
                byte[] saltValue;
                uint? spinCount;
                protection.PasswordInfo.GetStrictPasswordValue(out algorithmName, out hashValue, out saltValue, out spinCount);

                SpreadsheetMLMain.WriteChartSheetProtectionElement(this,
                    algorithmName,
                    hashValue == null ? null : Convert.ToBase64String(hashValue),
                    saltValue == null ? null : Convert.ToBase64String(saltValue),
                    spinCount,
                    !protection.AllowEditObjects,
                    !protection.AllowEditContents);
            }
            else
            {
                ST_UnsignedShortHex? passwordValue;
                ushort? xorPasswordValue = protection.PasswordInfo.GetXorPasswordValue();
                if (xorPasswordValue == null)
                    passwordValue = null;
                else
                    passwordValue = new ST_UnsignedShortHex(xorPasswordValue.Value);

                SpreadsheetMLMain.WriteChartSheetProtectionElement(this,
                    passwordValue,
                    !protection.AllowEditObjects,
                    !protection.AllowEditContents);
            }

            this.XmlWriteManager.WriteEndElement();
        }

        private void SaveSheetViewElement()
        {
            Workbook workbook = this.ExcelDocumentManager.Workbook;
            ChartsheetDisplayOptions displayOptions = _chartsheet.DisplayOptions;

            SpreadsheetMLMain.WriteChartsheetViewElement(
                this,
                0, // only one worksheetview supported per chartsheet per workbookview
                workbook.WindowOptions.SelectedSheet == _chartsheet || _chartsheet.IsTabSelected,
                (uint)displayOptions.Magnification,
                displayOptions.SizeWithWindow);

            this.XmlWriteManager.WriteEndElement();
        }

        private void SaveSheetViewsElement()
        {
            // A chartsheet holds exactly one sheetView, so the sheetViews wrapper always contains
            // this single child.
            SpreadsheetMLMain.WriteSheetViewsElement(this);
            SaveSheetViewElement();
            this.XmlWriteManager.WriteEndElement();
        }

        private void SaveTabColorElement()
        {
            // No tabColor element is written when the sheet has no tab color.
            if (_chartsheet.TabColorInfo == null)
                return;

            ObjectModelCommonPartHelpers.SaveColorInfo(this, _chartsheet.TabColorInfo, ColorableItem.WorksheetTab, SpreadsheetMLMain.WriteTabColorElement);
        }

        #endregion Private Methods 
    }
}
