using Infragistics.Documents.Core.StructuredStorage.FileTypes;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The summary properties saved with a workbook (title, author and so on).
	/// </summary>
	public class DocumentProperties
	{
		internal DocumentProperties()
		{
		}

		/// <summary>The author of the document.</summary>
		public string Author { get; set; }

		/// <summary>The category of the document.</summary>
		public string Category { get; set; }

		/// <summary>Comments on the document.</summary>
		public string Comments { get; set; }

		/// <summary>The company the document belongs to.</summary>
		public string Company { get; set; }

		/// <summary>Keywords of the document.</summary>
		public string Keywords { get; set; }

		/// <summary>The manager of the author.</summary>
		public string Manager { get; set; }

		/// <summary>The status of the document.</summary>
		public string Status { get; set; }

		/// <summary>The subject of the document.</summary>
		public string Subject { get; set; }

		/// <summary>The title of the document.</summary>
		public string Title { get; set; }

		// Takes the values of the property streams of an .xls file.
		internal void Load(SummaryInformation summaryInformation, DocumentSummaryInformation documentSummaryInformation)
		{
			if (summaryInformation != null)
			{
				this.Title = summaryInformation.Title;
				this.Subject = summaryInformation.Subject;
				this.Author = summaryInformation.Author;
				this.Keywords = summaryInformation.Keywords;
				this.Comments = summaryInformation.Comments;
			}

			if (documentSummaryInformation != null)
			{
				this.Category = documentSummaryInformation.Category;
				this.Manager = documentSummaryInformation.Manager;
				this.Company = documentSummaryInformation.Company;
			}
		}
	}
}
