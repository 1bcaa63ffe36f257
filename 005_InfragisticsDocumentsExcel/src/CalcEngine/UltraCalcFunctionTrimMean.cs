/*
 * Implements TRIMMEAN. It pops the percent and the data argument, gathers the data's numbers into
 * a pooled double list, drops an even number of values split equally between the low and high
 * ends, and averages the rest. The finally block returns the list to the pool on every return made
 * inside the try.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionTrimMean : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			// arguments are processed in reverse order
			ExcelCalcValue percentPop = numberStack.Pop();

			// go grab Values in arguments already on stack
			ExcelCalcValue valuePop = numberStack.Pop();
			if (valuePop.IsError) return new ExcelCalcValue( valuePop.ToErrorValue() );

			if (percentPop.IsError) return new ExcelCalcValue( percentPop.ToErrorValue() );
			double percent = percentPop.ToDouble();


			List<double> doubleList = CalcFunctionUtilities.GetDoubleList( 10 );
			// Percent must be at least 0 and below 1, so 1 itself gives Num.
			if (percent < 0 || percent >= 1)
			{
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );
			}

			try
			{
				CalcArgumentHelper.AddValue( valuePop, CalcArgumentSource.Direct, CalcArgumentFlags.Normal,
					delegate( double value ) { doubleList.Add( value ); } );

				// Data with no numbers gives Num rather than dividing by zero.
				if (doubleList.Count == 0)
				{
					return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );
				}

				// The count to drop is truncated, then rounded down to an even number. For 10
				// values at 0.3 that is 3, reduced to 2, so one lowest and one highest value are
				// dropped and 8 are averaged.
				int toDelete = (int)(percent * doubleList.Count);
				toDelete -= (toDelete % 2);
				// Sorting is needed only when values are dropped, because the sum does not depend
				// on order.
				if (toDelete > 0)
				{
					doubleList.Sort();
				}
				// otherwise -> TRIMMEAN = AVERAGE
				double summedValues = 0;
				for ( int i = toDelete / 2, count = doubleList.Count; i < count - toDelete / 2; i++ )
				{
					summedValues += doubleList[ i ];
				}

				// return the mean of the remaining values
				double trimmedMean = CalcFunctionUtilities.Mean( doubleList.Count - toDelete, summedValues );
				return new ExcelCalcValue( trimmedMean );
			}
			finally
			{
				CalcFunctionUtilities.CacheDoubleList( doubleList );
			}
		}

		public override string Name
		{
			get { return "trimmean"; }
		}

		#region MinArgs

		public override int MinArgs
		{
			get { return 2; }
		}

		#endregion MinArgs

		#region MaxArgs

		public override int MaxArgs
		{
			get { return 2; }
		}

		#endregion MaxArgs
	}
}
