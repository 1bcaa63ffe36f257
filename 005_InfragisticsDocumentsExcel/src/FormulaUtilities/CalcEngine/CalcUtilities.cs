using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	/// <summary>
	/// Helpers that connect the workbook model with the calculation engine.
	/// </summary>
	internal static class CalcUtilities
	{
		/// <summary>
		/// The calculation value of a value stored in a cell: text of any kind becomes a string and
		/// an error of the model becomes a calculation error.
		/// </summary>
		public static ExcelCalcValue CreateExcelCalcValue(object cellValue)
		{
			StringElement stringElement = cellValue as StringElement;
			if (stringElement != null)
				return new ExcelCalcValue(stringElement.UnformattedString);

			FormattedString formattedString = cellValue as FormattedString;
			if (formattedString != null)
				return new ExcelCalcValue(formattedString.UnformattedString);

			ErrorValue errorValue = cellValue as ErrorValue;
			if (errorValue != null)
				return new ExcelCalcValue(errorValue.ToCalcErrorValue());

			return new ExcelCalcValue(cellValue);
		}

		/// <summary>
		/// The token class the result of a formula owned by <paramref name="targetReference"/> is
		/// used in: a name's formula gives a reference, an array formula an array, any other a value.
		/// </summary>
		public static TokenClass GetExpectedFormulaResultTokenClass(RefBase targetReference)
		{
			if (targetReference == null)
				return TokenClass.Value;

			if (targetReference.IsNamedReference)
				return TokenClass.Reference;

			SingleTargetFormula formula = targetReference.Formula;
			if (formula != null && formula.IsArrayInteriorFormula)
				return TokenClass.Array;

			return TokenClass.Value;
		}

		/// <summary>
		/// The regions a reference stands for; an empty list when it stands for none.
		/// </summary>
		public static IList<WorksheetRegion> GetRegionGroup(IExcelCalcReference reference)
		{
			RefBase refBase = ExcelCalcEngine.GetResolvedReference(reference) as RefBase;

			IList<WorksheetRegion> regions = refBase == null ? null : refBase.GetRegionGroup();
			return regions ?? new WorksheetRegion[0];
		}
	}
}
