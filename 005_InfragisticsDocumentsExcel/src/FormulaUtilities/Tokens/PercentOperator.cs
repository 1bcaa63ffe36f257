/*
 * Percent operator, a unary operator with value-class and array-class shared instances. It prints
 * as "%" and reports precedence 3. Visitors reach it through VisitUnaryOperatorToken, and it
 * ignores TokenClass assignment.
 */
using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class PercentOperator : UnaryOperatorToken
    {
        /// <summary>
        /// Callers pick the instance that matches the class they need, because the constructor is
        /// private.
        /// </summary>
        public static readonly PercentOperator Instance = new PercentOperator(TokenClass.Value);
        public static readonly PercentOperator InstanceArrayClass = new PercentOperator(TokenClass.Array);

        private PercentOperator(TokenClass tokenClass)
            : base(tokenClass)
        {
        }

        /// <summary>
        /// 3 places it below power's 4 and above range's 0.
        /// </summary>
        public override int Precedence
        {
            get { return Precendence3; }
        }

        public override Token Token
        {
            get
            {
                return Token.Percent;
            }
        }

        /// <summary>
        /// The setter is ignored so the shared instances cannot be changed.
        /// </summary>
        public override TokenClass TokenClass
        {
            set { }
        }

        public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
        {
            return "%";
        }
    }
}
