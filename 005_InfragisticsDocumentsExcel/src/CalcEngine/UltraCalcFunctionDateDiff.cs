using System;
using System.Globalization;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Class UltraCalcFunctionDateDiff.
    /// </summary>
	internal class UltraCalcFunctionDateDiff : BuiltInFunctionBase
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

            // The start date is the last argument, so it is popped first; the interval name comes
            // last.
            ExcelCalcValue startValue = numberStack.Pop();
            ExcelCalcValue endValue = numberStack.Pop();
            string interval = numberStack.Pop().ToString().ToLower().Trim();

            // Either date blank yields #NUM instead of treating it as a zero date.
            if (startValue.IsNull || endValue.IsNull)
            {
                ExcelCalcErrorValue invalidValue = new ExcelCalcErrorValue(ExcelCalcErrorCode.Num);
                return new ExcelCalcValue(invalidValue);
            }


            DateTime dtStartDate = startValue.ToDateTime();
            DateTime dtEndDate = endValue.ToDateTime();


            // Parameters are passed as (end, start), matching the helper's (date1, date2) order as
            // this class uses it.
            long result = DateDiffInvariant(numberStack.Culture, interval, dtEndDate, dtStartDate);
            return new ExcelCalcValue(result);

        }

        /// <summary>
        /// Double에 해당하는 <paramref name="number"/> 변수를 소수점 을 제거하고 결과를 반환합니다.
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        private static double Fix(double number)
        {
            // Truncates toward zero: 2.7 gives 2, -2.7 gives -2.
            if (number >= 0)
            {
                return Math.Floor(number);
            }
            return (-Math.Floor(-number));
        }
        #endregion //Methods	
        #region Passed From IF implementaiton
        #region Function Properties

        /// <summary>
        /// Gets the Function Name for UltraCalcFunctionDateDiff 
        /// </summary>
        ///<value>'datediff'</value>
        /// <seealso cref="UltraCalcFunctionDateDiff"></seealso>
        public override string Name
        { get { return "datediff"; } }

		/// <summary>
		/// Returns the minimum number of arguments for the Function 
		/// </summary>
		///<value>3</value>
		/// <seealso cref="UltraCalcFunctionDateDiff"></seealso>
		public override int MinArgs
		{ get { return 3; } }

		/// <summary>
		/// Returns the maximum number of arguments for the Function 
		/// </summary>
		///<value>3</value>
		/// <seealso cref="UltraCalcFunctionDateDiff"></seealso>
		public override int MaxArgs
		{ get { return 3; } }

        #endregion //Function Properties	

		#endregion

        #region Date time date diff

        // Added internal static version to avoid passing calc context around.
        //
        internal static FirstWeekOfYear GetFirstWeekOfYear(CalendarWeekRule calendarWeekRule)
        {
            // Any rule not listed falls back to the week containing January 1.
            switch (calendarWeekRule)
            {
                default:
                case CalendarWeekRule.FirstDay:
                    return FirstWeekOfYear.Jan1;
                case CalendarWeekRule.FirstFourDayWeek:
                    return FirstWeekOfYear.FirstFourDays;
                case CalendarWeekRule.FirstFullWeek:
                    return FirstWeekOfYear.FirstFullWeek;
            }
        }

        // Made the method internal so we can leverage it 
        // in our DateDiff calc engine function.
        // 
        internal static long DateDiffInvariant(CultureInfo culture, string interval, DateTime date1, DateTime date2)
        {
            // DayOfWeek counts Sunday as 0 while FirstDayOfWeek is offset by one, so Sunday maps
            // to 1.
            FirstDayOfWeek dateTimeFirstDayOfWeek = (FirstDayOfWeek)((int)culture.DateTimeFormat.FirstDayOfWeek + 1);
            FirstWeekOfYear firstWeekOfYear = GetFirstWeekOfYear(culture.DateTimeFormat.CalendarWeekRule);

            return CalcManagerUtilities.DateAndTimeDateDiff(interval, date1, date2, dateTimeFirstDayOfWeek, firstWeekOfYear);
        }

        /// <summary>
        /// Same mapping as the string overload, for callers that already hold a DateInterval.
        /// </summary>
        internal static long DateDiffInvariant(CultureInfo culture, DateInterval interval, DateTime date1, DateTime date2)
        {
            FirstDayOfWeek dateTimeFirstDayOfWeek = (FirstDayOfWeek)((int)culture.DateTimeFormat.FirstDayOfWeek + 1);
            FirstWeekOfYear firstWeekOfYear = GetFirstWeekOfYear(culture.DateTimeFormat.CalendarWeekRule);

            return CalcManagerUtilities.DateAndTimeDateDiff(interval, date1, date2, dateTimeFirstDayOfWeek, firstWeekOfYear);
        }

        #endregion //Date time date diff

    }
}
