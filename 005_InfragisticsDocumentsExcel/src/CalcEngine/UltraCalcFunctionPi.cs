/*
 * Implements the pi worksheet function, which takes no arguments, pops nothing and returns
 * Math.PI, about 3.14159.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionPi : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            return new ExcelCalcValue(Math.PI);
        }

        public override string Name
        {
            get { return "pi"; }
        }

        public override int MinArgs
        {
            // MinArgs and MaxArgs are both 0, declaring that the function takes no arguments.
            get { return 0; }
        }

        public override int MaxArgs
        {
            get { return 0; }
        }
    }
}
