/*
 * Implements RADIANS, which turns degrees into radians by multiplying by π/180 in the static
 * Radians helper.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Converts the angle from degrees into radians.
    /// </summary>
    internal class UltraCalcFunctionRadians : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue value = numberStack.Pop();

            if (value.IsError)
                return new ExcelCalcValue(value.ToErrorValue());

            double degrees = value.ToDouble();
            // Example: 180 degrees gives 180 · π/180 = π, about 3.14159.
            double radians = Radians(degrees);
            return new ExcelCalcValue(radians);
        }

        public override string Name
        {
            get { return "radians"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }

        internal static double Radians(double degrees)
        {
            return degrees * (System.Math.PI / 180);
        }

        /// <summary>
        /// Returns true for every parameter, including arrays built from a region reference.
        /// </summary>
        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return true;
        }
    }
}
