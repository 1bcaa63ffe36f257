/*
 * Kinds of built-in workbook names, numbered from zero in declaration order.
 */
namespace Infragistics.Documents.Excel
{
	internal enum BuiltInName
	{
		ConsolidateArea,
		AutoOpen,
		AutoClose,
		Extract,
		Database,
		Criteria,
		PrintArea,
		PrintTitles,
		Recorder,
		DataForm,
		AutoActivate,
		AutoDeactivate,
		SheetTitle,
		FilterDatabase,
	}
}
