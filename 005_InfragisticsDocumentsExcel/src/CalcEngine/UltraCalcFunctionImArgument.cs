using ComplexNumber = Infragistics.Documents.Excel.CalcEngine.UltraCalcFunctionComplex.ComplexNumber;
namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// Returns the angle of z in radians, within (-π, π].
	/// </summary>
	internal class UltraCalcFunctionImArgument : BuiltInFunctionBase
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

			// For "0" Argument throws DivideByZeroException, which is returned as a #DIV/0! error value.
			try
			{
				return new ExcelCalcValue(complexNumber.Argument());
			}
			catch (System.DivideByZeroException)
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));
			}
		}

		public override string Name
		{ 
			get
			{
				return "imargument";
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
