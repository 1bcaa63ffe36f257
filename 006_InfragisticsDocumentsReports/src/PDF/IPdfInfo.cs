using System;

namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// The document information dictionary of a PDF document.
	/// </summary>
	public interface IPdfInfo
	{
		string Author { get; set; }
		DateTime Created { get; set; }
		string Creator { get; set; }
		string Keywords { get; set; }
		DateTime Modified { get; set; }
		string Producer { get; set; }
		string Subject { get; set; }
		string Title { get; set; }

		void AddProperty(string name, string value);
	}
}
