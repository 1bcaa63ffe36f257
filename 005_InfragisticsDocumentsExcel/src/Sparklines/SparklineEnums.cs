namespace Infragistics.Documents.Excel
{
	/// <summary>The kind of sparkline.</summary>
	public enum SparklineType
	{
		Line,
		Column,
		Stacked,
	}
}

namespace Infragistics.Documents.Excel.Sparklines
{

	/// <summary>How the minimum or maximum of a sparkline axis is found.</summary>
	public enum SparklineAxisMinMax
	{
		Individual,
		Group,
		Custom,
	}

	/// <summary>How empty cells are shown in a sparkline.</summary>
	public enum SparklineDisplayBlanksAs
	{
		Gap,
		Zero,
		Span,
	}
}
