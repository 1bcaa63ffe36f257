/*
 * Publishes the inherited UltraCalcFunctionBinomDist evaluation under the name binom.dist. Only
 * Name is overridden, so argument limits and results match the base.
 */
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// UltraCalc built-in function for 'binom.dist'.
	/// </summary>
	internal class UltraCalcFunctionBinom_Dist : UltraCalcFunctionBinomDist
	{
		#region Base Class Overrides

		#region Name

		public override string Name
		{
			get { return "binom.dist"; }
		}

		#endregion //Name

		#endregion //Base Class Overrides
	}
}
