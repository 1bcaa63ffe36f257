using System;
using System.Text;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Class UltraCalcFunctionFixed.
    /// </summary>
	internal class UltraCalcFunctionFixed: BuiltInFunctionBase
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
            // Defaults: two decimals and group separators shown.
            double number = 0;
            int decimals = 2;
            bool removeCommas = false;

            StringBuilder sb = new StringBuilder(100);

            ExcelCalcValue value;
            // Popped last-first: the no-commas flag, then decimals, then the number.
            if (argumentCount > 2)
            {
                value = numberStack.Pop();
                if (value.IsError)
                    return new ExcelCalcValue(value.ToErrorValue());
                removeCommas = value.ToBoolean();
            }

            if (argumentCount > 1)
            {
                value = numberStack.Pop();
                if (value.IsError)
                    return new ExcelCalcValue(value.ToErrorValue());
                decimals = value.ToInt();
            }

            value = numberStack.Pop();

            if (value.IsError)
                return new ExcelCalcValue(value.ToErrorValue());

            number = value.ToDouble();
            // The pattern gets as many integer digit places as decimal.MaxValue has characters,
            // ending in a single "0" so zero still shows a digit.
            int extraDigits = MathUtilities.DecimalToStringNonScientific(decimal.MaxValue, numberStack.Culture).Length;
            for (int i = 0; i < extraDigits; i++)
            {
                if (i == (extraDigits - 1))
                    sb.Append("0");
                else
                    sb.Append("#");
            }

            if (false == removeCommas)
            {
                // A separator is inserted every three places counting back from the final "0",
                // giving a grouped integer pattern.
                for (int i = sb.Length - 4; i > 0; i -= 3)
                    sb.Insert(i, numberStack.Culture.NumberFormat.NumberGroupSeparator);
            }

            // Positive decimals add a separator and that many fixed zeros; the format itself
            // rounds.
            if (0 < decimals)
            {
                sb.Append(numberStack.Culture.NumberFormat.NumberDecimalSeparator);
                for (int d = 0; d < decimals; d++)
                    sb.Append("0");
            }
            else
            {
                // Zero or negative decimals round to the left of the point first, e.g. 1234 with
                // -2 becomes 1200.
                number = UltraCalcFunctionRound.Round(number, decimals);
            }
            string result = number.ToString(sb.ToString(), numberStack.Culture);
            // A blank formatted result is replaced by "0".
            if (null == result || 0 == result.Length)
                result = "0";

            return new ExcelCalcValue(result);
        }


		#endregion //Methods	
		#region Passed From IF implementaiton
		#region Function Properties

		/// <summary>
		/// Gets the Function Name for UltraCalcFunctionFixed 
		/// </summary>
		///<value>'fixed'</value>
		/// <seealso cref="UltraCalcFunctionFixed"></seealso>
		public override string Name
		{ get { return "fixed"; } }

		/// <summary>
		/// Returns the minimum number of arguments for the Function 
		/// </summary>
		///<value>1</value>
		/// <seealso cref="UltraCalcFunctionFixed"></seealso>
		public override int MinArgs
		{ get { return 1; } }

		/// <summary>
		/// Returns the maximum number of arguments for the Function 
		/// </summary>
		///<value>3</value>
		/// <seealso cref="UltraCalcFunctionFixed"></seealso>
		public override int MaxArgs
		{ get { return 3; } }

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
