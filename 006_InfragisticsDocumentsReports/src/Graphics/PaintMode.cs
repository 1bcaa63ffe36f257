namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Selects how a shape path is painted: filled, stroked, both, or used as the clip. Filling (the clip of an area's bounds), Stroking, Border and All are the names the projection areas use for the same modes.
	/// </summary>
	public enum PaintMode
	{
		Fill,
		Stroke,
		FillStroke,
		Clip,
		Filling = Clip,
		Stroking = Stroke,
		Border = Stroke,
		All = FillStroke
	}
}
