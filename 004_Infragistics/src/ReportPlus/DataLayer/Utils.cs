/*
 * Comparers used for sorting: a date comparer that orders indexes into an array of boxed DateTime
 * values, a double comparer and a string comparer. Each one flips its result with a multiplier of
 * -1 for descending order. Null dates and NaN numbers sort first when ascending and last when
 * descending.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer
{

    class InternalDateComparer : IComparer<int>
    {
        private readonly object[] _array;
        private int _multiplier;

        public InternalDateComparer(bool ascending, object[] array)
        {
            _multiplier = ascending ? 1 : -1;
            _array = array;
        }

        /// <summary>
        /// Every entry other than null must be a boxed DateTime, or the cast throws. When
        /// ascending, comparing the index of a null value with one holding a date returns -1, so
        /// nulls come first; when descending it returns 1, which moves them last.
        /// </summary>
        public int Compare(int x, int y)
        {
            var value1 = _array[x];
            var value2 = _array[y];


            if (value1 == null)
            {
                if (value2 == null)
                {
                    return 0;
                }

                return -1 * _multiplier;
            }

            if (value2 == null)
            {
                return _multiplier;
            }

            return ((DateTime)value1).CompareTo((DateTime)value2) * _multiplier;
        }
    }

    class InternalDoubleComparer : IComparer<double>
    {
        private int _multiplier;

        public InternalDoubleComparer(bool ascending)
        {
            _multiplier = ascending ? 1 : -1;
        }

        public int Compare(double x, double y)
        {
            return CompareCore(x, y, _multiplier);
        }

        public static int CompareInternal(double x, double y, bool ascending)
        {
            return CompareCore(x, y, ascending == true ? 1 : -1);
        }

        /// <summary>
        /// NaN is handled before CompareTo, the same way null dates are. With ascending order,
        /// CompareCore(NaN, 2, 1) returns -1 and CompareCore(2, NaN, 1) returns 1.
        /// </summary>
        private static int CompareCore(double x, double y, int multiplier)
        {
            if (double.IsNaN(x))
            {
                if (double.IsNaN(y))
                {
                    return 0;
                }

                return -1 * multiplier;
            }

            if (double.IsNaN(y))
            {
                return multiplier;
            }

            return x.CompareTo(y) * multiplier;
        }

    }

    class ObjectDoubleComparerDescending : IComparer<object>
    {
        /// <summary>
        /// Any value that is not a boxed double, including null or an int, is treated as NaN, so it
        /// sorts after all doubles in this descending order.
        /// </summary>
        public int Compare(object x, object y)
        {
            double valX = ToDoubleOrNaN(x);
            double valY = ToDoubleOrNaN(y);
            return InternalDoubleComparer.CompareInternal(valX, valY, false);
        }

        /// <summary>
        /// Returns the value. If the value is not a double it returns NaN.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        static double ToDoubleOrNaN(object value)
        {
            if (value is double)
            {
                return (double)value;
            }

            return Double.NaN;
        }

    }

    class InternalStringComparer : IComparer<string>
    {

        int _multiplier;

        public InternalStringComparer(bool ascending)
        {
            _multiplier = ascending ? 1 : -1;
        }

        public int Compare(string x, string y)
        {
            // Uses a case-insensitive ordinal comparison, so ab and AB tie. string.Compare puts
            // null before any string, and the multiplier reverses that order for descending.
            return string.Compare(x, y, StringComparison.OrdinalIgnoreCase) * _multiplier;
        }
    }
}
