/*
 * Holds a single shared ExcelResourceCustomizer, created once at type initialization, which string
 * lookups consult before the resource tables.
 */
namespace Infragistics.Documents.Excel
{
	internal static class ResourceCustomizerLocator
	{
		internal static readonly global::Infragistics.Documents.Excel.ExcelResourceCustomizer Customizer = new global::Infragistics.Documents.Excel.ExcelResourceCustomizer();
	}
}
