/*
 * The ":" operator that joins two references into a range. It is a single shared instance in the
 * Reference token class, reports precedence 0, the lowest number among the operators, and is the
 * one binary operator here that reports IsReferenceOperator as true.
 */
using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class RangeOperator : BinaryOperatorToken
    {
        /// <summary>
        /// Only the reference class is offered, with no value or array variant.
        /// </summary>
        public static readonly RangeOperator Instance = new RangeOperator();

        private RangeOperator()
            : base(TokenClass.Reference)
        {
        }

        /// <summary>
        /// Overrides BinaryOperatorToken's default of false.
        /// </summary>
        public override bool IsReferenceOperator
        {
            get { return true; }
        }

        public override int Precedence
        {
            get { return Precendence0; }
        }

        public override Token Token
        {
            get { return Token.Range; }
        }

        public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
        {
            return ":";
        }
    }
}
