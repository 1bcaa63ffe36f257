namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Selects how a shape path is painted: filled, stroked, both, or used as the clip. Filling, Stroking, Border and All are the names the projection areas use for the same modes.
	/// </summary>
	public enum PaintMode
	{
		Fill,
		Stroke,
		FillStroke,
		Clip,
		Filling = Fill,
		Stroking = Stroke,
		Border = Stroke,
		All = FillStroke
	}
}
