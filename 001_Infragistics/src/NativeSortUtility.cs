/*
 * Sorts a CPList by calling its Sort with a comparer chosen for the value type, and returns that
 * same list. Each comparer reads values through a CPSortConverter and gets descending order by
 * swapping its two arguments before converting them, not by negating the result. The numeric and
 * date comparers treat a converted 0 as a missing value and give it a fixed place.
 */
namespace Infragistics;

public class NativeSortUtility
{
    public static CPList SortListAlpha(CPSortConverter converter, CPList list, bool ascending)
    {
        list.Sort(new StringPropertySortComparer(ascending, converter));
        return list;
    }

    public static CPList SortListNumericDouble(CPSortConverter converter, CPList list, bool ascending)
    {
        list.Sort(new NumericDoublePropertySortComparer(ascending, converter));
        return list;
    }

    public static CPList SortListNumericLong(CPSortConverter converter, CPList list, bool ascending)
    {
        list.Sort(new NumericLongPropertySortComparer(ascending, converter));
        return list;
    }

    public static CPList SortListDate(CPSortConverter converter, CPList list, bool ascending, bool prioritizeDate)
    {
        list.Sort(new DatePropertySortComparer(ascending, converter, prioritizeDate));
        return list;
    }

    public static CPList SortListCustom(CPList list, CPList properties, CustomSortComparisonBlock comparisonBlock)
    {
        list.Sort(new CustomPropertySortComparer(properties, comparisonBlock));
        return list;
    }

}

public class CustomPropertySortComparer : IComparer<object>
{
    CPList _properties;
    CustomSortComparisonBlock _comparer;

    public CustomPropertySortComparer(CPList properties, CustomSortComparisonBlock comparer)
    {
        _properties = properties;
        _comparer = comparer;
    }

    public int Compare(object lhs, object rhs)
    {
        // The block's result is returned untouched, so its sign alone sets the order.
        return _comparer(lhs, rhs, _properties);
    }
}

public class StringPropertySortComparer : IComparer<object>
{
    bool _ascending;
    CPSortConverter _converter;

    public StringPropertySortComparer(bool ascending, CPSortConverter converter)
    {
        _ascending = ascending;
        _converter = converter;
    }

    public int Compare(object lhs, object rhs)
    {
        // For descending, lhs and rhs are swapped before conversion, so the same CompareTo line
        // gives the reversed order.
        string one = _converter.GetStringValue(_ascending ? lhs : rhs);
        string two = _converter.GetStringValue(_ascending ? rhs : lhs);

        // A null first value goes before any non-null one, and two nulls tie; a non-null first
        // value against a null second reaches CompareTo, where string.CompareTo(null) returns 1.
        // The CompareTo call itself is culture-sensitive.
        if(one == null)
        {
            return two == null ? 0 : -1;
        }

        return one.CompareTo(two);
        
    }
}

public class NumericDoublePropertySortComparer : IComparer<object>
{
    bool _ascending;
    CPSortConverter _converter;
    public NumericDoublePropertySortComparer(bool ascending, CPSortConverter converter)
    {
        _ascending = ascending;
        _converter = converter;
    }

    public int Compare(object lhs, object rhs)
    {
        double one = _converter.GetNumericDoubleValue(_ascending ? lhs : rhs);
        double two = _converter.GetNumericDoubleValue(_ascending ? rhs : lhs);

        // Zero counts as absent: two zeros tie and a zero first value goes first. So ascending
        // puts zeros at the front, descending (after the swap) puts them at the end, and in
        // ascending -3 lands after 0, because 0 never reaches CompareTo.
        if (one == 0)
        {
            return two == 0 ? 0 : -1;
        }
        if (two == 0) return 1;

        return one.CompareTo(two);
    }
}

public class NumericLongPropertySortComparer : IComparer<object>
{
    bool _ascending;
    CPSortConverter _converter;
    public NumericLongPropertySortComparer(bool ascending, CPSortConverter converter)
    {
        _ascending = ascending;
        _converter = converter;
    }

    public int Compare(object lhs, object rhs)
    {
        long one = _converter.GetNumericLongValue(_ascending ? lhs : rhs);
        long two = _converter.GetNumericLongValue(_ascending ? rhs : lhs);

        // Same zero-as-absent rule as the double comparer, applied to long values.
        if (one == 0)
        {
            return two == 0 ? 0 : -1;
        }
        if (two == 0) return 1;

        return one.CompareTo(two);
    }
}

public class DatePropertySortComparer : IComparer<object>
{
    bool _ascending;
    bool _prioritizeDate;
    CPSortConverter _converter;
    public DatePropertySortComparer(bool ascending, CPSortConverter converter, bool prioritizeDate)
    {
        _ascending = ascending;
        _converter = converter;
        _prioritizeDate = prioritizeDate;
    }

    public int Compare(object lhs, object rhs)
    {
        long one = _converter.GetNumericLongValue(_ascending ? lhs : rhs);
        long two = _converter.GetNumericLongValue(_ascending ? rhs : lhs);

        // Two zero dates always tie, whatever prioritizeDate is.
        if(one == 0 && two == 0)
        {
            return 0;
        }
        // With prioritizeDate, a zero date sorts last in both directions: ascending with lhs zero
        // returns 1, and descending with lhs zero (now in two) also returns 1.
        if (_prioritizeDate)
        {
            if ((_ascending && one == 0) || (!_ascending && two == 0))
            {
                return 1;
            }
            if ((_ascending && two == 0) || (!_ascending && one == 0))
            {
                return -1;
            }
        }
        else
        {
            // Without prioritizeDate, zeros come first in ascending order and, because of the
            // argument swap, last in descending order, the same as the numeric comparers.
            if (one == 0)
            {
                return -1;
            }
            if (two == 0) return 1;
        }
        return one.CompareTo(two);
    }
}
