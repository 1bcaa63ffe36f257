/*
 * Implements PERMUTATIONA, the count of arrangements with repetition. It pops number chosen, then
 * number, checks each for errors, rejects negatives with Num, and returns number raised to the
 * power of number chosen.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionPermutationA : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue valPop1 = numberStack.Pop();
            if (valPop1.IsError)
            {
                return new ExcelCalcValue(valPop1.ToErrorValue());
            }
            double numberChosen = valPop1.ToDouble();

            valPop1 = numberStack.Pop();
            if (valPop1.IsError)
            {
                return new ExcelCalcValue(valPop1.ToErrorValue());
            }
            double number = valPop1.ToDouble();

            if (number < 0 || numberChosen < 0)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }
            else
            {
                // Neither value is truncated, so fractions go straight into Math.Pow. Number 3
                // with 2 chosen gives 9, and 0 with 0 chosen gives 1.
                double result = Math.Pow(number, numberChosen);

                return new ExcelCalcValue(result);
            }

        }

        public override string Name
        {
            get { return "permutationa"; }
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
