using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
    /// <summary>
    /// List of the static string constants representing the elements' attributes names.
    /// </summary>
    internal class SMLAttributes
    {
        #region Attributes
        /// <summary>
        /// The capitalisation is part of the value. XML attribute names are compared as exact,
        /// case-sensitive text, so this leading capital must stay as written and not be changed to
        /// the camelCase used by most constants below.
        /// </summary>
        internal const string Namespace = "Namespace";

        /// <summary>
        /// Like Namespace, this value starts with a capital letter, and that capital is part of the
        /// name that is matched. Changing its case would make it a different attribute.
        /// </summary>
        internal const string RootElement = "RootElement";

        /// <summary>
        /// ID for the schema namespace.
        /// </summary>
        internal const string SchemaID = "SchemaID";

        /// <summary>
        /// Namespace for the schema file.
        /// </summary>
        internal const string SchemaRef = "SchemaRef";

        /// <summary>
        /// Whether invalid xml errors are shown on import/export.
        /// </summary>
        internal const string ShowImportExportValidationErrors = "ShowImportExportValidationErrors";

        /// <summary>
        /// ID and the lowercase id declared further down differ only in case. C# and XML both treat
        /// them as different names, so each constant stands for its own attribute and neither can
        /// replace the other.
        /// </summary>
        internal const string ID = "ID";

        /// <summary>
        /// Name and the lowercase name declared further down are two separate constants with two
        /// separate values. Picking the wrong one reads or writes a different attribute than
        /// intended.
        /// </summary>
        internal const string Name = "Name";

        internal const string SelectionNamespaces = "SelectionNamespaces";

        internal const string array = "array";

        /// <summary>
        /// Specifies additional comments provided by the author 
        /// </summary>
        internal const string comment = "comment";

        internal const string description = "description";

        /// <summary>
        /// Specifies whether a defined name is a function 
        /// </summary>
        internal const string function = "function";

        /// <summary>
        /// Specifies the function group index and indicates the function wizard function group that each function belongs to when a user uses the function wizard to search for defined functions 
        /// </summary>
        internal const string functionGroupId = "functionGroupId";

        /// <summary>
        /// Specifies whether this particular value shall be hidden 
        /// </summary>
        internal const string hidden = "hidden";

        internal const string l = "l";

        /// <summary>
        /// Specifies help content provided by the author 
        /// </summary>
        internal const string help = "help";

        /// <summary>
        /// Specifies the defined name's text string 
        /// </summary>
        internal const string name = "name";

        internal const string phonetic = "phonetic";

        /// <summary>
        /// Specifies the worksheet name 
        /// </summary>
        internal const string sheet = "sheet";

        internal const string command = "command";

        internal const string connection = "connection";

        /// <summary>
        /// Here the constant name matches the value letter for letter. Renaming only the identifier
        /// affects code that refers to it. Changing the string changes which attribute is read and
        /// written, and files saved with the old spelling would no longer match.
        /// </summary>
        internal const string FileBinding = "FileBinding";

        /// <summary>
        /// Like FileBinding, the capitalised spelling is the exact text that is matched. It must
        /// not be normalised to camelCase.
        /// </summary>
        internal const string FileBindingName = "FileBindingName";

        internal const string DataBindingLoadMode = "DataBindingLoadMode";

        internal const string DataBindingName = "DataBindingName";

        /// <summary>
        /// This differs from connectionId only in the case of the final letter. The two are
        /// distinct attribute names and must not be merged.
        /// </summary>
        internal const string ConnectionID = "ConnectionID";

        internal const string Append = "Append";

        internal const string priority = "priority";

        /// <summary>
        /// PreserveFormat and the lowercase preserveFormatting differ in both case and ending. An
        /// exact-match lookup for one never finds the other.
        /// </summary>
        internal const string PreserveFormat = "PreserveFormat";

        /// <summary>
        /// This is a separate name from preserveSortFilterLayout, not a shortened form of it. Each
        /// constant must be used where its own spelling is expected.
        /// </summary>
        internal const string PreserveSortAFLayout = "PreserveSortAFLayout";

        internal const string AutoFit = "AutoFit";

        internal const string attribute = "attribute";

        internal const string content = "content";

        internal const string a = "a";

        internal const string aboveAverage = "aboveAverage";

        internal const string action = "action";

        /// <summary>
        /// Specifies the active cell 
        /// </summary>
        internal const string activeCell = "activeCell";

        /// <summary>
        /// Specifies the active cell's nth cell range portion that is to become active when another cell range is split
        /// </summary>
        internal const string activeCellId = "activeCellId";

        /// <summary>
        /// For pivot tables with compact axis, specifies the active column index
        /// </summary>
        internal const string activeCol = "activeCol";

        /// <summary>
        /// Specifies the pane which was active when this view was last active
        /// </summary>
        internal const string activePane = "activePane";

        /// <summary>
        /// For pivot tables with compact axis, specifies the active row index 
        /// </summary>
        internal const string activeRow = "activeRow";

        /// <summary>
        /// Specifies the active worksheet index 
        /// </summary>
        internal const string activeSheetId = "activeSheetId";

        /// <summary>
        /// Specifies the index to the selected worksheet window 
        /// </summary>
        internal const string activeTab = "activeTab";

        internal const string adjust = "adjust";

        internal const string adjustColumnWidth = "adjustColumnWidth";

        internal const string advise = "advise";

        internal const string alignment = "alignment";

        /// <summary>
        /// Specifies whether the header and footer are aligned with the margins 
        /// </summary>
        internal const string alignWithMargins = "alignWithMargins";

        /// <summary>
        /// <para>Specifies the title of the 'All' level for this field.</para>
        /// <para>A dimension or measure usage cannot both specify a title using this property and the caption item. If both are specified, Excel will attempt to repair the file.</para>
        /// </summary>
        internal const string allCaption = "allCaption";

        /// <summary>
        /// Specifies whether the 'All' level is currently expanded
        /// </summary>
        internal const string allDrilled = "allDrilled";

        /// <summary>
        /// Specifies whether to allow blank values in the children cells 
        /// </summary>
        internal const string allowBlank = "allowBlank";

        /// <summary>
        /// Specifies whether to convert each VML drawing object to a PNG picture when saving this file 
        /// </summary>
        internal const string allowPng = "allowPng";

        internal const string allowRefreshQuery = "allowRefreshQuery";

        internal const string allUniqueName = "allUniqueName";

        /// <summary>
        /// Specifies whether to always show all values in a pivot chart 
        /// </summary>
        internal const string alwaysShow = "alwaysShow";

        internal const string and = "and";

        internal const string applyAlignment = "applyAlignment";

        internal const string applyBorder = "applyBorder";

        internal const string applyFill = "applyFill";

        internal const string applyFont = "applyFont";

        internal const string applyNumberFormat = "applyNumberFormat";

        internal const string applyProtection = "applyProtection";

        internal const string applyStyles = "applyStyles";

        /// <summary>
        /// Specifies the name of the application 
        /// </summary>
        internal const string appName = "appName";

        /// <summary>
        /// <para>Indicates whether to save external values of an external workbook in an OPC package. If yes, all referenced values from an external workbook are stored inside the OPC package.</para>
        /// <para>Note: This information should be used to determine whether the producer saved all referenced values from the external workbook in the calculation chain. It does not define whether a consumer must calculate after having loaded it.</para>
        /// <para>Note: Previously, a workbook was spec’ed to not calculate after having loaded it, if it contained no cached data for formulas. However, if a workbook contained no cached data, a producer may consider to have fixed up all cached data for formulas, so a consumer should no longer block from calculating after having loaded it.</para>
        /// <para>Note: If none of the formulas has a cached result, this could also be intended by the producer. Therefore, if the producer has intended a "save external link values as part of OPC package" and, if the producer has not intended to have a "calcOnLoad" flag set in the package, then there may not be a problem.</para>
        /// </summary>
        internal const string saveExternalLinkValues = "saveExternalLinkValues";

        internal const string assign = "assign";

        internal const string asteriskTotals = "asteriskTotals";

        /// <summary>
        /// Specifies who created this workbook 
        /// </summary>
        internal const string author = "author";

        /// <summary>
        /// Author's index in the authors list 
        /// </summary>
        internal const string authorId = "authorId";

        internal const string auto = "auto";

        /// <summary>
        /// Specifies whether pictures in this file shall be automatically compressed 
        /// </summary>
        internal const string autoCompressPictures = "autoCompressPictures";

        internal const string autoEnd = "autoEnd";

        /// <summary>
        /// Specifies whether autoFilter is set 
        /// </summary>
        internal const string autoFilter = "autoFilter";

        internal const string autoFilterDateGrouping = "autoFilterDateGrouping";

        internal const string autoLoad = "autoLoad";

        internal const string autoPage = "autoPage";

        /// <summary>
        /// Specifies whether automatic page breaks are displayed 
        /// </summary>
        internal const string autoPageBreaks = "autoPageBreaks";

        /// <summary>
        /// Specifies whether to automatically recover information when an error occurs 
        /// </summary>
        internal const string autoRecover = "autoRecover";

        internal const string autoRepublish = "autoRepublish";

        /// <summary>
        /// Specifies whether items that match the custom filter are displayed or whether items that match the custom filters are hidden 
        /// </summary>
        internal const string autoShow = "autoShow";

        internal const string autoStart = "autoStart";

        internal const string autoUpdate = "autoUpdate";

        internal const string avgSubtotal = "avgSubtotal";

        /// <summary>
        /// For pivot tables and potentially other objects, specifies where that object is located, row, column, page, etc.
        /// </summary>
        internal const string axis = "axis";

        /// <summary>
        /// Specifies whether the contents of the cell shall display in bold font 
        /// </summary>
        internal const string b = "b";

        internal const string background = "background";

        /// <summary>
        /// Specifies whether to query the data source in the background 
        /// </summary>
        internal const string backgroundQuery = "backgroundQuery";

        /// <summary>
        /// Specifies whether to query the data source in background when the file is refreshed 
        /// </summary>
        internal const string backgroundRefresh = "backgroundRefresh";

        internal const string backupFile = "backupFile";

        /// <summary>
        /// The @ only lets the C# keyword base be used as an identifier. It is not part of the
        /// value, which is plain "base".
        /// </summary>
        internal const string @base = "base";

        internal const string baseColWidth = "baseColWidth";

        internal const string baseField = "baseField";

        internal const string baseItem = "baseItem";

        internal const string bc = "bc";

        internal const string bestFit = "bestFit";

        /// <summary>
        /// Indicates that display shall be in black-and-white 
        /// </summary>
        internal const string blackAndWhite = "blackAndWhite";

        internal const string blank = "blank";

        internal const string boolean = "boolean";

        internal const string borderId = "borderId";

        /// <summary>
        /// Bottom margin, in inches.
        /// </summary>
        internal const string bottom = "bottom";

        internal const string builtInGroupCount = "builtInGroupCount";

        /// <summary>
        /// Buit-in icon set index 
        /// </summary>
        internal const string builtinId = "builtinId";

        internal const string byPosition = "byPosition";

        internal const string c = "c";

        internal const string cacheId = "cacheId";

        internal const string cacheIndex = "cacheIndex";

        internal const string calcCompleted = "calcCompleted";

        internal const string calcId = "calcId";

        internal const string calcMode = "calcMode";

        internal const string calcOnSave = "calcOnSave";

        internal const string calculatedColumn = "calculatedColumn";

        /// <summary>
        /// Specifies the type of calendar to be used 
        /// </summary>
        internal const string calendarType = "calendarType";

        internal const string cap = "cap";

        /// <summary>
        /// <para>Specifies the title of this field.</para>
        /// <para>A dimension or measure usage cannot both specify a title using this property and the 'All' caption. If both are specified, Excel will attempt to repair the file.</para>
        /// </summary>
        internal const string caption = "caption";

        internal const string caseSensitive = "caseSensitive";

        /// <summary>
        /// Specifies the cell that contains the custom error message 
        /// </summary>
        internal const string cell = "cell";

        internal const string cellColor = "cellColor";

        internal const string cellComments = "cellComments";

        /// <summary>
        /// Index of the cell's metadata block.
        /// </summary>
        internal const string cellMeta = "cellMeta";

        internal const string changesSavedWin = "changesSavedWin";

        internal const string chart = "chart";

        /// <summary>
        /// Specifies the characteristics of a chart which are taken into account when determining if this pivot table can be written to an older version of Excel's SpreadsheetML format. 
        /// </summary>
        internal const string chartFormat = "chartFormat";

        /// <summary>
        /// Specifies whether to check whether workbook can be saved in Microsoft Excel 5.0/95 format before it is saved 
        /// </summary>
        internal const string checkCompatibility = "checkCompatibility";

        /// <summary>
        /// Specifies that the paste command cleared the target ranges 
        /// </summary>
        internal const string clearAll = "clearAll";

        /// <summary>
        /// Specifies that the paste command cleared the comments from the target ranges 
        /// </summary>
        internal const string clearComments = "clearComments";

        /// <summary>
        /// Specifies that the paste command cleared values from the copied to ranges 
        /// </summary>
        internal const string clearContents = "clearContents";

        /// <summary>
        /// Specifies that the paste command cleared the formats from the target range 
        /// </summary>
        internal const string clearFormats = "clearFormats";

        internal const string click = "click";

        internal const string clipped = "clipped";

        internal const string cm = "cm";

        internal const string codeName = "codeName";

        /// <summary>
        /// Specifies the character code page of the character data in the query table 
        /// </summary>
        internal const string codePage = "codePage";

        internal const string coerce = "coerce";

        /// <summary>
        /// For pivot tables, specifies whether the grand totals for the columns are to be displayed 
        /// </summary>
        internal const string colGrandTotals = "colGrandTotals";

        internal const string colHeaderCaption = "colHeaderCaption";

        internal const string colId = "colId";

        /// <summary>
        /// Specifies if the row or column is collapsed in the view 
        /// </summary>
        internal const string collapsed = "collapsed";

        /// <summary>
        /// For pivot tables only, specifies if the collapsed levels should go to the total. 
        /// </summary>
        internal const string collapsedLevelsAreSubtotals = "collapsedLevelsAreSubtotals";

        /// <summary>
        /// Index into the color array 
        /// </summary>
        internal const string colorId = "colorId";

        /// <summary>
        /// For pivot tables, determines how many items wrap before a new page column is started 
        /// </summary>
        internal const string colPageCount = "colPageCount";

        internal const string cols = "cols";

        internal const string columnSort = "columnSort";

        internal const string comma = "comma";

        internal const string commandType = "commandType";

        internal const string compact = "compact";

        /// <summary>
        /// Specifies whether to compact data 
        /// </summary>
        internal const string compactData = "compactData";

        internal const string concurrentCalc = "concurrentCalc";

        internal const string concurrentManualCount = "concurrentManualCount";

        internal const string connectionId = "connectionId";

        internal const string consecutive = "consecutive";

        /// <summary>
        /// Specifies whether the cache contains a blank 
        /// </summary>
        internal const string containsBlank = "containsBlank";

        /// <summary>
        /// Specifies whether the cache contains at least one date value 
        /// </summary>
        internal const string containsDate = "containsDate";

        /// <summary>
        /// Specifies whether the cache contains an integer 
        /// </summary>
        internal const string containsInteger = "containsInteger";

        /// <summary>
        /// Specifies whether more than one data types are found in this field 
        /// </summary>
        internal const string containsMixedTypes = "containsMixedTypes";

        internal const string containsNonDate = "containsNonDate";

        /// <summary>
        /// Specifies whether the cache contains at least one number 
        /// </summary>
        internal const string containsNumber = "containsNumber";

        /// <summary>
        /// Specifies whether the cache mixes a combination of number and text data types 
        /// </summary>
        internal const string containsSemiMixedTypes = "containsSemiMixedTypes";

        /// <summary>
        /// Specifies whether the cache contains a text string 
        /// </summary>
        internal const string containsString = "containsString";

        internal const string copies = "copies";

        internal const string copy = "copy";

        /// <summary>
        /// Specifies the number of shared items which are present in the PivotCacheDefinition part, which is the count of shared items for this field. 
        /// </summary>
        internal const string count = "count";

        /// <summary>
        /// Specifies whether to include a count of values when item subtotals are calculated 
        /// </summary>
        internal const string countASubtotal = "countASubtotal";

        /// <summary>
        /// Specifies whether subtotals include counts of values 
        /// </summary>
        internal const string countSubtotal = "countSubtotal";

        internal const string cp = "cp";

        internal const string crashSave = "crashSave";

        internal const string createdVersion = "createdVersion";

        internal const string credentials = "credentials";

        internal const string cs = "cs";

        internal const string css = "css";

        internal const string ct = "ct";

        internal const string culture = "culture";

        internal const string current = "current";

        internal const string customBuiltin = "customBuiltin";

        internal const string customFormat = "customFormat";

        /// <summary>
        /// Specifies custom height, when Height not automatically determined 
        /// </summary>
        internal const string customHeight = "customHeight";

        internal const string customList = "customList";

        internal const string customListSort = "customListSort";

        internal const string customMenu = "customMenu";

        internal const string customRollUp = "customRollUp";

        internal const string customView = "customView";

        /// <summary>
        /// Specifies whether width is custom 
        /// </summary>
        internal const string customWidth = "customWidth";

        internal const string d = "d";

        internal const string data = "data";

        internal const string databaseField = "databaseField";

        internal const string dataBound = "dataBound";

        /// <summary>
        /// For pivot tables, specifies the text of the header shown on the repeated row labels column 
        /// </summary>
        internal const string dataCaption = "dataCaption";

        internal const string dataCellStyle = "dataCellStyle";

        internal const string dataDxfId = "dataDxfId";

        internal const string dataExtractLoad = "dataExtractLoad";

        internal const string dataField = "dataField";

        internal const string dataOnly = "dataOnly";

        internal const string dataOnRows = "dataOnRows";

        internal const string dataPosition = "dataPosition";

        internal const string dataSourceSort = "dataSourceSort";

        internal const string date1904 = "date1904";

        internal const string dateTime = "dateTime";

        internal const string dateTimeGrouping = "dateTimeGrouping";

        internal const string day = "day";

        internal const string ddeService = "ddeService";

        internal const string ddeTopic = "ddeTopic";

        internal const string @decimal = "decimal";

        internal const string defaultAttributeDrillState = "defaultAttributeDrillState";

        /// <summary>
        /// Specifies the worksheet's default column width. 
        /// </summary>
        internal const string defaultColWidth = "defaultColWidth";

        internal const string defaultGridColor = "defaultGridColor";

        internal const string defaultMemberUniqueName = "defaultMemberUniqueName";

        internal const string defaultPivotStyle = "defaultPivotStyle";

        /// <summary>
        /// Height of all rows on this worksheet (in points). 
        /// </summary>
        internal const string defaultRowHeight = "defaultRowHeight";

        /// <summary>
        /// For pivot tables, specifies whether subtotals are to default to 'functions' or 'non-functions' when it is encountered on an axis item
        /// </summary>
        internal const string defaultSubtotal = "defaultSubtotal";

        internal const string defaultTableStyle = "defaultTableStyle";

        internal const string defaultThemeVersion = "defaultThemeVersion";

        internal const string degree = "degree";

        internal const string delete = "delete";

        internal const string deleteColumns = "deleteColumns";

        /// <summary>
        /// Specifies that cells have been deleted from the worksheet 
        /// </summary>
        internal const string deleted = "deleted";

        internal const string deleteRows = "deleteRows";

        internal const string delimited = "delimited";

        internal const string delimiter = "delimiter";

        internal const string denormalized = "denormalized";

        internal const string descending = "descending";

        internal const string destination = "destination";

        internal const string destinationFile = "destinationFile";

        internal const string diagonalDown = "diagonalDown";

        internal const string diagonalUp = "diagonalUp";

        internal const string differentFirst = "differentFirst";

        internal const string differentOddEven = "differentOddEven";

        internal const string dimension = "dimension";

        internal const string dimensionUniqueName = "dimensionUniqueName";

        internal const string disableEdit = "disableEdit";

        internal const string disableFieldList = "disableFieldList";

        internal const string disablePrompts = "disablePrompts";

        internal const string disableRefresh = "disableRefresh";

        internal const string diskRevisions = "diskRevisions";

        internal const string display = "display";

        /// <summary>
        /// Specifies the display folder for this field 
        /// </summary>
        internal const string displayFolder = "displayFolder";

        /// <summary>
        /// For pivot tables and possibly other objects, specifies the name of that object displayed
        /// </summary>
        internal const string displayName = "displayName";

        /// <summary>
        /// Specifies the HTML identifier that is used to associate with the web page that contains a published PivotTable 
        /// </summary>
        internal const string divId = "divId";

        internal const string dn = "dn";

        /// <summary>
        /// The @ escapes the C# keyword double. The attribute name itself is just "double".
        /// </summary>
        internal const string @double = "double";

        internal const string dpi = "dpi";

        internal const string dr = "dr";

        internal const string draft = "draft";

        internal const string dragOff = "dragOff";

        internal const string dragToCol = "dragToCol";

        internal const string dragToData = "dragToData";

        internal const string dragToPage = "dragToPage";

        internal const string dragToRow = "dragToRow";

        internal const string dvAspect = "dvAspect";

        internal const string dxf = "dxf";

        /// <summary>
        /// Specifies that the control has a differential style associated with it 
        /// </summary>
        internal const string dxfId = "dxfId";

        internal const string e = "e";

        internal const string eb = "eb";

        internal const string edge = "edge";

        internal const string edit = "edit";

        internal const string editData = "editData";

        internal const string editPage = "editPage";

        internal const string embed = "embed";

        internal const string emptyCellReference = "emptyCellReference";

        internal const string enableDrill = "enableDrill";

        internal const string enableFieldProperties = "enableFieldProperties";

        internal const string enableFormatConditionsCalculation = "enableFormatConditionsCalculation";

        internal const string enableRefresh = "enableRefresh";

        internal const string enableWizard = "enableWizard";

        internal const string endDate = "endDate";

        internal const string endNum = "endNum";

        internal const string endOfListFormulaUpdate = "endOfListFormulaUpdate";

        internal const string eol = "eol";

        internal const string equalAverage = "equalAverage";

        internal const string error = "error";

        internal const string errorCaption = "errorCaption";

        internal const string errors = "errors";

        internal const string errorStyle = "errorStyle";

        internal const string errorTitle = "errorTitle";

        internal const string evalError = "evalError";

        internal const string evalOrder = "evalOrder";

        internal const string exclusive = "exclusive";

        internal const string exp = "exp";

        internal const string extendable = "extendable";

        internal const string f = "f";

        internal const string fc = "fc";

        internal const string fi = "fi";

        internal const string field = "field";

        internal const string fieldId = "fieldId";

        internal const string fieldIdWrapped = "fieldIdWrapped";

        internal const string fieldListSortAscending = "fieldListSortAscending";

        internal const string fieldPosition = "fieldPosition";

        /// <summary>
        /// Specifies whether to print one line of headings per page 
        /// </summary>
        internal const string fieldPrintTitles = "fieldPrintTitles";

        internal const string fileType = "fileType";

        /// <summary>
        /// Specifies whether formulas are filled in or not 
        /// </summary>
        internal const string fillFormulas = "fillFormulas";

        internal const string fillId = "fillId";

        internal const string filter = "filter";

        internal const string filterMode = "filterMode";

        internal const string filterPrivacy = "filterPrivacy";

        internal const string filterUnique = "filterUnique";

        internal const string filterVal = "filterVal";

        internal const string first = "first";

        internal const string firstBackgroundRefresh = "firstBackgroundRefresh";

        internal const string firstDataCol = "firstDataCol";

        internal const string firstDataRow = "firstDataRow";

        internal const string firstHeaderRow = "firstHeaderRow";

        internal const string firstPageNumber = "firstPageNumber";

        internal const string firstRow = "firstRow";

        internal const string firstSheet = "firstSheet";

        internal const string fitToHeight = "fitToHeight";

        internal const string fitToPage = "fitToPage";

        internal const string fitToWidth = "fitToWidth";

        internal const string fld = "fld";

        internal const string fontId = "fontId";

        /// <summary>
        /// Specifies the footer text to be printed on each page of a worksheet 
        /// </summary>
        internal const string footer = "footer";

        internal const string forceFullCalc = "forceFullCalc";

        internal const string format = "format";

        internal const string formatCells = "formatCells";

        internal const string formatCode = "formatCode";

        internal const string formatColumns = "formatColumns";

        internal const string formatRows = "formatRows";

        internal const string formula = "formula";

        internal const string formulaRange = "formulaRange";

        internal const string fullCalcOnLoad = "fullCalcOnLoad";

        internal const string fullPrecision = "fullPrecision";

        internal const string ghostCol = "ghostCol";

        internal const string ghostRow = "ghostRow";

        internal const string goal = "goal";

        internal const string grandCol = "grandCol";

        internal const string grandRow = "grandRow";

        internal const string grandTotalCaption = "grandTotalCaption";

        internal const string gridDropZones = "gridDropZones";

        internal const string gridLines = "gridLines";

        /// <summary>
        /// Specifies whether printing grid lines is on or off 
        /// </summary>
        internal const string gridLinesSet = "gridLinesSet";

        internal const string group = "group";

        internal const string groupBy = "groupBy";

        internal const string groupInterval = "groupInterval";

        internal const string growShrinkType = "growShrinkType";

        internal const string gte = "gte";

        /// <summary>
        /// System-generated id for this connection 
        /// </summary>
        internal const string guid = "guid";

        internal const string h = "h";

        internal const string header = "header";

        internal const string headerRowBorderDxfId = "headerRowBorderDxfId";

        internal const string headerRowCellStyle = "headerRowCellStyle";

        internal const string headerRowCount = "headerRowCount";

        internal const string headerRowDxfId = "headerRowDxfId";

        internal const string headers = "headers";

        internal const string headersInLastRefresh = "headersInLastRefresh";

        internal const string headings = "headings";

        internal const string hiddenButton = "hiddenButton";

        /// <summary>
        /// hiddenColumn and hiddenColumns differ only by the trailing s, and each names a separate
        /// attribute. An exact-match lookup for one never returns the other.
        /// </summary>
        internal const string hiddenColumn = "hiddenColumn";

        /// <summary>
        /// This is the plural counterpart of hiddenColumn. The choice between the two decides which
        /// attribute is read or written.
        /// </summary>
        internal const string hiddenColumns = "hiddenColumns";

        internal const string hiddenLevel = "hiddenLevel";

        /// <summary>
        /// hiddenRow and hiddenRows differ only by the trailing s. They are separate names and are
        /// not interchangeable.
        /// </summary>
        internal const string hiddenRow = "hiddenRow";

        /// <summary>
        /// This is the plural counterpart of hiddenRow. Code must use the exact spelling the
        /// element carries.
        /// </summary>
        internal const string hiddenRows = "hiddenRows";

        internal const string hideNewItems = "hideNewItems";

        internal const string hidePivotFieldList = "hidePivotFieldList";

        internal const string hier = "hier";

        internal const string hierarchy = "hierarchy";

        internal const string hierarchyUsage = "hierarchyUsage";

        internal const string history = "history";

        internal const string horizontal = "horizontal";

        internal const string horizontalCentered = "horizontalCentered";

        internal const string horizontalDpi = "horizontalDpi";

        internal const string hour = "hour";

        internal const string ht = "ht";

        internal const string htmlFormat = "htmlFormat";

        internal const string htmlTables = "htmlTables";

        internal const string i = "i";

        internal const string i1 = "i1";

        internal const string i2 = "i2";

        internal const string i3 = "i3";

        internal const string i4 = "i4";

        internal const string icon = "icon";

        /// <summary>
        /// Identifies the icon in the set, within a list of icons - see CT_IconSet for more details 
        /// </summary>
        internal const string iconId = "iconId";

        /// <summary> 
        ///  Property holding the value of the 'iconSet' attribute. 
        /// </summary> 
        internal const string iconSet = "iconSet";

        /// <summary>
        /// This is the lowercase counterpart of ID declared near the top of the class. Because
        /// names are matched case-sensitively, the two constants refer to different attributes.
        /// </summary>
        internal const string id = "id";

        internal const string iLevel = "iLevel";

        /// <summary>
        /// Specifies the field index if the hierarchy is on the column axis 
        /// </summary>
        internal const string iMeasureFld = "iMeasureFld";

        internal const string iMeasureHier = "iMeasureHier";

        internal const string imeMode = "imeMode";

        internal const string immersive = "immersive";

        /// <summary>
        /// The @ escapes the C# keyword in. The value is the two-letter text "in" without the @.
        /// </summary>
        internal const string @in = "in";

        internal const string includeHiddenRowCol = "includeHiddenRowCol";

        internal const string includeNewItemsInFilter = "includeNewItemsInFilter";

        internal const string includePrintSettings = "includePrintSettings";

        /// <summary>
        /// Specifies the indentation of the cell 
        /// </summary>
        internal const string indent = "indent";

        internal const string index = "index";

        internal const string indexed = "indexed";

        /// <summary>
        /// Specifies whether to show insert a blank row when the item changes 
        /// </summary>
        internal const string insertBlankRow = "insertBlankRow";

        internal const string insertColumns = "insertColumns";

        internal const string insertHyperlinks = "insertHyperlinks";

        /// <summary>
        /// For pivot tables (and others) specifies whether to insert page breaks
        /// </summary>
        internal const string insertPageBreak = "insertPageBreak";

        /// <summary>
        /// insertRow and insertRows are distinct attribute names that differ only by the trailing
        /// s.
        /// </summary>
        internal const string insertRow = "insertRow";

        /// <summary>
        /// This is the plural counterpart of insertRow. Swapping one for the other reads or writes
        /// a different attribute.
        /// </summary>
        internal const string insertRows = "insertRows";

        internal const string insertRowShift = "insertRowShift";

        internal const string integer = "integer";

        internal const string intermediate = "intermediate";

        internal const string interval = "interval";

        internal const string invalid = "invalid";

        internal const string item = "item";

        internal const string itemPageCount = "itemPageCount";

        internal const string itemPrintTitles = "itemPrintTitles";

        /// <summary>
        /// Specifies whether to iterate when circular references are encountered 
        /// </summary>
        internal const string iterate = "iterate";

        /// <summary>
        /// Specifies the maximum number of iterations that the calculation engine is to perform 
        /// </summary>
        internal const string iterateCount = "iterateCount";

        /// <summary>
        /// Specifies the convergence threshold for the calculation engine when another iteration is performed 
        /// </summary>
        internal const string iterateDelta = "iterateDelta";

        internal const string justifyLastLine = "justifyLastLine";

        internal const string keepAlive = "keepAlive";

        internal const string keepChangeHistory = "keepChangeHistory";

        internal const string key = "key";

        internal const string keyAttribute = "keyAttribute";

        internal const string label = "label";

        internal const string labelOnly = "labelOnly";

        internal const string lastEdited = "lastEdited";

        /// <summary>
        /// Specifies the GUID of the last revision session in which this revision was saved 
        /// </summary>
        internal const string lastGuid = "lastGuid";

        internal const string left = "left";

        internal const string leftLabels = "leftLabels";

        internal const string length = "length";

        internal const string level = "level";

        internal const string link = "link";

        internal const string listDataValidation = "listDataValidation";

        internal const string local = "local";

        internal const string localConnection = "localConnection";

        internal const string localRefresh = "localRefresh";

        internal const string localSheetId = "localSheetId";

        internal const string location = "location";

        internal const string locked = "locked";

        internal const string lockRevision = "lockRevision";

        /// <summary>
        /// Specifies whether structure (add, move, delete, hide, name) of the workbook is locked 
        /// </summary>
        internal const string lockStructure = "lockStructure";

        /// <summary>
        /// Specifies whether the window is locked - do not allow to open or close 
        /// </summary>
        internal const string lockWindows = "lockWindows";

        internal const string longFileNames = "longFileNames";

        internal const string longText = "longText";

        internal const string lowestEdited = "lowestEdited";

        internal const string m = "m";

        internal const string man = "man";

        internal const string manualBreakCount = "manualBreakCount";

        /// <summary>
        /// Index to the Map Information structure 
        /// </summary>
        internal const string mapId = "mapId";

        internal const string mappingCount = "mappingCount";

        internal const string max = "max";

        internal const string maxDate = "maxDate";

        internal const string maximized = "maximized";

        internal const string maxLength = "maxLength";

        internal const string maxRank = "maxRank";

        internal const string maxRId = "maxRId";

        internal const string maxSheetId = "maxSheetId";

        internal const string maxSubtotal = "maxSubtotal";

        /// <summary>
        /// maxVal and maxValue are separate names. A shorter spelling is not treated as a prefix
        /// match for the longer one.
        /// </summary>
        internal const string maxVal = "maxVal";

        /// <summary>
        /// This is the longer companion of maxVal. Each constant is only found where its full,
        /// exact spelling is used.
        /// </summary>
        internal const string maxValue = "maxValue";

        internal const string mdx = "mdx";

        internal const string mdxSubqueries = "mdxSubqueries";

        /// <summary>
        /// Specifies whether the hierarchy is a measure 
        /// </summary>
        internal const string measure = "measure";

        internal const string measureFilter = "measureFilter";

        internal const string measureGroup = "measureGroup";

        internal const string measures = "measures";

        internal const string memberName = "memberName";

        internal const string memberPropertyField = "memberPropertyField";

        internal const string memberValueDatatype = "memberValueDatatype";

        internal const string multipleFieldFilters = "multipleFieldFilters";

        internal const string multipleItemSelectionAllowed = "multipleItemSelectionAllowed";

        internal const string merge = "merge";

        internal const string mergeInterval = "mergeInterval";

        /// <summary>
        /// For pivot tables, specifies whether to merge the item cells
        /// </summary>
        internal const string mergeItem = "mergeItem";

        internal const string min = "min";

        internal const string minDate = "minDate";

        internal const string minimized = "minimized";

        internal const string minimumVersion = "minimumVersion";

        internal const string minLength = "minLength";

        internal const string minRefreshableVersion = "minRefreshableVersion";

        internal const string minRId = "minRId";

        internal const string minSubtotal = "minSubtotal";

        internal const string minSupportedVersion = "minSupportedVersion";

        internal const string minute = "minute";

        internal const string minValue = "minValue";

        internal const string missingCaption = "missingCaption";

        internal const string missingItemsLimit = "missingItemsLimit";

        internal const string month = "month";

        internal const string mpFld = "mpFld";

        internal const string n = "n";

        internal const string nameLen = "nameLen";

        internal const string namespaceUri = "namespaceUri";

        /// <summary>
        /// The @ escapes the C# keyword new. The value is plain "new".
        /// </summary>
        internal const string @new = "new";

        internal const string newLength = "newLength";

        internal const string newName = "newName";

        internal const string nextId = "nextId";

        internal const string nf = "nf";

        internal const string nonAutoSortDefault = "nonAutoSortDefault";

        internal const string np = "np";

        internal const string ns = "ns";

        internal const string numberStoredAsText = "numberStoredAsText";

        internal const string numFmtId = "numFmtId";

        internal const string o = "o";

        internal const string objects = "objects";

        internal const string odcFile = "odcFile";

        internal const string odxf = "odxf";

        internal const string offset = "offset";

        internal const string old = "old";

        /// <summary>
        /// Specifies the old system-assigned comment for the defined name 
        /// </summary>
        internal const string oldComment = "oldComment";

        /// <summary>
        /// Specifies the old function menu reference 
        /// </summary>
        internal const string oldCustomMenu = "oldCustomMenu";

        /// <summary>
        /// Specifies the old system-assigned description for the defined name 
        /// </summary>
        internal const string oldDescription = "oldDescription";

        /// <summary>
        /// Specifies whether this defined name is supposed to be a function 
        /// </summary>
        internal const string oldFunction = "oldFunction";

        /// <summary>
        /// Specifies the old function group id (function wizard category) 
        /// </summary>
        internal const string oldFunctionGroupId = "oldFunctionGroupId";

        /// <summary>
        /// Specifies the old system-assigned help for the defined name 
        /// </summary>
        internal const string oldHelp = "oldHelp";

        /// <summary>
        /// Specifies whether this defined name is supposed to be a hidden value 
        /// </summary>
        internal const string oldHidden = "oldHidden";

        internal const string oldLength = "oldLength";

        /// <summary>
        /// Specifies the old name for the defined name 
        /// </summary>
        internal const string oldName = "oldName";

        internal const string oldPh = "oldPh";

        internal const string oldQuotePrefix = "oldQuotePrefix";

        /// <summary>
        /// Specifies the old shortcut key 
        /// </summary>
        internal const string oldShortcutKey = "oldShortcutKey";

        /// <summary>
        /// Specifies the old status bar text 
        /// </summary>
        internal const string oldStatusBar = "oldStatusBar";

        internal const string ole = "ole";

        internal const string oleUpdate = "oleUpdate";

        internal const string oneField = "oneField";

        internal const string onlySync = "onlySync";

        internal const string onlyUseConnectionFile = "onlyUseConnectionFile";

        /// <summary>
        /// The @ escapes the C# keyword operator. It does not appear in the attribute name.
        /// </summary>
        internal const string @operator = "operator";

        internal const string optimizeMemory = "optimizeMemory";

        /// <summary>
        /// Specifies the printing orientation 
        /// </summary>
        internal const string orientation = "orientation";

        /// <summary>
        /// Specifies whether automatic outlining is enabled 
        /// </summary>
        internal const string outline = "outline";

        internal const string outlineData = "outlineData";

        internal const string outlineLevel = "outlineLevel";

        internal const string outlineLevelCol = "outlineLevelCol";

        internal const string outlineLevelRow = "outlineLevelRow";

        internal const string outlineSymbols = "outlineSymbols";

        internal const string p = "p";

        internal const string pageOrder = "pageOrder";

        internal const string pageOverThenDown = "pageOverThenDown";

        internal const string pageStyle = "pageStyle";

        internal const string pageWrap = "pageWrap";

        internal const string pane = "pane";

        internal const string paperSize = "paperSize";

        internal const string par = "par";

        internal const string parameterType = "parameterType";

        internal const string parent = "parent";

        internal const string parentSet = "parentSet";

        internal const string parsePre = "parsePre";

        internal const string password = "password";

        internal const string pasteAll = "pasteAll";

        internal const string pasteBorders = "pasteBorders";

        internal const string pasteColWidths = "pasteColWidths";

        internal const string pasteComments = "pasteComments";

        internal const string pasteDataValidation = "pasteDataValidation";

        internal const string pasteFormats = "pasteFormats";

        internal const string pasteFormulas = "pasteFormulas";

        internal const string pasteNumberFormats = "pasteNumberFormats";

        internal const string pasteValues = "pasteValues";

        internal const string patternType = "patternType";

        internal const string percent = "percent";

        internal const string personalView = "personalView";

        internal const string ph = "ph";

        internal const string pivot = "pivot";

        internal const string pivotButton = "pivotButton";

        internal const string pivotTables = "pivotTables";

        internal const string pivotTableStyle = "pivotTableStyle";

        internal const string pLen = "pLen";

        internal const string position = "position";

        internal const string post = "post";

        internal const string pPos = "pPos";

        internal const string preferPic = "preferPic";

        /// <summary>
        /// This is the lowercase, longer counterpart of PreserveFormat. The two are separate names.
        /// </summary>
        internal const string preserveFormatting = "preserveFormatting";

        internal const string preserveHistory = "preserveHistory";

        /// <summary>
        /// This is spelled out in full, unlike PreserveSortAFLayout. The two constants hold
        /// different values and stand for different attributes.
        /// </summary>
        internal const string preserveSortFilterLayout = "preserveSortFilterLayout";

        internal const string previousCol = "previousCol";

        internal const string previousRow = "previousRow";

        internal const string printArea = "printArea";

        internal const string printDrill = "printDrill";

        internal const string productSubtotal = "productSubtotal";

        internal const string progId = "progId";

        internal const string prompt = "prompt";

        internal const string promptedSolutions = "promptedSolutions";

        internal const string promptTitle = "promptTitle";

        internal const string propertyName = "propertyName";

        /// <summary>
        /// The @ escapes the C# keyword protected. The string itself has no @.
        /// </summary>
        internal const string @protected = "protected";

        internal const string published = "published";

        internal const string publishItems = "publishItems";

        internal const string pt = "pt";

        internal const string qualifier = "qualifier";

        internal const string queryFailed = "queryFailed";

        internal const string queryTableFieldId = "queryTableFieldId";

        internal const string quotePrefix = "quotePrefix";

        internal const string r = "r";

        internal const string rank = "rank";

        internal const string rankBy = "rankBy";

        internal const string readingOrder = "readingOrder";

        /// <summary>
        /// Specifies whether the file should be opened in read-only mode 
        /// </summary>
        internal const string readOnlyRecommended = "readOnlyRecommended";

        internal const string reconnectionMethod = "reconnectionMethod";

        internal const string recordCount = "recordCount";

        /// <summary>
        /// Specifies the defined name's range 
        /// </summary>
        internal const string @ref = "ref";

        internal const string ref3D = "ref3D";

        internal const string refersTo = "refersTo";

        internal const string refMode = "refMode";

        internal const string refreshAllConnections = "refreshAllConnections";

        /// <summary>
        /// Specifies the name of the user who performed the last refresh 
        /// </summary>
        internal const string refreshedBy = "refreshedBy";

        internal const string refreshedDate = "refreshedDate";

        internal const string refreshedVersion = "refreshedVersion";

        internal const string refreshError = "refreshError";

        internal const string refreshOnChange = "refreshOnChange";

        internal const string refreshOnLoad = "refreshOnLoad";

        internal const string relative = "relative";

        internal const string relativeIndent = "relativeIndent";

        internal const string removeDataOnSave = "removeDataOnSave";

        internal const string repairLoad = "repairLoad";

        /// <summary>
        /// Specifies a hashed reservation password 
        /// </summary>
        internal const string reservationPassword = "reservationPassword";

        internal const string reverse = "reverse";

        internal const string revisionId = "revisionId";

        internal const string revisionsPassword = "revisionsPassword";

        /// <summary>
        /// Specifies the tab color as an RGB value. 
        /// </summary>
        internal const string rgb = "rgb";

        /// <summary>
        /// Lowercase r with capital I. minRId and maxRId use a capital R, so none of these three
        /// values match one another.
        /// </summary>
        internal const string rId = "rId";

        internal const string right = "right";

        internal const string rightToLeft = "rightToLeft";

        internal const string rowColShift = "rowColShift";

        internal const string rowDrillCount = "rowDrillCount";

        internal const string rowGrandTotals = "rowGrandTotals";

        internal const string rowHeaderCaption = "rowHeaderCaption";

        internal const string rowNumbers = "rowNumbers";

        internal const string rowPageCount = "rowPageCount";

        internal const string rows = "rows";

        internal const string rupBuild = "rupBuild";

        internal const string s = "s";

        /// <summary>
        /// <para>Specifies whether to save the connection definition with the file or whether to save only the query results.</para>
        /// <para>Notes: True implies that the connection information resides in the connections.xml part.</para>
        /// <para>False implies that the connection information resides in the connection file specified by odcFile.</para>
        /// <para>However, the connection name, connection description, and refresh on open settings are saved locally with the worksheet.</para>
        /// </summary>
        internal const string saveData = "saveData";

        internal const string savePassword = "savePassword";

        internal const string sb = "sb";

        internal const string scale = "scale";

        internal const string scaleWithDoc = "scaleWithDoc";

        internal const string scenarios = "scenarios";

        internal const string scope = "scope";

        internal const string sd = "sd";

        internal const string second = "second";

        internal const string securityDescriptor = "securityDescriptor";

        internal const string selected = "selected";

        internal const string selectLockedCells = "selectLockedCells";

        internal const string selectUnlockedCells = "selectUnlockedCells";

        internal const string semicolon = "semicolon";

        internal const string sendLocale = "sendLocale";

        internal const string series = "series";

        internal const string serverCommand = "serverCommand";

        internal const string serverField = "serverField";

        internal const string serverFill = "serverFill";

        internal const string serverFont = "serverFont";

        internal const string serverFontColor = "serverFontColor";

        internal const string serverNumberFormat = "serverNumberFormat";

        internal const string set = "set";

        /// <summary>
        /// Definition of the calculated set 
        /// </summary>
        internal const string setDefinition = "setDefinition";

        internal const string shapeId = "shapeId";

        internal const string shared = "shared";

        internal const string sheetId = "sheetId";

        internal const string sheetPosition = "sheetPosition";

        /// <summary>
        /// Specifies the shortcut key combination for a macro 
        /// </summary>
        internal const string shortcutKey = "shortcutKey";

        internal const string show = "show";

        internal const string showAll = "showAll";

        internal const string showAsCaption = "showAsCaption";

        internal const string showAutoFilter = "showAutoFilter";

        internal const string showBorderUnselectedTables = "showBorderUnselectedTables";

        internal const string showButton = "showButton";

        /// <summary>
        /// For pivot tables and perhaps other objects, specifies whether or not to show all calculated measures
        /// </summary>
        internal const string showCalcMbrs = "showCalcMbrs";

        internal const string showCell = "showCell";

        internal const string showColHeaders = "showColHeaders";

        /// <summary>
        /// showColStripes and showColumnStripes are both kept because they are two different
        /// attribute names. Merging them into one constant would break whichever spelling was
        /// dropped.
        /// </summary>
        internal const string showColStripes = "showColStripes";

        /// <summary>
        /// This is the spelled-out counterpart of showColStripes. Each must be used where its own
        /// spelling appears.
        /// </summary>
        internal const string showColumnStripes = "showColumnStripes";

        internal const string showComments = "showComments";

        internal const string showDataAs = "showDataAs";

        internal const string showDataDropDown = "showDataDropDown";

        internal const string showDataTips = "showDataTips";

        internal const string showDrill = "showDrill";

        /// <summary>
        /// showDropDown and showDropDowns differ only by the trailing s and name separate
        /// attributes.
        /// </summary>
        internal const string showDropDown = "showDropDown";

        /// <summary>
        /// This is the plural counterpart of showDropDown. Lookups are exact, so the s matters.
        /// </summary>
        internal const string showDropDowns = "showDropDowns";

        internal const string showDropZones = "showDropZones";

        internal const string showEmptyCol = "showEmptyCol";

        internal const string showEmptyRow = "showEmptyRow";

        /// <summary>
        /// showError and showErrorMessage are distinct names. The shorter one does not match the
        /// longer one.
        /// </summary>
        internal const string showError = "showError";

        /// <summary>
        /// <para>Specifies if the error message of the data validation should be displayed in case of an error occuring on data validation. The default value is true.</para>
        /// </summary>
        internal const string showErrorMessage = "showErrorMessage";

        internal const string showFirstColumn = "showFirstColumn";

        internal const string showFormulaBar = "showFormulaBar";

        internal const string showFormulas = "showFormulas";

        internal const string showGridLines = "showGridLines";

        /// <summary>
        /// showHeader and showHeaders differ only by the trailing s and are separate attribute
        /// names.
        /// </summary>
        internal const string showHeader = "showHeader";

        /// <summary>
        /// This is the plural counterpart of showHeader. Swapping one for the other changes which
        /// attribute is handled.
        /// </summary>
        internal const string showHeaders = "showHeaders";

        internal const string showHorizontalScroll = "showHorizontalScroll";

        internal const string showInFieldList = "showInFieldList";

        internal const string showInkAnnotation = "showInkAnnotation";

        /// <summary>
        /// <para>Specifies if the input message of the data validation should be displayed in case the cell the data validation is made on is selected. The default value is true.</para>
        /// </summary>
        internal const string showInputMessage = "showInputMessage";

        internal const string showItems = "showItems";

        internal const string showLastColumn = "showLastColumn";

        internal const string showMemberPropertyTips = "showMemberPropertyTips";

        internal const string showMissing = "showMissing";

        internal const string showMultipleLabel = "showMultipleLabel";

        internal const string showObjects = "showObjects";

        internal const string showOutlineSymbols = "showOutlineSymbols";

        internal const string showPageBreaks = "showPageBreaks";

        internal const string showPivotChartFilter = "showPivotChartFilter";

        internal const string showPropAsCaption = "showPropAsCaption";

        internal const string showPropCell = "showPropCell";

        internal const string showPropTip = "showPropTip";

        internal const string showRowCol = "showRowCol";

        internal const string showRowColHeaders = "showRowColHeaders";

        internal const string showRowHeaders = "showRowHeaders";

        internal const string showRowStripes = "showRowStripes";

        /// <summary>
        /// Specifies whether the part of the user interface that allows to view window rulers is on or off 
        /// </summary>
        internal const string showRuler = "showRuler";

        internal const string showSheetTabs = "showSheetTabs";

        /// <summary>
        /// The lowercase b in Statusbar is part of the value, unlike the capital B in statusBar.
        /// Writing showStatusBar would name a different attribute.
        /// </summary>
        internal const string showStatusbar = "showStatusbar";

        internal const string showTip = "showTip";

        internal const string showValue = "showValue";

        internal const string showVerticalScroll = "showVerticalScroll";

        internal const string showWhiteSpace = "showWhiteSpace";

        internal const string showZeros = "showZeros";

        /// <summary>
        /// Specifies whether text in this cell shall show shrunk rather than continued through the adjacent empty cells 
        /// </summary>
        internal const string shrinkToFit = "shrinkToFit";

        internal const string si = "si";

        internal const string sId = "sId";

        internal const string singleSignOnId = "singleSignOnId";

        /// <summary>
        /// The position of a const field in the class has no effect on its value or use. This entry
        /// sitting outside the alphabetical run changes nothing, and its partner stringValue2 is
        /// declared separately.
        /// </summary>
        internal const string stringValue1 = "stringValue1";

        internal const string size = "size";

        internal const string solveOrder = "solveOrder";

        internal const string sort = "sort";

        internal const string sortBy = "sortBy";

        internal const string sortMethod = "sortMethod";

        internal const string sortType = "sortType";

        internal const string source = "source";

        internal const string sourceData = "sourceData";

        internal const string sourceFile = "sourceFile";

        internal const string sourceObject = "sourceObject";

        internal const string sourceRef = "sourceRef";

        internal const string sourceSheetId = "sourceSheetId";

        internal const string sourceType = "sourceType";

        internal const string space = "space";

        internal const string spans = "spans";

        internal const string splitAll = "splitAll";

        internal const string splitFirst = "splitFirst";

        internal const string sqlType = "sqlType";

        /// <summary>
        /// Specifies the set of cells represented by the data validation object 
        /// </summary>
        internal const string sqref = "sqref";

        internal const string st = "st";

        internal const string start = "start";

        internal const string startDate = "startDate";

        internal const string startNum = "startNum";

        internal const string state = "state";

        internal const string status = "status";

        /// <summary>
        /// Capital B here, whereas showStatusbar uses a lowercase b. Each spelling must stay
        /// exactly as written.
        /// </summary>
        internal const string statusBar = "statusBar";

        internal const string stdDev = "stdDev";

        internal const string stdDevPSubtotal = "stdDevPSubtotal";

        internal const string stdDevSubtotal = "stdDevSubtotal";

        internal const string stopIfTrue = "stopIfTrue";

        /// <summary>
        /// The @ escapes the C# keyword string. The value is plain "string".
        /// </summary>
        internal const string @string = "string";

        /// <summary>
        /// stringValue2 is the partner of stringValue1. The two differ only in the final digit and
        /// name separate attributes.
        /// </summary>
        internal const string stringValue2 = "stringValue2";

        internal const string style = "style";

        internal const string subtotal = "subtotal";

        internal const string subtotalCaption = "subtotalCaption";

        /// <summary>
        /// Specifies whether to include data on hidden items when calculating subtotals 
        /// </summary>
        internal const string subtotalHiddenItems = "subtotalHiddenItems";

        internal const string subtotalTop = "subtotalTop";

        /// <summary>
        /// Summary row may be below details parent 
        /// </summary>
        internal const string summaryBelow = "summaryBelow";

        /// <summary>
        /// Summary column may be right of details parent 
        /// </summary>
        internal const string summaryRight = "summaryRight";

        internal const string sumSubtotal = "sumSubtotal";

        internal const string supportAdvancedDrill = "supportAdvancedDrill";

        internal const string supportSubquery = "supportSubquery";

        internal const string syncHorizontal = "syncHorizontal";

        internal const string syncRef = "syncRef";

        internal const string syncVertical = "syncVertical";

        internal const string t = "t";

        internal const string tab = "tab";

        internal const string table = "table";

        internal const string tableBorderDxfId = "tableBorderDxfId";

        internal const string tableColumnId = "tableColumnId";

        internal const string tableType = "tableType";

        internal const string tabRatio = "tabRatio";

        internal const string tabSelected = "tabSelected";

        internal const string tag = "tag";

        internal const string targetScreenSize = "targetScreenSize";

        internal const string text = "text";

        internal const string textDates = "textDates";

        internal const string textRotation = "textRotation";

        internal const string theme = "theme";

        /// <summary>
        /// thickBot and thickBottom are both declared and hold different values. They are not
        /// abbreviations of one another for matching purposes.
        /// </summary>
        internal const string thickBot = "thickBot";

        /// <summary>
        /// This is the spelled-out counterpart of thickBot. Which one is used decides the attribute
        /// name that is read or written.
        /// </summary>
        internal const string thickBottom = "thickBottom";

        internal const string thicket = "thicket";

        internal const string thickTop = "thickTop";

        internal const string thousands = "thousands";

        internal const string time = "time";

        internal const string timePeriod = "timePeriod";

        internal const string tint = "tint";

        internal const string title = "title";

        internal const string tooltip = "tooltip";

        internal const string top = "top";

        internal const string topAutoShow = "topAutoShow";

        internal const string topLabels = "topLabels";

        internal const string topLeftCell = "topLeftCell";

        internal const string totalsRowBorderDxfId = "totalsRowBorderDxfId";

        internal const string totalsRowCellStyle = "totalsRowCellStyle";

        internal const string totalsRowCount = "totalsRowCount";

        internal const string totalsRowDxfId = "totalsRowDxfId";

        internal const string totalsRowFunction = "totalsRowFunction";

        /// <summary>
        /// Comment/text of totals row label 
        /// </summary>
        internal const string totalsRowLabel = "totalsRowLabel";

        /// <summary>
        /// Whether totals row is shown currently 
        /// </summary>
        internal const string totalsRowShown = "totalsRowShown";

        internal const string trackRevisions = "trackRevisions";

        internal const string transitionEntry = "transitionEntry";

        internal const string transitionEvaluation = "transitionEvaluation";

        internal const string trend = "trend";

        internal const string tupleCache = "tupleCache";

        internal const string twoDigitTextYear = "twoDigitTextYear";

        internal const string type = "type";

        internal const string u = "u";

        internal const string un = "un";

        internal const string unbalanced = "unbalanced";

        internal const string unbalancedGroup = "unbalancedGroup";

        internal const string unboundColumnsLeft = "unboundColumnsLeft";

        internal const string unboundColumnsRight = "unboundColumnsRight";

        internal const string undone = "undone";

        internal const string uniqueCount = "uniqueCount";

        internal const string uniqueList = "uniqueList";

        internal const string uniqueMemberProperty = "uniqueMemberProperty";

        internal const string uniqueName = "uniqueName";

        internal const string uniqueParent = "uniqueParent";

        internal const string unlockedFormula = "unlockedFormula";

        internal const string updatedVersion = "updatedVersion";

        internal const string updateLinks = "updateLinks";

        internal const string upgradeOnRefresh = "upgradeOnRefresh";

        internal const string uri = "uri";

        internal const string url = "url";

        internal const string useAutoFormatting = "useAutoFormatting";

        internal const string useFirstPageNumber = "useFirstPageNumber";

        internal const string usePrinterDefaults = "usePrinterDefaults";

        internal const string user = "user";

        internal const string userName = "userName";

        internal const string v = "v";

        internal const string vacatedStyle = "vacatedStyle";

        /// <summary>
        /// val and value are separate names. Exact matching means neither ever stands in for the
        /// other.
        /// </summary>
        internal const string val = "val";

        /// <summary>
        /// This is the longer counterpart of val. It is only matched where the full word is the
        /// attribute name.
        /// </summary>
        internal const string value = "value";

        internal const string varPSubtotal = "varPSubtotal";

        internal const string varSubtotal = "varSubtotal";

        internal const string version = "version";

        internal const string vertical = "vertical";

        internal const string verticalCentered = "verticalCentered";

        internal const string verticalDpi = "verticalDpi";

        internal const string view = "view";

        internal const string visibility = "visibility";

        internal const string visualTotals = "visualTotals";

        internal const string vm = "vm";

        internal const string vml = "vml";

        internal const string weight = "weight";

        internal const string width = "width";

        /// <summary>
        /// Specifies the height of document window as a part of the saving user's window stack 
        /// </summary>
        internal const string windowHeight = "windowHeight";

        internal const string windowProtection = "windowProtection";

        /// <summary>
        /// Specifies the width of document window as a part of the saving user's window stack 
        /// </summary>
        internal const string windowWidth = "windowWidth";

        internal const string workbookPassword = "workbookPassword";

        internal const string workbookViewId = "workbookViewId";

        internal const string wrapText = "wrapText";

        internal const string x = "x";

        internal const string xfDxf = "xfDxf";

        internal const string xfId = "xfId";

        internal const string xl2000 = "xl2000";

        internal const string xl97 = "xl97";

        internal const string xml = "xml";

        internal const string xmlBased = "xmlBased";

        internal const string xmlDataType = "xmlDataType";

        internal const string xpath = "xpath";

        internal const string xSplit = "xSplit";

        /// <summary>
        /// Specifies the left coordinate of document window as a part of the saving user's window stack 
        /// </summary>
        internal const string xWindow = "xWindow";

        internal const string year = "year";

        internal const string ySplit = "ySplit";

        /// <summary>
        /// Specifies the top coordinate of document window as a part of the saving user's window stack 
        /// </summary>
        internal const string yWindow = "yWindow";

        /// <summary>
        /// Row zero-height flag 
        /// </summary>
        internal const string zeroHeight = "zeroHeight";

        internal const string zeroValues = "zeroValues";

        /// <summary>
        /// Specifies the view's zoom 
        /// </summary>
        internal const string zoomScale = "zoomScale";

        /// <summary>
        /// Specifies the view's zoom for normal view 
        /// </summary>
        internal const string zoomScaleNormal = "zoomScaleNormal";

        /// <summary>
        /// Specifies the view's zoom for page layout view 
        /// </summary>
        internal const string zoomScalePageLayoutView = "zoomScalePageLayoutView";

        /// <summary>
        /// Specifies the view's zoom for break preview view 
        /// </summary>
        internal const string zoomScaleSheetLayoutView = "zoomScaleSheetLayoutView";

        internal const string zoomToFit = "zoomToFit";

        /// <summary>
        /// Every member of this class is const and is reached through the type name, so an instance
        /// carries no state. Constructing one gives no access that the type name does not already
        /// give.
        /// </summary>
        public SMLAttributes()
        {
        }
        #endregion //Attributes
    }
}
