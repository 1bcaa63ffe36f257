using Infragistics.Documents.Excel.Serialization;


namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	#region CellReferenceToken

	/// <summary>
	/// Base for references that point at cells. It resolves the target sheet and can produce an
	/// equivalent token holding an error reference.
	/// </summary>
	internal abstract class CellReferenceToken : ReferenceToken
    {
        #region Constructor

        public CellReferenceToken(TokenClass tokenClass) : base(tokenClass)
        {
        }
        #endregion // Constructor

        #region Internal Methods

        /// <summary>
        /// Non-3D references always resolve to the context's worksheet. Otherwise the result is
        /// null unless the reference names exactly one local worksheet.
        /// </summary>
        public Worksheet GetWorksheetContainingReference(FormulaContext context)
        {
            if (!this.Is3DReference)
                return context.Worksheet;

            // External and multi-sheet references cannot name one worksheet here, so they return
            // null before any cast.
            if (this.WorksheetReference.IsExternal || this.WorksheetReference.IsMultiSheet)
                return null;

            // Any other reference kind fails this cast and also yields null.
            WorksheetReferenceLocal localRef = this.WorksheetReference as WorksheetReferenceLocal;

            if (localRef == null)
                return null;

            return localRef.Worksheet;
        }

        #endregion // Internal Methods

        #region CellReferenceToken specific Properties

		/// <summary>
		///	If the token is a reference (i.e., it is a row/column or a reference token), references an invalid cell, 
		///	and that invalid cell reference is not deleted (e.g. row/column was removed).
		/// </summary>
		public virtual bool IsReferenceError
		{
			get { return false; }
		}

		/// <summary>
		///	Returns true if the Reference offsets are defined as anchored (true) or relative (false). 
		/// </summary>
		public abstract bool AreRelativeAddressesOffsets
		{
			get;
		}

        /// <summary>
        /// Creates an equivalent reference token with a <see cref="Serialization.ErrorReference"/> in the position of the invalid reference.
        /// </summary>.
        /// <returns>A new <see cref="CellReferenceToken"/> derived class with an <see cref="ErrorReference"/>.</returns>
        public abstract CellReferenceToken CreateEquivalentRefErrorToken();

		#endregion // CellReferenceToken specific Properties
    }

	#endregion // CellReferenceToken
}
