namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// What a legend entry shows: its text (one name per level), font and the fills of its
	/// sample and border.
	/// </summary>
	public interface ILegendEntry
	{
		/// <summary>The fill of the border of the legend key.</summary>
		ChartFillBase BorderFill { get; }

		/// <summary>The fill of the legend key.</summary>
		ChartFillBase Fill { get; }

		/// <summary>The fill of the text.</summary>
		ChartFillBase FontFill { get; }

		/// <summary>The font of the text.</summary>
		IWorkbookFont Font { get; }

		/// <summary>The text of the entry (the series name, one string per name level).</summary>
		string[] Names { get; }
	}
}
