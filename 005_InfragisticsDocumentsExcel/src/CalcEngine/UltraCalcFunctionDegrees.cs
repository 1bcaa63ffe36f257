/*
 * Implements DEGREES, which turns a radian angle into degrees by multiplying by 180/π in the
 * static Degrees helper.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Converts radians into degrees.
    /// </summary>
    internal class UltraCalcFunctionDegrees : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue value = numberStack.Pop();

            if (value.IsError)
                return new ExcelCalcValue(value.ToErrorValue());

            double radians = value.ToDouble();
            // Example: π radians gives π · 180/π = 180.
            double degrees = Degrees(radians);
            return new ExcelCalcValue(degrees);
        }

        public override string Name
        {
            get { return "degrees"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }

        internal static double Degrees(double radians)
        {
            return radians * (180 / System.Math.PI);
        }

        /// <summary>
        /// Returns true for every parameter, including arrays built from a region reference, unlike
        /// functions here that return !isCreatedFromRegionReference.
        /// </summary>
        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return true;
        }
    }
}
