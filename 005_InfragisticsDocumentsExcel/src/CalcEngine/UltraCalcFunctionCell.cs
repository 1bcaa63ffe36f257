/*
 * Evaluates the CELL function. It pops an optional reference and the info_type text, then takes
 * the worksheet, row and column either from that reference or from the workbook's active cell. It
 * then switches on the lower-cased info_type to build one result. Address, col and row come
 * straight from the indices, and contents, type and prefix read the cell through GetValue.
 * Protect, color, format, prefix and parentheses read the cell's resolved format, while filename
 * and width use the worksheet reference and the column width. An unknown info_type gives a Value
 * error, and every result, value or error, is wrapped in one ExcelCalcValue.
 */
using System;

using Infragistics.Documents.Excel.FormulaUtilities;

using Infragistics.Documents.Excel.Serialization;

using Infragistics.Documents.Excel.CalcEngine;

using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionCell : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
        {
            // Arguments come off the stack in reverse order, so the optional reference is on top
            // and is popped only when two arguments were given.
            ExcelCalcValue reference = null;
            if ( argumentCount == 2 )
                reference = numberStack.Pop();

            ExcelCalcValue info_type = numberStack.Pop();

            // An error passed as info_type is returned before any cell lookup is attempted.
            if (info_type.IsError)
            {
                return new ExcelCalcValue(info_type.ToErrorValue());
            }

            // Lower-casing makes the match case-insensitive, so "Address" and "ADDRESS" both reach
            // the "address" case.
            string informationType = info_type.ToString().ToLower();

            // rangeRef stays null when the active cell is used, and GetValue relies on that null
            // to look up the cell's own calc reference.
            RefBase rangeRef = null;
            WorksheetReference wsReference;
            Worksheet worksheet;
            int columnIndex, rowIndex;

            if ( reference == null )
            {
                // With no reference, the active cell is used. Update is called only when its
                // worksheet or workbook is missing, and if either is still missing afterwards the
                // result is a Value error.
                var changedInfo = numberStack.Workbook.ActiveCellChangedInfo;

                if (changedInfo.Worksheet == null || changedInfo.Worksheet.Workbook == null)
                    changedInfo.Update();

                if (changedInfo.Worksheet == null || changedInfo.Worksheet.Workbook == null)
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

                worksheet = changedInfo.Worksheet;
                columnIndex = changedInfo.ColumnIndex;
                rowIndex = changedInfo.RowIndex;

                // The worksheet reference is rebuilt from the worksheet's index in the current
                // workbook, so the address and filename cases have a reference to name.
                wsReference = numberStack.Workbook.CurrentWorkbookReference.GetWorksheetReference(worksheet.Index);
            }
            else
            {
                // Any reference that is not a RefBase cannot supply a worksheet, row and column,
                // so it is rejected with a Value error.
                rangeRef = reference.ToReference() as RefBase;
                if (rangeRef == null)
                {
                    // Data type of argument1 doesn't correspond to ref_text in Excel
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
                }

                wsReference = rangeRef.WorksheetReference;
                worksheet = rangeRef.Worksheet;
                columnIndex = rangeRef.ColumnIndex;
                rowIndex = rangeRef.RowIndex;
            }

            // The row is fetched without being created, so it is null when the row was never
            // created or there is no worksheet. GetValue treats a null row as an empty cell.
            WorksheetRow row = worksheet != null ? worksheet.Rows.GetIfCreated(rowIndex) : null;

            object resultObj;
            switch (informationType)
            {
                // The address is built relative, with no $ signs, in the worksheet's own format
                // and reference mode.
                case "address":
                    // Just return the address of the cell.
                    //
                    string address = CellAddress.GetCellReferenceString(
                        rowIndex, 
                        columnIndex, 
                        worksheet.CurrentFormat, 
                        false,  // absoluteColumn
                        false,  // absoluteRow
                        -1,  // columnIndexOfRelativeReference
                        -1,  // rowIndexOfRelativeReference
                        false, // forIntersection
                        worksheet.CellReferenceMode );

                    // Similar to the general rules of referring to a non-containing reference, we need to 
                    // include the worksheet name if the specified cell or range is on another worksheet.
                    //
                    if (numberStack.OwningCell == null || worksheet != numberStack.OwningCell.Worksheet)
                    {
                        // The worksheet name is prepended when there is no owning cell or the
                        // target is on a different worksheet.
                        string externalReference = wsReference.GetReferenceName(GetFormulaStringInfo.Default, true);

                        // as long as its not the same worksheet
                        if (externalReference.StartsWith("'") && externalReference.EndsWith("'!"))
                        {
                            // remove the begin and end quotes since we also need to 
                            // remove the ! that incidates a worksheet name
                            externalReference = externalReference.Substring(1, externalReference.Length - 3);

                            // For a quoted name the opening quote and the trailing "'!" have been
                            // removed, text before "[" is dropped, and "!" is re-added. For
                            // example, "'x\[b.xlsx]S'!" becomes "x\[b.xlsx]S", then "[b.xlsx]S!".
                            int bracketIndex = externalReference.IndexOf("[");
                            if ( bracketIndex > 0 )
                                externalReference = externalReference.Substring( bracketIndex );

                            externalReference += "!";
                        }

                        // An unquoted name skips the block above and is prepended as returned,
                        // trailing "!" included.
                        address = externalReference + address;
                    }

                    resultObj = address;
                    break;

                // Column C, with index 2, returns 3.
                case "col":
                    // Just return the column of the cell.
                    // Row and Col are 1-based so we need to add 1.
                    resultObj = columnIndex + 1; ;
                    break;

                // Contents and type call GetValue with canReturnFormula false, so a formula cell
                // yields its computed value, and a missing cell yields null.
                case "contents":
                case "type":
                    // Get the contents of the specified cell.
                    resultObj = GetValue(reference, rangeRef, wsReference, columnIndex, row, false);

                    // GetValue unwraps formatted text to a plain string, so rich text also reports
                    // "l", and numbers, booleans and errors all report "v".
                    if (informationType == "type")
                    {
                        // Return the type of the cell contents.
                        // NOTE: This is NOT the same as Excel, but reflect how we deal with empty cells currently.
                        if (resultObj == null)
                            resultObj = "b"; // Empty cell
                        else if (resultObj is string)
                            resultObj = "l"; // Text constant
                        else
                            resultObj = "v"; // Value or logical value

                    }
                    break;
                case "filename":
                    {
                        // A local workbook that has no file name gives an empty string.
                        if (!wsReference.IsExternal && string.IsNullOrEmpty(wsReference.WorkbookReference.FileName))
                        {
                            resultObj = "";
                        }
                        else
                        {
                            string referenceName = wsReference.GetReferenceName(GetFormulaStringInfo.Default, true);
                            if (referenceName != null && referenceName.Length > 0)
                            {
                                // The trailing "!" and then any surrounding quotes are removed, so
                                // "'[b.xlsx]S'!" becomes "'[b.xlsx]S'" and then "[b.xlsx]S".
                                if (referenceName[referenceName.Length - 1] == '!')
                                    referenceName = referenceName.Substring(0, referenceName.Length - 1);

                                if (referenceName.StartsWith("'") && referenceName.EndsWith("'"))
                                    referenceName = referenceName.Substring(1, referenceName.Length - 2);
                            }

                            resultObj = referenceName;
                        }
                        break;
                    }
                case "protect":
                case "color":
                case "format":
                case "prefix":
                case "parentheses":
                    {
                        // For an external reference these format-based types give NA before any
                        // cell format is read.
                        if (wsReference.IsExternal)
                        {
                            resultObj = new ExcelCalcErrorValue(ExcelCalcErrorCode.NA);
                            break;
                        }
                        // The format is resolved for the row and column, and row may be null when
                        // the row was never created.
                        WorksheetCellFormatData format = worksheet.GetCellFormatElementReadOnly(row, (short)columnIndex);

                        switch (informationType)
                        {
                            case "protect":
                                {
                                    // Only an explicit False gives 0; a Default or True lock
                                    // setting gives 1.
                                    resultObj = format.LockedResolved != ExcelDefaultableBoolean.False ? 1 : 0;
                                    break;
                                }
                            case "color":
                                {
                                    // This code is supposing (since docs don't specify) that if the last format section is not defined, 
                                    // the first format is used as a fall back for information requested using the CELL function.
                                    // The coloring can be defined by specifing text values {BLACK, BLUE, CYAN, etc.} in 
                                    // format brackets [], or as index values to the first eight entries in the worksheet color palette, such as [Color#] 
                                    // where # is a number from 1 to 8. Index values 3 and 7 use the same color as index values 10 and 14, respectively.
                                    int formatIndex = format.FormatStringIndexResolved;
                                    ValueFormatter vf = worksheet.Workbook.Formats.GetValueFormatter(formatIndex);
                                    // The section at index 1 is checked. The result is 1 when that
                                    // section exists and names a non-empty color, and 0 otherwise.
                                    IValueFormatterSectionInfo sectionInfo = vf.GetSectionInfo(1);
                                    resultObj = !(sectionInfo == null || string.IsNullOrEmpty(sectionInfo.Color)) ? 1 : 0;
                                    break;
                                }
                            case "parentheses":
                                {
                                    // The value will be 1 if the parentheses option is defined in the first (positive) format section.
                                    int formatIndex = format.FormatStringIndexResolved;
                                    ValueFormatter vf = worksheet.Workbook.Formats.GetValueFormatter(formatIndex);
                                    IValueFormatterSectionInfo sectionInfo = vf.GetSectionInfo(0);
                                    // The result is 1 only when the first section has parentheses
                                    // and no verbatim string; a missing section gives 0.
                                    resultObj = (sectionInfo != null && sectionInfo.HasParentheses && !sectionInfo.HasVerbatimString) ? 1 : 0;
                                    break;
                                }
                            case "prefix":
                                {
                                    // For label values only.
                                    resultObj = GetValue(reference, rangeRef, wsReference, columnIndex, row, true);
                                    if (resultObj is string)
                                    {
                                        // A text cell that is right-aligned gives a double quote,
                                        // a centered one gives "^", and a fill-aligned one gives a
                                        // backslash.
                                        switch (format.AlignmentResolved)
                                        {
                                            case HorizontalCellAlignment.General:
                                            case HorizontalCellAlignment.Left:
                                            case HorizontalCellAlignment.Justify:
                                            case HorizontalCellAlignment.Distributed:
                                                resultObj = "'";
                                                break;
                                            case HorizontalCellAlignment.Center:
                                            case HorizontalCellAlignment.CenterAcrossSelection:
                                                resultObj = "^";
                                                break;
                                            case HorizontalCellAlignment.Right:
                                                // Right alignment maps to the double-quote prefix.
                                                resultObj = "\"";
                                                break;
                                            case HorizontalCellAlignment.Fill:
                                                resultObj = "\\";
                                                break;
                                            // Any other alignment value yields an empty prefix.
                                            default:
                                                resultObj = string.Empty;
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        resultObj = string.Empty;
                                    }

                                    break;
                                }
                            case "format":
                            default:
                                {
                                    // The outer case admits only five keys, and four have their
                                    // own arms, so only "format" reaches here. It returns the
                                    // formatter's CELL format code.
                                    int formatIndex = format.FormatStringIndexResolved;
                                    ValueFormatter vf = worksheet.Workbook.Formats.GetValueFormatter(formatIndex);
                                    resultObj = vf.GetCellFunctionFormat();
                                    break;
                                }
                        }
                        break;
                    }
                case "row":
                    // Just return the row of the cell.
                    resultObj = rowIndex + 1; // Row and Col are 1-based so we need to add 1.
                    break;
                case "width":
                    if (wsReference.IsExternal)
                    {
                        resultObj = new ExcelCalcErrorValue(ExcelCalcErrorCode.NA);
                        break;
                    }
                    // The pixel width is converted to characters without padding and then rounded
                    // half away from zero, so 8.5 becomes 9 and 8.4 becomes 8.
                    double pixelWidth = worksheet.GetColumnWidthInPixels(columnIndex, false);
                    resultObj = MathUtilities.MidpointRoundingAwayFromZero(worksheet.ConvertPixelsToCharactersPaddingExcluded(pixelWidth));
                    break;
                default:
                    // An unrecognised info_type becomes a Value error, which is still wrapped by
                    // the final return like any other result.
                    resultObj = new ExcelCalcErrorValue(ExcelCalcErrorCode.Value);
                    break;
            }

            // resultObj may be a number, string, Formula, null or error value, and each is wrapped
            // the same way.
            return new ExcelCalcValue(resultObj);
        }

        /// <summary>
        /// Returns the cell's value, or null for an empty cell. With canReturnFormula set, a
        /// formula cell returns its Formula instead of the value. calcReference is non-null only
        /// when the caller passed a reference argument.
        /// </summary>
        private static object GetValue(
            ExcelCalcValue reference,
            RefBase calcReference,
            WorksheetReference worksheetReference,
            int columnIndex,
            WorksheetRow row,
            bool canReturnFormula)
        {
            object resultObj;
            if (row == null)
            {
                // With no row, only an external reference argument can still supply a value, taken
                // from the reference's cached Value. Everything else is empty.
                if (reference != null && worksheetReference.IsExternal)
                {
                    if (calcReference.Value != null)
                    {
                        resultObj = calcReference.Value.Value;
                    }
                    else
                    {
                        resultObj = null;
                    }
                }
                else
                {
                    resultObj = null;
                }
            }
            else
            {
                // A row can exist without this cell, and a missing cell is reported as empty.
                if (!row.DoesCellExist((short)columnIndex))
                {
                    resultObj = null;
                }
                else
                {
                    if (canReturnFormula)
                    {
                        Formula cellFormula = row.GetCellFormula(columnIndex);
                        if (cellFormula != null)
                            return cellFormula;
                    }
                    // Cell exists in backing array so we do not need to add it.
                    ExcelCalcValue resultCalcValue = null;
                    if (calcReference == null)
                    {
                        // For the active cell no calc reference was passed, so the cell's own is
                        // fetched. A dirty formula is evaluated first so that a stale value is not
                        // read.
                        calcReference = row.GetCellCalcReference((short)columnIndex);
                        if (calcReference.IsDirty && calcReference.Formula != null)
                        {
                            resultCalcValue = calcReference.Formula.Evaluate(row.Worksheet.Workbook);
                        }
                    }

                    if (resultCalcValue == null)
                    {
                        // When nothing was evaluated, the reference itself is wrapped so
                        // GetResolvedValue can read its current value.
                        resultCalcValue = new ExcelCalcValue(calcReference);
                    }

                    object temp = resultCalcValue.GetResolvedValue(false, false);
                    // Formatted text is reduced to its plain string so callers see an ordinary
                    // string.
                    if (temp is FormattedString)
                    {
                        resultObj = ((FormattedString)temp).UnformattedString;
                    }
                    else
                    {
                        resultObj = temp;
                    }
                }
            }
            return resultObj;
        }

        public override string Name
        {
            get { return "cell"; }
        }

        #region MinArgs

        /// <summary>
        /// Only info_type is required, which makes the reference optional.
        /// </summary>
        public override int MinArgs
        {
            get { return 1; }
        }

        #endregion MinArgs

        #region MaxArgs

        public override int MaxArgs
        {
            get { return 2; }
        }

        #endregion MaxArgs
    }
}
