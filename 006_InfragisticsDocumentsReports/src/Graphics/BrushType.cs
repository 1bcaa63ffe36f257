namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Kind of a brush. Solid is the name the output graphics test for a solid color brush.
	/// </summary>
	public enum BrushType
	{
		SolidColor,
		Hatch,
		LinearGradient,
		LinearGradientDirect,
		RadialGradient,
		RadialGradientDirect,
		Texture,
		TextureDirect,
		Solid = SolidColor
	}
}
