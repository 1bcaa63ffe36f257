namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// One command of a Path: move, line, curve or close.
	/// </summary>
	internal interface IPathCommand
	{
		CommandType Type { get; }

		IPathCommand Clone();
	}
}
