using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Class UltraCalcFunctionIsNumber.
    /// </summary>
    internal class UltraCalcFunctionIsNumber : BuiltInFunctionBase
    {
        #region Methods

        /// <summary>
        /// Evaluates the calculation using the specified <see cref="ExcelCalcNumberStack"/> and <paramref name="argumentCount"/>.
        /// </summary>
        /// <param name="numberStack">Number stack.</param>
        /// <param name="argumentCount">Arugment count.</param>
        /// <returns>An <see cref="ExcelCalcValue"/>.</returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // The count is read before the pop, so it includes the argument itself.
            int argumentsOnValueStack = numberStack.Count();
            ExcelCalcValue value = numberStack.Pop();

            ExcelCalcValue resultValue;

            // A blank argument reports false rather than an error.
            if (value.IsNull)
                resultValue = new ExcelCalcValue(false);
            else
            {
                // Only the success flag of the conversion is kept; the converted number is
                // discarded.
                Double temp;
                // True exactly when the value converts to a double, so text that parses as a
                // number also counts.
                resultValue = new ExcelCalcValue(value.ToDouble(out temp));
            }

            return resultValue;
        }

        #endregion //Methods	
        #region Passed From IF implementaiton
        #region Function Properties

        /// <summary>
        /// Gets the Function Name for UltraCalcFunctionIsNumber 
        /// </summary>
        ///<value>'isnumber'</value>
        /// <seealso cref="UltraCalcFunctionIsNumber"></seealso>
        public override string Name
        {
            get { return "isnumber"; }
        }

        /// <summary>
        /// Returns the minimum number of arguments for the Function 
        /// </summary>
        ///<value>1</value>
        /// <seealso cref="UltraCalcFunctionIsNumber"></seealso>
        public override int MinArgs
        {
            get { return 1; }
        }

        /// <summary>
        /// Returns the maximum number of arguments for the Function 
        /// </summary>
        ///<value>1</value>
        /// <seealso cref="UltraCalcFunctionIsNumber"></seealso>
        public override int MaxArgs
        {
            get { return 1; }
        }

        #endregion //Function Properties	
        #endregion
    }
}
