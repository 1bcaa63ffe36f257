/*
 * Makes a workbook's defined name a node of the calculation engine. The name's formula holds its
 * value, which is evaluated on first read and cached in the formula's CalculatedValue; SetValue
 * writes to the same place. Equality and hashing rest on the NamedReference object alone. When a
 * value is expected and the name's formula gives a reference, the name resolves as that reference
 * would.
 */
using System;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	/// <summary>
	/// The calculation reference of a defined name of a workbook. Its value is the result of the
	/// name's formula, which may itself be a reference.
	/// </summary>
	internal sealed class NamedCalcReference : NamedCalcReferenceBase
	{
		private readonly NamedReference _namedReference;

		public NamedCalcReference(NamedReference namedReference)
		{
			this._namedReference = namedReference;
		}

		public override bool CanOwnFormula
		{
			get { return true; }
		}

		public override bool ContainsReference(IExcelCalcReference inReference)
		{
			return this.Equals(inReference);
		}

		public override object Context
		{
			get { return this._namedReference; }
		}

		public override string ElementName
		{
			get { return this._namedReference.Name; }
		}

		protected override bool EqualsReferenceHelper(IExcelCalcReference resolvedReference)
		{
			NamedCalcReference other = resolvedReference as NamedCalcReference;
			return other != null && other._namedReference == this._namedReference;
		}

		public override SingleTargetFormula Formula
		{
			// The as cast yields null when the name's formula is not a SingleTargetFormula;
			// ValueInternal then returns the name error.
			get { return this._namedReference.FormulaInternal as SingleTargetFormula; }
		}

		// The cells of the name's formula come before the name in the calc network, as a cell's do.
		public override IExcelCalcReferenceCollectionEx Predecessors
		{
			// When there is no formula, the cast gives null and the base predecessors are used.
			get { return (IExcelCalcReferenceCollectionEx)this.Formula ?? base.Predecessors; }
		}

		// A name that stands for a range is narrowed as the range is.
		public override RefBase ResolveReference(ref CalculationContext context, bool splitArraysForValueParameters, out ExcelCalcErrorValue errorValue)
		{
			// The name's value, which may evaluate its formula, is read only when a single value
			// is expected; in any other case the base resolution is used.
			ExcelCalcValue value = context.ExpectedTokenClass == TokenClass.Value ? this.Value : null;
			RefBase target = value != null && value.IsReference ? ExcelCalcEngine.GetResolvedReference(value.ToReference()) as RefBase : null;
			if (target == null)
				return base.ResolveReference(ref context, splitArraysForValueParameters, out errorValue);

			RefBase resolved = target.ResolveReference(ref context, splitArraysForValueParameters, out errorValue);
			// If the target resolves to itself, the name is returned rather than the target; if it
			// narrows, the narrower reference is returned.
			return resolved == target ? this : resolved;
		}

		public override int GetHashCode()
		{
			return this._namedReference.GetHashCode();
		}

		public override bool IsSubsetReference(IExcelCalcReference inReference)
		{
			return this.Equals(inReference);
		}

		/// <summary>The name.</summary>
		public NamedReference NamedReference
		{
			get { return this._namedReference; }
		}

		public override Sheet Sheet
		{
			// The result is null when the name's scope is not a Sheet.
			get { return this._namedReference.Scope as Sheet; }
		}

		protected override void SetValue(ExcelCalcValue value)
		{
			SingleTargetFormula formula = this.Formula;
			if (formula != null)
				formula.CalculatedValue = value;
		}

		protected override ExcelCalcValue ValueInternal
		{
			get
			{
				SingleTargetFormula formula = this.Formula;

				if (formula == null)
					return new ExcelCalcValue(ExcelCalcErrorValue.NameError);

				ExcelCalcValue value = formula.CalculatedValue;
				// The formula is evaluated with this name as its owner and the result is stored,
				// so later reads reuse it until CalculatedValue is set again.
				if (value == null)
				{
					value = ((IExcelCalcFormula)formula).Evaluate(this);
					formula.CalculatedValue = value;
				}

				return value;
			}
		}

		public override Workbook Workbook
		{
			get { return this._namedReference.Workbook; }
		}
	}
}
