/*
 * Publishes the inherited UltraCalcFunctionCritBinom evaluation under the name binom.inv. Only
 * Name is overridden, so argument handling and results match the base.
 */
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine 
{ 
	/// <summary> 
	/// UltraCalc built-in function for 'binom.inv'. 
	/// </summary> 
	internal class UltraCalcFunctionBinom_Inv : UltraCalcFunctionCritBinom
	{ 

		#region Base Class Overrides 

		#region Name 

		public override string Name
		{ 
			get { return "binom.inv"; }
		}

		#endregion //Name 

		#endregion //Base Class Overrides 

	} 
}
