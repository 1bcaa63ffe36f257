namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// How a PDF viewer presents the document window.
	/// </summary>
	public interface IViewerPreferences
	{
		bool CenterWindow { get; set; }
		bool FitWindow { get; set; }
		bool HideMenubar { get; set; }
		bool HideToolbar { get; set; }
		bool HideWindowUI { get; set; }
	}
}
