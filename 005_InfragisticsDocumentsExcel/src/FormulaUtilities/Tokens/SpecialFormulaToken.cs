/*
 * Abstract base for formula tokens that adds only an IsCellReference flag. The flag is false for
 * any subclass that does not override it.
 */
namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal abstract class SpecialFormulaToken : FormulaToken
    {
        #region Constructors

        public SpecialFormulaToken(TokenClass tokenClass)
            : base(tokenClass)
        {
        }

        #endregion Constructors

        #region Methods

        #region Public methods

        public virtual bool IsCellReference { get { return false; } }
        #endregion Public methods

        #endregion Methods
    }
}
