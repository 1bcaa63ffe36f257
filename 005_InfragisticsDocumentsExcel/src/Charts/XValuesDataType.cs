namespace Infragistics.Documents.Excel.Charts;

/// <summary>
/// Tags the form of x values internally: String 0, StringArray 1, Number 2.
/// </summary>
internal enum XValuesDataType
{
	String,
	StringArray,
	Number
}
