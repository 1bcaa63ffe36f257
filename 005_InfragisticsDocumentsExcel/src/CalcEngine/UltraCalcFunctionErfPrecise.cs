/*
 * Implements ERF.PRECISE as the one-argument error function. CalculateOneNumber pops and converts
 * the single number, and the delegate wraps erf of it, so ERF.PRECISE(1) equals ERF(1).
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionErfPrecise : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			return CalcFunctionUtilities.CalculateOneNumber( numberStack, false,
				delegate( double x ) { return new ExcelCalcValue( ErfUtils.erf( x ) ); } );
		}

		public override string Name
		{
			get { return "erf.precise"; }
		}

		#region MinArgs

		public override int MinArgs
		{
			get { return 1; }
		}

		#endregion MinArgs

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 1; }
		}

		#endregion MaxArgs
	}
}
