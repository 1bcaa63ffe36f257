using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Class UltraCalcFunctionNetWorkDays.
    /// </summary>
	internal class UltraCalcFunctionNetWorkDays : BuiltInFunctionBase
	{
        #region Methods

                #region Refactor

        /// <summary>
        /// Evaluates the calculation using the specified <see cref="ExcelCalcNumberStack"/> and <paramref name="argumentCount"/>.
        /// </summary>
        /// <param name="numberStack">Number stack.</param>
        /// <param name="argumentCount">Arugment count.</param>
        /// <returns>An <see cref="ExcelCalcValue"/>.</returns>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // Only the optional holidays argument is taken here, leaving both dates on the stack.
            ExcelCalcValue[] values = this.GetArguments(numberStack, argumentCount - 2, true);

            Dictionary<DateTime, object> holidaysHash;
            ExcelCalcValue refValue;
            // A failure returns the error value built by the holiday parser.
            if (!UltraCalcFunctionWorkDay.GetHolidayList(values, out holidaysHash, out refValue))
            {
                return refValue;
            }
            
            // End date is popped before start because it is the later argument.
            DateTime endDate = numberStack.Pop().ToDateTime().Date;
            DateTime startDate = numberStack.Pop().ToDateTime().Date;

            int direction = 1;
            // Dates are swapped so counting runs forward; the sign is reapplied at the end.
            if (startDate > endDate)
            {
                direction = -1;
                DateTime temp = startDate;
                startDate = endDate;
                endDate = temp;
            }

            long numWorkDays = UltraCalcFunctionDateDiff.DateDiffInvariant(numberStack.Culture, DateInterval.Day, startDate, endDate);
            // Counting both ends, e.g. Monday to Friday of one week gives 4 + 1 = 5 days.
            numWorkDays++;  // include both start date and end date

            if (numWorkDays > 0)
            {
                // Each full week holds exactly two weekend days.
                int numWeeks = (int)(numWorkDays / 7);
                int leftOverDays = (int)(numWorkDays % 7);
                numWorkDays -= (numWeeks * 2);

                if (startDate.DayOfWeek == DayOfWeek.Sunday)
                {
                    if (leftOverDays >= 1)
                        numWorkDays--;
                }
                else
                {
                    // Days left in the starting week, counting Saturday and Sunday; leftover days
                    // reaching them drop one or both.
                    int remainderNumDaysInCurrentWeek = 8 - (int)startDate.DayOfWeek;
                    if (leftOverDays >= remainderNumDaysInCurrentWeek)
                        numWorkDays -= Math.Min(2, remainderNumDaysInCurrentWeek);
                    else if (leftOverDays == remainderNumDaysInCurrentWeek - 1)
                        numWorkDays -= Math.Min(1, remainderNumDaysInCurrentWeek);
                }

                if (holidaysHash != null)
                {
                    // Each weekday holiday inside the range counts off one day; weekend
                    // holidays were already removed; duplicates were merged into dictionary keys.
                    foreach (DateTime dt in holidaysHash.Keys)
                    {
                        if (dt >= startDate && dt <= endDate &&
                            dt.DayOfWeek != DayOfWeek.Saturday && dt.DayOfWeek != DayOfWeek.Sunday)
                            numWorkDays--;
                    }
                }

                // A reversed range gives a negative count.
                numWorkDays *= direction;
            }

            return new ExcelCalcValue(numWorkDays);

        }		
        #endregion //Refactor
		#endregion //Methods	
		#region Passed From IF implementaiton
		#region Function Properties

		/// <summary>
		/// Gets the Function Name for UltraCalcFunctionNetWorkDays 
		/// </summary>
		///<value>'networkdays'</value>
		/// <seealso cref="UltraCalcFunctionNetWorkDays"></seealso>
		public override string Name
		{ get { return "networkdays"; } }

		/// <summary>
		/// Returns the minimum number of arguments for the Function 
		/// </summary>
		///<value>2</value>
		/// <seealso cref="UltraCalcFunctionNetWorkDays"></seealso>
		public override int MinArgs
		{ get { return 2; } }

		/// <summary>
		/// Returns the maximum number of arguments for the Function 
		/// </summary>
		///<value>3</value>
		/// <seealso cref="UltraCalcFunctionNetWorkDays"></seealso>
		public override int MaxArgs
		{ get { return 3; } }

         /// <summary>
        /// Specify requir UltraCalcIsValueListEnumerable At parameterIndex of dates
        /// </summary>		
        /// <param name="parameterIndex">Parameter index</param>
        /// <returns></returns>
        public override bool CanParameterBeEnumerable( int parameterIndex )
        {
            // Only the holidays parameter, index 2, may be a range or array.
            return parameterIndex == 2;
        }
       
        #endregion //Function Properties	
        #endregion
    }
}
