/*
 * Implements IMLOG10. It pops one argument and returns an error argument unchanged. Otherwise it
 * parses the text with the stack's culture and returns the base-10 log as complex text. Examples:
 * "100" gives "2", and "10i" gives 1 plus about 0.682 imaginary.
 */
using ComplexNumber = Infragistics.Documents.Excel.CalcEngine.UltraCalcFunctionComplex.ComplexNumber;
namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionImLog10 : BuiltInFunctionBase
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

			ComplexNumber result = complexNumber.Log10();
			// Zero input gives an infinite log, which is reported here as a Num error.
			if (!result.IsValid)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			return new ExcelCalcValue(result.ToString());
		}

		public override string Name
		{ 
			get
			{
				return "imlog10";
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
