/*
 * Implements IMAGINARY. It pops one argument, parses its text with the stack's culture and returns
 * the imaginary part as a number, or a Num error when the text does not parse. Examples: "3+4j"
 * gives 4, "-i" gives -1 and a plain "5" gives 0.
 */
using ComplexNumber = Infragistics.Documents.Excel.CalcEngine.UltraCalcFunctionComplex.ComplexNumber;
namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionImaginary : BuiltInFunctionBase
	{
        #region Methods

			#region Overridden

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			ExcelCalcValue value;
			value = numberStack.Pop();

			string complexNumberString = value.ToString();

			ComplexNumber complexNumber = new ComplexNumber(numberStack.Culture, complexNumberString);

			if (!complexNumber.IsValid)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

			return new ExcelCalcValue(complexNumber.ImaginaryNumber);
		}

		public override string Name
		{ 
			get
			{
				return "imaginary";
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

			#endregion //Overridden
		#endregion //Methods
	}
}
