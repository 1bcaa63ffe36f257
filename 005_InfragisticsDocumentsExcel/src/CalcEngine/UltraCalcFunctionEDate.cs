using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Class UltraCalcFunctionEDate.
    /// </summary>
	internal class UltraCalcFunctionEDate : BuiltInFunctionBase
	{
        #region Methods

        /// <summary>
        /// Evaluates the calculation using the specified <see cref="ExcelCalcNumberStack"/> and <paramref name="argumentCount"/>.
        /// </summary>
        /// <param name="numberStack">Number stack.</param>
        /// <param name="argumentCount">Arugment count.</param>
        /// <returns>An <see cref="ExcelCalcValue"/>.</returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {

            // Months is popped first because it is the last argument; the time of day on the start
            // is dropped.
            double months = numberStack.Pop().ToDouble();
            DateTime dtStart = numberStack.Pop().ToDateTime().Date;

            // Month addition is delegated to the shared date-add helper with the month interval.
            DateTime dtEnd = CalcManagerUtilities.DateAndTimeDateAdd(DateInterval.Month, months, dtStart);

            return new ExcelCalcValue(dtEnd);
        }


		#endregion //Methods	
		#region Passed From IF implementaiton
		#region Function Properties

		/// <summary>
		/// Gets the Function Name for UltraCalcFunctionEDate 
		/// </summary>
		///<value>'edate'</value>
		/// <seealso cref="UltraCalcFunctionEDate"></seealso>
		public override string Name
		{ get { return "edate"; } }

		/// <summary>
		/// Returns the minimum number of arguments for the Function 
		/// </summary>
		///<value>2</value>
		/// <seealso cref="UltraCalcFunctionEDate"></seealso>
		public override int MinArgs
		{ get { return 2; } }

		/// <summary>
		/// Returns the maximum number of arguments for the Function 
		/// </summary>
		///<value>2</value>
		/// <seealso cref="UltraCalcFunctionEDate"></seealso>
		public override int MaxArgs
		{ get { return 2; } }

        #endregion //Function Properties	
        #endregion
    }
}
