namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Glass reflection that LinearGradientBrush.CreateGlassBrush builds: the side the reflection sits on, the percentage of the area it covers, and whether it is brightened.
	/// </summary>
	public enum GlassGradientStyle
	{
		GlassTop20,
		GlassTop20Bright,
		GlassTop37,
		GlassTop37Bright,
		GlassTop50,
		GlassTop50Bright,
		GlassBottom20,
		GlassBottom20Bright,
		GlassBottom37,
		GlassBottom37Bright,
		GlassBottom50,
		GlassBottom50Bright,
		GlassLeft20,
		GlassLeft20Bright,
		GlassLeft37,
		GlassLeft37Bright,
		GlassLeft50,
		GlassLeft50Bright,
		GlassRight20,
		GlassRight20Bright,
		GlassRight37,
		GlassRight37Bright,
		GlassRight50,
		GlassRight50Bright
	}
}
