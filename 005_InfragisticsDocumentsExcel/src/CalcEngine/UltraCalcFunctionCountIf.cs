/*
 * Counts the cells that meet a condition by reusing the conditional-function base class. The base
 * class passes the matched count to GetReturnValue, and only that count is returned.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionCountIf : UltraCalcConditionalFunctionBase
	{
		#region GetReturnValue

		protected override ExcelCalcValue GetReturnValue(double totalValue, int valueCount)
		{
            return new ExcelCalcValue(valueCount);
		}

		#endregion

		#region Name

		public override string Name
		{
			get { return "countif"; }
		}

        #endregion Name

        #region ShouldTotalValues

        /// <summary>
        /// No running total is kept, because the summed value is never used.
        /// </summary>
        protected override bool ShouldTotalValues
        {
            get { return false; }
        }

		#endregion //ShouldTotalValues

		#region SupportsFuncRangeArg

		protected override bool SupportsFuncRangeArg 
		{
			get { return false; }
		}

		#endregion // SupportsFuncRangeArg
	}
}
