/*
 * Static helpers for reading and writing Excel data. They turn A1 cell references into zero-based
 * row and column numbers, and parse plain ranges such as "B2:D5" and sheet-qualified named ranges
 * into XlsxBiDimRange values. They also decide from built-in number format ids or custom format
 * codes whether a cell holds a date or time, and translate a date pattern into an Excel number
 * format code. Both range parsers build on GetRowColForA1Reference and return null when the text
 * does not have the expected shape.
 */
using System;
using System.Linq;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser
{
    public class XlsxUtility
    {
        /// <summary>
        /// One to three capital letters, then a row number without a leading zero; "$A$1", "a1" and
        /// "A01" do not match.
        /// </summary>
        private static readonly CPRegex _validCellRefRegEx = new CPRegex(@"^[A-Z]{1,3}[1-9][0-9]*$");

        /// <summary>
        /// Reads the leading letters as base 26 with A as 1, then subtracts 1 from both parts to
        /// make them zero-based. Example: "AB12" gives A=1, then 1*26+2=28, so column 27, and row
        /// 12-1=11. The first character is always taken as a letter, and a row part of 0 yields row
        /// -1.
        /// </summary>
        public static void GetRowColForA1Reference(String reference, XlsxCellCoordinate outCellRef)
        {
            int row;
            int column = 0;
            int index = 0;
            var c = reference.CharAt(0);
            do
            {
                column *= 26;
                column += c - 64;
                index++;
                // A reference made only of letters stops here and leaves an empty row part.
                if (index >= reference.Length)
                {
                    break;
                }
                c = reference.CharAt(index);
            } while (c >= 'A' && c <= 'Z');
            column--;
            row = reference.SubstringToIndex(index, reference.Length).ConvertToInt(0) - 1;
            outCellRef.Row = row;
            outCellRef.Column = column;
        }

        /// <summary>
        /// Built-in format ids 14-22, 27, 30, 36, 50 and 57 count as dates.
        /// </summary>
        public static Boolean IsStandardDateFormatCellStyle(int numFmtId)
        {
            return numFmtId >= 14 && numFmtId <= 22 || numFmtId == 27 || numFmtId == 30 || numFmtId == 36 || numFmtId == 50 || numFmtId == 57;
        }

        /// <summary>
        /// Ids 18-22 and 45-47 count as date-time; 18-22 also pass the date check above.
        /// </summary>
        public static Boolean IsStandardDateTimeFormatCellStyle(int numFmtId)
        {
            return numFmtId >= 18 && numFmtId <= 22 || numFmtId >= 45 && numFmtId <= 47; 
        }

        public static Boolean IsTimeFormatWithDate(int numFmtId) {
            return numFmtId == 22;
        }

        /// <summary>
        /// Removes backslash-escaped characters, bracketed sections and double-quoted literals,
        /// then looks for lowercase y, m, d or h. Example: "dd/mm" is a date, while [Red]0.00, or a
        /// format whose only d sits in a quoted literal, is not. The check is case-sensitive, so
        /// uppercase letters do not count.
        /// </summary>
        public static Boolean IsCustomDateFormatCellStyle(String formatCode)
        {
            if (formatCode != null)
            {
                formatCode = formatCode.RegexReplace(@"\\.", "");
                formatCode = formatCode.RegexReplace(@"\[.+?\]", "");
                formatCode = formatCode.RegexReplace(@"\"".+?\""", "");
                return (NativeStringUtility.Contains(formatCode, "y") || NativeStringUtility.Contains(formatCode, "m") || NativeStringUtility.Contains(formatCode, "d") || NativeStringUtility.Contains(formatCode, "h"));
            }
            return false;
        }

        /// <summary>
        /// Needs exactly two parts, both matching the cell reference pattern, or it returns null.
        /// Example: "B2:D5" gives row 1, column 1 to row 4, column 3, while "A1" or "$B$2:$D$5"
        /// give null.
        /// </summary>
        public static XlsxBiDimRange ParseExcelRange(String range)
        {
            var ranges = NativeStringUtility.Split(range, ":");
            if (ranges.Length == 2)
            {
                String firstCell = ranges[0];
                String secondCell = ranges[1];
                if (!XlsxUtility.IsValidCellReference(firstCell) || !XlsxUtility.IsValidCellReference(secondCell))
                {
                    return null;
                }

                var cellCoord = new XlsxCellCoordinate();
                XlsxUtility.GetRowColForA1Reference(firstCell, cellCoord);
                var firstCellRow = cellCoord.Row;
                var firstCellCol = cellCoord.Column;

                XlsxUtility.GetRowColForA1Reference(secondCell, cellCoord);
                var lastCellRow = cellCoord.Row;
                var lastCellCol = cellCoord.Column;
                return XlsxBiDimRange.CreateWithTwoCoordinates(firstCellRow, firstCellCol, lastCellRow, lastCellCol);
            }
            return null;
        }
        private static Boolean IsValidCellReference(String cellRef)
        {
            // The pattern is anchored, so one match means the whole string is a reference.
            return _validCellRefRegEx.Matches(cellRef).Count == 1;
        }

        /// <summary>
        /// Splits on "!" into sheet and range, drops a quote pair around the sheet name and the $
        /// signs, and converts both corners. Example: "'My Sheet'!$A$2:$B$21" gives sheet My Sheet
        /// from row 1, column 0 to row 20, column 1. Anything other than one "!" and one ":" gives
        /// null.
        /// </summary>
        public static XlsxAdjacentCellRange ParseNamedRangeExpression(String expression)
        {
            // try Sheet1!$A$2:$B$21
            var sheetNameParts = NativeStringUtility.Split(expression, "!");
            if (sheetNameParts.Length == 2)
            {
                var sheetName = sheetNameParts[0];
                if (NativeStringUtility.StartsWith(sheetName, "'"))
                {
                    sheetName = sheetName.SubstringToIndex(1, sheetName.Length - 1);
                }

                // get range bounds
                var rangeParts = NativeStringUtility.Split(sheetNameParts[1], ":");
                if (rangeParts.Length == 2)
                {
                    // remove $
                    var firstCell = NativeStringUtility.Replace(rangeParts[0], "$", "");
                    var secondCell = NativeStringUtility.Replace(rangeParts[1], "$", "");

                    var cellCoord = new XlsxCellCoordinate();
                    XlsxUtility.GetRowColForA1Reference(firstCell, cellCoord);
                    var firstCellRow = cellCoord.Row;
                    var firstCellCol = cellCoord.Column;

                    XlsxUtility.GetRowColForA1Reference(secondCell, cellCoord);
                    var lastCellRow = cellCoord.Row;
                    var lastCellCol = cellCoord.Column;

                    // A negative coordinate, such as one from row 0, rejects the range.
                    if (firstCellRow < 0 || firstCellCol < 0 || lastCellRow < 0 || lastCellCol < 0)
                    {
                        return null;
                    }
                    var r = XlsxBiDimRange.CreateWithTwoCoordinates(firstCellRow, firstCellCol, lastCellRow, lastCellCol);
                    return new XlsxAdjacentCellRange(sheetName, r);
                }
            }

            return null;
        }

        /// <summary>
        /// Every id accepted by IsStandardDateFormatCellStyle is also in this set, while ids such
        /// as 5-8 and 41-43 are not.
        /// </summary>
        public static Boolean IsStandardFormatCellStyle(int numFmtId)
        {
            return (numFmtId >= 0 && numFmtId <= 4) || // General, 0, 0.00#,#,##0 #,##0.00
            (numFmtId >= 9 && numFmtId <= 22) || // stardard date formats 
            numFmtId == 27 || numFmtId == 30 || // jap date formats
            (numFmtId >= 36 && numFmtId <= 40) || // j2005 date formats
            (numFmtId >= 44 && numFmtId <= 50) || // (_ * #,##0.00...)
            numFmtId == 57 || // zh-cn
            (numFmtId >= 59 && numFmtId <= 62) || // zh-tw
            (numFmtId >= 67 && numFmtId <= 70); // time formats
        }
        /// <summary>
        /// Walks the pattern once. Text in single or double quotes is copied into a double-quoted
        /// Excel literal. Outside quotes, each run of one letter is collapsed and mapped with caps:
        /// d to at most dddd, m to mmmmm, y to yyyy, and h or s to two letters, in either case.
        /// Exactly two t give AM/PM, QQ gives the literal "Q" plus quarter, WW gives "H" plus
        /// semester, and other counts of t, Q or W give nothing. Example: "yyyy-MM-dd HH:mm"
        /// becomes "yyyy-mm-dd hh:mm".
        /// </summary>
        public static String TranslateDateFormatToExcel(String format, int quarter, int semester)
        {
            String translation = String.Empty;
            int formatLength = format.Length;

            Boolean withinLiteral = false;
            char literalCharacter = '\0';

            for (int i = 0; i < formatLength; i++)
            {
                char character = format[i];

                // Known formats:
                // "MM/dd hh:mm:ss"
                // "‘M’ MMM dd HH:mm ‘\’yy"

                // General syntax of these literals:
                // https://docs.microsoft.com/en-us/windows/desktop/api/ole2/ns-ole2-fmtiddatetimeproperties
                // https://download.microsoft.com/download/4/5/a/45a7e43d-7dd3-41d6-8e19-d904e72b53f6/excel_open_x_ml_number_formats.pdf

                if (character == '\'' || character == '"')
                {
                    if (withinLiteral)
                    {
                        // Exiting.
                        if (character == literalCharacter)
                        {
                            withinLiteral = false;
                            literalCharacter = '\0';
                            translation = translation + "\"";
                        }
                        else
                        {
                            // Inside a literal, the other quote character is written as a single
                            // quote, so 'a"b' becomes "a'b".
                            translation = translation + "'";
                        }
                    }
                    else
                    {
                        // Entering a literal.
                        if (!withinLiteral)
                        {
                            withinLiteral = true;
                            literalCharacter = character;
                        }
                        translation = translation + "\"";
                    }
                }
                else
                {
                    if (withinLiteral)
                    {
                        translation = translation + character;
                    }
                    else
                    {
                        // Go ahead until we can't find the same character...
                        int searchLength = 1;
                        // Consumes the whole run, leaving i on its last character, which is where
                        // IsValidFormatSequence starts looking outward.
                        while (i + 1 < formatLength && format[i + 1] == character)
                        {
                            searchLength++;
                            i++;
                        }
                        // A run touching a character that is neither a token nor a delimiter is
                        // dropped entirely, so "dx" yields nothing.
                        if (IsValidFormatSequence(character, format, i))
                        {
                            switch (character)
                            {
                                case 'D':
                                case 'd':
                                    translation = translation + (searchLength > 4 ? "dddd" : CPStringUtility.Repeat("d", Math.Min(searchLength, 4)));
                                    break;

                                case 'M':
                                case 'm':
                                    translation = translation + (searchLength > 5 ? "mmmmm" : CPStringUtility.Repeat("m", Math.Min(searchLength, 5)));
                                    break;

                                case 'Y':
                                case 'y':
                                    translation = translation + (searchLength > 4 ? "yyyy" : CPStringUtility.Repeat("y", Math.Min(searchLength, 4)));
                                    break;

                                case 'H':
                                case 'h':
                                    translation = translation + (searchLength > 2 ? "hh" : CPStringUtility.Repeat("h", Math.Min(searchLength, 2)));
                                    break;

                                case 'S':
                                case 's':
                                    translation = translation + (searchLength > 2 ? "ss" : CPStringUtility.Repeat("s", Math.Min(searchLength, 2)));
                                    break;

                                case 'T':
                                case 't':
                                    translation = translation + (searchLength == 2 ? "AM/PM" : "");
                                    break;

                                case 'Q':
                                    translation = translation + (searchLength == 2 ? ("\"Q" + quarter.ToString() + "\"") : "");
                                    break;

                                case 'W':
                                    translation = translation + (searchLength == 2 ? ("\"H" + semester.ToString() + "\"") : "");
                                    break;

                                default:
                                    // Delimiters and other accepted characters are written once
                                    // however long the run, so "--" becomes "-".
                                    translation = translation + CPStringUtility.Repeat(character.CharToString(), Math.Min(searchLength, 1));
                                    break;
                            }
                        }
                    }
                    continue;
                }
            }

            return translation;
        }

        // Check all characters before and after our format sequence can be considered as format delimiters
        private static Boolean IsValidFormatSequence(char character, String format, int index)
        {
            // Delimiters are always valid. For a token letter, the check scans forward from
            // index+1 and backward from index-1 until a delimiter, and any non-token character on
            // the way makes it false. Example: in "dd/MMyy" the run MM is valid because only
            // tokens lie between it and the '/' before and the end after, while in "ddx" the dd
            // run is not.
            String delimiters = ",:/-. \" '";

            if (delimiters.IndexOf(character) >= 0)
            {
                return true;
            }

            String tokens = "dDmMyYhHsStTQW";
            Boolean hasDelimiters = tokens.IndexOf(character) >= 0;
            if (hasDelimiters)
            {
                if (index + 1 < format.Length)
                {
                    int myIndex = index + 1;
                    while ((myIndex < format.Length) && (delimiters.IndexOf(format[myIndex]) < 0) && hasDelimiters)
                    {
                        hasDelimiters = tokens.IndexOf(format[myIndex]) >= 0 || delimiters.IndexOf(format[myIndex]) >= 0;
                        myIndex++;
                    }
                }

                if (index > 0)
                {
                    int myIndex = index - 1;
                    while ((myIndex >= 0) && (delimiters.IndexOf(format[myIndex]) < 0) && hasDelimiters)
                    {
                        hasDelimiters = tokens.IndexOf(format[myIndex]) >= 0 || delimiters.IndexOf(format[myIndex]) >= 0;
                        myIndex--;
                    }
                }
            }

            return hasDelimiters;
        }
    }
}
