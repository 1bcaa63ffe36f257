using System;
using System.Collections.Generic;
using System.Linq;





namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Generic helper method for built in functions. 
    /// </summary>
    internal static class CalcFunctionUtilities
    {
        /// <summary>
        /// Precomputed normalising constant for the normal density; e.g. about 2.5066 for a unit
        /// deviation.
        /// </summary>
        internal static readonly double SqrtTwoPI = Math.Sqrt(2.0 * Math.PI);
        /// <summary>
        /// Cache of reusable value lists.
        /// </summary>
        [ThreadStatic]
        private static List<List<ExcelCalcValue>> _cachedValueList;
        /// <summary>
        /// Cache of reusable double lists.
        /// </summary>
        [ThreadStatic]
        private static List<List<Double>> _cachedDoubleList;
        /// <summary>
        /// Kept alongside SqrtTwoPI for callers that need the full circle constant without
        /// recomputing it.
        /// </summary>
        internal const double TwoPI = 2.0 * Math.PI;
        /// <summary>
        /// Helper for pulling a single value off the stack and calculating a value from it.
        /// </summary>
        /// <param name="numberStack">The number stack to pop from.</param>
        /// <param name="allowBoolean">True to allow booleans, false to return an error result for boolean values.</param>
        /// <param name="callback">Callback to calc a value.</param>
        /// <returns>The result of the calc.</returns>
        internal static ExcelCalcValue CalculateOneNumber(ExcelCalcNumberStack numberStack, bool allowBoolean, Func<double, ExcelCalcValue> callback)
        {
            // Only one value is popped, so the caller must have pushed exactly one argument for
            // this helper.
            ExcelCalcValue	value = numberStack.Pop();
            // Errors are checked before the boolean rule so an incoming error passes through
            // unchanged instead of becoming a value error.
            if(value.IsError)
                return new ExcelCalcValue (value.ToErrorValue());

            if(!allowBoolean)
			{
				if (value.IsBoolean)
					return new ExcelCalcValue (new ExcelCalcErrorValue( ExcelCalcErrorCode.Value ));
			}

			double	val;
			// Values that cannot become a double, such as text that is not numeric, give a value
			// error and the callback is never called.
			if(!value.ToDouble(out val))
				return new ExcelCalcValue (new ExcelCalcErrorValue( ExcelCalcErrorCode.Value ));

			return callback(val);
		}
		/// <summary>
        /// Helper for pulling two values off the stack and calculating a value from them.
        /// </summary>
        /// <param name="numberStack">The number stack to pop from.</param>
        /// <param name="allowBoolean">True to allow booleans, false to return an error result for boolean values.</param>
        /// <param name="callback">Callback to calc a value.</param>
        /// <returns>The result of the calc.</returns>
        internal static ExcelCalcValue CalculateTwoNumbers(ExcelCalcNumberStack numberStack, bool allowBoolean, Func<double,double,ExcelCalcValue> callback)
        {
            // Arguments come off the stack in reverse order, so the second argument is popped
            // first; swapping these pops would swap the callback's parameters.
            ExcelCalcValue	v2 = numberStack.Pop();
			ExcelCalcValue	v1 = numberStack.Pop();
            // The first argument's error wins when both are errors, matching left-to-right
            // argument order.
            if (v1.IsError)
                return new ExcelCalcValue (v1.ToErrorValue());
            if (v2.IsError)
                return new ExcelCalcValue (v2.ToErrorValue());

            if(!allowBoolean)
			{
				if (v1.IsBoolean || v2.IsBoolean)
					return new ExcelCalcValue (new ExcelCalcErrorValue( ExcelCalcErrorCode.Value ));
			}

			double	val1, val2;
			if(!v1.ToDouble(out val1) || !v2.ToDouble(out val2))
				return new ExcelCalcValue (new ExcelCalcErrorValue( ExcelCalcErrorCode.Value ));

			return callback(val1, val2);
		}
		/// <summary>
        /// Helper for pulling three values off the stack and calculating a value from them.
        /// </summary>
        /// <param name="numberStack">The number stack to pop from.</param>
        /// <param name="allowBoolean">True to allow booleans, false to return an error result for boolean values.</param>
        /// <param name="callback">Callback to calc a value.</param>
        /// <returns>The result of the calc.</returns>
        internal static ExcelCalcValue CalculateThreeNumbers(ExcelCalcNumberStack numberStack, bool allowBoolean, Func<double,double,double,ExcelCalcValue> callback)
        {
            // Popped last-to-first so that val1, val2 and val3 reach the callback in argument
            // order.
            ExcelCalcValue	v3 = numberStack.Pop();
            ExcelCalcValue	v2 = numberStack.Pop();
            ExcelCalcValue	v1 = numberStack.Pop();
            // Errors are reported in argument order, so the first erroring argument decides the
            // result.
            if (v1.IsError)
                return new ExcelCalcValue (v1.ToErrorValue());
            if (v2.IsError)
                return new ExcelCalcValue (v2.ToErrorValue());
            if (v3.IsError)
                return new ExcelCalcValue (v3.ToErrorValue());

            if(!allowBoolean)
			{
				if (v1.IsBoolean || v2.IsBoolean || v3.IsBoolean)
					return new ExcelCalcValue (new ExcelCalcErrorValue( ExcelCalcErrorCode.Value ));
			}

			double	val1, val2, val3;
			if(!v1.ToDouble(out val1) ||
			   !v2.ToDouble(out val2) ||
			   !v3.ToDouble(out val3))
				return new ExcelCalcValue (new ExcelCalcErrorValue( ExcelCalcErrorCode.Value ));

			return callback(val1, val2, val3);
		}
        /// <summary>
        /// Gets a cached list of values or creates a new one.
        /// </summary>
        internal static List<ExcelCalcValue> GetValueList(int preferredCapacity)
        {
            // The pool is created on first use because a ThreadStatic initializer would run only
            // on the first thread.
            if (_cachedValueList == null)
            {
                _cachedValueList = new List<List<ExcelCalcValue>>(10);
            }

            List<ExcelCalcValue> list;
            // Lists are taken from the end so removal does not shift the rest of the pool;
            // preferredCapacity only applies to a newly created list, and a reused list keeps
            // whatever capacity it already had.
            if (_cachedValueList.Count > 0)
            {
                int back = _cachedValueList.Count - 1;
                list = _cachedValueList[back];
                _cachedValueList.RemoveAt(back);
            }
            else
            {
                list = new List<ExcelCalcValue>(preferredCapacity);
            }

            return list;
        }
        /// <summary>
        /// Caches a list of values.
        /// </summary>
        internal static void CacheValueList(List<ExcelCalcValue> list)
        {
            if (_cachedValueList == null)
            {
                _cachedValueList = new List<List<ExcelCalcValue>>(10);
            }

            // At most 10 lists are kept; extra returned lists are simply dropped for the garbage
            // collector. A list must not be used by the caller after it is returned here, because
            // it is cleared and may be handed out again.
            if (_cachedValueList.Count < 10)
            {
                list.Clear();
                _cachedValueList.Add(list);
            }
        }
        /// <summary>
        /// Gets a cached list of doubles or creates a new one.
        /// </summary>
        internal static List<double> GetDoubleList(int preferredCapacity)
        {
            // Same pooling rules as the value lists: created per thread on first use, taken from
            // the end, capacity honoured only for new lists.
            if (_cachedDoubleList == null)
            {
                _cachedDoubleList = new List<List<double>>(10);
            }

            List<double> list;
            if (_cachedDoubleList.Count > 0)
            {
                int back = _cachedDoubleList.Count - 1;
                list = _cachedDoubleList[back];
                _cachedDoubleList.RemoveAt(back);
            }
            else
            {
                list = new List<double>(preferredCapacity);
            }

            return list;
        }
        /// <summary>
        /// Caches a list of doubles.
        /// </summary>
        internal static void CacheDoubleList(List<double> list)
        {
            if (_cachedDoubleList == null)
            {
                _cachedDoubleList = new List<List<double>>(10);
            }

            // Capped at 10 pooled lists; the list is cleared so the next taker always gets an
            // empty one.
            if (_cachedDoubleList.Count < 10)
            {
                list.Clear();
                _cachedDoubleList.Add(list);
            }
        }

        /// <summary>
        /// Sum of squared deviations from the supplied mean; e.g. values 1, 2, 3 with mean 2 give 1
        /// + 0 + 1 = 2. An empty list gives 0.
        /// </summary>
        internal static double DevSq(List<Double> values, double mean)
        {
            double devSq = 0;
            for (int i = 0; i < values.Count; ++i)
            {
                double dev = values[i] - mean;
                devSq += dev * dev;
            }
            return devSq;
        }

        internal static double DevSq(List<double> values)
        {
            double sum = Sum(values);
            // An empty list makes the mean 0/0 = NaN, so the result is NaN rather than an
            // exception.
            double mean = Mean(values.Count, sum);
            return DevSq(values, mean);
        }

        internal static double Mean(int count, double sum)
        {
            // Floating-point division, so a zero count gives NaN or infinity instead of throwing.
            return sum / count;
        }

        internal static double Sum(List<Double> values)
        {
            double sum = 0;
            for (int i = 0; i < values.Count; ++i)
            {
                sum += values[i];
            }
            return sum;
        }

        /// <summary>
        /// Sample deviation divides by n - 1, population by n; e.g. devSq 2 over 3 values gives
        /// sqrt(2/2) = 1 for a sample and sqrt(2/3) for a population. A single-value sample divides
        /// by zero and gives NaN or infinity.
        /// </summary>
        internal static double StDev(double devSq, int valueCount, bool isSamplePopulation)
        {
            int count = valueCount;
            if (isSamplePopulation)
            {
                --count;
            }

            return Math.Sqrt(devSq / count);
        }

        /// <summary>
        /// Same divisor rule as StDev without the square root; e.g. 1, 2, 3 gives 1 as a sample and
        /// about 0.667 as a population.
        /// </summary>
        internal static double Var(List<double> values, bool isSamplePopulation)
        {
            double devSq = DevSq(values);

            int count = values.Count;
            if (isSamplePopulation)
            {
                --count;
            }

            return devSq / count;
        }

        /// <summary>
        /// Normal density; e.g. x equal to the mean with stDev 1 gives 1/SqrtTwoPI, about 0.3989. A
        /// zero stDev divides by zero.
        /// </summary>
        internal static double NormalPdf(double x, double mean, double stDev)
        {
            return Math.Exp(-0.5 * (x - mean) * (x - mean) / (stDev * stDev))
                / (SqrtTwoPI * stDev);
        }

        /// <summary>
        /// An empty list gives 0/0 = NaN.
        /// </summary>
        internal static double Average(List<double> values)
        {
            double sum = 0;
            for (int i = 0; i < values.Count; ++i)
            {
                sum += values[i];
            }
            return sum / values.Count;
        }

        internal static double StandardNormalPdf(double x)
        {
            return Math.Exp(-0.5 * x * x) / SqrtTwoPI;
        }

        internal static double Product(List<double> values)
        {
            // An empty list gives 0 rather than the multiplicative identity 1.
            if (values.Count == 0)
            {
                return 0;
            }

            double product = 1;
            for (int i = 0; i < values.Count; ++i)
            {
                product *= values[i];
            }
            return product;
        }

        /// <summary>
        /// Calcs values and passes the results to a method.
        /// </summary>
        /// <param name="values">The values to calc.</param>
        /// <param name="flags">Flags to process the values.</param>
        /// <param name="function">The function to call to get the final result.</param>
        internal static ExcelCalcValue Calculate(IList<ExcelCalcValue> values, CalcArgumentFlags flags, Func<List<double>, ExcelCalcValue> function)
        {
            // The list always goes back to the pool, even when AddValues reports an error; if
            // function throws, though, it is not returned since this overload has no finally
            // block.
            List<double> list = GetDoubleList(values.Count);
            // AddValues returns null when every value was added, otherwise the error to report, so
            // the function runs only on a complete list.
            ExcelCalcValue error = CalcArgumentHelper.AddValues(values, flags, list.Add);
            if (error == null)
                error = function(list);

            CacheDoubleList(list);
            return error;
        }
		/// <summary>
		/// Calcs values and passes the results to a method.
		/// </summary>
		/// <param name="numberStack">The stack with the values.</param>
		/// <param name="argumentCount">The number of arguments on the stack.</param>
		/// <param name="flags">Flags to process the values.</param>
		/// <param name="function">The function to call to get the final result.</param>
        internal static ExcelCalcValue Calculate(ExcelCalcNumberStack numberStack, int argumentCount, CalcArgumentFlags flags, Func<List<double>, ExcelCalcValue> function)
        {
            ExcelCalcValue error;
            List<double> list = GetDoubleList(argumentCount);
            // The finally block returns the list to the pool even if the callback throws.
            try
            {
                error = CalculateItems(numberStack, argumentCount, flags, list.Add);
                if (error == null)
                    error = function(list);
            }
            finally
            {
                CacheDoubleList(list);
            }
            return error;
        }
        /// <summary>
        /// A workbook using the 1904 date system adds the adjustment flag so date values are
        /// shifted before they reach the callback.
        /// </summary>
        internal static ExcelCalcValue CalculateItems(ExcelCalcNumberStack numberStack, int argumentCount, CalcArgumentFlags flags, Action<double> itemCallback)
		{
			if (numberStack != null && numberStack.Workbook != null && numberStack.Workbook.DateSystem == Excel.DateSystem.From1904)
			{
				flags |= CalcArgumentFlags.AdjustFor1904System;
			}

			return CalcArgumentHelper.AddValues(numberStack, argumentCount, flags, itemCallback);
		}
        /// <summary>
        /// Unlike the stack overload, this one never adds the 1904 adjustment because it has no
        /// workbook to check.
        /// </summary>
        internal static ExcelCalcValue CalculateItems(IList<ExcelCalcValue> values, CalcArgumentFlags flags, Action<double> itemCallback)
		{
            return CalcArgumentHelper.AddValues(values, flags, itemCallback);
		}
		/// <summary>
		/// Calcs valid values and returns the count.
		/// </summary>
		/// <param name="values">The arguments to use.</param>
		/// <param name="flags">Flags used for how to account for the values.</param>
		/// <returns>An error result or the numeric result.</returns>
        internal static ExcelCalcValue Count(IList<ExcelCalcValue> values, CalcArgumentFlags flags)
        {
            int count = 0;
            // Each value that AddValues accepts is counted; the value itself is ignored.
            ExcelCalcValue error = CalcArgumentHelper.AddValues(values, flags, d => ++count);
            if (error == null)
                error = new ExcelCalcValue(count);
            return error;
        }
        /// <summary>
        /// Calcs valid values and returns the count.
        /// </summary>
        /// <param name="numberStack">The stack with the values.</param>
        /// <param name="argumentCount">The number of arguments on the stack.</param>
        /// <param name="flags">Flags used for how to account for the values.</param>
        /// <returns>An error result or the numeric result.</returns>
        internal static ExcelCalcValue Count(ExcelCalcNumberStack numberStack, int argumentCount, CalcArgumentFlags flags)
		{
			// The 1904 flag is added here too so date values are counted under the same rules as
			// in CalculateItems.
			if (numberStack != null && numberStack.Workbook != null && numberStack.Workbook.DateSystem == Excel.DateSystem.From1904)
			{
				flags |= CalcArgumentFlags.AdjustFor1904System;
			}

			int count = 0;
			ExcelCalcValue error = CalcArgumentHelper.AddValues(numberStack, argumentCount, flags, d => ++count);
			if (error == null)
				error = new ExcelCalcValue(count);
			return error;
		}
		/// <summary>
		/// Returns the flags used for calcing count style values.
		/// </summary>
		/// <param name="includeTextAndBooleans">True to include text conversions and booleans, false to only included actual numeric values.</param>
		/// <param name="skipHiddenColumns">True to skip hidden columns.</param>
		/// <param name="skipHiddenRows">True to skip hidden rows.</param>
		internal static CalcArgumentFlags GetCountArgumentFlags(ExcelCalcNumberStack numberStack, bool includeTextAndBooleans, bool skipHiddenColumns, bool skipHiddenRows)
		{
			// The text-and-booleans choice selects the base flag set; hidden-cell and 1904 flags
			// are added on top.
			return GetArgumentFlags(includeTextAndBooleans ? CalcArgumentFlags.ReferenceCountIncludingTextAndBooleansFlags : CalcArgumentFlags.ReferenceCountFlags, numberStack, skipHiddenColumns, skipHiddenRows);
		}
		/// <summary>
		/// Returns the flags used for calcing calc style values.
		/// </summary>
		/// <param name="includeTextAndBooleans">True to include text conversions and booleans, false to only included actual numeric values.</param>
		/// <param name="skipHiddenColumns">True to skip hidden columns.</param>
		/// <param name="skipHiddenRows">True to skip hidden rows.</param>
		internal static CalcArgumentFlags GetCalculateArgumentFlags(ExcelCalcNumberStack numberStack, bool includeTextAndBooleans, bool skipHiddenColumns, bool skipHiddenRows)
		{
			return GetArgumentFlags(includeTextAndBooleans ? CalcArgumentFlags.ReferenceCalcIncludingTextAndBooleansFlags : CalcArgumentFlags.ReferenceCalcFlags, numberStack, skipHiddenColumns, skipHiddenRows);
		}

		/// <summary>
		/// Flags are only ever added here, never cleared, so the base set passed in is always kept.
		/// </summary>
		private static CalcArgumentFlags GetArgumentFlags(CalcArgumentFlags flags, ExcelCalcNumberStack numberStack, bool skipHiddenColumns, bool skipHiddenRows)
		{
			if (skipHiddenColumns)
			{
				flags |= CalcArgumentFlags.SkipHiddenColumns;
			}

			if (skipHiddenRows)
			{
				flags |= CalcArgumentFlags.SkipHiddenRows;
			}

			if (numberStack != null &&
				numberStack.Workbook != null &&
				numberStack.Workbook.DateSystem == Excel.DateSystem.From1904)
			{
				flags |= CalcArgumentFlags.AdjustFor1904System;
			}

			return flags;
		}
	}
}
