/*
 * Walks a formula's postfix tokens, dispatching each to a Visit method that returns a TResult, and
 * stops at the first error. VisitAll runs VisitAllHelper and then Reset. The helper calls Accept
 * on each token, and Accept calls back the Visit method for that token's type. Each Visit method
 * forwards by default to a more general one, ending in DefaultVisit. Visits may move the protected
 * _currentTokenIndex to skip tokens, or call OnError to stop the walk. Tokens cannot be replaced,
 * and Visit return values are not collected by the walk.
 */
namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal abstract class FormulaTokenVisitor<TResult>
    {
        /// <summary>
        /// Supplies the formula walked by the default PostfixTokenList. Reset clears it after each
        /// VisitAll.
        /// </summary>
        private FormulaContext _context;        
        /// <summary>
        /// Protected field as well as walk state. After each visit, VisitAllHelper copies it back
        /// into its loop counter, so a visit that changes it moves the walk.
        /// </summary>
        protected ushort _currentTokenIndex;        
        /// <summary>
        /// Set by OnError. VisitAllHelper checks it after each token and stops at the first one
        /// that raised it.
        /// </summary>
        private bool _hasError;        

        protected FormulaTokenVisitor()
        {
        }

        /// <summary>
        /// Returns default(TResult), which is null for reference types and zero or false for value
        /// types. Every unoverridden Visit chain ends here.
        /// </summary>
        public virtual TResult DefaultVisit(FormulaToken token)
        {
            return default( TResult );
        }

        /// <summary>
        /// Called by subclasses from a Visit method. The walk ends after that token, and VisitAll
        /// returns false.
        /// </summary>
        protected void OnError()
        {
            _hasError = true;
        }

        /// <summary>
        /// Clears the context and the error flag. The index is left as is, since VisitAllHelper
        /// assigns it before each token.
        /// </summary>
        public virtual void Reset()
        {
            _context = null;
            _hasError = false;
        }

        /// <summary>
        /// Discards the failing index and keeps only the success flag. Reset afterwards clears the
        /// context and error, so a new context must be assigned before the next call.
        /// </summary>
        public bool VisitAll()
        {
            ushort? notUsed;
            bool returnVal = this.VisitAllHelper( out notUsed );

            this.Reset();

            return returnVal;
        }

        /// <summary>
        /// Reports the failing position as an index, so the out value is null on success and set
        /// only when OnError was called.
        /// </summary>
        protected virtual bool VisitAllHelper( out ushort? tokenWithErrorIndex )
        {
            tokenWithErrorIndex = null;

            FormulaToken[] tokens = this.PostfixTokenList;
            ushort tokenCount = ( ushort )tokens.Length;
            
            for ( ushort i = 0; i < tokenCount; i++ )
            {
                _currentTokenIndex = i;
                tokens[i].Accept( this );

                // i takes the value a visit left in _currentTokenIndex before i++ runs. With 5
                // tokens, a visit at index 1 that sets it to 3 makes index 4 the next token
                // visited, skipping 2 and 3.
                i = _currentTokenIndex;

                if ( _hasError )
                {
                    // The index is read after the visit, so if a visit both moved it and called
                    // OnError, the moved position is reported.
                    tokenWithErrorIndex = _currentTokenIndex;
                    return false;
                }
            }

            return true;
        }

        public virtual TResult VisitArea3DNToken( Area3DNToken token )
        {
            return this.VisitAreaNToken( token );
        }

        public virtual TResult VisitArea3DToken( Area3DToken token )
        {
            return this.VisitAreaToken( token );
        }

        public virtual TResult VisitAreaErr3DToken( AreaErr3DToken token )
        {
            return this.VisitArea3DToken( token );
        }

        public virtual TResult VisitAreaErrToken( AreaErrToken token )
        {
            return this.VisitCellReferenceToken( token );
        }

        public virtual TResult VisitAreaNToken( AreaNToken token )
        {
            return this.VisitAreaToken( token );
        }

        public virtual TResult VisitAreaToken( AreaToken token )
        {
            return this.VisitCellReferenceToken( token );
        }

        public virtual TResult VisitArrayToken( ArrayToken token )
        {
            return this.VisitOperandToken( token );
        }

        public virtual TResult VisitAttrChooseToken( AttrChooseToken token )
        {
            return this.DefaultVisit( token );
        }
      
        public virtual TResult VisitAttrIfToken( AttrIfToken token )
        {
            return this.DefaultVisit( token );
        }

        public virtual TResult VisitAttrSkipToken( AttrSkipToken token )
        {
            return this.DefaultVisit( token );
        }
        
        public virtual TResult VisitAttrSpaceToken( AttrSpaceToken token )
        {
            return this.DefaultVisit( token );
        }

        public virtual TResult VisitAttrSumToken( AttrSumToken token )
        {
            return this.VisitFunctionToken( token );
        }

        public virtual TResult VisitAttrVolatileToken( AttrVolatileToken token )
        {
            return this.DefaultVisit( token );
        }

        public virtual TResult VisitBinaryOperatorToken( BinaryOperatorToken token )
        {
            return this.DefaultVisit( token );
        }

        public virtual TResult VisitBoolToken( BoolToken token )
        {
            return this.VisitOperandToken( token );
        }

        public virtual TResult VisitCellReferenceToken( CellReferenceToken token )
        {
            return this.VisitReferenceToken( token );
        }

        public virtual TResult VisitErrToken( ErrToken token )
        {
            return this.VisitOperandToken( token );
        }

        public virtual TResult VisitExpToken( ExpToken token )
        {
            return this.DefaultVisit( token );
        }

        public virtual TResult VisitFunctionOperator( FunctionOperator token )
        {
            return this.VisitFunctionToken( token );
        }

        /// <summary>
        /// The interface is unwrapped to its FormulaToken, so DefaultVisit receives the token
        /// itself.
        /// </summary>
        public virtual TResult VisitFunctionToken( IFunctionToken token )
        {
            return this.DefaultVisit( token.FormulaToken );
        }

        public virtual TResult VisitFunctionVOperator( FunctionVOperator token )
        {
            return this.VisitFunctionOperator( token );
        }

        public virtual TResult VisitIntToken( IntToken token )
        {
            return this.VisitOperandToken( token );
        }

        public virtual TResult VisitMemAreaOperator( MemAreaOperator token )
        {
            return this.DefaultVisit( token );
        }

        public virtual TResult VisitMemErrOperator( MemErrOperator token )
        {
            return this.DefaultVisit( token );
        }

        public virtual TResult VisitMemFuncOperator( MemFuncOperator token )
        {
            return this.DefaultVisit( token );
        }

        public virtual TResult VisitMemNoMemOperator( MemNoMemOperator token )
        {
            return this.DefaultVisit( token );
        }
        
        public virtual TResult VisitMissArgToken( MissArgToken token )
        {
            return this.VisitOperandToken( token );
        }

        public virtual TResult VisitNameToken( NameToken token )
        {
            return this.VisitReferenceToken( token );
        }

        public virtual TResult VisitNameXToken( NameXToken token )
        {
            return this.VisitNameToken( token );
        }

        public virtual TResult VisitNumberToken( NumberToken token )
        {
            return this.VisitOperandToken( token );
        }

        public virtual TResult VisitOperandToken( OperandToken token )
        {
            return this.DefaultVisit( token );
        }

        public virtual TResult VisitParenToken( ParenToken token )
        {
            return this.DefaultVisit( token );
        }

        public virtual TResult VisitReferenceToken( ReferenceToken token )
        {
            return this.VisitOperandToken( token );
        }

        public virtual TResult VisitRef3DNToken( Ref3DNToken token )
        {
            return this.VisitRefNToken( token );
        }

        public virtual TResult VisitRef3DToken( Ref3DToken token )
        {
            return this.VisitRefToken( token );
        }

        public virtual TResult VisitRefErr3DToken( RefErr3dToken token )
        {
            return this.VisitRef3DToken( token );
        }

        public virtual TResult VisitRefErrToken( RefErrToken token )
        {
            return this.VisitCellReferenceToken( token );
        }

        public virtual TResult VisitRefNToken( RefNToken token )
        {
            return this.VisitRefToken( token );
        }

        public virtual TResult VisitRefToken( RefToken token )
        {
            return this.VisitCellReferenceToken( token );
        }

        public virtual TResult VisitStrToken( StrToken token )
        {
            return this.VisitOperandToken( token );
        }

        public virtual TResult VisitStructuredTableReference( StructuredTableReference token )
        {
            return this.VisitReferenceToken( token );
        }

        public virtual TResult VisitTblToken( TblToken token )
        {
            return this.DefaultVisit( token );
        }

        public virtual TResult VisitUnaryOperatorToken( UnaryOperatorToken token )
        {
            return this.DefaultVisit( token );
        }

        public FormulaContext Context
        {
            get { return _context; }
            protected set { _context = value; }
        }

        /// <summary>
        /// Lets a subclass check, within a visit, whether OnError has already been called in this
        /// walk.
        /// </summary>
        protected bool HasError
        {
            get { return _hasError; }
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
