/*
 * Function call token that stores the Function it calls and the number of arguments it takes. Its
 * token code is chosen from its token class, and visitors reach it through VisitFunctionOperator.
 * Two such tokens are equivalent only when they name the same Function with the same argument
 * count.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    /// <summary>
    /// Represents the function tokens <see cref="Token.FuncA"/>, <see cref="Token.FuncV"/>, or <see cref="Token.FuncR"/>, as appropriate.
    /// </summary>
    internal class FunctionOperator : OperatorToken, IFunctionToken
    {
        /// <summary>
        /// Stored as a byte, so counts run from 0 to 255. The Function-only constructor fills it
        /// with function.MinParams.
        /// </summary>
        private byte argumentCount;
        private Function function;


        /// <summary>
        /// Not to be used by client code; only deserialization
        /// </summary>
        public FunctionOperator( TokenClass tokenClass )
            : base( tokenClass )
        {
        }

        /// <summary>Initializes a new instance of a FunctionOperator </summary>
        /// <param name="function">The Function instance that represents the method the Function token will represent for function calculations</param>
        public FunctionOperator( Function function )
            : this( function, function.MinParams )
        {
        }
        
        /// <summary>
        /// The token class comes from the function's return class. The public Function-only
        /// constructor chains here, passing MinParams as the count.
        /// </summary>
        protected FunctionOperator( Function function, byte argumentCount )
            : this( function.ReturnClass )
        {
            this.function = function;
            this.argumentCount = argumentCount;
        }

        /// <summary>
        /// Returns the token itself, so a visitor's VisitFunctionToken fallback can pass it on to
        /// DefaultVisit.
        /// </summary>
        FormulaToken IFunctionToken.FormulaToken
        {
            get { return this; }
        }

        #region FormulaToken overrides

        public override void Accept( FormulaTokenVisitor visitor )
        {
            visitor.VisitFunctionOperator( this );
        }

        public override TResult Accept<TResult>( FormulaTokenVisitor<TResult> visitor )
        {
            return visitor.VisitFunctionOperator( this );
        }

        public override TResult Accept<TArgument, TResult>( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument )
        {
            return visitor.VisitFunctionOperator( this, argument );
        }

        public override bool IsEquivalentTo( FormulaContext sourceContext, FormulaToken comparisonToken, FormulaContext comparisonContext )
        {
            if ( !base.IsEquivalentTo( sourceContext, comparisonToken, comparisonContext ) )
            {
                return false;
            }

            // Reached only after base.IsEquivalentTo accepted the comparison token. The two tokens
            // must then share the same Function, compared with ==, and the same ArgumentCount.
            FunctionOperator funcOp = (FunctionOperator)comparisonToken;
            
            // These should cover the identity cases (function, argumentcount)
            return this.function == funcOp.function
                && this.argumentCount == funcOp.argumentCount;
        }

        public override int Precedence
        {
            get
            {
                // The largest int, above every value the operators here return: 1 for intersection
                // and 8 for the comparisons.
                return int.MaxValue;
            }
        }

        public override Token Token
        {
            get
            {
                // Reference, Value and Array classes map to FuncR, FuncV and FuncA; any other
                // class falls back to FuncV.
                switch ( this.TokenClass )
                {
                    case TokenClass.Reference:
                        return Token.FuncR;
                    case TokenClass.Value:
                        return Token.FuncV;
                    case TokenClass.Array:
                        return Token.FuncA;
                    default:
                        return Token.FuncV;
                }
            }
        }

        public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
        {
            // Only the function's name is returned, with no parentheses or arguments.
            return this.function.Name;
        }

        #endregion FormulaToken overrides

        // Data access
        public byte ArgumentCount
        {
            get { return argumentCount; }
            set { argumentCount = value; }
        }

        public Function Function
        {
            get { return function; }
            set { function = value; }
        }
    }
}
