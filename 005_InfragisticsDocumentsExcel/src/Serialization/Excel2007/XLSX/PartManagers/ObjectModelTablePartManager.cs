/*
 * Reads and writes the SpreadsheetML table part. Saving turns a WorksheetTable, with its columns,
 * area formats, autofilter, sort state and style options, into XML; loading builds the same
 * objects back from that XML. Saving runs top-down from SaveCore, which gets style names and dxf
 * ids from the save manager before writing the table element and then its children in order.
 * Loading is event-driven: the constructor binds element names to static handlers that fire as the
 * reader meets each element, and those handlers share state through the part manager's context
 * stack. While loading, filters and sort conditions are collected in a TableContext and are only
 * attached to columns once every child of the table element has been read.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.Filtering;
using Infragistics.Documents.Excel.Sorting;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    /// <summary>
    /// All load handlers are static and take the part manager as an argument, so state for one load
    /// lives on the context stack and in LoadedData, not in fields of this class.
    /// </summary>
    internal sealed class ObjectModelTablePartManager : TablePartManager
    {
        /// <summary>
        /// The constructor is private, so this is the only instance, and callback registration
        /// happens once, when this field is initialized.
        /// </summary>
        public static readonly ObjectModelTablePartManager Instance = new ObjectModelTablePartManager();

        /// <summary>
        /// Binds each table-part element to its load handler. Three elements (customFilters,
        /// filterColumn and table) have both an element-loaded and a children-loaded handler: the
        /// first opens a context when the start tag is read, and the second finishes it after the
        /// nested elements. iconFilter and sortCondition are registered a second time under the
        /// 2009/9 namespace, so that variant reaches the same handlers as the main-namespace
        /// elements.
        /// </summary>
        private ObjectModelTablePartManager()
        {
            RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/autoFilter", LoadAutoFilterElement, true);
            RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/calculatedColumnFormula", LoadCalculatedColumnFormulaElement, true);
            RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/colorFilter", LoadColorFilterElement, true);
            RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/customFilter", LoadCustomFilterElement, true);
            RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/customFilters", LoadCustomFiltersElement, true);
            // Runs after the nested customFilter elements and turns the conditions they collected
            // into one CustomFilter.
            RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/customFilters", LoadCustomFiltersEndElement, true);
            RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/dateGroupItem", LoadDateGroupItemElement, true);
            RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/dynamicFilter", LoadDynamicFilterElement, true);
            RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/filter", LoadFilterElement, true);
            RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/filterColumn", LoadFilterColumnElement, true);
            // Runs after the filter element inside this column, so the finished filter can be
            // handed to the TableContext.
            RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/filterColumn", LoadFilterColumnEndElement, true);
            RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/filters", LoadFiltersElement, true);
            RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/iconFilter", LoadIconFilterElement, true);
            RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/sortCondition", LoadSortConditionElement, true);
            RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/sortState", LoadSortStateElement, true);
            RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/table", LoadTableElement, true);
            // Runs after every child of table. By then the tableColumn elements have created the
            // columns that the collected filters and sort conditions need.
            RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/table", LoadTableEndElement, true);
            RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/tableColumn", LoadTableColumnElement, true);
            RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/tableColumns", LoadTableColumnsElement, true);
            RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/tableStyleInfo", LoadTableStyleInfoElement, true);
            RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/top10", LoadTop10Element, true);
            RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/totalsRowFormula", LoadTotalsRowFormulaElement, true);
            RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/iconFilter", LoadIconFilterElement, true);
            RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/sortCondition", LoadSortConditionElement, true);
        }

        /// <summary>
        /// Typed view of the base DocumentManager, giving access to SaveManager, LoadManager,
        /// Workbook and Conformance.
        /// </summary>
        public ObjectModelExcelDocumentManager ExcelDocumentManager
        {
            get
            {
                return GetExcelDocumentManager(this);
            }
        }

        /// <summary>
        /// Static so that the static load handlers, which only receive an XmlPartManagerBase, can
        /// reach the same manager. The cast throws InvalidCastException if the part manager's
        /// DocumentManager is some other kind of document manager.
        /// </summary>
        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(XmlPartManagerBase partManager)
        {
            OfficeDocumentManager omDocManager = partManager.DocumentManager;
            return (ObjectModelExcelDocumentManager)omDocManager;
        }

        #region Private Methods

        #region Save

        /// <summary>
        /// Writes one table part for a WorksheetTable passed as context; any other context writes
        /// nothing. The dxf ids are resolved first because they are attributes of the opening table
        /// element. The children follow in the order autoFilter, sortState, tableColumns,
        /// tableStyleInfo, which is the order the table schema requires, and the final
        /// WriteEndElement closes the table element. The method returns null on every path.
        /// </summary>
        protected override WorkItem SaveCore(object context)
        {
            WorksheetTable table = context as WorksheetTable;
            if (table == null)
                return null;

            WorkbookSaveManagerExcel2007 saveManager = ExcelDocumentManager.SaveManager;

            #region Create dxfs
            string tableStyleName;
            uint? tableDxfId;
            // The data area uses the overload without border values, so its border dxf id is
            // dropped and only its style name and dxf id reach the table element.
            SaveAreaFormat(saveManager, table.AreaFormats, WorksheetTableArea.DataArea, out tableStyleName, out tableDxfId);

            string headerRowStyleName;
            uint? headerRowDxfId, headerRowBorderDxfId;
            // For the header row only the bottom border goes into a separate border dxf; the rest
            // of the header formatting goes into headerRowDxfId.
            SaveAreaFormat(
                saveManager,
                table.AreaFormats,
                WorksheetTableArea.HeaderRow,
                out headerRowStyleName,
                out headerRowDxfId,
                out headerRowBorderDxfId,
                CellFormatValue.BottomBorderColorInfo,
                CellFormatValue.BottomBorderStyle);

            string wholeTableStyleName;
            uint? wholeTableDxfId, wholeTableBorderDxfId;
            // For the whole table, the four outer border sides go into wholeTableBorderDxfId. That
            // border dxf is the only whole-table value the table element carries, which matches
            // the load side, where this area gets no style name or plain dxf.
            SaveAreaFormat(
                saveManager,
                table.AreaFormats,
                WorksheetTableArea.WholeTable,
                out wholeTableStyleName,
                out wholeTableDxfId,
                out wholeTableBorderDxfId,
                CellFormatValue.LeftBorderColorInfo,
                CellFormatValue.LeftBorderStyle,
                CellFormatValue.TopBorderColorInfo,
                CellFormatValue.TopBorderStyle,
                CellFormatValue.RightBorderColorInfo,
                CellFormatValue.RightBorderStyle,
                CellFormatValue.BottomBorderColorInfo,
                CellFormatValue.BottomBorderStyle);

            string totalRowStyleName;
            uint? totalRowDxfId, totalRowBorderDxfId;
            // Mirror of the header row: the totals row splits out its top border.
            SaveAreaFormat(
                saveManager,
                table.AreaFormats,
                WorksheetTableArea.TotalsRow,
                out totalRowStyleName,
                out totalRowDxfId,
                out totalRowBorderDxfId,
                CellFormatValue.TopBorderColorInfo,
                CellFormatValue.TopBorderStyle);
            #endregion

            // Opens the table element, which stays open until the WriteEndElement at the end of
            // SaveCore. Header and totals row visibility are written as counts of 1 or 0, and the
            // region is written as an absolute A1 reference. The dxf arguments come in the order
            // header, data, totals, then their three border ids, then the three style names. The
            // final null fills the connection id slot.
            NamespaceDefinitions.SpreadsheetMLMain.WriteTableElement(
                this,
                table.Id,
                table.ItemName,
                table.Name,
                table.Comment,
                table.WholeTableRegion.ToString(CellReferenceMode.A1, false, true, true),
                ST_TableType.worksheet,
                table.IsHeaderRowVisible ? 1u : 0u,
                table.IsInsertRowVisible,
                table.WereCellsShiftedToShowInsertRow,
                table.IsTotalsRowVisible ? 1u : 0u,
                table.HasTotalsRowEverBeenVisible,
                table.Published,
                headerRowDxfId,
                tableDxfId,
                totalRowDxfId,
                headerRowBorderDxfId,
                wholeTableBorderDxfId,
                totalRowBorderDxfId,
                headerRowStyleName,
                tableStyleName,
                totalRowStyleName,
                null);

            // autoFilter is written only while the filter buttons are shown, even if some columns
            // hold filters.
            if (table.IsFilterUIVisible)
                SaveAutoFilterElement(saveManager, table);

            // sortState is left out when the sort settings hold no data.
            if (table.SortSettings.HasData)
                SaveSortStateElement(saveManager, table);

            // tableColumns is always written, even when there are no columns, in which case its
            // count is 0.
            SaveTableColumnsElement(saveManager, table);
            SaveTableStyleInfo(table);

            this.XmlWriteManager.WriteEndElement();

            return null;
        }

        /// <summary>
        /// Convenience overload for areas with no border split. It passes an empty border list and
        /// drops the border dxf id.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "By Design: This is a internal helper method and the arguments will be validated when this method is called.")]
        private static void SaveAreaFormat<T>(WorkbookSaveManagerExcel2007 saveManager, WorksheetTableAreaFormatsCollection<T> areaFormats, T area, out string styleAttributeName, out uint? dxfIdAttributeName)
            where T : struct
        {
            uint? borderDxfId;
            SaveAreaFormat(
                saveManager,
                areaFormats,
                area,
                out styleAttributeName,
                out dxfIdAttributeName,
                out borderDxfId);
        }

        /// <summary>
        /// Resolves an area's format into the values the XML attributes need: a named cell style
        /// and up to two dxf entries added to the workbook's dxf table. GetAreaFormatInfo decides
        /// how the format is split, and borderValues names the CellFormatValue border members that
        /// go into the separate border dxf. Each output starts as null and stays null when the save
        /// manager returns no style or dxf, so the matching attribute is left out. Each non-null
        /// dxf is registered through AddDxf, and the id it returns is the attribute value.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "By Design: This is an internal helper method and the argument will be validated when this method is called.")]
        private static void SaveAreaFormat<T>(WorkbookSaveManagerExcel2007 saveManager, WorksheetTableAreaFormatsCollection<T> areaFormats, T area, out string styleAttributeName, out uint? dxfIdAttributeName, out uint? borderDxfIdAttributeName, params CellFormatValue[] borderValues)
            where T : struct
        {
            styleAttributeName = null;
            dxfIdAttributeName = null;
            borderDxfIdAttributeName = null;

            WorkbookStyle style;
            WorksheetCellFormatData dxf, dxfBorders;
            saveManager.GetAreaFormatInfo(areaFormats, area, out style, out dxf, out dxfBorders, borderValues);

            if (style != null)
                styleAttributeName = style.Name;

            if (dxf != null)
                dxfIdAttributeName = saveManager.AddDxf(dxf);

            if (dxfBorders != null)
                borderDxfIdAttributeName = saveManager.AddDxf(dxfBorders);
        }

        /// <summary>
        /// Writes autoFilter over FilterRegion, then one filterColumn for each column that has a
        /// filter, keyed by the column's Index. Columns whose Filter is null are skipped, so colId
        /// values can have gaps: filters on only the first and third columns give colId 0 and 2.
        /// </summary>
        private void SaveAutoFilterElement(WorkbookSaveManagerExcel2007 saveManager, WorksheetTable table)
        {
            NamespaceDefinitions.SpreadsheetMLMain.WriteAutoFilterElement(
                this,
                table.FilterRegion.ToString(CellReferenceMode.A1, false, true, true));

            foreach (WorksheetTableColumn column in table.Columns)
            {
                Filter filter = column.Filter;
                if (filter == null)
                    continue;

                // The two flags map to the hidden-button and show-button attributes, in the order
                // ReadFilterColumnElement reads them back.
                NamespaceDefinitions.SpreadsheetMLMain.WriteFilterColumnElement(
                    this,
                    (uint)column.Index,
                    false,
                    true);

                // SaveFilter writes exactly one child element, or none, inside the open
                // filterColumn; this method then closes the filterColumn.
                SaveFilter(this, ExcelDocumentManager, saveManager, filter);

                this.XmlWriteManager.WriteEndElement();
            }

            this.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes the single element that represents a filter inside an open filterColumn; the
        /// caller writes the filterColumn end tag. The type tests run in a fixed order and the
        /// first match wins. A filter that matches none of these types writes nothing, which leaves
        /// the filterColumn element empty. The part manager is passed in rather than taken from
        /// this instance, so the output goes into whichever part the caller supplies.
        /// </summary>
        internal static void SaveFilter(XmlPartManagerBase partManager, ObjectModelExcelDocumentManager excelDocManager, WorkbookSaveManagerExcel2007 saveManager, Filter filter)
        {
            FixedValuesFilter fixedValuesFilter = filter as FixedValuesFilter;
            if (fixedValuesFilter != null)
            {
                SaveFixedValuesFilter(partManager, fixedValuesFilter);
                return;
            }
            TopOrBottomFilter topOrBottomFilter = filter as TopOrBottomFilter;
            if (topOrBottomFilter != null)
            {
                SaveTopOrBottomFilter(partManager, topOrBottomFilter);
                return;
            }
            CustomFilter customFilter = filter as CustomFilter;
            if (customFilter != null)
            {
                SaveCustomFilter(partManager, saveManager, customFilter);
                return;
            }
            DynamicValuesFilter dynamicValuesFilter = filter as DynamicValuesFilter;
            if (dynamicValuesFilter != null)
            {
                SaveDynamicValuesFilter(partManager, excelDocManager, dynamicValuesFilter);
                return;
            }
            // IColorFilter is an interface, so cell-fill and font-color filters share this branch;
            // IsCellColorFilter tells them apart in the written element.
            IColorFilter colorFilter = filter as IColorFilter;
            if (colorFilter != null)
            {
                SaveColorFilter(partManager, saveManager, colorFilter);
                return;
            }
            IconFilter iconFilter = filter as IconFilter;
            if (iconFilter != null)
            {
                SaveIconFilter(partManager, iconFilter);
                return;
            }
        }

        /// <summary>
        /// The colors are not written inline. A dxf is built from the filter and added to the dxf
        /// table, and the colorFilter element refers to it by id. On load, that id is looked up in
        /// LoadManager.Dxfs, and the cell-color flag decides between FillFilter and
        /// FontColorFilter.
        /// </summary>
        private static void SaveColorFilter(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, IColorFilter colorFilter)
        {
            WorksheetCellFormatData dxf = saveManager.CreateDxf(colorFilter);
            uint dxfId = saveManager.AddDxf(dxf);

            NamespaceDefinitions.SpreadsheetMLMain.WriteColorFilterElement(partManager, dxfId, colorFilter.IsCellColorFilter);

            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes customFilters with its and-flag set only for ConditionalOperator.And, then one or
        /// two customFilter children. Condition1 is always written; Condition2 only when it is not
        /// null.
        /// </summary>
        private static void SaveCustomFilter(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, CustomFilter customFilter)
        {
            NamespaceDefinitions.SpreadsheetMLMain.WriteCustomFiltersElement(partManager, customFilter.ConditionalOperator == ConditionalOperator.And);

            SaveCustomFilterCondition(partManager, saveManager, customFilter.Condition1);

            if (customFilter.Condition2 != null)
                SaveCustomFilterCondition(partManager, saveManager, customFilter.Condition2);

            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// GetSaveValues gives the operator and the comparison value in file form, and the value is
        /// written through ToString. On load, a value that parses as an invariant-culture double
        /// comes back as a double; anything else comes back as a string.
        /// </summary>
        private static void SaveCustomFilterCondition(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, CustomFilterCondition customFilterCondition)
        {
            ST_FilterOperator st_filterOperator;
            object value;
            customFilterCondition.GetSaveValues(saveManager, out st_filterOperator, out value);

            NamespaceDefinitions.SpreadsheetMLMain.WriteCustomFilterElement(partManager, value.ToString(), st_filterOperator);

            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Collects the numeric or date bounds for a dynamic filter and writes them in the form the
        /// document's conformance class expects. A DateRangeFilter supplies Start and End, an
        /// AverageFilter supplies Average, and any other DynamicValuesFilter writes only its type.
        /// </summary>
        private static void SaveDynamicValuesFilter(XmlPartManagerBase partManager, ObjectModelExcelDocumentManager excelDocManager, DynamicValuesFilter dynamicValuesFilter)
        {
            Workbook workbook = excelDocManager.Workbook;

            double? val = null;
            DateTime? dateTimeStart = null;
            DateTime? dateTimeEnd = null;

            // Both casts are taken up front; at most one of them is non-null for a given filter,
            // and the if chain picks the first.
            DateRangeFilter dateRangeFilter = dynamicValuesFilter as DateRangeFilter;
            AverageFilter averageFilter = dynamicValuesFilter as AverageFilter;
            if (dateRangeFilter != null)
            {
                dateTimeStart = dateRangeFilter.Start;
                dateTimeEnd = dateRangeFilter.End;
            }
            else if (averageFilter != null)
            {
                val = averageFilter.Average;
            }

            // Check the conformance before saving dynamic filter information.
            if (excelDocManager.Conformance == ST_ConformanceClass.transitional)
            {
                // Transitional documents store dates as serial numbers, so dates are converted
                // using the workbook's date system. The first value is the average when there is
                // one, otherwise the converted start date: an AverageFilter of 12.5 writes 12.5
                // with no max value, while a date range writes two serial numbers.
                NamespaceDefinitions.SpreadsheetMLMain.WriteDynamicFilterElement(
                    partManager,
                    dynamicValuesFilter.Type2007,
                    val ?? ((dateTimeStart != null) ? ExcelCalcValue.DateTimeToExcelDate(workbook, (DateTime)dateTimeStart) : (double?)null),
                    dateTimeEnd != null ? ExcelCalcValue.DateTimeToExcelDate(workbook, (DateTime)dateTimeEnd) : (double?)null);
            }
            else
            {
                // Outside transitional conformance, the DateTime values are passed through
                // unconverted, alongside the numeric value.
                NamespaceDefinitions.SpreadsheetMLMain.WriteDynamicFilterElement(
                    partManager,
                    dynamicValuesFilter.Type2007,
                    val,
                    dateTimeStart,
                    dateTimeEnd);
            }

            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes filters with its blanks and calendar-type attributes, then a filter child for
        /// each display value, then a dateGroupItem for each date group, and then closes the
        /// filters element. Each child is closed right after it is opened because none of them has
        /// content.
        /// </summary>
        private static void SaveFixedValuesFilter(XmlPartManagerBase partManager, FixedValuesFilter fixedValuesFilter)
        {
            NamespaceDefinitions.SpreadsheetMLMain.WriteFiltersElement(
                partManager,
                fixedValuesFilter.IncludeBlanks,
                XlsxUtilities.ToST_CalendarType(fixedValuesFilter.CalendarType));

            foreach (string displayValue in fixedValuesFilter.DisplayValues)
            {
                NamespaceDefinitions.SpreadsheetMLMain.WriteFilterElement(partManager, displayValue);
                partManager.XmlWriteManager.WriteEndElement();
            }

            // The year is always written, and the switch adds finer fields down to the group's
            // precision. A Day group writes year, month and day and leaves hour, minute and second
            // null, so those attributes are left out. The default label shares the Second case, so
            // an unlisted group type writes every field, while Year writes only the year.
            foreach (FixedDateGroup dateGroup in fixedValuesFilter.DateGroups)
            {
                ST_DateTimeGrouping dateTimeGrouping = dateGroup.DateTimeGrouping;
                // Every DateTime component, including the year (at most 9999), fits in a ushort,
                // so these casts cannot overflow.
                ushort year = (ushort)dateGroup.Value.Year;

                ushort? month = null;
                ushort? day = null;
                ushort? hour = null;
                ushort? minute = null;
                ushort? second = null;

                switch (dateGroup.Type)
                {
                    case FixedDateGroupType.Month:
                        month = (ushort)dateGroup.Value.Month;
                        break;
                    case FixedDateGroupType.Day:
                        month = (ushort)dateGroup.Value.Month;
                        day = (ushort)dateGroup.Value.Day;
                        break;
                    case FixedDateGroupType.Hour:
                        month = (ushort)dateGroup.Value.Month;
                        day = (ushort)dateGroup.Value.Day;
                        hour = (ushort)dateGroup.Value.Hour;
                        break;
                    case FixedDateGroupType.Minute:
                        month = (ushort)dateGroup.Value.Month;
                        day = (ushort)dateGroup.Value.Day;
                        hour = (ushort)dateGroup.Value.Hour;
                        minute = (ushort)dateGroup.Value.Minute;
                        break;
                    case FixedDateGroupType.Second:
                    default:
                        month = (ushort)dateGroup.Value.Month;
                        day = (ushort)dateGroup.Value.Day;
                        hour = (ushort)dateGroup.Value.Hour;
                        minute = (ushort)dateGroup.Value.Minute;
                        second = (ushort)dateGroup.Value.Second;
                        break;
                    case FixedDateGroupType.Year:
                        break;
                }

                NamespaceDefinitions.SpreadsheetMLMain.WriteDateGroupItemElement(
                    partManager,
                    dateTimeGrouping,
                    year,
                    month,
                    day,
                    hour,
                    minute,
                    second);

                partManager.XmlWriteManager.WriteEndElement();
            }

            partManager.XmlWriteManager.WriteEndElement();
        }

        private static void SaveIconFilter(XmlPartManagerBase partManager, IconFilter iconFilter)
        {
            // Writes the internal icon set and icon index, which LoadIconFilterElement reads back
            // into an IconFilter.
            NamespaceDefinitions.SpreadsheetMLMain.WriteIconFilterElement(partManager, iconFilter.IconSetInternal, iconFilter.IconIndexInternal);
        }

        /// <summary>
        /// Writes sortState over SortAndHeadersRegion, then one sortCondition for each entry in
        /// SortConditions, in enumeration order. The method attribute is none unless the settings
        /// report an alternate sort method. The literal false fills the slot that
        /// LoadSortStateElement reads back as columnSort.
        /// </summary>
        private void SaveSortStateElement(WorkbookSaveManagerExcel2007 saveManager, WorksheetTable table)
        {
            NamespaceDefinitions.SpreadsheetMLMain.WriteSortStateElement(
                this,
                table.SortAndHeadersRegion.ToString(CellReferenceMode.A1, false, true, true),
                false,
                table.SortSettings.CaseSensitive,
                table.SortSettings.HasAlternateSortMethod ? XlsxUtilities.ToST_SortMethod(table.SortSettings.SortMethod) : ST_SortMethod.none);

            foreach (KeyValuePair<WorksheetTableColumn, SortCondition> entry in table.SortSettings.SortConditions)
            {
                WorksheetTableColumn column = entry.Key;
                SortCondition sortCondition = entry.Value;

                // Values for conditions that are neither custom-list nor icon: no custom list, no
                // icon id, and _3Arrows passed as the icon-set argument.
                string customList = null;
                ST_IconSetType st_iconSet = ST_IconSetType._3Arrows;
                uint? iconId = null;

                CustomListSortCondition customListSortCondition = sortCondition as CustomListSortCondition;
                if (customListSortCondition != null)
                    customList = customListSortCondition.GetListString();

                IconSortCondition iconSortCondition = sortCondition as IconSortCondition;
                if (iconSortCondition != null)
                {
                    st_iconSet = iconSortCondition.IconSetInternal;
                    iconId = iconSortCondition.IconIndexInternal;
                }

                // Each condition refers to the column through its SortRegion, not its index. On
                // load, the first column of that reference is turned back into a table column.
                NamespaceDefinitions.SpreadsheetMLMain.WriteSortConditionElement(
                    this,
                    column.SortRegion.ToString(CellReferenceMode.A1, false, true, true),
                    sortCondition.SortDirection == SortDirection.Descending,
                    sortCondition.SortByValue,
                    customList,
                    saveManager.GetColumnSortConditionDxfIds(column),
                    st_iconSet,
                    iconId);
            }

            this.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes tableColumns with a count equal to Columns.Count, then one tableColumn for each
        /// column in order. Each tableColumn can be followed by calculatedColumnFormula and
        /// totalsRowFormula children before its end tag.
        /// </summary>
        private void SaveTableColumnsElement(WorkbookSaveManagerExcel2007 saveManager, WorksheetTable table)
        {
            Workbook workbook = saveManager.Workbook;

            NamespaceDefinitions.SpreadsheetMLMain.WriteTableColumnsElement(this, (uint)table.Columns.Count);

            foreach (WorksheetTableColumn column in table.Columns)
            {
                string dataAreaStyle;
                uint? dataAreaDxfId;
                SaveAreaFormat(
                    saveManager,
                    column.AreaFormats,
                    WorksheetTableColumnArea.DataArea,
                    out dataAreaStyle,
                    out dataAreaDxfId);

                // Header cell formats are saved only while the header row is hidden. With a
                // visible header row, both values stay null and their attributes are left out.
                string headerCellStyle = null;
                uint? headerCellDxfId = null;
                if (column.Table.IsHeaderRowVisible == false)
                    SaveAreaFormat(
                        saveManager,
                        column.AreaFormats,
                        WorksheetTableColumnArea.HeaderCell,
                        out headerCellStyle,
                        out headerCellDxfId);

                string totalCellStyle;
                uint? totalCellDxfId;
                SaveAreaFormat(
                    saveManager,
                    column.AreaFormats,
                    WorksheetTableColumnArea.TotalCell,
                    out totalCellStyle,
                    out totalCellDxfId);

                // The workbook works out the totals function from the column. When the result is
                // custom, the explicit totals formula is written below.
                ST_TotalsRowFunction st_totalRowFunction = workbook.GetTotalRowFunction(column);

                // Line feeds in the column name and total label are escaped as _x000a_, the Office
                // Open XML escape for that character, before they become attributes. The two nulls
                // fill the unique-name and query-table-field-id slots.
                NamespaceDefinitions.SpreadsheetMLMain.WriteTableColumnElement(
                    this,
                    column.Id,
                    null,
                    ObjectModelCommonPartHelpers.EscapeNewLine(column.Name, "_x000a_"),
                    st_totalRowFunction,
                    ObjectModelCommonPartHelpers.EscapeNewLine(column.TotalLabel, "_x000a_"),
                    null,
                    headerCellDxfId,
                    dataAreaDxfId,
                    totalCellDxfId,
                    headerCellStyle,
                    dataAreaStyle,
                    totalCellStyle);

                // The formula text comes from GetSerializableFormula. The array flag records
                // whether it is an ArrayFormula, so that loading uses ArrayFormula.TryParse for
                // it.
                if (column.ColumnFormula != null)
                {
                    NamespaceDefinitions.SpreadsheetMLMain.WriteCalculatedColumnFormulaElement(
                        this,
                        saveManager.GetSerializableFormula(column.ColumnFormula),
                        column.ColumnFormula is ArrayFormula);
                    this.XmlWriteManager.WriteEndElement();
                }
                // Only a custom totals function stores its formula. For any other function,
                // LoadTableColumnElement rebuilds the formula from the function through
                // GetTotalFormula.
                if (st_totalRowFunction == ST_TotalsRowFunction.custom)
                {
                    NamespaceDefinitions.SpreadsheetMLMain.WriteTotalsRowFormulaElement(
                        this,
                        saveManager.GetSerializableFormula(column.TotalFormula),
                        column.TotalFormula is ArrayFormula);
                    this.XmlWriteManager.WriteEndElement();
                }

                this.XmlWriteManager.WriteEndElement();
            }

            this.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes tableStyleInfo with the style name and the four display flags; loading treats any
        /// missing flag as false.
        /// </summary>
        private void SaveTableStyleInfo(WorksheetTable table)
        {
            NamespaceDefinitions.SpreadsheetMLMain.WriteTableStyleInfoElement(
                this,
                table.Style.Name,
                table.DisplayFirstColumnFormatting,
                table.DisplayLastColumnFormatting,
                table.DisplayBandedRows,
                table.DisplayBandedColumns);

            this.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// The top10 element carries the count or percent value, the top/bottom and percent flags,
        /// and ReferenceValue; LoadTop10Element reads these back in the same order.
        /// </summary>
        private static void SaveTopOrBottomFilter(XmlPartManagerBase partManager, TopOrBottomFilter topOrBottomFilter)
        {
            NamespaceDefinitions.SpreadsheetMLMain.WriteTop10Element(
                partManager,
                topOrBottomFilter.Value,
                topOrBottomFilter.IsTop,
                topOrBottomFilter.IsPercent,
                topOrBottomFilter.ReferenceValue);

            partManager.XmlWriteManager.WriteEndElement();
        }

        #endregion Save

        #region Load

        /// <summary>
        /// Load counterpart of the short SaveAreaFormat overload, for areas without a separate
        /// border dxf.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "By Design: This is an internal helper method and the argument will be validated when this method is called.")]
        private static void LoadAreaFormat<T>(ObjectModelExcelDocumentManager manager, WorksheetTableAreaFormatsCollection<T> areaFormats, T area, Func<T, CellFormatValue, bool> callback, string styleName, uint? dxfId)
            where T : struct
        {
            LoadAreaFormat(manager, areaFormats, area, callback, styleName, dxfId, null);
        }

        /// <summary>
        /// Rebuilds an area format from a style name and up to two dxf ids, then hands everything
        /// to LoadManager.SetAreaFormatInfo along with the callback that decides which values may
        /// be set. A null or empty style name leaves the style null, and a null id leaves its dxf
        /// data null. Dxf entries are passed as CloneInternal results, not as the entries held in
        /// the shared Dxfs list.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "By Design: This is a internal helper method and the argument will be validated when this method is called.")]
        private static void LoadAreaFormat<T>(ObjectModelExcelDocumentManager manager, WorksheetTableAreaFormatsCollection<T> areaFormats, T area, Func<T, CellFormatValue, bool> callback, string styleName, uint? dxfId, uint? borderDxfId, params CellFormatValue[] borderValues)
            where T : struct
        {
            Workbook workbook = manager.Workbook;

            WorkbookStyle style = null;

            if (!String.IsNullOrEmpty(styleName))
                style = workbook.Styles[styleName];

            WorksheetCellFormatData dxfData = null;
            if (dxfId != null)
                dxfData = manager.LoadManager.Dxfs[(int)dxfId.Value].CloneInternal();

            WorksheetCellFormatData dxfBorderData = null;
            if (borderDxfId != null)
                dxfBorderData = manager.LoadManager.Dxfs[(int)borderDxfId.Value].CloneInternal();

            manager.LoadManager.SetAreaFormatInfo(areaFormats, area, callback, style, dxfData, dxfBorderData, borderValues);
        }

        /// <summary>
        /// Only the presence of autoFilter matters here: it turns the filter buttons on, but only
        /// when the header row is visible. LoadTableElement first sets IsFilterUIVisible to false,
        /// so a table without autoFilter, or with a hidden header row, keeps the buttons off.
        /// </summary>
        private static void LoadAutoFilterElement(XmlPartManagerBase partManager)
        {
            string filterRegion;
            NamespaceDefinitions.SpreadsheetMLMain.ReadAutoFilterElement(partManager, out filterRegion);

            WorksheetTable table = partManager.ContextStack.Get<WorksheetTable>();
            if (table != null)
                if (table.IsHeaderRowVisible)
                    table.IsFilterUIVisible = true;
        }

        /// <summary>
        /// Sets the formula of the column that LoadTableColumnElement pushed; the handler does
        /// nothing when no column is on the context stack. OrderedExternalReferences is passed to
        /// the parser as the list of references indexed during load.
        /// </summary>
        private static void LoadCalculatedColumnFormulaElement(XmlPartManagerBase partManager)
        {
            WorksheetTableColumn column = partManager.ContextStack.Get<WorksheetTableColumn>();
            if (column == null)
                return;

            string value;
            bool array;
            NamespaceDefinitions.SpreadsheetMLMain.ReadCalculatedColumnFormulaElement(partManager, out value, out array);

            ObjectModelExcelDocumentManager excelDocManager = ObjectModelTablePartManager.GetExcelDocumentManager(partManager);
            Workbook workbook = excelDocManager.Workbook;

            column.SetColumnFormula(ParseCT_TableFormula(workbook, value, array, excelDocManager.LoadManager.OrderedExternalReferences), false);
        }

        /// <summary>
        /// Builds a FillFilter or FontColorFilter from the dxf that dxfId refers to and stores it
        /// on the current filter column context. This dxf is read straight from LoadManager.Dxfs
        /// without CloneInternal. The owner is null at this point and is set later by
        /// TableContext.OnLoaded through SetOwner.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.WorkbookLoadManagerExcel2007.GetDxf(System.UInt32,System.UInt32,System.Boolean,System.Boolean)", Justification = "This call is to fill an indexed dxf")]
        internal static void LoadColorFilterElement(XmlPartManagerBase partManager)
        {
            FilterColumnElementContext fceContext = partManager.ContextStack.Get<FilterColumnElementContext>();
            if (fceContext == null)
                return;

            uint? dxfId;
            bool fillColor;
            NamespaceDefinitions.SpreadsheetMLMain.ReadColorFilterElement(partManager, out dxfId, out fillColor);

            WorksheetCellFormatData dxf = ObjectModelTablePartManager.GetExcelDocumentManager(partManager).LoadManager.Dxfs[(int)dxfId.Value];
            if (fillColor)
                fceContext.Filter = FillFilter.CreateFillFilter(null, dxf);
            else
                fceContext.Filter = FontColorFilter.CreateFontColorFilter(null, dxf);
        }

        /// <summary>
        /// Adds one condition to the CustomFilterContext opened by the enclosing customFilters
        /// element. The value is parsed with the invariant culture and NumberStyles.Float, so "5"
        /// or "1.5E3" become doubles, while "1,5" or "abc" stay strings. When
        /// CreateCustomFilterCondition returns null, nothing is added.
        /// </summary>
        internal static void LoadCustomFilterElement(XmlPartManagerBase partManager)
        {
            CustomFilterContext cfContext = partManager.ContextStack.Get<CustomFilterContext>();
            if (cfContext == null)
                return;

            string value;
            ST_FilterOperator filterOperatorValue;
            NamespaceDefinitions.SpreadsheetMLMain.ReadCustomFilterElement(partManager, out value, out filterOperatorValue);

            object valueObject;
            double d;
            if (Double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                valueObject = d;
            else
                valueObject = value;

            CustomFilterCondition condition = CustomFilterCondition.CreateCustomFilterCondition(filterOperatorValue, valueObject);
            if (condition != null)
            {
                cfContext.AddCondition(condition);
            }
        }

        /// <summary>
        /// Opens a CustomFilterContext with And when the and attribute is true, and with Or
        /// otherwise. The nested customFilter handlers find it on the context stack.
        /// </summary>
        internal static void LoadCustomFiltersElement(XmlPartManagerBase partManager)
        {
            bool andValue;
            NamespaceDefinitions.SpreadsheetMLMain.ReadCustomFiltersElement(partManager,
                out andValue
                );

            partManager.ContextStack.Push(new CustomFilterContext(andValue ? ConditionalOperator.And : ConditionalOperator.Or));
        }

        /// <summary>
        /// Needs both contexts. The filter built from the collected conditions replaces the column
        /// context's Filter, and it is null when no condition was accepted.
        /// </summary>
        internal static void LoadCustomFiltersEndElement(XmlPartManagerBase partManager)
        {
            FilterColumnElementContext fceContext = partManager.ContextStack.Get<FilterColumnElementContext>();
            CustomFilterContext cfContext = partManager.ContextStack.Get<CustomFilterContext>();
            if (fceContext == null || cfContext == null)
                return;

            fceContext.Filter = cfContext.CreateFilter();
        }

        /// <summary>
        /// Adds a date group to the FixedValuesFilter pushed by the enclosing filters element.
        /// Nothing happens outside such an element, or when CreateFixedDateGroup returns null.
        /// </summary>
        internal static void LoadDateGroupItemElement(XmlPartManagerBase partManager)
        {
            FixedValuesFilter filter = partManager.ContextStack.Get<FixedValuesFilter>();
            if (filter == null)
                return;

            ST_DateTimeGrouping dateTimeGroupingValue;
            ushort yearValue;
            ushort? monthValue;
            ushort? dayValue;
            ushort? hourValue;
            ushort? minuteValue;
            ushort? secondValue;
            NamespaceDefinitions.SpreadsheetMLMain.ReadDateGroupItemElement(
                partManager,
                out dateTimeGroupingValue,
                out yearValue,
                out monthValue,
                out dayValue,
                out hourValue,
                out minuteValue,
                out secondValue
                );

            FixedDateGroup dateGroup = FixedDateGroup.CreateFixedDateGroup(dateTimeGroupingValue, yearValue, monthValue, dayValue, hourValue, minuteValue, secondValue);
            if (dateGroup != null)
            {
                filter.DateGroups.Add(dateGroup);
            }

        }

        /// <summary>
        /// The conformance class decides how the bounds are read. In transitional files they are
        /// serial-number doubles, which go to CreateDynamicValuesFilter together with the load
        /// manager for conversion. Otherwise the bounds are read as DateTime values. This mirrors
        /// SaveDynamicValuesFilter.
        /// </summary>
        internal static void LoadDynamicFilterElement(XmlPartManagerBase partManager)
        {
            FilterColumnElementContext fceContext = partManager.ContextStack.Get<FilterColumnElementContext>();
            if (fceContext == null)
                return;

            ObjectModelExcelDocumentManager excelDocManager = GetExcelDocumentManager(partManager);
            WorkbookLoadManagerExcel2007 loadManager = excelDocManager.LoadManager;

            ST_DynamicFilterType type_2007;
            double? val;
            double? maxVal;

            if (excelDocManager.Conformance == ST_ConformanceClass.transitional)
            {
                NamespaceDefinitions.SpreadsheetMLMain.ReadDynamicFilterElement(
                    partManager,
                    out type_2007,
                    out val,
                    out maxVal);

                fceContext.Filter = DynamicValuesFilter.CreateDynamicValuesFilter(loadManager, null, type_2007, val, maxVal);
            }
            else
            {
                DateTime? min;
                DateTime? max;

                NamespaceDefinitions.SpreadsheetMLMain.ReadDynamicFilterElement(
                    partManager,
                    out type_2007,
                    out val,
                    out min,
                    out max);

                fceContext.Filter = DynamicValuesFilter.CreateDynamicValuesFilter(null, type_2007, val, min, max);
            }
        }

        /// <summary>
        /// Each filter element adds one display value to the FixedValuesFilter of the enclosing
        /// filters element.
        /// </summary>
        internal static void LoadFilterElement(XmlPartManagerBase partManager)
        {
            FixedValuesFilter filter = partManager.ContextStack.Get<FixedValuesFilter>();
            if (filter == null)
                return;

            string valueValue;
            NamespaceDefinitions.SpreadsheetMLMain.ReadFilterElement(
                partManager,
                out valueValue
                );

            filter.DisplayValues.Add(valueValue);
        }

        /// <summary>
        /// Opens a context keyed by colId, which counts columns from the start of the table, not
        /// from the start of the sheet.
        /// </summary>
        internal static void LoadFilterColumnElement(XmlPartManagerBase partManager)
        {
            uint colIdValue;
            bool hiddenButtonFlag;
            bool showButtonFlag;
            NamespaceDefinitions.SpreadsheetMLMain.ReadFilterColumnElement(
                partManager,
                out colIdValue,
                out hiddenButtonFlag,
                out showButtonFlag
                );

            partManager.ContextStack.Push(new FilterColumnElementContext((int)colIdValue));
        }

        /// <summary>
        /// Hands the column's filter to the TableContext. A null filter, left by a filterColumn
        /// with no handled child, is dropped by AddFilter.
        /// </summary>
        internal static void LoadFilterColumnEndElement(XmlPartManagerBase partManager)
        {
            FilterColumnElementContext fceContext = partManager.ContextStack.Get<FilterColumnElementContext>();
            TableContext tableContext = partManager.ContextStack.Get<TableContext>();

            if (fceContext == null || tableContext == null)
                return;

            tableContext.AddFilter(fceContext.ColumnIndex, fceContext.Filter);
        }

        /// <summary>
        /// Creates a FixedValuesFilter with no owner, sets it as the column's filter, and pushes it
        /// so that the nested filter and dateGroupItem elements can add to it.
        /// </summary>
        internal static void LoadFiltersElement(XmlPartManagerBase partManager)
        {
            FilterColumnElementContext fceContext = partManager.ContextStack.Get<FilterColumnElementContext>();
            if (fceContext == null)
                return;

            bool includeBlanks;
            ST_CalendarType calendarType;
            NamespaceDefinitions.SpreadsheetMLMain.ReadFiltersElement(
                partManager,
                out includeBlanks,
                out calendarType
                );

            FixedValuesFilter filter = new FixedValuesFilter(null);
            filter.CalendarType = XlsxUtilities.ToCalendarType(calendarType);
            filter.IncludeBlanks = includeBlanks;
            fceContext.Filter = filter;
            partManager.ContextStack.Push(filter);
        }

        /// <summary>
        /// Creates an IconFilter from the icon set and the optional icon id; this handler serves
        /// both the main and the 2009/9 namespaces.
        /// </summary>
        internal static void LoadIconFilterElement(XmlPartManagerBase partManager)
        {
            FilterColumnElementContext fceContext = partManager.ContextStack.Get<FilterColumnElementContext>();
            if (fceContext == null)
                return;

            ST_IconSetType iconSetValue;
            uint? iconIdValue;

            NamespaceDefinitions.SpreadsheetMLMain.ReadIconFilterElement(
                partManager,
                out iconSetValue,
                out iconIdValue
                );

            fceContext.Filter = new IconFilter(null, iconSetValue, iconIdValue);
        }

        /// <summary>
        /// Builds a sort condition from a sortCondition element and queues it on the TableContext
        /// under the first column of its ref. A condition is skipped when its ref is empty, when
        /// sortBy is not one of the four handled kinds, or when a factory returns null.
        /// </summary>
        private static void LoadSortConditionElement(XmlPartManagerBase partManager)
        {
            TableContext tableContext = partManager.ContextStack.Get<TableContext>();
            if (tableContext == null)
                return;

            string refValue;
            bool descendingValue;
            ST_SortBy sortBy;
            string customListValue;
            uint? dxfIdValue;
            ST_IconSetType iconSetValue;
            uint? iconIdValue;

            NamespaceDefinitions.SpreadsheetMLMain.ReadSortConditionElement(
                partManager,
                out refValue,
                out descendingValue,
                out sortBy,
                out customListValue,
                out dxfIdValue,
                out iconSetValue,
                out iconIdValue
                );

            if (string.IsNullOrEmpty(refValue))
                return;

            ObjectModelExcelDocumentManager excelDocManager = GetExcelDocumentManager(partManager);

            int firstRow;
            short firstColumn;
            int lastRow;
            short lastColumn;
            // Only firstColumn is used afterwards. It is a sheet column, which
            // TableContext.OnLoaded turns into a table column by subtracting the table's first
            // column.
            Utilities.ParseRegionAddress(refValue, excelDocManager.Workbook.CurrentFormat, CellReferenceMode.A1, CultureInfo.InvariantCulture, null, -1, out firstRow, out firstColumn, out lastRow, out lastColumn);

            SortDirection sortDirection = descendingValue ? SortDirection.Descending : SortDirection.Ascending;

            SortCondition sortCondition;
            switch (sortBy)
            {
                case ST_SortBy.cellColor:
                    // The color conditions are built from the dxf id through the load manager and
                    // may come back null, which the check after the switch handles.
                    sortCondition = FillSortCondition.CreateFillSortCondition(excelDocManager.LoadManager, dxfIdValue, sortDirection);
                    break;
                case ST_SortBy.fontColor:
                    sortCondition = FontColorSortCondition.CreateFontColorSortCondition(excelDocManager.LoadManager, dxfIdValue, sortDirection);
                    break;
                case ST_SortBy.icon:
                    // IconSortCondition takes a boolean that is true for ascending.
                    sortCondition = new IconSortCondition(sortDirection == SortDirection.Ascending, iconSetValue, iconIdValue);
                    break;

                case ST_SortBy.value:
                    // A value sort becomes a custom-list sort when customList is present. The list
                    // is split on commas, so "Low,Medium,High" gives three items in that order.
                    if (customListValue == null)
                        sortCondition = new OrderedSortCondition(sortDirection);
                    else
                        sortCondition = new CustomListSortCondition(sortDirection, customListValue.Split(','));
                    break;
                default:
                    return;
            }

            if (sortCondition == null)
                return;

            tableContext.AddSortCondition(firstColumn, sortCondition);
        }

        /// <summary>
        /// Applies only case sensitivity and sort method; the conditions themselves come in through
        /// LoadSortConditionElement. An empty ref leaves the table's sort settings unchanged.
        /// </summary>
        private static void LoadSortStateElement(XmlPartManagerBase partManager)
        {
            WorksheetTable table = partManager.ContextStack.Get<WorksheetTable>();
            if (table == null)
                return;

            string refValue = null;
            bool columnSortValue = false, caseSensitive = false;

            ST_SortMethod sortMethod = default(ST_SortMethod);
            NamespaceDefinitions.SpreadsheetMLMain.ReadSortStateElement(
                partManager,
                out refValue,
                out columnSortValue,
                out caseSensitive,
                out sortMethod
                );

            if (String.IsNullOrEmpty(refValue))
                return;

            table.SortSettings.CaseSensitive = caseSensitive;
            table.SortSettings.SortMethod = sortMethod.ToSortMethod();
        }

        /// <summary>
        /// Creates the WorksheetTable from the table element, records it as LoadedData, applies its
        /// attributes and area formats, and pushes a TableContext and the table for the child
        /// handlers. When ref is empty or the type is not worksheet, no table is created and
        /// nothing is pushed, so child handlers that need a table have nothing from this element to
        /// work on.
        /// </summary>
        private static void LoadTableElement(XmlPartManagerBase partManager)
        {
            uint idValue;
            string nameValue, displayNameValue, commentValue, refValue;
            ST_TableType typeValue;
            uint headerRowCountValue;
            bool insertRowValue, insertRowShiftValue;
            uint totalsRowCountValue;
            bool totalsRowValue, publishedValue;
            uint? headerRowDxfIdValue, dataDxfIdValue, totalsRowDxfIdValue;
            uint? headerRowBorderDxfIdValue, tableBorderDxfIdValue, totalsRowBorderDxfIdValue;
            string headerRowCellStyleValue, dataCellStyleValue, totalsRowCellStyleValue;
            uint? connectionIdValue;

            NamespaceDefinitions.SpreadsheetMLMain.ReadTableElement(
                partManager,
                out idValue,
                out nameValue,
                out displayNameValue,
                out commentValue,
                out refValue,
                out typeValue,
                out headerRowCountValue,
                out insertRowValue,
                out insertRowShiftValue,
                out totalsRowCountValue,
                out totalsRowValue,
                out publishedValue,
                out headerRowDxfIdValue,
                out dataDxfIdValue,
                out totalsRowDxfIdValue,
                out headerRowBorderDxfIdValue,
                out tableBorderDxfIdValue,
                out totalsRowBorderDxfIdValue,
                out headerRowCellStyleValue,
                out dataCellStyleValue,
                out totalsRowCellStyleValue,
                out connectionIdValue
                );

            ObjectModelExcelDocumentManager excelDocManager = GetExcelDocumentManager(partManager);
            Workbook workbook = excelDocManager.Workbook;

            if (String.IsNullOrEmpty(refValue))
                return;

            // It was determined at the meeting that the worksheet is the only supported type Excel.
            // We will return here rather than return an error to the uset.
            if (typeValue != ST_TableType.worksheet)
                return;

            int firstRow;
            short firstColumn;
            int lastRow;
            short lastColumn;
            // The ref is parsed in A1 mode with the invariant culture, giving the table's corner
            // rows and columns for the workbook's current format.
            Utilities.ParseRegionAddress(refValue, workbook.CurrentFormat, CellReferenceMode.A1, CultureInfo.InvariantCulture, null, -1, out firstRow, out firstColumn, out lastRow, out lastColumn);

            // When the displayName attribute is empty, the name attribute stands in for it, and
            // the result is used as both the internal and the display name.
            string tableName = String.IsNullOrEmpty(displayNameValue) ? nameValue : displayNameValue;
            // When displayName is empty, name is used in its place (see the comment above).
            WorksheetTable table = new WorksheetTable(tableName, idValue, firstRow, lastRow, firstColumn, lastColumn);
            partManager.LoadedData = table;

            table.Comment = commentValue;
            // The counts are compared with 1, so a header or totals row count of 0, or any value
            // other than 1, loads as hidden. This mirrors the 1u/0u written by SaveCore.
            table.IsHeaderRowVisible = headerRowCountValue == 1;
            table.IsInsertRowVisible = insertRowValue;
            table.IsTotalsRowVisible = totalsRowCountValue == 1;
            table.HasTotalsRowEverBeenVisible = totalsRowValue;
            table.Name = tableName;
            table.ItemName = nameValue;
            table.Published = publishedValue;
            // Starts as false; LoadAutoFilterElement turns it on if an autoFilter child follows
            // and the header row is visible.
            table.IsFilterUIVisible = false;
            table.WereCellsShiftedToShowInsertRow = insertRowShiftValue;

            // These calls mirror SaveCore. The header and totals rows take separate border dxfs
            // for their bottom and top edges. The whole table receives only its border dxf,
            // covering all four sides, with no style and no plain dxf.
            LoadAreaFormat(excelDocManager, table.AreaFormats, WorksheetTableArea.DataArea, WorksheetTable.CanAreaFormatValueBeSet, dataCellStyleValue, dataDxfIdValue);
            LoadAreaFormat(excelDocManager, table.AreaFormats, WorksheetTableArea.HeaderRow, WorksheetTable.CanAreaFormatValueBeSet, headerRowCellStyleValue, headerRowDxfIdValue, headerRowBorderDxfIdValue, CellFormatValue.BottomBorderColorInfo, CellFormatValue.BottomBorderStyle);
            LoadAreaFormat(excelDocManager, table.AreaFormats, WorksheetTableArea.TotalsRow, WorksheetTable.CanAreaFormatValueBeSet, totalsRowCellStyleValue, totalsRowDxfIdValue, totalsRowBorderDxfIdValue, CellFormatValue.TopBorderColorInfo, CellFormatValue.TopBorderStyle);
            LoadAreaFormat(excelDocManager, table.AreaFormats, WorksheetTableArea.WholeTable, WorksheetTable.CanAreaFormatValueBeSet, null, null, tableBorderDxfIdValue, CellFormatValue.LeftBorderColorInfo, CellFormatValue.LeftBorderStyle, CellFormatValue.TopBorderColorInfo, CellFormatValue.TopBorderStyle, CellFormatValue.RightBorderColorInfo, CellFormatValue.RightBorderStyle, CellFormatValue.BottomBorderColorInfo, CellFormatValue.BottomBorderStyle);

            // The TableContext goes on the stack with the table so that filters and sort
            // conditions can be collected and applied at the end tag.
            partManager.ContextStack.Push(new TableContext(table));
            partManager.ContextStack.Push(table);
        }

        /// <summary>
        /// Runs after all children of the table element and applies the collected filters and sort
        /// conditions to columns that the tableColumn elements have created.
        /// </summary>
        private static void LoadTableEndElement(XmlPartManagerBase partManager)
        {
            TableContext tableContext = partManager.ContextStack.Get<TableContext>();
            if (tableContext == null)
                return;

            tableContext.OnLoaded();
        }

        /// <summary>
        /// Creates a column from tableColumn by inserting it into the table under its id, then
        /// pushes it for the formula children. Column formats use the column's own
        /// CanAreaFormatValueBeSet callback. The first totals formula comes from the totals
        /// function, and a later totalsRowFormula element replaces it.
        /// </summary>
        private static void LoadTableColumnElement(XmlPartManagerBase partManager)
        {
            WorksheetTable table = partManager.ContextStack.Get<WorksheetTable>();
            if (table == null)
                return;

            uint idValue;
            string uniqueNameValue, nameValue, totalLabelValue;
            ST_TotalsRowFunction totalsRowFunctionValue;
            uint? queryTableFieldIdValue;
            uint? headerRowDxfIdValue, dataDxfIdValue, totalsRowDxfIdValue;
            string headerRowCellStyleValue, dataCellStyleValue, totalRowCellStyleValue;

            NamespaceDefinitions.SpreadsheetMLMain.ReadTableColumnElement(
                partManager,
                out idValue,
                out uniqueNameValue,
                out nameValue,
                out totalsRowFunctionValue,
                out totalLabelValue,
                out queryTableFieldIdValue,
                out headerRowDxfIdValue,
                out dataDxfIdValue,
                out totalsRowDxfIdValue,
                out headerRowCellStyleValue,
                out dataCellStyleValue,
                out totalRowCellStyleValue
                );

            // A negative CurrentElementIndex from the read manager ends the handler before any
            // column is created or pushed.
            if (partManager.XmlReadManager.CurrentElementIndex < 0)
                return;

            ObjectModelExcelDocumentManager excelDocManager = GetExcelDocumentManager(partManager);

            WorksheetTableColumn column = table.InsertColumn(idValue);
            column.Name = nameValue;
            column.TotalLabel = totalLabelValue;
            column.TotalFormula = excelDocManager.Workbook.GetTotalFormula(column, totalsRowFunctionValue);

            LoadAreaFormat(excelDocManager, column.AreaFormats, WorksheetTableColumnArea.DataArea, WorksheetTableColumn.CanAreaFormatValueBeSet, dataCellStyleValue, dataDxfIdValue);
            LoadAreaFormat(excelDocManager, column.AreaFormats, WorksheetTableColumnArea.HeaderCell, WorksheetTableColumn.CanAreaFormatValueBeSet, headerRowCellStyleValue, headerRowDxfIdValue);
            LoadAreaFormat(excelDocManager, column.AreaFormats, WorksheetTableColumnArea.TotalCell, WorksheetTableColumn.CanAreaFormatValueBeSet, totalRowCellStyleValue, totalsRowDxfIdValue);

            partManager.ContextStack.Push(column);
        }

        /// <summary>
        /// Columns are created one at a time by LoadTableColumnElement, not from this element's
        /// count.
        /// </summary>
        private static void LoadTableColumnsElement(XmlPartManagerBase partManager)
        {
            uint? countValue;
            NamespaceDefinitions.SpreadsheetMLMain.ReadTableColumnsElement(partManager, out countValue);
        }

        private static void LoadTableStyleInfoElement(XmlPartManagerBase partManager)
        {
            WorksheetTable table = partManager.ContextStack.Get<WorksheetTable>();
            if (table == null)
                return;

            string nameValue;
            bool? showFirstColumnValue;
            bool? showLastColumnValue;
            bool? showRowStripesValue;
            bool? showColumnStripesValue;
            NamespaceDefinitions.SpreadsheetMLMain.ReadTableStyleInfoElement(
                partManager,
                out nameValue,
                out showFirstColumnValue,
                out showLastColumnValue,
                out showRowStripesValue,
                out showColumnStripesValue
                );

            // The style is resolved by name through GetTableStyle; each display flag missing from
            // the element falls back to false.
            WorksheetTableStyle styleDefinition = GetExcelDocumentManager(partManager).Workbook.GetTableStyle(nameValue);
            table.Style = styleDefinition;
            table.DisplayBandedColumns = showColumnStripesValue.GetValueOrDefault(false);
            table.DisplayBandedRows = showRowStripesValue.GetValueOrDefault(false);
            table.DisplayFirstColumnFormatting = showFirstColumnValue.GetValueOrDefault(false);
            table.DisplayLastColumnFormatting = showLastColumnValue.GetValueOrDefault(false);
        }

        /// <summary>
        /// The value is truncated to int, so a val of 10.7 loads as 10, and a missing filterVal
        /// becomes 0. GetFilterType combines the percent and top flags into one filter type.
        /// </summary>
        internal static void LoadTop10Element(XmlPartManagerBase partManager)
        {
            FilterColumnElementContext fceContext = partManager.ContextStack.Get<FilterColumnElementContext>();
            if (fceContext == null)
                return;

            double valValue;
            bool topValue;
            bool percentValue;
            double? filterValValue;
            NamespaceDefinitions.SpreadsheetMLMain.ReadTop10Element(
                partManager,
                out valValue,
                out topValue,
                out percentValue,
                out filterValValue
                );

            TopOrBottomFilterType type = TopOrBottomFilter.GetFilterType(percentValue, topValue);
            fceContext.Filter = new TopOrBottomFilter(null, type, (int)valValue, filterValValue.GetValueOrDefault());
        }

        /// <summary>
        /// Replaces the totals formula that LoadTableColumnElement derived from the totals function
        /// with the parsed text of this element.
        /// </summary>
        private static void LoadTotalsRowFormulaElement(XmlPartManagerBase partManager)
        {
            WorksheetTableColumn column = partManager.ContextStack.Get<WorksheetTableColumn>();
            if (column == null)
                return;

            string value;
            bool array;
            NamespaceDefinitions.SpreadsheetMLMain.ReadTotalsRowFormulaElement(partManager, out value, out array);

            ObjectModelExcelDocumentManager excelDocManager = ObjectModelTablePartManager.GetExcelDocumentManager(partManager);
            Workbook workbook = excelDocManager.Workbook;

            column.TotalFormula = ParseCT_TableFormula(workbook, value, array, excelDocManager.LoadManager.OrderedExternalReferences);
        }

        /// <summary>
        /// Table formula text is stored without a leading equals sign, so one is added before
        /// parsing: "SUM(A1:A3)" becomes "=SUM(A1:A3)". Array formulas go through TryParse, and its
        /// exception is rethrown on failure. Normal formulas go through Formula.Parse. Both parse
        /// in A1 mode with the invariant culture.
        /// </summary>
        private static Formula ParseCT_TableFormula(Workbook workbook, string value, bool array, List<WorkbookReferenceBase> indexedReferencesDuringLoad)
        {
            if (array)
            {
                ArrayFormula f;
                FormulaParseException e;
                if (!ArrayFormula.TryParse("=" + value, CellReferenceMode.A1, workbook.CurrentFormat, CultureInfo.InvariantCulture, out f, out e, indexedReferencesDuringLoad))
                    throw e;

                return f;
            }

            return Formula.Parse("=" + value, CellReferenceMode.A1, FormulaType.Normal, workbook.CurrentFormat, CultureInfo.InvariantCulture, indexedReferencesDuringLoad);
        }

        #endregion Load

        #endregion Private Methods

        /// <summary>
        /// Collects the conditions read from customFilter elements under one customFilters element
        /// and then builds a single CustomFilter from them.
        /// </summary>
        internal class CustomFilterContext
        {
            readonly ConditionalOperator conditionalOperator;
            CustomFilterCondition condition1;
            CustomFilterCondition condition2;

            public CustomFilterContext(ConditionalOperator conditionalOperator)
            {
                this.conditionalOperator = conditionalOperator;
            }

            /// <summary>
            /// Fills condition1 first, then condition2; a third or later condition is ignored.
            /// </summary>
            public void AddCondition(CustomFilterCondition condition)
            {
                if (condition1 == null)
                {
                    condition1 = condition;
                }
                else if (condition2 == null)
                {
                    condition2 = condition;
                }
            }

            /// <summary>
            /// Returns null when nothing was added. With a single condition, condition2 is passed
            /// as null.
            /// </summary>
            public CustomFilter CreateFilter()
            {
                if (condition1 == null && condition2 == null)
                    return null;

                return new CustomFilter(null, condition1, condition2, conditionalOperator);
            }
        }

        /// <summary>
        /// State for one filterColumn element: its colId and the filter built by the child element.
        /// A later child replaces an earlier one.
        /// </summary>
        internal class FilterColumnElementContext
        {
            readonly int columnIndex;
            Filter filter;

            public FilterColumnElementContext(int columnIndex)
            {
                this.columnIndex = columnIndex;
            }

            public int ColumnIndex
            {
                get
                {
                    return columnIndex;
                }
            }

            public Filter Filter
            {
                get
                {
                    return filter;
                }
                set
                {
                    filter = value;
                }
            }
        }

        /// <summary>
        /// Collects filters and sort conditions while the table's children are read and applies
        /// them in OnLoaded. This deferral is needed because autoFilter and sortState come before
        /// tableColumns, so the columns do not exist yet when those elements are read.
        /// </summary>
        private class TableContext
        {
            private readonly WorksheetTable _table;
            /// <summary>
            /// Keyed by table-relative column index; a second filter for the same index replaces
            /// the first.
            /// </summary>
            Dictionary<int, Filter> _columnFilters;
            /// <summary>
            /// Keyed by sheet column and kept as a list, so the sortCondition elements stay in
            /// document order and repeated columns are all kept.
            /// </summary>
            List<KeyValuePair<short, SortCondition>> _columnSortConditions;

            public TableContext(WorksheetTable table)
            {
                _table = table;
            }

            /// <summary>
            /// Null filters are ignored, and the dictionary is created on first use.
            /// </summary>
            public void AddFilter(int columnIdex, Filter filter)
            {
                if (filter == null)
                    return;

                if (_columnFilters == null)
                    _columnFilters = new Dictionary<int, Filter>();

                _columnFilters[columnIdex] = filter;
            }

            public void AddSortCondition(short columnIndex, SortCondition sortCondition)
            {
                if (_columnSortConditions == null)
                    _columnSortConditions = new List<KeyValuePair<short, SortCondition>>();

                _columnSortConditions.Add(new KeyValuePair<short, SortCondition>(columnIndex, sortCondition));
            }

            /// <summary>
            /// Each filter key is already a table index. Keys outside 0 to Count-1 are skipped, and
            /// each matched filter gets its owner set before it is assigned to the column. Sort
            /// conditions are added in document order after the filters.
            /// </summary>
            public void OnLoaded()
            {
                if (_columnFilters != null)
                {
                    foreach (KeyValuePair<int, Filter> entry in _columnFilters)
                    {
                        // entry.Key is the relative to the table column index
                        int indexWithinTable = entry.Key;
                        if (indexWithinTable >= 0 && _table.Columns.Count > indexWithinTable)
                        {
                            WorksheetTableColumn column = _table.Columns[indexWithinTable];
                            if (column != null)
                            {
                                Filter filter = entry.Value;
                                filter.SetOwner(column);
                                column.Filter = filter;
                            }
                        }
                    }
                }

                if (_columnSortConditions != null)
                {
                    foreach (KeyValuePair<short, SortCondition> entry in _columnSortConditions)
                    {
                        // Turns a sheet column into a table index. For a table that starts in
                        // column D, a condition on column F gives 2, the table's third column;
                        // out-of-range results are skipped.
                        int indexWithinTable = entry.Key - _table.WholeTableAddress.FirstColumnIndex;
                        if (indexWithinTable >= 0 && _table.Columns.Count > indexWithinTable)
                        {
                            WorksheetTableColumn column = _table.Columns[indexWithinTable];
                            _table.SortSettings.SortConditions.Add(column, entry.Value);
                        }
                    }
                }
            }
        }
    }
}
