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
		/// The reference written as <paramref name="text"/> (A1, Sheet2!B3:C4, a name), read from the
		/// cell in <paramref name="row"/> and <paramref name="columnIndex"/>; #REF! when the text is
		/// not a reference.
		/// </summary>
		public static IExcelCalcReference GetReference(string text, WorksheetRow row, short columnIndex, Worksheet worksheet, Workbook workbook)
		{
			CellReferenceMode mode = workbook == null ? CellReferenceMode.A1 : workbook.CellReferenceMode;
			return GetReference(text, row, columnIndex, worksheet, workbook, mode);
		}

		public static IExcelCalcReference GetReference(string text, WorksheetRow row, short columnIndex, Worksheet worksheet, Workbook workbook, CellReferenceMode cellReferenceMode)
		{
			if (string.IsNullOrEmpty(text))
				return ExcelReferenceError.Instance;

			if (worksheet == null && row != null)
				worksheet = row.Worksheet;

			System.Globalization.CultureInfo culture = workbook == null ? System.Globalization.CultureInfo.CurrentCulture : workbook.CultureResolved;
			Formula formula = Formula.CreateFormula(cellReferenceMode, FormulaType.Formula);

			FormulaContext context = worksheet == null
				? new FormulaContext(formula, cellReferenceMode, culture)
				: new FormulaContext(worksheet, row == null ? -1 : row.Index, row == null ? -1 : columnIndex,
					workbook == null ? WorkbookFormat.Excel2007 : workbook.CurrentFormat, formula, culture, cellReferenceMode);

			FormulaParseException error;
			Formula parsed = FormulaParser.ParseFormula("=" + text, formula, context, culture, null, out error);

			if (parsed == null || parsed.PostfixTokenList.Length != 1)
				return ExcelReferenceError.Instance;

			ReferenceToken token = parsed.PostfixTokenList[0] as ReferenceToken;
			if (token == null)
				return ExcelReferenceError.Instance;

			if (workbook != null)
				parsed.ReconnectReferences(context);

			return token.GetCalcValue(context) as IExcelCalcReference ?? ExcelReferenceError.Instance;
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
