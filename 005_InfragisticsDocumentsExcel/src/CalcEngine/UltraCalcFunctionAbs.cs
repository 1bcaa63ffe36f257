/*
 * Implements the one-argument absolute value built-in. Evaluate pops one value from the number
 * stack and passes an error value straight through. Any other value is converted to a double and
 * returned as its magnitude, or a Value error is returned if the conversion fails.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionAbs : BuiltInFunctionBase
    {
        #region Methods
        #region Protected

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue first = numberStack.Pop();

            if (first.IsError)
                return new ExcelCalcValue(first.ToErrorValue());

            double number;
            if (!first.ToDouble(out number))
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

            return new ExcelCalcValue(Math.Abs(number));
        }
        #endregion // Protected
        #endregion // Methods

        #region Properties
        #region Public

        public override string Name
        {
            get { return "abs"; }
        }


        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }

        #endregion // Public
        #region Protected

        /// <summary>
        /// Intermediate result arrays are accepted for the only parameter whether or not it came
        /// from a region reference.
        /// </summary>
        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, 
            bool isCreatedFromRegionReference)
        {
            return true;
        }
        #endregion // Protected
        #endregion // Properties
    }
}
