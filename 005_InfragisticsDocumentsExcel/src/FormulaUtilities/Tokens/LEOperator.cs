/*
 * Less-than-or-equal operator, shared as one Value-class and one Array-class instance, because the
 * constructor is private. Its text is "<=".
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    /// <summary>
    /// Less-Than-Or-Equal Binary Operator. Represents the <see cref="Token.LE"/> token.
    /// </summary>
    internal class LEOperator : BinaryOperatorToken
    {
        public static readonly LEOperator Instance = new LEOperator( TokenClass.Value );
        public static readonly LEOperator InstanceArrayClass = new LEOperator( TokenClass.Array );

        private LEOperator( TokenClass tokenClass )
            : base( tokenClass )
        {
        }
        
        public override int Precedence
        {
            get
            {
                return 8;
            }
        }

        public override Token Token
        {
            get
            {
                return Token.LE;
            }
        }

        public override TokenClass TokenClass
        {
            // The empty setter ignores assignments, so neither shared instance can be reclassified
            // by code that adjusts token classes.
            set { }
        }

        public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
        {
            return "<=";
        }
    }
}
