using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    /// <summary>
    /// Represents the function tokens <see cref="Token.FuncVarA"/>, <see cref="Token.FuncVarR"/>, or <see cref="Token.FuncVarV"/>, as appropriate.
    /// </summary>
    internal class FunctionVOperator : FunctionOperator
    {
        #region FormulaTokenSizes

        /// <summary>
        /// 4 bytes: 1 byte for the token, 1 for the argument count and 2 for the function index.
        /// </summary>
        public const byte Size = 4; // 1 + 1 + 2

        #endregion FormulaTokenSizes
                
        /// <summary>
        /// Not to be used by client code; only deserialization
        /// </summary>
        public FunctionVOperator( TokenClass tokenClass )
            : base( tokenClass )
        {
        }
        
        /// <param name="function">The Function instance that represents the method the Function token will represent for function calculations</param>
        /// <param name="argumentCount">The number of arguments being passed to the Formula instance</param>
        public FunctionVOperator( Function function, byte argumentCount )
            : base( function, argumentCount )
        {
        }
                        
        #region FormulaToken overrides

        public override void Accept( FormulaTokenVisitor visitor )
        {
            visitor.VisitFunctionVOperator( this );
        }

        public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
        {
            return visitor.VisitFunctionVOperator( this );
        }

        public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
        {
            return visitor.VisitFunctionVOperator( this, argument );
        }

        public override Token Token
        {
            get
            {
                switch ( this.TokenClass )
                {
                    case TokenClass.Reference:
                        return Token.FuncVarR;
                    case TokenClass.Value:
                        return Token.FuncVarV;
                    case TokenClass.Array:
                        return Token.FuncVarA;
                    default:
                        // Any token class other than Reference or Array maps to the value form.
                        return Token.FuncVarV;
                }
            }
        }

        #endregion FormulaToken overrides
    }    
}
