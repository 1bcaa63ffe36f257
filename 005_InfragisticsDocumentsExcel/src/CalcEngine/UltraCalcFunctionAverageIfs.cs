/*
 * Implements AVERAGEIFS by passing the argument stack to the shared CalculateIfs routine. It
 * starts from 0, sums each matching number, and then divides the sum by the match count.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionAverageIfs : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			// A match count of zero gives the Div error instead of a division. For example, a sum
			// of 12 over 3 matches gives 4.
			return UltraCalcConditionalFunctionBase.CalculateIfs( numberStack, argumentCount, 0, delegate( double v, int c ) { return new ExcelCalcValue( 
				c == 0 ? new ExcelCalcErrorValue( ExcelCalcErrorCode.Div ) :
				(object)( v / c ) )	; }, delegate( double temp, double itemValue ) { return temp + itemValue; } );
		}

		public override string Name
		{
			get { return "averageifs"; }
		}

		#region MinArgs

		public override int MinArgs
		{
			get { return 3; }
		}

		#endregion MinArgs

		#region MaxArgs

		public override int MaxArgs
		{
			get { return int.MaxValue; }
		}

		#endregion MaxArgs
	}
}
