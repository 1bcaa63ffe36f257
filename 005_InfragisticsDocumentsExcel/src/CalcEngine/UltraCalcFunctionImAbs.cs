/*
 * Implements IMABS. It pops one argument and returns an error argument unchanged. Otherwise it
 * parses the argument's text with the stack's culture and returns the modulus as a number, or a
 * Num error when the text is not a complex number. Example: "3+4i" gives 5.
 */
using ComplexNumber = Infragistics.Documents.Excel.CalcEngine.UltraCalcFunctionComplex.ComplexNumber;
namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionImAbs : BuiltInFunctionBase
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

			if (! complexNumber.IsValid)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			// Abs gives a plain double, so this result is numeric rather than complex text.
			return new ExcelCalcValue(complexNumber.Abs());
		}

		public override string Name
		{ 
			get
			{
				return "imabs" ;
			}
		}

		public override int MinArgs
		{ 
			get
			{
				return 1 ;
			}
		}

		public override int MaxArgs
		{ 
			get
			{
				return 1 ;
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
