using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// A cell position: X is the column index and Y the row index of the raw data.
    /// </summary>
    public class FindTablesPair
    {
        public int X { get; private set; }
        public int Y { get; private set; }

        public FindTablesPair(int x, int y)
        {
            X = x;
            Y = y;
        }
    }

    /// <summary>
    /// A rectangle of cells: the top-left position and the length along X (columns) and Y
    /// (rows). Width is the number of columns and height the number of rows.
    /// </summary>
    public class FindTablesCellsRange
    {
        public FindTablesPair TopLeft { get; private set; }
        public int LengthX { get; private set; }
        public int LengthY { get; private set; }

        public FindTablesCellsRange(int x, int y, int lengthX, int lengthY)
        {
            TopLeft = new FindTablesPair(x, y);
            LengthX = lengthX;
            LengthY = lengthY;
        }

        /// <summary>
        /// The last cell inside the range (equal to TopLeft for a single cell).
        /// </summary>
        public FindTablesPair BottomRight
        {
            get { return new FindTablesPair(TopLeft.X + Math.Max(LengthX, 1) - 1, TopLeft.Y + Math.Max(LengthY, 1) - 1); }
        }

        public int GetWidth() { return LengthX; }

        public int GetHeight() { return LengthY; }

        public int GetSize() { return LengthX * LengthY; }

        public int GetDistanceFromOrigin() { return TopLeft.X + TopLeft.Y; }
    }

    /// <summary>
    /// Finds the tables in a sheet of raw data: blocks of non-empty cells that touch each other
    /// (diagonals included), each taken as its bounding rectangle.
    /// </summary>
    public class FindTablesTool
    {
        /// <summary>
        /// Every block of the sheet, ordered by their top-left cell (top row first).
        /// </summary>
        public static List<object> GetDataRangesInSheet(IRawData data)
        {
            var result = new List<object>();
            foreach (var range in FindRanges(data, new FindTablesCellsRange(0, 0, data.GetColumnCount(), data.GetRowCount())))
            {
                result.Add(range);
            }
            return result;
        }

        public static FindTablesCellsRange GetSuggestedRangeFromSheet(IRawData data, int scanLimit)
        {
            return GetSuggestedRangeFromSheet(data, scanLimit, null);
        }

        /// <summary>
        /// The largest block found in the first scanLimit rows of the area (the whole sheet when
        /// no area is given; all rows when scanLimit is 0 or less), the one nearer the origin on
        /// a tie. A block that reaches the last scanned row is taken to go on while its columns
        /// have data. Null when the area has no data.
        /// </summary>
        public static FindTablesCellsRange GetSuggestedRangeFromSheet(IRawData data, int scanLimit, FindTablesCellsRange dataDimensions)
        {
            FindTablesCellsRange area = dataDimensions ?? new FindTablesCellsRange(0, 0, data.GetColumnCount(), data.GetRowCount());
            int areaRowEnd = Math.Min(area.TopLeft.Y + area.LengthY, data.GetRowCount());
            int scanRowEnd = scanLimit > 0 ? Math.Min(areaRowEnd, area.TopLeft.Y + scanLimit) : areaRowEnd;
            var scanArea = new FindTablesCellsRange(area.TopLeft.X, area.TopLeft.Y, area.LengthX, scanRowEnd - area.TopLeft.Y);

            FindTablesCellsRange best = null;
            foreach (var range in FindRanges(data, scanArea))
            {
                if (best == null || range.GetSize() > best.GetSize()
                    || (range.GetSize() == best.GetSize() && range.GetDistanceFromOrigin() < best.GetDistanceFromOrigin()))
                {
                    best = range;
                }
            }
            if (best == null)
                return null;

            int rowEnd = best.TopLeft.Y + best.LengthY;
            if (rowEnd == scanRowEnd)
            {
                while (rowEnd < areaRowEnd && RowHasData(data, rowEnd, best.TopLeft.X, best.TopLeft.X + best.LengthX))
                {
                    rowEnd++;
                }
            }
            return new FindTablesCellsRange(best.TopLeft.X, best.TopLeft.Y, best.LengthX, rowEnd - best.TopLeft.Y);
        }

        private static bool RowHasData(IRawData data, int row, int columnStart, int columnEnd)
        {
            for (int c = columnStart; c < columnEnd; c++)
            {
                if (!data.IsEmptyCell(row, c))
                    return true;
            }
            return false;
        }

        private static List<FindTablesCellsRange> FindRanges(IRawData data, FindTablesCellsRange area)
        {
            int columnStart = Math.Max(area.TopLeft.X, 0);
            int rowStart = Math.Max(area.TopLeft.Y, 0);
            int columnEnd = Math.Min(area.TopLeft.X + area.LengthX, data.GetColumnCount());
            int rowEnd = Math.Min(area.TopLeft.Y + area.LengthY, data.GetRowCount());
            var result = new List<FindTablesCellsRange>();
            if (rowEnd <= rowStart || columnEnd <= columnStart)
                return result;

            int rows = rowEnd - rowStart;
            int columns = columnEnd - columnStart;
            var visited = new bool[rows, columns];
            var pending = new Stack<FindTablesPair>();
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < columns; c++)
                {
                    if (visited[r, c])
                        continue;
                    visited[r, c] = true;
                    if (data.IsEmptyCell(rowStart + r, columnStart + c))
                        continue;

                    int minR = r, maxR = r, minC = c, maxC = c;
                    pending.Push(new FindTablesPair(r, c));
                    while (pending.Count > 0)
                    {
                        FindTablesPair cell = pending.Pop();
                        minR = Math.Min(minR, cell.X);
                        maxR = Math.Max(maxR, cell.X);
                        minC = Math.Min(minC, cell.Y);
                        maxC = Math.Max(maxC, cell.Y);
                        for (int dr = -1; dr <= 1; dr++)
                        {
                            for (int dc = -1; dc <= 1; dc++)
                            {
                                int nr = cell.X + dr, nc = cell.Y + dc;
                                if (nr < 0 || nc < 0 || nr >= rows || nc >= columns || visited[nr, nc])
                                    continue;
                                visited[nr, nc] = true;
                                if (!data.IsEmptyCell(rowStart + nr, columnStart + nc))
                                    pending.Push(new FindTablesPair(nr, nc));
                            }
                        }
                    }
                    result.Add(new FindTablesCellsRange(columnStart + minC, rowStart + minR, maxC - minC + 1, maxR - minR + 1));
                }
            }
            return MergeOverlapping(result);
        }

        /// <summary>
        /// Bounding rectangles of separate blocks may overlap; overlapping ones are joined.
        /// </summary>
        private static List<FindTablesCellsRange> MergeOverlapping(List<FindTablesCellsRange> ranges)
        {
            bool merged = true;
            while (merged)
            {
                merged = false;
                for (int i = 0; i < ranges.Count && !merged; i++)
                {
                    for (int j = i + 1; j < ranges.Count && !merged; j++)
                    {
                        FindTablesCellsRange a = ranges[i], b = ranges[j];
                        if (a.TopLeft.X <= b.BottomRight.X && b.TopLeft.X <= a.BottomRight.X
                            && a.TopLeft.Y <= b.BottomRight.Y && b.TopLeft.Y <= a.BottomRight.Y)
                        {
                            int x = Math.Min(a.TopLeft.X, b.TopLeft.X), y = Math.Min(a.TopLeft.Y, b.TopLeft.Y);
                            int x2 = Math.Max(a.BottomRight.X, b.BottomRight.X), y2 = Math.Max(a.BottomRight.Y, b.BottomRight.Y);
                            ranges[i] = new FindTablesCellsRange(x, y, x2 - x + 1, y2 - y + 1);
                            ranges.RemoveAt(j);
                            merged = true;
                        }
                    }
                }
            }
            ranges.Sort((a, b) => a.TopLeft.Y != b.TopLeft.Y ? a.TopLeft.Y.CompareTo(b.TopLeft.Y) : a.TopLeft.X.CompareTo(b.TopLeft.X));
            return ranges;
        }
    }
}
