using System;
using System.Text;
using System.Timers;

namespace Infragistics.Documents.Excel.CalcEngine
{
    #region UltraCalcFunctionCeiling Class

    /// <summary>
    /// Implements the ceiling Excel function.
    /// </summary>
    /// <seealso cref="BuiltInFunctionBase"/>
    internal class UltraCalcFunctionCeiling : BuiltInFunctionBase
    {

		#region UltraCalcFunctionCeiling Members

        /// <summary>
        /// Evaluate the function.
        /// </summary>
        /// <param name="numberStack"></param>
        /// <param name="argumentCount"></param>
        /// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// Arguments arrive on the stack in order, so the last one is on top. The optional
			// significance is popped first, and the number is popped after it. Without a second
			// argument the significance stays 1, and the result is then the plain ceiling of the
			// number.
			double significance = 1;
			if (argumentCount > 1)
			{
				ExcelCalcValue significanceValue = numberStack.Pop();
				if (significanceValue.IsError)
					return new ExcelCalcValue(significanceValue.ToErrorValue());

				if (!significanceValue.ToDouble(out significance))
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}
			ExcelCalcValue argument = numberStack.Pop();

			if (argument.IsError)
				return new ExcelCalcValue(argument.ToErrorValue());

			double d;

			if (!argument.ToDouble(out d))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			// A zero significance gives 0 rather than an error, and this return skips the sign
			// check below.
			if (significance == 0)
				return new ExcelCalcValue(0);

			// validate arguments, error if the number is positive and the significance negative
			int sign = d < 0 ? -1 : 1;
			int significanceSign = significance < 0 ? -1 : 1;

			// Only a positive number paired with a negative significance is rejected. A negative
			// number with a negative significance is allowed: -2.5 with -1 gives the quotient 2.5,
			// whose ceiling 3 times -1 is -3. A zero number passes for any sign.
			if (d != 0 && significance != 0 && sign > 0 && significanceSign < 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			// Math.Ceiling on its own would turn 1.1/0.1, which is 11.000000000000002 as a double,
			// into 12. The quotient is therefore passed through
			// MathUtilities.RoundToExcelDisplayValue before the ceiling is taken. Multiplying back
			// by the significance returns the result to its scale, so 7 with 5 gives 2 * 5 = 10.
			double result = Math.Ceiling(MathUtilities.RoundToExcelDisplayValue(d/significance)) * significance;

			return new ExcelCalcValue(result);
		}
        #endregion UltraCalcFunctionCeiling Members
        #region UltraCalcFunctionCeiling Properties

        /// <summary>
        /// The name of the function.
        /// </summary>
        public override string Name { get { return "ceiling"; } }

		/// <summary>
		/// The minimum number of supported arguments.
		/// </summary>
		public override int MinArgs { get { return 1; } }

		/// <summary>
		/// The maximum number of supported arguments.
		/// </summary>
		public override int MaxArgs { get { return 2; } }

        #endregion // UltraCalcFunctionCeiling Properties
        #region UltraCalcFunctionCeiling Overrides

		/// <summary>
		/// Indicates whether a parameter allows an intermediate result array value to be pushed onto the stack.
		/// </summary>
		/// <param name="parameterIndex">The zero-relative index of the parameter.</param>
		/// <param name="isCreatedFromRegionReference"><b>True</b> if the value being requested was created based on a 2D region reference; otherwise <b>false</b>.</param>
		/// <returns>True if an intermediate result array value to be pushed onto the stack; otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			// Every parameter takes an intermediate result array, whether or not it came from a
			// region reference.
			return true;
		}
        #endregion // UltraCalcFunctionCeiling Overrides
    }

    #endregion // UltraCalcFunctionCeiling Class

    #region UltraCalcFunctionRand
    /// <summary>
    /// Implements the rand Excel function.
    /// </summary>
    /// <seealso cref="BuiltInFunctionBase"/>
    internal class UltraCalcFunctionRand : BuiltInFunctionBase
    {

		#region UltraCalcFunctionRand Members

        /// <summary>
        /// Evaluate the function.
        /// </summary>
        /// <param name="numberStack"></param>
        /// <param name="argumentCount"></param>
        /// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// NextDouble returns a value in [0, 1). Each function object keeps its own Random
			// instance, so repeated calls on one instance continue a single sequence.
			return new ExcelCalcValue(random.NextDouble());
		}
        #endregion UltraCalcFunctionRand Members
        #region UltraCalcFunctionRand Properties

        /// <summary>
        /// The generator is created once per function object, not on each evaluation.
        /// </summary>
        private System.Random random = new System.Random();
		
		/// <summary>
        /// The name of the function.
        /// </summary>
        public override string Name { get { return "rand"; } }

		/// <summary>
		/// The minimum number of supported arguments.
		/// </summary>
		public override int MinArgs { get { return 0; } }

		/// <summary>
		/// The maximum number of supported arguments.
		/// </summary>
		public override int MaxArgs { get { return 0; } }

        #endregion // UltraCalcFunctionRand Properties
    }
    #endregion // UltraCalcFunctionRand

    #region UltraCalcFunctionLn Class

    /// <summary>
    /// Implements the LN Excel function.
    /// </summary>
    /// <seealso cref="BuiltInFunctionBase"/>
    internal class UltraCalcFunctionLn : BuiltInFunctionBase
    {

		#region UltraCalcFunctionLn Members

        /// <summary>
        /// Evaluate the function.
        /// </summary>
        /// <param name="numberStack"></param>
        /// <param name="argumentCount"></param>
        /// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// LN takes exactly one argument, so the stack holds nothing else for this call.
			ExcelCalcValue argument = numberStack.Pop();

			if (argument.IsError)
				return new ExcelCalcValue(argument.ToErrorValue());

			double d;

			// A value that will not convert to a number gives #VALUE!, not #NUM!.
			if (!argument.ToDouble(out d))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			// Math.Log(0) is negative infinity and a negative number's is NaN. The check below turns
			// both into #NUM!.
			double result = Math.Log(d);

			if (double.IsInfinity(result) || double.IsNaN(result))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			return new ExcelCalcValue(result);
		}
        #endregion UltraCalcFunctionLn Members
        #region UltraCalcFunctionLn Properties

        /// <summary>
        /// The name of the function.
        /// </summary>
        public override string Name { get { return "ln"; } }

		/// <summary>
		/// The minimum number of supported arguments.
		/// </summary>
		public override int MinArgs { get { return 1; } }

		/// <summary>
		/// The maximum number of supported arguments.
		/// </summary>
		public override int MaxArgs { get { return 1; } }

        #endregion // UltraCalcFunctionLn Properties
        #region UltraCalcFunctionLn Overrides

		/// <summary>
		/// Indicates whether a parameter allows an intermediate result array value to be pushed onto the stack.
		/// </summary>
		/// <param name="parameterIndex">The zero-relative index of the parameter.</param>
		/// <param name="isCreatedFromRegionReference"><b>True</b> if the value being requested was created based on a 2D region reference; otherwise <b>false</b>.</param>
		/// <returns>True if an intermediate result array value to be pushed onto the stack; otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
		#endregion // UltraCalcFunctionLn Overrides
    }

    #endregion // UltraCalcFunctionLn Class

    #region UltraCalcFunctionLog10 Class

    /// <summary>
    /// Implements the LOG10 Excel function.
    /// </summary>
    /// <seealso cref="BuiltInFunctionBase"/>
    internal class UltraCalcFunctionLog10 : BuiltInFunctionBase
    {

		#region UltraCalcFunctionLog10 Members

        /// <summary>
        /// Evaluate the function.
        /// </summary>
        /// <param name="numberStack"></param>
        /// <param name="argumentCount"></param>
        /// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue argument = numberStack.Pop();

			if (argument.IsError)
				return new ExcelCalcValue(argument.ToErrorValue());

			double d;

			if (!argument.ToDouble(out d))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			// Math.Log10 of zero would be negative infinity and of a negative number NaN, so both
			// are reported as #NUM! before the call.
			if (d <= 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			return new ExcelCalcValue(Math.Log10(d));
		}
        #endregion UltraCalcFunctionLog10 Members
        #region UltraCalcFunctionLog10 Properties

        /// <summary>
        /// The name of the function.
        /// </summary>
        public override string Name { get { return "log10"; } }

		/// <summary>
		/// The minimum number of supported arguments.
		/// </summary>
		public override int MinArgs { get { return 1; } }

		/// <summary>
		/// The maximum number of supported arguments.
		/// </summary>
		public override int MaxArgs { get { return 1; } }

        #endregion // UltraCalcFunctionLog10 Properties
        #region UltraCalcFunctionLog10 Overrides

		/// <summary>
		/// Indicates whether a parameter allows an intermediate result array value to be pushed onto the stack.
		/// </summary>
		/// <param name="parameterIndex">The zero-relative index of the parameter.</param>
		/// <param name="isCreatedFromRegionReference"><b>True</b> if the value being requested was created based on a 2D region reference; otherwise <b>false</b>.</param>
		/// <returns>True if an intermediate result array value to be pushed onto the stack; otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
		#endregion // UltraCalcFunctionLog10 Overrides
    }

    #endregion // UltraCalcFunctionLog10 Class

    #region UltraCalcFunctionLog Class

    /// <summary>
    /// Implements the LOG Excel function.
    /// </summary>
    /// <seealso cref="BuiltInFunctionBase"/>
    internal class UltraCalcFunctionLog : BuiltInFunctionBase
    {

		#region UltraCalcFunctionLog Members

        /// <summary>
        /// Evaluate the function.
        /// </summary>
        /// <param name="numberStack"></param>
        /// <param name="argumentCount"></param>
        /// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// The base is the second argument, so when present it is on top of the stack and must
			// be popped before the number.
			ExcelCalcValue baseValue = null;
			if (argumentCount == 2)
				baseValue = numberStack.Pop();

			ExcelCalcValue number = numberStack.Pop();

			// The number's error is checked before the base's. When both are errors, the number's
			// error is the one returned, even though the base was popped first.
			if (number.IsError)
				return new ExcelCalcValue(number.ToErrorValue());

			if (baseValue != null && baseValue.IsError)
				return new ExcelCalcValue(baseValue.ToErrorValue());

			// Get the base. If omitted, it defaults to 10
			//
			double baseUsed;
			if (baseValue != null)
			{
				if (!baseValue.ToDouble(out baseUsed))
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}
			else
			{
				// An omitted base means base 10, so LOG(100) is 2.
				baseUsed = 10;
			}

			double d;

			if (!number.ToDouble(out d))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			// A number or base of zero or less, or a base of 1, is reported as #NUM! because the
			// logarithm would be infinite or NaN.
			if (d <= 0 || baseUsed <= 0 || baseUsed == 1)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			// Math.Log(d, base) divides natural logarithms. For example, LOG(8, 2) is ln 8 / ln 2
			// = 3.
			return new ExcelCalcValue(Math.Log(d, baseUsed));
		}
		#endregion UltraCalcFunctionLog Members
		#region UltraCalcFunctionLog Properties

        /// <summary>
        /// The name of the function.
        /// </summary>
        public override string Name { get { return "log"; } }

		/// <summary>
		/// The minimum number of supported arguments.
		/// </summary>
		public override int MinArgs { get { return 1; } }

		/// <summary>
		/// The maximum number of supported arguments.
		/// </summary>
		public override int MaxArgs { get { return 2; } }

		/// <summary>
		/// Indicates whether a parameter allows an intermediate result array value to be pushed onto the stack.
		/// </summary>
		/// <param name="parameterIndex">The zero-relative index of the parameter.</param>
		/// <param name="isCreatedFromRegionReference"><b>True</b> if the value being requested was created based on a 2D region reference; otherwise <b>false</b>.</param>
		/// <returns>True if an intermediate result array value to be pushed onto the stack; otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
		#endregion // UltraCalcFunctionLog Properties
    }

    #endregion // UltraCalcFunctionLog Class

    #region UltraCalcFunctionNPV Class

    /// <summary>
    /// Implements the NPV Excel function.
    /// </summary>
    /// <seealso cref="BuiltInFunctionBase"/>
    internal class UltraCalcFunctionNPV : BuiltInFunctionBase
    {

		#region UltraCalcFunctionNPV Members

        /// <summary>
        /// Evaluate the function.
        /// </summary>
        /// <param name="numberStack"></param>
        /// <param name="argumentCount"></param>
        /// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// Each value counted here is discounted by (1 + rate) raised to the value's 1-based
			// position.
			double returnValue = 0;
			double currentValue;

			// Every argument after the rate is a cash-flow argument. MinArgs is 2, so this array
			// always has at least one slot.
			ExcelCalcValue[] vars = new ExcelCalcValue[argumentCount - 1];
			for (int i = 0; i < (argumentCount - 1); i++)
			{
				// Popping reverses the order. vars[0] is the last cash-flow argument, and
				// vars[Length - 1] is the first one after the rate.
				vars[i] = numberStack.Pop();
			}

			double rate;

			// The rate is the first argument, so it is popped last, after all the cash flows.
			ExcelCalcValue rateValue = numberStack.Pop();
			if (!rateValue.ToDouble(out rate))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			// The rate is replaced by its growth factor once, so each term divides by a power of
			// (1 + rate).
			rate = rate + 1;
			// The exponent starts at 1, so the first cash flow is already discounted by one
			// period.
			int x = 1;

			// The loop walks the array backwards, which restores argument order, so the first cash
			// flow gets exponent 1. For example, rate 0.1 with 110 and 121 gives 110/1.1 +
			// 121/1.21 = 100 + 100 = 200.
			for (int i = vars.Length; i > 0; i--)
			{
				ExcelCalcValue var = vars[i - 1];

				// A reference that expands to several cells contributes each cell in turn. Each of
				// those cells takes the next exponent, in the order the reference enumerates them.
				if (var.IsReference && var.ToReference().IsEnumerable)
				{
					IExcelCalcReferenceCollection references = var.ToReference().References;

					foreach (IExcelCalcReference reference in references)
					{
						ExcelCalcValue value = reference.Value;

						// If there's an error then return that error
						if (value.IsError)
							return new ExcelCalcValue(value.ToErrorValue());

						// A cell that does not convert to a number is skipped and does not use up
						// an exponent. An error cell stops the whole calculation with that error.
						if (value.ToDouble(out currentValue))
							returnValue += currentValue / Math.Pow(rate, x++);
					}
				}
				else
				{
					if (var.IsError)
						return new ExcelCalcValue(var.ToErrorValue());

					// A single value that does not convert is skipped in the same way. The
					// exponent advances only when a value is actually added.
					if (var.ToDouble(out currentValue))
						returnValue += currentValue / Math.Pow(rate, x++);
				}

			}
			return new ExcelCalcValue(returnValue);
		}

		/// <summary>
		/// Indicates whether the parameter associated with the specified zero-relative index can contain enumerated values.
		/// </summary>
		/// <param name="parameterIndex">Zero-relative index identifying a parameter.</param>
		/// <returns>True if the parameter supports enumerated values; otherwise returns false.</returns>
		public override bool CanParameterBeEnumerable(int parameterIndex)
		{
			// The rate (index 0) must be a single value. Every later parameter may expand to many
			// values.
			return parameterIndex >= 1;
		}
        #endregion UltraCalcFunctionNPV Members
        #region UltraCalcFunctionNPV Properties

        /// <summary>
        /// The name of the function.
        /// </summary>
        public override string Name { get { return "npv"; } }

		/// <summary>
		/// The minimum number of supported arguments.
		/// </summary>
		public override int MinArgs { get { return 2; } }

		/// <summary>
		/// The maximum number of supported arguments.
		/// </summary>
		public override int MaxArgs { get { return int.MaxValue; } }

        #endregion // UltraCalcFunctionNPV Properties
    }

    #endregion // UltraCalcFunctionNPV Class

    #region UltraCalcFunctionFV Class

    /// <summary>
    /// Implements the FV Excel function.
    /// </summary>
    /// <seealso cref="BuiltInFunctionBase"/>
    internal class UltraCalcFunctionFV : BuiltInFunctionBase
    {
        #region UltraCalcFunctionFV Members

        /// <summary>
        /// Evaluate the function.
        /// </summary>
        /// <param name="numberStack"></param>
        /// <param name="argumentCount"></param>
        /// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// A missing type argument means 0, which selects the end-of-period branch of
			// CalculateFV. Any other integer selects the beginning-of-period branch.
			int option = 0;
			if (argumentCount == 5)
			{
				// Optional arguments sit on top of the stack, so they are popped from the last
				// position backwards: type first, then the present value.
				ExcelCalcValue optionValue = numberStack.Pop();
				// An error in the type argument is returned as the popped value itself.
				if (optionValue.IsError)
					return optionValue;

				option = optionValue.ToInt32();
			}

			// An omitted present value counts as 0.
			double startingValue = 0;

			if (argumentCount >= 4)
			{
				ExcelCalcValue startingValueValue = numberStack.Pop();

				if (startingValueValue.IsError)
					return new ExcelCalcValue(startingValueValue.ToErrorValue());

				if (!startingValueValue.ToDouble(out startingValue))
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}
            
			// The three required arguments come off in reverse: payment, then number of periods,
			// then rate.
			ExcelCalcValue paymentValue = numberStack.Pop();
			ExcelCalcValue periodValue = numberStack.Pop();
			ExcelCalcValue rateValue = numberStack.Pop();

			// Errors are checked in argument order (rate, periods, payment), so the first
			// erroneous argument wins.
			if (rateValue.IsError)
				return rateValue;

			if (periodValue.IsError)
				return periodValue;

			if (paymentValue.IsError)
				return paymentValue;

			double payment;
			double period;
			double rate;

			if (!paymentValue.ToDouble(out payment) || !periodValue.ToDouble(out period) || !rateValue.ToDouble(out rate))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			// CalculateFV is internal and static, so other code in the engine can call it directly
			// with a type code.
			double result = CalculateFV(rate, period, payment, startingValue, option);

			return new ExcelCalcValue(result);
		}

		/// <summary>
		/// The growth factor is raised to period + 1, and one payment is subtracted, when option is
		/// not 0. This makes every payment earn one extra period. For example, rate 0.1, 2 periods,
		/// payment -100, value 0 and option 0 give -100 * (1.21 - 1) / 0.1 = -210, which is negated
		/// to 210. With option 1 the same inputs give -100 * (1.331 - 1) / 0.1 + 100 = -231,
		/// negated to 231.
		/// </summary>
		internal static double CalculateFV(double rate, double period, double payment, double startingValue, int option)
		{
			// Excel implementation:
			//--> (B3*(((1+B1)^IF(B4=0,B2,B2+1)-1)/B1)-IF(B4=0,0,B3)+B5*(1+B1)^B2)*-1
			return (payment * (((Math.Pow(1 + rate, option == 0 ? period : period + 1) - 1) / rate)) - (option == 0 ? 0 : payment) + startingValue * Math.Pow(1 + rate, period)) * -1;
		}
		#endregion
		#region UltraCalcFunctionFV Properties

		/// <summary>
        /// The name of the function.
        /// </summary>
        public override string Name { get { return "fv"; } }

		/// <summary>
		/// The minimum number of supported arguments.
		/// </summary>
		public override int MinArgs { get { return 3; } }

		/// <summary>
		/// The maximum number of supported arguments.
		/// </summary>
		public override int MaxArgs { get { return 5; } }

		/// <summary>
		/// Indicates whether a parameter allows an intermediate result array value to be pushed onto the stack.
		/// </summary>
		/// <param name="parameterIndex">The zero-relative index of the parameter.</param>
		/// <param name="isCreatedFromRegionReference"><b>True</b> if the value being requested was created based on a 2D region reference; otherwise <b>false</b>.</param>
		/// <returns>True if an intermediate result array value to be pushed onto the stack; otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			// Every parameter of FV accepts an intermediate result array.
			return true;
		}
		#endregion // UltraCalcFunctionFV Properties
    }

    #endregion // UltraCalcFunctionFV Class

    #region UltraCalcFunctionPV Class

    /// <summary>
    /// Implements the PV Excel function.
    /// </summary>
    /// <seealso cref="BuiltInFunctionBase"/>
    internal class UltraCalcFunctionPV : BuiltInFunctionBase
    {

		#region UltraCalcFunctionPV Members

        /// <summary>
        /// Evaluate the function.
        /// </summary>
        /// <param name="numberStack"></param>
        /// <param name="argumentCount"></param>
        /// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// An omitted type means 0. Any nonzero integer is treated as payment at the start of
			// the period.
			int option = 0;
			if (argumentCount == 5)
			{
				// The type is popped without an error check. An error here only shows through
				// whatever ToInt32 makes of it.
				ExcelCalcValue paymentDueValue = numberStack.Pop();
				option = paymentDueValue.ToInt32();
			}

			// An omitted future value counts as 0.
			double startingValue = 0;

			if (argumentCount >= 4)
			{
				ExcelCalcValue startingValueValue = numberStack.Pop();

				if (!startingValueValue.ToDouble(out startingValue))
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}

			double payment;
			double period;
			double rate;

			// The order matters. Payment, periods and rate are popped in reverse argument order,
			// and the || chain stops popping at the first value that fails to convert.
			if (!numberStack.Pop().ToDouble(out payment) || !numberStack.Pop().ToDouble(out period) || !numberStack.Pop().ToDouble(out rate))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			// For beginning-of-period payments, each payment earns one more period, which is the
			// same as scaling it by (1 + rate) before discounting.
			if (option != 0)
				payment *= 1 + rate;

			// The annuity part is payment * (1 - (1 + rate)^-n) / rate, and the future value is
			// discounted by (1 + rate)^n. The sum is negated. For example, rate 0.1, 2 periods and
			// payment -100 give -100 * (1 - 1/1.21) / 0.1 = -173.55, so the result is 173.55.
			return new ExcelCalcValue((payment * (1 - Math.Pow(1 + rate, -period)) / rate + startingValue / Math.Pow(1 + rate, period)) * -1);
		}
        #endregion UltraCalcFunctionPV Members
        #region UltraCalcFunctionPV Properties

        /// <summary>
        /// The name of the function.
        /// </summary>
        public override string Name { get { return "pv"; } }

		/// <summary>
		/// The minimum number of supported arguments.
		/// </summary>
		public override int MinArgs { get { return 3; } }

		/// <summary>
		/// The maximum number of supported arguments.
		/// </summary>
		public override int MaxArgs { get { return 5; } }

        #endregion // UltraCalcFunctionPV Properties
    }

    #endregion // UltraCalcFunctionPV Class

    #region UltraCalcFunctionPmt Class

    /// <summary>
    /// Implements the PMT Excel function.
    /// </summary>
    /// <seealso cref="BuiltInFunctionBase"/>
    internal class UltraCalcFunctionPmt : BuiltInFunctionBase
    {

		#region UltraCalcFunctionPmt Members

        /// <summary>
        /// Evaluate the function.
        /// </summary>
        /// <param name="numberStack"></param>
        /// <param name="argumentCount"></param>
        /// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// An omitted type means 0. Any nonzero integer takes the beginning-of-period branches
			// below.
			int option = 0;
			if (argumentCount == 5)
			{
				ExcelCalcValue paymentDueValue = numberStack.Pop();
				option = paymentDueValue.ToInt32();
			}

			// t holds the fourth argument and defaults to 0 when it is omitted.
			double t = 0;

			if (argumentCount >= 4)
			{
				ExcelCalcValue value = numberStack.Pop();

				if (!value.ToDouble(out t))
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}

			double p;
			double b;
			double r;

			// These pop the third, second and first arguments in that order: p is the third, b the
			// second and r the first.
			if (!numberStack.Pop().ToDouble(out p) || !numberStack.Pop().ToDouble(out b) || !numberStack.Pop().ToDouble(out r))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			// A nonzero t is turned into a per-period amount by the same rate factor used for p.
			// For beginning-of-period payments it is also divided by (1 + r). When r is 0 this
			// step is skipped, and t is added to p before both are divided by b in the zero-rate branch.
			if (t != 0 && r != 0)
				t = option == 0 ? t * r / (1 - Math.Pow(r + 1, b)) : t * r / (1 - Math.Pow(r + 1, b)) / (r + 1);

			// The r / (1 - (1 + r)^-b) factor is only formed when r is not 0, because at 0 that
			// expression would be 0 / 0.
			if (r != 0)
			{
				// End-of-period case. For example, r 0.1, b 2, p 1000 and no t give 1000 * 0.1 /
				// (1 - 1/1.21) = 576.19, negated to -576.19.
				if (option == 0)
					return new ExcelCalcValue((p * (r / (1 - Math.Pow(r + 1, -b))) - t) * -1);

				// Excel implementation:
				//--> (B3 / (1 + B1) * (B1 / (1 - (1 + B1) ^ -(B2))) - IF(B4 = 0, 0, B3) + B5) * (-1)
				return new ExcelCalcValue((p / (1 + r) * (r / (1 - Math.Pow(r + 1, -b))) - t) * -1);
			}
			else
			{
				// Excel implementation:
				//--> ((B3 / (B2) - IF(B4 = 0, 0, B3) + B5) * (-1)
				return new ExcelCalcValue(((p + t) / b) * (-1));
			}

		}
        #endregion UltraCalcFunctionPmt Members
        #region UltraCalcFunctionPmt Properties

        /// <summary>
        /// The name of the function.
        /// </summary>
        public override string Name { get { return "pmt"; } }

		/// <summary>
		/// The minimum number of supported arguments.
		/// </summary>
		public override int MinArgs { get { return 3; } }

		/// <summary>
		/// The maximum number of supported arguments.
		/// </summary>
		public override int MaxArgs { get { return 5; } }

        #endregion // UltraCalcFunctionPmt Properties
    }

    #endregion // UltraCalcFunctionPmt Class

    #region UltraCalcFunctionNPer Class

    /// <summary>
    /// Implements the NPer Excel function.
    /// </summary>
    /// <seealso cref="BuiltInFunctionBase"/>
    internal class UltraCalcFunctionNPer : BuiltInFunctionBase
    {

		#region UltraCalcFunctionNPer Members

        /// <summary>
        /// Evaluate the function.
        /// </summary>
        /// <param name="numberStack"></param>
        /// <param name="argumentCount"></param>
        /// <returns></returns>

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// An omitted type means 0, and it is passed through as the DueDate value cast below.
			int option = 0;
			if (argumentCount == 5)
			{
				ExcelCalcValue paymentDueValue = numberStack.Pop();
				option = paymentDueValue.ToInt32();
			}

			// An omitted future value counts as 0.
			double startingValue = 0;
			if (argumentCount >= 4)
			{
				ExcelCalcValue startingValueValue = numberStack.Pop();
				if (!startingValueValue.ToDouble(out startingValue))
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}

			double presentValue;
			double payment;
			double rate;

			// A zero payment is rejected before the rate is popped. The || chain returns at once,
			// so the remaining stack entry is not consumed.
			if (!numberStack.Pop().ToDouble(out presentValue) || !numberStack.Pop().ToDouble(out payment) || payment == 0 || !numberStack.Pop().ToDouble(out rate))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			// A rate of -1 or less makes 1 + rate zero or negative, and the period count would
			// then need the logarithm of a non-positive number.
			if (rate <= -1)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			if (rate == 0 && payment == 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			// The integer type is cast straight to DueDate, so the values of that enum must line
			// up with 0 and 1.
			DueDate dueDate = (DueDate)option;

			// Financial.NPer receives the rate, payment, present value, future value and due date
			// in that order, which differs from the pop order above.
			double periods = Financial.NPer(rate, payment, presentValue, startingValue, dueDate);

			return new ExcelCalcValue(periods);
		}
        #endregion UltraCalcFunctionNPer Members
        #region UltraCalcFunctionNPer Properties

        /// <summary>
        /// The name of the function.
        /// </summary>
        public override string Name { get { return "nper"; } }

		/// <summary>
		/// The minimum number of supported arguments.
		/// </summary>
		public override int MinArgs { get { return 3; } }

		/// <summary>
		/// The maximum number of supported arguments.
		/// </summary>
		public override int MaxArgs { get { return 5; } }

        #endregion // UltraCalcFunctionNPer Properties
    }
    #endregion // UltraCalcFunctionNPer Class

    #region UltraCalcFunctionEven Class

    /// <summary>
    /// Implements the Even Excel function.
    /// </summary>
    /// <seealso cref="BuiltInFunctionBase"/>
    internal class UltraCalcFunctionEven : BuiltInFunctionBase
    {

		#region UltraCalcFunctionEven Members

		/// <summary>
		/// Evaluates the Excel function Even.
		/// </summary>
		/// <param name="numberStack"></param>
		/// <param name="argumentCount"></param>
		/// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue argument = numberStack.Pop();

			if (argument.IsError)
				return new ExcelCalcValue(argument.ToErrorValue());

			double d;
			if (!argument.ToDouble(out d))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			// The rounding works on the magnitude and restores the sign afterwards. This makes
			// EVEN round away from zero for negative inputs too.
			double num = Math.Ceiling(Math.Abs(d));

			// IEEERemainder(num, 2) is 0 for an even integer and ±1 for an odd one, so adding its
			// absolute value moves an odd number up to the next even one. For example, 2.5 goes to
			// 3, remainder 1, then 4. 3.0 goes to 4, 4.0 stays 4, and 0 stays 0.
			double result = num + Math.Abs(Math.IEEERemainder(num, 2));


			// The sign is reapplied, so -3.2 goes to 4 and then to -4.
			if (d < 0)
				result = result * -1;

			return new ExcelCalcValue(result);
		}
        #endregion UltraCalcFunctionEven Members
        #region UltraCalcFunctionEven Properties

        /// <summary>
        /// The name of the function.
        /// </summary>
        public override string Name { get { return "even"; } }

		/// <summary>
		/// The minimum number of supported arguments.
		/// </summary>
		public override int MinArgs { get { return 1; } }

		/// <summary>
		/// The maximum number of supported arguments.
		/// </summary>
		public override int MaxArgs { get { return 1; } }

        #endregion // UltraCalcFunctionEven Properties
        #region UltraCalcFunctionEven Overrides

		/// <summary>
		/// Indicates whether a parameter allows an intermediate result array value to be pushed onto the stack.
		/// </summary>
		/// <param name="parameterIndex">The zero-relative index of the parameter.</param>
		/// <param name="isCreatedFromRegionReference"><b>True</b> if the value being requested was created based on a 2D region reference; otherwise <b>false</b>.</param>
		/// <returns>True if an intermediate result array value to be pushed onto the stack; otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
		#endregion // UltraCalcFunctionEven Overrides
    }

    #endregion // UltraCalcFunctionEven Class

    #region UltraCalcFunctionOdd Class

    /// <summary>
    /// Implements the Odd Excel function.
    /// </summary>
    /// <seealso cref="BuiltInFunctionBase"/>
    internal class UltraCalcFunctionOdd : BuiltInFunctionBase
    {

		#region UltraCalcFunctionOdd Members

        /// <summary>
        /// Evaluate the function.
        /// </summary>
        /// <param name="numberStack"></param>
        /// <param name="argumentCount"></param>
        /// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue argument = numberStack.Pop();

			// An error argument is returned as the popped value itself.
			if (argument.IsError)
				return argument;

			double d;
			if (!argument.ToDouble(out d))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			// As with EVEN, rounding works on the magnitude and the sign is restored at the end.
			double result = Math.Ceiling(Math.Abs(d));

			// The remainder is 0 for an even integer and ±1 for an odd one.
			double resultRemainder = Math.Abs(Math.IEEERemainder(result, 2));

			// An even ceiling goes up by one. This also makes 0 become 1, because ODD never
			// returns 0. For example, 2 gives 3, 1.2 goes to 2 and then 3, and 3 stays 3.
			if (resultRemainder == 0)
				result++;

			// Restoring the sign makes -1.5 go to 2, then 3, then -3.
			if (d < 0)
				result = result * -1;

			return new ExcelCalcValue(result);
		}

		#endregion UltraCalcFunctionOdd Members
		#region UltraCalcFunctionOdd Properties

        /// <summary>
        /// The name of the function.
        /// </summary>
        public override string Name { get { return "odd"; } }

		/// <summary>
		/// The minimum number of supported arguments.
		/// </summary>
		public override int MinArgs { get { return 1; } }

		/// <summary>
		/// The maximum number of supported arguments.
		/// </summary>
		public override int MaxArgs { get { return 1; } }

        #endregion // UltraCalcFunctionOdd Properties
        #region UltraCalcFunctionOdd Overrides

		/// <summary>
		/// Indicates whether a parameter allows an intermediate result array value to be pushed onto the stack.
		/// </summary>
		/// <param name="parameterIndex">The zero-relative index of the parameter.</param>
		/// <param name="isCreatedFromRegionReference"><b>True</b> if the value being requested was created based on a 2D region reference; otherwise <b>false</b>.</param>
		/// <returns>True if an intermediate result array value to be pushed onto the stack; otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
		#endregion // UltraCalcFunctionOdd Overrides
    }


    #endregion //UltraCalcFunctionOdd Class 

    #region UltraCalcFunctionPPmt Class

    /// <summary>
    /// Implements the PPmt Excel function.
    /// </summary>
    /// <seealso cref="BuiltInFunctionBase"/>
    internal class UltraCalcFunctionPPmt : BuiltInFunctionBase
    {

		#region UltraCalcFunctionPPmt Members

        /// <summary>
        /// Evaluate the function.
        /// </summary>
        /// <param name="numberStack"></param>
        /// <param name="argumentCount"></param>
        /// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// This variable only holds the result. The amount argument is popped into payment
			// below.
			double presentValue = 0.0;
			double option = 0.0;
			double startingValue = 0.0;

			//Pop however many times arguments are passed in
			if ((argumentCount == 6 && !numberStack.Pop().ToDouble(out option))
				|| (argumentCount >= 5 && !numberStack.Pop().ToDouble(out startingValue))
				|| !numberStack.Pop().ToDouble(out double payment)
				|| !numberStack.Pop().ToDouble(out double periods)
				|| !numberStack.Pop().ToDouble(out double period)
				|| !numberStack.Pop().ToDouble(out double rate))
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}

			// The period asked for must lie in 1..periods. A period of 0, or one past the last, is
			// #NUM!.
			if (periods <= 0 || period <= 0 || period > periods)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			
			// The fractional part of the type is dropped by the cast to int before it becomes a
			// DueDate.
			DueDate dueDate = (DueDate)(int)option;

			// Financial.PPmt takes the arguments in worksheet order, even though they were popped
			// in reverse.
			presentValue = Financial.PPmt(rate, period, periods, payment, startingValue, dueDate);

			return new ExcelCalcValue(presentValue);
                    
		}
		#endregion UltraCalcFunctionPPmt Members
		#region UltraCalcFunctionPPmt Properties


		/// <summary>
        /// The name of the function.
        /// </summary>
        public override string Name { get { return "ppmt"; } }

		/// <summary>
		/// The minimum number of supported arguments.
		/// </summary>
		public override int MinArgs { get { return 4; } }

		/// <summary>
		/// The maximum number of supported arguments.
		/// </summary>
		public override int MaxArgs { get { return 6; } }

        #endregion UltraCalcFunctionPPmt Properties
    }


    #endregion UltraCalcFunctionPPmt Class 

    #region UltraCalcFunctionIPmt Class

    /// <summary>
    /// Implements the IPmt Excel function.
    /// </summary>
    /// <seealso cref="BuiltInFunctionBase"/>
    internal class UltraCalcFunctionIPmt : BuiltInFunctionBase
    {

		#region UltraCalcFunctionIPmt Members

        /// <summary>
        /// Evaluate the function.
        /// </summary>
        /// <param name="numberStack"></param>
        /// <param name="argumentCount"></param>
        /// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			double presentValue = 0.0;
			double dueDate = 0.0;
			double startingValue = 0.0;
			
			//Pop however many times arguments are passed in
			if ((argumentCount == 6 && !numberStack.Pop().ToDouble(out dueDate))
				|| (argumentCount >= 5 && !numberStack.Pop().ToDouble(out startingValue))
				|| !numberStack.Pop().ToDouble(out double payment)
				|| !numberStack.Pop().ToDouble(out double periods)
				|| !numberStack.Pop().ToDouble(out double period)
				|| !numberStack.Pop().ToDouble(out double rate))
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			}

			// The same range rule applies as in PPMT: the period must be between 1 and the total
			// number of periods.
			if (periods <= 0 || period <= 0 || period > periods)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
			
			presentValue = 0;
			// The type is truncated to an integer and then cast to DueDate.
			DueDate paymentDueTime = (DueDate)(int)dueDate;

			// Financial.IPmt receives the arguments in worksheet order.
			presentValue = Financial.IPmt(rate, period, periods, payment, startingValue, paymentDueTime);

			return new ExcelCalcValue(presentValue);
                    
		}
        #endregion UltraCalcFunctionIPmt Members
        #region UltraCalcFunctionIPmt Properties

        /// <summary>
        /// The name of the function.
        /// </summary>
        public override string Name { get { return "ipmt"; } }

		/// <summary>
		/// The minimum number of supported arguments.
		/// </summary>
		public override int MinArgs { get { return 4; } }

		/// <summary>
		/// The maximum number of supported arguments.
		/// </summary>
		public override int MaxArgs { get { return 6; } }

        #endregion UltraCalcFunctionIPmt Properties

    }


    #endregion UltraCalcFunctionIPmt Class 

    #region UltraCalcFunctionLower Class

    /// <summary>
    /// Implements the Lower Excel function.
    /// </summary>
    /// <seealso cref="BuiltInFunctionBase"/>
    internal class UltraCalcFunctionLower : BuiltInFunctionBase
    {

		#region UltraCalcFunctionLower Members

		/// <summary>
		/// Evaluate the function.
		/// </summary>
		/// <param name="numberStack"></param>
		/// <param name="argumentCount"></param>
		/// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue argument = numberStack.Pop();

			// Errors pass through unchanged, so LOWER of an error cell gives that same error.
			if (argument.IsError)
				return argument;

			// The text form of the value is lower-cased. String.ToLower without arguments uses the
			// current culture's casing rules.
			string s = argument.ToString().ToLower();

			return new ExcelCalcValue(s);
		}
        #endregion UltraCalcFunctionLower Members
        #region UltraCalcFunctionLower Properties

        /// <summary>
        /// The name of the function.
        /// </summary>
        public override string Name { get { return "lower"; } }

		/// <summary>
		/// The minimum number of supported arguments.
		/// </summary>
		public override int MinArgs { get { return 1; } }

		/// <summary>
		/// The maximum number of supported arguments.
		/// </summary>
		public override int MaxArgs { get { return 1; } }

        #endregion // UltraCalcFunctionLower Properties
        #region UltraCalcFunctionLower Overrides

		/// <summary>
		/// Indicates whether a parameter allows an intermediate result array value to be pushed onto the stack.
		/// </summary>
		/// <param name="parameterIndex">The zero-relative index of the parameter.</param>
		/// <param name="isCreatedFromRegionReference"><b>True</b> if the value being requested was created based on a 2D region reference; otherwise <b>false</b>.</param>
		/// <returns>True if an intermediate result array value to be pushed onto the stack; otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
		#endregion // UltraCalcFunctionLower Overrides
    }

    #endregion UltraCalcFunctionLower Class 

    #region UltraCalcFunctionUpper Class

    /// <summary>
    /// Implements the Upper Excel function.
    /// </summary>
    /// <seealso cref="BuiltInFunctionBase"/>
    internal class UltraCalcFunctionUpper : BuiltInFunctionBase
    {

		#region UltraCalcFunctionUpper Members

		/// <summary>
		/// Evaluate the function.
		/// </summary>
		/// <param name="numberStack"></param>
		/// <param name="argumentCount"></param>
		/// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue argument = numberStack.Pop();

			// Errors pass through unchanged.
			if (argument.IsError)
				return argument;

			// String.ToUpper without arguments follows the current culture's casing rules.
			string s = argument.ToString().ToUpper();

			return new ExcelCalcValue(s);
		}
        #endregion UltraCalcFunctionUpper Members
        #region UltraCalcFunctionUpper Properties

        /// <summary>
        /// The name of the function.
        /// </summary>
        public override string Name { get { return "upper"; } }

		/// <summary>
		/// The minimum number of supported arguments.
		/// </summary>
		public override int MinArgs { get { return 1; } }

		/// <summary>
		/// The maximum number of supported arguments.
		/// </summary>
		public override int MaxArgs { get { return 1; } }

        #endregion // UltraCalcFunctionUpper Properties
        #region UltraCalcFunctionUpper Overrides

		/// <summary>
		/// Indicates whether a parameter allows an intermediate result array value to be pushed onto the stack.
		/// </summary>
		/// <param name="parameterIndex">The zero-relative index of the parameter.</param>
		/// <param name="isCreatedFromRegionReference"><b>True</b> if the value being requested was created based on a 2D region reference; otherwise <b>false</b>.</param>
		/// <returns>True if an intermediate result array value to be pushed onto the stack; otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
		#endregion // UltraCalcFunctionUpper Overrides
    }

    #endregion UltraCalcFunctionUpper Class

    #region UltraCalcFunctionLeft Class

    /// <summary>
    /// Implements the Left Excel function.
    /// </summary>
    /// <seealso cref="BuiltInFunctionBase"/>
    internal class UltraCalcFunctionLeft : BuiltInFunctionBase
    {

		#region UltraCalcFunctionLeft Members

        /// <summary>
        /// Evaluate the function.
        /// </summary>
        /// <param name="numberStack"></param>
        /// <param name="argumentCount"></param>
        /// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// With no count argument, LEFT returns one character.
			int length = 1;
			if (argumentCount > 1)
			{
				ExcelCalcValue returnsValue = numberStack.Pop();
				if (returnsValue.IsError)
					return new ExcelCalcValue(returnsValue.ToErrorValue());

				// The count is converted to an integer, and a negative count is #VALUE!. A count
				// of 0 gives an empty string.
				length = returnsValue.ToInt32();

				if (length < 0)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

			ExcelCalcValue value = numberStack.Pop();

			if (value.IsError)
				return new ExcelCalcValue(value.ToErrorValue());

			string s = value.ToString();

			// A count longer than the text is clipped, so LEFT("abc", 10) is "abc".
			return new ExcelCalcValue(s.Substring(0, length > s.Length ? s.Length : length));
		}
        #endregion UltraCalcFunctionLeft Members
        #region UltraCalcFunctionLeft Properties

        /// <summary>
        /// The name of the function.
        /// </summary>
        public override string Name { get { return "left"; } }

		/// <summary>
		/// The minimum number of supported arguments.
		/// </summary>
		public override int MinArgs { get { return 1; } }

		/// <summary>
		/// The maximum number of supported arguments.
		/// </summary>
		public override int MaxArgs { get { return 2; } }

        #endregion // UltraCalcFunctionLeft Properties
        #region UltraCalcFunctionLeft Overrides

        /// <summary>
		/// Indicates whether a parameter allows an intermediate result array value to be pushed onto the stack.
		/// </summary>
		/// <param name="parameterIndex">The zero-relative index of the parameter.</param>
		/// <param name="isCreatedFromRegionReference"><b>True</b> if the value being requested was created based on a 2D region reference; otherwise <b>false</b>.</param>
		/// <returns>True if an intermediate result array value to be pushed onto the stack; otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			// A parameter built from a 2D region reference is not given an intermediate result
			// array. All other parameters are.
			return !isCreatedFromRegionReference;
		}
		#endregion // UltraCalcFunctionLeft Overrides

    }

    #endregion UltraCalcFunctionLeft Class 

    #region UltraCalcFunctionRight Class

    /// <summary>
    /// Implements the Right Excel function.
    /// </summary>
    /// <seealso cref="BuiltInFunctionBase"/>
    internal class UltraCalcFunctionRight : BuiltInFunctionBase
    {

		#region UltraCalcFunctionRight Members

        /// <summary>
        /// Evaluate the function.
        /// </summary>
        /// <param name="numberStack"></param>
        /// <param name="argumentCount"></param>
        /// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// With no count argument, RIGHT returns one character.
			int length = 1;
			if (argumentCount > 1)
			{
				ExcelCalcValue returnsValue = numberStack.Pop();
				if (returnsValue.IsError)
					return new ExcelCalcValue(returnsValue.ToErrorValue());

				length = returnsValue.ToInt32();

				if (length < 0)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

			// error if numchars < 0
			if (length < 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			ExcelCalcValue value = numberStack.Pop();

			if (value.IsError)
				return new ExcelCalcValue(value.ToErrorValue());

			string s = value.ToString();

			// The text is cut from position Length - count. For example, RIGHT("abcdef", 2) starts
			// at 4 and gives "ef". A count longer than the text returns the whole text.
			return new ExcelCalcValue(s.Substring(length > s.Length ? 0 : s.Length - length));
		}

		#endregion UltraCalcFunctionRight Members
		#region UltraCalcFunctionRight Properties

		/// <summary>
        /// The name of the function.
        /// </summary>
        public override string Name { get { return "right"; } }

		/// <summary>
		/// The minimum number of supported arguments.
		/// </summary>
		public override int MinArgs { get { return 1; } }

		/// <summary>
		/// The maximum number of supported arguments.
		/// </summary>
		public override int MaxArgs { get { return 2; } }

        #endregion // UltraCalcFunctionRight Properties
        #region UltraCalcFunctionRight Overrides

		/// <summary>
		/// Indicates whether a parameter allows an intermediate result array value to be pushed onto the stack.
		/// </summary>
		/// <param name="parameterIndex">The zero-relative index of the parameter.</param>
		/// <param name="isCreatedFromRegionReference"><b>True</b> if the value being requested was created based on a 2D region reference; otherwise <b>false</b>.</param>
		/// <returns>True if an intermediate result array value to be pushed onto the stack; otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			// A parameter built from a 2D region reference does not take an intermediate result
			// array.
			return !isCreatedFromRegionReference;
		}
		#endregion // UltraCalcFunctionRight Overrides
    }

    #endregion UltraCalcFunctionRight Class 

    #region UltraCalcFunctionMid Class

    /// <summary>
    /// Implements the Mid Excel function.
    /// </summary>
    /// <seealso cref="BuiltInFunctionBase"/>
    internal class UltraCalcFunctionMid : BuiltInFunctionBase
    {

		#region UltraCalcFunctionMid Members

		/// <summary>
		/// Evaluate the function.
		/// </summary>
		/// <param name="numberStack"></param>
		/// <param name="argumentCount"></param>
		/// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// The length is the third argument. If it is omitted it stays 0, and every in-range
			// start then yields an empty string.
			int length = 0;
			if (argumentCount > 2)
			{
				ExcelCalcValue lengthValue = numberStack.Pop();
				if (lengthValue.IsError)
					return new ExcelCalcValue(lengthValue.ToErrorValue());

				length = lengthValue.ToInt32();

				if (length < 0)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

			// The start is 1-based and defaults to 1 when omitted. Values below 1 are #VALUE!.
			int startPos = 1;
			if (argumentCount > 1)
			{
				ExcelCalcValue startNumValue = numberStack.Pop();
				if (startNumValue.IsError)
					return new ExcelCalcValue(startNumValue.ToErrorValue());

				startPos = startNumValue.ToInt32();

				if (startPos < 1)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

			ExcelCalcValue textValue = numberStack.Pop();
			if (textValue.IsError)
				return new ExcelCalcValue(textValue.ToErrorValue());

			string text = textValue.ToString();

			// A start past the end gives an empty string, not an error.
			if (startPos > text.Length)
				return new ExcelCalcValue(string.Empty);
			else if (startPos + length - 1 > text.Length)
				return new ExcelCalcValue(text.Substring(startPos - 1));
			else
				return new ExcelCalcValue(text.Substring(startPos - 1, length));
		}
        #endregion UltraCalcFunctionMid Members
        #region UltraCalcFunctionMid Properties

        /// <summary>
        /// The name of the function.
        /// </summary>
        public override string Name { get { return "mid"; } }

		/// <summary>
		/// The minimum number of supported arguments.
		/// </summary>
		public override int MinArgs { get { return 1; } }

		/// <summary>
		/// The maximum number of supported arguments.
		/// </summary>
		public override int MaxArgs { get { return 3; } }

        #endregion // UltraCalcFunctionMid Properties
        #region UltraCalcFunctionMid Overrides

		/// <summary>
		/// Indicates whether a parameter allows an intermediate result array value to be pushed onto the stack.
		/// </summary>
		/// <param name="parameterIndex">The zero-relative index of the parameter.</param>
		/// <param name="isCreatedFromRegionReference"><b>True</b> if the value being requested was created based on a 2D region reference; otherwise <b>false</b>.</param>
		/// <returns>True if an intermediate result array value to be pushed onto the stack; otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
		#endregion // UltraCalcFunctionMid Overrides

    }

    #endregion UltraCalcFunctionMid Class

    #region UltraCalcFunctionTrim Class

    /// <summary>
    /// Implements the Trim Excel function.
    /// </summary>
    /// <seealso cref="BuiltInFunctionBase"/>
    internal class UltraCalcFunctionTrim : BuiltInFunctionBase
    {

		#region UltraCalcFunctionTrim Members

		/// <summary>
		/// Evaluate the function.
		/// </summary>
		/// <param name="numberStack"></param>
		/// <param name="argumentCount"></param>
		/// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue value = numberStack.Pop();

			if (value.IsError)
				return new ExcelCalcValue(value.ToErrorValue());

			// The ends are stripped first, so the loop below only has to collapse runs inside the
			// text.
			string s = value.ToString().Trim();

			// Remove extraneous spaces

			System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);

			// This flag records whether the previous character was whitespace.
			bool bSpaceFound = false;

			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];

				// Any Unicode whitespace counts, not just the space character.
				bool bCurrentCharIsWhiteSpace = char.IsWhiteSpace(c);

				// Only add character if first space or if character is not a whitespace character
				if (!bSpaceFound || !bCurrentCharIsWhiteSpace)
				{
					// In a run of whitespace only the first character is kept, whatever kind it
					// is. So "a  \t b" becomes "a b", and "a\t  b" becomes "a\tb".
					sb.Append(c);
				}
				bSpaceFound = bCurrentCharIsWhiteSpace;
			}


			return new ExcelCalcValue(sb.ToString());
		}
        #endregion UltraCalcFunctionTrim Members
        #region UltraCalcFunctionTrim Properties

        /// <summary>
        /// The name of the function.
        /// </summary>
        public override string Name { get { return "trim"; } }

		/// <summary>
		/// The minimum number of supported arguments.
		/// </summary>
		public override int MinArgs { get { return 1; } }

		/// <summary>
		/// The maximum number of supported arguments.
		/// </summary>
		public override int MaxArgs { get { return 1; } }

        #endregion // UltraCalcFunctionTrim Properties

        #region UltraCalcFunctionTrim Overrides

		/// <summary>
		/// Indicates whether a parameter allows an intermediate result array value to be pushed onto the stack.
		/// </summary>
		/// <param name="parameterIndex">The zero-relative index of the parameter.</param>
		/// <param name="isCreatedFromRegionReference"><b>True</b> if the value being requested was created based on a 2D region reference; otherwise <b>false</b>.</param>
		/// <returns>True if an intermediate result array value to be pushed onto the stack; otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
		#endregion // UltraCalcFunctionTrim Overrides
    }

    #endregion UltraCalcFunctionTrim Class

    #region UltraCalcFunctionLen Class

    /// <summary>
    /// Implements the Len Excel function.
    /// </summary>
    /// <seealso cref="BuiltInFunctionBase"/>
    internal class UltraCalcFunctionLen : BuiltInFunctionBase
    {

		#region UltraCalcFunctionLen Members

		/// <summary>
		/// Evaluate the function.
		/// </summary>
		/// <param name="numberStack"></param>
		/// <param name="argumentCount"></param>
		/// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue value = numberStack.Pop();

			if (value.IsError)
				return new ExcelCalcValue(value.ToErrorValue());

			string s = value.ToString();

			// The length is counted in UTF-16 code units of the value's text form.
			return new ExcelCalcValue(s.Length);
		}
        #endregion UltraCalcFunctionLen Members
        #region UltraCalcFunctionLen Properties

        /// <summary>
        /// The name of the function.
        /// </summary>
        public override string Name { get { return "len"; } }

		/// <summary>
		/// The minimum number of supported arguments.
		/// </summary>
		public override int MinArgs { get { return 1; } }

		/// <summary>
		/// The maximum number of supported arguments.
		/// </summary>
		public override int MaxArgs { get { return 1; } }

        #endregion // UltraCalcFunctionLen Properties

        #region UltraCalcFunctionLen Overrides

		/// <summary>
		/// Indicates whether a parameter allows an intermediate result array value to be pushed onto the stack.
		/// </summary>
		/// <param name="parameterIndex">The zero-relative index of the parameter.</param>
		/// <param name="isCreatedFromRegionReference"><b>True</b> if the value being requested was created based on a 2D region reference; otherwise <b>false</b>.</param>
		/// <returns>True if an intermediate result array value to be pushed onto the stack; otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
		#endregion // UltraCalcFunctionLen Overrides
    }

    #endregion UltraCalcFunctionLen Class

    #region UltraCalcFunctionValue Class

    /// <summary>
    /// Implements the Value Excel function.
    /// </summary>
    /// <seealso cref="BuiltInFunctionBase"/>
    internal class UltraCalcFunctionValue : BuiltInFunctionBase
    {

        #region UltraCalcFunctionValue Members

        /// <summary>
        /// These are single characters trimmed from both ends of the text before parsing.
        /// Two-character markers are handled separately in Evaluate.
        /// </summary>
        private static readonly char[] CurrencySymbols = new char[]
			{
				'$', '\u0080', '£', '¤', '¥', 
				'৲', '৳', '฿', '៛', '₠',
				'₡', '₢', '₣', '₤', '₦',
				'₧', '₨', '₩', '₪', '₫',
				'€', '₭', '₮', '₯', '﷼',
				'﹩', '＄', '￡', '￥', '￦',
			}; 

		/// <summary>
		/// Evaluate the function.
		/// </summary>
		/// <param name="numberStack"></param>
		/// <param name="argumentCount"></param>
		/// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue valueToConvert = numberStack.Pop();

			if (valueToConvert.IsError)
				return new ExcelCalcValue(valueToConvert.ToErrorValue());

			bool success = false;
			double d = 0;
			if (valueToConvert.Value is string)
			{
				// Outer whitespace is removed before the marker checks, so "  5kr " is still seen
				// as ending in "kr".
				string s = ((string)valueToConvert.Value).Trim();

				// Only one rule applies: a "kr" suffix, otherwise an "R$" or "S/" prefix,
				// otherwise trimming of the single-character symbols. Stripping a prefix does not
				// trim any space that follows it.
				if (s.EndsWith("kr"))
					s = s.Substring(0, s.Length - 2);

				else if (s.StartsWith("R$") || s.StartsWith("S/"))
					s = s.Substring(2, s.Length - 2);

				else
					s = s.Trim(CurrencySymbols);

				// The string is parsed with the culture attached to the number stack, so decimal
				// and group separators follow that culture.
				success = MathUtilities.DoubleTryParse(s, numberStack.Culture, out d);
			}

			// If the string parse fails, the value's own conversion gets a chance before the
			// function gives up.
			if (!success)
				success = valueToConvert.ToDouble(out d);

			// Text that still cannot be read as a number gives #NUM!.
			if (!success)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			return new ExcelCalcValue(d);
		}
        #endregion UltraCalcFunctionValue Members
        #region UltraCalcFunctionValue Properties

        /// <summary>
        /// The name of the function.
        /// </summary>
        public override string Name { get { return "value"; } }

		/// <summary>
		/// The minimum number of supported arguments.
		/// </summary>
		public override int MinArgs { get { return 1; } }

		/// <summary>
		/// The maximum number of supported arguments.
		/// </summary>
		public override int MaxArgs { get { return 1; } }

        #endregion // UltraCalcFunctionValue Properties
        #region UltraCalcFunctionValue Overrides

		/// <summary>
		/// Indicates whether a parameter allows an intermediate result array value to be pushed onto the stack.
		/// </summary>
		/// <param name="parameterIndex">The zero-relative index of the parameter.</param>
		/// <param name="isCreatedFromRegionReference"><b>True</b> if the value being requested was created based on a 2D region reference; otherwise <b>false</b>.</param>
		/// <returns>True if an intermediate result array value to be pushed onto the stack; otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
		#endregion // UltraCalcFunctionValue Overrides
    }

    #endregion UltraCalcFunctionValue Class
    #region UltraCalcFunctionFind Class

    /// <summary>
    /// Implements the Find Excel function.
    /// </summary>
    /// <seealso cref="BuiltInFunctionBase"/>
    internal class UltraCalcFunctionFind : BuiltInFunctionBase
    {

		#region UltraCalcFunctionFind Members

        /// <summary>
        /// Evaluate the function.
        /// </summary>
        /// <param name="numberStack"></param>
        /// <param name="argumentCount"></param>
        /// <returns></returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// The start is stored zero-based. The optional third argument is 1-based, so 1 becomes
			// 0.
			int startIndex = 0;
			if (argumentCount > 2)
			{
				// Each argument is peeked before it is popped so that an error value is returned
				// as that error, not converted to text or a number.
				if (numberStack.Peek().IsError)
					return new ExcelCalcValue(numberStack.Pop().ToErrorValue());
				
				startIndex = numberStack.Pop().ToInt32() - 1;

				// A start below 1 is #VALUE!.
				if (startIndex < 0)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

			if (numberStack.Peek().IsError)
				return new ExcelCalcValue(numberStack.Pop().ToErrorValue());

			// The text searched is the second argument, so it sits under the optional start on the
			// stack.
			string textToSearch = numberStack.Pop().ToString();

			// A start past the last character is #VALUE!. Since the check uses Length - 1, an
			// empty text gives #VALUE! even with the default start.
			if (startIndex > textToSearch.Length - 1)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			if (numberStack.Peek().IsError)
				return new ExcelCalcValue(numberStack.Pop().ToErrorValue());

			int index = -1;
			// The text to look for is the first argument, so it is popped last.
			string searchFor = numberStack.Pop().ToString();

			// An empty search text is found at the start position (1 by default).
			if (searchFor.Length == 0)
			{
				// Special case for empty search string.
				index = startIndex;
			}
			else
			{
				// IndexOf(string, int) searches from the zero-based start, and its result is
				// turned back into a 1-based position below.
				index = textToSearch.IndexOf(searchFor, startIndex);
			}

			// FIND("c", "abcabc", 4) searches from index 3, finds index 5 and returns 6. A text
			// that is not found is #VALUE!.
			if (index != -1)
				return new ExcelCalcValue(index + 1);

			return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
		}
        #endregion UltraCalcFunctionFind Members
        #region UltraCalcFunctionFind Properties

        /// <summary>
        /// The name of the function.
        /// </summary>
        public override string Name { get { return "find"; } }

		/// <summary>
		/// The minimum number of supported arguments.
		/// </summary>
		public override int MinArgs { get { return 2; } }

		/// <summary>
		/// The maximum number of supported arguments.
		/// </summary>
		public override int MaxArgs { get { return 3; } }

        #endregion // UltraCalcFunctionFind Properties
        #region UltraCalcFunctionFind Overrides

		/// <summary>
		/// Indicates whether a parameter allows an intermediate result array value to be pushed onto the stack.
		/// </summary>
		/// <param name="parameterIndex">The zero-relative index of the parameter.</param>
		/// <param name="isCreatedFromRegionReference"><b>True</b> if the value being requested was created based on a 2D region reference; otherwise <b>false</b>.</param>
		/// <returns>True if an intermediate result array value to be pushed onto the stack; otherwise false.</returns>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return true;
		}
		#endregion // UltraCalcFunctionFind Overrides
    }

    #endregion UltraCalcFunctionFind Class

}
