/*
 * Defines the comparison operators > and >= and the exponent operator ^ as built-in two-argument
 * functions for the calc engine. Each Evaluate pops the right operand first and the left second,
 * and returns the left operand's error ahead of the right's. Otherwise it produces a Boolean from
 * ExcelCalcValue.CompareTo or a number from Math.Pow. Both parameters are requested as values and
 * may be intermediate result arrays, and the result is a value.
 */
using System;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
    // >
    internal class UltraCalcFunctionGT : BuiltInFunctionBase
    {
        /// <summary>
        /// Evaluates the function.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            #pragma warning disable CS0219, IDE0059
            // The right operand is on top of the stack, so it is popped first into arg2 and the
            // left operand second into arg1.
            ExcelCalcValue 
                arg2 = numberStack.Pop(),
                arg1 = numberStack.Pop();
            #pragma warning restore CS0219, IDE0059

            // The left operand's error wins when both are errors; for example, #DIV/0! > #N/A
            // yields #DIV/0!.
            if (arg1.IsError)
                return new ExcelCalcValue(arg1.ToErrorValue());

            if (arg2.IsError)
                return new ExcelCalcValue(arg2.ToErrorValue());
            
            // True only when CompareTo reports the left operand as greater; equal values give
            // false here, unlike >=.
            return new ExcelCalcValue(ExcelCalcValue.CompareTo(arg1, arg2) > 0);
        }

        public override string Name
        {
            get { return @">"; }
        }
        public override int MinArgs
        {
            get { return 2; }
        }
        public override int MaxArgs
        {
            get { return 2; }
        }
        /// <summary>
        /// Every parameter position accepts an intermediate result array.
        /// </summary>
        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return true;
        }
        /// <summary>
        /// Both operands are requested as values; any other index falls back to the base class
        /// rule.
        /// </summary>
        internal override TokenClass GetExpectedParameterClass(int index)
        {
            return index == 0 || index == 1
                ? TokenClass.Value
                : base.GetExpectedParameterClass(index);
        }
        internal override TokenClass ReturnTokenClass
        {
            get { return TokenClass.Value; }
        }

        internal override bool IsOperator
        {
            get { return true; }
        }
    }

    // >=
    internal class UltraCalcFunctionGE : BuiltInFunctionBase
    {
        /// <summary>
        /// Evaluates the function.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            #pragma warning disable CS0219, IDE0059
            ExcelCalcValue 
                arg2 = numberStack.Pop(),
                arg1 = numberStack.Pop();
            #pragma warning restore CS0219, IDE0059

            if (arg1.IsError)
                return new ExcelCalcValue(arg1.ToErrorValue());

            if (arg2.IsError)
                return new ExcelCalcValue(arg2.ToErrorValue());
            
            // Uses the same pops and error order as >, but a CompareTo result of zero also yields
            // true.
            return new ExcelCalcValue(ExcelCalcValue.CompareTo(arg1, arg2) >= 0);
        }

        public override string Name
        {
            get { return @">="; }
        }
        public override int MinArgs
        {
            get { return 2; }
        }
        public override int MaxArgs
        {
            get { return 2; }
        }
        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return true;
        }
        internal override TokenClass GetExpectedParameterClass(int index)
        {
            return index == 0 || index == 1
                ? TokenClass.Value
                : base.GetExpectedParameterClass(index);
        }
        internal override bool IsOperator
        {
            get { return true; }
        }
        internal override TokenClass ReturnTokenClass
        {
            get { return TokenClass.Value; }
        }
    }

    // ^
    internal class UltraCalcFunctionExpon : BuiltInFunctionBase
    {
        /// <summary>
        /// Evaluates the function.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            #pragma warning disable CS0219, IDE0059
            // Pops the exponent first, then the base.
            ExcelCalcValue 
                arg2 = numberStack.Pop(),
                arg1 = numberStack.Pop();
            #pragma warning restore CS0219, IDE0059

            #region Error
            if (arg1.IsError)
                return new ExcelCalcValue(arg1.ToErrorValue());

            if (arg2.IsError)
                return new ExcelCalcValue(arg2.ToErrorValue());
            #endregion Error
            
            #region Math.Pow
            double
                dblArg1,
                dblArg2;

            // The exponent is converted before the base. If either conversion fails the result is
            // #VALUE!, even when the other operand converts.
            if (!arg2.ToDouble(out dblArg2) || !arg1.ToDouble(out dblArg1))
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
            
            // For example, 2 ^ 3 gives Math.Pow(2, 3) = 8. A negative base with a fractional
            // exponent, such as -8 ^ (1/3), gives NaN from Math.Pow.
            return new ExcelCalcValue(Math.Pow(dblArg1, dblArg2));
            #endregion Math.Pow
        }

        /// <summary>
        /// Name is the operator symbol itself; the factory reaches these classes through its
        /// operator array, not through its name dictionary.
        /// </summary>
        public override string Name
        {
            get { return @"^"; }
        }
        public override int MinArgs
        {
            get { return 2; }
        }
        public override int MaxArgs
        {
            get { return 2; }
        }
        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return true;
        }
        internal override TokenClass GetExpectedParameterClass(int index)
        {
            return index == 0 || index == 1
                ? TokenClass.Value
                : base.GetExpectedParameterClass(index);
        }
        internal override bool IsOperator
        {
            get { return true; }
        }

        internal override TokenClass ReturnTokenClass
        {
            get { return TokenClass.Value; }
        }
    }
}
