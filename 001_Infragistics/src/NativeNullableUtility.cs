/*
 * Static helpers that test, unwrap and wrap nullable values and references through plain method
 * calls.
 */
namespace Infragistics;

public class NativeNullableUtility
{
    public static bool IsNull(object o) { return null == o; }
    public static bool IsNullDateTime(DateTime? o) { return null == o; }
    public static bool IsNullDouble(double? value) { return null == value; }
    public static bool IsNullInt(int? value) { return null == value; }
    public static bool IsNullLong(long? value) { return null == value; }
    public static bool IsNullBool(bool? value) { return null == value; }

    public static object UnwrapNull(object value) { return null == value ? null : value; }
    /// <summary>
    /// Casting a null nullable value type throws InvalidOperationException, so callers must test
    /// with the matching IsNull method first; this holds for each single-argument Unwrap overload
    /// on a value type.
    /// </summary>
    public static DateTime UnwrapDateTime(DateTime? o) { return (DateTime)o; }
    public static double UnwrapDouble(double? d) { return (double)d; }
    /// <summary>
    /// The overloads with a default return it for null: UnwrapDouble(null, 0.5) gives 0.5, while
    /// UnwrapDouble(2.0, 0.5) gives 2.0.
    /// </summary>
    public static double UnwrapDouble(double? d, double defaultValue) { return null == d ? defaultValue : (double)d; }
    public static int UnwrapInt(int? i) { return (int)i; }
    public static long UnwrapLong(long? l) { return (long)l; }
    public static long UnwrapLong(long? l, long defaultValue) { return null == l ? defaultValue : (long)l; }
    public static bool UnwrapBool(bool? b) { return (bool)b; }
    /// <summary>
    /// Same default rule with the test written the other way round: UnwrapInt(null, 7) gives 7.
    /// </summary>
    public static int UnwrapInt(int? i, int defaultValue) { return null != i ? (int)i : defaultValue; }

    public static object WrapNull(object value) { return null == value ? null : value; }
    public static int? WrapInt(int i) { return i; }
    public static long? WrapLong(long i) { return i; }
    public static double? WrapDouble(double d) { return d; }
    /// <summary>
    /// Returns the enum as object, which boxes it; no conversion to an underlying integer takes
    /// place.
    /// </summary>
    public static object WrapEnum(object e) { return e; }
    public static bool? WrapBool(bool b) { return b; }
}
