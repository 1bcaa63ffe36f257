/*
 * Implements COUNTIFS through CalculateIfs with a start of 0 and no accumulator. The finisher
 * ignores the running value and returns the match count, so three rows meeting every criterion
 * give 3.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionCountIfs : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			return UltraCalcConditionalFunctionBase.CalculateIfs( numberStack, argumentCount, 0, delegate( double v, int c ) { return new ExcelCalcValue( c ); }, null );
		}

		public override string Name
		{
			get { return "countifs"; }
		}

		#region MinArgs

		/// <summary>
		/// Two arguments, one range and one criterion, are the fewest accepted.
		/// </summary>
		public override int MinArgs
		{
			get { return 2; }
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
