/*
 * Implements built-in worksheet functions for the calc engine: averagea, several ceiling and floor
 * variants, numbervalue, ifs, switch, concat, textjoin, countblank, usdollar and dollar, exact,
 * substitute and proper. Each class derives from BuiltInFunctionBase, directly or through
 * UltraCalcFunctionUSDollar, reports its Name, MinArgs and MaxArgs, and overrides Evaluate, which
 * pops its arguments off the ExcelCalcNumberStack. Because optional trailing arguments are popped
 * first, the last argument is always on top of the stack. Most functions check popped values for
 * errors and return the first error found before doing any work. Failures become
 * ExcelCalcErrorValue results with codes such as Value, Num, NA or Name. The classes keep no
 * fields, and only the stack's Culture is shared context, used for separators, casing, comparison
 * and formatting.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Evaluates averagea by passing the number stack and argument count to
    /// CalcFunctionUtilities.Calculate, together with a flag set and the averaging evaluator of
    /// UltraCalcFunctionAverage. It accepts from one argument up to int.MaxValue.
    /// </summary>
    internal class UltraCalcFunctionAverageA : BuiltInFunctionBase
    {
        #region Base Class Overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {

            // The flags are OR-ed into one set that governs how every averagea argument is
            // gathered. The averaging itself is done by the delegate, not by this class.
            return CalcFunctionUtilities.Calculate(numberStack, argumentCount,
                    CalcArgumentFlags.SkipEmptyReferences |
                    CalcArgumentFlags.TreatIndirectStringsAsZero |
                    // logicals are not well supported in arrays. sort of always treated as 0s and 1s
					CalcArgumentFlags.IgnoreArrayBoolean |
                    CalcArgumentFlags.TreatNullAsZero,
                UltraCalcFunctionAverage.Evaluate);
        }

        /// <summary>
        /// Reports every parameter index as enumerable, so any averagea argument may be a range or
        /// an array rather than a single value.
        /// </summary>
        public override bool CanParameterBeEnumerable(int parameterIndex)
        {
            return true;
        }

        #endregion //Base Class Overrides	
    
        #region Properties

        #region Public

        public override string Name
        {
            get { return "averagea"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return int.MaxValue; }
        }

        #endregion //Public

        #endregion //Properties		
    }

    /// <summary>
    /// Rounds a number up, toward positive infinity, to a multiple of the absolute significance;
    /// the significance defaults to 1 when omitted.
    /// </summary>
    internal class UltraCalcFunctionCeilingPrecise : BuiltInFunctionBase
    {
        #region Base Class Overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue significanceValue = null;

            // When given, the significance is the second argument and therefore sits on top of the
            // stack, so it must be popped before the number.
            if (argumentCount == 2)
                significanceValue = numberStack.Pop();

            ExcelCalcValue numberValue = numberStack.Pop();
            // The number's error is checked before the significance's, so when both are errors the
            // number's error is the one returned.
            if (numberValue.IsError)
            {
                return new ExcelCalcValue(numberValue.ToErrorValue());
            }

            if (significanceValue != null && significanceValue.IsError)
            {
                return new ExcelCalcValue(significanceValue.ToErrorValue());
            }

            
            double number = numberValue.ToDouble();

            double significance = significanceValue == null ? 1 : significanceValue.ToDouble();

            // Only the magnitude of significance matters: 5.5 with -2 is treated as 5.5 with 2,
            // and 5.5 / 2 = 2.75 ceils to 3, giving 6.
            if (significance < 0)
                significance *= -1;
            
            
            // A zero significance returns 0 instead of dividing by zero; a zero number
            // short-circuits to the same result.
            if (number == 0 || significance == 0)
                return new ExcelCalcValue(0d);

            // Math.Ceiling moves toward positive infinity, so negative numbers move toward zero.
            // For example, -5.5 with significance 2 gives -2.75, ceiled to -2, times 2 is -4. The
            // product passes through MathUtilities.RoundToExcelDisplayValue before it is wrapped.
            double value = MathUtilities.RoundToExcelDisplayValue( Math.Ceiling((number / significance)) * significance);
            return new ExcelCalcValue(value);
        }

        #endregion //Base Class Overrides	
    
        #region Properties

        #region Public

        public override string Name
        {
            get { return "ceiling.precise"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 2; }
        }

        #endregion //Public

        #endregion //Properties		
    }

    /// <summary>
    /// Computes iso.ceiling with the same steps as ceiling.precise: errors are checked number
    /// first, the significance is made positive, zero inputs return 0, and the result is the
    /// ceiling of the quotient times the significance.
    /// </summary>
    internal class UltraCalcFunctionIsoCeiling : BuiltInFunctionBase
    {
        #region Base Class Overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue significanceValue = null;

            if (argumentCount == 2)
                significanceValue = numberStack.Pop();

            ExcelCalcValue numberValue = numberStack.Pop();
            if (numberValue.IsError)
            {
                return new ExcelCalcValue(numberValue.ToErrorValue());
            }

            if (significanceValue != null && significanceValue.IsError)
            {
                return new ExcelCalcValue(significanceValue.ToErrorValue());
            }


            double number = numberValue.ToDouble();

            double significance = significanceValue == null ? 1 : significanceValue.ToDouble();

            // Flipping a negative significance means -5.5 with -2 is treated as -5.5 with 2: -2.75
            // ceils to -2, giving -4.
            if (significance < 0)
                significance *= -1;


            if (number == 0 || significance == 0)
                return new ExcelCalcValue(0d);

            double value = MathUtilities.RoundToExcelDisplayValue(Math.Ceiling((number / significance)) * significance);
            return new ExcelCalcValue(value);
        }

        #endregion //Base Class Overrides	
    
        #region Properties

        #region Public

        public override string Name
        {
            get { return "iso.ceiling"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 2; }
        }

        #endregion //Public

        #endregion //Properties		
    }

    /// <summary>
    /// Unlike the precise variants, ecma.ceiling requires both arguments (MinArgs is 2) and keeps
    /// the sign of the significance.
    /// </summary>
    internal class UltraCalcFunctionEcmaCeiling : BuiltInFunctionBase
    {
        #region Base Class Overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue significanceValue = null;

            if (argumentCount == 2)
                significanceValue = numberStack.Pop();

            ExcelCalcValue numberValue = numberStack.Pop();
            if (numberValue.IsError)
            {
                return new ExcelCalcValue(numberValue.ToErrorValue());
            }

            if (significanceValue != null && significanceValue.IsError)
            {
                return new ExcelCalcValue(significanceValue.ToErrorValue());
            }


            double number = numberValue.ToDouble();

            double significance = significanceValue == null ? 1 : significanceValue.ToDouble();


            // This zero check runs before the sign check, so 0 with significance -1 returns 0
            // rather than #NUM.
            if (number == 0 || significance == 0)
                return new ExcelCalcValue(0d);

            // A positive number with a negative significance is rejected with #NUM, while a
            // negative number with a negative significance goes on to be computed.
            if (significance < 0 && number > 0)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

            // With both values negative the quotient is positive: -5.5 / -2 = 2.75, ceiled to 3,
            // times -2 gives -6, so the result moves away from zero. With a positive significance,
            // -5.5 / 2 ceils to -2, giving -4, which moves toward zero.
            double value = MathUtilities.RoundToExcelDisplayValue( Math.Ceiling(number / significance) * significance);
            return new ExcelCalcValue(value);
        }

        #endregion //Base Class Overrides	
    
        #region Properties

        #region Public

        public override string Name
        {
            get { return "ecma.ceiling"; }
        }

        public override int MinArgs
        {
            get { return 2; }
        }

        public override int MaxArgs
        {
            get { return 2; }
        }

        #endregion //Public

        #endregion //Properties		
    }

    /// <summary>
    /// Computes ceiling.math with an optional significance (absolute value used, default 1) and an
    /// optional mode (default 0) that only changes the result for negative numbers.
    /// </summary>
    internal class UltraCalcFunctionCeilingMath : BuiltInFunctionBase
    {
        #region Base Class Overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue numberValue = null, significanceValue = null, modeValue = null;
            
            // Arguments come off the stack last first: mode only when three were given,
            // significance when two or more were given, then the number.
            if (argumentCount == 3)			
                modeValue = numberStack.Pop();
            
            if (argumentCount >= 2)
                significanceValue = numberStack.Pop();

            numberValue = numberStack.Pop();

            // Errors are checked in argument order (number, significance, mode), so the earliest
            // erroneous argument's error is returned.
            if (numberValue.IsError)
            {
                return new ExcelCalcValue(numberValue.ToErrorValue());
            }

            if (significanceValue != null && significanceValue.IsError)
            {
                return new ExcelCalcValue(significanceValue.ToErrorValue());
            }
            if (modeValue != null && modeValue.IsError)
            {
                return new ExcelCalcValue(modeValue.ToErrorValue());
            }
			
            double number = numberValue.ToDouble();

            double significance = significanceValue == null ? 1 : Math.Abs(significanceValue.ToDouble());

            double mode = modeValue == null ? 0 : modeValue.ToDouble();

            
            // A zero significance returns 0 instead of dividing; mode is never consulted in that
            // case.
            if (number == 0 || significance==0)
                return new ExcelCalcValue(0d);

            double value = number / significance;

            // Any nonzero mode makes negative numbers round away from zero: -5.5 with significance
            // 1 and mode 1 floors to -6, while mode 0 ceils to -5. Positive numbers always take
            // the ceiling branch, so 5.5 gives 6 whatever the mode.
            if (number < 0 && mode != 0)
                value = Math.Floor(value);
            else
                value = Math.Ceiling(value);

            return new ExcelCalcValue(MathUtilities.RoundToExcelDisplayValue(value * significance));
        }

        #endregion //Base Class Overrides
    
        #region Properties

        #region Public

        public override string Name
        {
            get { return "ceiling.math"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 3; }
        }

        #endregion //Public

        #endregion //Properties		
    }

    /// <summary>
    /// Rounds a number down, toward negative infinity, to a multiple of the absolute significance;
    /// the significance defaults to 1.
    /// </summary>
    internal class UltraCalcFunctionFloorPrecise : BuiltInFunctionBase
    {
        #region Base Class Overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue significanceValue = null;

            if (argumentCount == 2)
                significanceValue = numberStack.Pop();

            ExcelCalcValue numberValue = numberStack.Pop();
            if (numberValue.IsError)
            {
                return new ExcelCalcValue(numberValue.ToErrorValue());
            }

            if (significanceValue != null && significanceValue.IsError)
            {
                return new ExcelCalcValue(significanceValue.ToErrorValue());
            }

            double number = numberValue.ToDouble();

            // Math.Abs discards the sign of the significance, so -2 and 2 give the same result.
            double significance = significanceValue == null ? 1 : Math.Abs(significanceValue.ToDouble());


            if (number == 0 || significance == 0)
                return new ExcelCalcValue(0d);

            // Floor moves toward negative infinity: 5.5 with 2 gives 2.75, floored to 2, result 4;
            // -5.5 gives -2.75, floored to -3, result -6.
            double value = MathUtilities.RoundToExcelDisplayValue(Math.Floor((number / significance)) * significance);
            return new ExcelCalcValue(value);
        }

        #endregion //Base Class Overrides	
    
        #region Properties

        #region Public

        public override string Name
        {
            get { return "floor.precise"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 2; }
        }

        #endregion //Public

        #endregion //Properties		
    }

    /// <summary>
    /// Mirrors ceiling.math, with the same argument popping, error order and defaults, but rounds
    /// down unless a nonzero mode asks negative numbers to move toward zero.
    /// </summary>
    internal class UltraCalcFunctionFloorMath : BuiltInFunctionBase
    {
        #region Base Class Overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue numberValue = null, significanceValue = null, modeValue = null;

            if (argumentCount == 3)
                modeValue = numberStack.Pop();

            if (argumentCount >= 2)
                significanceValue = numberStack.Pop();

            numberValue = numberStack.Pop();

            if (numberValue.IsError)
            {
                return new ExcelCalcValue(numberValue.ToErrorValue());
            }

            if (significanceValue != null && significanceValue.IsError)
            {
                return new ExcelCalcValue(significanceValue.ToErrorValue());
            }
            if (modeValue != null && modeValue.IsError)
            {
                return new ExcelCalcValue(modeValue.ToErrorValue());
            }
			
            double number = numberValue.ToDouble();

            double significance = significanceValue == null ? 1 : Math.Abs(significanceValue.ToDouble());

            double mode = modeValue == null ? 0 : modeValue.ToDouble();


            if (number == 0 || significance == 0)
                return new ExcelCalcValue(0d);

            double value = number / significance;

            // A nonzero mode makes negative numbers ceil toward zero: -5.5 with significance 1 and
            // mode 1 gives -5, while mode 0 floors to -6. Positive numbers always take the floor
            // branch.
            if (number < 0 && mode != 0)
                value = Math.Ceiling(value);
            else
                value = Math.Floor(value);

            return new ExcelCalcValue(MathUtilities.RoundToExcelDisplayValue(value * significance));
        }

        #endregion //Base Class Overrides
    
        #region Properties

        #region Public

        public override string Name
        {
            get { return "floor.math"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 3; }
        }

        #endregion //Public

        #endregion //Properties		
    }
    
    /// <summary>
    /// Converts text to a number using a supplied decimal separator and group separator, each
    /// defaulting to the number stack's culture. Trailing percent signs are accepted, and each one
    /// divides the result by 100.
    /// </summary>
    internal class UltraCalcFunctionNumberValue : BuiltInFunctionBase
    {
        #region Base Class Overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue numberValue = null, decimalSeparator = null, groupSeparator = null;

            // The group separator is the third argument and the decimal separator the second, so
            // both come off the stack before the text.
            if (argumentCount == 3)
                groupSeparator = numberStack.Pop();

            if (argumentCount >= 2)
                decimalSeparator = numberStack.Pop();

            numberValue = numberStack.Pop();

            if (numberValue.IsError)
            {
                return new ExcelCalcValue(numberValue.ToErrorValue());
            }

            if (decimalSeparator != null && decimalSeparator.IsError)
            {
                return new ExcelCalcValue(decimalSeparator.ToErrorValue());
            }
            if (groupSeparator != null && groupSeparator.IsError)
            {
                return new ExcelCalcValue(groupSeparator.ToErrorValue());
            }

            // The text is taken from the first argument's ToString and scanned one character at a
            // time below.
            string number = numberValue.ToString();
            string decSep = decimalSeparator == null ? numberStack.Culture.NumberFormat.NumberDecimalSeparator : decimalSeparator.ToString();
            string groupSep = groupSeparator == null ? numberStack.Culture.NumberFormat.NumberGroupSeparator : groupSeparator.ToString();

            // An empty separator string, whether supplied or taken from the culture, yields
            // #VALUE, because its first character is needed next.
            if (string.IsNullOrEmpty(groupSep) || string.IsNullOrEmpty(decSep))
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));


            // Only the first character of each separator is used, so a separator argument of ",x"
            // acts as ",".
            char group = groupSep[0];
            char dec = decSep[0];

            // Identical separators would make the scan ambiguous, so they give #VALUE. This check
            // runs before the blank test, so matching separators give an error even for blank
            // text.
            if (dec == group)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

            
            // an empty or blank string evaluates to zero
            //
            if (string.IsNullOrWhiteSpace(number))
                return new ExcelCalcValue(0d);
            

            // Scan state: decFound marks that a decimal separator was seen, and before and after
            // collect the integer and fraction digits. percent counts percent signs, performance
            // flags an invalid form and ends the scan, and significant counts the significant
            // digits kept.
            bool decFound = false;
            string before = "";
            string after = "";
            int percent = 0;
            bool performance = false;
            int significant = 0;
            // Trace with ',' as decimal and '.' as group: "1.234,5%" skips the '.', collects
            // before as "1234" and after as "5", and counts one percent sign. The result is 1234.5
            // / 100 = 12.345.
            for (int i = 0; i < number.Length; i++)
            {
                char iter = number[i];

                // Whitespace is skipped anywhere in the text, so "1 234" reads as 1234.
                if (char.IsWhiteSpace(iter))
                    continue;
                if (iter == dec)
                {
                    // A second decimal separator, or one that appears after a percent sign, makes
                    // the text invalid.
                    if (decFound || percent>0)
                        performance = true;
                    decFound = true;
                }
                else if (iter == group)
                {
                    // Group separators before the decimal separator are dropped with no check on
                    // their spacing, but one in the fraction part is invalid. With '.' as decimal
                    // and ',' as group, "1,2,3.5" gives 123.5 while "1.2,3" gives #VALUE.
                    if (decFound)
                        performance = true;
                }
                else if (iter == '%')
                {
                    // Percent signs are only counted here; the count scales the result after
                    // parsing.
                    percent++;
                }
                else if ('0' <= iter && iter <= '9')
                {
                    // Digits are allowed only before the first percent sign, so "5%0" is invalid.
                    if (percent > 0)
                        performance = true;
                    else
                    {
                        char mychar = iter;
                        // At most 15 significant digits are kept. Leading zeros are not counted,
                        // and once 15 digits are collected each further digit is replaced by '0'
                        // so its place value survives. The counter spans both parts, so
                        // "1234567890123456789" becomes 1234567890123450000.
                        if (significant == 15)
                            mychar = '0';
                        else if (significant > 0 || mychar != '0')
                            ++significant;

                        if (decFound)
                            after += mychar;
                        else
                            before += mychar;
                    }
                }
                else
                {
                    // Excel still tries and wins if it sees a numeric value within a string, for example "1e5" 
                    //
                    double d;
                    // Any other character triggers one attempt to read the whole original value as
                    // a double. A finite result from a non-boolean value is returned at once,
                    // which ends the scan.
                    if (!numberValue.IsBoolean && numberValue.ToDouble(out d))
                    {
                        // An infinite reading is not returned; it falls through to the invalid
                        // flag.
                        if (double.IsInfinity(d))
                            performance = true;
                        else
                            return  new ExcelCalcValue(d);
                    }

                    // This is reached only when the whole-value reading fails or is infinite,
                    // since a finite reading has already returned.
                    performance = true;
                }

                if (performance)
                    break;

            }

            // Any invalid form found during the scan ends as #VALUE.
            if (performance)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

            // The two parts are parsed separately from digit-only strings. An empty integer part
            // counts as 0, so ",5" with ',' as decimal gives 0.5.
            double value = before.Length > 0 ? double.Parse(before) : 0;

            // The fraction digits are scaled by their count: "05" is 5 / 10^2 = 0.05, so leading
            // zeros in the fraction keep their place value.
            if (after.Length > 0)
                value += double.Parse(after) / Math.Pow(10, after.Length);

            // Each percent sign divides by 100: "50%%" gives 50 / 10^4 = 0.005.
            if (percent > 0)
                value /= Math.Pow(10, 2*percent);

            return new ExcelCalcValue(MathUtilities.RoundToExcelDisplayValue(value));
        }

        #endregion //Base Class Overrides

        #region Properties

        #region Public

        public override string Name
        {
            get { return "numbervalue"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 3; }
        }

        #endregion //Public

        #endregion //Properties		
    }

    /// <summary>
    /// Evaluates ifs: returns the result paired with the first true condition, testing pairs in
    /// argument order, and returns #N/A when no condition is true.
    /// </summary>
    internal class UltraCalcFunctionIfs : BuiltInFunctionBase
    {
        #region Base Class Overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            List<ExcelCalcValue> values = new List<ExcelCalcValue>();

            // Popping reverses the order, so the list ends with the first argument: for (c1, r1,
            // c2, r2) the list is [r2, c2, r1, c1].
            for (; argumentCount > 0; --argumentCount )
                values.Add(numberStack.Pop());

            // Walking from the end two at a time visits c1 with r1 and then c2 with r2, so pairs
            // are tested in written order.
            for (int i = values.Count-1; i > 0; i -=2)
            {
                ExcelCalcValue criteria = values[i];

                ExcelCalcValue result = values[i-1];

                // An error in a condition reached before any true condition is returned.
                // Conditions after the first true one are never inspected, and the chosen result
                // is returned as is, even when it is an error.
                if (criteria.IsError)
                    return new ExcelCalcValue(criteria.ToErrorValue());

                if (criteria.ToBoolean())
                    return result;
            }

            return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
        }

        #endregion //Base Class Overrides	
    
        #region Properties

        #region Public

        public override string Name
        {
            get { return "ifs"; }
        }

        public override int MinArgs
        {
            get { return 2; }
        }

        public override int MaxArgs
        {
            get { return int.MaxValue; }
        }

        #endregion //Public

        #endregion //Properties		
    
        #region Methods

        #region Internal/Protected

        internal override bool IsSelectorFunction
        {
            get { return true; }
        }

        /// <summary>
        /// Zero-based odd indexes are the result arguments (r1 at 1, r2 at 3) and report false; the
        /// condition arguments at even indexes report true.
        /// </summary>
        internal override bool WillParameterBeDereferenced(int parameterIndex)
        {
            if (parameterIndex % 2 == 1)
                return false;
            return true;		
        }
		
        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return !isCreatedFromRegionReference;
        }

        #endregion //Internal/Protected

        #endregion //Methods

    } // UltraCalcFunctionIfs


    /// <summary>
    /// Evaluates switch: compares the first argument with the value of each value/result pair and
    /// returns the result of the first match. If nothing matches it returns the optional trailing
    /// default, and #N/A when there is no default.
    /// </summary>
    internal class UltraCalcFunctionSwitch : BuiltInFunctionBase
    {
        #region Base Class Overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            List<ExcelCalcValue> values = new List<ExcelCalcValue>();

            ExcelCalcValue defValue = null;

            // The expression plus complete pairs always gives an odd count, so an even count means
            // a trailing default sits on top of the stack. For example, (e, v1, r1, d) has four
            // arguments and pops d first.
            if (argumentCount % 2 == 0)
            {
                defValue = numberStack.Pop();
                --argumentCount;
            }

            // Pops pairs until only the expression remains; for (e, v1, r1, v2, r2) the list
            // becomes [r2, v2, r1, v1].
            while (argumentCount > 1)
            {
                values.Add(numberStack.Pop());
                --argumentCount;
            }

            ExcelCalcValue switchValue = numberStack.Pop();

            // Only the expression's error is returned here. An error in a value is returned only
            // if it is reached before a match, and results are passed through unchanged even when
            // they are errors.
            if (switchValue.IsError)
                return new ExcelCalcValue(switchValue.ToErrorValue());

            string str = null;
            bool b = false;
            double d = 0;
            // The expression is classified once into one of four kinds, and each candidate value
            // is then compared only by the rule for that kind.
            bool wasNull = false, wasString = false, wasBoolean = false, wasNumber = false;

            if (switchValue.IsNull)
            {
                wasNull = true;
            }
            else if (switchValue.IsString)
            {
                str = switchValue.ToString();
                wasString = true;
            }
            else if (switchValue.IsBoolean)
            {
                b = switchValue.ToBoolean();
                wasBoolean = true;
            }
            else
            {
                // A numeric zero is classified together with null, so an expression of 0 and an
                // empty expression behave alike.
                d = switchValue.ToDouble();
                if (d == 0)
                    wasNull = true;
                else
                    wasNumber = true;
            }

            // Pairs are visited in written order: i = 3 gives v1 with r1, then i = 1 gives v2 with
            // r2.
            for (int i = values.Count-1; i > 0; i -= 2)
            {
                ExcelCalcValue criteria = values[i];

                ExcelCalcValue result = values[i-1];

                if (criteria.IsError)
                    return new ExcelCalcValue(criteria.ToErrorValue());

                bool match = false;

                // For the null and number kinds, string and boolean values never match. A null
                // value matches only a null-or-zero expression, and a numeric value matches by
                // equality, so an empty expression matches a value of 0.
                if (wasNull || wasNumber)
                {
                    if (!criteria.IsString && !criteria.IsBoolean)
                    {
                        if (criteria.IsNull)
                        {
                            match = wasNull;
                        }
                        else
                        {
                            double cd;
                            // A value that does not convert to a double leaves match false and
                            // moves on to the next pair.
                            if (criteria.ToDouble(out cd))
                            {
                                if (wasNull)
                                    match = cd == 0;
                                else
                                    match = cd == d;                                
                            }
                        }
                    }
                }
                else if (wasString)
                {
                    // Strings match only strings, compared case-insensitively under the stack's
                    // culture, so "abc" matches "ABC".
                    match = criteria.IsString && StringUtilities.StringCompare(str, criteria.ToString(), numberStack.Culture, CompareOptions.IgnoreCase) == 0;					
                }
                else
                {
                    // Booleans match only booleans with the same truth value.
                    match = criteria.IsBoolean && criteria.ToBoolean() == b;
                }

                if (match)
                    return result;
            }

            // The default is used only after every pair has failed; if it is an error, a new value
            // carrying that error is returned.
            if (defValue != null)
            {
                if (defValue.IsError)
                    return new ExcelCalcValue(defValue.ToErrorValue());
                return defValue;
            }

            
            return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
        }

        #endregion //Base Class Overrides	
    
        #region Properties

        #region Public

        public override string Name
        {
            get { return "switch"; }
        }

        public override int MinArgs
        {
            get { return 3; }
        }

        public override int MaxArgs
        {
            get { return int.MaxValue; }
        }

        #endregion //Public

        #endregion //Properties		
    
        #region Methods

        #region Internal/Protected

        internal override bool IsSelectorFunction
        {
            get { return true; }
        }

        /// <summary>
        /// Odd zero-based indexes report true, which covers each compared value (v1 at 1, v2 at 3).
        /// The expression at 0 and the results at 2 and 4 report false.
        /// </summary>
        internal override bool WillParameterBeDereferenced(int parameterIndex)
        {
            if (parameterIndex % 2 == 1)
                return true;
            return false;
        }
		
        /// <summary>
        /// As in ifs, intermediate result arrays are refused only for parameters created from a
        /// region reference.
        /// </summary>
        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return !isCreatedFromRegionReference;
        }

        #endregion //Internal/Protected

        #endregion //Methods

    } // UltraCalcFunctionSwitch
    
    /// <summary>
    /// Evaluates concat: appends the string form of each argument with no separator, in the order
    /// GetArgumentsInOrder places them in the list.
    /// </summary>
    internal class UltraCalcFunctionConcatEx : BuiltInFunctionBase
    {
        #region Base Class Overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {

            List<ExcelCalcValue> values = new List<ExcelCalcValue>();

            GetArgumentsInOrder(values, numberStack, argumentCount, true);
            
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < values.Count; i++)
            {
                ExcelCalcValue cv = values[i];

                // The first error value in list order stops the join and is returned.
                if (cv.IsError)
                    return new ExcelCalcValue(cv.ToErrorValue());

                
                sb.Append(cv.ToString() );             
            }

            // A result longer than 32767 characters gives #VALUE; the limit is checked only after
            // the full string has been built.
            if (sb.Length > 32767)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

            return new ExcelCalcValue(sb.ToString());
        }

        #endregion //Base Class Overrides	
    
        #region Properties

        #region Public

        public override string Name
        {
            get { return "concat"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return int.MaxValue; }
        }

        #endregion //Public

        #endregion //Properties		
    }

    /// <summary>
    /// Evaluates textjoin(delimiter, ignore_empty, text...): flattens the text arguments into one
    /// list and joins them with the delimiter. When the delimiter is a range or an array, its
    /// values are used in rotation.
    /// </summary>
    internal class UltraCalcFunctionTextJoin : BuiltInFunctionBase
    {
        #region Base Class Overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {

            List<ExcelCalcValue> values = CalcFunctionUtilities.GetValueList(argumentCount - 2);
            // Every argument after the first two is a text expression, and these sit above
            // ignore_empty and the delimiter on the stack.
            int numExprs = argumentCount - 2;

            List<ExcelCalcValue> exprs = new List<ExcelCalcValue>(numExprs);
			for (int i = 0; i < numExprs; i++ )
                exprs.Add(numberStack.Pop());

			// Popping yields the expressions last first, so reversing restores written order
			// before they are flattened.
			exprs.Reverse();

            ExcelCalcValue ignoreEmpty = numberStack.Pop();

            ExcelCalcValue delimiter = numberStack.Pop();

            // The delimiter's error is reported ahead of ignore_empty's, even though ignore_empty
            // was popped first.
            if (delimiter.IsError)
                return new ExcelCalcValue(delimiter.ToErrorValue());
            
            if (ignoreEmpty.IsError)
                return new ExcelCalcValue(ignoreEmpty.ToErrorValue());

            bool skipEmpty;

            // A string ignore_empty must parse with bool.TryParse, which accepts "true" or "false"
            // in any case; any other text gives #VALUE. Non-string values are converted with
            // ToBoolean.
            if (ignoreEmpty.IsString)
            {
                if (!bool.TryParse(ignoreEmpty.ToString(), out skipEmpty))
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
            }
            else
            {
                skipEmpty = ignoreEmpty.ToBoolean();
            }

            
           
            #region Gathering Arguments

            for (int i = 0; i < exprs.Count; i++)            
            {
                // skipEmpty is passed to each GetArguments call, and all expressions append into
                // the same list in written order.
                ExcelCalcFunction.GetArguments(values, exprs[i], skipEmpty, false, false);				
            }

            #endregion //Gathering Arguments

            #region Gathering Delimiters

            string[] delimiters;
            // The && binds tighter than ||, so this is true for an enumerable reference or for any
            // array or array group.
            if (delimiter.IsReference && delimiter.ToReference().IsEnumerable || (delimiter.IsArray || delimiter.IsArrayGroup))
            {
                List<ExcelCalcValue> delimiterList = CalcFunctionUtilities.GetValueList(10);
                // Delimiter values are gathered with the skip-empty flag set to false, and each
                // one becomes a delimiter string in gathered order.
                ExcelCalcFunction.GetArguments(delimiterList, delimiter, false, false, false);
                delimiters = new string[delimiterList.Count];
                for (int i = 0; i < delimiters.Length; ++i)
                    delimiters[i] = delimiterList[i].ToString();
            }
            else
            {
                delimiters = new string[1];
                delimiters[0] = delimiter.ToString();
            }


            #endregion //Gathering Delimiters
            
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < values.Count; i++)
            {
                // No delimiter comes before the first value; value i is preceded by delimiter (i -
                // 1) mod count. With delimiters "-" and "/", the values a, b, c, d join as
                // "a-b/c-d".
                if (i > 0 )
                    sb.Append(delimiters[(i - 1) % delimiters.Length]);
                
                ExcelCalcValue cv = values[i];

                // An error in any gathered value ends the join with that error, even after part of
                // the string has been built.
                if (cv.IsError)
                    return new ExcelCalcValue(cv.ToErrorValue());
                
                sb.Append(cv.ToString());
            }

            // The same 32767-character limit as concat applies, checked on the finished string.
            if (sb.Length > 32767)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

            return new ExcelCalcValue(sb.ToString());
        }

        #endregion //Base Class Overrides	
    
        #region Properties

        #region Public

        public override string Name
        {
            get { return "textjoin"; }
        }

        public override int MinArgs
        {
            get { return 3; }
        }

        public override int MaxArgs
        {
            get { return int.MaxValue; }
        }

        #endregion //Public

        #endregion //Properties		
    }

    /// <summary>
    /// Evaluates countblank on one argument: non-references and array groups give #VALUE, arrays
    /// count their null elements, and references count cells whose value is null.
    /// </summary>
    internal class UltraCalcFunctionCountBlank : BuiltInFunctionBase
    {
        #region Base Class Overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue range = numberStack.Pop();

            if (!range.IsReference)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

            if (range.IsArrayGroup)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

            // For an array, the non-null elements are counted and subtracted from rows times
            // columns: a 3 by 2 array with 4 non-null values gives 6 - 4 = 2.
            if (range.IsArray)
            {
                ArrayProxy proxy = range.ToArrayProxy();

                int nonEmptyCount = 0;

                proxy.IterateValues(false, (ev, ctx) =>
                {
                    if (!ev.IsNull)
                        ++nonEmptyCount;
                });

                int cellCount = proxy.GetLength(0) * proxy.GetLength(1);

                return new ExcelCalcValue(cellCount - nonEmptyCount);
            }

            IExcelCalcReference reference = range.ToReference();

            int count = 0;

            // An enumerable reference checks the Value of each referenced cell and counts those
            // that are null.
            if (reference.IsEnumerable)
            {
                foreach (IExcelCalcReference r in reference.References)
                {
                    if (r.Value.IsNull)
                        ++count;
                }
            }
            else
            {
                // A single name that is not connected to anything gives #NAME.
                if (reference is NamedCalcReferenceUnconnected)
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Name));

                // A single cell counts as 1 when its value is null and 0 otherwise.
                count = range.IsNull ? 1 : 0;
            }

            return new ExcelCalcValue(count);
        }

        #endregion //Base Class Overrides	
    
        #region Properties

        #region Public

        public override string Name
        {
            get { return "countblank"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }

        #endregion //Public

        #endregion //Properties		
    }

    /// <summary>
    /// Formats a number as currency text with a given count of decimals (default 2), returning the
    /// formatted string rather than a number. The dollar function reuses this logic under another
    /// name.
    /// </summary>
    internal class UltraCalcFunctionUSDollar : BuiltInFunctionBase
    {
        #region Base Class Overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue decimalsValue = null;

            if (argumentCount == 2)
                decimalsValue = numberStack.Pop();

            ExcelCalcValue numberValue = numberStack.Pop();
            if (numberValue.IsError)
            {
                return new ExcelCalcValue(numberValue.ToErrorValue());
            }

            if (decimalsValue != null && decimalsValue.IsError)
            {
                return new ExcelCalcValue(decimalsValue.ToErrorValue());
            }


            double number = numberValue.ToDouble();

            // The decimals count is read with ToInt from the second argument when one is present.
            int decimals = decimalsValue == null ? 2 : decimalsValue.ToInt();
            
            // A negative decimals count passes the number and that count to
            // MathUtilities.MidpointRoundingAwayFromZero, and the integer format below is then
            // used.
            if (decimals < 0)
				number = MathUtilities.MidpointRoundingAwayFromZero(number,decimals);
            
            // The format has a positive section and a parenthesized negative section. For 3
            // decimals it is "$#,##0.000;($#,##0.000)", while a count of 0 or below uses
            // "$#,##0;($#,##0)".
            string format = decimals > 0
                            ? string.Format("$#,##0.{0};($#,##0.{0})", new string('0', decimals))
                            : "$#,##0;($#,##0)";

            // The workbook comes from the number argument and the culture from the number stack.
            ValueFormatter formatter = new ValueFormatter(numberValue.Workbook, format, numberStack.Culture);

            string result;
            // If the formatter cannot format the value, the result is #VALUE.
            if (!formatter.TryFormatValue(number, null, out result))
                return new ExcelCalcValue( new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
            
            return new ExcelCalcValue(result);
        }

        #endregion //Base Class Overrides	
    
        #region Properties

        #region Public

        public override string Name
        {
            get { return "usdollar"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 2; }
        }

        #endregion //Public

        #endregion //Properties		
    }
    
    /// <summary>
    /// Evaluates dollar exactly as usdollar does, overriding only the Name.
    /// </summary>
    internal class UltraCalcFunctionDollar : UltraCalcFunctionUSDollar
    {
        #region Properties

        #region Public

        public override string Name
        {
            get { return "dollar"; }
        }

        #endregion //Public		

        #endregion //Properties		
    }

    /// <summary>
    /// Evaluates exact: compares its two arguments and returns a boolean.
    /// </summary>
    internal class UltraCalcFunctionExact : BuiltInFunctionBase
    {
        #region Base Class Overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // The second argument is on top of the stack, so it is popped first; the first
            // argument's error is still returned ahead of the second's.
            ExcelCalcValue actual = numberStack.Pop();
            ExcelCalcValue givenValue = numberStack.Pop();

            if (givenValue.IsError)
                return new ExcelCalcValue(givenValue.ToErrorValue());

            if (actual.IsError)
                return new ExcelCalcValue(actual.ToErrorValue());

            bool eq;
            // Two strings are compared with StringComparison.CurrentCulture, which is
            // case-sensitive, so "abc" and "ABC" are not equal. Any other pairing uses
            // IsSameValue.
            if (givenValue.IsString && actual.IsString)
            {
                eq = string.Equals(givenValue.ToString(), actual.ToString(), StringComparison.CurrentCulture);
            }
            else
            {
                eq = givenValue.IsSameValue(actual);
            }

            return new ExcelCalcValue(eq);
        }

        #endregion //Base Class Overrides	
    
        #region Properties

        #region Public

        public override string Name
        {
            get { return "exact"; }
        }

        public override int MinArgs
        {
            get { return 2; }
        }

        public override int MaxArgs
        {
            get { return 2; }
        }

        #endregion //Public

        #endregion //Properties		
    } // UltraCalcFunctionExact
    
    /// <summary>
    /// Evaluates substitute: replaces every occurrence of a target string in the source, or only
    /// the occurrence chosen by a 1-based instance number.
    /// </summary>
    internal class UltraCalcFunctionSubstitute : BuiltInFunctionBase
    {
        #region Base Class Overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            int instance = 0;

            ExcelCalcValue instanceArg = null;

            // The instance number is popped only when four arguments are given; otherwise instance
            // stays 0, which selects replace-all.
            if (argumentCount == 4)
                instanceArg = numberStack.Pop();

            ExcelCalcValue newTextValue = numberStack.Pop();

            ExcelCalcValue targetValue = numberStack.Pop();

            ExcelCalcValue sourceValue = numberStack.Pop();

            // Errors are reported in argument order: source, target, new text, then instance.
            if (sourceValue.IsError)
                return new ExcelCalcValue(sourceValue.ToErrorValue());

            if (targetValue.IsError)
                return new ExcelCalcValue(targetValue.ToErrorValue());

            if (newTextValue.IsError)
                return new ExcelCalcValue(newTextValue.ToErrorValue());

            if (instanceArg != null)
            {
                if (instanceArg.IsError)
                    return new ExcelCalcValue(instanceArg.ToErrorValue());

                instance = instanceArg.ToInt();

                // An instance below 1 gives #VALUE, so 0 can only mean replace-all when the
                // argument is omitted.
                if (instance < 1)
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
            }
            
            string source = sourceValue.ToString();


            string target = targetValue.ToString();

            // An empty source or an empty target returns the source unchanged; this also keeps an
            // empty target away from String.Replace, which throws on an empty search string.
            if(!string.IsNullOrEmpty(source) && !string.IsNullOrEmpty(target))
            {
                string newText = newTextValue.ToString();

                // String.Replace compares ordinally and replaces every non-overlapping match from
                // left to right.
                if (instance==0)
                    source = source.Replace(target, newText);
                else
                {
                    int i = 0;
                    // Each search resumes one character after the previous match, so overlapping
                    // matches are counted: in "aaa", target "aa", instance 2 is found at index 1.
                    // For "a-a-a", target "a", instance 2, the first match is at 0, the search
                    // resumes at 1, and the second match is at 2.
                    while (instance > 0 && i >= 0)
                    {
                        i = source.IndexOf(target, i);
                        --instance;
                        if (instance > 0 && i >= 0)
                            ++i;
                    }

                    // A negative i means there were fewer matches than the instance number, and
                    // the source is returned unchanged. Otherwise the match is spliced out, so
                    // "a-a-a" with "X" at index 2 becomes "a-" + "X" + "-a".
                    if (i >= 0)
                    {
                        string pre = i > 0 ? source.Substring(0, i) : "";
                        string post = i + target.Length < source.Length ? source.Substring(i + target.Length) : "";
                        source = pre + newText + post;
                    }
                }
            }
            
            return new ExcelCalcValue(source);
        }

        #endregion //Base Class Overrides

        #region Properties

        #region Public

        public override string Name
        {
            get { return "substitute"; }
        }

        public override int MinArgs
        {
            get { return 3; }
        }

        public override int MaxArgs
        {
            get { return 4; }
        }

        #endregion //Public

        #endregion //Properties
}

    /// <summary>
    /// Evaluates proper: uppercases the first letter of each run of letters and lowercases the
    /// rest, using the number stack's culture.
    /// </summary>
    internal class UltraCalcFunctionProper : BuiltInFunctionBase
    {
        #region Base Class Overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue textValue = numberStack.Pop();

            // An error input is passed through, and a null input yields a null result rather than
            // an empty string.
            object result;
			if (textValue.IsError)
			{
				return new ExcelCalcValue(textValue.ToErrorValue());
			}
			else if (textValue.IsNull)
				result = null;

			else
			{
				string text = textValue.ToString();

				StringBuilder sb = new StringBuilder();

				// cap is true inside a run of letters. Any non-letter, including digits and
				// apostrophes, ends the run, so "o'neil 2nd" becomes "O'Neil 2Nd".
				bool cap = false;
				for (int i = 0; i < text.Length; i++)
				{
					char c = text[i];

					// char.IsLetter accepts letters from any script, so non-Latin words are
					// capitalized by the same rule.
					if (char.IsLetter(c))
					{
						if (cap)
							sb.Append(StringUtilities.ToLower(c, numberStack.Culture));
						else
						{
							cap = true;
							sb.Append(StringUtilities.ToUpper(c, numberStack.Culture));
						}
					}
					else
					{
						cap = false;
						sb.Append(c);
					}
				}

				result = sb.ToString();
			}

            return new ExcelCalcValue(result);
        }

        #endregion //Base Class Overrides	
    
        #region Properties

        #region Public

        public override string Name
        {
            get { return "proper"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }

        #endregion //Public

        #endregion //Properties		
    }
}
