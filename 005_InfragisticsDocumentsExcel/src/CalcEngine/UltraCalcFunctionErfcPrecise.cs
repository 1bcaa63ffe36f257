/*
 * Exposes the inherited ERFC evaluation under the name erfc.precise.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionErfcPrecise : UltraCalcFunctionErfc
	{
		public override string Name
		{
			get { return "erfc.precise"; }
		}
	}
}
