namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// The kinds of errors a calculation can produce.
	/// </summary>
	public enum ExcelCalcErrorCode
	{
		/// <summary>#REF!: a reference is not valid.</summary>
		Reference,

		/// <summary>#VALUE!: an argument or operand has the wrong type.</summary>
		Value,

		/// <summary>#DIV/0!: division by zero.</summary>
		Div,

		/// <summary>#N/A: no value is available.</summary>
		NA,

		/// <summary>#NUM!: a number is not valid.</summary>
		Num,

		/// <summary>#NULL!: two ranges that do not intersect.</summary>
		Null,

		/// <summary>#NAME?: an unrecognized name.</summary>
		Name,

		/// <summary>A circular reference.</summary>
		Circularity,
	}
}
