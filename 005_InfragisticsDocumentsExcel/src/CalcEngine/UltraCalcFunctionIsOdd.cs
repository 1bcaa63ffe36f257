using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// Class UltraCalcFunctionIsOdd.
	/// </summary>
	internal class UltraCalcFunctionIsOdd : BuiltInFunctionBase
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
            
            // Errors in the argument pass through unchanged.
            if( NumberValue.IsError )
                return new ExcelCalcValue( NumberValue.ToErrorValue() );

            double number;
            if( !NumberValue.ToDouble( out number ) )
                return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

            // Flooring first makes 3.7 test as 3 (odd) and -2.5 test as -3 (odd).
            number = Math.Floor(number);
            // The remainder keeps the sign of the dividend, so negative odd numbers give -1; both
            // signs must be accepted.
            int moddedValue = (int)(number % 2);
            return new ExcelCalcValue((1 == moddedValue || -1 == moddedValue));
        }  		
		
		#endregion //Methods	
		#region Passed From IF implementaiton
		#region Function Properties

		/// <summary>
		/// Gets the Function Name for UltraCalcFunctionIsOdd 
		/// </summary>
		///<value>'isodd'</value>
		/// <seealso cref="UltraCalcFunctionIsOdd"></seealso>
		public override string Name
		{ get { return "isodd"; } }

		/// <summary>
		/// Returns the minimum number of arguments for the Function 
		/// </summary>
		///<value>1</value>
		/// <seealso cref="UltraCalcFunctionIsOdd"></seealso>
		public override int MinArgs
		{ get { return 1; } }

		/// <summary>
		/// Returns the maximum number of arguments for the Function 
		/// </summary>
		///<value>1</value>
		/// <seealso cref="UltraCalcFunctionIsOdd"></seealso>
		public override int MaxArgs
		{ get { return 1; } }

        #endregion //Function Properties	
        #endregion

    }
}
