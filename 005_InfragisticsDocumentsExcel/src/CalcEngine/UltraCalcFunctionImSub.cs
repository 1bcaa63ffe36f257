/*
 * Implements IMSUB, subtracting the second argument from the first. The stack is popped
 * last-first, so the second argument is read and parsed before the first. An error in either
 * argument is returned unchanged, and text that does not parse gives a Num error. Example:
 * IMSUB("5+3i","1+i") gives "4+2i".
 */
using ComplexNumber = Infragistics.Documents.Excel.CalcEngine.UltraCalcFunctionComplex.ComplexNumber;
namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionImSub : BuiltInFunctionBase
	{
		#region Methods

			#region Overrides

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue value = numberStack.Pop();

			if (value.IsError)
				return value;

			string complexNumberString = value.ToString();

			ComplexNumber complexNumber = new ComplexNumber(numberStack.Culture, complexNumberString);

			if (!complexNumber.IsValid)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			value = numberStack.Pop();
			if (value.IsError)
				return value;

			string complexNumberString2 = value.ToString();

			ComplexNumber complexNumber2 = new ComplexNumber(numberStack.Culture, complexNumberString2);

			if (!complexNumber2.IsValid)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			// complexNumber2 holds the first argument, so it is the value being subtracted from.
			// Mixed 'i' and 'j' suffixes give the shared invalid instance, which this check turns
			// into a Num error.
			ComplexNumber result = complexNumber2 - complexNumber;
			if (!result.IsValid)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			return new ExcelCalcValue(result.ToString());
		}

		public override string Name
		{ 
			get
			{
				return "imsub";
			}
		}

		public override int MinArgs
		{ 
			get
			{
				return 2;
			}
		}

		public override int MaxArgs
		{ 
			get
			{
				return 2;
			}
		}

        #region DoesParameterAllowIntermediateResultArray

		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
            // Return the opposite of whether it was from a reference since ranges
            // are not allowed to be passed into this function.
			return !isCreatedFromRegionReference;
		}

        #endregion //DoesParameterAllowIntermediateResultArray

        #endregion // Overrides

        #endregion // Methods
	}
}
