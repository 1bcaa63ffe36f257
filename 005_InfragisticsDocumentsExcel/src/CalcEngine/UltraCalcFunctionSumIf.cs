/*
 * Returns the total that the base class hands to GetReturnValue as it stands, ignoring the count
 * passed with it.
 */
namespace Infragistics.Documents.Excel.CalcEngine 
{ 
	/// <summary> 
	/// UltraCalc built-in function for 'sumif'. 
	/// </summary> 
	internal class UltraCalcFunctionSumIf : UltraCalcConditionalFunctionBase
	{ 

		#region Base Class Overrides 

		#region GetReturnValue 

		protected override ExcelCalcValue GetReturnValue(double totalValue, int valueCount)
		{ 
			return new ExcelCalcValue(totalValue);
		}

		#endregion //GetReturnValue 

		#region Name 

		public override string Name
		{
			get { return "sumif"; } 
		}

		#endregion //Name 
 
		#endregion //Base Class Overrides 
	} 
}
