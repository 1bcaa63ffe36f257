using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Class UltraCalcFunctionDateAdd.
    /// </summary>
	internal class UltraCalcFunctionDateAdd : BuiltInFunctionBase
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
            // Stack order is reversed: the date comes off first, then the interval count, then the
            // interval name.
            DateTime dateValue = numberStack.Pop().ToDateTime();

            double interval;
            // A non-numeric count yields #NUM; the date itself is not checked.
            if (!numberStack.Pop().ToDouble(out interval))
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

            // The interval name is lower-cased and trimmed so matching is insensitive to case and
            // surrounding spaces.
            string intervalName = numberStack.Pop().ToString().ToLower().Trim();
            DateTime result = CalcManagerUtilities.DateAndTimeDateAdd(intervalName, interval, dateValue);

            return new ExcelCalcValue(result);
        }


		#endregion //Methods	
		#region Passed From IF implementaiton
		#region Function Properties

		/// <summary>
		/// Gets the Function Name for UltraCalcFunctionDateAdd 
		/// </summary>
		///<value>'dateadd'</value>
		/// <seealso cref="UltraCalcFunctionDateAdd"></seealso>
		public override string Name
		{ get { return "dateadd"; } }

		/// <summary>
		/// Returns the minimum number of arguments for the Function 
		/// </summary>
		///<value>3</value>
		/// <seealso cref="UltraCalcFunctionDateAdd"></seealso>
		public override int MinArgs
		{ get { return 3; } }

		/// <summary>
		/// Returns the maximum number of arguments for the Function 
		/// </summary>
		///<value>3</value>
		/// <seealso cref="UltraCalcFunctionDateAdd"></seealso>
		public override int MaxArgs
		{ get { return 3; } }

        #endregion //Function Properties	
        #endregion
    }
}
