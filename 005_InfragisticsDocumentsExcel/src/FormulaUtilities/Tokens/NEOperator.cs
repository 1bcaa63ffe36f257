/*
 * Not-equal comparison operator, shared as value-class and array-class instances. It prints as
 * "<>" and reports precedence 8, the largest of the numbered operator levels. Assigning TokenClass
 * has no effect.
 */
using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class NEOperator : BinaryOperatorToken
    {
        public static readonly NEOperator Instance = new NEOperator(TokenClass.Value);
        public static readonly NEOperator InstanceArrayClass = new NEOperator(TokenClass.Array);

        private NEOperator(TokenClass tokenClass)
            : base(tokenClass)
        {
        }

        /// <summary>
        /// 8 is the highest of the constants in OperatorToken, above the 5 used by multiplication
        /// and the 4 used by power.
        /// </summary>
        public override int Precedence
        {
            get { return Precendence8; }
        }

        public override Token Token
        {
            get
            {
                return Token.NE;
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
            return "<>";
        }
    }
}
