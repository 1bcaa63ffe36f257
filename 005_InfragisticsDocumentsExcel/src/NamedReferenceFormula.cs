/*
 * Holds a formula whose value is a reference and which targets a single item, as used for defined
 * names. Besides the plain constructor and the copy constructor, it can be built from another
 * single-target formula. In that case, each postfix token is cloned, and, if the source sits on a
 * worksheet, plain Ref/RefN/Area/AreaN tokens become their 3D forms bound to that worksheet.
 * RefreshInCalcNetwork re-registers the formula with its target reference.
 */
using System;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// A NamedReferenceFormula is a formula with a reference value (from a defined name).
    /// 
    /// -When created from a formula on a worksheet, all single-use reference tokens
    /// (e.g. Ref, RefN, Area, AreaN) are converted to their 3D versions.
    /// </summary>
    internal class NamedReferenceFormula : SingleTargetFormula
    {
        #region Constructor

        internal NamedReferenceFormula(
            byte creationCellReferenceModeEncoded,
            FormulaType type)
            : base(creationCellReferenceModeEncoded, type)
        {
        }
        #endregion // Constructor

        #region Copy Constructor

        internal NamedReferenceFormula(NamedReferenceFormula formula)
            : base(formula, false)
        {
        } 

        #endregion  // Copy Constructor

        #region Formula Constructor

        internal NamedReferenceFormula(SingleTargetFormula formula)
            : base((byte)formula.Workbook.CellReferenceMode, FormulaType.NamedReferenceFormula)
        {
            FormulaContext context = new FormulaContext(formula.Workbook, formula);

            // Tokens of a formula on a worksheet are converted to 3D versions
            To3DTokenConverter converter = null;
            // A null sheet, or a sheet that is not a worksheet, skips conversion, so the cloned
            // tokens are kept unchanged.
            if (formula.Sheet != null && formula.Sheet.Type == SheetType.Worksheet)
                converter = To3DTokenConverter.Initialize(context);

            FormulaToken[] tokens = new FormulaToken[formula.PostfixTokenList.Length];

            for (int i = 0; i < tokens.Length; i++)
            {
                // Cloning first means the new token list does not hold the source formula's token
                // objects, even for tokens that the converter returns unchanged.
                FormulaToken token = formula.PostfixTokenList[i].Accept<FormulaToken>(CloneTokenVisitor.Instance);

                if (converter != null)
                    token = token.Accept<FormulaToken>(converter);

                tokens[i] = token;
            }

            // The converter is a per-thread shared instance set up by Initialize, so Reset is
            // called once after every token has been visited.
            if (converter != null)
                converter.Reset();

            this.PostfixTokenList = tokens;
        }

        #endregion  // Formula Constructor

        #region Clone

        internal override Formula Clone()
        {
            return new NamedReferenceFormula(this);
        }
        #endregion  // Clone

        #region RefreshInCalcNetwork

        internal override void RefreshInCalcNetwork()
        {
            RefBase referenceBase = this.TargetReference;

            // The formula re-registers only while the target's current formula is this instance.
            // If another formula has since been set on the target, or there is no target, nothing
            // happens.
            if (referenceBase != null && referenceBase.Formula == this)
                referenceBase.SetFormula(this, false, true, false);
        }

        #endregion // RefreshInCalcNetwork
    }
}
