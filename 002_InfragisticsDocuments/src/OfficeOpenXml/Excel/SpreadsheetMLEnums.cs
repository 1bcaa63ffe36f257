// SpreadsheetML simple types. Member names are the schema's literals (values are read and written
// by name); a leading underscore stands for a literal that is a C# keyword or starts with a digit.
namespace Infragistics.Documents.OfficeOpenXml.Excel
{
    /// <summary>
    /// Members take the values 0, 1, 2 and so on in the order listed, so default(ST_BorderStyle) is
    /// none. Inserting or reordering members shifts every later value, while the written text,
    /// taken from the name, stays the same. _double reads and writes as "double".
    /// </summary>
    internal enum ST_BorderStyle { none, thin, medium, dashed, dotted, thick, _double, hair, mediumDashed, dashDot, mediumDashDot, dashDotDot, mediumDashDotDot, slantDashDot }

    internal enum ST_CF { PictOld, Pict, Bitmap, PictPrint, PictScreen }

    /// <summary>
    /// An ST_CalcMode field that is never assigned holds manual, the first member, not auto.
    /// </summary>
    internal enum ST_CalcMode { manual, auto, autoNoTable }

    internal enum ST_CalendarType { none, gregorian, gregorianUs, japan, taiwan, korea, hijri, thai, hebrew, gregorianMeFrench, gregorianArabic, gregorianXlitEnglish, gregorianXlitFrench, saka }

    internal enum ST_CellComments { none, asDisplayed, atEnd }

    internal enum ST_CellFormulaType { normal, array, dataTable, shared }

    /// <summary>
    /// default(ST_CellType) is b, the first member. A caller that wants n on unreadable input
    /// passes it as the fallback, as RuleTests does.
    /// </summary>
    internal enum ST_CellType { b, n, e, s, str, inlineStr, d }

    internal enum ST_CfType { expression, cellIs, colorScale, dataBar, iconSet, top10, uniqueValues, duplicateValues, containsText, notContainsText, beginsWith, endsWith, containsBlanks, notContainsBlanks, containsErrors, notContainsErrors, timePeriod, aboveAverage }

    internal enum ST_CfvoType { num, percent, max, min, formula, percentile, autoMin, autoMax }

    internal enum ST_Comments { commNone, commIndicator, commIndAndComment }

    internal enum ST_ConditionalFormattingOperator { lessThan, lessThanOrEqual, equal, notEqual, greaterThanOrEqual, greaterThan, between, notBetween, containsText, notContains, beginsWith, endsWith }

    internal enum ST_DataBarAxisPosition { automatic, middle, none }

    internal enum ST_DataBarDirection { context, leftToRight, rightToLeft }

    internal enum ST_DataValidationErrorStyle { stop, warning, information }

    internal enum ST_DataValidationImeMode { noControl, off, on, disabled, hiragana, fullKatakana, halfKatakana, fullAlpha, halfAlpha, fullHangul, halfHangul }

    internal enum ST_DataValidationOperator { between, notBetween, equal, notEqual, lessThan, lessThanOrEqual, greaterThan, greaterThanOrEqual }

    /// <summary>
    /// _decimal is the literal "decimal"; default(ST_DataValidationType) is none.
    /// </summary>
    internal enum ST_DataValidationType { none, whole, _decimal, list, date, time, textLength, custom }

    internal enum ST_DateTimeGrouping { year, month, day, hour, minute, second }

    /// <summary>
    /// _null stands for the literal "null" and is the default. Q1 to Q4 and M1 to M12 are literals
    /// that are already identifiers, so they carry no underscore.
    /// </summary>
    internal enum ST_DynamicFilterType { _null, aboveAverage, belowAverage, tomorrow, today, yesterday, nextWeek, thisWeek, lastWeek, nextMonth, thisMonth, lastMonth, nextQuarter, thisQuarter, lastQuarter, nextYear, thisYear, lastYear, yearToDate, Q1, Q2, Q3, Q4, M1, M2, M3, M4, M5, M6, M7, M8, M9, M10, M11, M12 }

    internal enum ST_EditAs { twoCell, oneCell, absolute }

    /// <summary>
    /// The order here differs from ST_ConditionalFormattingOperator and ST_DataValidationOperator,
    /// so values of these types cannot be converted into one another by number. The default is
    /// equal.
    /// </summary>
    internal enum ST_FilterOperator { equal, lessThan, lessThanOrEqual, notEqual, greaterThanOrEqual, greaterThan, none }

    internal enum ST_FontScheme { none, major, minor }

    internal enum ST_GradientType { linear, path }

    internal enum ST_HorizontalAlignment { general, left, center, right, fill, justify, centerContinuous, distributed }

    /// <summary>
    /// Each literal that begins with a digit has the leading underscore, so _3Arrows is written as
    /// "3Arrows"; NoIcons needs none. The 21 members run from 0 to 20, with NoIcons last at 20.
    /// </summary>
    internal enum ST_IconSetType { _3Arrows, _3ArrowsGray, _3Flags, _3TrafficLights1, _3TrafficLights2, _3Signs, _3Symbols, _3Symbols2, _4Arrows, _4ArrowsGray, _4RedToBlack, _4Rating, _4TrafficLights, _5Arrows, _5ArrowsGray, _5Rating, _5Quarters, _3Stars, _3Triangles, _5Boxes, NoIcons }

    internal enum ST_ObjectType { Button, Checkbox, Dialog, Drop, Edit, GBox, Label, LineA, List, Movie, Note, Pict, Radio, RectA, Scroll, Spin, Shape, Group, Rect }

    internal enum ST_Objects { all, placeholders, none }

    /// <summary>
    /// _default stands for the literal "default" and is value 0.
    /// </summary>
    internal enum ST_Orientation { _default, portrait, landscape, maxMin, minMax }

    internal enum ST_PageOrder { downThenOver, overThenDown }

    /// <summary>
    /// default(ST_Pane) is bottomRight, and default(ST_PaneState) is split, since each type
    /// defaults to its first member.
    /// </summary>
    internal enum ST_Pane { bottomRight, topRight, bottomLeft, topLeft }

    internal enum ST_PaneState { split, frozen, frozenSplit }

    /// <summary>
    /// none is 0 and solid is 1; gray125 and gray0625 are plain literals.
    /// </summary>
    internal enum ST_PatternType { none, solid, mediumGray, darkGray, lightGray, darkHorizontal, darkVertical, darkDown, darkUp, darkGrid, darkTrellis, lightHorizontal, lightVertical, lightDown, lightUp, lightGrid, lightTrellis, gray125, gray0625 }

    internal enum ST_PrintError { displayed, blank, dash, NA }

    internal enum ST_RefMode { A1, R1C1 }

    /// <summary>
    /// ST_SheetState and ST_Visibility list the same literals in the same order, but they are
    /// distinct types, so a value of one needs a cast to become the other.
    /// </summary>
    internal enum ST_SheetState { visible, hidden, veryHidden }

    internal enum ST_SheetViewType { normal, pageBreakPreview, pageLayout }

    internal enum ST_SortBy { value, cellColor, fontColor, icon }

    internal enum ST_SortMethod { stroke, pinYin, none }

    // The numeric values follow WorksheetTableStyleArea, which is converted to this type by value.
    internal enum ST_TableStyleType : byte { wholeTable, headerRow, totalRow, firstColumn, lastColumn, firstRowStripe, secondRowStripe, firstColumnStripe, secondColumnStripe, firstHeaderCell, lastHeaderCell, firstTotalCell, lastTotalCell, firstSubtotalColumn, secondSubtotalColumn, thirdSubtotalColumn, firstSubtotalRow, secondSubtotalRow, thirdSubtotalRow, blankRow, firstColumnSubheading, secondColumnSubheading, thirdColumnSubheading, firstRowSubheading, secondRowSubheading, thirdRowSubheading, pageFieldLabels, pageFieldValues }

    internal enum ST_TableType { worksheet, xml, queryTable }

    internal enum ST_TimePeriod { today, yesterday, tomorrow, last7Days, thisMonth, lastMonth, nextMonth, thisWeek, lastWeek, nextWeek }

    /// <summary>
    /// none is the default; custom is last, at 9.
    /// </summary>
    internal enum ST_TotalsRowFunction { none, sum, min, max, average, count, countNums, stdDev, var, custom }

    /// <summary>
    /// The default is _single, not none, which is last; _double reads and writes as "double".
    /// </summary>
    internal enum ST_UnderlineValues { _single, _double, singleAccounting, doubleAccounting, none }

    internal enum ST_UpdateLinks { userSet, never, always }

    internal enum ST_VerticalAlignment { top, center, bottom, justify, distributed }

    internal enum ST_Visibility { visible, hidden, veryHidden }
}
