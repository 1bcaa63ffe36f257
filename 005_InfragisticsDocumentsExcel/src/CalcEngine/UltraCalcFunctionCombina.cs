/*
 * Computes COMBINA, combinations with repetition. The truncated arguments go to
 * UltraCalcFunctionCombin.Combinations with withRepetitions set, which evaluates C(number +
 * numberChosen − 1, numberChosen).
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionCombina : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // The last argument, numberChosen, leaves the stack first.
            ExcelCalcValue numberChosenValue = numberStack.Pop();

            if (numberChosenValue.IsError)
                return new ExcelCalcValue(numberChosenValue.ToErrorValue());

            decimal numberChosen = numberChosenValue.ToDecimal();

            ExcelCalcValue numberValue = numberStack.Pop();

            if (numberValue.IsError)
                return new ExcelCalcValue(numberValue.ToErrorValue());

            decimal number = numberValue.ToDecimal();

            int numberChosenCounter = (int)numberChosen;
            // A zero count with a positive numberChosen is rejected because the widened pool would
            // be smaller than numberChosen. For (0,2) the factorial quotient would otherwise give
            // 1 / (2 · 1) = 0.5. With both zero the pool becomes −1, every factorial returns 1,
            // and the result is 1.
            int numberCounter = (int)number;

            // NOTE: If the argument number is less than zero Microsoft Excel returns an error number.
            //       However if the numberChosen is zero Microsoft Excel returns 1, even if 
            //       the argument number is zero.  
            if (number < 0 || numberChosen < 0 || (numberCounter == 0) && (numberChosenCounter > 0))
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

            // Example: number 4 and numberChosen 3 evaluate C(6,3) = 20.
            double combinationsResult = UltraCalcFunctionCombin.Combinations(numberCounter, numberChosenCounter, true);

            if (double.IsNaN(combinationsResult))
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

            return new ExcelCalcValue(combinationsResult);
        }

        public override string Name
        {
            get { return "combina"; }
        }

        public override int MinArgs
        {
            get { return 2; }
        }

        public override int MaxArgs
        {
            get { return 2; }
        }
    }
}
