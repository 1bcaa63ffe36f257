/*
 * Defines the shared delegate types that other code passes around for results, errors, callbacks,
 * comparisons and value lookups, each carrying the DontTranslate attribute. The names describe
 * parameter and return shapes: a Cancellable block returns a bool, a ForObject block maps an
 * object to a value, and Double or Two in a name means two arguments of that kind.
 */
namespace Infragistics;

[DontTranslate]
public delegate bool BoolExecutionBlock();
[DontTranslate]
public delegate bool BoolForDoubleObjectBlock(object o, object o2);
[DontTranslate]
public delegate bool BoolForObjectBlock(object o);
[DontTranslate]
public delegate void CPDateTimeBlock(CPDateTime date);
[DontTranslate]
public delegate void CPJSONObjectBlock(CPJSONObject json);
[DontTranslate]
public delegate bool CancellableLayoutNumberBlock(double val);
[DontTranslate]
public delegate bool CancellableObjectBlock(object item);
[DontTranslate]
public delegate bool CancellableObjectStringObjectBlock(object obj1, string str, object obj2);
[DontTranslate]
public delegate bool CancellableStringBlock(string item);
[DontTranslate]
public delegate bool CancellableStringObjectBlock(string item, object obj);
/// <summary>
/// CustomPropertySortComparer returns this block's result as the whole comparison, so a negative,
/// zero or positive value puts left before, level with, or after right; properties is passed
/// unchanged on every call.
/// </summary>
[DontTranslate]
public delegate int CustomSortComparisonBlock(object left, object right, CPList properties);
[DontTranslate]
public delegate void DateBlock(DateTime date);
/// <summary>
/// Both ends are non-nullable here; NullableDateRangeBlock is the form that allows open ends.
/// </summary>
[DontTranslate]
public delegate void DateRangeBlock(DateTime from, DateTime to);
[DontTranslate]
public delegate void DictionaryListStringBlock(CPDictionary dictionary, CPList list, string val);
[DontTranslate]
public delegate void DictionaryStringBlock(CPDictionary dictionary, string val);
[DontTranslate]
public delegate void DoubleBoolBlock(bool val1, bool val2);
[DontTranslate]
public delegate void DoubleCPDateTimeBlock(CPDateTime from, CPDateTime to);
[DontTranslate]
public delegate double DoubleForObjectBlock(object obj);
[DontTranslate]
public delegate double DoubleForTwoDoublesBlock(double item1, double item2);
[DontTranslate]
public delegate void DoubleObjectBlock(object item1, object item2);
[DontTranslate]
public delegate void DoubleObjectSingleIntBlock(object item1, object item2, int index);
[DontTranslate]
public delegate void DoubleStringBlock(string item1, string item2);
[DontTranslate]
public delegate void DoubleStringExecutionCallbackBlock(string val1, string val2, ExecutionBlock callback);
/// <summary>
/// ZipStreamReader calls a block of this type with an error built from a caught exception.
/// </summary>
[DontTranslate]
public delegate void ErrorBlock(CPError error);
/// <summary>
/// The no-argument action used as an undo or redo step in IUndoRedo and as the unit of work that
/// NativeThreadUtility runs on background or main threads.
/// </summary>
[DontTranslate]
public delegate void ExecutionBlock();
[DontTranslate]
public delegate void ExecutionBoolBlock(bool finished);
[DontTranslate]
public delegate object FourObjectsBlock(object item1, object item2, object item3, object item4);
[DontTranslate]
public delegate void IntBlock(int index);
/// <summary>
/// Builds one backing-store item from a parsed JSON object.
/// </summary>
[DontTranslate]
public delegate ActivityTrackingBackingStore ItemForJSONBlock(CPJSONObject json);
[DontTranslate]
public delegate void ItemValueChangedBlock(int index, double value);
[DontTranslate]
public delegate void LayoutNumberBlock(double val);
[DontTranslate]
public delegate void LayoutNumberStringBlock(double position, string value);
[DontTranslate]
public delegate void ListBlock(CPList list);
[DontTranslate]
public delegate void ListBoolBlock(CPList list, bool val);
[DontTranslate]
public delegate void ListObjectBlock(CPList list, object obj);
[DontTranslate]
public delegate void ListStringBlock(CPList list, string val);
[DontTranslate]
public delegate void LongBlock(long item);
[DontTranslate]
public delegate long LongForObjectBlock(object obj);
/// <summary>
/// Either end may be null, unlike DateRangeBlock and DoubleCPDateTimeBlock.
/// </summary>
[DontTranslate]
public delegate void NullableDateRangeBlock(DateTime? from, DateTime? to);
[DontTranslate]
public delegate void ObjectBlock(object item);
[DontTranslate]
public delegate void ObjectBoolBlock(object item, bool finished);
[DontTranslate]
public delegate object ObjectExecutionBlock();
/// <summary>
/// Carries an ExecutionBlock named callback as its second argument, beside the object.
/// </summary>
[DontTranslate]
public delegate void ObjectExecutionCallbackBlock(object obj, ExecutionBlock callback);
/// <summary>
/// Maps an index to an object, so an item can be fetched by position.
/// </summary>
[DontTranslate]
public delegate object ObjectForIndexBlock(int index);
[DontTranslate]
public delegate object ObjectForObjectBlock(object item);
[DontTranslate]
public delegate void ObjectIntBlock(object item, int index);
[DontTranslate]
public delegate void ObjectTwoIntsBlock(object item, int index1, int index2);
[DontTranslate]
public delegate void PointBoolExecutionBlock(double x, double y, bool flag);
[DontTranslate]
public delegate void PointExecutionBlock(double x, double y);
[DontTranslate]
public delegate void RangeBlock(CPRange range);
[DontTranslate]
public delegate void SizeChangeBlock(double w, double h);
/// <summary>
/// Type of NativeThreadUtility.ExecuteOnMainThreadBlock: it receives the block to run and decides
/// which thread runs it.
/// </summary>
[DontTranslate]
public delegate void CallbackBlock(ExecutionBlock callback);
