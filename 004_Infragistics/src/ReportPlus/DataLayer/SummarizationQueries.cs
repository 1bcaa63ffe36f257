namespace Infragistics.ReportPlus.DataLayer;

/// <summary>
/// Container for the results of summarization query generation.
/// </summary>
public class SummarizationQueries
{
	/// <summary>
	/// Partial query, used for loading the detail data
	/// </summary>
	public IQuery SummarizationQuery { get; set; }

	/// <summary>
	/// Total column query, null if not requested.
	/// </summary>
	public IQuery TotalColumnQuery { get; set; }

	/// <summary>
	/// Total row query, null if not requested.
	/// </summary>
	public IQuery TotalRowQuery { get; set; }

	/// <summary>
	/// Grand total cells query, null if not requested.
	/// </summary>
	public IQuery GrandTotalCellsQuery { get; set; }

	/// <summary>
	/// Flag, indicating, whether there are also post-filter strings missing.
	/// </summary>
	public bool PostFiltersMissing { get; set; }

    /// <summary>
    /// Error object for failed query generation
    /// </summary>
    public ReportPlusError Error { get; set; }
}
