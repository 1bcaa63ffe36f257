using System;

namespace Infragistics
{
	/// <summary>
	/// Options of a file search; each file manager uses the ones its service supports.
	/// </summary>
	public class SearchQuery
	{
		public string Text { get; set; }
		public string Author { get; set; }
		public string InitialPath { get; set; }
		public CPList FileExtensions { get; set; }
		public CPList FileMimeTypes { get; set; }
		public DateTime? ModifiedSince { get; set; }
		public DateTime? ModifiedBefore { get; set; }
		public int ItemsPerPage { get; set; }
		public int StartAt { get; set; }
	}

	public class SharePointSearchQuery : SearchQuery
	{
		/// <summary>
		/// Searches sites and subsites as well as files.
		/// </summary>
		public bool SearchSites { get; set; }
	}
}
