/*
 * Implements SIGN, which returns -1, 0 or 1 as a double according to the sign of its single
 * numeric argument. An error argument is returned as that error.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	#pragma warning disable
	internal class UltraCalcFunctionSign : BuiltInFunctionBase
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			ExcelCalcValue vNumber = numberStack.Pop();
			if ( vNumber.IsError )
				return new ExcelCalcValue( vNumber.ToErrorValue() );
			double number = vNumber.ToDouble();

			double d;

			// Negative zero is neither below nor above zero, so it falls to the last branch and
			// gives 0.
			if (number < 0)
				d = -1;
			else if (number > 0)
				d = 1;
			else
				d = 0;

			return new ExcelCalcValue( d );
		}

		#endregion //Evaluate

		#region Properties

		public override string Name
		{
			get { return "sign"; }
		}

		public override int MinArgs
		{
			get { return 1; }
		}

		public override int MaxArgs
		{
			get { return 1; }
		}

		#endregion //Properties

		#region DoesParameterAllowIntermediateResultArray

		/// <summary>
		/// Intermediate result arrays are accepted whether or not the argument came from a region
		/// reference.
		/// </summary>
		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			return true;
		}

		#endregion //DoesParameterAllowIntermediateResultArray
	}
	#pragma warning restore
}
