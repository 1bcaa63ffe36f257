/*
 * Implements CHOOSE: the first argument picks, by one-based position, one of the remaining
 * arguments, and that argument's value is returned unchanged. Evaluate pops the choices first and
 * then the index, so the stack must hold the arguments in call order with the index deepest.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// Choose
	/// </summary>
	#pragma warning disable
	internal class UltraCalcFunctionChoose : BuiltInFunctionBase
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
		{
			// the choices come off the stack last to first
			List<ExcelCalcValue> choices = new List<ExcelCalcValue>();

			// MinArgs of 2 guarantees at least one choice. For example, CHOOSE(2.7, a, b, c) has
			// argumentCount 4, so three choices are popped and Insert(0) puts them back in the
			// order a, b, c.
			for ( int i = 0; i < argumentCount - 1; i++ )
				choices.Insert( 0, numberStack.Pop() );

			ExcelCalcValue vIndex = numberStack.Pop();
			if ( vIndex.IsError )
				return new ExcelCalcValue( vIndex.ToErrorValue() );

			double indexValue;
			if ( !vIndex.ToDouble( out indexValue ) )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Value ) );

			// the index is one based and any fraction is dropped
			int index = (int)Math.Floor( indexValue );

			// Floor turns 2.7 into 2, which picks b. An index of 0.5 floors to 0 and -0.5 floors
			// to -1, so both give #VALUE!, as does any index past the last choice.
			if ( index < 1 || index > choices.Count )
				return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Value ) );

			return choices[ index - 1 ];
		}

		#endregion //Evaluate

		#region Properties

		public override string Name
		{
			get { return "choose"; }
		}

		public override int MinArgs
		{
			get { return 2; }
		}

		public override int MaxArgs
		{
			get { return int.MaxValue; }
		}

		internal override bool IsSelectorFunction
		{
			get { return true; }
		}

		#endregion //Properties

		#region DoesParameterAllowIntermediateResultArray

		protected internal override bool DoesParameterAllowIntermediateResultArray( int parameterIndex, bool isCreatedFromRegionReference )
		{
			return !isCreatedFromRegionReference;
		}

		#endregion //DoesParameterAllowIntermediateResultArray

		#region WillParameterBeDereferenced

		internal override bool WillParameterBeDereferenced( int parameterIndex )
		{
			// only the index is dereferenced; the choices are passed through as they are
			return parameterIndex == 0;
		}

		#endregion //WillParameterBeDereferenced
	}
	#pragma warning restore
}
