/*
 * Abstract base for operator tokens. It defines the precedence levels 0 to 8 that subclasses
 * report, and a right-associativity flag that defaults to false.
 */
namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal abstract class OperatorToken : FormulaToken
    {
        #region Constants

        /// <summary>
        /// The levels used in these files are range 0, percent 3, power 4, multiplication 5 and
        /// not-equal 8. OpenParenOperator uses int.MaxValue instead.
        /// </summary>
        protected const int Precendence0 = 0;
        protected const int Precendence1 = 1;
        protected const int Precendence2 = 2;
        protected const int Precendence3 = 3;
        protected const int Precendence4 = 4;
        protected const int Precendence5 = 5;
        protected const int Precendence6 = 6;
        protected const int Precendence7 = 7;
        protected const int Precendence8 = 8;
        #endregion Constants

        public OperatorToken(TokenClass tokenClass)
            : base(tokenClass)
        {
        }

        public abstract int Precedence
        {
            get;
        }

        /// <summary>
        /// No operator in these files overrides this, so each one, PowerOperator included, reports
        /// false.
        /// </summary>
        public virtual bool IsRightAssociative
        {
            get { return false; }
        }

    }
}
