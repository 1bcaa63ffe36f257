using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;


namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// Class that represents a function that can be used in the <see cref="Workbook.CalcEngine"/>
	/// worksheet calculation engine.
	/// </summary>
	/// <remarks>
	/// <p class="note">
	/// <b>Note: </b>You can register your own functions for the <see cref="Workbook.CalcEngine"/> using
	/// <see cref="CalculationEngine.RegisterFunction(ExcelCalcFunction)"/>. Before you create a custom function,
	/// make sure it's not already built-in.
	/// </p>
	/// <p>
	/// You must derive your functions from ExcelCalcFunction and override <see cref="ExcelCalcFunction.Name"/>, 
	/// <see cref="ExcelCalcFunction.MinArgs"/> and <see cref="ExcelCalcFunction.MaxArgs"/>.  You must also override
	/// <see cref="ExcelCalcFunction.Evaluate(ExcelCalcNumberStack, int)"/>.  This Evaluate method is called when your function
	/// is executed.  You can use the methods on this class, to get information about the arguments that are on the
	/// top of the specified stack, e.g.: <see cref="ExcelCalcFunction.GetArguments(ExcelCalcNumberStack, int, bool)"/>.
	/// </p>
	/// </remarks>
	public abstract class ExcelCalcFunction
	{
		/// <summary>
		/// Used for evaluating our custom functions.
		/// </summary>
		[ThreadStatic]
		private static List<ExcelCalcValue> argumentsListTemp;

        /// <summary>
		/// A representation of this function if it's an actual Excel function.
		/// </summary>
		/// <seealso cref="ExcelCalcFunction.Initialize"/>
		Infragistics.Documents.Excel.FormulaUtilities.Function equivalentExcelFunction = null;
		
		#region instance members
		/// <summary>
		/// Gets the name of this function.
		/// </summary>
		public abstract string Name { get; }

		/// <summary>
		/// Gets the minimum number of arguments this function will accept.
		/// </summary>
		public abstract int MinArgs { get; }

		/// <summary>
		/// Gets the maximum number of argument this function will accept.
		/// </summary>
		public abstract int MaxArgs { get; }

		/// <summary>
		/// Used by derived classes to perform evaluation on the function.
		/// </summary>
		/// <param name="numberStack">The stack of <see cref="ExcelCalcValue"/> instances that contain the arguments for this function.  If the
		/// argument count for this function is greater than zero, your Evaluate method should call <see cref="ExcelCalcFunction.GetArguments(ExcelCalcNumberStack, int, bool)"/>
		/// to extract the arguments that are on the top of the specified stack.</param>
		/// <param name="argumentCount">The number of arguments on the top of the stack.  This could be different from MinArgs or MaxArgs, because
		/// of unspecified optional arguments, i.e. NA() instead of NA(arg1, arg2).</param>
		/// <returns>An instance of ExcelCalcValue that contains the evaluated result of this function, which can also be an <see cref="ArrayProxy"/>.</returns>
		protected abstract ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount);

		/// <summary>
		/// Initializes a new instance of the function.
		/// </summary>
		protected ExcelCalcFunction()
		{
			// Runs during base construction, before any derived constructor body, so a derived
			// Name must not depend on fields set in its own constructor.
			this.Initialize();
		}

		/// <summary>
		/// Called from the constructor
		/// </summary>
		internal void Initialize()
		{
			// Operators have no equivalent function, so the lookup is skipped and the equivalent
			// function stays null.
			if (this.IsOperator)
				return;

			
			// The name is matched case-insensitively. ERRORTYPE is mapped by hand because the
			// plain name lookup is not used for it; every other name goes through
			// Function.GetFunction.
			switch (this.Name.ToUpper(CultureInfo.InvariantCulture))
			{
				case "ERRORTYPE":
					equivalentExcelFunction = Infragistics.Documents.Excel.FormulaUtilities.Function.ERROR_TYPE;
					break;
				default:
					equivalentExcelFunction = Infragistics.Documents.Excel.FormulaUtilities.Function.GetFunction(this.Name);
					break;
			}
		}

		/// <summary>
		/// Returns true if the function evaluates to different values when called multiple times.
		/// </summary>
		internal bool IsAlwaysDirty
		{
			get
			{
				// Custom functions with no equivalent function are never treated as volatile.
				Infragistics.Documents.Excel.FormulaUtilities.Function func = this.GetEquivalentExcelFunction();
				if (func == null)
					return false;

				return func.IsVolatile;
			}
		}
		#endregion instance members

		/// <summary>
		/// Executes the function on a stack that contains its arguments.
		/// </summary>
		/// <param name="numberStack">The stack of ExcelCalcValue instances that contain the arguments for this function</param>
		/// <param name="argumentCount">The number of arguments on the top of the stack.  This could be different from MinArgs or MaxArgs, because
		/// of unspecified optional arguments, i.e. NA() instead of NA(arg1, arg2).</param>
		/// <remarks>
		/// <p class="note">
		/// <b>Note: </b> This method is for internal use only.
		/// </p>
		/// </remarks>
		public void PerformEvaluation(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// The stack is notified before evaluation, and the finally block sends the matching
			// after-notification even when evaluation throws.
			OnBeforeFunctionEvaluation(numberStack, argumentCount);
			try
			{
				PerformEvaluationInternal(numberStack, argumentCount);
			}
			finally
			{
				OnAfterFunctionEvaluation(numberStack);
			}
		}

		private void OnAfterFunctionEvaluation(ExcelCalcNumberStack numberStack)
		{
			numberStack.OnAfterFunctionEvaluation();
		}

		private void OnBeforeFunctionEvaluation(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			numberStack.OnBeforeFunctionEvaluation(this, argumentCount);
		}

		internal void PerformEvaluationInternal(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// The depth is recorded before Evaluate so the arguments can be dropped whether or not
			// Evaluate popped them all. For example, a depth of 10 with 3 arguments resets the
			// stack to 7.
			int count = numberStack.Count();
			ExcelCalcValue result = null;
			try
			{
				result = this.Evaluate(numberStack, argumentCount);
			}
			catch (Exception ex)
			{
				// An exception becomes an error value and is pushed like any other result, so a
				// throwing function never breaks the calculation.
				result = new ExcelCalcValue(ex);
			}
			finally
			{
				// we need to make sure that the arguments are removed from the
				// stack even in an exception was thrown
				numberStack.Reset(count - argumentCount);
			}

			// A null result from Evaluate is turned into a #N/A error naming the function's type,
			// so null is never pushed.
			if (result == null)
				result = new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA, Utilities.GetString("Error_NullFunctionResult", this.GetType().Name)));

			this.OnAfterEvaluationPerformed(ref result);

			// The result is pushed only after the reset, so it takes the place of the consumed
			// arguments.
			numberStack.Push(result);
		}

		private void OnAfterEvaluationPerformed(ref ExcelCalcValue result)
		{
			// Functions whose return class is Value collapse an error-bearing result into a plain
			// error value.
			if (this.ReturnTokenClass == TokenClass.Value)
			{
				ExcelCalcErrorValue error = result.ToErrorValue();
				if (error != null)
					result = new ExcelCalcValue(error);
			}

			// Any reference this function returns is marked dynamic.
			if (result.IsReference)
				result.IsDynamicReference = true;
		}

		#region Functions that help get actual values from the stack

		#region PopArrayList

		/// <summary>
		/// Gets the list of arguments specified, checking for reference values and ignoring any non-numeric or text-based values.  
		/// When references are encountered, the referewnces are expanded and the cells are enumerated.
		/// </summary>
		/// <param name="numberStack">Stack containing arguments</param>
		/// <param name="argumentCount">The number of arguments to retrieve from the stack</param>
		/// <param name="valueArray">The list to add arguments to</param>
		/// <param name="ignoreEmptyValues">True to ignore empty cells when expanding ranges</param>
		/// <param name="checkForExceptions">True to check for exceptions</param>
		/// <returns>
		/// true if all values could be retrieved; otherwise, false.
		/// </returns>
		internal static bool PopArrayList( ExcelCalcNumberStack numberStack, int argumentCount, List<double> valueArray, 
											bool ignoreEmptyValues, bool checkForExceptions )
		{
			// On every exit path, success or failure, the finally block trims the stack to this
			// depth minus argumentCount. On failure it then pushes the error.
			int count = numberStack.Count();
			ExcelCalcErrorValue error = null;
			try
			{
				double value;

				for( int i = 0; i < argumentCount; i++ )
				{
					// Arguments are popped from the top, so values are added from the last
					// argument to the first.
					ExcelCalcValue resolvedArg = numberStack.Pop();

					if( resolvedArg.IsReference && resolvedArg.ToReference().IsEnumerable )
					{
						IExcelCalcReferenceCollection refArray = resolvedArg.ToReference().References;
						foreach( IExcelCalcReference refCell in refArray )
						{
							ExcelCalcValue v = refCell.Value;
							if( ignoreEmptyValues && v.IsNull )
								continue;

							if( checkForExceptions && v.IsError )
							{
								error = v.ToErrorValue();
								return false;
							}

							// A value that cannot be converted to a number fails the whole call
							// with #NUM!.
							if( !v.ToDouble( out value ) )
							{
								error = new ExcelCalcErrorValue( ExcelCalcErrorCode.Num );
								return false;
							}
							valueArray.Add( value );
						}
					}
					else
					{
						if( resolvedArg.IsReference )
							resolvedArg = resolvedArg.ToReference().Value;

						if( ignoreEmptyValues && resolvedArg.IsNull )
							continue;

						if( checkForExceptions && resolvedArg.IsError )
						{
							error = resolvedArg.ToErrorValue();
							return false;
						}

						// An array argument whose elements hold an error reports the error of
						// that element.
						if( resolvedArg.IsArray || resolvedArg.IsArrayGroup )
						{
							ArrayProxy[] group = resolvedArg.ToArrayProxyGroup();
							foreach( var cell in group )
							{
								foreach( ExcelCalcValue v in (IEnumerable<ExcelCalcValue>)cell )
								{
									if( ignoreEmptyValues && v.IsNull )
										continue;

									if( checkForExceptions && v.IsError )
									{
										error = v.ToErrorValue();
										return false;
									}

									if( !v.ToDouble( out value ) )
									{
										error = new ExcelCalcErrorValue( ExcelCalcErrorCode.Num );
										return false;
									}
									valueArray.Add( value );
								}
							}
						}
						else
						{
							// we should only have "singleton" values
							if( !resolvedArg.ToDouble( out value ) )
							{
								error = new ExcelCalcErrorValue( ExcelCalcErrorCode.Num );
								return false;
							}
							valueArray.Add( value );
						}
					}
				}

				return true;
			}
			finally
			{
				// After this reset the stack holds at most one extra item, the pushed error.
				// Callers that get false must expect it there.
				numberStack.Reset( count - argumentCount );
				if( error != null )
					numberStack.Push( new ExcelCalcValue( error ) );
			}
		}
		#endregion // PopArrayList

		/// <summary>
		/// Gets the arguments from the number stack, expanding any references that are encountered.
		/// </summary>
		/// <param name="numberStack">The ExcelCalcNumberStack that contains the arguments.</param>
		/// <param name="argumentCount">The number of arguments to get from the stack.</param>
		/// <param name="skipEmptyValues">Whether to skip empty cells that are encountered.</param>
		/// <returns>An array of ExcelCalcValue instances that represent the specified arguments.</returns>
		protected ExcelCalcValue[] GetArguments(ExcelCalcNumberStack numberStack, int argumentCount, bool skipEmptyValues)
		{
			return this.GetArguments(numberStack, argumentCount, skipEmptyValues, false);
		}

		/// <summary>
		/// Gets the arguments from the number stack, expanding any references that are encountered.
		/// </summary>
		/// <param name="numberStack">The ExcelCalcNumberStack that contains the arguments.</param>
		/// <param name="argumentCount">The number of arguments to get from the stack.</param>
		/// <param name="skipEmptyValues">Whether to skip empty cells that are encountered.</param>
		/// <param name="skipHiddenCells">Whether to skip cells that are hidden.</param>
		/// <returns>An array of ExcelCalcValue instances that represent the specified arguments.</returns>
		protected ExcelCalcValue[] GetArguments(ExcelCalcNumberStack numberStack, int argumentCount, bool skipEmptyValues, bool skipHiddenCells)
		{
			// create the cache
			if (argumentsListTemp == null)
				argumentsListTemp = new List<ExcelCalcValue>(argumentCount);

			try
			{
				ExcelCalcValue val;
				for (int i = 0; i < argumentCount; i++)
				{
					// The top of the stack is the last argument, so the result lists arguments in
					// reverse order, with each range expanded in its own order.
					val = numberStack.Pop();
					GetArguments(argumentsListTemp, val, skipEmptyValues, skipHiddenCells);
				}

                return argumentsListTemp.ToArray();
			}
			finally
			{
				argumentsListTemp.Clear();
			}
		}

		internal void GetArgumentsInOrder(List<ExcelCalcValue> list, ExcelCalcNumberStack numberStack, int argumentCount, bool skipEmptyValues)
		{
			List<ExcelCalcValue> args = CalcFunctionUtilities.GetValueList(argumentCount);
			try
			{
				for (int i = 0; i < argumentCount; i++)
				{
					args.Add(numberStack.Pop());
				}

				// Popping gives last-to-first order. Reversing restores the order the arguments
				// were written in, so range contents come out in formula order.
				args.Reverse();

				for (int i = 0; i < argumentCount; i++)
				{
					GetArguments(list, args[i], skipEmptyValues, false, getCellReference: false);
				}
			}
			finally
			{
				CalcFunctionUtilities.CacheValueList(args);
			}
		}
		
		/// <summary>
		/// Gets the arguments for a single <see cref="ExcelCalcValue"/> argument.
		/// </summary>
		/// <param name="list">The list to add the values to.</param>
		/// <param name="val">The ExcelCalcValue that may be a simple value or an area reference.</param>
		/// <param name="skipEmptyValues">Whether to skip empty values.</param>
		/// <param name="skipHiddenCells">Whether to skip hidden cells.</param>
		internal static void GetArguments( List<ExcelCalcValue> list, ExcelCalcValue val, bool skipEmptyValues, bool skipHiddenCells, bool getCellReference = false )
		{
			bool isRef = val.IsReference;

			// A reference is expanded into cells when empties are being skipped, or when it is not
			// also an array. Otherwise it falls through to the array branches. A single-cell
			// reference is also expanded this way when getCellReference is set.
			if ( isRef &&
				((skipEmptyValues || (!val.IsArray && !val.IsArrayGroup))
						|| (getCellReference && !val.ToReference().IsEnumerable)
				)
				)
			{
				IExcelCalcReference reference = val.ToReference();
				if ( reference.IsEnumerable )
				{
					foreach ( IExcelCalcReference refObj in reference.References )
					{
						// Hidden cells are skipped before their value is read, so a hidden error
						// cell never reaches the list.
						if ( skipHiddenCells && ExcelCalcFunction.IsHidden( refObj ) )
							continue;

						GetArguments( list, refObj.Value, skipEmptyValues, skipHiddenCells, getCellReference: getCellReference );
					}
				}
				else
				{
					if ( skipHiddenCells && ExcelCalcFunction.IsHidden( reference ) )
						return;

					// Here the reference itself is kept instead of its value, unless empties are
					// being skipped and the cell is empty.
					if ( getCellReference )
					{
						if ( false == skipEmptyValues || false == reference.Value.IsNull )
							list.Add( val );

						return;
					}

                    GetArguments(list, reference.Value, skipEmptyValues, skipHiddenCells, getCellReference: false);
				}
			}
			else if ( val.IsArray )
			{
				GetArguments( list, val.ToArrayProxy(), skipEmptyValues, skipHiddenCells, getCellReference: getCellReference );
			}
			else if ( val.IsArrayGroup )
			{
				// multiple arrays
				ArrayProxy[] arrays = val.ToArrayProxyGroup();
				foreach ( var array in arrays )
				{
					GetArguments( list, array, skipEmptyValues, skipHiddenCells, getCellReference: getCellReference );
				}
			}
			else
			{
				// Scalar leaf. An empty value is added unless skipEmptyValues is set.
				if ( skipEmptyValues == false || val.IsNull == false )
					list.Add( val );
			}
		}

		/// <summary>
		/// Gets the arguments for an array
		/// </summary>
		/// <param name="list">The list to which to add the ExcelCalcValues</param>
		/// <param name="array">The array to transform into a list of arguments</param>
		/// <param name="skipEmptyValues">Whether to skip empty values or not</param>
		/// <param name="skipHiddenCells">Whether to skip hidden cells or not</param>
		private static void GetArguments( List<ExcelCalcValue> list, ArrayProxy array, bool skipEmptyValues, bool skipHiddenCells, bool getCellReference = false )
		{
			int rows = array.GetLength( 0 );
			int columns = array.GetLength( 1 );

			// The loop walks column by column. For a 2x2 array the order is [0,0], [1,0], [0,1],
			// [1,1].
			for ( int j = 0; j < columns; j++ )
			{
				for ( int i = 0; i < rows; i++ )
				{
					GetArguments( list, array[i, j], skipEmptyValues, skipHiddenCells, getCellReference: getCellReference );
				}
			}
		}

		/// <summary>
		/// Indicates whether a reference points to a hidden cell or not.
		/// </summary>
		/// <param name="reference">The IExcelCalcReference to check.</param>
		/// <returns>true if the reference refers to a hidden cell; otherwise, false.</returns>
		internal static bool IsHidden(IExcelCalcReference reference)
		{
			Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.CellCalcReference cellRef = ExcelCalcEngine.GetResolvedReference(reference) as Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.CellCalcReference;
			// Any reference that does not resolve to a single cell is treated as not hidden.
			return cellRef == null ? false : cellRef.IsHidden;
		}

        /// <summary>
        /// Overload that checks the column and row separately. Only the flags that are set are
        /// tested, and a reference that is not a cell is never hidden.
        /// </summary>
        internal static bool IsHidden(IExcelCalcReference reference, bool checkColumn, bool checkRow)
        {
            Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.CellCalcReference cellRef = ExcelCalcEngine.GetResolvedReference( reference ) as Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.CellCalcReference;
            if ( cellRef != null )
            {
                if ( checkColumn && cellRef.IsColumnHidden )
                    return true;
                if ( checkRow && cellRef.IsRowHidden )
                    return true;
            }

            return false;
        }

		/// <summary>
		/// Indicates whether the formula of the referenced cell uses the SUBTOTAL function.
		/// </summary>
		/// <param name="reference">The IExcelCalcReference to check.</param>
		/// <returns>true if the referenced cell's formula uses SUBTOTAL; otherwise, false.</returns>
		internal static bool UsesSubtotals(IExcelCalcReference reference)
		{
			IExcelCalcReference resolvedReference = ExcelCalcEngine.GetResolvedReference(reference);

			if (resolvedReference != null)
			{
				Formula cellFormula = resolvedReference.Formula as Formula;

				if (cellFormula != null)
				{
					// The cell's postfix tokens are scanned for a SUBTOTAL call at any depth,
					// compared case-insensitively. This lets SUBTOTAL-style functions leave out
					// nested subtotals.
					FormulaToken[] nodes = cellFormula.PostfixTokenList;
					if (nodes != null)
					{
						FunctionOperator funcNode;
						for (int i = 0; i < nodes.Length; i++)
						{
							funcNode = nodes[i] as FunctionOperator;
							if (funcNode != null && funcNode.Function != null &&
								string.Equals(funcNode.Function.Name, "subtotal", StringComparison.InvariantCultureIgnoreCase))
							{
								return true;
							}
						}
					}
				}
			}

			return false;
		}

	
		/// <summary>
		/// Indicates whether the specified value represents a DateTime instance.
		/// </summary>
		/// <param name="value">An ExcelCalcValue instance.</param>
		/// <returns>true if the value represents a DateTime; otherwise, false.</returns>
		internal static bool IsDateTime(ExcelCalcValue value)
		{
			if (value == null)
				return false;

			// A multi-cell range never counts as a date, even when its first cell holds a
			// DateTime.
			if (value.IsReference && value.ToReference().IsEnumerable)
				return false;

			return (value.GetResolvedValue(false) is DateTime);
		}
		
		#endregion // Functions that help get actual values from the stack

		/// <summary>
		/// Returns whether a parameter expects an enumerable reference collection.
		/// </summary>
		/// <param name="parameterIndex">The index of the parameter to check.</param>
		/// <returns>true if the parameter expects a reference collection; otherwise, false.</returns>
		public virtual bool CanParameterBeEnumerable(int parameterIndex)
		{
			return false;
		}

		#region Static Operation Utils

		internal static ExcelCalcValue Add(ExcelCalcValue left, ExcelCalcValue right)
		{
			double leftD, rightD;

			// Any operand that cannot be converted to a number gives #VALUE! before any arithmetic
			// is done.
			if (!left.ToDouble(out leftD) || !right.ToDouble(out rightD))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			return new ExcelCalcValue(leftD + rightD);
		}

		internal static ExcelCalcValue Divide(ExcelCalcValue left, ExcelCalcValue right)
		{
			double leftD, rightD;

			if (!left.ToDouble(out leftD) || !right.ToDouble(out rightD))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			// Dividing by zero gives #DIV/0! instead of infinity or NaN.
			if (rightD == 0)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));

			return new ExcelCalcValue(leftD / rightD);
		}

		internal static ExcelCalcValue Multiply(ExcelCalcValue left, ExcelCalcValue right)
		{
			double leftD, rightD;

			if (!left.ToDouble(out leftD) || !right.ToDouble(out rightD))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			return new ExcelCalcValue(leftD * rightD);
		}

		internal static ExcelCalcValue Subtract(ExcelCalcValue left, ExcelCalcValue right)
		{
			double leftD, rightD;

			if (!left.ToDouble(out leftD) || !right.ToDouble(out rightD))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			return new ExcelCalcValue(leftD - rightD);
		}
		#endregion Static Operation Utils

		#region Functions related to the Excel FormulaToken model

		#region ReturnTokenClass

		internal virtual Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass ReturnTokenClass
		{
			get
			{
				Infragistics.Documents.Excel.FormulaUtilities.Function func = this.GetEquivalentExcelFunction();

				// Custom functions with no equivalent function default to the Reference class.
				// Because of this, OnAfterEvaluationPerformed never collapses their results into
				// an error value.
				if ( func == null)
					return TokenClass.Reference;

				return func.ReturnClass;
			}
		}
		#endregion // ReturnTokenClass

		#region DoesParameterAllowIntermediateResultArray

		/// <summary>
		/// Checks whether a parameter is of a Reference class or allows Reference values.
		/// </summary>
		/// <returns>true if the parameter allows references; otherwise, false.</returns>
		protected internal virtual bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return false;
		}

		/// <summary>
		/// If this is a built-in Excel Function it will return its corresponding <see cref="Function"/> instance.
		/// </summary>
		internal Infragistics.Documents.Excel.FormulaUtilities.Function GetEquivalentExcelFunction()
		{
			return this.equivalentExcelFunction;
		}
		#endregion

		#region GetExpectedParameterClass
		internal virtual TokenClass GetExpectedParameterClass(int index)
		{
			Infragistics.Documents.Excel.FormulaUtilities.Function func = this.GetEquivalentExcelFunction();

			if (func == null)
				return TokenClass.Reference;

			return func.GetExpectedParameterClass(index);
		}
		#endregion
		#endregion // Functions related to the Excel FormulaToken model

		#region Util

		
		internal static Workbook GetWorkbook(ExcelCalcNumberStack numberStack)
		{
			Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.RefBase refBase = numberStack.FormulaOwner as Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.RefBase;
			// Returns null when the formula owner is not a RefBase.
			return refBase != null ? refBase.Workbook : null;
		}
		#endregion // Util


		#region Helper Properties

		/// <summary>
		/// The operator an operator function evaluates, which is also its slot in the function
		/// factory's operator table.
		/// </summary>
		internal UltraCalcOperatorFunction Operator
		{
			get
			{
				if (this is UltraCalcFunctionPlus) return UltraCalcOperatorFunction.Plus;
				if (this is UltraCalcFunctionMinus) return UltraCalcOperatorFunction.Minus;
				if (this is UltraCalcFunctionMultiply) return UltraCalcOperatorFunction.Multiply;
				if (this is UltraCalcFunctionDivide) return UltraCalcOperatorFunction.Divide;
				if (this is UltraCalcFunctionEqual) return UltraCalcOperatorFunction.Equal;
				if (this is UltraCalcFunctionNE) return UltraCalcOperatorFunction.NotEqual;
				if (this is UltraCalcFunctionGE) return UltraCalcOperatorFunction.GreaterThanOrEqual;
				if (this is UltraCalcFunctionGT) return UltraCalcOperatorFunction.GreaterThan;
				if (this is UltraCalcFunctionLE) return UltraCalcOperatorFunction.LessThanOrEqual;
				if (this is UltraCalcFunctionLT) return UltraCalcOperatorFunction.LessThan;
				if (this is UltraCalcFunctionConcat) return UltraCalcOperatorFunction.Concat;
				if (this is UltraCalcFunctionExpon) return UltraCalcOperatorFunction.Expon;
				if (this is UltraCalcFunctionPercent) return UltraCalcOperatorFunction.Percent;
				if (this is UltraCalcFunctionUnaryMinus) return UltraCalcOperatorFunction.UnaryMinus;
				if (this is UltraCalcFunctionUnaryPlus) return UltraCalcOperatorFunction.UnaryPlus;

				throw new InvalidOperationException();
			}
		}

		internal virtual bool IsOperator
		{
			get
			{
				return false;
			}
		}

		internal virtual bool IsSelectorFunction
		{
			get
			{
				return false;
			}
		}

		#endregion // Helper Properties

		internal virtual bool WillParameterBeDereferenced(int parameterIndex)
		{
			//By default all paremeters will be dereferenced
			return true;
		}
	}
}
