namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// An indirect PDF object: PdfDocument.Add numbers it, hands it the document and calls
	/// AddNotify; Generate writes it whole, "id 0 obj" to "endobj".
	/// </summary>
	internal interface IObject
	{
		PdfDocument Document { get; set; }

		int Id { get; set; }

		void AddNotify();

		void Write(Writer writer);
	}
}
