using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// Class UltraCalcFunctionIsEven.
	/// </summary>
	internal class UltraCalcFunctionIsEven : BuiltInFunctionBase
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
            ExcelCalcValue NumberValue = numberStack.Pop();
            
            // Errors in the argument pass through unchanged instead of becoming #NUM.
            if (NumberValue.IsError)
                return new ExcelCalcValue(NumberValue.ToErrorValue());

            double number;
            // A value that cannot become a number yields #NUM.
            if (!NumberValue.ToDouble(out number))
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

            // Fractions are truncated toward negative infinity first, so 2.9 tests as 2 (even) and
            // -1.5 tests as -2 (even).
            number = Math.Floor(number);
            // Floor leaves an integral double, so the remainder is exactly 0, 1 or -1.
            return new ExcelCalcValue((number % 2) == 0);
        }		
	
		#endregion //Methods	
        #region Passed From IF implementaiton

        #region Function Properties

		/// <summary>
		/// Gets the Function Name for UltraCalcFunctionIsEven 
		/// </summary>
		///<value>'iseven'</value>
		/// <seealso cref="UltraCalcFunctionIsEven"></seealso>
		public override string Name
		{ get { return "iseven"; } }

		/// <summary>
		/// Returns the minimum number of arguments for the Function 
		/// </summary>
		///<value>1</value>
		/// <seealso cref="UltraCalcFunctionIsEven"></seealso>
		public override int MinArgs
		{ get { return 1; } }

		/// <summary>
		/// Returns the maximum number of arguments for the Function 
		/// </summary>
		///<value>1</value>
		/// <seealso cref="UltraCalcFunctionIsEven"></seealso>
		public override int MaxArgs
		{ get { return 1; } }

        #endregion //Function Properties	
        #endregion
    }
}
