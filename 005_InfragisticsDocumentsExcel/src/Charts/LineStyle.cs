/*
 * Enumerates line dash styles, numbered 0 to 11 in declaration order, with None at 7.
 */
namespace Infragistics.Documents.Excel.Charts;

public enum LineStyle
{
	Solid,
	Dash,
	DashDot,
	Dot,
	LargeDash,
	LargeDashDot,
	LargeDashDotDot,
	None,
	SysDash,
	SysDashDot,
	SysDashDotDot,
	SysDot
}
