/*
 * Implements PERMUT. It pops the chosen count k, then the total n, and truncates both to int.
 * Negative values or a k larger than n give Num. Otherwise Permutations returns the falling
 * product n·(n-1)·…·(n-k+1).
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionPermut : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue valPop1 = numberStack.Pop();
            if (valPop1.IsError)
            {
                return new ExcelCalcValue(valPop1.ToErrorValue());
            }
            // The cast truncates toward zero, so 2.9 becomes 2 and -0.5 becomes 0.
            int k = (int)(valPop1.ToDecimal());

            valPop1 = numberStack.Pop();
            if (valPop1.IsError)
            {
                return new ExcelCalcValue(valPop1.ToErrorValue());
            }
            int n = (int)(valPop1.ToDecimal());

            // k equal to n is allowed and gives n!, for example 6 for n = 3.
            if (n < 0 || k < 0 || k> n)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }

            double result = Permutations(n, k);

            return new ExcelCalcValue(result);
        }

        public override string Name
        {
            get { return "permut"; }
        }

        public override int MinArgs
        {
            get { return 2; }
        }

        public override int MaxArgs
        {
            get { return 2; }
        }

        /// <summary>
        /// For n = 5 and k = 2 the loop multiplies 5, then 4, giving 20. For k = 0 it skips the
        /// loop and returns 1.
        /// </summary>
        internal static double Permutations(int n, int k)
        {
            // A k larger than n gives NaN here, a case that Evaluate has already turned into Num.
            if (k > n)
            {
                return double.NaN;
            }

            double factorN = 1;
            while (true)
            {
                if (k == 0 || k < 0)
                    break;
                {
                    factorN = factorN * n;
                    n--;
                    k--;
                }
            }

            return factorN;
        }
    }
}
