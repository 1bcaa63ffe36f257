using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Class UltraCalcFunctionATanh.
    /// </summary>
	internal class UltraCalcFunctionATanh : BuiltInFunctionBase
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
            ExcelCalcValue number = numberStack.Pop();
            if (number.IsError)
                return new ExcelCalcValue(number.ToErrorValue());

            double temp;
            if (!number.ToDouble(out temp))
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

            double result;
            // At exactly +1 or -1 the logarithm form divides by or takes log of zero, so the
            // infinities are returned directly.
            if (1.0 == temp)
                result = Double.PositiveInfinity;
            else if (-1.0 == temp)
                result = Double.NegativeInfinity;
            else
                result = (Math.Log((1 + temp) / (1 - temp)) / 2);

            // Outside -1 to 1 the logarithm's argument is negative; its NaN is reported as #NUM!.
            if (double.IsNaN(result))
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

            return new ExcelCalcValue(result);
        }
		

		#endregion //Methods	
		#region Passed From IF implementaiton
		#region Function Properties

		/// <summary>
		/// Gets the Function Name for UltraCalcFunctionATanh 
		/// </summary>
		///<value>'atanh'</value>
		/// <seealso cref="UltraCalcFunctionATanh"></seealso>
		public override string Name
		{ get { return "atanh"; } }

		/// <summary>
		/// Returns the minimum number of arguments for the Function 
		/// </summary>
		///<value>1</value>
		/// <seealso cref="UltraCalcFunctionATanh"></seealso>
		public override int MinArgs
		{ get { return 1; } }

		/// <summary>
		/// Returns the maximum number of arguments for the Function 
		/// </summary>
		///<value>1</value>
		/// <seealso cref="UltraCalcFunctionATanh"></seealso>
		public override int MaxArgs
		{ get { return 1; } }

        #endregion //Function Properties	

        #region DoesParameterAllowIntermediateResultArray

        /// <summary>
        /// Returns true if the parameter allows us to provide an intermediate <see cref="ExcelCalcIntermediateReferenceArray"/> to the 
        /// parameter rather than creating an <see cref="ExcelCalcReferenceArray"/> which will avoid additional allocations.
        /// </summary>
        /// <param name="parameterIndex">Index of the parameter on the stack.</param>
        /// <param name="isCreatedFromRegionReference">True if the <paramref name="unfixedReferenceArray"/> was created from a simple single range reference.</param>
        /// <returns>True if an <see cref="ExcelCalcIntermediateReferenceArray"/> can be used for the stack parameter that corresponds to this parameter index.</returns>
        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            // All parameters accept an intermediate array.
            return true;
        }

        #endregion //DoesParameterAllowIntermediateResultArray

        #endregion
    }

}
