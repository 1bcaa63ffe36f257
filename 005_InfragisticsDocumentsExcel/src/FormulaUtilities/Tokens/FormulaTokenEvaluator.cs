/*
 * Evaluates a postfix token list with a stack of TStackItem, leaving what each item is to
 * subclasses. Operand tokens push one item, unary operators and parentheses pop one and push one,
 * and binary operators pop two and push one. Function tokens pop their arguments, plus a name item
 * for add-ins, then push the result. Evaluate clears the stack and runs the base walk, which
 * dispatches each token to the sealed Visit overrides here; the walk succeeds only if exactly one
 * item is left.
 */
namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    using System.Collections.Generic;

    internal abstract class FormulaTokenEvaluator<TStackItem> : FormulaTokenVisitor<bool>
    {
        #region Private/internal members
        #region Fields

        /// <summary>
        /// Holds intermediate results during a walk, with the most recently produced value on top.
        /// </summary>
        protected readonly Stack<TStackItem> _stack;

        #endregion // Fields

        #region Methods

        #region Abstract

        protected abstract TStackItem EvaluateBinaryOperatorToken(BinaryOperatorToken token, TStackItem firstOperand, TStackItem secondOperand);
        protected abstract TStackItem EvaluateFunctionToken(IFunctionToken token, TStackItem functionName, TStackItem[] arguments);
        protected abstract TStackItem EvaluateOperandToken(OperandToken token);
        protected abstract TStackItem EvaluateParenToken(ParenToken token, TStackItem contents);
        protected abstract TStackItem EvaluateUnaryOperatorToken(UnaryOperatorToken token, TStackItem operand);

        #endregion // Abstract

        private bool VisitBinaryOperatorTokenHelper(BinaryOperatorToken token)
        {
            // Fewer than two items means the postfix list is malformed, so the error is recorded
            // and false is returned.
            if (this._stack.Count < 2)
            {
                this.OnError();
                return false;
            }

            // Pop order matters: for A B - the top is B, so it must become the second operand to
            // keep A - B.
            TStackItem secondOperand = this._stack.Pop();
            TStackItem firstOperand = this._stack.Pop();

            TStackItem resultToken = this.EvaluateBinaryOperatorToken(token, firstOperand, secondOperand);
            this._stack.Push(resultToken);
            return true;
        }

        private bool VisitFunctionTokenHelper(IFunctionToken token)
        {
            TStackItem[] arguments = new TStackItem[token.ArgumentCount];
            // Arguments are filled from the end because the last argument is on top; for a
            // three-argument call the stack reads a, b, c from bottom to top and the array ends as
            // [a, b, c].
            for (int i = arguments.Length - 1; i >= 0; i--)
            {
                arguments[i] = this._stack.Pop();
            }
            TStackItem functionName;

            Function function = token.Function;

            if (function == null)
            {
                // All token must be valid.
                this.OnError();
                return false;
            }

            if (function.IsAddIn)
            {
                // An add-in's name was pushed before its arguments, so it is the item left beneath
                // them once they are popped.
                functionName = this._stack.Pop();
            }
            else
            {
                // Built-in functions get their name item from the subclass hook instead of from
                // the stack.
                functionName = this.CreateFunctionNameStackItem(token, function.Name);
            }

            TStackItem resultToken = this.EvaluateFunctionToken(token, functionName, arguments);
            this._stack.Push(resultToken);
            return true;
        }

        /// <summary>
        /// Subclasses that need the name as a stack item override this; the base returns
        /// default(TStackItem), which is null for reference types.
        /// </summary>
        protected virtual TStackItem CreateFunctionNameStackItem(IFunctionToken token, string functionName)
        {
            return default(TStackItem);
        }

        private bool VisitOperandTokenHelper(OperandToken token)
        {
            TStackItem operand = this.EvaluateOperandToken(token);
            this._stack.Push(operand);
            return true;
        }

        private bool VisitParenTokenHelper(ParenToken token)
        {
            if (this._stack.Count < 1)
            {
                this.OnError();
                return false;
            }

            TStackItem resultToken = this.EvaluateParenToken(token, this._stack.Pop());
            this._stack.Push(resultToken);
            return true;
        }

        private bool VisitUnaryOperatorTokenHelper(UnaryOperatorToken token)
        {
            if (this._stack.Count < 1)
            {
                this.OnError();
                return false;
            }

            TStackItem resultToken = this.EvaluateUnaryOperatorToken(token, this._stack.Pop());
            this._stack.Push(resultToken);
            return true;
        }
        #endregion // Methods
        #endregion // Private/internal members

        #region Constructor

        protected FormulaTokenEvaluator()
        {
            this._stack = new Stack<TStackItem>();
        }

        #endregion // Constructor

        #region Internal Evaluate Method Definitions

        public virtual EvaluationResult<TStackItem> Evaluate()
        {
            return this.Evaluate(true);
        }

        /// <summary>
        /// Passing false keeps the visitor's state afterwards, such as the stack after a failed
        /// walk, readable through Stack.
        /// </summary>
        public EvaluationResult<TStackItem> Evaluate(bool shouldResetAfterEvaluation)
        {
            try
            {
                // Ensure the Stack is cleared
                this._stack.Clear();

                ushort? tokenWithErrorIndex;
                if (!this.VisitAllHelper(out tokenWithErrorIndex))
                {
                    // The result carries the index of the failing token as reported by the walk.
                    return new EvaluationResult<TStackItem>(tokenWithErrorIndex);
                }

                // A well-formed formula reduces to exactly one item, so zero or several remaining
                // items mean no value is returned.
                if (this._stack.Count != 1)
                    return new EvaluationResult<TStackItem>(null);

                return new EvaluationResult<TStackItem>(this._stack.Pop());
            }
            finally
            {
                // Because this runs in finally, the stack is cleared even when a subclass Evaluate
                // method throws.
                if (shouldResetAfterEvaluation)
                {
                    this.Reset();
                }
            }
        }
        #endregion // Internal Evaluate Method Definitions

        #region FormulaTokenVisitor<bool> Members

        public override void Reset()
        {
            // Clears the stack before letting the base class reset its own state.
            this._stack.Clear();
            base.Reset();
        }

        public sealed override bool VisitBinaryOperatorToken(BinaryOperatorToken token)
        {
            return this.VisitBinaryOperatorTokenHelper(token);
        }

        /// <summary>
        /// Cell reference, Ref, Ref3D and reference tokens are all treated as plain operands and
        /// pushed as one item.
        /// </summary>
        public sealed override bool VisitCellReferenceToken(CellReferenceToken token)
        {
            return this.VisitOperandTokenHelper(token);
        }

        public sealed override bool VisitFunctionOperator(FunctionOperator token)
        {
            return this.VisitFunctionTokenHelper(token);
        }

        public sealed override bool VisitFunctionToken(IFunctionToken token)
        {
            return this.VisitFunctionTokenHelper(token);
        }

        public sealed override bool VisitFunctionVOperator(FunctionVOperator token)
        {
            return this.VisitFunctionTokenHelper(token);
        }

        public sealed override bool VisitOperandToken(OperandToken token)
        {
            return this.VisitOperandTokenHelper(token);
        }

        public sealed override bool VisitParenToken(ParenToken token)
        {
            return this.VisitParenTokenHelper(token);
        }

        public sealed override bool VisitRef3DToken(Ref3DToken token)
        {
            return this.VisitOperandTokenHelper(token);
        }

        public sealed override bool VisitReferenceToken(ReferenceToken token)
        {
            return this.VisitOperandTokenHelper(token);
        }

        public sealed override bool VisitRefToken(RefToken token)
        {
            return this.VisitOperandTokenHelper(token);
        }

        public sealed override bool VisitUnaryOperatorToken(UnaryOperatorToken token)
        {
            return this.VisitUnaryOperatorTokenHelper(token);
        }
        #endregion // FormulaTokenVisitor<bool> Members

        #region Public

        public Stack<TStackItem> Stack
        {
            get { return this._stack; }
        }
        #endregion // Public
    }
}
