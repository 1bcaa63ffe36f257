namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// The operators of formulas; each value is the operator's slot in the function factory's operator table.
	/// </summary>
	internal enum UltraCalcOperatorFunction
	{
		Plus = 0,
		Minus = 1,
		Multiply = 2,
		Divide = 3,
		Equal = 4,
		NotEqual = 5,
		GreaterThanOrEqual = 6,
		GreaterThan = 7,
		LessThanOrEqual = 8,
		LessThan = 9,
		Concat = 10,
		Expon = 11,
		Percent = 12,
		UnaryMinus = 13,
		UnaryPlus = 14,

		Add = Plus,
		Subtract = Minus,
		Concatenate = Concat,
		Exponent = Expon,
	}
}
