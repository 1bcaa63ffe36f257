/*
 * Walks the postfix list in order and replaces the current slot in place whenever a visit sets
 * CurrentReplacementToken. It also tracks whether the walk changed anything.
 */
namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{

    /// <summary>
    /// A visitor that will replace the token currently being visited. A new token can be set to CurrentReplacementToken if a token should be replaced.
    /// </summary>
    internal abstract class FormulaTokenModifierVisitor : FormulaTokenVisitor<bool>
    {
        #region Private/internal members
        #region Fields

        private FormulaToken _currentReplacementToken;

        private bool _isFormulaModified;
        #endregion // Fields
        #endregion // Private/internal members

        #region Constructor

        protected FormulaTokenModifierVisitor()
        {
        }
        #endregion // Constructor

        #region FormulaTokenVisitor<bool> Members

        public override void Reset()
        {
            this._currentReplacementToken = null;
            base.Reset();
        }

        protected override bool VisitAllHelper(out ushort? tokenWithErrorIndex)
        {
            // The modified flag describes only this walk, so it starts false each time.
            this._isFormulaModified = false;
            tokenWithErrorIndex = null;

            FormulaToken[] postfixTokenList = this.PostfixTokenList;
            int count = postfixTokenList.Length;

            for (this._currentTokenIndex = 0; this._currentTokenIndex < count; this._currentTokenIndex++)
            {
                // A Visit override returning true marks the formula modified even without
                // supplying a replacement.
                bool shouldMarkFormulaAsModified = postfixTokenList[this._currentTokenIndex].Accept<bool>(this);
                if (shouldMarkFormulaAsModified)
                    this._isFormulaModified = true;

                if (this._currentReplacementToken != null)
                {
                    this._isFormulaModified = true;
                    // The replacement is written straight into the array from PostfixTokenList,
                    // then cleared so it is not applied to the next token as well.
                    postfixTokenList[this._currentTokenIndex] = this._currentReplacementToken;
                    this._currentReplacementToken = null;
                }

                // This check comes after the replacement, so a token that set both a replacement
                // and an error is still replaced before the walk stops at its index.
                if (base.HasError)
                {
                    tokenWithErrorIndex = this._currentTokenIndex;
                    return false;
                }
            }

            return true;
        }
        #endregion // FormulaTokenVisitor<bool> Members

        #region Properties
        #region Public Properties
        public bool IsFormulaModified { get { return this._isFormulaModified; } }
        #endregion

        #region Protected Properties
        protected FormulaToken CurrentReplacementToken
        {
            get { return this._currentReplacementToken; }
            set { this._currentReplacementToken = value; }
        }
        #endregion

        #endregion 
    }
}
