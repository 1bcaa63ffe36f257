/*
 * Produces a fresh token object for each reference, name, attribute and table token kind, so that
 * a copied formula can change its token list without touching the source's instances. Each Visit
 * override reads the source token's properties and passes them to a new instance of the same type.
 * Any token kind without an override falls through to DefaultVisit and comes back as the very same
 * object. One shared Instance serves every caller, because the overrides keep no data between
 * visits.
 */
namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class CloneTokenVisitor : FormulaTokenVisitor<FormulaToken>
    {
        #region Private/internal members
        #region Fields

        /// <summary>
        /// Single shared visitor that callers reuse instead of allocating one per clone; this works
        /// because no override reads or writes fields of its own.
        /// </summary>
        public static CloneTokenVisitor Instance = new CloneTokenVisitor();

        #endregion // Fields

        #region Methods
        /// <summary>
        /// Token kinds with no override below, such as binary operator tokens, are returned as-is,
        /// so the clone and the source share those objects and any later in-place edit of one shows
        /// up in both formulas.
        /// </summary>
        public override FormulaToken DefaultVisit(FormulaToken token)
        {
            return token;
        }

        #endregion // Methods
        #endregion // Private/internal members

        #region FormulaTokenVisitor<FormulaToken> Members

        /// <summary>
        /// Nothing to clear: each clone method builds its result from the argument alone.
        /// </summary>
        public override void Reset()
        {
            // No stack to reset
        }

        public override FormulaToken VisitArea3DNToken(Area3DNToken token)
        {
            return new Area3DNToken(token.WorksheetReference, token.CellAddressRange, token.TokenClass);
        }

        public override FormulaToken VisitArea3DToken(Area3DToken token)
        {
            return new Area3DToken(token.WorksheetReference, token.CellAddressRange, token.TokenClass);
        }

        public override FormulaToken VisitAreaErr3DToken(AreaErr3DToken token)
        {
            return new AreaErr3DToken(token.WorksheetReference, token.CellAddressRange, token.TokenClass);
        }

        public override FormulaToken VisitAreaNToken(AreaNToken token)
        {
            return new AreaNToken(token.CellAddressRange, token.TokenClass);
        }

        public override FormulaToken VisitAreaToken(AreaToken token)
        {
            return new AreaToken(token.CellAddressRange, token.TokenClass);
        }

        public override FormulaToken VisitAttrChooseToken(AttrChooseToken token)
        {
            // The skip indexes are appended one by one, in source order, to the new token's
            // SkipTokenIndexes rather than assigning the source's collection to it.
            AttrChooseToken returnValue = new AttrChooseToken();
            returnValue.ChooseFunctionIndex = token.ChooseFunctionIndex;

            foreach (ushort index in token.SkipTokenIndexes)
            {
                returnValue.SkipTokenIndexes.Add(index);
            }

            return returnValue;
        }

        public override FormulaToken VisitAttrIfToken(AttrIfToken token)
        {
            // Same as the choose case: the function index is copied and the skip indexes are
            // appended in source order.
            AttrIfToken returnValue = new AttrIfToken();
            returnValue.IfFunctionIndex = token.IfFunctionIndex;

            foreach (ushort index in token.SkipTokenIndexes)
            {
                returnValue.SkipTokenIndexes.Add(index);
            }

            return returnValue;
        }

        public override FormulaToken VisitAttrSkipToken(AttrSkipToken token)
        {
            AttrSkipToken returnValue = new AttrSkipToken();
            // Only the owning selector index carries over; any other state comes from the
            // parameterless constructor.
            returnValue.OwningSelectorFunctionIndex = token.OwningSelectorFunctionIndex;

            return returnValue;
        }

        public override FormulaToken VisitExpToken(ExpToken token)
        {
            return new ExpToken(token.CellAddress);
        }

        public override FormulaToken VisitMemAreaOperator(MemAreaOperator token)
        {
            MemAreaOperator returnValue = new MemAreaOperator(token.TokenClass);
            returnValue.SizeOfRefSubExpression = token.SizeOfRefSubExpression;

            // A new array of the same length is allocated and filled slot by slot, so replacing an
            // entry in the clone's Ranges leaves the source array unchanged; an empty source gives
            // an empty array.
            returnValue.Ranges = new CellAddressRange[token.Ranges.Length];
            for (int i = 0; i < token.Ranges.Length; i++)
            {
                returnValue.Ranges[i] = token.Ranges[i];
            }

            return returnValue;
        }

        public override FormulaToken VisitNameToken(NameToken token)
        {
            // The second constructor argument is true here and in the NameX case, and the named
            // reference is assigned from the source after construction.
            NameToken returnValue = new NameToken(token.TokenClass, true);
            returnValue.NamedReference = token.NamedReference;

            return returnValue;
        }

        public override FormulaToken VisitNameXToken(NameXToken token)
        {
            NameXToken returnValue = new NameXToken(token.TokenClass, true);
            // Both the worksheet reference and the named reference carry over by assignment.
            returnValue.WorksheetReference = token.WorksheetReference;
            returnValue.NamedReference = token.NamedReference;
            return returnValue;
        }

        public override FormulaToken VisitRefErr3DToken(RefErr3dToken token)
        {
            return new RefErr3dToken(token.WorksheetReference, token.CellAddress, token.TokenClass);
        }

        public override FormulaToken VisitRef3DNToken(Ref3DNToken token)
        {
            return new Ref3DNToken(token.WorksheetReference, token.CellAddress, token.TokenClass);
        }

        public override FormulaToken VisitRef3DToken(Ref3DToken token)
        {
            return new Ref3DToken(token.WorksheetReference, token.CellAddress, token.TokenClass);
        }

        public override FormulaToken VisitRefNToken(RefNToken token)
        {
            return new RefNToken(token.CellAddress, token.TokenClass);
        }

        public override FormulaToken VisitRefToken(RefToken token)
        {
            return new RefToken(token.CellAddress, token.TokenClass);
        }

        public override FormulaToken VisitTblToken(TblToken token)
        {
            return new TblToken(token.CellAddress);
        }

        public override FormulaToken VisitStructuredTableReference(StructuredTableReference token)
        {
            // Table references are duplicated through that type's own constructor taking the
            // source token.
            return new StructuredTableReference(token);
        }
        #endregion // FormulaTokenVisitor<FormulaToken> Members
    }
}
