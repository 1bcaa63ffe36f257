/*
 * Implements the "columns" worksheet function. It converts its single argument into a group of
 * areas and returns the length of the first dimension of the only area as a number.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;


	internal class UltraCalcFunctionColumns : BuiltInFunctionBase
	{
		#region Evaluate

		protected override Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue Evaluate(
			Infragistics.Documents.Excel.CalcEngine.ExcelCalcNumberStack numberStack,
			int argumentCount)
		{
			// get values off the stack
			//
			ExcelCalcValue value = numberStack.Pop();
			// Errors are passed through only when the value is not a reference. A reference that
			// reports an error still goes on to be converted into areas.
			if (!value.IsReference && value.IsError)
				return value;

			// convert to arrayproxies
			//
			ArrayProxy[] areas = value.ToArrayProxyGroup(false);

			// A group with several areas, or with none, has no single size, so it yields a
			// reference error.
			if (areas.Length != 1)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference));

			// Calc columns count
			//
			int size = areas[0].GetLength(0);

			return new ExcelCalcValue(size);
		}

		#endregion	// Evaluate

		#region Name

		public override string Name
		{
			get { return "columns"; }
		}

		#endregion	// Name

		#region MinArgs

		public override int MinArgs
		{
			get { return 1; }
		}

		#endregion	// MinArgs

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 1; }
		}

		#endregion	// MaxArgs

		#region WillParameterBeDereferenced

        /// <summary>
        /// Returning false for every index leaves the argument undereferenced, so its dimensions
        /// can be measured rather than its cell values.
        /// </summary>
        internal override bool WillParameterBeDereferenced(int parameterIndex)
        {
            return false;
        }

        #endregion	// WillParameterBeDereferenced
    }
}
