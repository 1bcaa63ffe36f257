using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Class UltraCalcFunctionWeekDay.
    /// </summary>
	internal class UltraCalcFunctionWeekDay : BuiltInFunctionBase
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
            // Without a second argument the return type defaults to 1 (Sunday = 1 .. Saturday =
            // 7).
            int returnType = argumentCount == 2 ? numberStack.Pop().ToInt32() : 1;

            DateTime dt = numberStack.Pop().ToDateTime().Date;

            // Dates up to 1 March 1900 shift back a day, matching the spreadsheet serial scheme
            // that counts 29 Feb 1900.
            if (dt <= new DateTime(1900, 3, 1))
            {
                dt = dt.AddDays(-1);
            }

            DayOfWeek dow = dt.DayOfWeek;
            int weekDay = (int)dow;

            switch (returnType)
            {
                case 1:
                    {
                        // Type 1: Sunday 1 through Saturday 7.
                        weekDay++;
                        break;
                    }
                case 2:
                    {
                        // Type 2: Monday 1 through Sunday 7.
                        if ((int)dow == 0) weekDay += 7;
                        break;
                    }
                case 3:
                    {
                        // Type 3: Monday 0 through Sunday 6.
                        weekDay += (((int)dow == 0) ? 6 : -1);
                        break;
                    }
                default:
                    {
                        if ((returnType >= 11) && (returnType <= 17))
                        {
                            // Types 11..17 start the week on Monday..Sunday; e.g. type 11 with
                            // Monday (1) gives ((1+7-1)%7)+1 = 1.
                            weekDay = ((weekDay + 7 - (returnType - 10)) % 7) + 1;
                            break;
                        }

                        // Any other return type yields #NUM.
                        return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
                    }
            }
            return new ExcelCalcValue(weekDay);
        }
		

		#endregion //Methods	
		#region Passed From IF implementaiton
		#region Function Properties

		/// <summary>
		/// Gets the Function Name for UltraCalcFunctionWeekDay 
		/// </summary>
		///<value>'weekday'</value>
		/// <seealso cref="UltraCalcFunctionWeekDay"></seealso>
		public override string Name
		{ get { return "weekday"; } }

		/// <summary>
		/// Returns the minimum number of arguments for the Function 
		/// </summary>
		///<value>1</value>
		/// <seealso cref="UltraCalcFunctionWeekDay"></seealso>
		public override int MinArgs
		{ get { return 1; } }

		/// <summary>
		/// Returns the maximum number of arguments for the Function 
		/// </summary>
		///<value>2</value>
		/// <seealso cref="UltraCalcFunctionWeekDay"></seealso>
		public override int MaxArgs
		{ get { return 2; } }

        #endregion //Function Properties	

		#endregion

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
                return true;
            }

            #endregion //DoesParameterAllowIntermediateResultArray
        

    }
}
