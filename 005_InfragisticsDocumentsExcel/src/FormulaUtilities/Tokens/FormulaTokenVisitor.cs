/*
 * Visits each token of a formula's postfix token list and hands it to a Visit method chosen by the
 * token's type. VisitAll reads Context.Formula.PostfixTokenList and calls Accept on each token,
 * and Accept calls back the matching Visit method. By default each Visit method forwards to a more
 * general one, ending in DefaultVisit; for example AreaErr3DToken goes through Area3D, Area,
 * CellReference, Reference and Operand. A subclass can therefore handle a whole family of tokens
 * by overriding one level. Visits may move the walk position, and after the walk
 * OnVisitAllCompleted runs and Reset clears the context.
 */
namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal abstract class FormulaTokenVisitor
    {
        /// <summary>
        /// Formula whose postfix token list VisitAll walks. Only subclasses can assign it through
        /// Context. It must be set before VisitAll, because the walk reads Context.Formula without
        /// a null check.
        /// </summary>
        private FormulaContext _context;
        /// <summary>
        /// Position of the token being visited. VisitAll resumes at this value plus one, so a visit
        /// that moves it makes the walk skip or repeat tokens.
        /// </summary>
        private ushort _currentTokenIndex;

        protected FormulaTokenVisitor()
        {
        }

        /// <summary>
        /// Final fallback of every Visit chain. It is empty here, so a subclass that overrides
        /// nothing walks every token without effect.
        /// </summary>
        public virtual void DefaultVisit(FormulaToken token)
        {
        }

        /// <summary>
        /// VisitAll calls this at the end, so Context has to be assigned again before the next
        /// walk.
        /// </summary>
        public virtual void Reset()
        {
            this._context = null;
            this._currentTokenIndex = 0;
        }

        protected virtual void OnVisitAllCompleted()
        {
        }

        public virtual void VisitAll()
        {
            // Context must be non-null here, otherwise reading Formula throws a
            // NullReferenceException.
            FormulaToken[] postfixTokenList = this.Context.Formula.PostfixTokenList;
            ushort length = (ushort)postfixTokenList.Length;
            // The next index comes from _currentTokenIndex, not from i. With tokens [A, B, C], if
            // visiting A sets CurrentTokenIndex to 1, the loop continues at C and B is never
            // visited.
            for (ushort i = 0; i < length; i = (ushort)(this._currentTokenIndex + 1))
            {
                this._currentTokenIndex = i;
                // Accept calls back the Visit method for the token's concrete type, which starts
                // that type's forwarding chain.
                postfixTokenList[i].Accept(this);
            }
            // OnVisitAllCompleted runs before Reset, so an override can still read Context and
            // CurrentTokenIndex.
            this.OnVisitAllCompleted();
            this.Reset();
        }

        public virtual void VisitArea3DNToken(Area3DNToken token)
        {
            this.VisitAreaNToken(token);
        }

        public virtual void VisitArea3DToken(Area3DToken token)
        {
            this.VisitAreaToken(token);
        }

        public virtual void VisitAreaErr3DToken(AreaErr3DToken token)
        {
            this.VisitArea3DToken(token);
        }

        /// <summary>
        /// AreaErrToken goes straight to VisitCellReferenceToken and bypasses VisitAreaToken,
        /// whereas AreaErr3DToken passes through VisitArea3DToken and VisitAreaToken.
        /// </summary>
        public virtual void VisitAreaErrToken(AreaErrToken token)
        {
            this.VisitCellReferenceToken(token);
        }

        public virtual void VisitAreaNToken(AreaNToken token)
        {
            this.VisitAreaToken(token);
        }

        public virtual void VisitAreaToken(AreaToken token)
        {
            this.VisitCellReferenceToken(token);
        }

        public virtual void VisitArrayToken(ArrayToken token)
        {
            this.VisitOperandToken(token);
        }

        public virtual void VisitAttrChooseToken(AttrChooseToken token)
        {
            this.DefaultVisit(token);
        }

        public virtual void VisitAttrIfToken(AttrIfToken token)
        {
            this.DefaultVisit(token);
        }

        public virtual void VisitAttrSkipToken(AttrSkipToken token)
        {
            this.DefaultVisit(token);
        }

        public virtual void VisitAttrSpaceToken(AttrSpaceToken token)
        {
            this.DefaultVisit(token);
        }

        public virtual void VisitAttrSumToken(AttrSumToken token)
        {
            this.VisitFunctionToken(token);
        }

        public virtual void VisitAttrVolatileToken(AttrVolatileToken token)
        {
            this.DefaultVisit(token);
        }

        public virtual void VisitBinaryOperatorToken(BinaryOperatorToken token)
        {
            this.DefaultVisit(token);
        }

        public virtual void VisitBoolToken(BoolToken token)
        {
            this.VisitOperandToken(token);
        }

        public virtual void VisitCellReferenceToken(CellReferenceToken token)
        {
            this.VisitReferenceToken(token);
        }

        public virtual void VisitErrToken(ErrToken token)
        {
            this.VisitOperandToken(token);
        }

        public virtual void VisitExpToken(ExpToken token)
        {
            this.DefaultVisit(token);
        }

        public virtual void VisitFunctionOperator(FunctionOperator token)
        {
            this.VisitFunctionToken(token);
        }

        /// <summary>
        /// The function token arrives through an interface, so the fallback hands DefaultVisit the
        /// underlying FormulaToken. AttrSumToken, FunctionOperator and, through it,
        /// FunctionVOperator all end here unless overridden.
        /// </summary>
        public virtual void VisitFunctionToken(IFunctionToken token)
        {
            this.DefaultVisit(token.FormulaToken);
        }

        public virtual void VisitFunctionVOperator(FunctionVOperator token)
        {
            this.VisitFunctionOperator(token);
        }

        public virtual void VisitIntToken(IntToken token)
        {
            this.VisitOperandToken(token);
        }

        public virtual void VisitMemAreaOperator(MemAreaOperator token)
        {
            this.DefaultVisit(token);
        }

        public virtual void VisitMemErrOperator(MemErrOperator token)
        {
            this.DefaultVisit(token);
        }

        public virtual void VisitMemFuncOperator(MemFuncOperator token)
        {
            this.DefaultVisit(token);
        }

        public virtual void VisitMemNoMemOperator(MemNoMemOperator token)
        {
            this.DefaultVisit(token);
        }

        public virtual void VisitMissArgToken(MissArgToken token)
        {
            this.VisitOperandToken(token);
        }

        public virtual void VisitNameToken(NameToken token)
        {
            this.VisitReferenceToken(token);
        }

        public virtual void VisitNameXToken(NameXToken token)
        {
            this.VisitNameToken(token);
        }

        public virtual void VisitNumberToken(NumberToken token)
        {
            this.VisitOperandToken(token);
        }

        public virtual void VisitOperandToken(OperandToken token)
        {
            this.DefaultVisit(token);
        }

        public virtual void VisitParenToken(ParenToken token)
        {
            this.DefaultVisit(token);
        }

        public virtual void VisitReferenceToken(ReferenceToken token)
        {
            this.VisitOperandToken(token);
        }

        public virtual void VisitRef3DNToken(Ref3DNToken token)
        {
            this.VisitRefNToken(token);
        }

        public virtual void VisitRef3DToken(Ref3DToken token)
        {
            this.VisitRefToken(token);
        }

        public virtual void VisitRefErr3DToken(RefErr3dToken token)
        {
            this.VisitRef3DToken(token);
        }

        /// <summary>
        /// Like AreaErrToken, this skips VisitRefToken and joins the chain at
        /// VisitCellReferenceToken.
        /// </summary>
        public virtual void VisitRefErrToken(RefErrToken token)
        {
            this.VisitCellReferenceToken(token);
        }

        public virtual void VisitRefNToken(RefNToken token)
        {
            this.VisitRefToken(token);
        }

        public virtual void VisitRefToken(RefToken token)
        {
            this.VisitCellReferenceToken(token);
        }

        public virtual void VisitStrToken(StrToken token)
        {
            this.VisitOperandToken(token);
        }

        public virtual void VisitStructuredTableReference(StructuredTableReference token)
        {
            this.VisitReferenceToken(token);
        }

        public virtual void VisitTblToken(TblToken token)
        {
            this.DefaultVisit(token);
        }

        public virtual void VisitUnaryOperatorToken(UnaryOperatorToken token)
        {
            this.DefaultVisit(token);
        }

        public FormulaContext Context
        {
            get { return _context; }
            protected set { _context = value; }
        }

        /// <summary>
        /// Lets subclasses read or move the walk position, which the loop in VisitAll uses to
        /// choose the next token.
        /// </summary>
        protected ushort CurrentTokenIndex
        {
            get { return _currentTokenIndex; }
            set { _currentTokenIndex = value; }
        }
    }
}
