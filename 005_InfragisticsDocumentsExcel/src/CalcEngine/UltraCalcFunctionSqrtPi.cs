using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	#pragma warning disable
	internal class UltraCalcFunctionSqrtPi : BuiltInFunctionBase
	{
		#region Evaluate

		/// <summary>
		/// Computes the square root of pi times n.
		/// </summary>
		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			ExcelCalcValue v_n = numberStack.Pop();
			if ( v_n.IsError )
				return new ExcelCalcValue( v_n.ToErrorValue() );
			double n = v_n.ToDouble();

			// Negative n returns #NUM before Math.Sqrt can produce NaN; n = 0 returns 0.
			if ( n < 0 )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

			double result = Math.Sqrt( Math.PI * n );

			return new ExcelCalcValue( result );
		}

		#endregion //Evaluate

		#region Properties

		public override string Name
		{
			get { return "sqrtpi"; }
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

		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			// If the value was referring to a cell we'll deference it into array
			// since with Pi exceptions (0) may not be thrown for invalid argu-
			// ments.
			// we'll just pass it though when it is defined like a literal,
			// preserving the null if it was null.
			// 
			return !isCreatedFromRegionReference;
		}

		#endregion //DoesParameterAllowIntermediateResultArray

    
	}
	#pragma warning restore
}
