/*
 * Enumerates axis scale kinds with explicit values -4132 and -4133; default zero names neither.
 */
namespace Infragistics.Documents.Excel.Charts;

public enum ScaleType
{
	Linear = -4132,
	Logarithmic = -4133
}
