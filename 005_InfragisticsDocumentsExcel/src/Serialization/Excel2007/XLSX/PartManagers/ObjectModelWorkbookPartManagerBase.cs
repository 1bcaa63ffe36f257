/*
 * Reads and writes the workbook part of an Office Open XML spreadsheet package, moving data
 * between that part's XML and the in-memory Workbook object model. On load, the constructor
 * registers a static callback for each workbook-level element name. Most callbacks find the
 * Workbook on the context stack, where LoadWorkbookElement pushed it, and copy the element's
 * attributes onto it; sheets, external references, and pivot and slicer caches are also recorded.
 * On save, SaveCore first creates every part the workbook XML refers to (connections, pivot cache
 * definitions, sheets, styles, theme, shared strings, external links, VBA project), so their
 * relationship ids exist. SaveWorkbookElement then writes the workbook XML in schema order and
 * points at those ids. Each Write…Element call opens an element that a matching WriteEndElement
 * later closes, so the pairing of those calls decides how the output nests.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.MsoCrypto;
using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
using SpreadsheetMLMain = Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    /// <summary>
    /// Abstract base for the workbook part managers. Every load callback is static and works only
    /// through the part manager passed to it, so loading keeps no state in this object. The save
    /// path keeps one dictionary of pivot cache relationship ids for the length of a save.
    /// </summary>
    internal abstract class ObjectModelWorkbookPartManagerBase : WorkbookPartManagerBase
    {
        #region Member Variables

        /// <summary>
        /// Maps each pivot cache definition to the relationship id returned when SaveCore created
        /// its part. SavePivotCacheElement reads it back while writing both the main and the 2009
        /// pivotCache lists, so every cache that gets written needs an entry. Adding the same
        /// definition twice throws, as Dictionary.Add does for a duplicate key.
        /// </summary>
        private Dictionary<RoundTripControlData, string> _pivotCacheRIds;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Links each workbook-level element name to the static method that consumes it. Names are
        /// given in the strict purl.oclc.org namespace form, the same form ShouldLoadChildren
        /// compares against.
        /// </summary>
        protected ObjectModelWorkbookPartManagerBase()
        {
            // Several entries, such as bookViews, sheets, extLst and pivotCaches, point at methods
            // with empty bodies. Their data lives in child elements, which have callbacks of their
            // own.
            this.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/spreadsheetml/main/bookViews",                      LoadBookViewsElement,               true );
            this.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/spreadsheetml/main/calcPr",                         LoadCalcPrElement,                  true );
            this.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/spreadsheetml/main/customWorkbookView",             LoadCustomWorkbookViewElement,     true );
            this.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/spreadsheetml/main/customWorkbookViews",            LoadCustomWorkbookViewsElement,    true );
            this.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/spreadsheetml/main/ext",                            LoadExtElement,                     true );
            this.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/spreadsheetml/main/externalReference",              LoadExternalReferenceElement,       true );
            this.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/spreadsheetml/main/externalReferences",             LoadExternalReferencesElement,      true );
            this.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/spreadsheetml/main/extLst",                         LoadExtLstElement,                  true );
            this.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/spreadsheetml/main/fileSharing",                    LoadFileSharingElement,             true );
            // One callback serves pivotCache under both the main pivotCaches element and the 2009
            // extension one registered below. LoadPivotCacheElement tells the two apart by
            // checking the parent element.
            this.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/spreadsheetml/main/pivotCache",                     LoadPivotCacheElement,              true );
            this.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/spreadsheetml/main/pivotCaches",                    LoadPivotCachesElement,             true );
            this.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/spreadsheetml/main/sheet",                          LoadSheetElement,                   true );
            this.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/spreadsheetml/main/sheets",                         LoadSheetsElement,                  true );
            this.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/spreadsheetml/main/workbook",                       LoadWorkbookElement,                true );
            this.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/spreadsheetml/main/workbookPr",                     LoadWorkbookPrElement,              true );
            this.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/spreadsheetml/main/workbookProtection",             LoadWorkbookProtectionElement,      true );
            this.RegisterOnElementLoadedCallback( "http://purl.oclc.org/ooxml/spreadsheetml/main/workbookView",                   LoadWorkbookViewElement,            true );
            // Slicer caches come only from the 2009 extension namespace. They are reached only
            // when ShouldLoadChildren lets the matching ext element through.
            this.RegisterOnElementLoadedCallback( "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/slicerCache",    LoadSlicerCacheElement,             true );
            this.RegisterOnElementLoadedCallback( "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/slicerCaches",   LoadSlicerCachesElement,            true );
            // The 2009 pivotCaches container is registered separately from the main one, but its
            // method also has an empty body.
            this.RegisterOnElementLoadedCallback( "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/pivotCaches",    LoadPivotCaches2009Element,         true );

            // Defined names are read by shared helpers, which add their own registrations to this
            // manager.
            ObjectModelCommonPartHelpers.RegisterDefinedNamesElementCallbacks( this );
        }

        #endregion Constructor

        #region Base class overrides

        #region CreateTargetLoadPriorityDictionary

        /// <summary>
        /// Gives the theme, styles and shared strings part managers ranks 0, 1 and 2 for the base
        /// class's load ordering. A new dictionary is built on every call, so a caller may change
        /// the one it receives.
        /// </summary>
        public override Dictionary<PartManagerBase, int> CreateTargetLoadPriorityDictionary()
        {
            Dictionary<PartManagerBase, int> result = new Dictionary<PartManagerBase, int>
                                                          {
                                                              { ObjectModelThemePartManager.DocumentInstance, 0 },
                                                              { ObjectModelStylesPartManager.Instance, 1 },
                                                              { ObjectModelSharedStringsPartManager.Instance, 2 }
                                                          };
            return result;
        }

        #endregion CreateTargetLoadPriorityDictionary

        #region LoadCore

        /// <summary>
        /// Runs the base load, then tells the load manager that the workbook-wide settings are in
        /// place, and finally hands back the base result.
        /// </summary>
        protected override WorkItem<object> LoadCore()
        {
            // The base work item is kept in a local so the continuation below can read its result.
            WorkItem<object> result = base.LoadCore();

            // Because the hook is chained with Then rather than called directly, it runs only
            // after the base work item completes.
            return result.Then(() =>
                               {
                                   ExcelDocumentManager.LoadManager.OnAfterLoadGlobalSettings();
                                   // The continuation returns the base item's own result, so
                                   // callers of LoadCore see the same value they would without the
                                   // hook.
                                   return result.GetResult();
                               } );
        }

        #endregion LoadCore

        #region SaveCore

        /// <summary>
        /// Creates every part the workbook XML will point at before writing that XML. Elements such
        /// as pivotCache, sheet and externalReference need relationship ids that exist only once
        /// their parts are created. Each Then step starts after the previous work item completes,
        /// so parts are created in the order listed and SaveWorkbookElement runs last.
        /// </summary>
        protected override WorkItem SaveCore( object context )
        {
            // Both managers are read once here and captured by the lambdas below.
            ObjectModelExcelDocumentManager documentManager = ExcelDocumentManager;
            var saveManager = ExcelDocumentManager.SaveManager;
            Workbook workbook = saveManager.Workbook;

            // A new dictionary on every save keeps ids from an earlier save out of this one. The
            // two pivot cache loops below must fill it before SaveWorkbookElement looks ids up.
            _pivotCacheRIds = new Dictionary<RoundTripControlData, string>();

            // The connections part is created only when the workbook has an external connections
            // cache. Each pivot cache definition then gets a part, the main list first and the
            // 2009 list second, and its relationship id (Item2 of the result) is stored for
            // SavePivotCacheElement.
            return Async
                        .If( workbook.ExternalConnectionsCache != null, () => documentManager.CreatePart( ObjectModelConnectionsPartManager.Instance ) )
                        .Then( () => Async.ForEach( workbook.GetPivotCaches(),
                                                    pivotCache => ExcelDocumentManager.CreatePart( ObjectModelPivotCacheDefinitionPartManager.Instance, pivotCache.PivotCacheDefinitionData)
                                                                                      .Then( t => _pivotCacheRIds.Add( pivotCache.PivotCacheDefinitionData, t.GetResult().Item2 )
                                                                                      )
                                    ) )
                        .Then( () => Async.ForEach( workbook.GetPivotCaches2009(),
                                                    pivotCache => ExcelDocumentManager.CreatePart( ObjectModelPivotCacheDefinitionPartManager.Instance, pivotCache.PivotCacheDefinitionData)
                                                                                      .Then( t => _pivotCacheRIds.Add( pivotCache.PivotCacheDefinitionData, t.GetResult().Item2 )
                                                                                      )
                                    ) )
                        .Then( () => Async.ForEach( saveManager.Sheets, sheet =>
                                                 {
                                                     // Only worksheets and chartsheets produce parts. For
                                                     // any other sheet type the lambda returns null and
                                                     // no part is created for that sheet.
                                                     switch ( sheet.Type )
                                                     {
                                                         case SheetType.Worksheet:
                                                             // The sheet is passed as context, so the part is
                                                             // written for this sheet. SaveSheetElement later
                                                             // finds the relationship to that part by the same
                                                             // sheet object.
                                                             return documentManager.CreatePart( ObjectModelWorksheetPartManager.Instance, sheet );

                                                         case SheetType.Chartsheet:
                                                             // Chartsheets take the same route through their own
                                                             // part manager.
                                                             return documentManager.CreatePart( ObjectModelChartsheetPartManager.Instance, sheet );
                                                     }

                                                     return null;
                                                 } ) )
                        .Then( () => documentManager.CreatePart( ObjectModelStylesPartManager.Instance ) )
                        .Then( () => documentManager.CreatePart( ObjectModelThemePartManager.DocumentInstance ) )
                        .Then( () => Async.If( saveManager.TotalSharedStringCount != 0, () => documentManager.CreatePart( ObjectModelSharedStringsPartManager.Instance ) ) )
                        .Then( () => Async.ForEach( saveManager.ExternalReferences.Keys, workbookRef => !( workbookRef is CurrentWorkbookReference ) ? documentManager.CreatePart( ObjectModelExternalLinkPartManager.Instance, workbookRef ) : null ) )
                        .Then( () => Async.If( workbook.VBAData2007 != null, () => documentManager.CreatePart( ObjectModelVbaProjectPartManager.Instance) ) )
                        .Then( () => SaveWorkbookElement( saveManager ) )
                        ;
        }

        #endregion SaveCore

        #region ShouldBeLoadedBeforeTarget

        /// <summary>
        /// Asks to be loaded before worksheet and chartsheet parts, because LoadSheetElement
        /// creates the Sheet objects and registers their part paths with the load manager. For any
        /// other target, the base class decides.
        /// </summary>
        public override bool ShouldBeLoadedBeforeTarget( PartManagerBase targetPartManagerPrototype )
        {
            if ( targetPartManagerPrototype is ObjectModelWorksheetPartManager
                 || targetPartManagerPrototype is ObjectModelChartsheetPartManager )
                return true;

            return base.ShouldBeLoadedBeforeTarget( targetPartManagerPrototype );
        }

        #endregion ShouldBeLoadedBeforeTarget

        #region ShouldLoadChildren

        /// <summary>
        /// Decides whether an element's children are processed. For an ext element it reads the uri
        /// attribute and lets through only the two extension URIs this class also writes: the one
        /// SaveExtElement_SlicerCaches uses and the one SaveExtElement_PivotCaches uses. Any other
        /// ext element is skipped together with its children, so extension content this class does
        /// not handle is never loaded.
        /// </summary>
        public override bool ShouldLoadChildren( string strictElementName )
        {
            if ( strictElementName == "http://purl.oclc.org/ooxml/spreadsheetml/main/ext" )
            {
                string uri;
                // The uri attribute is read from the ext element itself, before any of its
                // children are visited.
                SpreadsheetMLMain.ReadExtElement( this, out uri );
                if ( uri == "{BBE1A952-AA13-448e-AADC-164F8A28A991}" ||
                     uri == "{876F7934-8845-4945-9796-88D515C7AA90}" )
                {
                    return true;
                }

                // An ext element with any other uri returns false here and never reaches the base
                // decision.
                return false;
            }

            // Every element other than ext follows the base class rule.
            return base.ShouldLoadChildren( strictElementName );
        }

        #endregion ShouldLoadChildren

        #endregion Base class overrides

        #region Methods

        #region Load

        #region LoadBookViewsElement

        /// <summary>
        /// Has nothing to do, because each workbookView child carries its own data and is handled
        /// by LoadWorkbookViewElement.
        /// </summary>
        private static void LoadBookViewsElement( XmlPartManagerBase partManager )
        {
            //<xsd:complexType name="CT_BookViews">
            //  <xsd:sequence>
            //    <xsd:element name="workbookView" type="CT_BookView" minOccurs="1" maxOccurs="unbounded">
            //      <xsd:annotation>
            //        <xsd:documentation>
            //          Single BookView Information
            //        </xsd:documentation>
            //      </xsd:annotation>
            //    </xsd:element>
            //  </xsd:sequence>
            //</xsd:complexType>
        }

        #endregion LoadBookViewsElement

        #region LoadCalcPrElement

        /// <summary>
        /// Copies calculation settings from calcPr. Of the thirteen values read, seven set workbook
        /// properties and fullCalcOnLoad goes to the load manager. calcId, calcCompleted,
        /// concurrentCalc, concurrentManualCount and forceFullCalc are read and dropped.
        /// </summary>
        private static void LoadCalcPrElement( XmlPartManagerBase partManager )
        {
            // The workbook is found on the context stack, where LoadWorkbookElement pushed it. If
            // there is no workbook there, the element is ignored.
            Workbook workbook = partManager.ContextStack.Get<Workbook>();
            if ( workbook == null )
                return;

            // These locals are initialized only because they are passed as out arguments, which
            // the reader must assign anyway.
            uint? calcId = default;
            ST_CalcMode calcMode = default;
            bool fullCalcOnLoad = default;
            ST_RefMode refMode = default;
            bool iterate = default;
            uint iterateCount = default;
            double iterateDelta = default;
            bool fullPrecision = default, calcCompleted = default, calcOnSave = default, concurrentCalc = default;
            uint? concurrentManualCount = default;
            bool? forceFullCalc = default;

            //<xsd:complexType name="CT_CalcPr">
            //  <xsd:sequence>
            //    <xsd:element name="extLst" type="CT_ExtensionList" minOccurs="0" maxOccurs="1">
            //      <xsd:annotation>
            //        <xsd:documentation>
            //          Future Feature Storage Area
            //        </xsd:documentation>
            //      </xsd:annotation>
            //    </xsd:element>
            //  </xsd:sequence>
            //  <xsd:attribute name="calcId" type="xsd:unsignedInt" use="optional">
            //    <xsd:annotation>
            //      <xsd:documentation>
            //        Calc Engine Id
            //      </xsd:documentation>
            //    </xsd:annotation>
            //  </xsd:attribute>
            //  <xsd:attribute name="calcMode" type="ST_CalcMode" use="optional" default="auto">
            //    <xsd:annotation>
            //      <xsd:documentation>
            //        Calculation Mode
            //      </xsd:documentation>
            //    </xsd:annotation>
            //  </xsd:attribute>
            //  <xsd:attribute name="fullCalcOnLoad" type="xsd:boolean" use="optional" default="false">
            //    <xsd:annotation>
            //      <xsd:documentation>
            //        Full Recalc on Load
            //      </xsd:documentation>
            //    </xsd:annotation>
            //  </xsd:attribute>
            //  <xsd:attribute name="refMode" type="ST_RefMode" use="optional" default="A1">
            //    <xsd:annotation>
            //      <xsd:documentation>
            //        Reference Mode
            //      </xsd:documentation>
            //    </xsd:annotation>
            //  </xsd:attribute>
            //  <xsd:attribute name="iterate" type="xsd:boolean" use="optional" default="false">
            //    <xsd:annotation>
            //      <xsd:documentation>
            //        Iterative Calculation
            //      </xsd:documentation>
            //    </xsd:annotation>
            //  </xsd:attribute>
            //  <xsd:attribute name="iterateCount" type="xsd:unsignedInt" use="optional" default="100">
            //    <xsd:annotation>
            //      <xsd:documentation>
            //        Iterative Calculation Count
            //      </xsd:documentation>
            //    </xsd:annotation>
            //  </xsd:attribute>
            //  <xsd:attribute name="iterateDelta" type="xsd:double" use="optional" default="0.001">
            //    <xsd:annotation>
            //      <xsd:documentation>
            //        Iterative Calculation Delta
            //      </xsd:documentation>
            //    </xsd:annotation>
            //  </xsd:attribute>
            //  <xsd:attribute name="fullPrecision" type="xsd:boolean" use="optional" default="true">
            //    <xsd:annotation>
            //      <xsd:documentation>
            //        Full Precision Calculation
            //      </xsd:documentation>
            //    </xsd:annotation>
            //  </xsd:attribute>
            //  <xsd:attribute name="calcCompleted" type="xsd:boolean" use="optional" default="true">
            //    <xsd:annotation>
            //      <xsd:documentation>
            //        Calculation Completed OnLoad
            //      </xsd:documentation>
            //    </xsd:annotation>
            //  </xsd:attribute>
            //  <xsd:attribute name="calcOnSave" type="xsd:boolean" use="optional" default="true">
            //    <xsd:annotation>
            //      <xsd:documentation>
            //        Recalculate on Save
            //      </xsd:documentation>
            //    </xsd:annotation>
            //  </xsd:attribute>
            //  <xsd:attribute name="concurrentCalc" type="xsd:boolean" use="optional" default="true">
            //    <xsd:annotation>
            //      <xsd:documentation>
            //        Allow multi-thread calculations
            //      </xsd:documentation>
            //    </xsd:annotation>
            //  </xsd:attribute>
            //  <xsd:attribute name="concurrentManualCount" type="xsd:unsignedInt" use="optional">
            //    <xsd:annotation>
            //      <xsd:documentation>
            //        Concurrent Manual Thread Pool Size 
            //      </xsd:documentation>
            //    </xsd:annotation>
            //  </xsd:attribute>
            //  <xsd:attribute name="forceFullCalc" type="xsd:boolean" use="optional">
            //    <xsd:annotation>
            //      <xsd:documentation>
            //        Force Full Re-calculation
            //      </xsd:documentation>
            //    </xsd:annotation>
            //  </xsd:attribute>
            //</xsd:complexType>
            SpreadsheetMLMain.ReadCalcPrElement( partManager, out calcId, out calcMode, out fullCalcOnLoad, out refMode, out iterate, out iterateCount, out iterateDelta, out fullPrecision, out calcCompleted, out calcOnSave, out concurrentCalc, out concurrentManualCount, out forceFullCalc );

            // XlsxUtilities translates the file's enumeration values; calcMode and refMode each
            // map to one workbook setting.
            workbook.CalculationMode = XlsxUtilities.ToCalculationMode( calcMode );
            workbook.CellReferenceMode = XlsxUtilities.ToCellReferenceMode( refMode );
            // iterate switches iterative calculation on or off. iterateCount and iterateDelta
            // below set its limits.
            workbook.IterativeCalculationsEnabled = iterate;
            // iterateCount is unsigned in the file and is cast to the int property.
            workbook.MaxRecursionIterations = (int)iterateCount;
            workbook.MaxChangeInIteration = iterateDelta;
            // fullPrecision true keeps calculations on the stored cell values, and false switches
            // to values as displayed. SaveWorkbookElement writes this back as the fullPrecision
            // flag.
            workbook.Precision = fullPrecision ? Precision.UseRealCellValues : Precision.UseCellValuesAsDisplayed;
            // calcOnSave maps straight to RecalculateBeforeSave, which SaveWorkbookElement writes
            // back in the same attribute.
            workbook.RecalculateBeforeSave = calcOnSave;
            // fullCalcOnLoad is not a workbook property; the load manager keeps it for the rest of
            // the load. On save, calcPr always writes this attribute as false.
            GetExcelDocumentManager( partManager ).LoadManager.FullCalcOnLoad = fullCalcOnLoad;
        }

        #endregion LoadCalcPrElement

        #region LoadCustomWorkbookViewElement

        /// <summary>
        /// Loads the custom workbook view element.
        /// </summary>
        private static void LoadCustomWorkbookViewElement( XmlPartManagerBase partManager )
        {
            // A customWorkbookView element is read only inside the collection that
            // LoadCustomWorkbookViewsElement pushes. Without that entry on the stack, the element
            // is ignored.
            CustomViewCollection customViews = partManager.ContextStack.Get<CustomViewCollection>();
            if ( customViews == null )
                return;

            // All twenty-four attributes are read. autoUpdate, mergeInterval, changesSavedWin,
            // onlySyncInterval, personalView, minimized and comments are not applied below.
            string name = default;
            ST_Guid guid = default;
            uint activeSheetId = default, windowWidth = default, windowHeight = default;
            bool autoUpdate = default;
            uint? mergeInterval = default;
            bool changesSavedWin = default, onlySyncInterval = default, personalView = default, includePrintSettings = default, includeHiddenRowsColumns = default, maximized = default, minimized = default, h = default, v = default, tabVisible = default;
            int windowLeft = default, windowTop = default;
            uint tabRatio = default;
            bool showFormulaBar = default, showStatusBar = default;
            ST_Comments comments = default;
            ST_Objects visibleObjects = default;
            SpreadsheetMLMain.ReadCustomWorkbookViewElement( partManager, out name, out guid, out activeSheetId, out windowWidth, out windowHeight, out autoUpdate, out mergeInterval, out changesSavedWin, out onlySyncInterval, out personalView, out includePrintSettings, out includeHiddenRowsColumns, out maximized, out minimized, out h, out v, out tabVisible, out windowLeft, out windowTop, out tabRatio, out showFormulaBar, out showStatusBar, out comments, out visibleObjects );

            // Views are matched by GUID. An existing view with this id is updated in place;
            // otherwise a new view gets that id and is added. So a GUID repeated in the file
            // updates a single view, and the later element's values win.
            CustomView customView = customViews[(Guid)guid];
            if ( customView == null )
            {
                customView = new CustomView( customViews.Workbook, true, true );
                customView.Id = (Guid)guid;
                customViews.Add( customView );
            }

            CustomViewWindowOptions windowOptions = customView.WindowOptions;

            // The name and the two save flags are set here, and SaveCustomView reads them back
            // from SavePrintOptions and SaveHiddenRowsAndColumns.
            customView.Name = name;
            customView.SetSavePrintOptions( includePrintSettings );
            customView.SetSaveHiddenRowsAndColumns( includeHiddenRowsColumns );

            // Only maximized is applied; minimized is read above but not kept, and SaveCustomView
            // writes it as false.
            windowOptions.Maximized = maximized;

            // Scroll bars are rebuilt from scratch: cleared first, then each flag is OR-ed in. h
            // and v both true give Horizontal | Vertical, and both false leave None.
            windowOptions.ScrollBars = ScrollBars.None;
            if ( h )
                windowOptions.ScrollBars |= ScrollBars.Horizontal;
            if ( v )
                windowOptions.ScrollBars |= ScrollBars.Vertical;

            // tabVisible controls whether the sheet tab bar shows in this view.
            windowOptions.TabBarVisible = tabVisible;

            // Custom view bounds are kept in pixels, unlike the workbook window, whose bounds
            // LoadWorkbookViewElement stores in twips. Width and height are cast from unsigned to
            // int.
            windowOptions.BoundsInPixels = Utilities.CreateRectangle( windowLeft, windowTop, (int)windowWidth, (int)windowHeight );

            // tabRatio is stored as the tab bar width, and SaveCustomView writes the same property
            // back as tabRatio.
            windowOptions.TabBarWidth = (int)tabRatio;
            // activeSheetId is a sheet id, not a position. This matches SaveCustomView, which
            // writes SelectedSheet.SheetId.
            windowOptions.SelectedWorksheetTabId = (int)activeSheetId;

            // The formula bar and status bar flags are copied one to one and written back
            // unchanged by SaveCustomView.
            windowOptions.ShowFormulaBar = showFormulaBar;
            windowOptions.ShowStatusBar = showStatusBar;
            // visibleObjects is mapped to the object display style by the same helper
            // LoadWorkbookPrElement uses.
            windowOptions.ObjectDisplayStyle = XlsxUtilities.ToObjectDisplayStyle( visibleObjects );
        }

        #endregion LoadCustomWorkbookViewElement

        #region LoadCustomWorkbookViewsElement

        /// <summary>
        /// Makes the workbook's CustomViews collection the context for the customWorkbookView
        /// children that follow.
        /// </summary>
        private static void LoadCustomWorkbookViewsElement( XmlPartManagerBase partManager )
        {
            //<xsd:complexType name="CT_CustomWorkbookViews">
            //  <xsd:sequence>
            //    <xsd:element name="customWorkbookView" type="CT_CustomWorkbookView" minOccurs="1" maxOccurs="unbounded"/>
            //  </xsd:sequence>
            //</xsd:complexType>
            Workbook workbook = partManager.ContextStack.Get<Workbook>();
            // With no workbook on the stack nothing is pushed, and each child view is then skipped
            // by its own null check.
            if ( workbook == null )
                return;

            // Pushed here so that LoadCustomWorkbookViewElement finds the collection through
            // ContextStack.Get.
            partManager.ContextStack.Push( workbook.CustomViews );
        }

        #endregion LoadCustomWorkbookViewsElement

        #region LoadExtElement

        /// <summary>
        /// Reads the uri attribute and discards it. Whether an ext element's children are processed
        /// was already decided in ShouldLoadChildren.
        /// </summary>
        private static void LoadExtElement( XmlPartManagerBase partManager )
        {
            //<xsd:complexType name="CT_Extension">
            //  <xsd:attribute name="uri" type="s:ST_Xstring" use="optional"/>
            //</xsd:complexType>

            string uri;
            SpreadsheetMLMain.ReadExtElement( partManager, out uri );
        }

        #endregion LoadExtElement

        #region LoadExternalReferenceElement

        /// <summary>
        /// Loads the external reference element.
        /// </summary>
        private static void LoadExternalReferenceElement( XmlPartManagerBase partManager )
        {
            // An externalReference element holds only a relationship id. The workbook reference is
            // the data already attached to that relationship on the active part.
            string relId;
            SpreadsheetMLMain.ReadExternalReferenceElement( partManager, out relId );

            var excelDocumentManager = GetExcelDocumentManager( partManager );
            // The as cast yields null when the relationship data is not a WorkbookReferenceBase.
            var workbookRef = excelDocumentManager.GetRelationshipDataFromActivePart( relId ) as WorkbookReferenceBase;
            // References are appended in document order, so each one's position in
            // OrderedExternalReferences matches its position among the externalReference elements.
            excelDocumentManager.LoadManager.OrderedExternalReferences.Add( workbookRef );
        }

        #endregion LoadExternalReferenceElement

        #region LoadExternalReferencesElement

        /// <summary>
        /// Loads the external references element.
        /// </summary>
        private static void LoadExternalReferencesElement( XmlPartManagerBase partManager )
        {
            // This element is basically just a container for us, as we create the external references when they are referenced
            //<xsd:complexType name="CT_ExternalReferences">
            //  <xsd:sequence>
            //    <xsd:element name="externalReference" type="CT_ExternalReference" minOccurs="1" maxOccurs="unbounded"/>
            //  </xsd:sequence>
            //</xsd:complexType>
        }

        #endregion LoadExternalReferencesElement

        #region LoadExtLstElement

        /// <summary>
        /// Nothing is read for the list itself. Its ext children go through ShouldLoadChildren and
        /// LoadExtElement.
        /// </summary>
        private static void LoadExtLstElement( XmlPartManagerBase partManager )
        {
            //<xsd:complexType name="CT_ExtensionList">
            //  <xsd:sequence>
            //    <xsd:element name="ext" type="CT_Extension" minOccurs="0" maxOccurs="unbounded">
            //      <xsd:annotation>
            //        <xsd:documentation>
            //          (Extension) Specific Extension Information
            //        </xsd:documentation>
            //      </xsd:annotation>
            //    </xsd:element>
            //  </xsd:sequence>
            //</xsd:complexType>
        }

        #endregion LoadExtLstElement

        #region LoadFileSharingElement

        /// <summary>
        /// All the work is done in the helper.
        /// </summary>
        private static void LoadFileSharingElement( XmlPartManagerBase partManager )
        {
            //<xsd:complexType name="CT_FileSharing">
            //    <xsd:attribute name="userName"             type="s:ST_Xstring"    use="optional"    />
            //    <xsd:attribute name="readOnlyRecommended"  type="xsd:boolean"     use="optional"  default="false"/>
            //    <xsd:attribute name="reservationPassword"  type="s:ST_UnsignedShortHex"     use="optional"   />
            //      <xsd:documentation>Hash value of an XOR obfuscated password</xsd:documentation>
            //    <xsd:attribute name="algorithmName"        type="s:ST_Xstring"   use="optional"   />
            //      <xsd:documentation>The hash algorithm name.</xsd:documentation>
            //    <xsd:attribute name="hashValue"            type="s:ST_Base64Binary"      use="optional"   />
            //      <xsd:documentation>The hash value.</xsd:documentation>
            //    <xsd:attribute name="saltValue"            type="s:ST_Base64Binary"      use="optional"   />
            //      <xsd:documentation>The salt value.</xsd:documentation>
            //    <xsd:attribute name="spinCount"            type="s:ST_UnsignedInt"     use="optional"   />
            //      <xsd:documentation>The spin count. [Note: The maximum spinCount value is 1,000,000. - end note]</xsd:documentation>
            //</xsd:complexType>
            LoadFileSharingElementHelper( partManager );
        }

        /// <summary>
        /// Reads file write protection, which comes in one of two forms: a reservationPassword
        /// attribute holding a 16-bit XOR hash, or algorithmName, hashValue, saltValue and
        /// spinCount. The presence of reservationPassword picks the reader overload. Either form
        /// can yield a ProtectionValidationInfo, which is kept as pending on the workbook.
        /// </summary>
        private static void LoadFileSharingElementHelper( XmlPartManagerBase partManager )
        {
            // Unlike most callbacks here, this one takes the workbook from the document manager
            // rather than the context stack.
            var workbook = GetExcelDocumentManager( partManager ).Workbook;
            ProtectionValidationInfo pvi = null;

            string userName;
            // Attribute names are compared in their strict qualified form, so reservationPassword
            // is found whichever namespace form the file uses.
            if ( partManager.XmlReadManager.CurrentElementAttributes.Any( a => a.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) == "reservationPassword" ) )
            {
                bool readOnlyRecommended;
                ushort obfuscatedHashInt16;

                SpreadsheetMLMain.ReadFileSharingElement( partManager, out userName, out readOnlyRecommended, out obfuscatedHashInt16 );
                // The 16-bit hash alone is enough to build the validation info.
                pvi = ProtectionValidationInfo.Create( obfuscatedHashInt16 );
            }
            else
            {
                bool readOnlyRecommended;
                string algorithmName;
                byte[] hashValueBinary, saltValueBinary;
                uint? spinCount;

                // readOnlyRecommended is read in both branches but never kept.
                SpreadsheetMLMain.ReadFileSharingElement( partManager, out userName, out readOnlyRecommended, out algorithmName, out hashValueBinary, out saltValueBinary, out spinCount );
                // Without a hashValue no validation info is made. A missing spinCount becomes 0
                // through GetValueOrDefault.
                if ( hashValueBinary != null )
                    pvi = ProtectionValidationInfo.Create( algorithmName, hashValueBinary, saltValueBinary, spinCount.GetValueOrDefault() );
            }

            // userName is applied only together with a password hash. A fileSharing element with
            // neither form of hash leaves the workbook unchanged.
            if ( pvi != null )
            {
                workbook.PendingFileWriteProtectionValidationInfo = pvi;
                workbook.FileWriteProtectedBy = userName;
            }
        }

        #endregion LoadFileSharingElement

        #region LoadPivotCacheElement

        /// <summary>
        /// Adds one pivot cache from a pivotCache element, which pairs a numeric cache id with a
        /// relationship to the cache's definition part. The same callback runs under both
        /// pivotCaches parents. The parent decides whether the cache joins the workbook's main list
        /// or its 2009 list, and SaveCore and SaveWorkbookElement keep the two lists apart on save.
        /// </summary>
        private static void LoadPivotCacheElement( XmlPartManagerBase partManager )
        {
            //<xsd:complexType name="CT_PivotCache">
            //  <xsd:attribute name="cacheId" type="xsd:unsignedInt" use="required"/>
            //  <xsd:attribute ref="r:id" use="required"/>
            //</xsd:complexType>

            bool isPivotCache2009 = partManager.XmlReadManager.HasParent( "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/pivotCaches" );

            // The parent check above runs before this guard, but without a workbook nothing else
            // is done.
            var workbook = partManager.ContextStack.Get<Workbook>();
            if ( workbook == null )
                return;

            uint cacheId;
            string pivotCacheDefinitionRId;
            // cacheId is the number sheets use to refer to this cache; the relationship id leads
            // to its definition.
            SpreadsheetMLMain.ReadPivotCacheElement( partManager, out cacheId, out pivotCacheDefinitionRId );

            var excelDocumentManager = GetExcelDocumentManager( partManager );
            // The definition part has already been loaded as round-trip data attached to the
            // relationship. Any other kind of data, or none, means the element is ignored.
            var pivotCacheDefinitionData = excelDocumentManager.GetRelationshipDataFromActivePart( pivotCacheDefinitionRId ) as RoundTripControlData;
            if ( pivotCacheDefinitionData != null )
            {
                // cacheId is stored with the data so SavePivotCacheElement can write the same id
                // back.
                var pivotCache = new PivotCacheInfo( pivotCacheDefinitionData, cacheId );

                if ( isPivotCache2009 )
                    workbook.AddPivotCache2009( pivotCache );
                else
                    workbook.AddPivotCache( pivotCache );
            }
        }

        #endregion LoadPivotCacheElement

        #region LoadPivotCachesElement

        /// <summary>
        /// Container only; each pivotCache child is handled by LoadPivotCacheElement.
        /// </summary>
        private static void LoadPivotCachesElement( XmlPartManagerBase partManager )
        {
            //<xsd:complexType name="CT_PivotCaches">
            //  <xsd:sequence>
            //    <xsd:element name="pivotCache" minOccurs="1" maxOccurs="unbounded" type="CT_PivotCache">
            //      <xsd:annotation>
            //        <xsd:documentation>Single Pivot Cache</xsd:documentation>
            //      </xsd:annotation>
            //    </xsd:element>
            //  </xsd:sequence>
            //</xsd:complexType>
        }

        #endregion LoadPivotCachesElement

        #region LoadPivotCaches2009Element

        /// <summary>
        /// Container only. Its children are marked as 2009 caches by the parent check in
        /// LoadPivotCacheElement.
        /// </summary>
        private static void LoadPivotCaches2009Element( XmlPartManagerBase partManager )
        {
            //<xsd:complexType name="CT_PivotCaches">
            //  <xsd:sequence>
            //    <xsd:element name="pivotCache" minOccurs="1" maxOccurs="unbounded" type="CT_PivotCache">
            //      <xsd:annotation>
            //        <xsd:documentation>Single Pivot Cache</xsd:documentation>
            //      </xsd:annotation>
            //    </xsd:element>
            //  </xsd:sequence>
            //</xsd:complexType>
        }

        #endregion LoadPivotCaches2009Element

        #region LoadSheetElement

        /// <summary>
        /// Creates one Sheet from a sheet element and records where the sheet's part lives. The
        /// relationship type decides between worksheet and chartsheet, checking both the
        /// transitional and the strict URI for each, and any other type falls back to a worksheet.
        /// The load manager is given the part path, which pairs the sheet with the part this
        /// manager is loaded ahead of.
        /// </summary>
        private static void LoadSheetElement( XmlPartManagerBase partManager )
        {
            var workbook = partManager.ContextStack.Get<Workbook>();
            if ( workbook == null )
                return;

            string name = default;
            uint sheetId = default;
            ST_SheetState state = default;
            string relationshipId = default;
            // The element carries only the name, sheetId, state and the relationship id.
            SpreadsheetMLMain.ReadSheetElement( partManager, out name, out sheetId, out state, out relationshipId );

            // if the element exist but don't have required attribute just skip this element.
            if ( string.IsNullOrEmpty( relationshipId ) )
                return;

            // The relationship must exist on the active part, because its type and target are read
            // next.
            IPackageRelationship rel = partManager.DocumentManager.GetRelationshipFromActivePart( relationshipId );
            SheetType sheetType;

            // the uri's may have a different base url (dependent upon if its el vs ss schema)
            if ( rel.RelationshipType == "http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet" ||
                 rel.RelationshipType == "http://purl.oclc.org/ooxml/officeDocument/relationships/worksheet" )
            {
                sheetType = SheetType.Worksheet;
            }
            else if ( rel.RelationshipType == "http://schemas.openxmlformats.org/officeDocument/2006/relationships/chartsheet" ||
                      rel.RelationshipType == "http://purl.oclc.org/ooxml/officeDocument/relationships/chartsheet" )
            {
                sheetType = SheetType.Chartsheet;
            }
            else
            {
                // Default type
                sheetType = SheetType.Worksheet;
            }

            // sheetId is narrowed to ushort for Sheets.Add, and the returned sheet's type follows
            // the relationship check above.
            Sheet sheet = workbook.Sheets.Add( name, (ushort)sheetId, sheetType );

            if ( sheet.Type == SheetType.Worksheet )
            {
                // we will determine this when we serialize the sheet
                ( (Worksheet)sheet ).ShouldSaveDefaultColumnWidths256th = false;
            }

            // The state attribute (visible, hidden and so on) is turned into the sheet's
            // visibility by XlsxUtilities.
            sheet.DisplayOptionsInternal.Visibility = XlsxUtilities.ToWorksheetVisibility( state );

            // The sheet part's path is resolved from the relationship target.
            string relativeSheetPartUri = PackageUtilities.GetTargetPartPath( rel ).OriginalString;

            // The load manager keeps the sheet with its part path so the matching sheet part can
            // be tied back to it when it loads.
            GetExcelDocumentManager( partManager ).LoadManager.AddSheet( sheet, relativeSheetPartUri );
        }

        #endregion LoadSheetElement

        #region LoadSheetsElement

        /// <summary>
        /// Container only; each sheet child is handled by LoadSheetElement.
        /// </summary>
        private static void LoadSheetsElement( XmlPartManagerBase partManager )
        {
            //<xsd:complexType name="CT_Sheets">
            //  <xsd:sequence>
            //    <xsd:element name="sheet" minOccurs="1" maxOccurs="unbounded" type="CT_Sheet">
            //      <xsd:annotation>
            //        <xsd:documentation>
            //          Collection of Worksheets and Sheets in Workbook
            //        </xsd:documentation>
            //      </xsd:annotation>
            //    </xsd:element>
            //  </xsd:sequence>
            //</xsd:complexType>
        }

        #endregion LoadSheetsElement

        #region LoadSlicerCacheElement

        /// <summary>
        /// Records a slicer cache. The slicerCache element carries only a relationship id. The
        /// definition part is kept as binary data and handed to the workbook as is, and
        /// SaveSlicerCacheElement later creates a part from that same data.
        /// </summary>
        private static void LoadSlicerCacheElement( XmlPartManagerBase partManager )
        {
            //<xsd:complexType name="CT_SlicerCache">
            //  <xsd:attribute ref="r:id" use="required"/>
            //</xsd:complexType>
            var workbook = partManager.ContextStack.Get<Workbook>();
            if ( workbook == null )
                return;

            string slicerCacheDefinitionRId;
            SpreadsheetML2009Main.ReadSlicerCacheElement( partManager, out slicerCacheDefinitionRId );

            var excelDocumentManager = GetExcelDocumentManager( partManager );
            // Data of any type other than BinaryData is ignored.
            var slicerCacheDefinitionData = excelDocumentManager.GetRelationshipDataFromActivePart( slicerCacheDefinitionRId ) as BinaryData;
            if ( slicerCacheDefinitionData != null )
            {
                workbook.AddSlicerCache( slicerCacheDefinitionData );
            }
        }

        #endregion LoadSlicerCacheElement

        #region LoadSlicerCachesElement

        /// <summary>
        /// Container only; each slicerCache child is handled by LoadSlicerCacheElement.
        /// </summary>
        private static void LoadSlicerCachesElement( XmlPartManagerBase partManager )
        {
            //<xsd:complexType name="CT_SlicerCaches">
            //  <xsd:sequence>
            //    <xsd:element name="slicerCache" type="CT_SlicerCache" minOccurs="0" maxOccurs="unbounded">
            //      <xsd:annotation>
            //        <xsd:documentation>
            //          Slicer Cache Collection
            //        </xsd:documentation>
            //      </xsd:annotation>
            //    </xsd:element>
            //  </xsd:sequence>
            //</xsd:complexType>
        }

        #endregion LoadSlicerCachesElement

        #region LoadWorkbookElement

        /// <summary>
        /// Starts the workbook: it reads the conformance attribute without keeping it here and
        /// pushes the document manager's Workbook onto the context stack. Every callback that calls
        /// ContextStack.Get&lt;Workbook&gt; depends on this push; without it, those callbacks
        /// return early and their elements are skipped.
        /// </summary>
        private static void LoadWorkbookElement( XmlPartManagerBase partManager )
        {
            ST_ConformanceClass conformance = default;
            SpreadsheetMLMain.ReadWorkbookElement( partManager, out conformance );
            partManager.ContextStack.Push( GetExcelDocumentManager( partManager ).Workbook );
        }

        #endregion LoadWorkbookElement

        #region LoadWorkbookPrElement

        /// <summary>
        /// Applies the workbookPr settings that the object model keeps.
        /// </summary>
        private static void LoadWorkbookPrElement( XmlPartManagerBase partManager )
        {
            var workbook = partManager.ContextStack.Get<Workbook>();
            if ( workbook == null )
                return;

            bool date1904 = default;
            ST_Objects visibleObjects = default;
            bool showBorderUnselectedTables = default, filterPrivacy = default, promptedSolutions = default, showInkAnnotation = default, backupFile = default, saveExternalLinkValues = default;
            ST_UpdateLinks updateLinks = default;

            string codeName = default;

            bool hidePivotFieldList = default, showPivotChartFilter = default, allowRefreshQuery = default, publishItems = default, checkCompatibility = default, autoCompressPictures = default, refreshAllConnections = default;

            uint? defaultThemeVersion = default;
            bool dateCompatibility = default;
            // Of the nineteen values read, five are applied below: date1904, visibleObjects,
            // codeName, saveExternalLinkValues and defaultThemeVersion.
            SpreadsheetMLMain.ReadWorkbookPrElement( partManager, out date1904, out visibleObjects, out showBorderUnselectedTables, out filterPrivacy, out promptedSolutions, out showInkAnnotation, out backupFile, out saveExternalLinkValues, out updateLinks, out codeName, out hidePivotFieldList, out showPivotChartFilter, out allowRefreshQuery, out publishItems, out checkCompatibility, out autoCompressPictures, out refreshAllConnections, out defaultThemeVersion, out dateCompatibility );

            // date1904 true selects the 1904 date system, and false selects the 1900 system.
            workbook.DateSystem = date1904 ? DateSystem.From1904 : DateSystem.From1900;
            // The object display style here belongs to the workbook window, not to any custom
            // view.
            workbook.WindowOptions.ObjectDisplayStyle = XlsxUtilities.ToObjectDisplayStyle( visibleObjects );
            // The code name is kept even without VBA data, but SaveWorkbookElement writes it back
            // only when VBA data is present.
            workbook.VBAObjectName = codeName;
            workbook.SaveExternalLinkedValues = saveExternalLinkValues;
            // defaultThemeVersion stays nullable and is passed back to the writer unchanged on
            // save.
            workbook.DefaultThemeVersion2007 = defaultThemeVersion;
        }

        #endregion LoadWorkbookPrElement

        #region LoadWorkbookProtectionElement

        /// <summary>
        /// Loads workbook structure and window protection. Like fileSharing, the element uses
        /// either a 16-bit XOR hash (workbookPassword) or an algorithm name with hash, salt and
        /// spin count, and the presence of workbookPassword decides which reader overload runs. The
        /// result is stored as pending validation info rather than as a password, and the protected
        /// state comes from the two lock attributes.
        /// </summary>
        private static void LoadWorkbookProtectionElement( XmlPartManagerBase partManager )
        {
            Workbook workbook = partManager.ContextStack.Get<Workbook>();
            if ( workbook == null )
                return;

            bool lockStructure;
            bool lockWindows;
            bool lockRevision;
            ProtectionValidationInfo pvi = null;

            //<xsd:complexType name="CT_WorkbookProtection">
            //    <xsd:attribute name="workbookPassword" type="s:ST_UnsignedShortHex" use="optional" />
            //      <xsd:documentation>Hash value of an XOR obfuscated password. Storage: Hexadecimal string</xsd:documentation>
            //    <xsd:attribute name="workbookAlgorithmName" type="s:ST_Xstring" use="optional" />
            //      <xsd:documentation>The hash algorithm name.</xsd:documentation>
            //    <xsd:attribute name="workbookHashValue" type="s:ST_Base64Binary" use="optional" />
            //      <xsd:documentation>The hash value.</xsd:documentation>
            //    <xsd:attribute name="workbookSaltValue" type="s:ST_Base64Binary" use="optional" />
            //      <xsd:documentation>The salt value.</xsd:documentation>
            //    <xsd:attribute name="workbookSpinCount" type="s:ST_UnsignedInt" use="optional" />
            //      <xsd:documentation>The spin count. [Note: The maximum spinCount value is 1,000,000]</xsd:documentation>
            //</xsd:complexType>
            bool xorPasswordHashUsed = partManager.XmlReadManager.CurrentElementAttributes.Any( a => a.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) == "workbookPassword" );
            // In this branch the hash and salt arrive as base64 strings and are decoded below,
            // whereas the fileSharing reader returns bytes.
            if ( xorPasswordHashUsed == false )
            {
                string revisionsAlgorithmName, revisionsHashValue, revisionsSaltValue;
                uint? revisionsSpinCount;
                string algorithmName;
                string hashValue;
                string saltValue;
                uint? spinCount;

                // lockRevision and the revisions hash fields are read but not applied.
                SpreadsheetMLMain.ReadWorkbookProtectionElement( partManager, out lockStructure, out lockWindows, out lockRevision, out revisionsAlgorithmName, out revisionsHashValue, out revisionsSaltValue, out revisionsSpinCount, out algorithmName, out hashValue, out saltValue, out spinCount );

                // Hash, salt and spin count must all be present; missing any one leaves pvi null.
                // Convert.FromBase64String throws FormatException on text that is not valid
                // base64.
                if ( hashValue != null && saltValue != null && spinCount.HasValue )
                    pvi = ProtectionValidationInfo.Create( algorithmName, Convert.FromBase64String( hashValue ), Convert.FromBase64String( saltValue ), spinCount.Value );
            }
            else
            {
                ushort? obfuscatedHash;
                ushort? revisionsObfuscatedHash;

                SpreadsheetMLMain.ReadWorkbookProtectionElement( partManager, out lockStructure, out lockWindows, out lockRevision, out obfuscatedHash, out revisionsObfuscatedHash );

                // The revisions hash is ignored here as well.
                if ( obfuscatedHash.HasValue )
                    pvi = ProtectionValidationInfo.Create( obfuscatedHash.Value );
            }

            // Lock flags are stored inverted as Allow… properties, so lockStructure true gives
            // AllowEditStructure false.
            workbook.Protection.AllowEditStructure = !lockStructure;
            workbook.Protection.AllowEditWindows = !lockWindows;

            // The pending info is assigned even when pvi is null.
            workbook.Protection.PasswordInfo.PendingValidationInfo = pvi;
            // The workbook counts as protected when either lock is set, whether or not a hash was
            // present. For example, lockWindows alone with no hash still protects it.
            workbook.Protection.PasswordInfo.InitializeIsProtected( lockStructure || lockWindows );
        }

        #endregion LoadWorkbookProtectionElement

        #region LoadWorkbookViewElement

        /// <summary>
        /// Applies one workbookView to the workbook's window options. Every workbookView writes to
        /// the same options object, so when bookViews holds several views, the last one's values
        /// remain.
        /// </summary>
        private static void LoadWorkbookViewElement( XmlPartManagerBase partManager )
        {
            var workbook = partManager.ContextStack.Get<Workbook>();

            if ( workbook == null )
                return;

            // The options object is fetched once and filled field by field below.
            var options = workbook.WindowOptions;

            int? xWindow = default, yWindow = default;
            uint? windowWidth = default, windowHeight = default;
            uint tabRatio = default;
            uint activeTab = default, firstSheet = default;
            bool showHorizontalScroll = default, showVerticalScroll = default, showSheetTabs = default, minimized = default;
            bool autoFilterDateGrouping = default;

            //<xsd:complexType name="CT_BookView">
            //  <xsd:attribute name="xWindow" type="xsd:int" use="optional" default="0">
            //    <xsd:annotation>
            //      <xsd:documentation>Window X Position in twips (1/1440 of an inch) </xsd:documentation>
            //    </xsd:annotation>
            //  </xsd:attribute>
            //  <xsd:attribute name="yWindow" type="xsd:int" use="optional" default="0">
            //    <xsd:annotation>
            //      <xsd:documentation>Window Y Position in twips (1/1440 of an inch)</xsd:documentation>
            //    </xsd:annotation>
            //  </xsd:attribute>
            //  <xsd:attribute name="windowWidth" type="ST_UnsignedInt" use="optional">
            //    <xsd:annotation>
            //      <xsd:documentation>Window width in twips</xsd:documentation>
            //    </xsd:annotation>
            //  </xsd:attribute>
            //  <xsd:attribute name="windowHeight" type="ST_UnsignedInt" use="optional">
            //    <xsd:annotation>
            //      <xsd:documentation>Window height in twips</xsd:documentation>
            //    </xsd:annotation>
            //  </xsd:attribute>
            //  <xsd:attribute name="tabRatio" type="ST_UnsignedInt" use="optional">
            //    <xsd:annotation>
            //      <xsd:documentation>Width of the sheet tab bar in twips</xsd:documentation>
            //    </xsd:annotation>
            //  </xsd:attribute>
            //  <xsd:attribute name="activeTab" type="ST_UnsignedInt" use="optional" default="0">
            //    <xsd:annotation>
            //      <xsd:documentation>Index of the activeTab</xsd:documentation>
            //    </xsd:annotation>
            //  </xsd:attribute>
            //  <xsd:attribute name="firstSheet" type="ST_UnsignedInt" use="optional" default="0">
            //    <xsd:annotation>
            //      <xsd:documentation>Index of the first visible sheet tab</xsd:documentation>
            //    </xsd:annotation>
            //  </xsd:attribute>
            //  <xsd:attribute name="showHorizontalScroll" type="xsd:boolean" use="optional" default="true">
            //    <xsd:annotation>
            //      <xsd:documentation>Window horizontal scrollbar visible</xsd:documentation>
            //    </xsd:annotation>
            //  </xsd:attribute>
            //  <xsd:attribute name="showVerticalScroll" type="xsd:boolean" use="optional" default="true">
            //    <xsd:annotation>
            //      <xsd:documentation>Window vertical scrollbar visible</xsd:documentation>
            //    </xsd:annotation>
            //  </xsd:attribute>
            //  <xsd:attribute name="showSheetTabs" type="xsd:boolean" use="optional" default="true">
            //    <xsd:annotation>
            //      <xsd:documentation>Window sheet tabs visible</xsd:documentation>
            //    </xsd:annotation>
            //  </xsd:attribute>
            //  <xsd:attribute name="minimized" type="xsd:boolean" use="optional" default="false">
            //    <xsd:annotation>
            //      <xsd:documentation>minimized</xsd:documentation>
            //    </xsd:annotation>
            //  </xsd:attribute>
            //</xsd:complexType>

            //    <xsd:attribute name="visibility" type="ST_Visibility" use="optional" default="visible">
            //      <xsd:annotation>
            //        <xsd:documentation>
            //          Visible
            //        </xsd:documentation>
            //      </xsd:annotation>
            //    </xsd:attribute>

            ST_Visibility visibility = default;
            // visibility and autoFilterDateGrouping are read and dropped.
            SpreadsheetMLMain.ReadWorkbookViewElement( partManager, out visibility, out minimized, out showHorizontalScroll, out showVerticalScroll, out showSheetTabs, out xWindow, out yWindow, out windowWidth, out windowHeight, out tabRatio, out firstSheet, out activeTab, out autoFilterDateGrouping );

            // Only minimized is applied here; the window options have no maximized setting at this
            // level.
            options.Minimized = minimized;

            // As in the custom view reader, scroll bars are cleared and then rebuilt from the two
            // flags.
            options.ScrollBars = ScrollBars.None;
            if ( showHorizontalScroll )
                options.ScrollBars |= ScrollBars.Horizontal;
            if ( showVerticalScroll )
                options.ScrollBars |= ScrollBars.Vertical;

            options.TabBarVisible = showSheetTabs;

            // Bounds are in twips, and a missing position or size becomes 0. This matches
            // SaveWorkbookElement, which leaves out any zero coordinate.
            options.BoundsInTwips = Utilities.CreateRectangle( xWindow.GetValueOrDefault(), yWindow.GetValueOrDefault(), (int)windowWidth.GetValueOrDefault(), (int)windowHeight.GetValueOrDefault() );

            // tabRatio goes to TabBarWidth, the same property SaveWorkbookElement writes back as
            // tabRatio.
            options.TabBarWidth = (int)tabRatio;
            // firstSheet and activeTab are indexes into the sheet tab order, not sheet ids, unlike
            // the custom view's activeSheetId.
            options.FirstVisibleTabIndex = (int)firstSheet;
            options.SelectedSheetIndex = (int)activeTab;
        }

        #endregion LoadWorkbookViewElement

        #endregion Load

        #region Save

        #region SaveCustomView

        /// <summary>
        /// Writes one customWorkbookView element, mirroring LoadCustomWorkbookViewElement. Values
        /// that method applies are taken from the view. Values it ignores are written as constants:
        /// autoUpdate, changesSavedWin, onlySyncInterval, personalView and minimized as false,
        /// mergeInterval as null, and comments as commIndicator.
        /// </summary>
        private void SaveCustomView( CustomView customView )
        {
            var options = customView.WindowOptions;
            // Custom view bounds are in pixels and are split into left, top, width and height
            // below.
            Rectangle bounds = options.BoundsInPixels;

            ObjectModelWorkbookPartManagerBase _this = this;
            string name = customView.Name;
            var guid = (ST_Guid)customView.Id;

            // With no selected sheet, 0 is written as the active sheet id.
            int activeSheet;
            if ( options.SelectedSheet != null )
                activeSheet = options.SelectedSheet.SheetId;
            else
                activeSheet = 0;

            // Width and height are cast to uint for the writer.
            int width = bounds.Width;
            int height = bounds.Height;

            bool includePrintSettings = customView.SavePrintOptions;
            bool includeHiddenRowsColumns = customView.SaveHiddenRowsAndColumns;
            bool maximized = options.Maximized;

            // foreach flag set in the scrollBars
            bool horizontalScrollBar = ( options.ScrollBars.HasFlag( ScrollBars.Horizontal ) );
            // Each scroll bar flag is tested on its own, so the horizontal and vertical attributes
            // are independent.
            bool verticalScrollBar = ( options.ScrollBars.HasFlag( ScrollBars.Vertical ) );

            bool tabBarVisible = options.TabBarVisible;
            int left = bounds.X;
            int top = bounds.Y;
            var tabBarWidth = (uint)options.TabBarWidth;
            bool hasFormulaBar = options.ShowFormulaBar;
            bool hasStatusBar = options.ShowStatusBar;

            // The object display style is converted back into the file's visibleObjects value.
            var visibleObjects = XlsxUtilities.ToST_Objects( options.ObjectDisplayStyle );

            // comments
            SpreadsheetMLMain.WriteCustomWorkbookViewElement( _this, name, guid, (uint)activeSheet, (uint)width, (uint)height, false, null, false, false, false, includePrintSettings, includeHiddenRowsColumns, maximized, false, horizontalScrollBar, verticalScrollBar, tabBarVisible, left, top, tabBarWidth, hasFormulaBar, hasStatusBar, ST_Comments.commIndicator, visibleObjects );

            // Closes the customWorkbookView element opened by the write above; it has no children.
            XmlWriteManager.WriteEndElement();
        }

        #endregion SaveCustomView

        #region SaveExtLstElement

        /// <summary>
        /// Writes the ext block holding the 2009 pivot cache list, or returns null when the
        /// workbook has none. The ext uri is the one ShouldLoadChildren accepts for this content.
        /// The 2009 namespace is declared on ext so the nested elements can use it.
        /// </summary>
        private WorkItem SaveExtElement_PivotCaches( Workbook workbook )
        {
            if ( workbook.HasPivotCaches2009 == false )
                return null;

            SpreadsheetMLMain.WriteExtElement( this, "{876F7934-8845-4945-9796-88D515C7AA90}", null );
            XmlWriteManager.WriteNamespaceDeclaration( SpreadsheetML2009Main.Instance, false );

            SpreadsheetML2009Main.WritePivotCachesElement( this );

            // Each entry is written at once through SavePivotCacheElement, and the lambda returns
            // null because there is no further work to wait for.
            return Async.ForEach( workbook.GetPivotCaches2009(), p =>
                                   {
                                       SavePivotCacheElement( p );
                                       return null;
                                   } )
                         .Then( () =>
                                {
                                    // End tags close pivotCaches first and ext second, the reverse
                                    // of the order in which they were opened.
                                    XmlWriteManager.WriteEndElement(); // pivotCaches 2009
                                    XmlWriteManager.WriteEndElement(); // ext
                                } );
        }

        /// <summary>
        /// Writes the ext block holding slicer caches, or returns null when the workbook has none.
        /// Unlike pivot caches, slicer cache parts are not created in SaveCore. Each one is created
        /// here while the element is open.
        /// </summary>
        private WorkItem SaveExtElement_SlicerCaches( Workbook workbook )
        {
            if ( workbook.HasSlicerCaches == false )
                return null;

            SpreadsheetMLMain.WriteExtElement( this, "{BBE1A952-AA13-448e-AADC-164F8A28A991}", null );
            XmlWriteManager.WriteNamespaceDeclaration( SpreadsheetML2009Main.Instance, false );

            SpreadsheetML2009Main.WriteSlicerCachesElement( this );

            // ForEach runs SaveSlicerCacheElement for each cache. The closing tags wait until
            // every cache's part and element are written.
            return Async.ForEach( workbook.GetSlicerCaches(), SaveSlicerCacheElement )
                         .Then( () =>
                                {
                                    XmlWriteManager.WriteEndElement(); // slicerCaches
                                    XmlWriteManager.WriteEndElement(); // ext
                                } );
        }

        /// <summary>
        /// Writes extLst only when there is at least one 2009 pivot cache or slicer cache; the flag
        /// covers both kinds. Pivot caches are written first, then slicer caches, and then extLst
        /// is closed.
        /// </summary>
        private WorkItem SaveExtLstElement( Workbook workbook )
        {
            bool writePivotCaches = workbook.HasSlicerCaches || workbook.HasPivotCaches2009;
            if ( !writePivotCaches )
                return null;

            SpreadsheetMLMain.WriteExtLstElement( this );

            return SaveExtElement_PivotCaches( workbook )
                 .Then( () => SaveExtElement_SlicerCaches( workbook ) )
                 .Then( () => XmlWriteManager.WriteEndElement() );
        }

        #endregion SaveExtLstElement

        #region SaveFileElement

        /// <summary>
        /// Forwards to the helper.
        /// </summary>
        private void SaveFileSharingElement( Workbook workbook )
        {
            SaveFileSharingElementHelper( workbook );
        }

        /// <summary>
        /// Writes fileSharing only when a write-protection password is set. Transitional files get
        /// the 16-bit XOR verifier of the password, and strict files get a salted hash with
        /// algorithm name and spin count. readOnlyRecommended is always written as false.
        /// </summary>
        private void SaveFileSharingElementHelper( Workbook workbook )
        {
            if ( workbook.HasFileWriteProtectionPassword == false )
                return;

            // The password's Unicode bytes feed both kinds of verifier.
            byte[] pass = workbook.GetFileWriteProtectionPasswordUnicode();
            // The conformance class, not the form the file was loaded with, picks the format.
            if ( DocumentManager.Conformance == ST_ConformanceClass.transitional )
            {
                SpreadsheetMLMain.WriteFileSharingElement( this, workbook.FileWriteProtectedByResolved, false, ProtectionValidationInfo.GetXorObfuscationVerifier( pass ) );
            }
            else
            {
                string algorithmName;
                byte[] hashValue;
                uint spinCount;
                // The salt is the return value; the algorithm name, hash and spin count come back
                // through out parameters.
                byte[] saltValue = ProtectionValidationInfo.GetStrictVerifier( pass, out algorithmName, out hashValue, out spinCount );

                SpreadsheetMLMain.WriteFileSharingElement( this, workbook.FileWriteProtectedByResolved, false, algorithmName, saltValue, hashValue, spinCount );
            }

            // Closes fileSharing.
            XmlWriteManager.WriteEndElement();
        }

        #endregion SaveFileElement

        #region SavePivotCacheElement

        /// <summary>
        /// Writes one pivotCache element. The relationship id comes from _pivotCacheRIds, so
        /// SaveCore must already have created this cache's definition part; a cache with no entry
        /// makes the indexer throw KeyNotFoundException. Used for both the main and the 2009 lists.
        /// </summary>
        private void SavePivotCacheElement( PivotCacheInfo pivotCache )
        {
            string rId = _pivotCacheRIds[pivotCache.PivotCacheDefinitionData];
            SpreadsheetMLMain.WritePivotCacheElement( this, pivotCache.CacheId, rId );
            XmlWriteManager.WriteEndElement();
        }

        #endregion SavePivotCacheElement

        #region SavePivotCachesElement

        /// <summary>
        /// Writes the main pivotCaches list, or nothing when the workbook has no pivot caches. 2009
        /// caches go into extLst instead.
        /// </summary>
        private void SavePivotCachesElement( Workbook workbook )
        {
            if ( !workbook.HasPivotCaches )
                return;

            SpreadsheetMLMain.WritePivotCachesElement( this );
            // The loop runs at once, with no work item, because every id was stored during
            // SaveCore.
            Utilities.ForEach( workbook.GetPivotCaches(), SavePivotCacheElement );
            XmlWriteManager.WriteEndElement(); // pivotCaches
        }

        #endregion SavePivotCachesElement

        #region SaveSheetElement

        /// <summary>
        /// Writes one sheet element. Its rId is the id of the relationship from the workbook part
        /// to the sheet's part, which SaveCore created earlier. sheetId and visibility are written
        /// as stored.
        /// </summary>
        private void SaveSheetElement( Sheet sheet )
        {
            string rId = DocumentManager.GetRelationshipFromActivePart( sheet ).Id;
            SpreadsheetMLMain.WriteSheetElement( this, sheet.Name, (uint)sheet.SheetId, XlsxUtilities.ToST_SheetState( sheet.DisplayOptionsInternal.Visibility ), rId );
            XmlWriteManager.WriteEndElement();
        }

        #endregion SaveSheetElement

        #region SaveSlicerCacheElement

        /// <summary>
        /// Creates the slicer cache part from the stored binary data, then writes a slicerCache
        /// element that points at the part by the new relationship id (Item2 of the result).
        /// </summary>
        private WorkItem SaveSlicerCacheElement( BinaryData slicerCache )
        {
            return ExcelDocumentManager.CreatePart( ObjectModelSlicerCachePartManager.Instance, slicerCache )
                                       .Then( t =>
                                              {
                                                  // The element can be written only inside this
                                                  // continuation, because the id exists only once the
                                                  // part is created.
                                                  string slicerCacheDefinitionRId = t.GetResult().Item2;
                                                  SpreadsheetML2009Main.WriteSlicerCacheElement( this, slicerCacheDefinitionRId );
                                                  XmlWriteManager.WriteEndElement();
                                              } );
        }

        #endregion SaveSlicerCacheElement

        #region SaveWorkbookElement

        /// <summary>
        /// Writes the workbook element and all of its children in the order the SpreadsheetML
        /// schema requires: fileVersion, fileSharing, workbookPr, workbookProtection, bookViews,
        /// sheets, externalReferences, definedNames, calcPr, customWorkbookViews, pivotCaches and
        /// extLst. Everything before extLst is written at once. Only extLst may wait on slicer
        /// cache parts, so the closing workbook tag is chained after it.
        /// </summary>
        private WorkItem SaveWorkbookElement( WorkbookSaveManagerExcel2007 saveManager )
        {
            Workbook workbook = saveManager.Workbook;
            WorkbookWindowOptions options = workbook.WindowOptions;
            Rectangle windowBounds = options.BoundsInTwips;

            // The workbook element carries the document's conformance class, which also decides
            // the password formats written below.
            SpreadsheetMLMain.WriteWorkbookElement( this, saveManager.DocumentManager.Conformance );

            // XLSX spec says this is required
            SpreadsheetMLMain.WriteFileVersionElement( this, "xl", "5", "5", "9303", null );
            // Closes fileVersion, which is written with fixed values.
            XmlWriteManager.WriteEndElement();

            // fileSharing writes nothing when there is no write-protection password.
            SaveFileSharingElement( workbook );

            // workbookPr writes back the values LoadWorkbookPrElement keeps. codeName is written
            // only when VBA data exists, and the other flags are constants.
            SpreadsheetMLMain.WriteWorkbookPrElement( this, workbook.DateSystem == DateSystem.From1904, XlsxUtilities.ToST_Objects( options.ObjectDisplayStyle ), true, false, false, true, false, workbook.SaveExternalLinkedValues, ST_UpdateLinks.userSet, workbook.VBAData2007 != null ? workbook.VBAObjectName : null, false, false, false, false, false, true, false, workbook.DefaultThemeVersion2007, true );
            XmlWriteManager.WriteEndElement();

            // workbookProtection writes nothing when the workbook is unprotected.
            SaveWorkbookProtectionElement( workbook );

            // bookViews is opened here and holds exactly one workbookView.
            SpreadsheetMLMain.WriteBookViewsElement( this );

            // Positions are taken from saveManager.Sheets, the same list the sheet elements are
            // written from, so activeTab indexes into the written order.
            int selectedSheetIndex = saveManager.Sheets.IndexOf( options.SelectedSheet );
            // firstSheet is clamped to the last sheet; with 3 sheets and FirstVisibleTabIndex 5,
            // it becomes 2.
            var firstVisibleSheetIndex = Math.Min( options.FirstVisibleTabIndex, saveManager.Sheets.Count - 1 );
            // Zero coordinates are passed as null so those attributes are left out, and loading
            // reads them back as 0. For example, bounds (0, 0, 12000, 8000) write only windowWidth
            // and windowHeight.
            SpreadsheetMLMain.WriteWorkbookViewElement( this, ST_Visibility.visible, options.Minimized, options.ScrollBars.HasFlag( ScrollBars.Horizontal ), options.ScrollBars.HasFlag( ScrollBars.Vertical ), options.TabBarVisible, windowBounds.X != 0 ? windowBounds.X : default( int? ), windowBounds.Y != 0 ? windowBounds.Y : default( int? ), windowBounds.Width != 0 ? (uint)windowBounds.Width : default( uint? ), windowBounds.Height != 0 ? (uint)windowBounds.Height : default( uint? ), (uint)options.TabBarWidth, (uint)firstVisibleSheetIndex, (uint)selectedSheetIndex, true );
            // Closes workbookView.
            XmlWriteManager.WriteEndElement();
            // Closes bookViews.
            XmlWriteManager.WriteEndElement();

            // One sheet element is written for each sheet in the save manager's list, in that
            // list's order.
            SpreadsheetMLMain.WriteSheetsElement( this );
            Utilities.ForEach( saveManager.Sheets, SaveSheetElement );
            XmlWriteManager.WriteEndElement(); // sheets

            // save the external references..
            // there's no way to know, at this point, if the workbook
            // reference was actually written to the formulas appropriately so
            // we need to check for the relationships ourselves.
            //
            var externalLinkRelationshipType = ObjectModelExternalLinkPartManager.Instance.GetRelationshipType( saveManager.DocumentManager.Conformance );
            // Lists the relationships from the workbook part whose type matches the external link
            // relationship type for this conformance class. These relationships came from the
            // external link parts SaveCore created.
            var relationshipsTo = new List<IPackageRelationship>( saveManager.DocumentManager.ActivePart.GetRelationships().Where( r => r.RelationshipType == externalLinkRelationshipType ) );
            // externalReferences is written only when at least one such relationship exists, since
            // the schema needs at least one child.
            if ( relationshipsTo.Count != 0 )
            {
                SpreadsheetMLMain.WriteExternalReferencesElement( this );

                foreach ( IPackageRelationship rel in relationshipsTo )
                {
                    // Each reference is written by relationship id alone, in the order the
                    // relationships are returned.
                    SpreadsheetMLMain.WriteExternalReferenceElement( this, rel.Id );
                    XmlWriteManager.WriteEndElement(); // externalReference
                }

                XmlWriteManager.WriteEndElement(); // externalReferences
            }

            // Defined Names.  Write out the defined names themselves
            ObjectModelCommonPartHelpers.SaveDefinedNamesElement( this, workbook.CurrentWorkbookReference );

            // write calc pr
            SpreadsheetMLMain.WriteCalcPrElement( this, 162913, XlsxUtilities.ToST_CalcMode( workbook.CalculationMode ), false, XlsxUtilities.ToST_RefMode( workbook.CellReferenceMode ), workbook.IterativeCalculationsEnabled, (uint)workbook.MaxRecursionIterations, workbook.MaxChangeInIteration, workbook.Precision == Precision.UseRealCellValues, true, workbook.RecalculateBeforeSave, true, null, null );

            // Closes calcPr. It was written from the workbook's calculation settings, with fixed
            // values for calcId and for the fields not kept on load, fullCalcOnLoad among them as
            // false.
            XmlWriteManager.WriteEndElement();

            // customWorkbookViews is written only when the workbook has custom views.
            if ( workbook.HasCustomViews )
            {
                SpreadsheetMLMain.WriteCustomWorkbookViewsElement( this );
                Utilities.ForEach( workbook.CustomViews, SaveCustomView );
                XmlWriteManager.WriteEndElement(); // customWorkbookViews
            }

            // The main pivot cache list follows the custom views, and 2009 caches go into extLst
            // below.
            SavePivotCachesElement( workbook );

            // The workbook end tag waits on the extLst work, which includes creating the slicer
            // cache parts.
            return SaveExtLstElement( workbook )
                    .Then( () => XmlWriteManager.WriteEndElement() );   // workbook
        }

        #endregion SaveWorkbookElement

        #region SaveWorkbookProtectionElement

        /// <summary>
        /// Writes workbookProtection only when the workbook is protected. Lock attributes are the
        /// inverse of the Allow… flags, and lockRevision is always false.
        /// </summary>
        private void SaveWorkbookProtectionElement( Workbook workbook )
        {
            if ( workbook.IsProtected == false )
                return;

            var protection = workbook.Protection;

            // Transitional files get the XOR password value; strict files get the algorithm name
            // with base64 hash and salt.
            if ( DocumentManager.Conformance == ST_ConformanceClass.transitional )
            {
                SpreadsheetMLMain.WriteWorkbookProtectionElement( this, !protection.AllowEditStructure, !protection.AllowEditWindows, false, protection.PasswordInfo.GetXorPasswordValue(), null );
            }
            else
            {
                string algorithmName;
                byte[] hashValue;
                byte[] saltValue;
                uint? spinCount;
                // Any of these may come back null, and each null is passed on as a missing
                // attribute.
                protection.PasswordInfo.GetStrictPasswordValue( out algorithmName, out hashValue, out saltValue, out spinCount );

                // Hash and salt are base64 encoded here, the form LoadWorkbookProtectionElement
                // decodes on load.
                SpreadsheetMLMain.WriteWorkbookProtectionElement( this, !protection.AllowEditStructure, !protection.AllowEditWindows, false, null, null, null, null, algorithmName, hashValue != null ? Convert.ToBase64String( hashValue ) : null, saltValue != null ? Convert.ToBase64String( saltValue ) : null, spinCount );
            }

            // Closes workbookProtection.
            XmlWriteManager.WriteEndElement();
        }

        #endregion SaveWorkbookProtectionElement

        #endregion Save

        #endregion Methods

        #region Properties

        #region ExcelDocumentManager

        /// <summary>
        /// Typed access to this manager's document manager, used by the save path.
        /// </summary>
        public ObjectModelExcelDocumentManager ExcelDocumentManager
        {
            get
            {
                return GetExcelDocumentManager( this );
            }
        }

        /// <summary>
        /// Returns the <see cref="ObjectModelExcelDocumentManager"/> associated with the specified part manager.
        /// </summary>
        /// <param name="partManager">The part manager whose associated DocumentManager should be returned.</param>
        /// <returns>The DocumentManager for the specified part manager.</returns>
        private static ObjectModelExcelDocumentManager GetExcelDocumentManager( XmlPartManagerBase partManager )
        {
            // A direct cast, so a document manager of any other type throws InvalidCastException.
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }

        #endregion ExcelDocumentManager

        #endregion Properties
    }
}
