namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// How the colors of a <see cref="ChartGradientFill"/> blend: along a line, or outward from
	/// the center as a circle, a rectangle or the shape's path.
	/// </summary>
	public enum GradientType
	{
		/// <summary>Along a straight line at the fill's angle.</summary>
		Linear,

		/// <summary>Outward in circles.</summary>
		Radial,

		/// <summary>Outward in rectangles.</summary>
		Rectangular,

		/// <summary>Outward following the shape's outline.</summary>
		Path,
	}
}
