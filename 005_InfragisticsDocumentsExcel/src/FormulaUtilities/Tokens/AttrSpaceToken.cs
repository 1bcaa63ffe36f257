/*
 * Models a whitespace attribute token as a character count plus a WhitespaceType, rendered back to
 * text as spaces or newlines. Create hands out instances from a per-thread cache keyed by
 * WhitespaceId, a struct combining both values, so repeated requests for the same pair on one
 * thread get the same object. IsEquivalentTo compares both fields after the base check, and the
 * Accept overloads dispatch to VisitAttrSpaceToken.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	#region AttrSpaceToken Class

	internal class AttrSpaceToken : AttrTokenBase
    {
		/// <summary>
		/// Thread-static, so each thread has its own cache and needs no locking; such a field
		/// starts null on every thread, which is why Create initializes it lazily rather than
		/// inline.
		/// </summary>
		[ThreadStatic()]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
		private static Dictionary<WhitespaceId, AttrSpaceToken> _cachedWhitespace;

        #region Member Variables

        private byte                numberOfWhitespaceChars;
        private WhitespaceType      whitespaceType;

        #endregion // Member Variables

        #region Constructor

        public AttrSpaceToken()
        {
        }

        /// <summary>
        /// Protected so derived tokens can set both fields at construction; other code goes through
        /// Create or the public constructor.
        /// </summary>
        protected AttrSpaceToken( byte numberOfWhitespaceChars, WhitespaceType whitespaceType ) : this()
        {
            this.numberOfWhitespaceChars = numberOfWhitespaceChars;
            this.whitespaceType = whitespaceType;
        }

        #endregion // Constructor

        #region Static Methods

        /// <summary>
        /// Looks up the (type, count) pair in the current thread's cache and builds a token only on
        /// a miss. The returned object is shared by every later caller asking for the same pair on
        /// that thread, so a change made through its setters is seen by all of them.
        /// </summary>
        public static AttrSpaceToken Create(byte numberOfWhitespaceChars, WhitespaceType whitespaceType)
        {
			if (_cachedWhitespace == null)
			{
				_cachedWhitespace = new Dictionary<WhitespaceId, AttrSpaceToken>();
			}

            WhitespaceId temp = new WhitespaceId(whitespaceType, numberOfWhitespaceChars);
            AttrSpaceToken token;

            if (_cachedWhitespace.TryGetValue(temp, out token) == false)
            {
                token = new AttrSpaceToken(numberOfWhitespaceChars, whitespaceType);
                _cachedWhitespace[temp] = token;
            }

            return token;
        }

        #endregion // Static Methods

        #region Base Overrides

        public override void Accept( FormulaTokenVisitor visitor )
        {
            visitor.VisitAttrSpaceToken(this);
        }

        /// <summary>
        /// Visitor Accept that has a result value.
        /// </summary>
        /// <param name="visitor"></param>
        /// <returns></returns>
        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitAttrSpaceToken(this);
        }

        /// <summary>
        /// Accept the visitor which has a result value and an argument.
        /// </summary>
        /// <param name="visitor"></param>
        /// <param name="argument"></param>
        /// <returns></returns>
        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitAttrSpaceToken(this, argument);
        }

        public override bool IsEquivalentTo(FormulaContext sourceContext, FormulaToken comparisonToken, FormulaContext comparisonContext)
        {
            if (!base.IsEquivalentTo(sourceContext, comparisonToken, comparisonContext))
                return false;

            // Only reached after the base comparison passes; the cast assumes comparisonToken is
            // an AttrSpaceToken.
            AttrSpaceToken comparisonWhitespaceToken = (AttrSpaceToken)comparisonToken;

            return this.numberOfWhitespaceChars == comparisonWhitespaceToken.numberOfWhitespaceChars &&
                   this.whitespaceType == comparisonWhitespaceToken.whitespaceType;
        }

        public override string ToString(FormulaContext context, Infragistics.Documents.Excel.Serialization.GetFormulaStringInfo getFormulaStringInfo)
        {
            // The four listed kinds render as spaces and every other kind as newline characters,
            // repeated NumberOfWhitespaceChars times; for example 3 with SpacesBeforeNextToken
            // gives three spaces, and a count of 0 gives an empty string.
            switch (whitespaceType)
            {
                case WhitespaceType.SpacesBeforeNextToken:
                case WhitespaceType.SpacesBeforeOpeningParens:
                case WhitespaceType.SpacesBeforeClosingParens:
                case WhitespaceType.SpacesFollowEqualitySign:
                    return new string(' ', this.numberOfWhitespaceChars);

                default:
                    return new string('\n', this.numberOfWhitespaceChars);
            }
        }

        public override AttrType Type
        {
			get { return AttrTokenBase.AttrType.Space; }
        }
        #endregion // Base Overrides

        #region Public Properties

        public byte NumberOfWhitespaceChars 
        {
            get { return this.numberOfWhitespaceChars; }
            set { this.numberOfWhitespaceChars = value; }
        }

        public WhitespaceType WhitespaceType
        {
            get { return this.whitespaceType; }
            set { this.whitespaceType = value; }
        }

        #endregion // Public Properties
    }

	#endregion // AttrSpaceToken Class

	#region WhitespaceId Struct
	
	/// <summary>
	/// Cache key for Create; value equality over both fields lets two separately built ids with the
	/// same count and type find the same dictionary entry.
	/// </summary>
	internal struct WhitespaceId
	{
		#region Private Members

		private readonly byte				NumberOfWhitespaceChars;
		private readonly WhitespaceType		WhitespaceType;

		#endregion // Private Members

		#region Constructor
		public WhitespaceId(WhitespaceType whitespaceType, byte numberOfWhitespaceChars)
		{
			this.NumberOfWhitespaceChars = numberOfWhitespaceChars;
			this.WhitespaceType = whitespaceType;
		}

		#endregion // Constructor

		#region Base Overrides

		public override bool Equals(object obj)
		{
			// A null or non-WhitespaceId argument yields no value here and so compares unequal.
			WhitespaceId? WhitespaceId = obj as WhitespaceId?;
			if (!WhitespaceId.HasValue)
				return false;
			
			return	WhitespaceId.Value.NumberOfWhitespaceChars == this.NumberOfWhitespaceChars &&
					WhitespaceId.Value.WhitespaceType == this.WhitespaceType;
		}

		public override int GetHashCode()
		{
			// Puts the count in bits 8 to 15 and the type's byte value in bits 0 to 7; count 3
			// with a type value of 1 gives 0x301, or 769, so pairs whose type value fits in a byte
			// never collide.
			return this.NumberOfWhitespaceChars << 8 | (byte)this.WhitespaceType;
		}

		#endregion // Base Overrides	
	}

	#endregion // WhitespaceId Struct

}
