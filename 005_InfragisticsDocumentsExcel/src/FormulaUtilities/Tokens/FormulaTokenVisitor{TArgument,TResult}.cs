/*
 * Walks a formula's postfix tokens with a caller-supplied argument, and can replace tokens and
 * stop at the first error. VisitAll(argument) runs VisitAllHelper and then Reset. The helper sends
 * each token through VisitToken, which dispatches with Accept to the matching Visit method. Each
 * Visit method forwards by default to a more general one, ending in DefaultVisit. Visits share
 * state with the walk through the current index, which they may move, and through OnError, which
 * ends the walk. The results returned by the Visit methods are not collected by the walk.
 */
namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal abstract class FormulaTokenVisitor<TArgument, TResult>
    {
        /// <summary>
        /// Supplies the formula walked by the default PostfixTokenList. Subclasses assign it
        /// through Context, and Reset clears it after each VisitAll.
        /// </summary>
        private FormulaContext _context;
        /// <summary>
        /// Index of the token being visited. VisitAllHelper sets it to 0 before the walk and reads
        /// it again after each visit. A visit that moves it therefore changes both where a
        /// replacement is stored and where the walk continues.
        /// </summary>
        private ushort _currentTokenIndex;
        /// <summary>
        /// Set by OnError during a visit. VisitAllHelper checks it after each token and stops at
        /// the first token that raised it.
        /// </summary>
        private bool _hasError;

        protected FormulaTokenVisitor()
        {
        }

        /// <summary>
        /// Returns default(TResult), which is null for reference types and zero or false for value
        /// types. Every unoverridden Visit chain ends here.
        /// </summary>
        public virtual TResult DefaultVisit( FormulaToken token, TArgument argument )
        {
            return default( TResult );
        }

        /// <summary>
        /// Subclasses call this from a Visit method to end the walk. The token at the current index
        /// is then reported as failing, and VisitAll returns false.
        /// </summary>
        protected void OnError()
        {
            _hasError = true;
        }

        /// <summary>
        /// Clears the context and the error flag but not the index, which VisitAllHelper resets
        /// itself at the start of the next walk.
        /// </summary>
        public virtual void Reset()
        {
            _context = null;
            _hasError = false;
        }

        /// <summary>
        /// Runs one walk and then Reset, so neither the error flag nor the context carries into the
        /// next walk. The failing token found by the helper is dropped here, and only true or false
        /// reaches the caller.
        /// </summary>
        public bool VisitAll( TArgument argument )
        {
            FormulaToken tokenWithError;
            bool returnVal = this.VisitAllHelper( argument, out tokenWithError );
            
            this.Reset();

            return returnVal;
        }

        /// <summary>
        /// Returns true when every token was visited without OnError. Otherwise it returns false,
        /// with tokenWithError set to the token at the current index. A subclass must gather
        /// results in its own state or through the argument, since Visit return values are
        /// discarded.
        /// </summary>
        protected virtual bool VisitAllHelper( TArgument argument, out FormulaToken tokenWithError )
        {
            tokenWithError = null;

            FormulaToken[] tokens = this.PostfixTokenList;
            int tokenCount = tokens.Length;
            _currentTokenIndex = 0;

            while ( _currentTokenIndex < tokenCount )
            {
                FormulaToken replacementToken;
                // VisitToken may supply a replacement through its out parameter; the default
                // VisitToken never does.
                this.VisitToken( tokens[ _currentTokenIndex ], argument, out replacementToken );

                if ( replacementToken != null )
                {
                    // The replacement is written into the array returned by PostfixTokenList, so
                    // that list changes in place. It is written before the error check, so a visit
                    // that both replaced its token and called OnError reports the replacement.
                    tokens[ _currentTokenIndex ] = replacementToken;
                }

                if ( _hasError )
                {
                    tokenWithError = tokens[ _currentTokenIndex ];
                    return false;
                }
                // The increment comes after the visit. For example, with 4 tokens, a visit at
                // index 0 that sets CurrentTokenIndex to 2 makes the walk resume at index 3.
                _currentTokenIndex++;
            }

            return true;
        }

        public virtual TResult VisitArea3DNToken( Area3DNToken token, TArgument argument )
        {
            return this.VisitAreaNToken( token, argument );
        }

        public virtual TResult VisitArea3DToken( Area3DToken token, TArgument argument )
        {
            return this.VisitAreaToken( token, argument );
        }

        public virtual TResult VisitAreaErr3DToken( AreaErr3DToken token, TArgument argument )
        {
            return this.VisitArea3DToken( token, argument );
        }

        public virtual TResult VisitAreaErrToken( AreaErrToken token, TArgument argument )
        {
            return this.VisitCellReferenceToken( token, argument );
        }

        public virtual TResult VisitAreaNToken( AreaNToken token, TArgument argument )
        {
            return this.VisitAreaToken( token, argument );
        }

        public virtual TResult VisitAreaToken( AreaToken token, TArgument argument )
        {
            return this.VisitCellReferenceToken( token, argument );
        }

        public virtual TResult VisitArrayToken( ArrayToken token, TArgument argument )
        {
            return this.VisitOperandToken( token, argument );
        }

        public virtual TResult VisitAttrChooseToken( AttrChooseToken token, TArgument argument )
        {
            return this.DefaultVisit( token, argument );
        }

        public virtual TResult VisitAttrIfToken( AttrIfToken token, TArgument argument )
        {
            return this.DefaultVisit( token, argument );
        }

        public virtual TResult VisitAttrSkipToken( AttrSkipToken token, TArgument argument )
        {
            return this.DefaultVisit( token, argument );
        }

        public virtual TResult VisitAttrSpaceToken( AttrSpaceToken token, TArgument argument )
        {
            return this.DefaultVisit( token, argument );
        }

        public virtual TResult VisitAttrSumToken( AttrSumToken token, TArgument argument )
        {
            return this.VisitFunctionToken( token, argument );
        }
        public virtual TResult VisitAttrVolatileToken( AttrVolatileToken token, TArgument argument )
        {
            return this.DefaultVisit( token, argument );
        }
        public virtual TResult VisitBinaryOperatorToken( BinaryOperatorToken token, TArgument argument )
        {
            return this.DefaultVisit( token, argument );
        }
        public virtual TResult VisitBoolToken( BoolToken token, TArgument argument )
        {
            return this.VisitOperandToken( token, argument );
        }
        public virtual TResult VisitCellReferenceToken( CellReferenceToken token, TArgument argument )
        {
            return this.VisitReferenceToken( token, argument );
        }

        public virtual TResult VisitErrToken( ErrToken token, TArgument argument )
        {
            return this.VisitOperandToken( token, argument );
        }

        public virtual TResult VisitExpToken( ExpToken token, TArgument argument )
        {
            return this.DefaultVisit( token, argument );
        }

        public virtual TResult VisitFunctionOperator( FunctionOperator token, TArgument argument )
        {
            return this.VisitFunctionToken( token, argument );
        }

        /// <summary>
        /// The interface is unwrapped to its FormulaToken, so DefaultVisit receives the token
        /// itself.
        /// </summary>
        public virtual TResult VisitFunctionToken( IFunctionToken token, TArgument argument )
        {
            return this.DefaultVisit( token.FormulaToken, argument );
        }

        public virtual TResult VisitFunctionVOperator( FunctionVOperator token, TArgument argument )
        {
            return this.VisitFunctionOperator( token, argument );
        }

        public virtual TResult VisitIntToken( IntToken token, TArgument argument )
        {
            return this.VisitOperandToken( token, argument );
        }

        public virtual TResult VisitMemAreaOperator( MemAreaOperator token, TArgument argument )
        {
            return this.DefaultVisit( token, argument );
        }

        public virtual TResult VisitMemErrOperator( MemErrOperator token, TArgument argument )
        {
            return this.DefaultVisit( token, argument );
        }

        public virtual TResult VisitMemFuncOperator( MemFuncOperator token, TArgument argument )
        {
            return this.DefaultVisit( token, argument );
        }

        public virtual TResult VisitMemNoMemOperator( MemNoMemOperator token, TArgument argument )
        {
            return this.DefaultVisit( token, argument );
        }
        
        public virtual TResult VisitMissArgToken( MissArgToken token, TArgument argument )
        {
            return this.VisitOperandToken( token, argument );
        }

        public virtual TResult VisitNameToken( NameToken token, TArgument argument )
        {
            return this.VisitReferenceToken( token, argument );
        }

        public virtual TResult VisitNameXToken( NameXToken token, TArgument argument )
        {
            return this.VisitNameToken( token, argument );
        }

        public virtual TResult VisitNumberToken( NumberToken token, TArgument argument )
        {
            return this.VisitOperandToken( token, argument );
        }

        public virtual TResult VisitOperandToken( OperandToken token, TArgument argument )
        {
            return this.DefaultVisit( token, argument );
        }

        public virtual TResult VisitParenToken( ParenToken token, TArgument argument )
        {
            return this.DefaultVisit( token, argument );
        }

        public virtual TResult VisitReferenceToken( ReferenceToken token, TArgument argument )
        {
            return this.VisitOperandToken( token, argument );
        }

        public virtual TResult VisitRef3DNToken( Ref3DNToken token, TArgument argument )
        {
            return this.VisitRefNToken( token, argument );
        }

        public virtual TResult VisitRef3DToken( Ref3DToken token, TArgument argument )
        {
            return this.VisitRefToken( token, argument );
        }

        public virtual TResult VisitRefErr3DToken( RefErr3dToken token, TArgument argument )
        {
            return this.VisitRef3DToken( token, argument );
        }

        public virtual TResult VisitRefErrToken( RefErrToken token, TArgument argument )
        {
            return this.VisitCellReferenceToken( token, argument );
        }

        public virtual TResult VisitRefNToken( RefNToken token, TArgument argument )
        {
            return this.VisitRefToken( token, argument );
        }

        public virtual TResult VisitRefToken( RefToken token, TArgument argument )
        {
            return this.VisitCellReferenceToken( token, argument );
        }

        public virtual TResult VisitStrToken( StrToken token, TArgument argument )
        {
            return this.VisitOperandToken( token, argument );
        }

        public virtual TResult VisitStructuredTableReference( StructuredTableReference token, TArgument argument )
        {
            return this.VisitReferenceToken( token, argument );
        }

        public virtual TResult VisitTblToken( TblToken token, TArgument argument )
        {
            return this.DefaultVisit( token, argument );
        }

        /// <summary>
        /// Sits between the walk and dispatch. An override can return a replacement token for the
        /// current slot while still dispatching through Accept and passing back its result.
        /// </summary>
        protected virtual TResult VisitToken( FormulaToken token, TArgument argument, out FormulaToken replacementToken )
        {
            replacementToken = null;

            return token.Accept( this, argument );
        }

        public virtual TResult VisitUnaryOperatorToken( UnaryOperatorToken token, TArgument argument )
        {
            return this.DefaultVisit( token, argument );
        }

        public FormulaContext Context
        {
            get { return _context; }
            protected set { _context = value; }
        } 

        protected ushort CurrentTokenIndex
        {
            get { return _currentTokenIndex; }
            set { _currentTokenIndex = value; }
        }

        /// <summary>
        /// Virtual so a subclass can walk a different token array. The default reads the formula of
        /// Context and so needs Context set.
        /// </summary>
        protected virtual FormulaToken[] PostfixTokenList
        {
            get
            {                
                return _context.Formula.PostfixTokenList;
            }
        }
    }
}
