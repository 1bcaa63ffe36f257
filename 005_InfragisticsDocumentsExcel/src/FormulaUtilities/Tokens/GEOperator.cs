/*
 * Greater-than-or-equal operator, with exactly two shared instances because the constructor is
 * private: one for Value class and one for Array class. Its text is ">=".
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    /// <summary>
    /// Greater-Than-Or-Equal Binary Operator. Represents the <see cref="Token.GE"/> token.
    /// </summary>
    internal class GEOperator : BinaryOperatorToken
    {
        public static readonly GEOperator Instance = new GEOperator( TokenClass.Value );
        public static readonly GEOperator InstanceArrayClass = new GEOperator( TokenClass.Array );

        private GEOperator( TokenClass tokenClass )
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
                return Token.GE;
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
            return ">=";
        }
    }
}
