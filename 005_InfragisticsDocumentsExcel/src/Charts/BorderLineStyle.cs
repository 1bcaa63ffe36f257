namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The dash style of a chart border line. The values equal those of <see cref="LineStyle"/>:
	/// the chart serializers convert between the two enums with a plain cast.
	/// </summary>
	public enum BorderLineStyle
	{
		/// <summary>A solid line.</summary>
		Solid = 0,

		/// <summary>Dashes.</summary>
		Dash = 1,

		/// <summary>Dash, dot.</summary>
		DashDot = 2,

		/// <summary>Dots.</summary>
		Dot = 3,

		/// <summary>Long dashes.</summary>
		LargeDash = 4,

		/// <summary>Long dash, dot.</summary>
		LargeDashDot = 5,

		/// <summary>Long dash, dot, dot.</summary>
		LargeDashDotDot = 6,

		/// <summary>No line.</summary>
		None = 7,

		/// <summary>System dashes.</summary>
		SysDash = 8,

		/// <summary>System dash, dot.</summary>
		SysDashDot = 9,

		/// <summary>System dash, dot, dot.</summary>
		SysDashDotDot = 10,

		/// <summary>System dots.</summary>
		SysDot = 11,
	}
}
