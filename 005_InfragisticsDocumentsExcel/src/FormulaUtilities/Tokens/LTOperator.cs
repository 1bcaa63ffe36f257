/*
 * Less-than operator, shared as one Value-class and one Array-class instance, because the
 * constructor is private. Its text is "<".
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    /// <summary>
    ///  Less-Than Binary Operator. Represents the <see cref="Token.LT"/> token.
    /// </summary>
    internal class LTOperator : BinaryOperatorToken
    {
        public static readonly LTOperator Instance = new LTOperator(TokenClass.Value);
        public static readonly LTOperator InstanceArrayClass = new LTOperator(TokenClass.Array);

        private LTOperator( TokenClass tokenClass )
            : base( tokenClass )
        {
        }
        
        public override int Precedence
        {
            get
            {
                // The same precedence, 8, as the other comparison operators, and higher than the 1
                // of the intersection operator.
                return 8;
            }
        }

        public override Token Token
        {
            get
            {
                return Token.LT;
            }
        }

        public override TokenClass TokenClass
        {
            set { }
        }

        public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
        {
            return "<";
        }
    }
}
