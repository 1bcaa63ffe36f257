/*
 * Implements IMPOWER. The exponent is popped first as a double. The complex text is then parsed
 * with the stack's culture, raised with ComplexNumber.Power, and returned as text. A failed parse
 * or an invalid result gives #NUM!.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionImPower : BuiltInFunctionBase
    {
        #region Evaluate

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // The exponent is the last argument, so it leaves the stack before the complex number,
            // and its error is wrapped in a new value.
            ExcelCalcValue powerValue = numberStack.Pop();
            if (powerValue.IsError)
                return new ExcelCalcValue(powerValue.ToErrorValue());

            double power = powerValue.ToDouble();

            ExcelCalcValue inputValue = numberStack.Pop();
            // An error in the complex argument, by contrast, is returned as the popped value
            // itself.
            if (inputValue.IsError)
                return inputValue;

            string input = inputValue.ToString();

            UltraCalcFunctionComplex.ComplexNumber number = new UltraCalcFunctionComplex.ComplexNumber(numberStack.Culture, input);
            if(!number.IsValid)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

            UltraCalcFunctionComplex.ComplexNumber result = number.Power(power);
            if(!result.IsValid)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

            // The result goes back as text via ComplexNumber.ToString.
            return new ExcelCalcValue(result.ToString());
        }

        #endregion //Evaluate

        #region Name

        public override string Name
        {
            get { return "impower"; }
        }

        #endregion //Name

        #region MinArgs

        public override int MinArgs
        {
            get { return 2; }
        }

        #endregion //MinArgs

        #region MaxArgs

        public override int MaxArgs
        {
            get { return 2; }
        }

        #endregion //MaxArgs

        /// <summary>
        /// Intermediate result arrays are allowed unless they come from a region reference.
        /// </summary>
        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return !isCreatedFromRegionReference;
        }
    }
}
