namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Class UltraCalcFunctionCode.
    /// </summary>
	internal class UltraCalcFunctionCode : BuiltInFunctionBase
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
            // Only the first character's UTF-16 code unit is returned.
            ExcelCalcValue text = numberStack.Pop();
            if (text.IsError)
                return new ExcelCalcValue(text.ToErrorValue());

            string str = text.ToString();
            // Empty or null text returns 0 instead of an error.
            if (null == str || 0 == str.Length)
                return new ExcelCalcValue(0);

            return new ExcelCalcValue((int)str[0]);
        }


		#endregion //Methods	
		#region Passed From IF implementaiton
		#region Function Properties

		/// <summary>
		/// Gets the Function Name for UltraCalcFunctionCode 
		/// </summary>
		///<value>'code'</value>
		/// <seealso cref="UltraCalcFunctionCode"></seealso>
		public override string Name
		{ get { return "code"; } }

		/// <summary>
		/// Returns the minimum number of arguments for the Function 
		/// </summary>
		///<value>1</value>
		/// <seealso cref="UltraCalcFunctionCode"></seealso>
		public override int MinArgs
		{ get { return 1; } }

		/// <summary>
		/// Returns the maximum number of arguments for the Function 
		/// </summary>
		///<value>1</value>
		/// <seealso cref="UltraCalcFunctionCode"></seealso>
		public override int MaxArgs
		{ get { return 1; } }

        #endregion //Function Properties	
        #endregion
	}
}
