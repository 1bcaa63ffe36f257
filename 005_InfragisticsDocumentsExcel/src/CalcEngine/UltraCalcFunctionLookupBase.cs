/*
 * Provides the shared search used by the lookup functions. LookupValue walks an indexed range and
 * compares each element to the lookup value through CompareValues. It returns the first exact
 * match or, depending on the match type, the index of the last nearer value.
 * TryParseRangeLookupArg turns the optional range-lookup argument into a flag, and this class also
 * sets default argument counts and a dereferencing rule.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	using System;
	using System.Collections.Generic;
	using Infragistics.Documents.Core;


	internal abstract class UltraCalcFunctionLookupBase : BuiltInFunctionBase
	{
		#region CompareValues

		/// <summary>
		/// Returns null when the element is empty or of a different kind than the lookup value, so
		/// the search skips it. Otherwise it returns the sign of element versus lookup value, or 0
		/// or −1 for a pattern match.
		/// </summary>
		private static int? CompareValues(
			ExcelCalcValue testValue,
			bool lookupValueIsString,
			string lookupValueString,
			bool lookupValueIsBoolean,
			bool lookupValueBoolean,
			double lookupValueNumber,
			System.Text.RegularExpressions.Regex matchRegex)
		{
			object resolvedTestValue = testValue.GetResolvedValue();

			if (Utilities.IsNullResolved(resolvedTestValue))
				return null;

			if (lookupValueIsString)
			{
				if (!ExcelCalcValue.IsStringHelper(resolvedTestValue))
				{
					return null;
				}

				string testValueString = testValue.ToStringHelper(resolvedTestValue, testValue.Culture);

				if (matchRegex != null)
				{
					System.Text.RegularExpressions.Match match = matchRegex.Match(testValueString);

					// The pattern must cover the whole string, so a partial match counts as no
					// match.
					if (match.Success && match.Length == testValueString.Length)
						return 0;
					else
						return -1;
				}
				else
					return StringUtilities.StringCompare(testValueString, lookupValueString, testValue.Culture, System.Globalization.CompareOptions.IgnoreCase);

			}
			else if (lookupValueIsBoolean)
			{
				if (!testValue.IsBoolean)
				{
					return null;
				}

				// Boolean comparison orders false before true, so comparing a false element
				// against true gives a negative result.
				return testValue.ToBoolean().CompareTo(lookupValueBoolean);
			}
			else
			{
				double testValueNumber;
				System.Exception storedException;
				// Use helpers for conversion.  This allows us to avoid
				// double-resolving.
				if (!testValue.ToDoubleHelper(resolvedTestValue, out testValueNumber, testValue.Culture, out storedException))
				{
					return null;
				}

				return testValueNumber.CompareTo(lookupValueNumber);
			}
		}

		#endregion // CompareValues

		#region ConvertLookupValueToRegex

		protected static System.Text.RegularExpressions.Regex ConvertLookupValueToRegex(string lookupValue)
		{
			bool hasWildCards;

			return Excel.Utilities.CreateWildcardRegex(lookupValue, out hasWildCards);
		}

		#endregion // ConvertLookupValueToRegex

		#region LookupValue

		protected static int LookupValue(IEnumerable<KeyValuePair<int, ExcelCalcValue>> lookupRange, 
			ExcelCalcValue lookupValue, int matchType)
		{
			bool isString = lookupValue.IsString;
			string lookupValueString = isString ? lookupValue.ToString() : null;

			bool isBool = lookupValue.IsBoolean;
			bool lookupValueBoolean = isBool ? lookupValue.ToBoolean() : false;

			double lookupValueDouble = 0.0;
			if (!isBool && !isString)
				lookupValue.ToDouble(out lookupValueDouble);

			System.Text.RegularExpressions.Regex matchRegex = null;
			// Wildcard patterns apply only to exact-match string lookups. Approximate string
			// lookups use a case-insensitive culture compare.
			if (isString && matchType == 0)//pass and convert to regex here
				matchRegex = ConvertLookupValueToRegex(lookupValueString);
			

            int nearestValueIndex = -1;
        
            foreach (KeyValuePair<int, ExcelCalcValue> otherValue in lookupRange)
            {
                int index = otherValue.Key;
                ExcelCalcValue currentValue = otherValue.Value;

                // The element is flagged as a dynamic reference before CompareValues resolves it.
                currentValue.IsDynamicReference = true;

                int? compareValue = CompareValues(currentValue, isString, lookupValueString, isBool, lookupValueBoolean, lookupValueDouble, matchRegex);

                if (compareValue.HasValue)
                {
                    if (compareValue.Value == 0)
                    {
                        return index;
                    }

                    // For a positive match type, the last element smaller than the value is
                    // remembered; for a negative one, the last larger element. Later qualifying
                    // elements overwrite earlier ones. For example, searching for 5 in 1, 3, 7
                    // with type 1 gives index 1, the position of value 3.
                    if (matchType != 0)
                    {
                        if (matchType < 0)
                        {
                            if (compareValue.Value > 0)
                                nearestValueIndex = index;
                        }
                        else
                        {
                            if (compareValue.Value < 0)
                                nearestValueIndex = index;
                        }
                    }
                }
            }

            // The result is −1 when there was no exact match and no element qualified, or when the
            // match type is 0 and nothing matched.
            return nearestValueIndex;
		}

		#endregion // LookupValue

		#region TryParseRangeLookupArg

		/// <summary>
		/// An absent argument means true. A boolean is used as is, a date counts as true, and a
		/// number is true unless it is zero. Any other value that cannot convert makes the method
		/// return false.
		/// </summary>
		protected static bool TryParseRangeLookupArg(ExcelCalcValue rangeLookupArg, out bool rangeLookup)
		{
			rangeLookup = true;

			if (rangeLookupArg != null)
			{
				if (rangeLookupArg.IsBoolean)
				{
					rangeLookup = rangeLookupArg.ToBoolean();
				}
				else if (rangeLookupArg.IsDateTime)
				{
					rangeLookup = true;
				}
				else
				{
					double doubleValue;
					if (rangeLookupArg.ToDouble(out doubleValue))
					{
						rangeLookup = doubleValue != 0;
					}
					else
					{
						return false;
					}
				}
			}

			return true;
		}

		#endregion // TryParseRangeLookupArg

		#region MinArgs

		public override int MinArgs
		{
			get { return 3; } 
		}

		#endregion // MinArgs

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 4; } 
		}

		#endregion // MaxArgs

		#region WillParameterBeDereferenced

		/// <summary>
		/// The lookup vector stays a reference, while the other arguments are dereferenced.
		/// </summary>
		internal override bool WillParameterBeDereferenced(int parameterIndex)
		{
			// The lookup vector (argument index 1) is not dereferenced.
			if (parameterIndex == 1)
			{
				return false;
			}

			return true;
		}

        #endregion // WillParameterBeDereferenced
    }
}
