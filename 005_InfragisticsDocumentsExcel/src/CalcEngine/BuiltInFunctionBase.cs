/*
 * Implements the spreadsheet operators that the calc engine evaluates: unary plus and minus,
 * percent, add, subtract, multiply, divide, text concatenation, and the equal, not-equal,
 * less-than and less-or-equal comparisons. Each operator's Evaluate pops its operands from the
 * shared ExcelCalcNumberStack, taking the right operand first because it sits on top, and returns
 * a new ExcelCalcValue as the result. The four arithmetic operators derive from
 * UltraCalcBinaryOperatorBase. That base pops both operands and returns the left operand's error
 * before the right's. Only when neither operand is an error does it call a two-value Evaluate
 * overload, which each subclass answers with Add, Subtract, Multiply or Divide. Concatenation and
 * the comparisons repeat the same pop-and-error sequence inline. Every operator class reports
 * IsOperator as true, fixes its argument count through MinArgs and MaxArgs, and declares Value as
 * both its parameter class and its return class.
 */
using System;
using System.Linq;


namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// <para class="body">
    /// Represents the base class that all built in Ultra calc functions should inherit from.
    /// </para>
    /// </summary>
    internal abstract class BuiltInFunctionBase : ExcelCalcFunction
    {
        /// <summary>
        /// The constructor is internal, so only types in this assembly can derive from this class.
        /// </summary>
        internal BuiltInFunctionBase()
        {
        }
    }
    /// <summary>
    /// Represents a base class for all Ultra calc binary operators such as Plus and Minus.
    /// </summary>
    internal abstract class UltraCalcBinaryOperatorBase : BuiltInFunctionBase
    {
        #region Non Public Methods

        #region Evaluate

        /// <summary>
        /// Receives two operands that the stack-based Evaluate has already checked for errors, so
        /// implementations can go straight to the arithmetic; whatever they return is handed back
        /// unchanged as the operator's result.
        /// </summary>
        protected abstract ExcelCalcValue Evaluate(ExcelCalcValue left, ExcelCalcValue right);

        #endregion

        #endregion

        #region Overrides

        #region Evaluate

        /// <summary>
        /// Runs the pop-then-check sequence shared by the four arithmetic operators before handing
        /// off to the two-value overload; argumentCount is not read because MinArgs and MaxArgs pin
        /// the count at two.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // The right operand is popped first because the left was pushed earlier and lies
            // beneath it; for 7 - 2 the stack holds 7 then 2, so right becomes 2 and left becomes
            // 7, and popping in the other order would reverse subtraction and division.
            ExcelCalcValue right = numberStack.Pop();
            ExcelCalcValue left = numberStack.Pop();

            // The left error is tested first, so when both operands are errors the result carries
            // the left operand's error and the right one is discarded.
            if (left.IsError)
                return new ExcelCalcValue(left.ToErrorValue());

            // Reached only when the left operand is not an error.
            if (right.IsError)
                return new ExcelCalcValue(right.ToErrorValue());

            // Only non-error operands get here, and the subclass decides how to combine them.
            return this.Evaluate(left, right);
        }

        #endregion

        #endregion

        #region Interface

        #region min / max

        /// <summary>
        /// Returns the minimum arguments.
        /// </summary>
        public override int MinArgs
        {
            // Together with MaxArgs this fixes every binary operator at exactly two operands,
            // matching the two pops in Evaluate.
            get { return 2; }
        }

        /// <summary>
        /// Returns the maximum arguments.
        /// </summary>
        public override int MaxArgs
        {
            // Equal to MinArgs, so no optional operand exists.
            get { return 2; }
        }
        #endregion

        #region DoesParameterAllowIntermediateResultArray

        /// <summary>
        /// Returns true for every parameter index, whatever isCreatedFromRegionReference says, so
        /// either operand may be an intermediate array result.
        /// </summary>
        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return true;
        }

        #endregion

        #region GetExpectedParameterClass

        internal override Documents.Excel.FormulaUtilities.Tokens.TokenClass GetExpectedParameterClass(int index)
        {
            // Indexes 0 and 1 are the only ones a two-argument operator can have; both ask for a
            // Value-class token, and any other index falls back to the base class rule.
            if (index == 0 || index == 1)
            {
                return Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value;
            }

            return base.GetExpectedParameterClass(index);
        }

        #endregion

        #region IsOperator

        /// <summary>
        /// Flags this function as an operator rather than a named function; the flag is inherited
        /// by all four arithmetic subclasses.
        /// </summary>
        internal override bool IsOperator
        {
            get { return true; }
        }
        #endregion

        #region ReturnTokenClass

        /// <summary>
        /// The result of every binary arithmetic operator is declared as a Value-class token.
        /// </summary>
        internal override Documents.Excel.FormulaUtilities.Tokens.TokenClass ReturnTokenClass
        {
            get { return Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value; }
        }

        #endregion

        #endregion
    }
    /// <summary>
    /// Represents a unary plus operator in an ultracalc reference.
    /// </summary>
    internal class UltraCalcFunctionUnaryPlus : BuiltInFunctionBase
    {
        /// <summary>
        /// Pops the single operand; argumentCount is not read because MinArgs and MaxArgs fix it at
        /// one.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue arg = numberStack.Pop();
            // Only a reference is changed: it is replaced by a new value holding what the
            // reference resolves to. Numbers, text, booleans and errors are returned exactly as
            // popped, with no numeric conversion and no error rewrapping.
            if (arg.IsReference)
                arg = new ExcelCalcValue(arg.GetResolvedValue());

            return arg;
        }

        #region Interface

        #region Name

        /// <summary>
        /// Returns the text of the function.
        /// </summary>
        public override string Name
        {
            // The name is distinct from the binary addition operator's "+", so the two operators
            // can be told apart by name.
            get { return "+()"; }
        }

        #endregion //Name

        #region MinArgs
        /// <summary>
        /// Returns the minimum arguments.
        /// </summary>
        public override int MinArgs
        {
            // A unary operator takes exactly one operand, so MinArgs and MaxArgs are both 1.
            get { return 1; }
        }
        #endregion

        #region MaxArgs
        /// <summary>
        /// Returns the maximum arguments.
        /// </summary>
        public override int MaxArgs
        {
            // Matches MinArgs, so the single operand is required.
            get { return 1; }
        }
        #endregion

        #region DoesParameterAllowIntermediateResultArray

        /// <summary>
        /// Lets the lone operand be an intermediate array result, for either value of
        /// isCreatedFromRegionReference.
        /// </summary>
        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return true;
        }

        #endregion

        #region GetExpectedParameterClass

        /// <summary>
        /// Index 0 is the only operand and asks for a Value-class token; any other index defers to
        /// the base class.
        /// </summary>
        internal override Documents.Excel.FormulaUtilities.Tokens.TokenClass GetExpectedParameterClass(int index)
        {
            if (index == 0)
            {
                return Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value;
            }

            return base.GetExpectedParameterClass(index);
        }

        #endregion

        #region IsOperator

        /// <summary>
        /// Marks unary plus as an operator rather than a named function.
        /// </summary>
        internal override bool IsOperator
        {
            get { return true; }
        }
        #endregion

        #region ReturnTokenClass

        /// <summary>
        /// Declares the result as a Value-class token.
        /// </summary>
        internal override Documents.Excel.FormulaUtilities.Tokens.TokenClass ReturnTokenClass
        {
            get { return Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value; }
        }

        #endregion

        #endregion //Interface
    }
    /// <summary>
    /// Represents a unary minus operator in an ultracalc reference.
    /// </summary>
    internal class UltraCalcFunctionUnaryMinus : BuiltInFunctionBase
    {
        /// <summary>
        /// Pops the single operand and negates it after an error check and a numeric conversion.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
			ExcelCalcValue arg = numberStack.Pop();
			// An error operand is passed on as a fresh value holding the same error, before any
			// conversion is tried.
			if (arg.IsError)
				return new ExcelCalcValue(arg.ToErrorValue());

			double	val;
			if (!arg.ToDouble(out val))
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

			// Multiplying by -1 flips the sign; an operand of 5 yields -5, and -2.5 yields 2.5.
			return new ExcelCalcValue(val * -1);
		}

        #region Interface

        #region Name

        /// <summary>
        /// Returns the text of the function.
        /// </summary>
        public override string Name
        {
            // The name is distinct from the binary subtraction operator's "-", so the two
            // operators can be told apart by name.
            get { return "-()"; }
        }

        #endregion //Name

        #region MinArgs
        /// <summary>
        /// Returns the minimum arguments.
        /// </summary>
        public override int MinArgs
        {
            // Exactly one operand, the value to negate.
            get { return 1; }
        }
        #endregion

        #region MaxArgs
        /// <summary>
        /// Returns the maximum arguments.
        /// </summary>
        public override int MaxArgs
        {
            // Matches MinArgs, so the single operand is required.
            get { return 1; }
        }
        #endregion

        #region DoesParameterAllowIntermediateResultArray

        /// <summary>
        /// Allows the operand to be an intermediate array result.
        /// </summary>
        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return true;
        }

        #endregion

        #region GetExpectedParameterClass

        /// <summary>
        /// Index 0 asks for a Value-class token; other indexes use the base class rule.
        /// </summary>
        internal override Documents.Excel.FormulaUtilities.Tokens.TokenClass GetExpectedParameterClass(int index)
        {
            if (index == 0)
            {
                return Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value;
            }

            return base.GetExpectedParameterClass(index);
        }

        #endregion

        #region IsOperator

        /// <summary>
        /// Marks unary minus as an operator.
        /// </summary>
        internal override bool IsOperator
        {
            get { return true; }
        }
        #endregion

        #region ReturnTokenClass

        /// <summary>
        /// Declares the negated result as a Value-class token.
        /// </summary>
        internal override Documents.Excel.FormulaUtilities.Tokens.TokenClass ReturnTokenClass
        {
            get { return Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value; }
        }

        #endregion

        #endregion //Interface
    }
    /// <summary>
    /// Represents an addition operator in an ultracalc reference.
    /// </summary>
    internal class UltraCalcFunctionPlus : UltraCalcBinaryOperatorBase
    {
        /// <summary>
        /// Only non-error operands reach this method, so Add receives the already-checked left and
        /// right values in that order.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcValue left, ExcelCalcValue right)
        {
            return Add(left, right);
        }

        #region Interface

        #region Name

        /// <summary>
        /// Returns the text of the function.
        /// </summary>
        public override string Name
        {
            // The binary form of "+"; the unary form is named "+()".
            get { return "+"; }
        }

        #endregion //Name

        #endregion
    }
    /// <summary>
    /// Represents a subtraction operator in an ultracalc reference.
    /// </summary>
    internal class UltraCalcFunctionMinus : UltraCalcBinaryOperatorBase
    {
        /// <summary>
        /// Operand order matters here: Subtract receives left then right, so 7 and 2 produce the
        /// left minus the right.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcValue left, ExcelCalcValue right)
        {
            return Subtract(left, right);
        }

        #region Interface

        #region Name

        /// <summary>
        /// Returns the text of the function.
        /// </summary>
        public override string Name
        {
            // The binary form of "-"; the unary form is named "-()".
            get { return "-"; }
        }

        #endregion //Name

        #endregion
    }
    /// <summary>
    /// Represents a percent operator in an ultracalc reference.
    /// </summary>
    internal class UltraCalcFunctionPercent : BuiltInFunctionBase
    {
        /// <summary>
        /// Follows the same error, conversion and #VALUE! steps as unary minus, but scales the
        /// number instead of negating it.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue arg = numberStack.Pop();
            // Errors pass through before any conversion is attempted.
            if (arg.IsError)
                return new ExcelCalcValue(arg.ToErrorValue());

            double val;
            if (!arg.ToDouble(out val))
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

            // Divides by 100, so an operand of 25 becomes 0.25 and 150 becomes 1.5.
            return new ExcelCalcValue(val / 100);
        }

        #region Interface

        #region Name

        /// <summary>
        /// Returns the text of the function.
        /// </summary>
        public override string Name
        {
            // Name of the percent operator.
            get { return "%"; }
        }

        #endregion //Name

        #region MinArgs
        /// <summary>
        /// Returns the minimum arguments.
        /// </summary>
        public override int MinArgs
        {
            // Percent takes exactly one operand.
            get { return 1; }
        }
        #endregion

        #region MaxArgs
        /// <summary>
        /// Returns the maximum arguments.
        /// </summary>
        public override int MaxArgs
        {
            // Matches MinArgs.
            get { return 1; }
        }
        #endregion

        #region DoesParameterAllowIntermediateResultArray

        /// <summary>
        /// Allows the operand to be an intermediate array result.
        /// </summary>
        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return true;
        }

        #endregion

        #region GetExpectedParameterClass

        /// <summary>
        /// The single operand at index 0 is a Value-class token.
        /// </summary>
        internal override Documents.Excel.FormulaUtilities.Tokens.TokenClass GetExpectedParameterClass(int index)
        {
            if (index == 0)
            {
                return Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value;
            }

            return base.GetExpectedParameterClass(index);
        }

        #endregion

        #region IsOperator

        /// <summary>
        /// Marks percent as an operator.
        /// </summary>
        internal override bool IsOperator
        {
            get { return true; }
        }
        #endregion

        #region ReturnTokenClass

        /// <summary>
        /// The scaled result is a Value-class token.
        /// </summary>
        internal override Documents.Excel.FormulaUtilities.Tokens.TokenClass ReturnTokenClass
        {
            get { return Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value; }
        }

        #endregion

        #endregion //Interface
    }
    /// <summary>
    /// Represents a multiplication operator in an ultracalc reference.
    /// </summary>
    internal class UltraCalcFunctionMultiply : UltraCalcBinaryOperatorBase
    {
        /// <summary>
        /// Both operands are non-error values here; Multiply does the work.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcValue left, ExcelCalcValue right)
        {
            return Multiply(left, right);
        }

        #region Interface

        #region Name

        /// <summary>
        /// Returns the text of the function.
        /// </summary>
        public override string Name
        {
            // Name of the multiplication operator.
            get { return "*"; }
        }

        #endregion //Name

        #endregion
    }
    /// <summary>
    /// Represents a division operator in an ultracalc reference.
    /// </summary>
    internal class UltraCalcFunctionDivide : UltraCalcBinaryOperatorBase
    {
        /// <summary>
        /// Left is the dividend and right the divisor, following the pop order in the base class.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcValue left, ExcelCalcValue right)
        {
            return Divide(left, right);
        }

        #region Interface

        #region Name

        /// <summary>
        /// Returns the text of the function.
        /// </summary>
        public override string Name
        {
            // Name of the division operator.
            get { return "/"; }
        }

        #endregion //Name

        #endregion
    }
    /// <summary>
    /// Represents a concatenation operator in an ultracalc reference.
    /// </summary>
    internal class UltraCalcFunctionConcat : BuiltInFunctionBase
    {
        /// <summary>
        /// Not derived from UltraCalcBinaryOperatorBase, so it repeats that class's pop order and
        /// error checks inline before turning both operands into text.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // The right operand is on top of the stack and is popped first, so left keeps its
            // place as the first piece of text.
            ExcelCalcValue right = numberStack.Pop();
            ExcelCalcValue left = numberStack.Pop();

            // Left errors win over right errors, as in the arithmetic operators.
            if (left.IsError)
                return new ExcelCalcValue(left.ToErrorValue());

            if (right.IsError)
                return new ExcelCalcValue(right.ToErrorValue());

            // Each operand is converted to text through its own ToString before joining.
            string r = right.ToString();
            string l = left.ToString();

            // Joins left then right, so "ab" and "cd" give "abcd"; reversing the pieces would
            // reverse the text.
            return new ExcelCalcValue(l + r);
        }

        #region Interface

        #region Name

        /// <summary>
        /// Returns the text of the function.
        /// </summary>
        public override string Name
        {
            // Name of the concatenation operator.
            get { return "&"; }
        }

        #endregion //Name

        #region MinArgs
        /// <summary>
        /// Returns the minimum arguments.
        /// </summary>
        public override int MinArgs
        {
            // Concatenation joins exactly two operands.
            get { return 2; }
        }
        #endregion

        #region MaxArgs
        /// <summary>
        /// Returns the maximum arguments.
        /// </summary>
        public override int MaxArgs
        {
            // Matches MinArgs.
            get { return 2; }
        }
        #endregion

        #region DoesParameterAllowIntermediateResultArray

        /// <summary>
        /// Either operand may be an intermediate array result.
        /// </summary>
        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return true;
        }

        #endregion

        #region GetExpectedParameterClass

        /// <summary>
        /// Both operand indexes ask for Value-class tokens; others use the base class rule.
        /// </summary>
        internal override Documents.Excel.FormulaUtilities.Tokens.TokenClass GetExpectedParameterClass(int index)
        {
            if (index == 0 || index == 1)
            {
                return Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value;
            }

            return base.GetExpectedParameterClass(index);
        }

        #endregion

        #region IsOperator

        /// <summary>
        /// Marks concatenation as an operator.
        /// </summary>
        internal override bool IsOperator
        {
            get { return true; }
        }
        #endregion

        #region ReturnTokenClass

        /// <summary>
        /// The joined text is a Value-class token.
        /// </summary>
        internal override Documents.Excel.FormulaUtilities.Tokens.TokenClass ReturnTokenClass
        {
            get { return Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value; }
        }

        #endregion

        #endregion //Interface
    }
    /// <summary>
    /// Represents an equal operator in an ultracalc reference.
    /// </summary>
    internal class UltraCalcFunctionEqual : BuiltInFunctionBase
    {
        /// <summary>
        /// Pops right then left, propagates errors left first, then tests equality; the result is a
        /// boolean value.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue right = numberStack.Pop();
            ExcelCalcValue left = numberStack.Pop();

            // With two error operands, the left error is the one returned.
            if (left.IsError)
                return new ExcelCalcValue(left.ToErrorValue());

            if (right.IsError)
                return new ExcelCalcValue(right.ToErrorValue());

			// Equality is decided entirely by ExcelCalcValue.AreValuesEqual.
			bool result = ExcelCalcValue.AreValuesEqual(left, right);

            return new ExcelCalcValue(result);
        }

        #region Interface

        #region Name

        /// <summary>
        /// Returns the text of the function.
        /// </summary>
        public override string Name
        {
            // Name of the equality operator.
            get { return "="; }
        }

        #endregion //Name

        #region MinArgs
        /// <summary>
        /// Returns the minimum arguments.
        /// </summary>
        public override int MinArgs
        {
            // Equality compares exactly two operands.
            get { return 2; }
        }
        #endregion

        #region MaxArgs
        /// <summary>
        /// Returns the maximum arguments.
        /// </summary>
        public override int MaxArgs
        {
            // Matches MinArgs.
            get { return 2; }
        }
        #endregion

        #region DoesParameterAllowIntermediateResultArray

        /// <summary>
        /// Either operand may be an intermediate array result.
        /// </summary>
        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return true;
        }

        #endregion

        #region GetExpectedParameterClass

        /// <summary>
        /// Both operand indexes ask for Value-class tokens.
        /// </summary>
        internal override Documents.Excel.FormulaUtilities.Tokens.TokenClass GetExpectedParameterClass(int index)
        {
            if (index == 0 || index == 1)
            {
                return Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value;
            }

            return base.GetExpectedParameterClass(index);
        }

        #endregion

        #region IsOperator

        /// <summary>
        /// Marks equality as an operator.
        /// </summary>
        internal override bool IsOperator
        {
            get { return true; }
        }
        #endregion

        #region ReturnTokenClass

        /// <summary>
        /// The boolean result is a Value-class token.
        /// </summary>
        internal override Documents.Excel.FormulaUtilities.Tokens.TokenClass ReturnTokenClass
        {
            get { return Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value; }
        }

        #endregion

        #endregion //Interface
    }
    /// <summary>
    /// Represents a not-equal operator in an ultracalc reference.
    /// </summary>
    internal class UltraCalcFunctionNE : BuiltInFunctionBase
    {
        /// <summary>
        /// Same pop order and error precedence as equality, with the boolean result inverted.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue right = numberStack.Pop();
            ExcelCalcValue left = numberStack.Pop();

            // Errors are returned before any comparison is made, so an error operand never yields
            // true or false.
            if (left.IsError)
                return new ExcelCalcValue(left.ToErrorValue());

            if (right.IsError)
                return new ExcelCalcValue(right.ToErrorValue());

			// Uses the same AreValuesEqual test as "=", so for non-error operands "=" and "<>"
			// always give opposite results.
			bool	result = ExcelCalcValue.AreValuesEqual(left, right);
			return new ExcelCalcValue(!result);
		}

        #region Interface

        #region Name

        /// <summary>
        /// Returns the text of the function.
        /// </summary>
        public override string Name
        {
            // Name of the not-equal operator.
            get { return "<>"; }
        }

        #endregion //Name

        #region MinArgs
        /// <summary>
        /// Returns the minimum arguments.
        /// </summary>
        public override int MinArgs
        {
            // Not-equal compares exactly two operands.
            get { return 2; }
        }
        #endregion

        #region MaxArgs
        /// <summary>
        /// Returns the maximum arguments.
        /// </summary>
        public override int MaxArgs
        {
            // Matches MinArgs.
            get { return 2; }
        }
        #endregion

        #region DoesParameterAllowIntermediateResultArray

        /// <summary>
        /// Either operand may be an intermediate array result.
        /// </summary>
        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return true;
        }

        #endregion

        #region GetExpectedParameterClass

        /// <summary>
        /// Both operand indexes ask for Value-class tokens.
        /// </summary>
        internal override Documents.Excel.FormulaUtilities.Tokens.TokenClass GetExpectedParameterClass(int index)
        {
            if (index == 0 || index == 1)
            {
                return Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value;
            }

            return base.GetExpectedParameterClass(index);
        }

        #endregion

        #region IsOperator

        /// <summary>
        /// Marks not-equal as an operator.
        /// </summary>
        internal override bool IsOperator
        {
            get { return true; }
        }
        #endregion

        #region ReturnTokenClass

        /// <summary>
        /// The boolean result is a Value-class token.
        /// </summary>
        internal override Documents.Excel.FormulaUtilities.Tokens.TokenClass ReturnTokenClass
        {
            get { return Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value; }
        }

        #endregion

        #endregion //Interface
    }
    /// <summary>
    /// Represents a less than operator in an ultracalc reference.
    /// </summary>
    internal class UltraCalcFunctionLT : BuiltInFunctionBase
    {
        /// <summary>
        /// Pops right then left, returns the left error before the right, then orders the operands
        /// with ExcelCalcValue.CompareTo.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue right = numberStack.Pop();
            ExcelCalcValue left = numberStack.Pop();

            // The left error takes precedence when both operands are errors.
            if (left.IsError)
                return new ExcelCalcValue(left.ToErrorValue());

            if (right.IsError)
                return new ExcelCalcValue(right.ToErrorValue());

            // True only when CompareTo returns a negative number, meaning left orders before
            // right; an equal result gives false.
            return new ExcelCalcValue(ExcelCalcValue.CompareTo(left, right) < 0);
        }

        #region Interface

        #region Name

        /// <summary>
        /// Returns the text of the function.
        /// </summary>
        public override string Name
        {
            // Name of the less-than operator.
            get { return "<"; }
        }

        #endregion //Name

        #region MinArgs
        /// <summary>
        /// Returns the minimum arguments.
        /// </summary>
        public override int MinArgs
        {
            // Less-than compares exactly two operands.
            get { return 2; }
        }
        #endregion

        #region MaxArgs
        /// <summary>
        /// Returns the maximum arguments.
        /// </summary>
        public override int MaxArgs
        {
            // Matches MinArgs.
            get { return 2; }
        }
        #endregion

        #region DoesParameterAllowIntermediateResultArray

        /// <summary>
        /// Either operand may be an intermediate array result.
        /// </summary>
        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return true;
        }

        #endregion

        #region GetExpectedParameterClass

        /// <summary>
        /// Both operand indexes ask for Value-class tokens.
        /// </summary>
        internal override Documents.Excel.FormulaUtilities.Tokens.TokenClass GetExpectedParameterClass(int index)
        {
            if (index == 0 || index == 1)
            {
                return Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value;
            }

            return base.GetExpectedParameterClass(index);
        }

        #endregion

        #region IsOperator

        /// <summary>
        /// Marks less-than as an operator.
        /// </summary>
        internal override bool IsOperator
        {
            get { return true; }
        }
        #endregion

        #region ReturnTokenClass

        /// <summary>
        /// The boolean result is a Value-class token.
        /// </summary>
        internal override Documents.Excel.FormulaUtilities.Tokens.TokenClass ReturnTokenClass
        {
            get { return Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value; }
        }

        #endregion

        #endregion //Interface
    }
    /// <summary>
    /// Represents a less than or equal operator in an ultracalc reference.
    /// </summary>
    internal class UltraCalcFunctionLE : BuiltInFunctionBase
    {
        /// <summary>
        /// Same steps as less-than, but the test also accepts equal operands.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue right = numberStack.Pop();
            ExcelCalcValue left = numberStack.Pop();

            // Left errors are returned first, as in the other comparisons.
            if (left.IsError)
                return new ExcelCalcValue(left.ToErrorValue());

            if (right.IsError)
                return new ExcelCalcValue(right.ToErrorValue());

            // A CompareTo result of zero also gives true, so equal operands satisfy "<=" but not
            // "<".
            return new ExcelCalcValue(ExcelCalcValue.CompareTo(left, right) <= 0);
        }

        #region Interface

        #region Name

        /// <summary>
        /// Returns the text of the function.
        /// </summary>
        public override string Name
        {
            // Name of the less-or-equal operator.
            get { return "<="; }
        }

        #endregion //Name

        #region MinArgs
        /// <summary>
        /// Returns the minimum arguments.
        /// </summary>
        public override int MinArgs
        {
            // Less-or-equal compares exactly two operands.
            get { return 2; }
        }
        #endregion

        #region MaxArgs
        /// <summary>
        /// Returns the maximum arguments.
        /// </summary>
        public override int MaxArgs
        {
            // Matches MinArgs.
            get { return 2; }
        }
        #endregion

        #region DoesParameterAllowIntermediateResultArray

        /// <summary>
        /// Either operand may be an intermediate array result.
        /// </summary>
        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return true;
        }

        #endregion

        #region GetExpectedParameterClass

        /// <summary>
        /// Both operand indexes ask for Value-class tokens.
        /// </summary>
        internal override Documents.Excel.FormulaUtilities.Tokens.TokenClass GetExpectedParameterClass(int index)
        {
            if (index == 0 || index == 1)
            {
                return Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value;
            }

            return base.GetExpectedParameterClass(index);
        }

        #endregion

        #region IsOperator

        /// <summary>
        /// Marks less-or-equal as an operator.
        /// </summary>
        internal override bool IsOperator
        {
            get { return true; }
        }
        #endregion

        #region ReturnTokenClass

        /// <summary>
        /// The boolean result is a Value-class token.
        /// </summary>
        internal override Documents.Excel.FormulaUtilities.Tokens.TokenClass ReturnTokenClass
        {
            get { return Documents.Excel.FormulaUtilities.Tokens.TokenClass.Value; }
        }

        #endregion

        #endregion //Interface
    }
}
