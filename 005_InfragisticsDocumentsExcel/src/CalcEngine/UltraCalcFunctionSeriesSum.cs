using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// SeriesSum
	/// </summary>
	#pragma warning disable
	internal class UltraCalcFunctionSeriesSum : BuiltInFunctionBase
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			// Only the last argument, the coefficients, can expand into several values, so the
			// count is argumentCount - 3; its range or array comes in its own order.
			ExcelCalcValue[] coefficients = GetArguments( numberStack, argumentCount - 3, true );



			// Then the step, n and x are popped in reverse order of the arguments.
			ExcelCalcValue step = numberStack.Pop();
			if ( step.IsError )
				return new ExcelCalcValue( step.ToErrorValue() );
			int stepSize = step.ToInt();



			ExcelCalcValue n_value = numberStack.Pop();
			if ( n_value.IsError )
				return new ExcelCalcValue( n_value.ToErrorValue() );
			int n = n_value.ToInt();



			ExcelCalcValue xValue = numberStack.Pop();
			if ( xValue.IsError )
				return new ExcelCalcValue( xValue.ToErrorValue() );
			double x = xValue.ToDouble();

			// Term k is coefficient[k] times x to the power n + k*step. For x=2, n=1, step=2 and
			// coefficients {1,1}, that is 2 + 8 = 10.
			int exponent = n;

			double sum = 0;

			foreach ( ExcelCalcValue coefficient in coefficients )
			{
				// An error in any coefficient stops the sum and returns that error.
				if ( coefficient.IsError )
					return new ExcelCalcValue( coefficient.ToErrorValue() );

				double number = coefficient.ToDouble();

				double d = number * Math.Pow( x, exponent );

				sum += d;

				exponent += stepSize;
			}

			return new ExcelCalcValue( sum );
		}

		#endregion //Evaluate

		#region Properties

		public override bool CanParameterBeEnumerable( int parameterIndex )
		{
			// Only the fourth parameter, at index 3, which holds the coefficients, can be
			// enumerated.
			return parameterIndex == 3;
		}

		public override string Name
		{
			get { return "seriessum"; }
		}

		public override int MinArgs
		{
			get { return 4; }
		}

		public override int MaxArgs
		{
			get { return 4; }
		}

		#endregion //Properties

		#region DoesParameterAllowIntermediateResultArray

		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			// If the value was referring to a cell we'll deference it into array
			// since with Blank exceptions (-1) may not be thrown for invalid argu-
			// ments.
			// we'll just pass it though when it is defined like a literal,
			// preserving the blank if it was blank, but peeking into the array
			// to see if the array throws an exception.
			// 
			return !isCreatedFromRegionReference;
		}

		#endregion //DoesParameterAllowIntermediateResultArray

     
	}
	#pragma warning restore
}
