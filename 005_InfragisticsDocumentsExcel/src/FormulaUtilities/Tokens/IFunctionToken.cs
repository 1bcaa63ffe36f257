namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens;

/// <summary>
/// Function token view: its byte argument count, a settable Function, and the FormulaToken behind
/// it.
/// </summary>
internal interface IFunctionToken
{
	byte ArgumentCount { get; }
	Function Function { get; set; }
	FormulaToken FormulaToken { get; }
}
