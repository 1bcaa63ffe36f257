/*
 * Implements MINIFS through CalculateIfs. The running value starts at double.MaxValue and keeps
 * the smaller of itself and each matching number. A match count of zero returns 0 instead of that
 * starting value.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionMinIfs : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			return UltraCalcConditionalFunctionBase.CalculateIfs( numberStack, argumentCount, double.MaxValue, delegate( double v, int c ) { return new ExcelCalcValue( c == 0 ? 0d : v ); }, delegate( double temp, double itemValue ) { return itemValue < temp ? itemValue : temp; } );
		}

		public override string Name
		{
			get { return "minifs"; }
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
