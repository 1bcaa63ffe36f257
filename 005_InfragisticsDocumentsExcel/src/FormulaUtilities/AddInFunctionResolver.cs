/*
 * Rewrites add-in function calls in a parsed formula so they use the matching known function and
 * the workbook's add-in named references. Every override except the function one returns its token
 * unchanged, so only function tokens are altered. One resolver per thread is reused, and
 * Initialize must be called before evaluating because the function override reads the workbook
 * from the context it sets.
 */
using System;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel.FormulaUtilities
{
    internal class AddInFunctionResolver : FormulaTokenEvaluator<FormulaToken>
    {
        /// <summary>
        /// Per-thread storage keeps concurrent threads from sharing the Context set by Initialize.
        /// </summary>
        [ThreadStatic]
        private static AddInFunctionResolver _instance;

        private AddInFunctionResolver()
        {
        }

        protected override FormulaToken EvaluateBinaryOperatorToken(BinaryOperatorToken token, FormulaToken firstOperand, FormulaToken secondOperand)
        {
            return token;
        }

        protected override FormulaToken EvaluateFunctionToken(IFunctionToken token, FormulaToken functionName, FormulaToken[] arguments)
        {
            if (token.Function == Function.AddInFunction)
            {
                NameToken nameToken = functionName as NameToken;
                if (nameToken != null && nameToken.Name != null)
                {
                    // Replaces the generic add-in marker with the function found by that name, if
                    // there is one.
                    token.Function = Function.GetFunction(nameToken.Name) ?? token.Function;
                    NamedReferenceBase namedReferenceBase = nameToken.NamedReference;
                    // Only general names are re-pointed, looked up by the same name and scope in
                    // the add-in functions workbook reference.
                    if (namedReferenceBase.Type == NameType.General)
                    {
                        nameToken.NamedReference = this.Context.Workbook.AddInFunctionsWorkbookReference.GetNamedReference(namedReferenceBase.Name, namedReferenceBase.Scope, true);
                    }
                }
            }
            // The function token's formula token is returned whether or not it was changed.
            return token.FormulaToken;
        }

        protected override FormulaToken EvaluateOperandToken(OperandToken token)
        {
            return token;
        }

        protected override FormulaToken EvaluateParenToken(ParenToken token, FormulaToken contents)
        {
            return token;
        }

        protected override FormulaToken EvaluateUnaryOperatorToken(UnaryOperatorToken token, FormulaToken operand)
        {
            return token;
        }

        public static AddInFunctionResolver Initialize(FormulaContext context)
        {
            if (_instance == null)
            {
                _instance = new AddInFunctionResolver();
            }
            // Context is overwritten on each call, replacing any earlier context on this thread.
            _instance.Context = context;
            return _instance;
        }

    }
}
