/*
 * Exposes the inherited POISSON evaluation under the name poisson.dist.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionPoissonDist : UltraCalcFunctionPoisson
	{
		public override string Name
		{
			get { return "poisson.dist"; }
		}
	}
}
