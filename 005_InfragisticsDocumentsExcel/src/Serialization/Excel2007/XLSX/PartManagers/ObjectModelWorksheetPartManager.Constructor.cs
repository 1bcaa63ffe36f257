/*
 * Sets up how a worksheet part is read. The private constructor maps each namespace-qualified XML
 * element name to a handler, so the loader knows which method builds the matching piece of the
 * object model when it meets that element. Most elements get only an element-loaded handler. Some,
 * such as autoFilter, conditionalFormatting, cfRule, dataValidation, filterColumn, sheetData and
 * worksheet, also get a children-loaded handler, which gives a start and end pair around the
 * element's content. Names from the main SpreadsheetML namespace, the 2009 extension namespace and
 * the 2006 Excel namespace are registered as separate keys, several filter handlers are borrowed
 * from the table part manager, and static helpers add further registrations to the same instance
 * at the end.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Excel;
using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;

internal sealed partial class ObjectModelWorksheetPartManager : Infragistics.Documents.OfficeOpenXml.Excel.PartManagers.WorksheetPartManager
{
    #region Constructor

    /// Initializes a new instance of the ObjectModelWorksheetPartManager
    private ObjectModelWorksheetPartManager()
    {
        // This is assigned before any callback is registered. Every handler that later reads the
        // field therefore sees -1, not the int default of 0, until some loader assigns a value.
        this._firstCustomHeightRowIndex = -1;

        #region autofilter

        // Each element-loaded registration keys one handler by a namespace-qualified name. The key
        // holds no parent element, so the handler runs wherever that name appears in the part. For
        // autoFilter a children-loaded handler is also registered under the same key, so the
        // criteria read from its filterColumn and sortState children are handled between
        // LoadAutoFilterElement and LoadAutoFilterEndElement.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.autoFilter, LoadAutoFilterElement);
        this.RegisterOnChildrenLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.autoFilter, LoadAutoFilterEndElement);

        #endregion // autofilter
        #region [brk]

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.brk, LoadBrkElement);

        #endregion // [brk]
        #region [c] (Cell)

        // The cell element c and its children v, f and is each have their own registration further
        // down. Nothing in this constructor ties them together, so any link between a cell and its
        // value, formula or inline string is kept by the handlers themselves.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.c, LoadCElement);

        #endregion // [c] (Cell)
        #region [colBreaks] (Vertical Page Breaks)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.colBreaks, LoadColBreaksElement);

        #endregion // [colBreaks] (Vertical Page Breaks)
        #region [col] (Column Width & Formatting)

        // Handlers written with the class name, like this one, are static members of this class.
        // Unqualified handler names such as LoadColsElement resolve on this class or on the base
        // WorksheetPartManager, and can be either static or instance members.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.col, ObjectModelWorksheetPartManager.LoadColElement);

        #endregion // [col] (Column Width & Formatting)
        #region [colorFilter] (Color Filter Criteria)

        // This filter criterion is read by the table part manager's loader, not by a worksheet
        // method. Any change to ObjectModelTablePartManager.LoadColorFilterElement therefore
        // affects worksheet autofilters as well as table filters. The same holds for customFilter,
        // dateGroupItem, dynamicFilter, filter, filters, iconFilter and top10 below.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.colorFilter, ObjectModelTablePartManager.LoadColorFilterElement);
        #endregion // [colorFilter] (Color Filter Criteria)
        #region [cols] (Columns)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.cols, LoadColsElement);

        #endregion // [cols] (Columns)
        #region [conditionalFormatting] (Conditional Formatting)

        // Main-namespace conditional formatting is read as a start and end pair. The rule and
        // value elements registered next (cfRule, formula, cfvo, color, colorScale, iconSet,
        // dataBar) are handled between these two calls when they appear inside it.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.conditionalFormatting, LoadConditionalFormattingElement);
        this.RegisterOnChildrenLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.conditionalFormatting, LoadConditionalFormattingEndElement);

        #endregion // [conditionalFormatting] (Conditional Formatting)
        #region [cfRule] (Formatting Rule)

        // cfRule has its own start and end pair, so its children formula, cfvo and the scale, icon
        // or bar elements are processed before LoadCfRuleEndElement runs.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.cfRule, LoadCfRuleElement);
        this.RegisterOnChildrenLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.cfRule, LoadCfRuleEndElement);

        #endregion // [cfRule] (Formatting Rule)
        #region [formula] (Formula)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.formula, LoadFormulaElement);

        #endregion // [formula] (Formula)
        #region [cfvo] (Conditional Format Value Object)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.cfvo, LoadCfvoElement);

        #endregion // [cfvo] (Conditional Format Value Object)
        #region [color] (Data Bar Color)

        // The region label names data bars, but the key is only the main-namespace color name.
        // Every main-namespace color element reaching this manager goes to LoadColorElement,
        // whatever its parent, unlike bgColor and fgColor, which have their own keys.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.color, LoadColorElement);

        #endregion // [color] (Data Bar Color)
        #region [colorScale] (Color Scale)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.colorScale, LoadColorScaleElement);

        #endregion // [colorScale] (Color Scale)
        #region [iconSet] (Icon Set)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.iconSet, LoadIconSetElement);

        #endregion // [iconSet] (Icon Set)
        #region [dataBar] (Data Bar)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.dataBar, LoadDatabarElement);

        #endregion // dataBar (Data Bar)
        #region [alignment]

        // The style elements from alignment through fgColor are keyed by main-namespace names.
        // They are handled wherever such elements occur in the part, including inside the 2009 dxf
        // element registered further down, whose start and end handlers enclose them.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.alignment, LoadAlignmentElement);

        #endregion // [alignment]
        #region [border]

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.border, LoadBorderElement);

        #endregion // [border]
        #region [fill]

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.fill, LoadFillElement);

        #endregion // [fill]
        #region [patternFill]

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.patternFill, LoadPatternFillElement);

        #endregion // [patternFill]
        #region [gradientFill]

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.gradientFill, LoadGradientFillElement);

        #endregion // [gradientFill]
        #region [numFmt]

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.numFmt, LoadNumFmtElement);

        #endregion // [numFmt]
        #region [protection]

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.protection, LoadProtectionElement);

        #endregion // [protection]
        #region [font]

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.font, LoadFontElement);

        #endregion // [font]
        #region [bgColor]

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.bgColor, LoadBgColorElement);

        #endregion // [bgColor]
        #region [fgColor]

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.fgColor, LoadFgColorElement);

        #endregion // [fgColor]
        #region [bottom]

        // Each border side goes through one shared method with three pieces: the callback
        // parameter p, the reader for that side's element, and a selector that picks which
        // property of the border receives the side. Top, bottom, diagonal, horizontal and vertical
        // pass no conformance class, so they use whatever default LoadBorderSideElement declares
        // for that parameter.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.bottom,
            p => LoadBorderSideElement(p, NamespaceDefinitions.SpreadsheetMLMain.ReadBottomElement, b => b.Bottom));

        #endregion // [bottom]
        #region [diagonal]

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.diagonal,
            p => LoadBorderSideElement(p, NamespaceDefinitions.SpreadsheetMLMain.ReadDiagonalElement, b => b.Diagonal));

        #endregion // [diagonal]
        #region [end]

        // end uses the same selector as right, b => b.Right, but passes the strict conformance
        // class, while right passes transitional. For example, a strict file's end element and a
        // transitional file's right element both fill the Right side. start and left pair up the
        // same way on b.Left.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.end,
            p => LoadBorderSideElement(p, NamespaceDefinitions.SpreadsheetMLMain.ReadEndElement, b => b.Right, ST_ConformanceClass.strict));

        #endregion // [end]
        #region [horizontal]

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.horizontal,
            p => LoadBorderSideElement(p, NamespaceDefinitions.SpreadsheetMLMain.ReadHorizontalElement, b => b.Horizontal));

        #endregion // [horizontal]
        #region [left]

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.left,
            p => LoadBorderSideElement(p, NamespaceDefinitions.SpreadsheetMLMain.ReadLeftElement, b => b.Left, ST_ConformanceClass.transitional));

        #endregion // [left]
        #region [right]

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.right,
            p => LoadBorderSideElement(p, NamespaceDefinitions.SpreadsheetMLMain.ReadRightElement, b => b.Right, ST_ConformanceClass.transitional));

        #endregion // [right]
        #region [start]

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.start,
            p => LoadBorderSideElement(p, NamespaceDefinitions.SpreadsheetMLMain.ReadStartElement, b => b.Left, ST_ConformanceClass.strict));

        #endregion // [start]
        #region [top]

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.top,
            p => LoadBorderSideElement(p, NamespaceDefinitions.SpreadsheetMLMain.ReadTopElement, b => b.Top));

        #endregion // [top]
        #region [vertical]

        // vertical and horizontal fill their own properties rather than an edge, and like top,
        // bottom and diagonal they pass no conformance class.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.vertical,
            p => LoadBorderSideElement(p, NamespaceDefinitions.SpreadsheetMLMain.ReadVerticalElement, b => b.Vertical));

        #endregion // [vertical]

        #region id

        // From here the keys come from SpreadsheetML2009Main. A local name already used above,
        // such as cfRule, iconSet, dataBar, cfvo, colorScale or color, is a different key in this
        // namespace, so those elements go to the handlers ending in 2009 and not to the
        // main-namespace ones.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetML2009Main.id, LoadIdElement2009);

        #endregion // id
        #region conditionalFormattings

        // The 2009 conditionalFormattings container has only an element-loaded handler. Each
        // conditionalFormatting inside it has its start handler registered next and its end
        // handler registered further down, under the same key.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetML2009Main.conditionalFormattings, LoadConditionalFormattingsElement2009);

        #endregion // conditionalFormattings
        #region [conditionalFormatting]  (comment out shared area,2009)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetML2009Main.conditionalFormatting, LoadConditionalFormattingElement2009);

        #endregion // [conditionalFormatting]
        #region [cfRule] (comment out shared area, 2009)

        // Like the main-namespace cfRule, the 2009 cfRule is read as a start and end pair, so its
        // icon set, data bar, cfvo and dxf children are handled before LoadCfRuleEndElement2009
        // runs.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetML2009Main.cfRule, LoadCfRuleElement2009);
        this.RegisterOnChildrenLoadedCallback(NamespaceDefinitions.SpreadsheetML2009Main.cfRule, LoadCfRuleEndElement2009);

        #endregion // [cfRule] (comment out shared area)
        #region iconSet

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetML2009Main.iconSet, LoadIconSetElement2009);

        #endregion // iconSet
        #region dataBar

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetML2009Main.dataBar, LoadDatabarElement2009);

        #endregion // dataBar
        #region [cfvo] (comment out shared area)

        // Unlike the main-namespace cfvo, which has only a start handler, the 2009 cfvo also has
        // an end handler. Any content inside it, such as an f element in the 2006 Excel namespace
        // registered at the end, is therefore processed before LoadCfvoEndElement2009 runs.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetML2009Main.cfvo, LoadCfvoElement2009);
        this.RegisterOnChildrenLoadedCallback(NamespaceDefinitions.SpreadsheetML2009Main.cfvo, LoadCfvoEndElement2009);

        #endregion // [cfvo] (comment out shared area)
        #region axisColor

        // The 2009 data bar color elements each have their own key, so axis, border, fill and
        // negative colors reach separate handlers. They are not shared by the single color
        // handler.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetML2009Main.axisColor, LoadAxisColorElement2009);

        #endregion // axisColor
        #region borderColor

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetML2009Main.borderColor, LoadBorderColorElement2009);

        #endregion // borderColor
        #region fillColor

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetML2009Main.fillColor, LoadFillColorElement2009);

        #endregion // fillColor
        #region negativeFillColor

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetML2009Main.negativeFillColor, LoadNegativeFillColorElement2009);

        #endregion // negativeFillColor
        #region negativeBorderColor

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetML2009Main.negativeBorderColor, LoadNegativeBorderColorElement2009);

        #endregion // negativeBorderColor
        #region cfIcon

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetML2009Main.cfIcon, LoadCfIconElement2009);

        #endregion // cfIcon
        #region colorScale

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetML2009Main.colorScale, LoadColorScaleElement2009);

        #endregion // colorScale
        #region [color] (comment out shared area, 2009)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetML2009Main.color, LoadColorElement2009);

        #endregion // [color] (comment out shared area)
        #region [conditionalFormatting] end (2009)

        // This end handler matches the start handler registered earlier through the shared key,
        // not through its place in the constructor, so it can be moved without changing which
        // element it serves.
        this.RegisterOnChildrenLoadedCallback(NamespaceDefinitions.SpreadsheetML2009Main.conditionalFormatting, LoadConditionalFormattingEndElement2009);

        #endregion // [conditionalFormatting] end (2009)
        #region [dxf] (2009)

        // The 2009 dxf is read as a start and end pair. Its main-namespace style children (font,
        // numFmt, fill, alignment, border, protection) use the handlers registered above between
        // the two calls.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetML2009Main.dxf, LoadDxfElement2009);
        this.RegisterOnChildrenLoadedCallback(NamespaceDefinitions.SpreadsheetML2009Main.dxf, LoadDxfEndElement2009);

        #endregion // [dxf]

        #region [control]

        // control, controlPr and controls each get only an element-loaded handler. None of them
        // has an end handler, so nothing runs after a control's children are read.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.control, LoadControlElement);

        #endregion // [control]
        #region [controlPr]

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.controlPr, LoadControlPrElement);

        #endregion // [controlPr]
        #region [controls]

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.controls, LoadControlsElement);

        #endregion // [controls]
        #region [customFilter] (Single Custom Filter)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.customFilter, ObjectModelTablePartManager.LoadCustomFilterElement);
        #endregion // [customFilter] (Single Custom Filter)
        #region [customFilters] (Custom Filters)

        // The custom filter container gets both its start and end handlers from the table part
        // manager. The single customFilter elements it holds are handled in between.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.customFilters, ObjectModelTablePartManager.LoadCustomFiltersElement);
        this.RegisterOnChildrenLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.customFilters, ObjectModelTablePartManager.LoadCustomFiltersEndElement);
        #endregion // [customFilters] (Custom Filters)
        #region [customSheetView] (Custom Sheet View)

        // customSheetView uses a static handler of this class, while the customSheetViews
        // container uses an unqualified one.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.customSheetView, ObjectModelWorksheetPartManager.LoadCustomSheetViewElement);

        #endregion // [customSheetView] (Custom Sheet View)
        #region [customSheetViews] (Custom Sheet Views)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.customSheetViews, LoadCustomSheetViewsElement);

        #endregion // [customSheetViews] (Custom Sheet Views)
        #region [dateGroupItem] (Filter Item DateTime Grouping)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.dateGroupItem, ObjectModelTablePartManager.LoadDateGroupItemElement);
        #endregion // [dateGroupItem] (Filter Item DateTime Grouping)
        #region [dataValidation] (Single Cell or Range Validation)

        // The main-namespace dataValidation uses two static handlers. The same two are registered
        // again under the 2009 namespace further down, so both forms go through one code path.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.dataValidation, ObjectModelWorksheetPartManager.LoadDataValidationElement);
        this.RegisterOnChildrenLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.dataValidation, ObjectModelWorksheetPartManager.LoadDataValidationEndElement);

        #endregion // [dataValidation] (Single Cell or Range Validation)
        #region [dataValidations] (Data Validations)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.dataValidations, LoadDataValidationsElement);

        #endregion // [dataValidations] (Data Validations)
        #region [dimension] (Worksheet Dimensions)

        // dimension, drawing and dynamicFilter each have only an element-loaded handler.
        // dynamicFilter is served by the table part manager.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.dimension, LoadDimensionElement);

        #endregion // [dimension] (Worksheet Dimensions)
        #region [drawing] (Drawing Reference)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.drawing, ObjectModelWorksheetPartManager.LoadDrawingElement);

        #endregion // [drawing] (Drawing Reference)
        #region [dynamicFilter] (Dynamic Filter Criteria)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.dynamicFilter, ObjectModelTablePartManager.LoadDynamicFilterElement);
        #endregion // [dynamicFilter] (Dynamic Filter Criteria)
        #region [ext]

        // ext and extLst are registered under the main namespace. The 2009 elements that can
        // follow inside an extension have their own keys above, so they reach their handlers
        // directly.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.ext, LoadExtElement);

        #endregion // [ext]
        #region [extLst]

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.extLst, LoadExtLstElement);

        #endregion // [extLst]
        #region [f] (Formula)

        // The main-namespace f goes to LoadFElement. The f in the 2006 Excel namespace, registered
        // at the end, goes to LoadFElement_XM, so the two never share a handler.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.f, LoadFElement);

        #endregion // [f] (Formula)
        #region [filter] (Filter Item)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.filter, ObjectModelTablePartManager.LoadFilterElement);
        #endregion // [filter] (Filter Item)
        #region [filterColumn] (AutoFilter Column)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.filterColumn, ObjectModelTablePartManager.LoadFilterColumnElement);
        // filterColumn mixes owners: its start handler is the table part manager's, but its end
        // handler is an unqualified one resolved on this class or its base. The worksheet's own
        // finishing step therefore runs after the shared criteria loaders.
        this.RegisterOnChildrenLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.filterColumn, LoadFilterColumnEndElement);

        #endregion // [filterColumn] (AutoFilter Column)
        #region [filters] (Filter Criteria)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.filters, ObjectModelTablePartManager.LoadFiltersElement);
        #endregion // [filters] (Filter Criteria)
        #region [formula1] (First Formula)

        // formula1 and formula2 in the main namespace go to LoadFormula1Element and
        // LoadFormula2Element. Their 2009 namesakes further down go to the _Ext handlers instead.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.formula1, LoadFormula1Element);

        #endregion // [formula1] (First Formula)
        #region [formula2] (Second Formula)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.formula2, LoadFormula2Element);

        #endregion // [formula2] (Second Formula)
        #region [headerFooter] (Header and Footer Settings)

        // Header and footer settings get one handler, and oddFooter and oddHeader further down are
        // separate keys with their own handlers.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.headerFooter, LoadHeaderFooterElement);

        #endregion // [headerFooter] (Header and Footer Settings)
        #region [hyperlink] (Hyperlink)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.hyperlink, ObjectModelWorksheetPartManager.LoadHyperlinkElement);
        #endregion // [hyperlink]
        #region [hyperlinks] (Hyperlinks)

        // hyperlinks, mergeCells, protectedRanges, tableParts and similar containers use
        // unqualified handlers. The single items inside them (hyperlink, mergeCell,
        // protectedRange, tablePart) use static handlers of this class.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.hyperlinks, LoadHyperlinksElement);

        #endregion // [hyperlinks] (Hyperlinks)
        #region [iconFilter] (Icon Filter Criteria)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.iconFilter, ObjectModelTablePartManager.LoadIconFilterElement);
        #endregion // [iconFilter] (Icon Filter Criteria)
        #region [is] (Inline String)

        // The field is named _is because is is a C# keyword. The inline string element is read as
        // a start and end pair, so whatever its children add is complete when LoadIsEndElement
        // runs.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain._is, LoadIsElement);
        this.RegisterOnChildrenLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain._is, LoadIsEndElement);

        #endregion // [is] (Inline String)
        #region [legacyDrawing] (Legacy Drawing)

        // The legacy drawing and the header/footer legacy drawing use separate static handlers of
        // this class.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.legacyDrawing, ObjectModelWorksheetPartManager.LoadLegacyDrawingElement);

        #endregion // [legacyDrawing] (Legacy Drawing)
        #region [legacyDrawingHF] (Legacy Drawing for Headers and Footers)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.legacyDrawingHF, ObjectModelWorksheetPartManager.LoadLegacyDrawingHFElement);

        #endregion // [legacyDrawingHF] (Legacy Drawing for Headers and Footers)
        #region [mergeCell] (Single Merge Cell Range)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.mergeCell, ObjectModelWorksheetPartManager.LoadMergeCellElement);
        #endregion // [mergeCell] (Single Merge Cell Range)
        #region [mergeCells] (Merge Cell Range Collection)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.mergeCells, LoadMergeCellsElement);

        #endregion // [mergeCells] (Merge Cell Range Collection
        #region [oddFooter] (Odd Page Footer)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.oddFooter, LoadOddFooterElement);

        #endregion // [oddFooter] (Odd Page Footer)
        #region [oddHeader] (Odd Page Header)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.oddHeader, LoadOddHeaderElement);

        #endregion // [oddHeader] (Odd Page Header)
        #region [outlinePr] (Outline Properties)

        // outlinePr and pageSetUpPr use static handlers of this class, while pageMargins and
        // pageSetup use unqualified ones.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.outlinePr, ObjectModelWorksheetPartManager.LoadOutlinePrElement);

        #endregion // [outlinePr] (Outline Properties)
        #region [pageMargins] (Page Margins)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.pageMargins, LoadPageMarginsElement);

        #endregion // [pageMargins] (Page Margins)
        #region [pageSetup] (Worksheet Page Setup Settings)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.pageSetup, LoadPageSetupElement);

        #endregion // [pageSetup] (Worksheet Page Setup Settings)
        #region [pageSetUpPr] (Page Setup Properties)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.pageSetUpPr, ObjectModelWorksheetPartManager.LoadPageSetUpPrElement);

        #endregion // [pageSetUpPr] (Page Setup Properties)
        #region [pane] (Worksheet View Pane)

        // pane, selection, sheetView and sheetViews are registered separately. sheetView has a
        // static handler and the others have unqualified ones, so a pane or selection inside a
        // sheet view runs its own handler.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.pane, LoadPaneElement);

        #endregion // [pane] (Worksheet View Pane)
        #region [picture]

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.picture, ObjectModelWorksheetPartManager.LoadPictureElement);

        #endregion // [picture]
        #region [printOptions] (Print Options)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.printOptions, LoadPrintOptionsElement);

        #endregion // [printOptions] (Print Options)
        #region [protectedRange] (Single Range to Permit Users to Edit)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.protectedRange, ObjectModelWorksheetPartManager.LoadProtectedRangeElement);
        #endregion // [protectedRange] (Single Range to Permit Users to Edit)
        #region [protectedRanges] (Ranges that Users are Permitted to Edit)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.protectedRanges, LoadProtectedRangesElement);

        #endregion // [protectedRanges] (Ranges that Users are Permitted to Edit)
        #region [row] (Row)

        // The row element has only an element-loaded handler. The cells inside a row are handled
        // through the c registration, and nothing runs after a row's cells end.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.row, ObjectModelWorksheetPartManager.LoadRowElement);

        #endregion // [row] (Row)
        #region [rowBreaks] (Horizontal Page Breaks)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.rowBreaks, LoadRowBreaksElement);

        #endregion // [rowBreaks] (Horizontal Page Breaks)
        #region [selection] (Selection)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.selection, LoadSelectionElement);

        #endregion // [selection] (Selection)
        #region [sheetCalcPr] (Calculation Properties)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.sheetCalcPr, LoadSheetCalcPrElement);

        #endregion // [sheetCalcPr] (Calculation Properties)
        #region [sheetData] (Sheet Data)

        // sheetData is read as a start and end pair. Its end handler runs after the rows and cells
        // inside it have been handled.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.sheetData, LoadSheetDataElement);
        this.RegisterOnChildrenLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.sheetData, ObjectModelWorksheetPartManager.LoadSheetDataEndElement);

        #endregion // [sheetData] (Sheet Data)
        #region [sheetFormatPr] (Sheet Format Properties)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.sheetFormatPr, ObjectModelWorksheetPartManager.LoadSheetFormatPrElement);

        #endregion // [sheetFormatPr] (Sheet Format Properties)
        #region [sheetPr] (Sheet Properties)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.sheetPr, ObjectModelWorksheetPartManager.LoadSheetPrElement);

        #endregion // [sheetPr] (Sheet Properties)
        #region [sheetProtection] (Protected Sheet Properties)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.sheetProtection, ObjectModelWorksheetPartManager.LoadSheetProtectionElement);

        #endregion // [sheetProtection] (Protected Sheet Properties)
        #region [sheetView] (Worksheet View)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.sheetView, ObjectModelWorksheetPartManager.LoadSheetViewElement);

        #endregion // [sheetView] (Worksheet View)
        #region [sheetViews] (Worksheet Views)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.sheetViews, LoadSheetViewsElement);

        #endregion // [sheetViews] (Worksheet Views)
        #region [sortCondition] (Sort Condition for FilterColumn)

        // sortCondition uses LoadSortConditionElement both here and under the 2009 namespace
        // further down, so both forms share one handler.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.sortCondition, LoadSortConditionElement);

        #endregion // [sortCondition] (Sort Condition for FilterColumn)
        #region [sortState] (Sort State)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.sortState, LoadSortStateElement);

        #endregion // [sortState] (Sort State)
        #region [tabColor] (Background Color of Worksheet Tab)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.tabColor, ObjectModelWorksheetPartManager.LoadTabColorElement);

        #endregion // [tabColor] (Background Color of Worksheet Tab)
        #region [tablePart] (Part)

        // tablePart uses a static handler of this class, and tableParts uses an unqualified one.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.tablePart, ObjectModelWorksheetPartManager.LoadTablePartElement);
        #endregion // [tablePart] (Part)
        #region [tableParts] (Table Parts)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.tableParts, LoadTablePartsElement);

        #endregion // [tableParts] (Table Parts)
        #region [top10] (Filter by Number of Items)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.top10, ObjectModelTablePartManager.LoadTop10Element);
        #endregion // [top10] (Filter by Number of Items)
        #region [v] (Cell Value)

        // v has only an element-loaded handler, registered apart from its enclosing c.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.v, LoadVElement);

        #endregion // [v] (Cell Value)
        #region [worksheet] (Part)

        // worksheet is the root element of a worksheet part, so its start and end handlers enclose
        // every other element registered here.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.worksheet, ObjectModelWorksheetPartManager.LoadWorksheetElement);
        this.RegisterOnChildrenLoadedCallback(NamespaceDefinitions.SpreadsheetMLMain.worksheet, ObjectModelWorksheetPartManager.LoadWorksheetEndElement);

        #endregion // [worksheet] (Part)
        #region [dataValidation] (comment out shared area, 2009)

        // This reuses the exact main-namespace handlers, so a 2009 dataValidation is read the same
        // way as a main-namespace one.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetML2009Main.dataValidation, ObjectModelWorksheetPartManager.LoadDataValidationElement);
        this.RegisterOnChildrenLoadedCallback(NamespaceDefinitions.SpreadsheetML2009Main.dataValidation, ObjectModelWorksheetPartManager.LoadDataValidationEndElement);

        #endregion // [dataValidation] (comment out shared area, 2009)
        #region [dataValidations] (comment out shared area, 2009)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetML2009Main.dataValidations, LoadDataValidationsElement);

        #endregion // [dataValidations] (comment out shared area, 2009)
        #region formula1 (comment out shared area, 2009)

        // The 2009 formula1 and formula2 go to the _Ext handlers, not to the main-namespace ones.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetML2009Main.formula1, LoadFormula1_ExtElement);

        #endregion // formula1 (comment out shared area, 2009)
        #region formula2 (comment out shared area, 2009)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetML2009Main.formula2, LoadFormula2_ExtElement);

        #endregion // formula2 (comment out shared area, 2009)
        #region [iconFilter] (comment out shared area, 2009)

        // The 2009 iconFilter uses the table part manager's loader, as the main-namespace
        // iconFilter does.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetML2009Main.iconFilter, ObjectModelTablePartManager.LoadIconFilterElement);
        #endregion // [iconFilter] (comment out shared area, 2009)
        #region slicer

        // slicer and slicerList are 2009-namespace elements. slicer uses a static handler of this
        // class, and slicerList uses an unqualified one.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetML2009Main.slicer, ObjectModelWorksheetPartManager.LoadSlicerElement);

        #endregion // slicer
        #region slicerList

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetML2009Main.slicerList, LoadSlicerListElement);

        #endregion // slicerList
        #region [sortCondition] (Sort Condition for FilterColumn) (2009rel)

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.SpreadsheetML2009Main.sortCondition, LoadSortConditionElement);

        #endregion // [sortCondition] (Sort Condition for FilterColumn) (2009rel)
        #region sqref

        // The last two keys come from a third namespace, Excel2006Main. They are distinct from any
        // SpreadsheetML names even where the local name matches, as with f.
        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.Excel2006Main.sqref, LoadSqrefElement);

        #endregion // sqref
        #region f

        this.RegisterOnElementLoadedCallback(NamespaceDefinitions.Excel2006Main.f, LoadFElement_XM);

        #endregion // f

        // Extensions
        SparklinesDeserializer.RegisterElementCallbacks(this);

        // Like the sparklines registration before them, these calls pass this instance to static
        // helpers that add further callbacks to it. Element names those helpers handle therefore
        // need no registration in this constructor.
        ObjectModelCommonPartHelpers.RegisterFormattedStringElementCallbacks(this);
        ObjectModelCommonPartHelpers.RegisterShapeAnchorElementCallbacks(this);
    }

    #endregion //Constructor
}
