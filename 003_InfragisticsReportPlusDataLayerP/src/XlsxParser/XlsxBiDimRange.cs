/*
 * Describes a rectangular block by its start coordinates and lengths, with inclusive last
 * coordinates. It supports intersection and trimming the X start.
 */
using System;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser
{
    public class XlsxBiDimRange
    {
        public int X { get; set; }
        public int LengthX { get; set; }

        public int Y { get; set; }
        public int LengthY { get; set; }

        public XlsxBiDimRange(int x, int y, int lengthX, int lengthY)
        {
            X = x;
            Y = y;
            LengthX = lengthX;
            LengthY = lengthY;
        }

        public static XlsxBiDimRange CreateWithTwoCoordinates(int x0, int y0, int x1, int y1)
        {
            // Corners are inclusive: (2,3) to (4,7) gives lengths 3 and 5.
            return new XlsxBiDimRange(x0, y0, x1 - x0 + 1, y1 - y0 + 1);
        }

        public static XlsxBiDimRange EmptyBiRange()
        {
            // Zero lengths make LastX and LastY one less than the start, here -1.
            return new XlsxBiDimRange(0, 0, 0, 0);
        }
        
        public int LastX => X + LengthX - 1;
        public int LastY => Y + LengthY - 1;

        public XlsxBiDimRange IntersectWithBiRange(XlsxBiDimRange other)
        {
            int newX = Math.Max(X, other.X);
            int newLastX = Math.Min(LastX, other.LastX);
            int newY = Math.Max(Y, other.Y);
            int newLastY = Math.Min(LastY, other.LastY);

            // Disjoint ranges give null; for example X 0..4 and X 5..9 share no column.
            if (newX > newLastX || newY > newLastY)
                return null;

            return CreateWithTwoCoordinates(newX, newY, newLastX, newLastY);
        }

        public XlsxBiDimRange RangeByMovingInitialRowBy(int movement)
        {
            // Keeps LastX fixed: X=2 and LengthX=10 with movement 1 gives X=3 and LengthX=9, with
            // the last X still 11.
            return new XlsxBiDimRange(X + movement, Y, LengthX - movement, LengthY);
        }
    }
}
