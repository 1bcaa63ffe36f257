/*
 * Marks an omitted argument in a formula. Its two shared instances cover the value and array token
 * classes. It evaluates to null and prints as an empty string, so a skipped argument leaves
 * nothing between its separators. The constructor is private and the TokenClass setter is ignored,
 * so the shared instances cannot be changed.
 */
using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class MissArgToken : OperandToken
    {
        /// <summary>
        /// One instance exists for each supported class. Callers choose Instance or
        /// InstanceArrayClass instead of constructing new tokens.
        /// </summary>
        public static readonly MissArgToken Instance = new MissArgToken(TokenClass.Value);
        public static readonly MissArgToken InstanceArrayClass = new MissArgToken(TokenClass.Array);

        private MissArgToken(TokenClass tokenClass)
            : base(tokenClass)
        {
        }

        public override void Accept(FormulaTokenVisitor visitor)
        {
            visitor.VisitMissArgToken(this);
        }

        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitMissArgToken(this);
        }

        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitMissArgToken(this, argument);
        }

        /// <summary>
        /// A missing argument has no value, and callers receive null.
        /// </summary>
        public override object GetCalcValue(FormulaContext context)
        {
            return null;
        }

        public override Token Token
        {
            get
            {
                return Token.MissArg;
            }
        }

        /// <summary>
        /// Any assignment is ignored, so setting the class on a shared instance cannot affect other
        /// formulas that use it.
        /// </summary>
        public override TokenClass TokenClass
        {
            set { }
        }

        public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
        {
            return string.Empty;
        }
    }
}
