namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Pattern of a hatch brush; HatchStylePattern holds the bits of each.
	/// </summary>
	public enum HatchStyle
	{
		BackwardDiagonal,
		Cross,
		DiagonalBrick,
		DiagonalCross,
		Divot,
		ForwardDiagonal,
		Horizontal,
		HorizontalBrick,
		OutlinedDiamond,
		Percent05,
		Percent10,
		Percent20,
		Percent25,
		Percent30,
		Percent40,
		Percent50,
		Percent60,
		Percent70,
		Percent75,
		Percent80,
		Percent90,
		Shingle,
		SolidDiamond,
		Sphere,
		Trellis,
		Vertical,
		Wave,
		Weave,
		ZigZag
	}
}
