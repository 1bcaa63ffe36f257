/*
 * Implements MULTINOMIAL: the factorial of the sum of the arguments divided by the product of
 * their factorials. Both parts are accumulated in one pass over the values from GetArguments.
 * Error arguments are returned, and negatives give #NUM!.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionMultinomial : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue[] arguments = this.GetArguments(numberStack, argumentCount, true);
            // resultNumerator sums the arguments, and resultDenominator multiplies their
            // factorials.
            int resultNumerator = 0;
            double resultDenominator = 1;

            for (int i = 0; i < arguments.Length; i++)
            {
                ExcelCalcValue value = arguments[i];
                if (value.IsError)
                    return new ExcelCalcValue(value.ToErrorValue());
                int currentArgumentValue = value.ToInt();

                if (currentArgumentValue < 0)
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
                resultNumerator += currentArgumentValue;
                resultDenominator *= UltraCalcFunctionFact.Factorial(currentArgumentValue, 1);
            }

            double factNumerator = UltraCalcFunctionFact.Factorial(resultNumerator, 1);
            // Example: 2, 3, 4. 9! = 362880 divided by 2!·3!·4! = 288 gives 1260. A zero argument
            // contributes 0! = 1 to the denominator.
            double result = factNumerator / resultDenominator;
            return new ExcelCalcValue(result);
        }

        public override bool CanParameterBeEnumerable(int parameterIndex)
        {
            return true;
        }

        public override string Name
        {
            get { return "multinomial"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return int.MaxValue; }
        }

        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return !isCreatedFromRegionReference;
        }
    }
}
