/*
 * Defines the zero-argument true and false worksheet functions, each of which pops nothing and
 * returns a constant boolean.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Evaluates to the boolean true; MinArgs and MaxArgs of 0 declare that it takes no arguments.
    /// </summary>
    internal class UltraCalcFunctionTrue : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            return new ExcelCalcValue(true);
        }

        public override string Name
        {
            get { return "true"; }
        }

        public override int MinArgs
        {
            get { return 0; }
        }

        public override int MaxArgs
        {
            get { return 0; }
        }
    }

    /// <summary>
    /// Counterpart of the class above, returning the boolean false under the same no-argument
    /// bounds.
    /// </summary>
    internal class UltraCalcFunctionFalse : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            return new ExcelCalcValue(false);
        }

        public override string Name
        {
            get { return "false"; }
        }

        public override int MinArgs
        {
            get { return 0; }
        }

        public override int MaxArgs
        {
            get { return 0; }
        }
    }
}
