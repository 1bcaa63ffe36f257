/*
 * Implements RANDBETWEEN, which returns a random whole number between two bounds, inclusive. It
 * draws from one Random created per function instance and reused across evaluations.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	#pragma warning disable
	internal class UltraCalcFunctionRandBetween : BuiltInFunctionBase
	{
		#region Evaluate

		private Random random = new Random();

		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			ExcelCalcValue param2Value = numberStack.Pop();

			if ( param2Value.IsError )
				return new ExcelCalcValue( param2Value.ToErrorValue( ) );

			int param2 = param2Value.ToInt();

			param2Value = numberStack.Pop();

			if ( param2Value.IsError )
				return new ExcelCalcValue( param2Value.ToErrorValue( ) );

			int param1 = param2Value.ToInt();

			// The upper bound is popped first because it is the last argument. Equal bounds are
			// allowed, and a lower bound above the upper bound gives #NUM!.
			if ( param1 > param2 )
			{
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );
			}

			// Next excludes its upper limit, hence the +1. For example, bounds 1 and 6 call
			// Next(1, 7), which yields 1 through 6.
			int randomValue = random.Next( param1, param2+1 );

			return new ExcelCalcValue( randomValue );
		}

		#endregion //Evaluate

		#region Properties

		public override string Name
		{
			get { return "randbetween"; }
		}

		public override int MinArgs
		{
			get { return 2; }
		}

		public override int MaxArgs
		{
			get { return 2; }
		}
		#endregion //Properties
	}

	#pragma warning restore
}
