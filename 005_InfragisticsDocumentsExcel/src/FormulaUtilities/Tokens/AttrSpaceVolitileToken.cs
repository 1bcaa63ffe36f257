using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    /// <summary>
    /// A token for reporting whitespace that should be treated as Volatile
    /// This token behaves like an AttrSpaceToken, but is marked as Volatile (for the purposes
    /// of dependency trimming).  In practice this is relevant when a formula depends on whitespace
    /// when comparing strings and may not be relevant if you are interpreting the formulas.
    /// </summary>
    internal class AttrSpaceVolitileToken : AttrSpaceToken
    {
        #region Constructors

        public AttrSpaceVolitileToken() 
            : base() { }

        /// <summary>
        /// Copies the count and type from spaceToken, which must not be null. The result is a new
        /// instance and is never placed in the Create cache.
        /// </summary>
        public AttrSpaceVolitileToken(AttrSpaceToken spaceToken) 
            : base(spaceToken.NumberOfWhitespaceChars, spaceToken.WhitespaceType) { }

        #endregion

        #region Public Members
        
        /// <summary>
        /// A distinct attribute type lets this token be told apart from plain whitespace. It still
        /// prints exactly as AttrSpaceToken does.
        /// </summary>
        public override AttrType Type 
        {
            get { return AttrType.SpaceVolatile; }
        }

        #endregion

        #region Protected Members

        /// <summary>
        /// Indicates that this token is volatile which is used by calcing 
        /// (we want to track referenced cells even if they are volatile)
        /// also indicates if it contains volatile functions
        /// </summary>
        public override bool Volatile
        {
            // Always true, whatever the count or type.
            get { return true; }
        }

        #endregion
    }
}
