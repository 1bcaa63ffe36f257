namespace Infragistics.Documents.Reports
{
	/// <summary>
	/// An object that can be locked against further changes.
	/// </summary>
	public interface ISealable
	{
		bool IsSealed { get; }

		void Seal();
	}
}
