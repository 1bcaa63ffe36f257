/*
 * Intersection operator between references, shared as a single Reference-class instance. It is
 * marked as a reference operator and returns precedence 1.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    /// <summary>
    /// Intersection Binary Operator. Represents the <see cref="Token.Isect"/> token.
    /// </summary>
    internal class IsectOperator : BinaryOperatorToken
    {
        public static readonly IsectOperator Instance = new IsectOperator();

        private IsectOperator()
            : base( TokenClass.Reference )
        {
        }
        
        public override bool IsReferenceOperator
        {
            get
            {
                return true;
            }
        }

        public override int Precedence
        {
            get
            {
                return 1;
            }
        }

        public override Token Token
        {
            get
            {
                return Token.Isect;
            }
        }

        public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
        {
            // Intersection is written as one space between the two references, as in A1:B2 C1:C3.
            return " ";
        }
    }
}
