/*
 * Reference token for a defined name. It wraps a NamedReferenceBase that starts unconnected and is
 * linked to a workbook's names when the formula context has a workbook. Evaluation returns the
 * named reference's calc reference. Equivalence requires the same worksheet scope and equal named
 * references. Printing is delegated to the named reference. The R, V or A token code follows the
 * token class, and NameXToken extends this class with a worksheet or workbook scope.
 */
using System;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
    internal class NameToken : ReferenceToken
    {
        /// <summary>
        /// Always set by either constructor. It can later be replaced through NamedReference, for
        /// example by NameXToken's constructor.
        /// </summary>
        private NamedReferenceBase namedReference;

        /// <summary>
        /// Builds a placeholder with a null name and the Excel2007 format. The real name is
        /// expected to arrive later through NamedReference.
        /// </summary>
        public NameToken(TokenClass tokenClass, bool validateName = true)
            : base(tokenClass)
        {
            this.namedReference = new NamedReferenceUnconnected(null, WorkbookFormat.Excel2007, NameType.Name, validateName);
        }

        /// <summary>
        /// Token class is always Reference here. The named reference must be assigned before
        /// connecting, because ConnectNameToken receives this token.
        /// </summary>
        public NameToken(string name, FormulaContext context, NameType type, bool validateName = true)
            : base(TokenClass.Reference)
        {
            this.namedReference = new NamedReferenceUnconnected(name, context.Format, type, validateName);

            // Without a workbook in the context, the token stays unconnected.
            if (context.Workbook != null)
                Formula.ConnectReferencesVisitor.ConnectNameToken(context, this);
        }

        public override void Accept(FormulaTokenVisitor visitor)
        {
            visitor.VisitNameToken(this);
        }

        public override TResult Accept<TResult>(FormulaTokenVisitor<TResult> visitor)
        {
            return visitor.VisitNameToken(this);
        }

        public override TResult Accept<TArgument, TResult>(FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument)
        {
            return visitor.VisitNameToken(this, argument);
        }

        /// <summary>
        /// Reads through the property rather than the field, so a named reference assigned through
        /// the setter is the one evaluated.
        /// </summary>
        public override object GetCalcValue(FormulaContext context)
        {
            return this.NamedReference.CalcReference;
        }

        public override bool IsEquivalentTo(
            FormulaContext sourceContext,
            FormulaToken comparisonToken,
            FormulaContext comparisonContext
            )
        {
            if (!base.IsEquivalentTo(sourceContext, comparisonToken, comparisonContext))
                return false;

            // Names with the same text but different worksheet contexts are not equivalent.
            // Reference equality is used here, so two different worksheet objects never match.
            if (sourceContext.Worksheet != comparisonContext.Worksheet) // check scope
                return false;

            NameToken other = (NameToken)comparisonToken;
            // object.Equals treats two null references as equal and returns false if only one is
            // null.
            return object.Equals(this.NamedReference, other.NamedReference); // check the names
        }

        public override Token Token
        {
            get
            {
                switch (this.TokenClass)
                {
                    case TokenClass.Reference:
                        return Token.NameR;

                    case TokenClass.Value:
                        return Token.NameV;

                    case TokenClass.Array:
                        return Token.NameA;
                }

                return Token.NameV;
            }
        }

        /// <summary>
        /// Passes false as the second argument, whereas NameXToken passes true.
        /// </summary>
        public override string ToString(FormulaContext context, GetFormulaStringInfo getFormulaStringInfo)
        {
            return this.namedReference.ToString(getFormulaStringInfo, false);
        }

        /// <summary>
        /// Gets the name for this NameToken.
        /// </summary>
        public string Name
        {
            get { return this.namedReference.Name; }
        }

        /// <summary>
        /// Gets or sets the <see cref="NamedReferenceBase"/> for this NameToken.
        /// </summary>
        public NamedReferenceBase NamedReference
        {
            get { return this.namedReference; }
            set { this.namedReference = value; }
        }

        /// <summary>
        /// Gets the scope reference corresponding to the scope of the name and used to keep track of where the name is defined.
        /// </summary>
        public virtual object ScopeReference
        {
            // No scope by default. NameXToken overrides this to return its worksheet reference's
            // scope.
            get { return null; }
        }
    }
}
