/*
 * A workbook-defined name that links its formula to the calc engine through a NamedCalcReference,
 * which is created on first use. The owning collection supplies the workbook. With no collection,
 * Workbook is null, the culture falls back to the current one, and formulas are neither registered
 * nor removed. NamedReferenceCollection.Add sets IsInitializing before it sets the name and
 * formula, so SetFormulaInternal only stores the formula. AddInternal then calls
 * OnAddedToCollection, which clears the flag, registers the formula, and sets again any formula
 * that used this name while it was unconnected.
 */
using System;
using System.Globalization;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A name defined in the workbook.
	/// </summary>
	public class NamedReference : NamedReferenceBase
	{
		private readonly NamedReferenceCollection _collection;
		private NamedCalcReference _calcReference;

		internal NamedReference(NamedReferenceCollection collection, object scope)
			: this(collection, scope, false)
		{
		}

		internal NamedReference(NamedReferenceCollection collection, object scope, bool hidden)
			: base(scope, hidden)
		{
			_collection = collection;
		}

		#region Properties

		// Set while a name is built, so that its formula is not yet entered into the calculations.
		internal bool IsInitializing { get; set; }

		/// <summary>The region the name refers to, when its formula is one region.</summary>
		public WorksheetRegion ReferencedRegion
		{
			get
			{
				if (this.FormulaInternal == null)
					return null;

				// A workbook-scoped name resolves its ranges against the first worksheet; with no
				// worksheets it gives null.
				Worksheet worksheet = this.Scope as Worksheet;
				if (worksheet == null && this.Workbook != null && this.Workbook.Worksheets.Count > 0)
					worksheet = this.Workbook.Worksheets[0];

				System.Collections.Generic.List<CellAddressRange> ranges = Utilities.GetRangesFromFormula(this.FormulaInternal);
				// Only a formula that yields exactly one range gives a region; zero or several
				// ranges give null.
				if (ranges.Count != 1 || worksheet == null)
					return null;

				return ranges[0].GetTargetRegion(worksheet, -1, -1, false);
			}
		}

		/// <summary>The regions the name refers to.</summary>
		public WorksheetRegion[] ReferencedRegions
		{
			get
			{
				// Returns an empty array rather than null, so callers can always iterate.
				if (this.FormulaInternal == null)
					return new WorksheetRegion[0];

				Worksheet worksheet = this.Scope as Worksheet;
				if (worksheet == null && this.Workbook != null && this.Workbook.Worksheets.Count > 0)
					worksheet = this.Workbook.Worksheets[0];
				if (worksheet == null)
					return new WorksheetRegion[0];

				System.Collections.Generic.List<WorksheetRegion> regions = new System.Collections.Generic.List<WorksheetRegion>();
				foreach (CellAddressRange range in Utilities.GetRangesFromFormula(this.FormulaInternal))
				{
					WorksheetRegion region = range.GetTargetRegion(worksheet, -1, -1, false);
					// Ranges with no target region are skipped, so the array can be shorter than
					// the list of ranges.
					if (region != null)
						regions.Add(region);
				}
				return regions.ToArray();
			}
		}

		internal override RefBase CalcReference
		{
			get
			{
				// Created once and then reused, so every formula this name owns is targeted at the
				// same reference object.
				if (_calcReference == null)
					_calcReference = new NamedCalcReference(this);
				return _calcReference;
			}
		}

		internal override bool CanUndo
		{
			get { return true; }
		}

		internal override CultureInfo Culture
		{
			// Without a workbook, parsing and naming use the current culture.
			get { return this.Workbook == null ? CultureInfo.CurrentCulture : this.Workbook.CultureResolved; }
		}

		internal override NameType Type
		{
			get { return NameType.Name; }
		}

		internal override Workbook Workbook
		{
			get { return _collection == null ? null : _collection.Workbook; }
		}

		internal override WorkbookReferenceBase WorkbookReference
		{
			get { return null; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>Sets the formula of the name, e.g. "=Sheet1!$A$1:$B$4".</summary>
		public void SetFormula(string formula, CellReferenceMode cellReferenceMode)
		{
			this.SetFormula(formula, cellReferenceMode, this.Culture);
		}

		/// <summary>Sets the formula of the name, parsed with the culture.</summary>
		public void SetFormula(string formula, CellReferenceMode cellReferenceMode, CultureInfo culture)
		{
			if (formula == null)
				throw new ArgumentNullException("formula");

			// With no workbook, the formula is parsed for the Excel2007 format.
			WorkbookFormat format = this.Workbook == null ? WorkbookFormat.Excel2007 : this.Workbook.CurrentFormat;
			Formula parsed = Excel.Formula.Parse(formula, cellReferenceMode, FormulaType.NamedReferenceFormula, format, culture, null);
			this.SetFormulaInternal(parsed, true);
		}

		internal override void SetFormulaInternal(Formula formula, bool validate)
		{
			Workbook workbook = this.Workbook;
			// Read before the base call replaces the stored formula, because after that call
			// FormulaInternal returns the new one.
			SingleTargetFormula oldFormula = this.FormulaInternal as SingleTargetFormula;

			// Skipped while initializing, because a formula set during construction was never
			// registered with the workbook.
			if (oldFormula != null && workbook != null && !this.IsInitializing)
				workbook.RemoveFormula(oldFormula);

			base.SetFormulaInternal(formula, validate);

			SingleTargetFormula newFormula = formula as SingleTargetFormula;
			if (newFormula != null && workbook != null && !this.IsInitializing)
			{
				// The target is set before AddFormula, so the engine receives the formula already
				// bound to this name.
				newFormula.SetTargetReference(this.CalcReference, workbook, false);
				workbook.AddFormula(newFormula);
			}
		}

		// The formula set before the name joined a collection is registered with the calc engine now.
		internal void OnAddedToCollection()
		{
			// Cleared first, so that later formula changes are registered and removed as usual.
			this.IsInitializing = false;
			SingleTargetFormula formula = this.FormulaInternal as SingleTargetFormula;
			Workbook workbook = this.Workbook;
			if (formula != null && workbook != null)
			{
				formula.SetTargetReference(this.CalcReference, workbook, false);
				workbook.AddFormula(formula);
			}

			// Formulas written before the name was made use it from now on.
			if (workbook != null)
				workbook.IterateFormulas((sheet, other) =>
				{
					// Only single-target formulas that hold a NameToken for an unconnected name
					// with this name are set again. The name is compared ordinally, ignoring case,
					// and the scope is not checked.
					SingleTargetFormula target = other as SingleTargetFormula;
					if (target == null || !Array.Exists(other.PostfixTokenList, token => token is NameToken &&
						((NameToken)token).NamedReference is NamedReferenceUnconnected &&
						string.Equals(((NameToken)token).Name, this.Name, StringComparison.OrdinalIgnoreCase)))
						return;
					// The formula is set again on its own target reference, after this name has
					// joined the collection.
					target.TargetReference.SetFormula(target, false, true);
				}, false);
		}

		public override string ToString()
		{
			// Plain name, with no built-in prefix and no scope, unlike the formula overload.
			return this.Name;
		}

		internal override string ToString(GetFormulaStringInfo getFormulaStringInfo, bool forceIncludeScopeName = false)
		{
			// Built-in names get their prefix; for example, Print_Area becomes "_xlnm.Print_Area".
			string name = this.PreprocessName();
			Worksheet worksheet = this.Scope as Worksheet;
			// The sheet name is added only for a worksheet-scoped name when forced; a
			// workbook-scoped name never gets one.
			if (worksheet != null && forceIncludeScopeName)
				return Utilities.CreateReferenceString(null, worksheet.Name) + name;
			return name;
		}

		#endregion // Methods
	}
}
