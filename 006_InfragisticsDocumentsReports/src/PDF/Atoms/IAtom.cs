namespace Infragistics.Documents.Reports.PDF.Atoms
{
	/// <summary>
	/// A PDF value (name, number, string, array, dictionary, reference, ...) that writes its own
	/// PDF syntax.
	/// </summary>
	internal interface IAtom
	{
		void Write(Writer writer);
	}
}
