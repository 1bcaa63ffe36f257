namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Whether a new transformation is applied before or after the existing matrix.
	/// </summary>
	public enum MatrixOrder
	{
		Prepend,
		Append
	}
}
