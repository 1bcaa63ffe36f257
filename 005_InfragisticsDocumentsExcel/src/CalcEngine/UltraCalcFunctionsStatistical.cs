/*
 * Implements spreadsheet statistical functions (mode, rank, percent rank, variance, standard
 * deviation, percentile, quartile, small/large, sum of squares, squared deviations) and the sec,
 * sech and csc functions as subclasses of BuiltInFunctionBase. Each class supplies a Name,
 * argument bounds and an Evaluate override. Families share one static worker chosen by boolean
 * flags, and the worker pops its arguments from the ExcelCalcNumberStack, trailing (optional)
 * arguments first. Variance, deviation and sum functions instead hand a lambda to
 * CalcFunctionUtilities.Calculate, which supplies the collected numbers. Errors found in arguments
 * are returned as the function's value rather than thrown.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.CalcEngine
{
	// Statistical functions


	#region UltraCalcFunctionMode
	internal class UltraCalcFunctionMode : BuiltInFunctionBase
	{
		/// <summary>
		/// mode and mode.sngl reach the shared worker with isMulti false, so a tie yields a single
		/// number.
		/// </summary>
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return UltraCalcFunctionMode.Evaluate(numberStack, argumentCount, isMulti: false);
		}

		/// <summary>
		/// Gathers every argument as a list of doubles and counts occurrences by exact double
		/// equality. It then returns the most frequent value, or #N/A when nothing repeats. Tied
		/// modes are ordered by first appearance. Example: 3,1,3,1,2 gives counts 3→2, 1→2, 2→1, so
		/// maxCount is 2 and the ties are {3,1}. mode returns 3, and mode.mult returns the row
		/// {3,1}.
		/// </summary>
		internal static ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount, bool isMulti)
		{
			// Both lists come from CalcFunctionUtilities and are handed back in the finally block
			// on every exit, including the early error returns, so neither may be stored or
			// returned.
			List<ExcelCalcValue> valueList = CalcFunctionUtilities.GetValueList(argumentCount);
			List<double> numbers = CalcFunctionUtilities.GetDoubleList(argumentCount);
			try
			{
				// The last argument sits on top of the stack, so these pops collect the arguments
				// in reverse order.
				for (int i = 0; i < argumentCount; i++)
				{
					valueList.Add(numberStack.Pop());
				}
				// Left-to-right order must be restored before counting because ties are later
				// ranked by first appearance in numbers.
				valueList.Reverse();
				for (int j = 0; j < valueList.Count; j++)
				{
					ExcelCalcValue argumentValue = valueList[j];
					if (argumentValue.IsError)
					{
						return new ExcelCalcValue(argumentValue.ToErrorValue());
					}
					// Arrays, array groups and enumerable references are flattened into numbers by
					// AddValue with the numeric-only flags; a non-null return reports an error and
					// ends the evaluation.
					if (argumentValue.IsArray || argumentValue.IsArrayGroup || (argumentValue.IsReference && argumentValue.ToReference().IsEnumerable))
					{
						ExcelCalcValue addValueError = CalcArgumentHelper.AddValue(argumentValue, CalcArgumentSource.Direct, CalcArgumentFlags.EnumerableNumericOnlyFlags, numbers.Add);
						if (addValueError != null)
						{
							return addValueError;
						}
					}
					else if (argumentValue.IsBoolean || argumentValue.IsString || argumentValue.IsNull)
					{
						// A boolean, text or blank passed directly, rather than inside a range or
						// array, turns the whole result into #VALUE!.
						return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
					}
					else
					{
						// Any other scalar is taken as a number.
						numbers.Add(argumentValue.ToDouble());
					}
				}
				Dictionary<double, int> countsByNumber = new Dictionary<double, int>();
				int maxCount = 0;
				for (int k = 0; k < numbers.Count; k++)
				{
					double numberValue = numbers[k];
					if (!countsByNumber.TryGetValue(numberValue, out var count))
					{
						countsByNumber[numberValue] = 1;
					}
					else
					{
						countsByNumber[numberValue] = count + 1;
						// maxCount stays 0 unless some number repeats, so data with no duplicates
						// yields #N/A.
						if (count + 1 > maxCount)
						{
							maxCount = count + 1;
						}
					}
				}
				if (maxCount == 0)
				{
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
				}
				List<double> modeList = new List<double>();
				// Dictionary enumeration order carries no guarantee, which is why a tie list is
				// re-sorted below.
				foreach (KeyValuePair<double, int> item in countsByNumber)
				{
					if (item.Value == maxCount)
					{
						modeList.Add(item.Key);
					}
				}
				if (modeList.Count > 1)
				{
					// Each comparison looks up the first index of the value in numbers, so ties
					// come out in order of first appearance whatever order the dictionary gave.
					modeList.Sort((double x, double y) => numbers.IndexOf(x).CompareTo(numbers.IndexOf(y)));
					if (isMulti)
					{
						ExcelCalcValue[,] modeArray = new ExcelCalcValue[1, modeList.Count];
						for (int l = 0; l < modeList.Count; l++)
						{
							modeArray[0, l] = new ExcelCalcValue(modeList[l]);
						}
						return new ExcelCalcValue(modeArray);
					}
				}
				// Reached for a single mode, or for a tie when isMulti is false; mode.mult with
				// only one mode therefore returns a scalar rather than a one-cell array.
				return new ExcelCalcValue(modeList[0]);
			}
			finally
			{
				CalcFunctionUtilities.CacheDoubleList(numbers);
				CalcFunctionUtilities.CacheValueList(valueList);
			}
		}

		public override string Name
		{
			get
			{
				return "mode";
			}
		}

		public override int MinArgs
		{
			get
			{
				return 1;
			}
		}

		public override int MaxArgs
		{
			get
			{
				return int.MaxValue;
			}
		}

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return base.DoesParameterAllowIntermediateResultArray(parameterIndex, isCreatedFromRegionReference);
		}
	}
	#endregion UltraCalcFunctionMode

	#region UltraCalcFunctionModeMult
	/// <summary>
	/// Same worker with isMulti true, so tied modes come back as a one-row array; the argument
	/// bounds are inherited from mode.
	/// </summary>
	internal class UltraCalcFunctionModeMult : UltraCalcFunctionMode
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return UltraCalcFunctionMode.Evaluate(numberStack, argumentCount, isMulti: true);
		}

		public override string Name
		{
			get
			{
				return "mode.mult";
			}
		}
	}
	#endregion UltraCalcFunctionModeMult

	#region UltraCalcFunctionModeSngl
	/// <summary>
	/// Inherits mode's Evaluate unchanged and differs from it only by Name.
	/// </summary>
	internal class UltraCalcFunctionModeSngl : UltraCalcFunctionMode
	{
		public override string Name
		{
			get
			{
				return "mode.sngl";
			}
		}
	}
	#endregion UltraCalcFunctionModeSngl

	// Rank Of Functions

	#region UltraCalcFunctionRankBase
	internal abstract class UltraCalcFunctionRankBase : BuiltInFunctionBase
	{
		/// <summary>
		/// Ranks a number within a grid of values by counting, in one pass, the numeric cells
		/// larger than and equal to it. Descending rank is countLarger + 1. Ascending rank is one
		/// plus the number of smaller cells, derived from the grid size. When average is set, half
		/// the tie width is added. A number that matches no cell gives #N/A.
		/// </summary>
		internal static ExcelCalcValue Rank(ExcelCalcNumberStack numberStack, int argumentCount, bool average)
		{
			bool descending = true;

			// The optional order argument is on top; when it converts to false the rank stays
			// descending, otherwise it becomes ascending.
			if (argumentCount == 3)
			{
				ExcelCalcValue arg = numberStack.Pop();
				descending = !arg.ToBoolean();
			}

			// arg2 is the range (second argument) and arg3 the number being ranked (first
			// argument). Only the number is checked for an error here; errors inside the range
			// surface during the scan.
			ExcelCalcValue arg2 = numberStack.Pop();
			ExcelCalcValue arg3 = numberStack.Pop();

			if (arg3.IsError)
			{
				return new ExcelCalcValue(arg3.ToErrorValue());
			}

			double d = arg3.ToDouble();

			// ToArrayProxy lets a single value, an array or a range be walked as a rows × columns
			// grid.
			ArrayProxy array = arg2.ToArrayProxy();

			int rows = array.GetLength(0);
			int columns = array.GetLength(1);
			int countEqual = 0;
			int countLarger = 0;
			int countOfStringsAndNulls = 0;

			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < columns; j++)
				{
					ExcelCalcValue value = array[i, j];

					if (value.IsError)
					{
						return new ExcelCalcValue(value.ToErrorValue());
					}

					// Booleans, text and blanks are neither compared nor ranked, but they are
					// counted so the ascending rank can subtract them from the grid size.
					if (value.IsNull || value.IsString || value.IsBoolean)
					{
						countOfStringsAndNulls++;
						continue;
					}

					double d2 = value.ToDouble();
					int compare = d.CompareTo(d2);

					if (compare < 0)	// d < d2
					{
						countLarger++;
					}
					else if (compare == 0)	// d == d2
					{
						countEqual++;	
					}
				}
			}

			if (countEqual == 0)
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
			}

			// Example: grid {5,3,3,1} and number 3 give countLarger 1 and countEqual 2. Descending
			// rank is 1; ascending rank is 4 − (0 + 1 + 2) = 1. Both become 2 after the + 1 below.
			int rank = descending ? countLarger : (columns * rows - (countOfStringsAndNulls + countLarger + countEqual));

			double result = rank + 1.0;

			if (average)
			{
				// rank.avg adds half the extra tied positions: in the example, 2 + (2 − 1) / 2 =
				// 2.5.
				result += ((countEqual - 1) / 2.0);
			}

			return new ExcelCalcValue(result);
		}

		public override int MaxArgs
		{
			get
			{
				return 3;
			}
		}

		public override int MinArgs
		{
			get
			{
				return 2;
			}
		}
	}
	#endregion UltraCalcFunctionRankBase

	#region UltraCalcFunctionRank
	/// <summary>
	/// Ties take the best (lowest) rank number.
	/// </summary>
	internal class UltraCalcFunctionRank : UltraCalcFunctionRankBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return UltraCalcFunctionRankBase.Rank(numberStack, argumentCount, average: false);
		}

		public override string Name
		{
			get
			{
				return "rank";
			}
		}
	}
	#endregion UltraCalcFunctionRank

	#region UltraCalcFunctionRankEqual
	/// <summary>
	/// Identical worker call to rank; only the Name differs.
	/// </summary>
	internal class UltraCalcFunctionRankEqual : UltraCalcFunctionRankBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return UltraCalcFunctionRankBase.Rank(numberStack, argumentCount, average: false);
		}

		public override string Name
		{
			get
			{
				return "rank.eq";
			}
		}
	}
	#endregion UltraCalcFunctionRankEqual

	#region UltraCalcFunctionRankAverage
	/// <summary>
	/// Same counting as rank, but tied values receive the average of the positions they span.
	/// </summary>
	internal class UltraCalcFunctionRankAverage : UltraCalcFunctionRankBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return UltraCalcFunctionRankBase.Rank(numberStack, argumentCount, average: true);
		}

		public override string Name
		{
			get
			{
				return "rank.avg";
			}
		}
	}
	#endregion UltraCalcFunctionRankAverage

	// Percent Rank Functions

	#region UltraCalcFunctionPercentRankBase
	internal abstract class UltraCalcFunctionPercentRankBase : BuiltInFunctionBase
	{
		/// <summary>
		/// Finds the relative position of x among the numeric values in a grid, scanning once
		/// without sorting. When x occurs, the result is (values below x) / (n − 1). When x is
		/// absent, the result is interpolated linearly between its nearest lower and higher
		/// neighbours. The exclusive variant instead divides (below + 1) by (n + 1). The result is
		/// then passed through MathUtilities.Truncate with the significance digit count.
		/// </summary>
		internal static ExcelCalcValue PercentRank(ExcelCalcNumberStack numberStack, int argumentCount, bool exclusive)
		{
			int significance = 3;

			// The optional significance argument is on top; it defaults to 3 and must be at least
			// 1 after ToInt, otherwise #NUM!.
			if (argumentCount == 3)
			{
				ExcelCalcValue sigValue = numberStack.Pop();

				significance = sigValue.ToInt();
				if (significance < 1) return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}

			// arg2 is the value x (second argument) and arg3 the array (first argument).
			ExcelCalcValue arg2 = numberStack.Pop();
			ExcelCalcValue arg3 = numberStack.Pop();

			if (arg2.IsError)
			{
				return new ExcelCalcValue(arg2.ToErrorValue());
			}

			double d = arg2.ToDouble();

			ArrayProxy array = arg3.ToArrayProxy();

			int rows = array.GetLength(0);
			int columns = array.GetLength(1);
			int matchCount = 0;
			int less = 0;
			int stringOrBlankCount = 0;

			// lessPivot tracks the smallest value above d seen so far, and greaterCount its
			// copies. greaterPivot tracks the largest value below d, and lessCount its copies.
			// less holds the other values below d, so less + lessCount is always the count of
			// values below d.
			double lessPivot = Double.PositiveInfinity;
			double greaterPivot = Double.NegativeInfinity;

			int greaterCount = 0, lessCount = 0;

			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < columns; j++)
				{
					ExcelCalcValue excelArg = array[i, j];

					if (excelArg.IsError)
					{
						return new ExcelCalcValue(excelArg.ToErrorValue());
					}

					if (excelArg.IsNull || excelArg.IsString || excelArg.IsBoolean)
					{
						stringOrBlankCount++;
						continue;
					}

					double d2 = excelArg.ToDouble();

					int compare = d.CompareTo(d2);

					if (compare == 0)
					{
						// At the first exact match the neighbours are no longer needed. Copies of
						// the lower neighbour fold into less and both neighbour counts reset, so a
						// match skips interpolation later.
						if (matchCount == 0)
						{
							less += lessCount;
							lessCount = greaterCount = 0;
						}

						matchCount++;
					}
					else if (compare < 0)
					{
						// Larger values only serve as the upper neighbour for interpolation, so
						// they are ignored once a match exists.
						if (matchCount == 0)
						{
							compare = lessPivot.CompareTo(d2);

							if (compare == 0)
							{
								greaterCount++;
							}
							else if (compare > 0)
							{
								greaterCount = 1;
								lessPivot = d2;
							}
						}
					}
					else
					{
						// After a match, every smaller value simply counts toward less.
						if (matchCount != 0)
						{
							less++;
						}
						else
						{					
							// Before any match, copies of the largest value below d are kept apart
							// in lessCount; when a still larger one below d arrives, those copies
							// move into less.
							compare = d2.CompareTo(greaterPivot);

							if (compare < 0)
							{
								less++;
							}
							else if (compare == 0)
							{
								lessCount++;
							}
							else
							{
								less += lessCount;
								lessCount = 1;
								greaterPivot = d2;
							}
						}
					}
				}
			}

			// count is the number of numeric cells only.
			int count = columns * rows - stringOrBlankCount;

			if (count == 0)
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
			}

			// If every numeric value equals x, a single value gives 1 and several give 0.
			if (count == matchCount)
			{
				return new ExcelCalcValue(count == 1 ? 1.0 : 0.0);
			}

			// Adding one to less and two to count turns the later less / (count − 1) into (below +
			// 1) / (n + 1).
			if (exclusive)
			{
				less++;
				count += 2;
			}

			double result;

			if (matchCount == 0)
			{
				// Without a match, x must lie strictly between two data values; with no neighbour
				// on either side the result is #N/A.
				if (greaterCount == 0 || lessCount == 0)
				{
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
				}

				// Example: {1,2,4} with x = 3 leaves less 1, lessCount 1 (value 2) and lessPivot
				// 4, so count is 3. min = 1/2 = 0.5, max = 2/2 = 1, factor = (3 − 2) / (4 − 2) =
				// 0.5, and the result is 0.75.
				double min = (less + lessCount - 1) / (double)(count - 1);
				double max = (less + lessCount) / (double)(count - 1);
				double factor = (d - greaterPivot) / (lessPivot - greaterPivot);

				result = min + factor * (max - min);
			}
			else if (less == 0)
			{
				result = 0.0;
			}
			else
			{
				// Example: {1,2,2,4} with x = 2 gives less 1 and count 4, so the result is 1/3,
				// which then goes to Truncate with the significance digits.
				result = less / (double)(count - 1);
			}

			result = MathUtilities.Truncate(result, significance);

			return new ExcelCalcValue(result);
		}

		public override int MaxArgs
		{
			get
			{
				return 3;
			}
		}

		public override int MinArgs
		{
			get
			{
				return 2;
			}
		}
	}
	#endregion UltraCalcFunctionPercentRankBase

	#region UltraCalcFunctionPercentRank
	/// <summary>
	/// Same inclusive computation as percentrank.inc.
	/// </summary>
	internal class UltraCalcFunctionPercentRank : UltraCalcFunctionPercentRankBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return UltraCalcFunctionPercentRankBase.PercentRank(numberStack, argumentCount, false);
		}

		public override string Name
		{
			get
			{
				return "percentrank";
			}
		}
	}
	#endregion UltraCalcFunctionPercentRank

	#region UltraCalcFunctionPercentRankInclusive
	internal class UltraCalcFunctionPercentRankInclusive : UltraCalcFunctionPercentRankBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return UltraCalcFunctionPercentRankBase.PercentRank(numberStack, argumentCount, false);
		}

		public override string Name
		{
			get
			{
				return "percentrank.inc";
			}
		}
	}
	#endregion UltraCalcFunctionPercentRankInclusive

	#region UltraCalcFunctionPercentRankExclusive
	/// <summary>
	/// Passes exclusive true, so results are (below + 1) / (n + 1) based.
	/// </summary>
	internal class UltraCalcFunctionPercentRankExclusive : UltraCalcFunctionPercentRankBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return UltraCalcFunctionPercentRankBase.PercentRank(numberStack, argumentCount, true);
		}

		public override string Name
		{
			get
			{
				return "percentrank.exc";
			}
		}
	}
	#endregion UltraCalcFunctionPercentRankExclusive

	#region UltraCalcFunctionDevSq
	/// <summary>
	/// The lambda receives the numbers collected under the Normal flags. No numbers gives #DIV/0!,
	/// one number gives 0, and otherwise the result comes from CalcFunctionUtilities.DevSq.
	/// </summary>
	internal class UltraCalcFunctionDevSq : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.Calculate(numberStack, argumentCount, CalcArgumentFlags.Normal,
				(List<double> values) =>
				{
					if (values.Count == 0)
					{
						return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));
					}
					else if (values.Count == 1)
					{
						return new ExcelCalcValue(0.0);
					}
					else
					{
						double d = CalcFunctionUtilities.DevSq(values);
						return new ExcelCalcValue(d);
					}
				});
		}

		public override string Name
		{
			get
			{
				return "devsq";
			}
		}

		public override int MinArgs
		{
			get
			{
				return 1;
			}
		}

		public override int MaxArgs
		{
			get
			{
				return int.MaxValue;
			}
		}
	}
	#endregion UltraCalcFunctionDevSq

	#region UltraCalcFunctionSumSq
	/// <summary>
	/// Sums the squares of the collected numbers, for example 1, 2, 3 gives 1 + 4 + 9 = 14; no
	/// numbers gives 0 rather than an error.
	/// </summary>
	internal class UltraCalcFunctionSumSq : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.Calculate(numberStack, argumentCount, CalcArgumentFlags.Normal,
					(List<double> values) =>
					{
						if (values.Count == 0)
						{
							return new ExcelCalcValue(0.0);
						}
						else
						{
							double sum = 0.0;
							for (int i = 0; i < values.Count; i++)
							{
								sum += values[i] * values[i];
							}
							return new ExcelCalcValue(sum);
						}
					});
		}

		public override string Name
		{
			get
			{
				return "sumsq";
			}
		}

		public override int MinArgs
		{
			get
			{
				return 1;
			}
		}

		public override int MaxArgs
		{
			get
			{
				return int.MaxValue;
			}
		}
	}
	#endregion UltraCalcFunctionSumSq

	// Variance Functions

	#region UltraCalcFunctionVarBase
	internal abstract class UltraCalcFunctionVarBase : BuiltInFunctionBase
	{
		/// <summary>
		/// Shared bounds for the variance functions: at least one argument, with no practical upper
		/// limit.
		/// </summary>
		public override int MinArgs
		{
			get
			{
				return 1;
			}
		}

		public override int MaxArgs
		{
			get
			{
				return Int32.MaxValue;
			}
		}
	}
	#endregion UltraCalcFunctionVarBase

	#region UltraCalcFunctionVar_S
	/// <summary>
	/// Collects with the Normal flags and passes true to UltraCalcFunctionVar.Evaluate, the same
	/// flag vara uses.
	/// </summary>
	internal class UltraCalcFunctionVar_S : UltraCalcFunctionVarBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.Calculate(numberStack, argumentCount, CalcArgumentFlags.Normal,
				l => UltraCalcFunctionVar.Evaluate(l, true));
		}

		public override string Name
		{
			get
			{
				return "var.s";
			}
		}
	}
	#endregion UltraCalcFunctionVar_S

	#region UltraCalcFunctionVarA
	/// <summary>
	/// NormalA flags change which values are collected; the flag passed to UltraCalcFunctionVar is
	/// the same as var.s.
	/// </summary>
	internal class UltraCalcFunctionVarA : UltraCalcFunctionVarBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.Calculate(numberStack, argumentCount, CalcArgumentFlags.NormalA,
				l => UltraCalcFunctionVar.Evaluate(l, true));
		}

		public override string Name
		{
			get
			{
				return "vara";
			}
		}
	}
	#endregion UltraCalcFunctionVarA

	#region UltraCalcFunctionVarP
	/// <summary>
	/// Passes false to UltraCalcFunctionVar.Evaluate; this matches var.p, which differs only by
	/// Name.
	/// </summary>
	internal class UltraCalcFunctionVarP : UltraCalcFunctionVarBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.Calculate(numberStack, argumentCount, CalcArgumentFlags.Normal,
				l => UltraCalcFunctionVar.Evaluate(l, false));
		}

		public override string Name
		{
			get
			{
				return "varp";
			}
		}
	}
	#endregion UltraCalcFunctionVarP

	#region UltraCalcFunctionVar_P
	internal class UltraCalcFunctionVar_P : UltraCalcFunctionVarBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.Calculate(numberStack, argumentCount, CalcArgumentFlags.Normal,
				l => UltraCalcFunctionVar.Evaluate(l, false));
		}

		public override string Name
		{
			get
			{
				return "var.p";
			}
		}
	}
	#endregion UltraCalcFunctionVar_P

	#region UltraCalcFunctionVarPA
	/// <summary>
	/// NormalA collection combined with the false flag used by varp and var.p.
	/// </summary>
	internal class UltraCalcFunctionVarPA : UltraCalcFunctionVarBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.Calculate(numberStack, argumentCount, CalcArgumentFlags.NormalA,
				l => UltraCalcFunctionVar.Evaluate(l, false));
		}

		public override string Name
		{
			get
			{
				return "varpa";
			}
		}
	}
	#endregion UltraCalcFunctionVarPA

	// StDev Functions

	#region UltraCalcFunctionStDevBase
	internal abstract class UltraCalcFunctionStDevBase : BuiltInFunctionBase
	{
		public override int MinArgs
		{
			get
			{
				return 1;
			}
		}

		public override int MaxArgs
		{
			get
			{
				return int.MaxValue;
			}
		}

		/// <summary>
		/// An intermediate result array is allowed only when the parameter was not created from a
		/// region reference.
		/// </summary>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return !isCreatedFromRegionReference;
		}
	}
	#endregion UltraCalcFunctionStDevBase

	#region UltraCalcFunctionStDev_S
	/// <summary>
	/// Normal flags with true passed to UltraCalcFunctionStdev.Evaluate; stdeva uses the same flag
	/// with NormalA collection.
	/// </summary>
	internal class UltraCalcFunctionStDev_S : UltraCalcFunctionStDevBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.Calculate(numberStack, argumentCount, CalcArgumentFlags.Normal,
				l => UltraCalcFunctionStdev.Evaluate(l, true));
		}

		public override string Name
		{
			get
			{
				return "stdev.s";
			}
		}
	}
	#endregion UltraCalcFunctionStDev_S

	#region UltraCalcFunctionStDevA
	internal class UltraCalcFunctionStDevA : UltraCalcFunctionStDevBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.Calculate(numberStack, argumentCount, CalcArgumentFlags.NormalA,
				l => UltraCalcFunctionStdev.Evaluate(l, true));
		}

		public override string Name
		{
			get
			{
				return "stdeva";
			}
		}
	}
	#endregion UltraCalcFunctionStDevA

	#region UltraCalcFunctionStDevP
	/// <summary>
	/// Normal flags with false passed to UltraCalcFunctionStdev.Evaluate; stdev.p is identical
	/// apart from Name.
	/// </summary>
	internal class UltraCalcFunctionStDevP : UltraCalcFunctionStDevBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.Calculate(numberStack, argumentCount, CalcArgumentFlags.Normal,
				l => UltraCalcFunctionStdev.Evaluate(l, false));
		}

		public override string Name
		{
			get
			{
				return "stdevp";
			}
		}
	}
	#endregion UltraCalcFunctionStDevP

	#region UltraCalcFunctionStDev_P
	internal class UltraCalcFunctionStDev_P : UltraCalcFunctionStDevBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.Calculate(numberStack, argumentCount, CalcArgumentFlags.Normal,
				l => UltraCalcFunctionStdev.Evaluate(l, false));
		}

		public override string Name
		{
			get
			{
				return "stdev.p";
			}
		}
	}
	#endregion UltraCalcFunctionStDev_P

	#region UltraCalcFunctionStDevPA
	/// <summary>
	/// NormalA collection with the false flag.
	/// </summary>
	internal class UltraCalcFunctionStDevPA : UltraCalcFunctionStDevBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.Calculate(numberStack, argumentCount, CalcArgumentFlags.NormalA,
				l => UltraCalcFunctionStdev.Evaluate(l, false));
		}

		public override string Name
		{
			get
			{
				return "stdevpa";
			}
		}
	}
	#endregion UltraCalcFunctionStDevPA

	// Percentile Functions

	#region UltraCalcFunctionPercentileBase
	internal abstract class UltraCalcFunctionPercentileBase : BuiltInFunctionBase
	{
		/// <summary>
		/// Validates k, gathers and sorts the numbers, and interpolates linearly between the two
		/// sorted values around position (n − 1) × k. Quartiles map their argument to k first. The
		/// exclusive variant rescales k from [1/(n+1), 1 − 1/(n+1)] onto [0,1], so one
		/// interpolation serves every variant.
		/// </summary>
		internal static ExcelCalcValue Percentile(ExcelCalcNumberStack numberStack, bool exclusive, bool quartile)
		{
			// k is on top of the stack; arg2 is the array.
			ExcelCalcValue arg = numberStack.Pop();
			ExcelCalcValue arg2 = numberStack.Pop();

			if (arg.IsError)
			{
				return new ExcelCalcValue(arg.ToErrorValue());
			}

			double d = arg.ToDouble();

			if (quartile)
			{
				// The quartile number is truncated and divided by 4, so 2.7 becomes 2 and then
				// 0.5. Inclusive accepts 0 up to just under 5 (so 4.x maps to 1.0); exclusive
				// accepts 1 up to just under 4.
				if (exclusive)
				{
					if (d < 1 || d >= 4)
						return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
				}
				else
				{
					if (d < 0 || d >= 5)
						return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
				}
			
				d = ((int)d) / (double)4;
			}
			else 
			{
				if (d < 0 || d > 1)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

				// Exclusive percentiles also reject exactly 0 and 1.
				if (exclusive)
				{
					if (d == 0 || d == 1)
						return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
				}
			}


			List<double> values = new List<double>();

			// Numeric-only collection; a non-null return is an error that becomes the result.
			ExcelCalcValue excelArg = CalcArgumentHelper.AddValue(arg2, CalcArgumentSource.Direct, CalcArgumentFlags.EnumerableNumericOnlyFlags, values.Add);

			if (excelArg != null)
			{
				return excelArg;
			}

			if (values.Count == 0)
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}


			// b = 1/(n+1) is the smallest fraction the exclusive form can reach: with n = 4, b is
			// 0.2, so k must lie in [0.2, 0.8].
			double b = (double)1 / (values.Count + 1);
			

			if (exclusive)
			{
				if (d < b || d + b > 1)
				{
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
				}
			}

			// A single value is the answer for any accepted k.
			double result = values[0];

			if (values.Count > 1)
			{
				if (exclusive)
				{
					// Example: n = 4 and k = 0.5 give (0.5 − 0.2) / (1 − 0.4) = 0.5.
					d = ((d - b) * (1 / (1 - b * 2)));

				}

				values.Sort();

				// c is the fraction step between adjacent sorted positions, pos is the integer
				// part of (n − 1) × d, and rem is the fraction between pos and pos + 1. Example:
				// {1,2,3,4} with k = 0.4 gives 1.2, so pos is 1, rem is about 0.2 and the result
				// is about 2.2.
				double c = (double)1 / (values.Count - 1);

				double rem = (d % c) / c;

				int pos = (int)((values.Count - 1) * d);

				result = values[pos];

				// At d = 1, pos is already the last index, so there is no next value to
				// interpolate toward.
				if (pos < values.Count - 1 && rem != 0)
				{					
					result += (values[pos + 1] - values[pos]) * rem;
				}
			}

			return new ExcelCalcValue(result);
		}

		public override int MaxArgs
		{
			get
			{
				return 2;
			}
		}

		public override int MinArgs
		{
			get
			{
				return 2;
			}
		}
	}
	#endregion UltraCalcFunctionPercentileBase

	#region UltraCalcFunctionPercentile
	internal class UltraCalcFunctionPercentile : UltraCalcFunctionPercentileBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return Percentile(numberStack, false, false);
		}

		public override string Name
		{
			get
			{
				return "percentile";
			}
		}
	}
	#endregion UltraCalcFunctionPercentile

	#region UltraCalcFunctionPercentileInclusive
	internal class UltraCalcFunctionPercentileInclusive : UltraCalcFunctionPercentileBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return Percentile(numberStack, false, false);
		}

		public override string Name
		{
			get
			{
				return "percentile.inc";
			}
		}
	}
	#endregion UltraCalcFunctionPercentileInclusive

	#region UltraCalcFunctionPercentileExclusive
	internal class UltraCalcFunctionPercentileExclusive : UltraCalcFunctionPercentileBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return Percentile(numberStack, true, false);
		}

		public override string Name
		{
			get
			{
				return "percentile.exc";
			}
		}
	}
	#endregion UltraCalcFunctionPercentileExclusive

	#region UltraCalcFunctionQuartile
	internal class UltraCalcFunctionQuartile : UltraCalcFunctionPercentileBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return Percentile(numberStack, false, true);
		}

		public override string Name
		{
			get
			{
				return "quartile";
			}
		}
	}
	#endregion UltraCalcFunctionQuartile

	#region UltraCalcFunctionQuartileInclusive
	internal class UltraCalcFunctionQuartileInclusive : UltraCalcFunctionPercentileBase
	{

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return Percentile(numberStack, false, true);
		}

		public override string Name
		{
			get
			{
				return "quartile.inc";
			}
		}
	}
	#endregion UltraCalcFunctionQuartileInclusive

	#region UltraCalcFunctionQuartileExclusive
	internal class UltraCalcFunctionQuartileExclusive : UltraCalcFunctionPercentileBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return Percentile(numberStack, true, true);
		}

		public override string Name
		{
			get
			{
				return "quartile.exc";
			}
		}
	}
	#endregion UltraCalcFunctionQuartileExclusive

	#region UltraCalcFunctionSmall
	internal class UltraCalcFunctionSmall: BuiltInFunctionBase
	{
		/// <summary>
		/// Returns the k-th smallest number, or the k-th largest when large is set, by sorting the
		/// collected numbers ascending and indexing into them.
		/// </summary>
		internal static ExcelCalcValue Calculate(ExcelCalcNumberStack numberStack, bool large)
		{
			ExcelCalcValue arg = numberStack.Pop();
			ExcelCalcValue arg2 = numberStack.Pop();

			if (arg.IsError)
			{
				return new ExcelCalcValue(arg.ToErrorValue());
			}

			double d = arg.ToDouble();

			List<double> values = new List<double>();

			ExcelCalcValue excelArg = CalcArgumentHelper.AddValue(arg2, CalcArgumentSource.Direct, CalcArgumentFlags.EnumerableNumericOnlyFlags, values.Add);

			if (excelArg != null)
			{
				return excelArg;
			}

			// k must lie between 1 and the number of numeric values; no numeric values at all also
			// gives #NUM!.
			if (d < 1 || values.Count == 0 || d > values.Count)
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}

			values.Sort();

			// Ascending order means the k-th largest sits at index n − k and the k-th smallest at
			// k − 1. Example: {5,1,4} sorts to {1,4,5}; with k = 1, small returns index 0 (value
			// 1) and large returns index 2 (value 5).
			if (large)
			{
				d = (double)values.Count - d;
			}
			else
			{
				d -= 1;
			}

			// The (int) cast truncates any fractional index.
			double smallest = values[(int)d];

			return new ExcelCalcValue(smallest);
		}

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return Calculate(numberStack, false);
		}
		public override int MaxArgs
		{
			get
			{
				return 2;
			}
		}

		public override int MinArgs
		{
			get
			{
				return 2;
			}
		}

		public override string Name
		{
			get
			{
				return "small";
			}
		}
	}
	#endregion UltraCalcFunctionSmall

	#region UltraCalcFunctionLarge
	/// <summary>
	/// Reuses the small worker with large true; argument bounds match small.
	/// </summary>
	internal class UltraCalcFunctionLarge : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return UltraCalcFunctionSmall.Calculate(numberStack, true);
		}
		public override int MaxArgs
		{
			get
			{
				return 2;
			}
		}

		public override int MinArgs
		{
			get
			{
				return 2;
			}
		}

		public override string Name
		{
			get
			{
				return "large";
			}
		}
	}
	#endregion UltraCalcFunctionLarge

	#region UltraCalcFunctionSec
	internal class UltraCalcFunctionSec : BuiltInFunctionBase
	{
		/// <summary>
		/// Arguments at or beyond these bounds give #NUM! instead of a computed secant.
		/// </summary>
		private const double MinValue = -1.34217728E+08;
		private const double MaxValue = 1.34217728E+08;

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateOneNumber(
				numberStack,
				true,
				d => d <= MinValue || d >= MaxValue 
					? new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num))
					: new ExcelCalcValue(1.0 / Math.Cos(d)));
		}

		public override string Name
		{
			get
			{
				return "sec";
			}
		}

		public override int MinArgs
		{
			get
			{
				return 1;
			}
		}

		public override int MaxArgs
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// Every parameter accepts an intermediate result array.
		/// </summary>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
	#endregion UltraCalcFunctionSec

	#region UltraCalcFunctionSecH
	internal class UltraCalcFunctionSecH : BuiltInFunctionBase
	{
		/// <summary>
		/// Same bounds as sec; inside them the result is 1 / cosh.
		/// </summary>
		private const double MinValue = -1.34217728E+08;
		private const double MaxValue = 1.34217728E+08;

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateOneNumber(
				numberStack,
				true,
				d => d <= MinValue || d >= MaxValue 
					? new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num)) 
					: new ExcelCalcValue(1.0 / Math.Cosh(d)));
		}

		public override string Name
		{
			get
			{
				return "sech";
			}
		}

		public override int MinArgs
		{
			get
			{
				return 1;
			}
		}

		public override int MaxArgs
		{
			get
			{
				return 1;
			}
		}

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
	#endregion UltraCalcFunctionSecH

	#region UltraCalcFunctionCsc
	internal class UltraCalcFunctionCsc : BuiltInFunctionBase
	{
		/// <summary>
		/// Same bounds as sec; inside them the result is 1 / sin of the argument.
		/// </summary>
		private const double MinValue = -1.34217728E+08;
		private const double MaxValue = 1.34217728E+08;

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			return CalcFunctionUtilities.CalculateOneNumber(
				numberStack,
				true,
				d => d <= MinValue || d >= MaxValue 
					? new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num))
					: new ExcelCalcValue(1.0 / Math.Sin(d))
			);
		}

		public override string Name
		{
			get
			{
				return "csc";
			}
		}

		public override int MinArgs
		{
			get
			{
				return 1;
			}
		}

		public override int MaxArgs
		{
			get
			{
				return 1;
			}
		}

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
	}
	#endregion UltraCalcFunctionCsc
}
