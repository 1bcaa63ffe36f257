/*
 * Implements the if selector built-in with two or three arguments. Evaluate pops the optional
 * else-value first, then the then-value and the condition. It returns one of the popped values
 * unchanged rather than building a new result. An error in the condition is passed on, and a false
 * condition with no else-value yields the boolean false.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Represents the IF function. if (logicalExpression, value if true, value if false optional) 
    /// </summary>
    /// <seealso cref="BuiltInFunctionBase"/>
    internal class UltraCalcFunctionIf : BuiltInFunctionBase
    {
        #region Methods
        #region Protected

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue fourth = null;
            // The else-value was pushed last, so it must come off the stack before the other two;
            // with two arguments nothing is popped here and fourth stays null.
            if (argumentCount == 3)
                fourth = numberStack.Pop();

            ExcelCalcValue second = numberStack.Pop();
            ExcelCalcValue first = numberStack.Pop();

            if (first.IsError)
                return new ExcelCalcValue(first.ToErrorValue());

            // Only the condition is converted; the chosen branch is returned as it was popped,
            // even if it holds an error.
            if (first.ToBoolean())
                return second;

            // return the 4th if exists
            if (fourth == null)
                return new ExcelCalcValue(false);

            return fourth;
        }
        #endregion // Protected
        #endregion // Methods

        #region Properties
        #region Public

        public override string Name
        {
            get { return "if"; }
        }


        public override int MinArgs
        {
            get { return 2; }
        }

        public override int MaxArgs
        {
            get { return 3; }
        }

        #endregion // Public
        #region Protected

        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex,
            bool isCreatedFromRegionReference)
        {
            return !isCreatedFromRegionReference;
        }

        internal override bool IsSelectorFunction
        {
            get { return true; }
        }

        /// <summary>
        /// Only parameter 0, the condition, is reported as dereferenced; the branch parameters at
        /// indexes 1 and 2 report false, and Evaluate returns those as popped.
        /// </summary>
        internal override bool WillParameterBeDereferenced(int parameterIndex)
        {
            if (parameterIndex == 1 || parameterIndex == 2)
                return false;
            else
                return true;
        }
        #endregion // Protected
        #endregion // Properties
    }
}
