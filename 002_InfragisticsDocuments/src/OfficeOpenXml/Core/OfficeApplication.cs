namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The application whose document a part manager writes; part names differ between them.
	/// </summary>
	internal enum OfficeApplication
	{
		Excel,
		Word,
		PowerPoint,
	}
}
