/*
 * Implements PROB. It pops an optional upper limit, the lower limit and two arrays, walks both
 * arrays in step, and sums each probability whose paired value falls between the limits. With
 * three arguments the upper limit equals the lower one, so only exact matches count. The result is
 * Num unless the positive probabilities total exactly 1.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class UltraCalcFunctionProbFunction : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			decimal upper_limit = default(decimal);
			if ( argumentCount == 4 )
			{
				upper_limit = numberStack.Pop().ToDecimal();
			}

			decimal lower_limit = numberStack.Pop( ).ToDecimal( );
			if ( argumentCount < 4 )
			{
				upper_limit = lower_limit;
			}


			// lists of cells
			ArrayProxy values = numberStack.Pop().ToArrayProxy();
			// The array popped first is the second argument, and its items are read below as
			// probabilities. The first argument's items are the values tested against the limits.
			ArrayProxy probabilities = numberStack.Pop().ToArrayProxy();

			// if the sets of cells don't match in count -> NA
			int val_flat = values.GetLength( 0 ) * values.GetLength( 1 );
			int prob_flat = probabilities.GetLength( 0 ) * probabilities.GetLength( 1 );

			// Arrays with different cell counts give NA. A 2×3 and a 3×2 range both flatten to 6
			// cells and are accepted.
			if ( val_flat != prob_flat ) return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.NA ) );

			decimal total = 0;
			decimal result = 0;

			System.Collections.Generic.IEnumerator<ExcelCalcValue> valuesEnumerator = ((System.Collections.Generic.IEnumerable<ExcelCalcValue>)values).GetEnumerator( );
			System.Collections.Generic.IEnumerator<ExcelCalcValue> probabilitiesEnumerator = ((System.Collections.Generic.IEnumerable<ExcelCalcValue>)probabilities).GetEnumerator( );
			while ( valuesEnumerator.MoveNext( ) )
			{
				// Equal cell counts keep the two enumerators in step, one item each per pass.
				probabilitiesEnumerator.MoveNext( );

				ExcelCalcValue prob = valuesEnumerator.Current;
				if ( prob.IsError ) return new ExcelCalcValue( prob.ToErrorValue() );

				ExcelCalcValue val = probabilitiesEnumerator.Current;
				if ( val.IsError ) return new ExcelCalcValue( val.ToErrorValue() );

				decimal prob_d = prob.ToDecimal();
				// Every probability must lie between 0 and 1, and this check also covers entries
				// of zero.
				if ( prob_d < 0 || prob_d > 1 ) return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

				// skip over entries in the probability range where the value is zero since val may well be a string
				if ( prob_d > 0 )
				{
					// Text values are rejected only when their probability is positive, so a label
					// with a probability of 0 is ignored.
					if ( val.IsString ) return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );

					// Per MS Excel, the values (and probabilities) should not be considered boolean.
					//
					if ( val.IsBoolean || prob.IsBoolean )
						return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Div ) );

					total += prob_d;

					decimal val_d = val.ToDecimal();
					// For values 1, 2, 3 with probabilities 0.2, 0.5, 0.3 and limits 2 to 3, the
					// result is 0.8. Decimal sums keep the total at exactly 1.
					if ( lower_limit <= val_d && val_d <= upper_limit ) result += prob_d;
				}
			}
			
			// The total is compared exactly, so a total of 0.99 gives Num.
			if ( total != 1 ) return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Num ) );
			return new ExcelCalcValue( result );
		}

		public override int MaxArgs
		{
			get { return 4; }
		}

		public override int MinArgs
		{
			get { return 3; }
		}

		public override string Name
		{
			get { return "prob"; }
		}
	}
}
