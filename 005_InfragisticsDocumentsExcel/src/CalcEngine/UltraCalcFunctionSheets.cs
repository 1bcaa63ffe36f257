/*
 * Evaluates the sheets formula function. With no argument, it returns the number of sheets in the
 * workbook. With a reference, it returns the span of sheet indexes covered by that reference's
 * region group. Strings and booleans give #VALUE!, errors pass through unchanged, and other values
 * give #N/A.
 */
using System.Collections.Generic;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionSheets : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(
            ExcelCalcNumberStack numberStack,
            int argumentCount)
        {
            ExcelCalcValue arg = null;
            if (argumentCount == 1)
            {
                arg = numberStack.Pop();
            }

            object result;

            if (argumentCount == 0)
            {
                result = numberStack.Workbook.Sheets.Count;
            }
            else if (arg.IsReference)
            {
                // The reference must be cast to RefBase below to read its regions, so the
                // unconnected named case is handled first.
                IExcelCalcReference refer = arg.ToReference();

                // We need to return an error when we are dealing with an unconnected named reference.
                if (refer is NamedCalcReferenceUnconnected)
                {
                    result = new ExcelCalcErrorValue(ExcelCalcErrorCode.Value);
                }
                else
                {
                    IList<WorksheetRegion> regions = ((RefBase)refer).GetRegionGroup();

                    // A single region lies on one sheet, so the count is 1 without scanning.
                    if (regions.Count == 1)
                    {
                        result = 1;
                    }
                    else
                    {
                        // The bounds start at opposite extremes, so the first region sets both of
                        // them.
                        int minSheetIndex = int.MaxValue;
                        int maxSheetIndex = int.MinValue;

                        foreach (WorksheetRegion region in regions)
                        {
                            int sheetIndex = region.Worksheet.SheetIndex;

                            if (sheetIndex < minSheetIndex)
                            {
                                minSheetIndex = sheetIndex;
                            }

                            if (sheetIndex > maxSheetIndex)
                            {
                                maxSheetIndex = sheetIndex;
                            }
                        }

                        // For regions on sheets with indexes 1, 3 and 2, the result is 3 - 1 + 1 =
                        // 3. Sheets between the lowest and highest index are counted even when no
                        // region lies on them.
                        result = maxSheetIndex - minSheetIndex + 1;
                    }
                }
            }
            else if (arg.IsString || arg.IsBoolean)
            {
                result = new ExcelCalcErrorValue(ExcelCalcErrorCode.Value);
            }
            else if (arg.IsError)
            {
                result = arg.ToErrorValue();
            }
            else
            {
                result = new ExcelCalcErrorValue(ExcelCalcErrorCode.NA);
            }

            // Numbers and error values alike are wrapped in one ExcelCalcValue.
            return new ExcelCalcValue(result);
        }

        public override int MaxArgs
        {
            get { return 1; }
        }

        public override int MinArgs
        {
            get { return 0; }
        }

        public override string Name
        {
            get { return "sheets"; }
        }
    }
}
