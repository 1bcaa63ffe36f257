/*
 * Multiplication operator, kept as two shared instances for the value and array classes. It prints
 * as "*" and reports precedence 5. Because the TokenClass setter is ignored, the shared instances
 * keep the class they were built with.
 */
using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class MulOperator : BinaryOperatorToken
    {
        public static readonly MulOperator Instance = new MulOperator(TokenClass.Value);
        public static readonly MulOperator InstanceArrayClass = new MulOperator(TokenClass.Array);

        private MulOperator(TokenClass tokenClass)
            : base(tokenClass)
        {
        }

        /// <summary>
        /// 5 falls between PowerOperator's 4 and NEOperator's 8.
        /// </summary>
        public override int Precedence
        {
            get { return Precendence5; }
        }

        public override Token Token
        {
            get
            {
                return Token.Mul;
            }
        }

        /// <summary>
        /// The setter does nothing, which keeps the shared instances unchanged.
        /// </summary>
        public override TokenClass TokenClass
        {
            set { }
        }

        public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
        {
            return "*";
        }
    }
}
