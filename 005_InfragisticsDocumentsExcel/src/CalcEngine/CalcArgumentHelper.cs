/*
 * Flattens formula arguments into a stream of doubles handed to a callback, and applies
 * flag-driven rules for each kind of value along the way. The AddValues overloads feed each
 * argument to AddValue as a direct argument. AddValue expands references, ranges, arrays and array
 * groups recursively. AddSimpleValue then converts each leaf value to a number. A non-null return
 * is an error value that stops the walk at once and passes back up to the caller; null means keep
 * going.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
	internal class CalcArgumentHelper
	{
		/// <summary>
		/// Visits the cells row by row and stops at the first cell that yields an error.
		/// </summary>
		private static ExcelCalcValue AddArrayValues( ArrayProxy rangeValue, CalcArgumentSource arrayType, CalcArgumentFlags flags, Action<double> action )
		{
			for( int r = rangeValue.GetLength( 0 ), i = 0; i < r; i++ )
			{
				for( int c = rangeValue.GetLength( 1 ), j = 0; j < c; j++ )
				{
					ExcelCalcValue val = rangeValue[ i, j ];

					ExcelCalcValue ret = AddValue( val, arrayType, flags, action );
					if( null != ret )
						return ret;
				}
			}

			return null;
		}
		internal static ExcelCalcValue AddValue( ExcelCalcValue arg, CalcArgumentSource source, CalcArgumentFlags flags, Action<double> action )
		{
			if(arg.IsReference)
            {
				// An array-valued reference is dereferenced here only when SkipEmptyReferences is
				// set. Otherwise it falls through to the array branches below, which tag its
				// elements as Reference.
				if ( ( flags & CalcArgumentFlags.SkipEmptyReferences ) != 0 
					|| ( false == arg.IsArray && false == arg.IsArrayGroup ) )
				{
					IExcelCalcReference reference = arg.ToReference();
					if(reference.IsEnumerable)
					{
						foreach( IExcelCalcReference refObj in reference.References )
						{
							// Each cell of a range is filtered on its own, so one hidden or
							// SUBTOTAL cell is skipped without stopping the others.
							if((flags & CalcArgumentFlags.SkipHiddenCells) != 0 && ExcelCalcFunction.IsHidden(refObj, (flags & CalcArgumentFlags.SkipHiddenColumns) != 0, (flags & CalcArgumentFlags.SkipHiddenRows) != 0)) 
								continue;
							if(((flags & CalcArgumentFlags.SkipSubtotals) != 0) && ExcelCalcFunction.UsesSubtotals(refObj))
								continue;

							// Cell values recurse with the Reference source, so the
							// reference-specific string and boolean flags apply to them.
							ExcelCalcValue ret = AddValue( refObj.Value, CalcArgumentSource.Reference, flags, action );
							if( null != ret )
								return ret;
						}

						return null;
					}
					
					if( ( flags & CalcArgumentFlags.SkipHiddenCells ) != 0 && ExcelCalcFunction.IsHidden( reference, (flags & CalcArgumentFlags.SkipHiddenColumns) != 0, (flags & CalcArgumentFlags.SkipHiddenRows) != 0 ) )
						return null;
					if( ( flags & CalcArgumentFlags.SkipSubtotals ) != 0 && ExcelCalcFunction.UsesSubtotals( reference ) )
						return null;
					
					return AddValue( reference.Value, CalcArgumentSource.Reference, flags, action );
				}				
			}

			if( arg.IsArrayGroup )
			{
				ArrayProxy[] group = arg.ToArrayProxyGroup();
				
				CalcArgumentSource type = arg.IsReference ? CalcArgumentSource.Reference : CalcArgumentSource.Array;
				for( int index = 0; index < group.Length; index++ )
				{
					ExcelCalcValue ret = AddArrayValues( group[ index ], type, flags, action );
					if( null != ret )
						return ret;
				}

				return null;
			}

			if( arg.IsArray )
			{
				return AddArrayValues( arg.ToArrayProxy(), arg.IsReference ? CalcArgumentSource.Reference : CalcArgumentSource.Array, flags, action );
			}

			return AddSimpleValue(arg, source, flags, action);
		}
		private static ExcelCalcValue AddSimpleValue( ExcelCalcValue arg, CalcArgumentSource source, CalcArgumentFlags flags, Action<double> action )
		{
			if( arg.IsString )
			{
				if( CalcArgumentSource.Array == source && ( flags & CalcArgumentFlags.IgnoreArrayString ) != 0 )
					return null;

				if( CalcArgumentSource.Reference == source && ( flags & CalcArgumentFlags.IgnoreRefString ) != 0 )
					return null;

				// Runs after the ignore checks, so an ignored string adds nothing. A string that
				// is not ignored and comes from a reference or array adds 0; only direct strings
				// are parsed.
				if(CalcArgumentSource.Direct != source && (flags & CalcArgumentFlags.TreatIndirectStringsAsZero) != 0)
				{
					action( 0 );
					return null;
				}
				
				double value;

				// When a string doesn't parse, IgnoreErrors drops it, TreatErrorsAsZero adds 0,
				// and otherwise the walk stops with #VALUE!.
				if( arg.ToDouble( out value ) )
					action( value );
				else if( ( flags & CalcArgumentFlags.IgnoreErrors ) == 0 ) 
				{
					if( ( flags & CalcArgumentFlags.TreatErrorsAsZero ) != 0 )
						action( 0 );
					else
					{
						return new ExcelCalcValue( new ExcelCalcErrorValue( ExcelCalcErrorCode.Value ) );
					}
				}
			}
			else if( arg.IsNull )
			{
				// An empty value adds 0 only with TreatNullAsZero. A reference cell that is empty
				// adds nothing when SkipEmptyReferences is set.
				if(((flags & CalcArgumentFlags.SkipEmptyReferences) == 0 || source != CalcArgumentSource.Reference) && (flags & CalcArgumentFlags.TreatNullAsZero) != 0)
					action( 0 );
			}
			else if( arg.IsBoolean )
			{
				// The test is "not Direct", so IgnoreRefBoolean also drops booleans that come from
				// arrays.
				if( ( flags & CalcArgumentFlags.IgnoreRefBoolean ) != 0 && CalcArgumentSource.Direct != source )
					return null;

				if( ( flags & CalcArgumentFlags.IgnoreArrayBoolean ) != 0 && CalcArgumentSource.Array == source )
					return null;

				action( arg.ToBoolean() ? 1 : 0 );
			}
			else if( arg.IsError )
			{
				if( ( flags & CalcArgumentFlags.IgnoreErrors ) == 0 )
				{
					if( ( flags & CalcArgumentFlags.TreatErrorsAsZero ) != 0 )
						action( 0 );
					else
					{
						return new ExcelCalcValue( arg.ToErrorValue() );
					}
				}
			}
			else
			{
				action( arg.ToDouble() );
			}

			return null;
		}

		internal static ExcelCalcValue AddValues( IList<ExcelCalcValue> values, CalcArgumentFlags flags, Action<double> action )
		{            
			for( int c = values.Count, i = 0; i < c; i++ )
			{            
				ExcelCalcValue ret = AddValue( values[ i ], CalcArgumentSource.Direct, flags, action );
				if( null != ret )
					return ret;
			}

			return null;
		}

		internal static ExcelCalcValue AddValues( ExcelCalcNumberStack numberStack, int argumentCount, CalcArgumentFlags flags, Action<double> action )
		{
			List<ExcelCalcValue> args = CalcFunctionUtilities.GetValueList(argumentCount);
			try
			{
				// Popping gives the arguments in reverse order. For example, with three arguments
				// a, b, c the list is [c, b, a], and i = 1 reads index 2, which is a.
				for( int j = 0; j < argumentCount; j++ )
					args.Add( numberStack.Pop() );

				for( int i = 1; i <= argumentCount; i++ )
				{
					ExcelCalcValue arg = args[ argumentCount - i ];
					
					ExcelCalcValue ret = AddValue( arg, CalcArgumentSource.Direct, flags, action );
					if( null != ret )
						return ret;
				}

				return null;
			}
			finally
			{
				// Returns the pooled list to the cache even on an early error return or an
				// exception.
				CalcFunctionUtilities.CacheValueList(args);
			}
		}
	}
}
