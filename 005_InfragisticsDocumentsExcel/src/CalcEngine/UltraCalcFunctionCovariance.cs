/*
 * Defines COVARIANCE.P and COVARIANCE.S as two names over the inherited covariance function. Each
 * forwards the stack to the shared static Evaluate with a flag: false for the population form and
 * true for the sample form.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionCovarianceP : UltraCalcFunctionCovar
	{
		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			return UltraCalcFunctionCovar.Evaluate( numberStack, argumentCount, false );
		}

		public override string Name
		{
			get { return "covariance.p"; }
		}
	}

	internal class UltraCalcFunctionCovarianceS : UltraCalcFunctionCovar
	{
		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			return UltraCalcFunctionCovar.Evaluate( numberStack, argumentCount, true );
		}

		public override string Name
		{
			get { return "covariance.s"; }
		}
	}
}
