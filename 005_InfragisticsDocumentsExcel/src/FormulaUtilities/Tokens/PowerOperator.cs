/*
 * Exponent operator with shared value and array instances. It prints as "^" and reports precedence
 * 4. It keeps OperatorToken's default of false for right-associativity, and ignores TokenClass
 * assignment.
 */
using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class PowerOperator : BinaryOperatorToken
    {
        public static readonly PowerOperator Instance = new PowerOperator(TokenClass.Value);
        public static readonly PowerOperator InstanceArrayClass = new PowerOperator(TokenClass.Array);

        private PowerOperator(TokenClass tokenClass)
            : base(tokenClass)
        {
        }

        /// <summary>
        /// 4 lies between percent's 3 and multiplication's 5.
        /// </summary>
        public override int Precedence
        {
            get { return Precendence4; }
        }

        public override Token Token
        {
            get
            {
                return Token.Power;
            }
        }

        /// <summary>
        /// The setter is ignored, which protects the shared instances.
        /// </summary>
        public override TokenClass TokenClass
        {
            set { }
        }

        public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
        {
            return "^";
        }
    }
}
