using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Class UltraCalcFunctionEOMonth.
    /// </summary>
	internal class UltraCalcFunctionEOMonth : BuiltInFunctionBase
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
            // The start is taken as a date only; months is the second argument, so it is popped
            // first.
            double months = numberStack.Pop().ToDouble();
            DateTime dtStart = numberStack.Pop().ToDateTime().Date;


            DateTime dtEnd = CalcManagerUtilities.DateAndTimeDateAdd(DateInterval.Month, months, dtStart);

            // Moves to the last day of the resulting month, e.g. Jan 15 plus 1 month gives Feb 28
            // or 29.
            dtEnd = new DateTime(dtEnd.Year, dtEnd.Month, DateTime.DaysInMonth(dtEnd.Year, dtEnd.Month));

            return new ExcelCalcValue(dtEnd);
        }


		#endregion //Methods	
		#region Passed From IF implementaiton
		#region Function Properties

		/// <summary>
		/// Gets the Function Name for UltraCalcFunctionEOMonth 
		/// </summary>
		///<value>'eomonth'</value>
		/// <seealso cref="UltraCalcFunctionEOMonth"></seealso>
		public override string Name
		{ get { return "eomonth"; } }

		/// <summary>
		/// Returns the minimum number of arguments for the Function 
		/// </summary>
		///<value>2</value>
		/// <seealso cref="UltraCalcFunctionEOMonth"></seealso>
		public override int MinArgs
		{ get { return 2; } }

		/// <summary>
		/// Returns the maximum number of arguments for the Function 
		/// </summary>
		///<value>2</value>
		/// <seealso cref="UltraCalcFunctionEOMonth"></seealso>
		public override int MaxArgs
		{ get { return 2; } }

        #endregion //Function Properties	
        #endregion
    }
}
