using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Class UltraCalcFunctionChar.
    /// </summary>
	internal class UltraCalcFunctionChar : BuiltInFunctionBase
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
            // Errors pass through; other values are converted to an integer code.
            ExcelCalcValue number = numberStack.Pop();
            if (number.IsError)
                return new ExcelCalcValue(number.ToErrorValue());

            int num = number.ToInt32();
            // Convert.ToChar throws for codes outside 0..65535.
            return new ExcelCalcValue(Convert.ToChar(num));
        }


        #endregion //Methods	
        #region Passed From IF implementaiton
        #region Function Properties

        /// <summary>
        /// Gets the Function Name for UltraCalcFunctionChar 
        /// </summary>
        ///<value>'char'</value>
        /// <seealso cref="UltraCalcFunctionChar"></seealso>
        public override string Name
        { get { return "char"; } }

		/// <summary>
		/// Returns the minimum number of arguments for the Function 
		/// </summary>
		///<value>1</value>
		/// <seealso cref="UltraCalcFunctionChar"></seealso>
		public override int MinArgs
		{ get { return 1; } }

		/// <summary>
		/// Returns the maximum number of arguments for the Function 
		/// </summary>
		///<value>1</value>
		/// <seealso cref="UltraCalcFunctionChar"></seealso>
		public override int MaxArgs
		{ get { return 1; } }

        #endregion //Function Properties	
        #endregion
    }
}
