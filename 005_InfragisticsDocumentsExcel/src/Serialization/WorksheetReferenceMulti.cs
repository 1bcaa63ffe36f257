/*
 * Represents a span of worksheets by its first and last single-sheet references. Calculation
 * references are delegated to the first end's GetMultiSheetCalcReference, passing the last end, so
 * the kind of the first end decides how the span resolves. Connect and Disconnect rebuild both
 * ends and make a new span, leaving this object unchanged. OnWorksheetRemoved shrinks a local span
 * when one of its ends is removed.
 */
using System;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// A reference to a span of worksheets, as in Sheet1:Sheet3!A1.
	/// </summary>
	internal class WorksheetReferenceMulti : WorksheetReference
	{
		private readonly WorksheetReferenceSingle _first;
		private readonly WorksheetReferenceSingle _last;

		public WorksheetReferenceMulti(WorksheetReferenceSingle first, WorksheetReferenceSingle last)
			: base(first.WorkbookReference)
		{
			this._first = first;
			this._last = last;
		}

		public override WorksheetReference Disconnect()
		{
			// Each end is disconnected on its own and a new span is built from the results.
			return new WorksheetReferenceMulti((WorksheetReferenceSingle)this._first.Disconnect(), (WorksheetReferenceSingle)this._last.Disconnect());
		}

		internal override WorksheetReference Connect(WorkbookReferenceBase workbookReference)
		{
			WorksheetReferenceSingle first = this._first.Connect(workbookReference) as WorksheetReferenceSingle;
			WorksheetReferenceSingle last = this._last.Connect(workbookReference) as WorksheetReferenceSingle;

			// If either end does not connect to a single-sheet reference, the span stays as it is,
			// unconnected.
			if (first == null || last == null)
				return this;

			return workbookReference.GetMultiSheetReference(first, last);
		}

		public override int FirstWorksheetIndex
		{
			get { return this._first.FirstWorksheetIndex; }
		}

		public override IExcelCalcReference GetCalcReference(WorksheetCellAddress cellAddress)
		{
			// The first end decides: local and external ends each check that the last end is of
			// their own kind and give the reference error otherwise.
			return this._first.GetMultiSheetCalcReference(this._last, cellAddress);
		}

		public override IExcelCalcReference GetCalcReference(WorksheetRegionAddress regionAddress)
		{
			return this._first.GetMultiSheetCalcReference(this._last, regionAddress);
		}

		public override NamedReferenceBase GetNamedReference(string name)
		{
			// Names cannot be scoped to a span, so no lookup is made.
			return null;
		}

		/// <summary>
		/// The span after the worksheet that was at <paramref name="worksheetIndex"/> is removed: a
		/// removed first or last worksheet gives way to the worksheet next to it within the span.
		/// </summary>
		internal WorksheetReference OnWorksheetRemoved(Worksheet worksheet, int worksheetIndex)
		{
			WorksheetReferenceLocal first = this._first as WorksheetReferenceLocal;
			WorksheetReferenceLocal last = this._last as WorksheetReferenceLocal;
			// Unchanged when either end is not local, when both ends are the same sheet, or when
			// the removed sheet is neither end; a sheet removed from inside the span does not
			// reach the code below.
			if (first == null || last == null || first.Worksheet == last.Worksheet || (first.Worksheet != worksheet && last.Worksheet != worksheet))
				return this;

			WorksheetReferenceLocal other = first.Worksheet == worksheet ? last : first;
			int otherIndex = other.FirstWorksheetIndex;
			// worksheetIndex is the removed sheet's index. When the remaining end lies before it,
			// the neighbour inside the span is at worksheetIndex - 1: a span of indices 1..4
			// losing index 4 gives other 1, index 3, so the span becomes 1..3. Otherwise the
			// neighbour is the sheet now at worksheetIndex.
			int index = otherIndex < worksheetIndex ? worksheetIndex - 1 : worksheetIndex;
			// The span has shrunk to one sheet, so the remaining single reference is returned. For
			// example, a span of 2..3 losing 3 gives index 2, which equals the remaining end's
			// index.
			if (index == otherIndex)
				return other;

			WorksheetReferenceSingle end = this.WorkbookReference.CreateWorksheetReference(index);
			// The arguments are ordered so that the lower index is always the first end.
			return otherIndex < index
				? this.WorkbookReference.GetMultiSheetReference(other, end)
				: this.WorkbookReference.GetMultiSheetReference(end, other);
		}

		public override string GetReferenceName(GetFormulaStringInfo getFormulaStringInfo, bool forceIncludeScopeName = false)
		{
			return this.WorkbookReference.GetWorksheetReferenceString(this.FirstWorksheetIndex, this.LastWorksheetIndex, getFormulaStringInfo, forceIncludeScopeName);
		}

		public override bool IsConnected
		{
			get { return this._first.IsConnected && this._last.IsConnected; }
		}

		public override bool IsExternal
		{
			// Whether the span is external is taken from the first end only.
			get { return this._first.IsExternal; }
		}

		public override bool IsMultiSheet
		{
			get { return true; }
		}

		public override int LastWorksheetIndex
		{
			get { return this._last.FirstWorksheetIndex; }
		}
	}
}
