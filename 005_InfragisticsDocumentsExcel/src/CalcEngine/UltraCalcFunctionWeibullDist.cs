/*
 * Exposes the inherited WEIBULL evaluation under the name weibull.dist.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionWeibullDist : UltraCalcFunctionWeibull
	{
		public override string Name
		{
			get { return "weibull.dist"; }
		}
	}
}
