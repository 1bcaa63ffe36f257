namespace Infragistics.Documents.Excel.Charts;

/// <summary>
/// The axis group a series or axis belongs to.
/// </summary>
public enum AxisGroup
{
	Primary = 1,
	Secondary = 2,
}
