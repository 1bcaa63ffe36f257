/*
 * Name token that also carries a workbook and worksheet scope, which can refer to an external
 * workbook. The full constructor builds the named reference and then resolves a workbook
 * reference, trying in turn the current workbook, the context's external workbooks by file name,
 * and finally a new unconnected workbook reference. From that workbook reference it takes the
 * worksheet reference, points the name's scope at it, and connects the token if a workbook exists.
 * Equivalence adds a worksheet reference check to the NameToken rules, and printing asks the named
 * reference for its qualified form.
 */
using System;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class NameXToken : NameToken
    {
        /// <summary>
        /// Null after the TokenClass-only constructor until WorksheetReference is set.
        /// IsExternalReference and ScopeReference need it to be non-null.
        /// </summary>
        private WorksheetReference worksheetReference;

        public NameXToken(TokenClass tokenClass, bool validateName = true)
            : base(tokenClass, validateName)
        {
        }

        /// <summary>
        /// The chained constructor first makes an unnamed placeholder, which the next line replaces
        /// with the real name.
        /// </summary>
        public NameXToken(string workbookFileName, string worksheetName, string name, FormulaContext context, NameType type, bool validateName = true)
            : this(TokenClass.Reference, validateName)
        {
            this.NamedReference = new NamedReferenceUnconnected(name, context.Format, type, validateName);

            WorkbookReferenceBase workbookReference = null;

            if (context.Workbook != null)
            {
                // A null file name means the current workbook. For example, "Book2.xlsx" is looked
                // up among the external workbooks instead.
                if (workbookFileName == null)
                {
                    workbookReference = context.Workbook.CurrentWorkbookReference;
                }
                else
                {
                    ExternalWorkbookReference workbookBase;
                    // A missing dictionary and a name that is not found both leave
                    // workbookReference null, which sends control to the fallback below.
                    if (context.Workbook.ExternalWorkbooks != null && context.Workbook.ExternalWorkbooks.TryGetValue(workbookFileName, out workbookBase))
                        workbookReference = workbookBase;
                }
            }

            // Reached when the context has no workbook or the external file is unknown. The flag
            // is true only for NameType.OleObject.
            if (workbookReference == null)
                workbookReference = new WorkbookReferenceUnconnected(workbookFileName, type == NameType.OleObject);

            // The scope must be assigned before connecting, so the connect step sees the name's
            // final scope.
            this.worksheetReference = workbookReference.GetWorksheetReference(worksheetName);
            this.NamedReference.ScopeInternal = this.worksheetReference.NamedReferenceScope;

            if (context.Workbook != null)
                Infragistics.Documents.Excel.Formula.ConnectReferencesVisitor.ConnectNameXToken(context, this);
        }

        public override void Accept(FormulaTokenVisitor visitor)
        {
            visitor.VisitNameXToken(this);
        }

        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitNameXToken(this);
        }

        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitNameXToken(this, argument);
        }

        /// <summary>
        /// Always true, because this token always names a worksheet or workbook along with the
        /// name.
        /// </summary>
        public override bool Is3DReference
        {
            get { return true; }
        }

        public override bool IsEquivalentTo(
            FormulaContext sourceContext,
            FormulaToken comparisonToken,
            FormulaContext comparisonContext
            )
        {
            if (!base.IsEquivalentTo(sourceContext, comparisonToken, comparisonContext))
                return false;

            NameXToken other = (NameXToken)comparisonToken;
            // Runs after NameToken's checks on scope worksheet and name equality, and adds a
            // requirement that the worksheet references are equal.
            return object.Equals(this.worksheetReference, other.worksheetReference);
        }

        public override bool IsExternalReference
        {
            // Delegates to the worksheet reference and throws if none has been set.
            get { return this.worksheetReference.IsExternal; }
        }

        public override object ScopeReference
        {
            get { return this.worksheetReference.NamedReferenceScope; }
        }

        /// <summary>
        /// Reference maps to NameXR, Value to NameXV and Array to NameXA.
        /// </summary>
        public override Token Token
        {
            get
            {
                switch (this.TokenClass)
                {
                    case TokenClass.Reference:
                        return Token.NameXR;

                    case TokenClass.Value:
                        return Token.NameXV;

                    case TokenClass.Array:
                        return Token.NameXA;
                }

                // Any other class falls back to the value-class code.
                return Token.NameXV;
            }
        }

        /// <summary>
        /// Passes true where NameToken passes false, so the named reference prints its qualified
        /// form.
        /// </summary>
        public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
        {
            return this.NamedReference.ToString(getFormulaStringInfo, true);
        }

        public override WorksheetReference WorksheetReference
        {
            get { return this.worksheetReference; }

            set { this.worksheetReference = value; }
        }
    }
}
