/*
 * Implements IMSUM over one or more arguments, each of which may be enumerable. The collected
 * values are reversed and folded in order. An error argument is returned at once. Text that does
 * not parse, or whose suffix differs from the first argument's, gives a Num error. Otherwise each
 * value is added to the running total. Example: "1+i" and "2-3i" give "3-2i".
 */
using System;
using ComplexNumber = Infragistics.Documents.Excel.CalcEngine.UltraCalcFunctionComplex.ComplexNumber;
namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionImSum : BuiltInFunctionBase
	{
		#region Methods

			#region Overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue[] arguments = this.GetArguments(numberStack, argumentCount, true);
			Array.Reverse(arguments);
			ComplexNumber total = null;

			string suffix = null;
			foreach (ExcelCalcValue argument in arguments)
			{
				if (argument.IsError)
					return new ExcelCalcValue(argument.ToErrorValue());

				ComplexNumber complexNumber = new ComplexNumber(numberStack.Culture, argument.ToString());

				if (!complexNumber.IsValid)
					return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

				if (suffix == null)
					suffix = complexNumber.Suffix;
				else
				{
					if (complexNumber.Suffix != suffix)
						return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
				}

				if (total == null)
					total = complexNumber;
				else
					total += complexNumber;
			}

			// Catches sums whose parts overflowed to infinity.
			if (!total.IsValid)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			return new ExcelCalcValue(total.ToString());
		}

		public override bool CanParameterBeEnumerable(int parameterIndex)
		{
			return true;
		}

		public override string Name
		{ 
			get
			{
				return "imsum";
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

			#endregion //Overrides
			#endregion //Methods
		}
}
