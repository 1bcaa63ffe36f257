/*
 * Implements ERFC by passing the single number through CalculateOneNumber to ErfUtils.erfc. Since
 * erfc(x) is 1 minus erf(x), erfc(0) is 1.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionErfc : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			return CalcFunctionUtilities.CalculateOneNumber( numberStack, false,
				delegate( double x ) { return new ExcelCalcValue( ErfUtils.erfc( x ) ); } );
		}

		public override string Name
		{
			get { return "erfc"; }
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
