namespace Infragistics.Documents.Excel.ConditionalFormatting;

/// <summary>
/// Internal levels of change notification a format condition asks for, valued 0 (NoneRequired) to 2
/// (WhenAnyCellChanges).
/// </summary>
internal enum FormatConditionNotificationType
{
	NoneRequired,
	WhenCellInRegionChanges,
	WhenAnyCellChanges
}
