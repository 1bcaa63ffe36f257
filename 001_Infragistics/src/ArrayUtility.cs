/*
 * Static helpers for searching, copying, growing, shrinking, comparing and blending primitive
 * arrays and CPList instances. Lookups return the first matching index or -1. Add and remove
 * helpers leave the input untouched and return a new array that is one element longer or shorter.
 * The Transition helpers overwrite the 'to' array in place with values blended by CPMathUtility at
 * a given percent. CompareObjects and CompareLists call each other to walk nested lists and
 * string-keyed dictionaries, with an optional per-key filter. The other Compare helpers use their
 * own null and element rules.
 */
using System;
using System.Collections.Generic;

namespace Infragistics
{
    public class ArrayUtility
    {
        /// <summary>
        /// Linear scan from index 0 that returns the first match. An empty array gives -1, and a
        /// null array throws on Length.
        /// </summary>
        public static int ArrayContains(int value, int[] array)
        {
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] == value)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Compares with ==, so a NaN value never matches any element, even a NaN one.
        /// </summary>
        public static int ArrayContains(double value, double[] array)
        {
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] == value)
                {
                    return i;
                }
            }
            return -1;
        }

        public static int ArrayContains(float value, float[] array)
        {
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] == value)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// String == compares contents. A null value matches a null element.
        /// </summary>
        public static int ArrayContains(string value, string[] array)
        {
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] == value)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Swaps mirrored pairs toward the middle. With 5 items it swaps (0,4) and (1,3) and leaves
        /// index 2 in place.
        /// </summary>
        public static void Reverse(CPList list)
        {
            for (int i = 0; i < list.Count / 2; i++)
            {
                object tmp = list[i];
                list[i] = list[list.Count - 1 - i];
                list[list.Count - 1 - i] = tmp;
            }
        }

        /// <summary>
        /// Calls Equals on each list entry, so a null entry throws before any match is found.
        /// </summary>
        public static int ArrayContains(string value, CPList array)
        {
            for (int i = 0; i < array.Count; i++)
            {
                if (array[i].Equals(value))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Lowercases both sides before comparing. Every entry must be a string because of the
        /// cast.
        /// </summary>
        public static int ArrayContainsCaseInsensitive(string value, CPList array)
        {
            string lowerValue = value.ToLower();
            for (int i = 0; i < array.Count; i++)
            {
                if (((string)array[i]).ToLower() == lowerValue)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// == on object compares references, so a boxed number matches only the same boxed
        /// instance.
        /// </summary>
        public static int ArrayContains(object value, CPList array)
        {
            for (int i = 0; i < array.Count; i++)
            {
                if (array[i] == value)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// True when every item of otherList passes list.Contains. An empty otherList gives true.
        /// </summary>
        public static bool ContainsAll(CPList list, CPList otherList)
        {
            for (int i = 0; i < otherList.Count; i++)
            {
                if (!list.Contains(otherList[i]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Each search value is cast to string and looked up with the Equals-based CPList overload.
        /// An empty searchValues gives false.
        /// </summary>
        public static bool ContainsAny(CPList searchValues, CPList list)
        {
            for (int i = 0; i < searchValues.Count; i++) {
				if (ArrayContains((string)searchValues[i], list) >= 0) {
                    return true;
                }
			}

			return false;
        }

        /// <summary>
        /// Appends at the end. For example, [1,2] plus 3 gives [1,2,3].
        /// </summary>
        public static int[] AddToArray(int value, int[] array)
        {
            int[] newValue = new int[array.Length + 1];
            newValue[array.Length] = value;
            for(int i = 0; i < array.Length; i++)
            {
                newValue[i] = array[i];
            }
            return newValue;
        }

        /// <summary>
        /// Same append as AddToArray for int arrays: a new array with the value at the last index.
        /// </summary>
        public static int[] AddToColorArray(int value, int[] array)
        {
            int[] newValue = new int[array.Length + 1];
            newValue[array.Length] = value;
            for(int i = 0; i < array.Length; i++)
            {
                newValue[i] = array[i];
            }
            return newValue;
        }

        public static double[] AddToArray(double value, double[] array)
        {
            double[] newValue = new double[array.Length + 1];
            newValue[array.Length] = value;
            for(int i = 0; i < array.Length; i++)
            {
                newValue[i] = array[i];
            }
            return newValue;
        }

        public static float[] AddToArray(float value, float[] array)
        {
            float[] newValue = new float[array.Length + 1];
            newValue[array.Length] = value;
            for (int i = 0; i < array.Length; i++)
            {
                newValue[i] = array[i];
            }
            return newValue;
        }

        /// <summary>
        /// Inserts at index, which must be in 0..Length. Trace with [1,2,3], value 9, index 1: slot
        /// 1 gets 9, the first loop copies 1, and the second copies 2 and 3 into slots 2 and 3,
        /// giving [1,9,2,3].
        /// </summary>
        public static int[] AddToArray(int value, int[] array, int index)
        {
            int[] newValue = new int[array.Length + 1];
            newValue[index] = value;
            for (int i = 0; i < index; i++)
            {
                newValue[i] = array[i];
            }
            for (int i = index + 1; i < newValue.Length; i++)
            {
                newValue[i] = array[i-1];
            }
            return newValue;
        }

        /// <summary>
        /// Appends every item of from onto to, in order. It changes to in place.
        /// </summary>
        public static void AddToCPReadOnlyList(CPList to, CPList from)
        {
            to.AddRange(from);
        }

        /// <summary>
        /// Index must be in 0..Length-1. Trace with [1,2,3] and index 1: slot 0 gets 1, then slot 1
        /// gets array[2], giving [1,3]. An empty array fails at the negative size.
        /// </summary>
        public static int[] RemoveAtIndex(int index, int[] array)
        {
            int[] newValue = new int[array.Length - 1];
            for (int i = 0; i < index; i++)
            {
                newValue[i] = array[i];
            }
            for (int i = index; i < newValue.Length; i++)
            {
                newValue[i] = array[i + 1];
            }
            return newValue;
        }

        public static int[] RemoveColorIntAtIndex(int index, int[] array)
        {
            int[] newValue = new int[array.Length - 1];
            for (int i = 0; i < index; i++)
            {
                newValue[i] = array[i];
            }
            for (int i = index; i < newValue.Length; i++)
            {
                newValue[i] = array[i + 1];
            }
            return newValue;
        }

        public static double[] RemoveAtIndex(int index, double[] array)
        {
            double[] newValue = new double[array.Length - 1];
            for (int i = 0; i < index; i++)
            {
                newValue[i] = array[i];
            }
            for (int i = index; i < newValue.Length; i++)
            {
                newValue[i] = array[i + 1];
            }
            return newValue;
        }

        public static float[] RemoveAtIndex(int index, float[] array)
        {
            float[] newValue = new float[array.Length - 1];
            for (int i = 0; i < index; i++)
            {
                newValue[i] = array[i];
            }
            for (int i = index; i < newValue.Length; i++)
            {
                newValue[i] = array[i + 1];
            }
            return newValue;
        }

        /// <summary>
        /// Null gives null. Otherwise a new array of the same length with the values copied.
        /// </summary>
        public static int[] CopyIntArray(int[] array)
        {
            if (array == null)
            {
                return null;
            }
            int numValues = array.Length;
            int[] newArray = new int[numValues];
            for (int i = 0; i < numValues; i++)
            {
                newArray[i] = array[i];
            }
            return newArray;
        }

        public static int[] CopyColorArray(int[] array)
        {
            if (array == null)
            {
                return null;
            }
            int numValues = array.Length;
            int[] newArray = new int[numValues];
            for (int i = 0; i < numValues; i++)
            {
                newArray[i] = array[i];
            }
            return newArray;
        }

        public static double[] CopyDoubleArray(double[] array)
        {
            if (array == null)
            {
                return null;
            }
            int numValues = array.Length;
            double[] newArray = new double[numValues];
            for (int i = 0; i < numValues; i++)
            {
                newArray[i] = array[i];
            }
            return newArray;
        }

        public static long[] CopyLongArray(long[] array)
        {
            if (array == null)
            {
                return null;
            }
            int numValues = array.Length;
            long[] newArray = new long[numValues];
            for (int i = 0; i < numValues; i++)
            {
                newArray[i] = array[i];
            }
            return newArray;
        }

        public static float[] CopyNativeNumberArray(float[] array)
        {
            if (array == null)
            {
                return null;
            }
            int numValues = array.Length;
            float[] newArray = new float[numValues];
            for (int i = 0; i < numValues; i++)
            {
                newArray[i] = array[i];
            }
            return newArray;
        }

        /// <summary>
        /// Copies one level deep: a new list whose double[] entries are themselves new arrays. A
        /// null entry stays null, and a non-double[] entry fails the cast.
        /// </summary>
        public static CPList CopyMutableListOfDoubleArrays(CPList array)
        {
            if (array == null)
            {
                return null;
            }
            CPList newArray = new CPList();
            for (int i = 0, count = array.Count; i < count; i++)
            {
                newArray.Add(CopyDoubleArray((double[])array[i]));
            }
            return newArray;
        }

        /// <summary>
        /// Shallow copy: a new list holding the same element references in the same order.
        /// </summary>
        public static CPList CopyCPList(CPList array)
        {
            if (array == null)
            {
                return null;
            }
            CPList newArray = new CPList();
            for (int i = 0, count = array.Count; i < count; i++)
            {
                newArray.Add(array[i]);
            }
            return newArray;
        }

        /// <summary>
        /// Each to[i] becomes TransitionDouble(from[i], to[i], percent). The target array is
        /// rewritten in place and its previous values are not kept.
        /// </summary>
        public static void TransitionDoubleArray(double[] from, double[] to, double percent)
        {
            if (from == null || to == null)
            {
                return;
            }

            //Assume all double arrays are the same size
            for (int i = 0, count = from.Length; i < count; i++)
            {
                to[i] = CPMathUtility.TransitionDouble(from[i], to[i], percent);
            }
        }

        /// <summary>
        /// The loop runs over to.Length, so from must be at least that long.
        /// </summary>
        public static void TransitionLongArray(long[] from, long[] to, double percent)
        {
            if (from == null || to == null)
            {
                return;
            }

            for (int i = 0; i < to.Length; i++)
            {
                to[i] = CPMathUtility.TransitionLong(from[i], to[i], percent);
            }
        }

        public static void TransitionNativeNumberArray(float[] from, float[] to, double percent)
        {
            if (from == null || to == null)
            {
                return;
            }

            for (int i = 0, count = from.Length; i < count; i++)
            {
                to[i] = CPMathUtility.TransitionNativeNumber(from[i], to[i], percent);
            }
        }

        /// <summary>
        /// Pairs the arrays by position over from.Count and blends each pair into the 'to' array.
        /// </summary>
        public static void TransitionMutableListOfDoubleArrays(CPList from, CPList to, double percent)
        {
            if (from == null || to == null)
            {
                return;
            }

            for (int i = 0, count = from.Count; i < count; i++)
            {
                double[] fromArray = (double[])from[i];
                double[] toArray = (double[])to[i];

                int fromCount = fromArray.Length;
                int toCount = toArray.Length;

                // A from array of the wrong length is rebuilt at the to length, and any extra
                // slots take the target's own values. For example, from [1,2] and to [5,6,7] give
                // from [1,2,7]. The new array is stored back into the from list.
                if (fromCount != toCount)
                {
                    double[] newFromArray = new double[toCount];
                    for (int k = 0; k < toCount; k++)
                    {
                        newFromArray[k] = k < fromCount ? fromArray[k] : toArray[k];
                    }
                    fromArray = newFromArray;
                    from[i] = fromArray;
                }

                ArrayUtility.TransitionDoubleArray(fromArray, toArray, percent);
            }
        }

        /// <summary>
        /// .NET zero-fills new arrays. The same holds for the next three helpers.
        /// </summary>
        public static double[] CreateZeroedDoubleArray(int size)
        {
            return new double[size];
        }

        public static float[] CreateZeroedNativeNumberArray(int size)
        {
            return new float[size];
        }

        public static int[] CreateZeroedIntArray(int size)
        {
            return new int[size];
        }

        public static long[] CreateZeroedLongArray(int size)
        {
            return new long[size];
        }

        /// <summary>
        /// Only array1 is changed. A NaN facing a number becomes 0, and a number facing a NaN
        /// becomes NaN. For example, [NaN,3] against [5,NaN] gives array1 = [0,NaN].
        /// </summary>
        public static void ConvertNansToZeroInNativeNumberArrays(float[] array1, float[] array2)
        {
            if (array1 == null || array2 == null)
            {
                return;
            }

            //This leaves the larger of the two if they are of different lengths
            int minLength = Math.Min(array1.Length, array2.Length);
            for (int i = 0; i < minLength; i++)
            {
                bool nan1 = double.IsNaN(array1[i]);
                bool nan2 = double.IsNaN(array2[i]);

                if (nan1 && !nan2)
                {
                    array1[i] = 0;
                }
				if (!nan1 && nan2) {
                    array1[i] = float.NaN;
                }
			}
        }

        public static void ConvertNansToZeroInDoubleArrays(double[] array1, double[] array2)
        {
            if (array1 == null || array2 == null)
            {
                return;
            }

            //This leaves the larger of the two if they are of different lengths
            int minLength = Math.Min(array1.Length, array2.Length);
            for (int i = 0; i < minLength; i++)
            {
                bool nan1 = double.IsNaN(array1[i]);
                bool nan2 = double.IsNaN(array2[i]);

                if (nan1 && !nan2)
                {
                    array1[i] = 0;
                }
				if (!nan1 && nan2) {
                    array1[i] = double.NaN;
                }
			}
        }

        /// <summary>
        /// Applies the same per-element NaN rule to each double[] pair up to the shorter list.
        /// Entries must be double[].
        /// </summary>
        public static void ConvertNansToZeroInListsOfDouble(CPList list1, CPList list2)
        {
            if (list1 == null || list2 == null)
            {
                return;
            }

            //This leaves the larger of the two if they are of different lengths
            int minLength = Math.Min(list1.Count, list2.Count);
            for (int i = 0; i < minLength; i++)
            {
                double[] array1 = (double[])list1[i];
                double[] array2 = (double[])list2[i];
                ArrayUtility.ConvertNansToZeroInDoubleArrays(array1, array2);
            }
        }

        /// <summary>
        /// Null gives null and an empty array gives "". For example, ["a","b","c"] with "," gives
        /// "a,b,c". A null element concatenates as empty text.
        /// </summary>
        public static string JoinArray(string[] arr, string sep)
        {
            if (arr == null)
            {
                return null;
            }

            int count = arr.Length;
            if (count == 0)
            {
                return "";
            }

            string ret = arr[0];
            for (int i = 1; i < count; i++)
            {
                ret += sep + arr[i];
            }

            return ret;
        }

        /// <summary>
        /// Adds the separator after every item except the last, then appends the last. An empty
        /// list gives "", and items must be strings.
        /// </summary>
        public static string Join(CPReadOnlyList list, string sep)
        {
            if (list == null)
            {
                return null;
            }

            string ret = "";

            int count = list.Count;
            for (int i = 0; i < count - 1; i++)
            {
                ret = ret + (string)list[i] + sep;
            }

            if (count > 0)
            {
                ret += (string)list[count - 1];
            }

            return ret;
        }

		/// <summary>
		/// Keeps the array order. A null array gives null.
		/// </summary>
		public static CPList ToList(string[] array)
        {
            if (array == null)
            {
                return null;
            }
            
            CPList list = new CPList();
            for (int i = 0; i < array.Length; i++) {
				list.Add(NativeNullableUtility.WrapNull(array[i]));
            }
            
            return list;
        }

        public static object[] ToArray(CPList list)
        {
            if(list == null)
            {
                return null;
            }

            object[] array = new object[list.Count];
            for(int i = 0; i < list.Count; i++)
            {
                array[i] = list[i];
            }
            return array;
        }

        /// <summary>
        /// Moves rather than exchanges: the item is removed at from and inserted at to, which
        /// shifts the items between. For example, [a,b,c,d] with from 3 and to 1 gives [a,d,b,c].
        /// </summary>
        public static void SwapData(CPList list, int from, int to)
        {
            if (from != to)
            {
                object data = list[from];
                list.RemoveAt(from);
                list.Insert(to, data);
            }
        }

        /// <summary>
        /// For each i from 0 to n-2, takes an index from rng.Next(i, n) and moves that item to
        /// position i, leaving positions before i fixed. Lists of 0 or 1 items are unchanged.
        /// </summary>
        public static void Shuffle(CPList list)
        {
            int n = list.Count;
            RandomNumberGenerator rng = new RandomNumberGenerator();
            for (int i = 0; i < n - 1; i++)
            {
                int swapTo = rng.Next(i, n);
                SwapData(list, swapTo, i);
            }
        }

        /// <summary>
        /// Both null gives true. One null, or different counts, gives false, so null and an empty
        /// list differ here. Otherwise items are cast to string and compared in order.
        /// </summary>
        public static bool CompareListOfStrings(CPList original, CPList newValue)
        {
            bool compareResult = false;
            if (original == null && newValue == null)
            {
                compareResult = true;
            }
            else if (original != null && newValue != null && original.Count == newValue.Count)
            {
                compareResult = true;
                for (int i = 0; i < original.Count; i++)
                {
                    string originalItem = (string)original[i];
                    string newItem = (string)newValue[i];
                    if (originalItem != newItem)
                    {
                        compareResult = false;
                        break;
                    }
                }
            }
            return compareResult;
        }

        public static bool CompareArrayOfColorInt(int[] original, int[] newValue)
        {
            bool compareResult = false;
            if (original == null && newValue == null)
            {
                compareResult = true;
            }
            else if (original != null && newValue != null)
            {
                int originalLength = original.Length;
                if (originalLength == newValue.Length)
                {
                    compareResult = true;
                    for (int i = 0; i < originalLength; i++)
                    {
                        int originalItem = original[i];
                        int newItem = newValue[i];
                        if (originalItem != newItem)
                        {
                            compareResult = false;
                            break;
                        }
                    }
                }
            }
            return compareResult;
        }

        /// <summary>
        /// Matching NaNs at the same position count as equal, which plain == would reject. For
        /// example, [1,NaN] vs [1,NaN] gives true.
        /// </summary>
        public static bool CompareArrayOfDoubles(double[] original, double[] newValue)
        {
            bool compareResult = false;
            if (original == null && newValue == null)
            {
                compareResult = true;
            }
            else if (original != null && newValue != null)
            {
                int originalLength = original.Length;
                if (originalLength == newValue.Length)
                {
                    compareResult = true;
                    for (int i = 0; i < originalLength; i++)
                    {
                        double originalItem = original[i];
                        double newItem = newValue[i];
                        if (!(double.IsNaN(originalItem) && double.IsNaN(newItem)))
                        {
                            if (originalItem != newItem)
                            {
                                compareResult = false;
                                break;
                            }
                        }
                    }
                }
            }
            return compareResult;
        }

        /// <summary>
        /// Element equality is delegated to CPStringUtility.AreStringsEqual.
        /// </summary>
        public static bool CompareArrayOfStrings(string[] original, string[] newValue)
        {
            bool compareResult = false;
            if (original == null && newValue == null)
            {
                compareResult = true;
            }
            else if (original != null && newValue != null)
            {
                int originalLength = original.Length;
                if (originalLength == newValue.Length)
                {
                    compareResult = true;
                    for (int i = 0; i < originalLength; i++)
                    {
                        string originalItem = original[i];
                        string newItem = newValue[i];
                        if (!CPStringUtility.AreStringsEqual(originalItem, newItem))
                        {
                            compareResult = false;
                            break;
                        }
                    }
                }
            }
            return compareResult;
        }

        public static bool CompareObjects(object original, object other)
        {
            return CompareObjects(original, other, null);
        }

        /// <summary>
        /// Picks one rule by the runtime type of original: a CPList goes to CompareLists, a
        /// string-keyed dictionary is compared key by key with recursion, two numbers are compared
        /// as doubles, and anything else uses object.Equals. A null on either side is equal only to
        /// another null.
        /// </summary>
        public static bool CompareObjects(object original, object other, CancellableObjectStringObjectBlock shouldCompareKeyFilter)
        {
            if (original == null)
            {
                return other == null;
            }
            else if (other == null)
            {
                return false;
            }

            if (original is CPList)
            {
                if (other is CPList)
                {
                    var originalList = (CPList)original;
                    var otherList = (CPList)other;
                    return CompareLists(originalList, otherList, shouldCompareKeyFilter);
                }
                else
                {
                    return false;
                }
            }
            else if (original is Dictionary<string, object> dict)
            {
                if (other is Dictionary<string, object> otherDict)
                {
                    CPList originalKeys = NativeJSONUtility.GetKeys(dict);
                    CPList otherKeys = NativeJSONUtility.GetKeys(otherDict);

                    // Without a filter the key counts must match. With a filter, filtered-out keys
                    // can make the counts differ, so the count check moves after the loop.
                    if (shouldCompareKeyFilter == null && originalKeys.Count != otherKeys.Count)
                    {
                        return false;
                    }

                    for (int i = 0; i < originalKeys.Count; i++)
                    {
                        string key = (string)originalKeys[i];
                        // The filter receives both containers and the key. Returning false skips
                        // that key entirely.
                        if (shouldCompareKeyFilter == null || shouldCompareKeyFilter(original, key, other))
                        {
                            if (!NativeJSONUtility.ContainsKey(otherDict, key))
                            {
                                return false;
                            }

                            var originalValue = dict[key];
                            var otherValue = otherDict[key];

                            if (!CompareObjects(originalValue, otherValue, shouldCompareKeyFilter))
                            {
                                return false;
                            }
                        }
                    }

                    // check extra keys added to the property bag
                    if (shouldCompareKeyFilter != null && originalKeys.Count != otherKeys.Count)
                    {
                        // Runs only when the key counts differ. A key present only in other fails
                        // the comparison if the filter accepts it.
                        for (int i = 0; i < otherKeys.Count; i++)
                        {
                            string key = (string)otherKeys[i];
                            if (!NativeJSONUtility.ContainsKey(dict, key) && shouldCompareKeyFilter(original, key, other))
                            {
                                return false;
                            }
                        }
                    }

                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (IsNumericType(original) && IsNumericType(other)) 
            {
                double originalNumVal = System.Convert.ToDouble(original);
                double otherNumVal = System.Convert.ToDouble(other);
                return originalNumVal == otherNumVal;
            }
            else
            {
                return object.Equals(original, other);
            }
        }

        private static Boolean IsNumericType(object o) {
            if (o == null) {
                return false;
            }

            var type = o.GetType();
            // decimal, double, float, int, long, sbyte, short, uint, ulong, ushort
            // System.Type.IsPrimitive doesn't include decimals, so include those too explicitly
            return type == typeof(decimal) || (type.IsPrimitive && type != typeof(bool) && type != typeof(char));
        }

        public static bool CompareLists(CPList original, CPList newList)
        {
            return CompareLists(original, newList, null);
        }

        /// <summary>
        /// A same reference, including both null, gives true. Otherwise items are compared pairwise
        /// in order through CompareObjects, so the order of items matters.
        /// </summary>
        public static bool CompareLists(CPList original, CPList newList, CancellableObjectStringObjectBlock shouldCompareKeyFilter)
        {
            if (original == newList)
            {
                return true;
            }

            // they are considered equal if either is null while the other one has 0 items
            var originalIsNullOrEmpty = original == null || original.Count == 0;
            var newListIsNullOrEmpty = newList == null || newList.Count == 0;

            // Null and empty count as equal. For example, null vs an empty list gives true, but
            // null vs [x] gives false.
            if (originalIsNullOrEmpty && newListIsNullOrEmpty)
            {
                return true;
            }

            if (originalIsNullOrEmpty != newListIsNullOrEmpty)
            {
                return false;
            }

            if (original.Count != newList.Count)
            {
                return false;
            }

            for (int i = 0; i < original.Count; i++)
            {
                var originalItem = original[i];
                var newItem = newList[i];
                if (!CompareObjects(originalItem, newItem, shouldCompareKeyFilter))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Entries are unboxed with (long), so each must be a boxed long. A boxed int throws
        /// InvalidCastException.
        /// </summary>
        public static bool CompareListOfLongs(CPList original, CPList newValue)
        {
            bool compareResult = false;
            if (original == null && newValue == null)
            {
                compareResult = true;
            }
            else if (original != null && newValue != null && original.Count == newValue.Count)
            {
                compareResult = true;
                for (int i = 0; i < original.Count; i++)
                {
                    long originalItem = (long)original[i];
                    long newItem = (long)newValue[i];
                    if (originalItem != newItem)
                    {
                        compareResult = false;
                        break;
                    }
                }
            }
            return compareResult;
        }

        /// <summary>
        /// Null gives false. The scan stops at the first item for which the block returns true.
        /// </summary>
        public static bool Any(CPList list, BoolForObjectBlock block)
        {
            if (list == null)
            {
                return false;
            }

            for (int i = 0; i < list.Count; i++)
            {
                if (block(list[i]))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// With skipNulls, null results are dropped, so the output can be shorter and its indices
        /// may no longer match the input.
        /// </summary>
        public static CPList Map(CPList list, ObjectForObjectBlock block, bool skipNulls)
        {
            if (list == null)
            {
                return null;
            }

            var newList = new CPList();
            for (int i = 0; i < list.Count; i++)
            {
                var newItem = block(list[i]);
                if (newItem != null || !skipNulls)
                {
                    newList.Add(newItem);
                }
            }

            return newList;
        }

        /// <summary>
        /// Adds aValue once per equal b item, in a's order. For example, a [1] and b [1,1] give
        /// [1,1].
        /// </summary>
        public static CPList Intersect(CPList a, CPList b)
        {
            var result = new CPList();
            for (int i = 0; i < a.Count; i++)
            {
                object aValue = a[i];
                for (int j = 0; j < b.Count; j++)
                {
                    object bValue = b[j];
                    if (aValue.Equals(bValue))
                    {
                        result.Add(aValue);
                    }
                }
            }
            return result;
        }

        public static bool IsNullOrEmpty(CPList list)
        {
            return list == null || list.Count == 0;
        }
    }
}
