/*
 * Implements REPT, which returns the text argument repeated count times. Evaluate pops the count
 * and then the text, and reports an error in the text ahead of an error in the count. It builds
 * the result in a StringBuilder sized to the exact final length.
 */
using System.Text;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// Rept
	/// </summary>
	#pragma warning disable
	internal class UltraCalcFunctionRept : BuiltInFunctionBase
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			ExcelCalcValue vCount = numberStack.Pop();
			ExcelCalcValue vText = numberStack.Pop();

			if ( vText.IsError )
				return new ExcelCalcValue( vText.ToErrorValue() );

			if ( vCount.IsError )
				return new ExcelCalcValue( vCount.ToErrorValue() );

			int count = vCount.ToInt32();

			// A negative count gives #VALUE!. A zero count or empty text returns an empty string
			// before any length arithmetic runs.
			if ( count < 0 )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Value ) );

			string text = vText.ToString();

			if ( count == 0 || string.IsNullOrEmpty( text ) )
				return new ExcelCalcValue( string.Empty );

			// the result may not be longer than a cell can hold
			long totalLength = (long)text.Length * count;

			// The product is computed in long so a huge count cannot wrap around int. For example,
			// "ab" with count 20000 gives 40000, which is above 32767, so the result is #VALUE!.
			if ( totalLength > 32767 )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Value ) );

			StringBuilder builder = new StringBuilder( (int)totalLength );

			for ( int i = 0; i < count; i++ )
				builder.Append( text );

			return new ExcelCalcValue( builder.ToString() );
		}

		#endregion //Evaluate

		#region Properties

		public override string Name
		{
			get { return "rept"; }
		}

		public override int MinArgs
		{
			get { return 2; }
		}

		public override int MaxArgs
		{
			get { return 2; }
		}

		#endregion //Properties

		#region DoesParameterAllowIntermediateResultArray

		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			return true;
		}

		#endregion //DoesParameterAllowIntermediateResultArray
	}
	#pragma warning restore
}
