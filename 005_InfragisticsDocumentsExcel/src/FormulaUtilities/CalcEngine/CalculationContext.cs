using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
    /// <summary>
    /// This is an internal class that contains context information about the formula which owns a reference
    /// </summary>
    internal struct CalculationContext
    {
        #region Variables

        /// <summary>
        /// This is context used for treating ranges as arrays for value parameters
        /// </summary>

        public TokenClass ExpectedTokenClass;

        /// <summary>
        /// These properties are used for whennever an Excel reference is considered
        /// a dynamic reference
        /// </summary>
        public ExcelCalcNumberStack NumberStack;
        /// <summary>
        /// Starts false. The default struct also has a null NumberStack, so it has no formula
        /// owner.
        /// </summary>
        public bool WillUseValueInCalculations;

        #endregion // Variables

        #region Constructor
        /// <summary>
        /// Creates a context having the specified parameters
        /// </summary>
        /// <param name="numberStack">The number stack which knows the formula owner</param>
        /// <param name="expectedParameterClass">The token class expected for the current parameter</param>
        public CalculationContext(ExcelCalcNumberStack numberStack, TokenClass expectedParameterClass)
        {
            this.ExpectedTokenClass = expectedParameterClass;
            this.NumberStack = numberStack;
            this.WillUseValueInCalculations = false;
        }
        #endregion //Constructor

        #region Methods
        /// <summary>
        /// This method returns the formula owner if there is one.
        /// This information is used for dynamic references
        /// </summary>
        public static IExcelCalcReference GetFormulaOwner(ref CalculationContext calculationContext)
        {
            // With no number stack there is no owner, and dynamic reference tracking is skipped.
            if (calculationContext.NumberStack == null)
                return null;

            return calculationContext.NumberStack.FormulaOwner;
        }
        #endregion // Methods
    }
}
