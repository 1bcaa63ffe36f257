/*
 * Holds the fixed names and values used to read and write the main SpreadsheetML XML vocabulary:
 * two namespace URIs, a prefix, an extension identifier, fully qualified element names, bare
 * attribute names and default attribute values. The class has no methods or fields, only
 * compile-time constants, so it has no mutable state and no required order of calls. Element names
 * come out as full strings that carry the namespace URI, while attribute names are plain local
 * names with no namespace. Because the class is partial, its private constants can be reached from
 * any other part of the same class, but not from outside it.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
    /// <summary>
    /// <para>spreadsheetml/main</para>
    /// <para>Source: SpreadsheetML (SML) XML namespaces</para>
    /// </summary>
    internal sealed partial class SpreadsheetMLMain : XmlNamespaceDefinitionBase
    {
        /// <summary>
        /// The transitional namespace URI. None of the element-name constants below is built from
        /// this value, so a lookup that compares qualified names against those constants matches
        /// only the strict form unless another part of the class maps between the two.
        /// </summary>
        private const string NamespaceTransitional = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
        /// <summary>
        /// The strict namespace URI. Each element constant below spells this URI out as its own
        /// literal followed by a slash and the local name, rather than composing it from this
        /// constant. Editing this value therefore leaves every element constant unchanged, and the
        /// two would have to be edited together to stay in step.
        /// </summary>
        private const string NamespaceStrict = "http://purl.oclc.org/ooxml/spreadsheetml/main";
        /// <summary>
        /// The prefix is a null string rather than an empty one. Any code that builds a prefixed
        /// name from it has to test for null itself. Plain string concatenation in C# treats a null
        /// operand as empty, so joining it with a colon would still leave a stray leading colon.
        /// </summary>
        private const string _NamespacePrefix = null; // no prefix
        /// <summary>
        /// Public, so code outside this class can compare extension URIs against it. The braces are
        /// part of the constant's text, so an ordinal string comparison only matches a value that
        /// also carries them, in the same letter case.
        /// </summary>
        public const string ConditionalFormattingExtUri = "{B025F937-C7B1-47D3-B67F-A62EFF666E3E}";


        #region Child Element Names

        /// <summary>
        /// Element names are public and qualified. Each value is the strict namespace URI, then a
        /// slash, then the element's local name. For example, the constant for the alignment
        /// element is that URI with "/alignment" appended. Code that has only a local name and a
        /// namespace must join them in the same way, with exactly one slash, before comparing
        /// against these values.
        /// </summary>
        public const string alignment = @"http://purl.oclc.org/ooxml/spreadsheetml/main/alignment"; // Alignment
        public const string anchor = @"http://purl.oclc.org/ooxml/spreadsheetml/main/anchor"; // Anchor
        public const string author = @"http://purl.oclc.org/ooxml/spreadsheetml/main/author"; // Author Name
        public const string authors = @"http://purl.oclc.org/ooxml/spreadsheetml/main/authors"; // Comment Authors
        public const string autoFilter = @"http://purl.oclc.org/ooxml/spreadsheetml/main/autoFilter"; // AutoFilter
        /// <summary>
        /// The trailing comments on these constants are labels; the string value decides matching.
        /// The part after the final slash is the case-sensitive local name, so an element whose
        /// name differs only in case does not match.
        /// </summary>
        public const string b = @"http://purl.oclc.org/ooxml/spreadsheetml/main/b"; // Bold
        public const string bgColor = @"http://purl.oclc.org/ooxml/spreadsheetml/main/bgColor"; // Background Color
        public const string bookViews = @"http://purl.oclc.org/ooxml/spreadsheetml/main/bookViews"; // Workbook View Collection
        public const string border = @"http://purl.oclc.org/ooxml/spreadsheetml/main/border"; // Single Border Definition
        public const string borders = @"http://purl.oclc.org/ooxml/spreadsheetml/main/borders"; // Borders
        public const string bottom = @"http://purl.oclc.org/ooxml/spreadsheetml/main/bottom"; // Bottom Border
        public const string brk = @"http://purl.oclc.org/ooxml/spreadsheetml/main/brk"; // Page Break
        public const string c = @"http://purl.oclc.org/ooxml/spreadsheetml/main/c"; // Cell
        public const string calcPr = @"http://purl.oclc.org/ooxml/spreadsheetml/main/calcPr"; // Calculation Properties
        /// <summary>
        /// The label beside this constant repeats the local name rather than describing it. Here,
        /// as elsewhere, the value is what matters: the strict URI plus "/calculatedColumnFormula".
        /// </summary>
        public const string calculatedColumnFormula = @"http://purl.oclc.org/ooxml/spreadsheetml/main/calculatedColumnFormula"; // calculatedColumnFormula
        /// <summary>
        /// This constant and the single-letter cell constant above it have different local names,
        /// so they are distinct strings and never compare equal even though both labels read
        /// "Cell".
        /// </summary>
        public const string cell = @"http://purl.oclc.org/ooxml/spreadsheetml/main/cell"; // Cell
        public const string cellXfs = @"http://purl.oclc.org/ooxml/spreadsheetml/main/cellXfs"; // Cell Formats
        public const string cellStyle = @"http://purl.oclc.org/ooxml/spreadsheetml/main/cellStyle"; // Named Cell Style Properties
        public const string cellStyleXfs = @"http://purl.oclc.org/ooxml/spreadsheetml/main/cellStyleXfs"; // Cell Styles Formatting
        public const string cellStyles = @"http://purl.oclc.org/ooxml/spreadsheetml/main/cellStyles"; // Named Cell Styles
        public const string cfRule = @"http://purl.oclc.org/ooxml/spreadsheetml/main/cfRule"; // Conditional Formatting Rule
        public const string cfvo = @"http://purl.oclc.org/ooxml/spreadsheetml/main/cfvo"; // Conditional Format Value Object
        public const string chartsheet = @"http://purl.oclc.org/ooxml/spreadsheetml/main/chartsheet"; // Chart Sheet
        /// <summary>
        /// The local name here is "col", while the constant on the line after next ends in
        /// "colBreaks". Both share the same prefix, so a match by prefix or StartsWith would
        /// confuse them; only whole-string equality keeps them apart.
        /// </summary>
        public const string col = @"http://purl.oclc.org/ooxml/spreadsheetml/main/col"; // Column Width & Formatting
        public const string colBreaks = @"http://purl.oclc.org/ooxml/spreadsheetml/main/colBreaks"; // Vertical Page Breaks
        public const string colorScale = @"http://purl.oclc.org/ooxml/spreadsheetml/main/colorScale"; // Color Scale
        /// <summary>
        /// The label says outline color, but the value is only the strict URI plus "/color". Any
        /// element with that local name in this namespace matches this one constant, whatever its
        /// parent element.
        /// </summary>
        public const string color = @"http://purl.oclc.org/ooxml/spreadsheetml/main/color"; // Outline Color
        public const string colorFilter = @"http://purl.oclc.org/ooxml/spreadsheetml/main/colorFilter"; // Color Filter Criteria (AutoFilter)
        public const string colors = @"http://purl.oclc.org/ooxml/spreadsheetml/main/colors"; // Color List
        public const string cols = @"http://purl.oclc.org/ooxml/spreadsheetml/main/cols"; // Column Information
        public const string comment = @"http://purl.oclc.org/ooxml/spreadsheetml/main/comment"; // Comment Information
        public const string commentList = @"http://purl.oclc.org/ooxml/spreadsheetml/main/commentList"; // Comment List
        public const string comments = @"http://purl.oclc.org/ooxml/spreadsheetml/main/comments"; // Cell Comments
        public const string condense = @"http://purl.oclc.org/ooxml/spreadsheetml/main/condense"; // Condense Text
        public const string conditionalFormatting = @"http://purl.oclc.org/ooxml/spreadsheetml/main/conditionalFormatting"; // Conditional Formatting
        public const string control = @"http://purl.oclc.org/ooxml/spreadsheetml/main/control"; // Control
        public const string controlPr = @"http://purl.oclc.org/ooxml/spreadsheetml/main/controlPr"; // Control Properties
        public const string controls = @"http://purl.oclc.org/ooxml/spreadsheetml/main/controls"; // Controls
        public const string customFilter = @"http://purl.oclc.org/ooxml/spreadsheetml/main/customFilter"; // Custom Filter
        public const string customFilters = @"http://purl.oclc.org/ooxml/spreadsheetml/main/customFilters"; // Custom Filters (AutoFilter)
        public const string customSheetView = @"http://purl.oclc.org/ooxml/spreadsheetml/main/customSheetView"; // Custom Sheet View
        public const string customSheetViews = @"http://purl.oclc.org/ooxml/spreadsheetml/main/customSheetViews"; // Custom Sheet View Collection
        public const string customWorkbookView = @"http://purl.oclc.org/ooxml/spreadsheetml/main/customWorkbookView"; // Custom Workbook View
        public const string customWorkbookViews = @"http://purl.oclc.org/ooxml/spreadsheetml/main/customWorkbookViews"; // Custom Workbook View Collection
        public const string dataBar = @"http://purl.oclc.org/ooxml/spreadsheetml/main/dataBar"; // Data Bar
        public const string dataValidation = @"http://purl.oclc.org/ooxml/spreadsheetml/main/dataValidation"; // Cell Spreadsheet Validation
        public const string dataValidations = @"http://purl.oclc.org/ooxml/spreadsheetml/main/dataValidations"; // Data Validation List
        public const string dateGroupItem = @"http://purl.oclc.org/ooxml/spreadsheetml/main/dateGroupItem"; // Date Grouping (AutoFilter)
        public const string ddeItem = @"http://purl.oclc.org/ooxml/spreadsheetml/main/ddeItem"; // Dynamic Data Exchange Item
        public const string ddeItems = @"http://purl.oclc.org/ooxml/spreadsheetml/main/ddeItems"; // Dynamic Data Exchange Items
        public const string ddeLink = @"http://purl.oclc.org/ooxml/spreadsheetml/main/ddeLink"; // DDE Link
        public const string definedName = @"http://purl.oclc.org/ooxml/spreadsheetml/main/definedName"; // Defined Name or Named Range
        public const string definedNames = @"http://purl.oclc.org/ooxml/spreadsheetml/main/definedNames"; // Defined Names
        public const string diagonal = @"http://purl.oclc.org/ooxml/spreadsheetml/main/diagonal"; // Diagonal Border
        public const string dimension = @"http://purl.oclc.org/ooxml/spreadsheetml/main/dimension"; // Data Range
        public const string drawing = @"http://purl.oclc.org/ooxml/spreadsheetml/main/drawing"; // Drawing
        public const string drawingHF = @"http://purl.oclc.org/ooxml/spreadsheetml/main/drawingHF"; // Drawing for Header Footer
        public const string dxf = @"http://purl.oclc.org/ooxml/spreadsheetml/main/dxf"; // Formatting Record
        public const string dxfs = @"http://purl.oclc.org/ooxml/spreadsheetml/main/dxfs"; // Formatting Records
        public const string dynamicFilter = @"http://purl.oclc.org/ooxml/spreadsheetml/main/dynamicFilter"; // Pre-Defined Filter (AutoFilter)
        public const string end = @"http://purl.oclc.org/ooxml/spreadsheetml/main/end"; // End Color (Color Scale)
        public const string evenFooter = @"http://purl.oclc.org/ooxml/spreadsheetml/main/evenFooter"; // Even Footer
        public const string evenHeader = @"http://purl.oclc.org/ooxml/spreadsheetml/main/evenHeader"; // Even Header
        /// <summary>
        /// The local name here is "ext", while the constant a few lines further down ends in
        /// "extLst". Both start with the same text, so any test by prefix would treat an extLst
        /// name as an ext name; whole-string comparison is needed to tell them apart.
        /// </summary>
        public const string ext = @"http://purl.oclc.org/ooxml/spreadsheetml/main/ext"; // Extension
        public const string extend = @"http://purl.oclc.org/ooxml/spreadsheetml/main/extend"; // Filter Units for Box Controls
        public const string externalBook = @"http://purl.oclc.org/ooxml/spreadsheetml/main/externalBook"; // External Book Name
        public const string externalLink = @"http://purl.oclc.org/ooxml/spreadsheetml/main/externalLink"; // External Link
        public const string externalReference = @"http://purl.oclc.org/ooxml/spreadsheetml/main/externalReference"; // External Reference
        public const string externalReferences = @"http://purl.oclc.org/ooxml/spreadsheetml/main/externalReferences"; // External References
        public const string extLst = @"http://purl.oclc.org/ooxml/spreadsheetml/main/extLst"; // Future Feature Data Storage Area
        public const string f = @"http://purl.oclc.org/ooxml/spreadsheetml/main/f"; // Cell Formula
        public const string family = @"http://purl.oclc.org/ooxml/spreadsheetml/main/family"; // Font Family
        public const string fgColor = @"http://purl.oclc.org/ooxml/spreadsheetml/main/fgColor"; // Foreground Color
        public const string fileSharing = @"http://purl.oclc.org/ooxml/spreadsheetml/main/fileSharing"; // File Sharing
        public const string fileVersion = @"http://purl.oclc.org/ooxml/spreadsheetml/main/fileVersion"; // Application File Version
        public const string fill = @"http://purl.oclc.org/ooxml/spreadsheetml/main/fill"; // Single Fill Definition
        public const string fills = @"http://purl.oclc.org/ooxml/spreadsheetml/main/fills"; // Fills
        public const string filter = @"http://purl.oclc.org/ooxml/spreadsheetml/main/filter"; // Filter (AutoFilter)
        public const string filterColumn = @"http://purl.oclc.org/ooxml/spreadsheetml/main/filterColumn"; // Filter Column
        public const string filters = @"http://purl.oclc.org/ooxml/spreadsheetml/main/filters"; // Filters (AutoFilter)
        public const string firstFooter = @"http://purl.oclc.org/ooxml/spreadsheetml/main/firstFooter"; // First Page Footer
        public const string firstHeader = @"http://purl.oclc.org/ooxml/spreadsheetml/main/firstHeader"; // First Page Header
        public const string font = @"http://purl.oclc.org/ooxml/spreadsheetml/main/font"; // Visual Properties for Font
        public const string fonts = @"http://purl.oclc.org/ooxml/spreadsheetml/main/fonts"; // Fonts
        /// <summary>
        /// The local names "format" and "formats" here differ only by a trailing "s", and so do
        /// many other pairs in this block, such as "border"/"borders" and "sheet"/"sheets". Only
        /// whole-string equality separates a container element from the element it holds.
        /// </summary>
        public const string format = @"http://purl.oclc.org/ooxml/spreadsheetml/main/format"; // Custom Table Style Element
        public const string formats = @"http://purl.oclc.org/ooxml/spreadsheetml/main/formats"; // Formats for Specified Table Regions
        public const string formula = @"http://purl.oclc.org/ooxml/spreadsheetml/main/formula"; // Single Formula
        /// <summary>
        /// The numbered pair "formula1" and "formula2" are separate constants with separate full
        /// strings. Both begin with the same text as the "formula" constant just above them, so
        /// they too need whole-string comparison to be told apart.
        /// </summary>
        public const string formula1 = @"http://purl.oclc.org/ooxml/spreadsheetml/main/formula1"; // First Formula
        public const string formula2 = @"http://purl.oclc.org/ooxml/spreadsheetml/main/formula2"; // Second Formula
        public const string gradientFill = @"http://purl.oclc.org/ooxml/spreadsheetml/main/gradientFill"; // Gradient Fill
        public const string headerFooter = @"http://purl.oclc.org/ooxml/spreadsheetml/main/headerFooter"; // Header and Footer Text
        /// <summary>
        /// The same local names recur as attribute constants further down, for example "horizontal"
        /// here and horizontal_Attribute below. The element values carry the namespace URI and the
        /// attribute values do not, so an element constant never compares equal to its attribute
        /// counterpart.
        /// </summary>
        public const string horizontal = @"http://purl.oclc.org/ooxml/spreadsheetml/main/horizontal"; // Horizontal Inner Border
        public const string hyperlink = @"http://purl.oclc.org/ooxml/spreadsheetml/main/hyperlink"; // Hyperlink
        public const string hyperlinks = @"http://purl.oclc.org/ooxml/spreadsheetml/main/hyperlinks"; // Hyperlinks
        public const string i = @"http://purl.oclc.org/ooxml/spreadsheetml/main/i"; // Italic
        public const string iconFilter = @"http://purl.oclc.org/ooxml/spreadsheetml/main/iconFilter"; // Icon Filter (AutoFilter)
        public const string iconSet = @"http://purl.oclc.org/ooxml/spreadsheetml/main/iconSet"; // Icon Set
        public const string indexedColors = @"http://purl.oclc.org/ooxml/spreadsheetml/main/indexedColors"; // Indexed Colors
        /// <summary>
        /// The identifier carries a leading underscore, but the local name inside the string is
        /// "is" with no underscore. Code that looks this element up by the text after the final
        /// slash must search for "is", not "_is".
        /// </summary>
        public const string _is = @"http://purl.oclc.org/ooxml/spreadsheetml/main/is"; // Rich Text General Formatting
        public const string left = @"http://purl.oclc.org/ooxml/spreadsheetml/main/left"; // Left Border
        public const string legacyDrawing = @"http://purl.oclc.org/ooxml/spreadsheetml/main/legacyDrawing"; // Legacy Drawing
        public const string legacyDrawingHF = @"http://purl.oclc.org/ooxml/spreadsheetml/main/legacyDrawingHF"; // Legacy Drawing for Header/Footer
        public const string mergeCell = @"http://purl.oclc.org/ooxml/spreadsheetml/main/mergeCell"; // A Merged Cell
        public const string mergeCells = @"http://purl.oclc.org/ooxml/spreadsheetml/main/mergeCells"; // Merged Cells
        /// <summary>
        /// The label ties this name to fonts and named cell styles, but the value only encodes the
        /// local name "name" in the strict namespace. Any element called "name" in this namespace
        /// matches it, whatever its context.
        /// </summary>
        public const string name = @"http://purl.oclc.org/ooxml/spreadsheetml/main/name"; // Named Cell Style Property of Font Name
        public const string numFmt = @"http://purl.oclc.org/ooxml/spreadsheetml/main/numFmt"; // Number Format
        public const string numFmts = @"http://purl.oclc.org/ooxml/spreadsheetml/main/numFmts"; // Number Formats
        public const string oddFooter = @"http://purl.oclc.org/ooxml/spreadsheetml/main/oddFooter"; // Odd Page Footer
        public const string oddHeader = @"http://purl.oclc.org/ooxml/spreadsheetml/main/oddHeader"; // Odd Page Header
        public const string oleItem = @"http://purl.oclc.org/ooxml/spreadsheetml/main/oleItem"; // OLE Object
        public const string oleItems = @"http://purl.oclc.org/ooxml/spreadsheetml/main/oleItems"; // OLE Objects
        public const string oleLink = @"http://purl.oclc.org/ooxml/spreadsheetml/main/oleLink"; // OLE Link
        public const string outline = @"http://purl.oclc.org/ooxml/spreadsheetml/main/outline"; // Visual Formatting of Outline Levels
        public const string outlinePr = @"http://purl.oclc.org/ooxml/spreadsheetml/main/outlinePr"; // Outline Properties
        public const string pageMargins = @"http://purl.oclc.org/ooxml/spreadsheetml/main/pageMargins"; // Page Physical Dimensions
        public const string pageSetup = @"http://purl.oclc.org/ooxml/spreadsheetml/main/pageSetup"; // Page Setup Settings
        /// <summary>
        /// Note the capital U in "pageSetUpPr". Because the local name in the value is
        /// case-sensitive, writing the element as "pageSetupPr" would produce a different string
        /// that this constant does not match.
        /// </summary>
        public const string pageSetUpPr = @"http://purl.oclc.org/ooxml/spreadsheetml/main/pageSetUpPr"; // Sheet Page Setup Properties
        public const string pane = @"http://purl.oclc.org/ooxml/spreadsheetml/main/pane"; // Worksheet View Pane
        public const string patternFill = @"http://purl.oclc.org/ooxml/spreadsheetml/main/patternFill"; // Pattern Fill
        public const string picture = @"http://purl.oclc.org/ooxml/spreadsheetml/main/picture"; // Picture
        public const string pivotCache = @"http://purl.oclc.org/ooxml/spreadsheetml/main/pivotCache"; // Pivot Cache Definition
        public const string pivotCaches = @"http://purl.oclc.org/ooxml/spreadsheetml/main/pivotCaches"; // Pivot Caches
        public const string pivotTableDefinition = @"http://purl.oclc.org/ooxml/spreadsheetml/main/pivotTableDefinition"; // PivotTable
        public const string printOptions = @"http://purl.oclc.org/ooxml/spreadsheetml/main/printOptions"; // Document Print Settings
        public const string protectedRange = @"http://purl.oclc.org/ooxml/spreadsheetml/main/protectedRange"; // Protected Range
        public const string protectedRanges = @"http://purl.oclc.org/ooxml/spreadsheetml/main/protectedRanges"; // Protected Range Collection
        public const string protection = @"http://purl.oclc.org/ooxml/spreadsheetml/main/protection"; // Protection for an Object
        public const string r = @"http://purl.oclc.org/ooxml/spreadsheetml/main/r"; // Rst Run Element
        public const string rFont = @"http://purl.oclc.org/ooxml/spreadsheetml/main/rFont"; // Rst Run Font
        public const string rgbColor = @"http://purl.oclc.org/ooxml/spreadsheetml/main/rgbColor"; // RGB Color for Plot Area
        public const string right = @"http://purl.oclc.org/ooxml/spreadsheetml/main/right"; // Right Border Properties
        public const string row = @"http://purl.oclc.org/ooxml/spreadsheetml/main/row"; // Row
        public const string rowBreaks = @"http://purl.oclc.org/ooxml/spreadsheetml/main/rowBreaks"; // Horizontal Page Breaks
        public const string rPr = @"http://purl.oclc.org/ooxml/spreadsheetml/main/rPr"; // Rst Run Font Properties
        public const string scheme = @"http://purl.oclc.org/ooxml/spreadsheetml/main/scheme"; // Color Scheme
        public const string selection = @"http://purl.oclc.org/ooxml/spreadsheetml/main/selection"; // Selection
        public const string sheet = @"http://purl.oclc.org/ooxml/spreadsheetml/main/sheet"; // Single Sheet in Workbook
        public const string sheetCalcPr = @"http://purl.oclc.org/ooxml/spreadsheetml/main/sheetCalcPr"; // Sheet Calculation Properties
        /// <summary>
        /// Again several names share a stem: "sheet", "sheetData", "sheetDataSet" and "sheetName"
        /// all start with the same text. Only exact equality keeps "sheetData" apart from
        /// "sheetDataSet".
        /// </summary>
        public const string sheetData = @"http://purl.oclc.org/ooxml/spreadsheetml/main/sheetData"; // Sheet Data
        public const string sheetDataSet = @"http://purl.oclc.org/ooxml/spreadsheetml/main/sheetDataSet"; // Sheet Data Set
        public const string sheetFormatPr = @"http://purl.oclc.org/ooxml/spreadsheetml/main/sheetFormatPr"; // Format Properties
        public const string sheetName = @"http://purl.oclc.org/ooxml/spreadsheetml/main/sheetName"; // Sheet Name
        public const string sheetNames = @"http://purl.oclc.org/ooxml/spreadsheetml/main/sheetNames"; // Sheet Names
        public const string sheetPr = @"http://purl.oclc.org/ooxml/spreadsheetml/main/sheetPr"; // Sheet Properties
        public const string sheetProtection = @"http://purl.oclc.org/ooxml/spreadsheetml/main/sheetProtection"; // Sheet Protection Options
        public const string sheets = @"http://purl.oclc.org/ooxml/spreadsheetml/main/sheets"; // Sheets
        public const string sheetView = @"http://purl.oclc.org/ooxml/spreadsheetml/main/sheetView"; // Worksheet View
        public const string sheetViews = @"http://purl.oclc.org/ooxml/spreadsheetml/main/sheetViews"; // Sheet Views
        public const string shadow = @"http://purl.oclc.org/ooxml/spreadsheetml/main/shadow"; // Shadow
        public const string si = @"http://purl.oclc.org/ooxml/spreadsheetml/main/si"; // Rich Text String
        public const string sortCondition = @"http://purl.oclc.org/ooxml/spreadsheetml/main/sortCondition"; // Sort Condition
        public const string sortState = @"http://purl.oclc.org/ooxml/spreadsheetml/main/sortState"; // Sort State
        public const string sst = @"http://purl.oclc.org/ooxml/spreadsheetml/main/sst"; // Shared String Table
        public const string start = @"http://purl.oclc.org/ooxml/spreadsheetml/main/start"; // Start Color (Color Scale)
        public const string stop = @"http://purl.oclc.org/ooxml/spreadsheetml/main/stop"; // Gradient Stop
        public const string strike = @"http://purl.oclc.org/ooxml/spreadsheetml/main/strike"; // Strike Through
        public const string styleSheet = @"http://purl.oclc.org/ooxml/spreadsheetml/main/styleSheet"; // Stylesheet
        public const string sz = @"http://purl.oclc.org/ooxml/spreadsheetml/main/sz"; // Size
        public const string t = @"http://purl.oclc.org/ooxml/spreadsheetml/main/t"; // Text String
        public const string tabColor = @"http://purl.oclc.org/ooxml/spreadsheetml/main/tabColor"; // Sheet Tab Color
        /// <summary>
        /// The five names on this and the following lines, "table", "tableColumn", "tableColumns",
        /// "tablePart" and "tableParts", all extend the same stem, so only whole-string comparison
        /// tells each one apart from the others.
        /// </summary>
        public const string table = @"http://purl.oclc.org/ooxml/spreadsheetml/main/table"; // Table Definition Part
        public const string tableColumn = @"http://purl.oclc.org/ooxml/spreadsheetml/main/tableColumn"; // Table Column
        public const string tableColumns = @"http://purl.oclc.org/ooxml/spreadsheetml/main/tableColumns"; // Table Columns
        public const string tablePart = @"http://purl.oclc.org/ooxml/spreadsheetml/main/tablePart"; // Table Part
        public const string tableParts = @"http://purl.oclc.org/ooxml/spreadsheetml/main/tableParts"; // Table Parts
        public const string tableStyle = @"http://purl.oclc.org/ooxml/spreadsheetml/main/tableStyle"; // Table Style
        public const string tableStyleElement = @"http://purl.oclc.org/ooxml/spreadsheetml/main/tableStyleElement"; // Table Style Element
        public const string tableStyleInfo = @"http://purl.oclc.org/ooxml/spreadsheetml/main/tableStyleInfo"; // Table Style Information
        public const string tableStyles = @"http://purl.oclc.org/ooxml/spreadsheetml/main/tableStyles"; // Table Styles
        public const string text = @"http://purl.oclc.org/ooxml/spreadsheetml/main/text"; // Text
        public const string top = @"http://purl.oclc.org/ooxml/spreadsheetml/main/top"; // Top Border Properties
        public const string top10 = @"http://purl.oclc.org/ooxml/spreadsheetml/main/top10"; // Top N (AutoFilter)
        /// <summary>
        /// As with calculatedColumnFormula above, the label just repeats the local name. The value
        /// is the strict URI plus "/totalsRowFormula".
        /// </summary>
        public const string totalsRowFormula = @"http://purl.oclc.org/ooxml/spreadsheetml/main/totalsRowFormula"; // totalsRowFormula
        public const string u = @"http://purl.oclc.org/ooxml/spreadsheetml/main/u"; // Underline
        public const string v = @"http://purl.oclc.org/ooxml/spreadsheetml/main/v"; // Cell Value
        public const string vertAlign = @"http://purl.oclc.org/ooxml/spreadsheetml/main/vertAlign"; // Vertical Alignment
        public const string vertical = @"http://purl.oclc.org/ooxml/spreadsheetml/main/vertical"; // Vertical Alignment Vertical Border
        /// <summary>
        /// This value and the worksheet constant a few lines below name root elements of their
        /// parts. Both are qualified with the strict URI, so a document whose root uses the
        /// transitional URI yields a different full name that equals neither constant.
        /// </summary>
        public const string workbook = @"http://purl.oclc.org/ooxml/spreadsheetml/main/workbook"; // Root Element for Main Workbook
        public const string workbookPr = @"http://purl.oclc.org/ooxml/spreadsheetml/main/workbookPr"; // Workbook Properties
        public const string workbookProtection = @"http://purl.oclc.org/ooxml/spreadsheetml/main/workbookProtection"; // Workbook Protection
        public const string workbookView = @"http://purl.oclc.org/ooxml/spreadsheetml/main/workbookView"; // Book View
        public const string worksheet = @"http://purl.oclc.org/ooxml/spreadsheetml/main/worksheet"; // Root Element for Worksheet Part
        public const string xf = @"http://purl.oclc.org/ooxml/spreadsheetml/main/xf"; // Format
        /// <summary>
        /// Last element constant of the block. A new element name should follow the same pattern:
        /// strict URI, one slash, then the local name exactly as it appears in the XML. It also
        /// needs a distinct identifier, since two constants with the same name will not compile.
        /// </summary>
        public const string xmlColumnPr = @"http://purl.oclc.org/ooxml/spreadsheetml/main/xmlColumnPr"; // XML Column Properties

        #endregion Child Element Names


        #region Attribute Names

        /// <summary>
        /// Attribute names hold only the local name, with no namespace or prefix. Unlike the
        /// element block, most of these constants are private, so only code inside this partial
        /// class can reach them; the few marked public or internal are the only ones the rest of
        /// the assembly can name directly.
        /// </summary>
        private const string aboveAverage_Attribute = @"aboveAverage"; // aboveAverage
        private const string aca_Attribute = @"aca";
        private const string activeCell_Attribute = @"activeCell";
        private const string activeCellId_Attribute = @"activeCellId";
        private const string activePane_Attribute = @"activePane";
        private const string activePresent_Attribute = @"activePresent";
        private const string activeSheetId_Attribute = @"activeSheetId";
        private const string activeTab_Attribute = @"activeTab";
        private const string advise_Attribute = @"advise";
        private const string algorithmName_Attribute = @"algorithmName";
        private const string alignWithMargins_Attribute = @"alignWithMargins";
        private const string allowBlank_Attribute = @"allowBlank";
        private const string allowRefreshQuery_Attribute = @"allowRefreshQuery";
        private const string altText_Attribute = @"altText";
        private const string and_Attribute = @"and";
        private const string applyAlignment_Attribute = @"applyAlignment";
        private const string applyBorder_Attribute = @"applyBorder";
        private const string applyFill_Attribute = @"applyFill";
        private const string applyFont_Attribute = @"applyFont";
        private const string applyNumberFormat_Attribute = @"applyNumberFormat";
        private const string applyProtection_Attribute = @"applyProtection";
        private const string applyStyles_Attribute = @"applyStyles";
        private const string appName_Attribute = @"appName";
        private const string array_Attribute = @"array";
        private const string authorId_Attribute = @"authorId";
        private const string auto_Attribute = @"auto";
        private const string autoCompressPictures_Attribute = @"autoCompressPictures";
        private const string autoFill_Attribute = @"autoFill";
        private const string autoFilter_Attribute = @"autoFilter";
        private const string autoFilterDateGrouping_Attribute = @"autoFilterDateGrouping";
        private const string autoLine_Attribute = @"autoLine";
        private const string autoPageBreaks_Attribute = @"autoPageBreaks";
        private const string autoPict_Attribute = @"autoPict";
        private const string autoUpdate_Attribute = @"autoUpdate";
        private const string backupFile_Attribute = @"backupFile";
        private const string baseColWidth_Attribute = @"baseColWidth";
        private const string bestFit_Attribute = @"bestFit";
        private const string blackAndWhite_Attribute = @"blackAndWhite";
        private const string blank_Attribute = @"blank";
        private const string borderId_Attribute = @"borderId";
        private const string bottom_Attribute = @"bottom";
        private const string builtinId_Attribute = @"builtinId";
        private const string bx_Attribute = @"bx";
        /// <summary>
        /// Short local names such as "ca" here sit next to longer ones that start with the same
        /// letters, such as "cacheId" and "calcId". Each constant is matched by whole value, so
        /// "ca" does not match an attribute named "cacheId".
        /// </summary>
        private const string ca_Attribute = @"ca";
        private const string cacheId_Attribute = @"cacheId";
        private const string calcCompleted_Attribute = @"calcCompleted";
        private const string calcId_Attribute = @"calcId";
        private const string calcMode_Attribute = @"calcMode";
        private const string calcOnSave_Attribute = @"calcOnSave";
        private const string calendarType_Attribute = @"calendarType";
        private const string caseSensitive_Attribute = @"caseSensitive";
        private const string cellComments_Attribute = @"cellComments";
        private const string cellColor_Attribute = @"cellColor";
        private const string cf_Attribute = @"cf";
        private const string cfe_Attribute = @"cfe";
        private const string cff_Attribute = @"cff";
        private const string cfo_Attribute = @"cfo";
        private const string changesSavedWin_Attribute = @"changesSavedWin";
        private const string che_Attribute = @"che";
        private const string checkCompatibility_Attribute = @"checkCompatibility";
        private const string chf_Attribute = @"chf";
        private const string cho_Attribute = @"cho";
        private const string cm_Attribute = @"cm";
        private const string codeName_Attribute = @"codeName";
        private const string colId_Attribute = @"colId";
        private const string collapsed_Attribute = @"collapsed";
        private const string colorId_Attribute = @"colorId";
        private const string columnSort_Attribute = @"columnSort";
        private const string comment_Attribute = @"comment";
        private const string concurrentCalc_Attribute = @"concurrentCalc";
        private const string concurrentManualCount_Attribute = @"concurrentManualCount";
        private const string conformance_Attribute = @"conformance";
        private const string connectionId_Attribute = @"connectionId";
        private const string content_Attribute = @"content";
        private const string copies_Attribute = @"copies";
        /// <summary>
        /// The name "count" is a single constant. Any attribute called "count" maps to it,
        /// whichever element it sits on.
        /// </summary>
        private const string count_Attribute = @"count";
        private const string custom_Attribute = @"custom";
        private const string customBuiltin_Attribute = @"customBuiltin";
        private const string customFormat_Attribute = @"customFormat";
        private const string customHeight_Attribute = @"customHeight";
        private const string customList_Attribute = @"customList";
        private const string customMenu_Attribute = @"customMenu";
        private const string customWidth_Attribute = @"customWidth";
        private const string dataCellStyle_Attribute = @"dataCellStyle";
        private const string dataDxfId_Attribute = @"dataDxfId";
        /// <summary>
        /// The local name includes the digits "1904" as part of the text. Its default further down
        /// is defaultDate1904Value, and the two constants are linked only by their names, not by
        /// any reference between them.
        /// </summary>
        private const string date1904_Attribute = @"date1904";
        private const string dateCompatibility_Attribute = @"dateCompatibility";
        private const string dateTimeGrouping_Attribute = @"dateTimeGrouping";
        private const string day_Attribute = @"day";
        private const string ddeService_Attribute = @"ddeService";
        private const string ddeTopic_Attribute = @"ddeTopic";
        private const string defaultColWidth_Attribute = @"defaultColWidth";
        private const string defaultGridColor_Attribute = @"defaultGridColor";
        private const string defaultPivotStyle_Attribute = @"defaultPivotStyle";
        private const string defaultRowHeight_Attribute = @"defaultRowHeight";
        private const string defaultSize_Attribute = @"defaultSize";
        private const string defaultTableStyle_Attribute = @"defaultTableStyle";
        private const string defaultThemeVersion_Attribute = @"defaultThemeVersion";
        private const string degree_Attribute = @"degree";
        private const string del1_Attribute = @"del1";
        private const string del2_Attribute = @"del2";
        private const string deleteColumns_Attribute = @"deleteColumns";
        private const string deleteRows_Attribute = @"deleteRows";
        private const string denormalized_Attribute = @"denormalized";
        private const string descending_Attribute = @"descending";
        private const string description_Attribute = @"description";
        private const string diagonalDown_Attribute = @"diagonalDown";
        private const string diagonalUp_Attribute = @"diagonalUp";
        private const string differentFirst_Attribute = @"differentFirst";
        private const string differentOddEven_Attribute = @"differentOddEven";
        private const string disabled_Attribute = @"disabled";
        private const string disablePrompts_Attribute = @"disablePrompts";
        private const string display_Attribute = @"display";
        private const string displayName_Attribute = @"displayName";
        private const string draft_Attribute = @"draft";
        private const string dt2D_Attribute = @"dt2D";
        private const string dtr_Attribute = @"dtr";
        /// <summary>
        /// Public, unlike the private attribute names around it, so code outside this class can use
        /// the name "dxfId" directly. As a public constant, its value is copied into each place
        /// that uses it when that code is compiled, so a change only takes effect once the code
        /// using it is rebuilt.
        /// </summary>
        public const string dxfId_Attribute = @"dxfId";
        private const string enableFormatConditionsCalculation_Attribute = @"enableFormatConditionsCalculation";
        private const string equalAverage_Attribute = @"equalAverage";
        private const string error_Attribute = @"error";
        private const string errors_Attribute = @"errors";
        private const string errorStyle_Attribute = @"errorStyle";
        private const string errorTitle_Attribute = @"errorTitle";
        private const string fillId_Attribute = @"fillId";
        private const string filter_Attribute = @"filter";
        private const string filterMode_Attribute = @"filterMode";
        private const string filterPrivacy_Attribute = @"filterPrivacy";
        private const string filterUnique_Attribute = @"filterUnique";
        private const string filterVal_Attribute = @"filterVal";
        private const string firstPageNumber_Attribute = @"firstPageNumber";
        private const string firstSheet_Attribute = @"firstSheet";
        private const string fitToHeight_Attribute = @"fitToHeight";
        private const string fitToPage_Attribute = @"fitToPage";
        private const string fitToWidth_Attribute = @"fitToWidth";
        private const string fontId_Attribute = @"fontId";
        private const string footer_Attribute = @"footer";
        private const string forceFullCalc_Attribute = @"forceFullCalc";
        private const string formatCells_Attribute = @"formatCells";
        private const string formatCode_Attribute = @"formatCode";
        private const string formatColumns_Attribute = @"formatColumns";
        private const string formatRows_Attribute = @"formatRows";
        private const string fullCalcOnLoad_Attribute = @"fullCalcOnLoad";
        private const string fullPrecision_Attribute = @"fullPrecision";
        private const string function_Attribute = @"function";
        private const string functionGroupId_Attribute = @"functionGroupId";
        private const string gridLines_Attribute = @"gridLines";
        private const string gridLinesSet_Attribute = @"gridLinesSet";
        /// <summary>
        /// Internal rather than private, so other code in the same assembly can reach this
        /// attribute name, but code outside the assembly cannot.
        /// </summary>
        internal const string gte_Attribute = @"gte";
        private const string guid_Attribute = @"guid";
        private const string hashValue_Attribute = @"hashValue";
        private const string header_Attribute = @"header";
        private const string headerRowBorderDxfId_Attribute = @"headerRowBorderDxfId";
        private const string headerRowCellStyle_Attribute = @"headerRowCellStyle";
        private const string headerRowCount_Attribute = @"headerRowCount";
        private const string headerRowDxfId_Attribute = @"headerRowDxfId";
        private const string headings_Attribute = @"headings";
        private const string help_Attribute = @"help";
        private const string hidden_Attribute = @"hidden";
        private const string hiddenButton_Attribute = @"hiddenButton";
        private const string hiddenColumns_Attribute = @"hiddenColumns";
        private const string hiddenRows_Attribute = @"hiddenRows";
        private const string hidePivotFieldList_Attribute = @"hidePivotFieldList";
        private const string horizontal_Attribute = @"horizontal";
        private const string horizontalCentered_Attribute = @"horizontalCentered";
        private const string horizontalDpi_Attribute = @"horizontalDpi";
        private const string hour_Attribute = @"hour";
        private const string ht_Attribute = @"ht";
        private const string icon_Attribute = @"icon";
        private const string iconId_Attribute = @"iconId";
        private const string iconSet_Attribute = @"iconSet";
        /// <summary>
        /// The bare local name "id" carries no namespace here. An attribute that has the same local
        /// name but lives in another namespace still has the local name "id", so telling such
        /// attributes apart needs the namespace checked separately from this constant.
        /// </summary>
        private const string id_Attribute = @"id";
        private const string iLevel_Attribute = @"iLevel";
        private const string imeMode_Attribute = @"imeMode";
        private const string includeHiddenRowCol_Attribute = @"includeHiddenRowCol";
        private const string includePrintSettings_Attribute = @"includePrintSettings";
        private const string indent_Attribute = @"indent";
        private const string indexed_Attribute = @"indexed";
        private const string insertColumns_Attribute = @"insertColumns";
        private const string insertHyperlinks_Attribute = @"insertHyperlinks";
        private const string insertRow_Attribute = @"insertRow";
        private const string insertRows_Attribute = @"insertRows";
        private const string insertRowShift_Attribute = @"insertRowShift";
        private const string iterate_Attribute = @"iterate";
        private const string iterateCount_Attribute = @"iterateCount";
        private const string iterateDelta_Attribute = @"iterateDelta";
        private const string justifyLastLine_Attribute = @"justifyLastLine";
        private const string lastEdited_Attribute = @"lastEdited";
        private const string left_Attribute = @"left";
        private const string lfe_Attribute = @"lfe";
        private const string lff_Attribute = @"lff";
        private const string lfo_Attribute = @"lfo";
        private const string lhe_Attribute = @"lhe";
        private const string lhf_Attribute = @"lhf";
        private const string lho_Attribute = @"lho";
        private const string linkedCell_Attribute = @"linkedCell";
        private const string listFillRange_Attribute = @"listFillRange";
        private const string localSheetId_Attribute = @"localSheetId";
        private const string location_Attribute = @"location";
        private const string locked_Attribute = @"locked";
        private const string lockRevision_Attribute = @"lockRevision";
        private const string lockStructure_Attribute = @"lockStructure";
        private const string lockWindows_Attribute = @"lockWindows";
        private const string lowestEdited_Attribute = @"lowestEdited";
        private const string macro_Attribute = @"macro";
        private const string man_Attribute = @"man";
        private const string manualBreakCount_Attribute = @"manualBreakCount";
        private const string mapId_Attribute = @"mapId";
        private const string max_Attribute = @"max";
        private const string maximized_Attribute = @"maximized";
        private const string maxLength_Attribute = @"maxLength";
        private const string maxVal_Attribute = @"maxVal";
        private const string maxValIso_Attribute = @"maxValIso";
        private const string mergeInterval_Attribute = @"mergeInterval";
        private const string min_Attribute = @"min";
        private const string minimized_Attribute = @"minimized";
        private const string minLength_Attribute = @"minLength";
        private const string minute_Attribute = @"minute";
        private const string month_Attribute = @"month";
        private const string moveWithCells_Attribute = @"moveWithCells";
        private const string name_Attribute = @"name";
        private const string numFmtId_Attribute = @"numFmtId";
        private const string objects_Attribute = @"objects";
        private const string ole_Attribute = @"ole";
        private const string onlySync_Attribute = @"onlySync";
        private const string operator_Attribute = @"operator";
        private const string orientation_Attribute = @"orientation";
        private const string outline_Attribute = @"outline";
        private const string outlineLevel_Attribute = @"outlineLevel";
        private const string outlineLevelCol_Attribute = @"outlineLevelCol";
        private const string outlineLevelRow_Attribute = @"outlineLevelRow";
        private const string outlineSymbols_Attribute = @"outlineSymbols";
        private const string pageOrder_Attribute = @"pageOrder";
        private const string pane_Attribute = @"pane";
        private const string paperHeight_Attribute = @"paperHeight";
        private const string paperSize_Attribute = @"paperSize";
        private const string paperWidth_Attribute = @"paperWidth";
        /// <summary>
        /// Private like most of this block. Its companion names for hashed values, such as
        /// "hashValue", "saltValue" and "spinCount", are separate constants, and nothing here links
        /// them to one another.
        /// </summary>
        private const string password_Attribute = @"password";
        private const string patternType_Attribute = @"patternType";
        /// <summary>
        /// Internal, like gte_Attribute, pivot_Attribute, reverse_Attribute and
        /// showValue_Attribute, so these five names can be used anywhere in the assembly but not
        /// outside it.
        /// </summary>
        internal const string percent_Attribute = @"percent";
        private const string personalView_Attribute = @"personalView";
        private const string ph_Attribute = @"ph";
        private const string phonetic_Attribute = @"phonetic";
        /// <summary>
        /// "pivot" and "pivotButton" and "pivotTables" share a stem; as with the element names,
        /// only exact comparison tells them apart.
        /// </summary>
        internal const string pivot_Attribute = @"pivot";
        private const string pivotButton_Attribute = @"pivotButton";
        private const string pivotTables_Attribute = @"pivotTables";
        private const string position_Attribute = @"position";
        private const string preferPic_Attribute = @"preferPic";
        private const string print_Attribute = @"print";
        private const string printArea_Attribute = @"printArea";
        private const string priority_Attribute = @"priority";
        private const string progId_Attribute = @"progId";
        private const string prompt_Attribute = @"prompt";
        private const string promptedSolutions_Attribute = @"promptedSolutions";
        private const string promptTitle_Attribute = @"promptTitle";
        private const string pt_Attribute = @"pt";
        private const string published_Attribute = @"published";
        private const string publishItems_Attribute = @"publishItems";
        private const string publishToServer_Attribute = @"publishToServer";
        private const string queryTableFieldId_Attribute = @"queryTableFieldId";
        private const string quotePrefix_Attribute = @"quotePrefix";
        private const string r_Attribute = @"r";
        private const string r1_Attribute = @"r1";
        private const string r2_Attribute = @"r2";
        private const string rank_Attribute = @"rank";
        private const string readingOrder_Attribute = @"readingOrder";
        private const string readOnlyRecommended_Attribute = @"readOnlyRecommended";
        private const string recalcAlways_Attribute = @"recalcAlways";
        private const string relativeIndent_Attribute = @"relativeIndent";
        /// <summary>
        /// This identifier ends in "_Attribute" like every other name in the block, which keeps it
        /// apart from the C# keyword ref. The value is the plain local name "ref".
        /// </summary>
        private const string ref_Attribute = @"ref";
        private const string refersTo_Attribute = @"refersTo";
        private const string refreshError_Attribute = @"refreshError";
        private const string refMode_Attribute = @"refMode";
        private const string refreshAllConnections_Attribute = @"refreshAllConnections";
        /// <summary>
        /// Public, as is workbookPassword_Attribute further down, while the related revisions and
        /// workbook hash names nearby stay private. Code outside this class can therefore name
        /// these two attributes directly, but not the rest of that group.
        /// </summary>
        public const string reservationPassword_Attribute = @"reservationPassword";
        internal const string reverse_Attribute = @"reverse";
        private const string revisionsAlgorithmName_Attribute = @"revisionsAlgorithmName";
        private const string revisionsHashValue_Attribute = @"revisionsHashValue";
        private const string revisionsPassword_Attribute = @"revisionsPassword";
        private const string revisionsSaltValue_Attribute = @"revisionsSaltValue";
        private const string revisionsSpinCount_Attribute = @"revisionsSpinCount";
        private const string rfe_Attribute = @"rfe";
        private const string rff_Attribute = @"rff";
        private const string rfo_Attribute = @"rfo";
        private const string rgb_Attribute = @"rgb";
        private const string rhe_Attribute = @"rhe";
        private const string rhf_Attribute = @"rhf";
        private const string rho_Attribute = @"rho";
        private const string right_Attribute = @"right";
        private const string rightToLeft_Attribute = @"rightToLeft";
        private const string rupBuild_Attribute = @"rupBuild";
        /// <summary>
        /// The value is the one-character local name "s". It is compared as a whole string like
        /// every other attribute name, so longer names that begin with "s" never match it.
        /// </summary>
        private const string s_Attribute = @"s";
        private const string saltValue_Attribute = @"saltValue";
        private const string saveExternalLinkValues_Attribute = @"saveExternalLinkValues";
        private const string scale_Attribute = @"scale";
        private const string scaleWithDoc_Attribute = @"scaleWithDoc";
        private const string scenarios_Attribute = @"scenarios";
        private const string second_Attribute = @"second";
        private const string securityDescriptor_Attribute = @"securityDescriptor";
        private const string selectLockedCells_Attribute = @"selectLockedCells";
        private const string selectUnlockedCells_Attribute = @"selectUnlockedCells";
        private const string sheet_Attribute = @"sheet";
        private const string shapeId_Attribute = @"shapeId";
        private const string sheetId_Attribute = @"sheetId";
        private const string shortcutKey_Attribute = @"shortcutKey";
        private const string showAutoFilter_Attribute = @"showAutoFilter";
        private const string showBorderUnselectedTables_Attribute = @"showBorderUnselectedTables";
        private const string showButton_Attribute = @"showButton";
        private const string showColumnStripes_Attribute = @"showColumnStripes";
        private const string showComments_Attribute = @"showComments";
        private const string showDropDown_Attribute = @"showDropDown";
        private const string showErrorMessage_Attribute = @"showErrorMessage";
        private const string showFirstColumn_Attribute = @"showFirstColumn";
        private const string showFormulaBar_Attribute = @"showFormulaBar";
        private const string showFormulas_Attribute = @"showFormulas";
        private const string showGridLines_Attribute = @"showGridLines";
        private const string showHorizontalScroll_Attribute = @"showHorizontalScroll";
        private const string showInkAnnotation_Attribute = @"showInkAnnotation";
        private const string showInputMessage_Attribute = @"showInputMessage";
        private const string showLastColumn_Attribute = @"showLastColumn";
        private const string showObjects_Attribute = @"showObjects";
        private const string showOutlineSymbols_Attribute = @"showOutlineSymbols";
        private const string showPageBreaks_Attribute = @"showPageBreaks";
        private const string showPivotChartFilter_Attribute = @"showPivotChartFilter";
        private const string showRowCol_Attribute = @"showRowCol";
        private const string showRowColHeaders_Attribute = @"showRowColHeaders";
        private const string showRowStripes_Attribute = @"showRowStripes";
        private const string showRuler_Attribute = @"showRuler";
        private const string showSheetTabs_Attribute = @"showSheetTabs";
        private const string showStatusbar_Attribute = @"showStatusbar";
        /// <summary>
        /// Internal, so it can be used elsewhere in the assembly. Being a const string, it can also
        /// appear as a case label in a switch statement on attribute names.
        /// </summary>
        internal const string showValue_Attribute = @"showValue";
        private const string showVerticalScroll_Attribute = @"showVerticalScroll";
        private const string showWhiteSpace_Attribute = @"showWhiteSpace";
        private const string showZeros_Attribute = @"showZeros";
        private const string shrinkToFit_Attribute = @"shrinkToFit";
        private const string si_Attribute = @"si";
        private const string size_Attribute = @"size";
        private const string sizeWithCells_Attribute = @"sizeWithCells";
        private const string sort_Attribute = @"sort";
        private const string sortBy_Attribute = @"sortBy";
        private const string sortMethod_Attribute = @"sortMethod";
        private const string spans_Attribute = @"spans";
        private const string spinCount_Attribute = @"spinCount";
        /// <summary>
        /// Public so that code outside this class can read or write the attribute named "sqref"
        /// without its own copy of the literal. Like every public constant here, its value is
        /// copied into the code that uses it when that code is compiled.
        /// </summary>
        public const string sqref_Attribute = @"sqref";
        private const string state_Attribute = @"state";
        private const string statusBar_Attribute = @"statusBar";
        private const string stdDev_Attribute = @"stdDev";
        private const string stopIfTrue_Attribute = @"stopIfTrue";
        private const string style_Attribute = @"style";
        private const string summaryBelow_Attribute = @"summaryBelow";
        private const string summaryRight_Attribute = @"summaryRight";
        private const string syncHorizontal_Attribute = @"syncHorizontal";
        private const string syncRef_Attribute = @"syncRef";
        private const string syncVertical_Attribute = @"syncVertical";
        /// <summary>
        /// The attribute local name "t" and the element constant named t are different strings. The
        /// attribute value is just "t", while the element value has the strict URI in front, so the
        /// two never compare equal.
        /// </summary>
        private const string t_Attribute = @"t";
        private const string table_Attribute = @"table";
        private const string tableBorderDxfId_Attribute = @"tableBorderDxfId";
        private const string tableType_Attribute = @"tableType";
        private const string tabRatio_Attribute = @"tabRatio";
        private const string tabSelected_Attribute = @"tabSelected";
        private const string text_Attribute = @"text";
        private const string textRotation_Attribute = @"textRotation";
        private const string theme_Attribute = @"theme";
        private const string thickBot_Attribute = @"thickBot";
        private const string thickBottom_Attribute = @"thickBottom";
        private const string thickTop_Attribute = @"thickTop";
        private const string timePeriod_Attribute = @"timePeriod";
        private const string tint_Attribute = @"tint";
        private const string tooltip_Attribute = @"tooltip";
        private const string top_Attribute = @"top";
        private const string topLeftCell_Attribute = @"topLeftCell";
        private const string totalsRowBorderDxfId_Attribute = @"totalsRowBorderDxfId";
        private const string totalsRowCellStyle_Attribute = @"totalsRowCellStyle";
        private const string totalsRowCount_Attribute = @"totalsRowCount";
        private const string totalsRowDxfId_Attribute = @"totalsRowDxfId";
        private const string totalsRowFunction_Attribute = @"totalsRowFunction";
        private const string totalsRowLabel_Attribute = @"totalsRowLabel";
        private const string totalsRowShown_Attribute = @"totalsRowShown";
        private const string transitionEntry_Attribute = @"transitionEntry";
        private const string transitionEvaluation_Attribute = @"transitionEvaluation";
        private const string type_Attribute = @"type";
        private const string uiObject_Attribute = @"uiObject";
        private const string uniqueCount_Attribute = @"uniqueCount";
        private const string uniqueName_Attribute = @"uniqueName";
        private const string updateLinks_Attribute = @"updateLinks";
        private const string uri_Attribute = @"uri";
        private const string useFirstPageNumber_Attribute = @"useFirstPageNumber";
        private const string usePrinterDefaults_Attribute = @"usePrinterDefaults";
        private const string userName_Attribute = @"userName";
        private const string vbProcedure_Attribute = @"vbProcedure";
        /// <summary>
        /// Public, and with the short local name "val", which can appear on many different
        /// elements. Matching on this constant alone does not say which element the attribute
        /// belongs to.
        /// </summary>
        public const string val_Attribute = @"val";
        private const string valIso_Attribute = @"valIso";
        private const string vertical_Attribute = @"vertical";
        private const string verticalCentered_Attribute = @"verticalCentered";
        private const string verticalDpi_Attribute = @"verticalDpi";
        private const string view_Attribute = @"view";
        private const string visibility_Attribute = @"visibility";
        private const string vm_Attribute = @"vm";
        private const string width_Attribute = @"width";
        private const string windowHeight_Attribute = @"windowHeight";
        private const string windowProtection_Attribute = @"windowProtection";
        private const string windowWidth_Attribute = @"windowWidth";
        private const string workbookAlgorithmName_Attribute = @"workbookAlgorithmName";
        private const string workbookHashValue_Attribute = @"workbookHashValue";
        private const string workbookParameter_Attribute = @"workbookParameter";
        /// <summary>
        /// Public, like reservationPassword_Attribute, while its neighbours workbookAlgorithmName,
        /// workbookHashValue, workbookSaltValue and workbookSpinCount are private and can only be
        /// used inside this partial class.
        /// </summary>
        public const string workbookPassword_Attribute = @"workbookPassword";
        private const string workbookSaltValue_Attribute = @"workbookSaltValue";
        private const string workbookSpinCount_Attribute = @"workbookSpinCount";
        private const string workbookViewId_Attribute = @"workbookViewId";
        private const string wrapText_Attribute = @"wrapText";
        private const string xfId_Attribute = @"xfId";
        private const string xlm_Attribute = @"xlm";
        private const string xmlDataType_Attribute = @"xmlDataType";
        private const string xpath_Attribute = @"xpath";
        private const string xSplit_Attribute = @"xSplit";
        private const string xWindow_Attribute = @"xWindow";
        /// <summary>
        /// The local name "x14" is ordinary text here, with no namespace attached. Like the other
        /// names in this block it is matched as a whole string.
        /// </summary>
        private const string x14_Attribute = @"x14";
        private const string year_Attribute = @"year";
        private const string ySplit_Attribute = @"ySplit";
        private const string yWindow_Attribute = @"yWindow";
        private const string zeroHeight_Attribute = @"zeroHeight";
        private const string zeroValues_Attribute = @"zeroValues";
        private const string zoomScale_Attribute = @"zoomScale";
        private const string zoomScaleNormal_Attribute = @"zoomScaleNormal";
        private const string zoomScalePageLayoutView_Attribute = @"zoomScalePageLayoutView";
        private const string zoomScaleSheetLayoutView_Attribute = @"zoomScaleSheetLayoutView";
        /// <summary>
        /// Last attribute name of the block. A new attribute should be added as a bare local name
        /// with the "_Attribute" suffix on its identifier, which keeps it from clashing with an
        /// element constant that has the same local name.
        /// </summary>
        private const string zoomToFit_Attribute = @"zoomToFit";

        #endregion Attribute Names


        #region Attribute Defaults
        /// <summary>
        /// Defaults begin here. They are typed constants rather than strings, so each must be a
        /// compile-time value of an enum or a built-in type. This one names the transitional member
        /// of its enum. It is a separate constant from NamespaceTransitional above, and changing
        /// one leaves the other as it was.
        /// </summary>
        private const ST_ConformanceClass conformanceDefault = ST_ConformanceClass.transitional;
        /// <summary>
        /// Boolean defaults are fixed at compile time. Because they are private, code outside this
        /// partial class cannot read them and has to keep its own copy of the same value if it
        /// needs it.
        /// </summary>
        private const bool defaultMinimizedValue = false;
        private const bool defaultShowHorizontalScrollValue = true;
        private const bool defaultShowVerticalScrollValue = true;
        private const ST_Objects defaultShowObjectsValue = ST_Objects.all;
        private const bool defaultShowSheetTabsValue = true;
        /// <summary>
        /// Declared as uint, so the default and any value meant to share its type cannot be
        /// negative. Assigning a negative int to it would need an explicit cast.
        /// </summary>
        private const uint defaultTabRatioValue = 600;
        private const ST_CalcMode defaultCalcModeValue = ST_CalcMode.auto;
        private const bool defaultFullCalcOnLoadValue = false;
        private const ST_RefMode defaultRefModeValue = ST_RefMode.A1;
        private const bool defaultIterateValue = false;
        /// <summary>
        /// Also a uint. It is a separate constant from defaultIterateDeltaValue just below, and the
        /// two have different numeric types.
        /// </summary>
        private const uint defaultIterateCountValue = 100;
        /// <summary>
        /// A double rather than a decimal, so 0.001 is held as the nearest binary floating-point
        /// value, not exactly one thousandth. Tests that compare another double against it with ==
        /// only match values that rounded to the same binary value.
        /// </summary>
        private const double defaultIterateDeltaValue = 0.001;
        private const bool defaultFullPrecisionValue = true;
        private const bool defaultCalcCompletedValue = true;
        private const bool defaultCalcOnSaveValue = true;
        private const bool defaultConcurrentCalcValue = true;
        private const bool defaultAutoUpdateValue = false;
        private const bool defaultChangesSavedWinValue = false;
        private const bool defaultOnlySyncValue = false;
        private const bool defaultPersonalViewValue = false;
        private const bool defaultIncludePrintSettingsValue = true;
        private const bool defaultIncludeHiddenRowColValue = true;
        private const bool defaultMaximizedValue = false;
        /// <summary>
        /// Signed int, unlike the uint defaults above, so the matching window position can be given
        /// a negative value. The yWindow default on the next line uses the same type and the same
        /// zero.
        /// </summary>
        private const int defaultXWindowValue = 0;
        private const int defaultYWindowValue = 0;
        private const bool defaultShowFormulaBarValue = true;
        private const bool defaultShowStatusbarValue = true;
        /// <summary>
        /// An enum default. Since it is a const, the member used here is fixed when this code is
        /// compiled; a member added to the enum later does not change this default unless this line
        /// is edited.
        /// </summary>
        private const ST_Comments defaultShowCommentsValue = ST_Comments.commIndicator;
        private const bool defaultHiddenValue = false;
        private const bool defaultFunctionValue = false;
        private const bool defaultVbProcedureValue = false;
        private const bool defaultXlmValue = false;
        private const bool defaultPublishToServerValue = false;
        private const bool defaultWorkbookParameterValue = false;
        private const bool defaultDate1904Value = false;
        private const bool defaultShowBorderUnselectedTablesValue = true;
        private const bool defaultFilterPrivacyValue = false;
        private const bool defaultPromptedSolutionsValue = false;
        private const bool defaultShowInkAnnotationValue = true;
        private const bool defaultBackupFileValue = false;
        private const bool defaultSaveExternalLinkValuesValue = true;
        /// <summary>
        /// Another enum-typed default. Its value is a member of ST_UpdateLinks, so only members of
        /// that enum can be used here, not strings or integers.
        /// </summary>
        private const ST_UpdateLinks defaultUpdateLinksValue = ST_UpdateLinks.userSet;
        private const bool defaultHidePivotFieldListValue = false;
        private const bool defaultShowPivotChartFilterValue = false;
        private const bool defaultAllowRefreshQueryValue = false;
        private const bool defaultPublishItemsValue = false;
        private const bool defaultCheckCompatibilityValue = false;
        private const bool defaultAutoCompressPicturesValue = true;
        private const bool defaultRefreshAllConnectionsValue = false;
        private const bool defaultLockStructureValue = false;
        private const bool defaultLockWindowsValue = false;
        private const bool defaultLockRevisionValue = false;
        /// <summary>
        /// The visibility default is the visible member of its enum. Like the other defaults, it is
        /// private and can be read only inside this partial class.
        /// </summary>
        private const ST_Visibility defaultVisibilityValue = ST_Visibility.visible;
        /// <summary>
        /// Both this default and defaultActiveTabValue on the next line are uint zero, so neither
        /// can start below zero. The two are separate constants, and changing one does not change
        /// the other.
        /// </summary>
        private const uint defaultFirstSheetValue = 0;
        private const uint defaultActiveTabValue = 0;
        /// <summary>
        /// Last default in the block. A new default should use the enum or built-in type of the
        /// value it stands for, so the compiler rejects a value of the wrong type at this line.
        /// </summary>
        private const bool defaultAutoFilterDateGroupingValue = true;
        #endregion Attribute Defaults


    }
}
