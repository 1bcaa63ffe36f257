using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    /// <summary>
    /// Located within the token array representing an <see cref="ArrayToken"/>, this token is used to represent a line feed between rows of matrix values.
    /// </summary>
    /// <remarks>
    /// This is not a real token from the Excel documentation.  It is simply used here to 
    /// enable the ability to parse and process array formula tokens.
    /// 
    /// This serves as a marker only during the deserialization of Excel formulas.  As the
    /// tokens are read from the document, this Matrix Row Separator is added to the
    /// end of each array row (but before the beginning of the next row).
    /// 
    /// This marker makes the logic simpler, since when the <see cref="ArrayToken"/> is
    /// encountered, then the parsing must stop and switch over to reading the array 
    /// values.
    /// </remarks>
    internal class MatrixRowSeparatorToken : SpecialFormulaToken
    {
        public MatrixRowSeparatorToken()
            : base( TokenClass.Control )
        {
        }
        
        #region FormulaToken overrides

        /// <summary>
        /// No visitor has a dedicated method for this marker, so it always goes to DefaultVisit.
        /// </summary>
        public override void Accept( FormulaTokenVisitor visitor )
        {
            visitor.DefaultVisit( this );
        }

        public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
        {
            return visitor.DefaultVisit( this );
        }

        public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
        {
            return visitor.DefaultVisit( this, argument );
        }

        public override Token Token
        {
            get
            {
                return unchecked( (Token)( -1 ) );
            }
        }

        public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
        {
            // Written as a semicolon, which separates rows in the text of an array constant.
            return ";";
        }

        #endregion FormulaToken overrides        
    }
}
