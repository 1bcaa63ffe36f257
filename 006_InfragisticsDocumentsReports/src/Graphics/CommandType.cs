namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Kind of a path command.
	/// </summary>
	public enum CommandType
	{
		MoveTo,
		LineTo,
		CurveTo,
		ClosePath
	}
}
