/*
 * Implements the concatenate built-in. Evaluate pops every argument off the number stack and then
 * walks them back in their written left-to-right order, appending the string form of each value.
 * It stops at the first error argument in that order and returns that error instead of any text.
 */
using System.Collections.Generic;
using System.Text;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Represents the concatenate function. CONCATENATE(text1, text2, ...text255 optional)
    /// </summary>
    /// <seealso cref="BuiltInFunctionBase"/>
    internal class UltraCalcFunctionConcatenate : BuiltInFunctionBase
    {
        #region Methods
        #region Protected

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            StringBuilder sb = new StringBuilder();

            List<ExcelCalcValue> args = new List<ExcelCalcValue>();
            // The stack yields the last argument first, so the list fills in reverse: for
            // arguments "a", "b", "c" it holds c, b, a.
            for (int i = 0; i < argumentCount; i++)
            {
                args.Add(numberStack.Pop());
            }
            // Walking from the end restores the written order, so the example builds "abc". If two
            // arguments are errors, the leftmost one is the error returned.
            for (int i = args.Count; i > 0; i--)
            {
                ExcelCalcValue arg = args[i - 1];
                if (arg.IsError)
                    return new ExcelCalcValue(arg.ToErrorValue());

                sb.Append(arg.ToString());
            }

            return new ExcelCalcValue(sb.ToString());
        }

        public override bool CanParameterBeEnumerable(int parameterIndex)
        {
            return true;
        }
        #endregion // Protected
        #endregion // Methods

        #region Properties
        #region Public

        public override string Name
        {
            get { return "concatenate"; }
        }


        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return int.MaxValue; }
        }

        #endregion // Public
        #region Protected

        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, 
            bool isCreatedFromRegionReference)
        {
            return true;
        }
		#endregion // Protected
        #endregion // Properties
    }
}
