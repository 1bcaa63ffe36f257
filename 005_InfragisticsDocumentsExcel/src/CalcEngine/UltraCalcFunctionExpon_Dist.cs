/*
 * Reuses the inherited EXPONDIST evaluation under the name expon.dist.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionExpon_Dist : UltraCalcFunctionExponDist
	{
		public override string Name
		{
			get { return "expon.dist"; }
		}
	}
}
