namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// What a reader of an encrypted PDF document may do with it.
	/// </summary>
	public interface IPermissions
	{
		bool Add { get; set; }
		bool Copy { get; set; }
		bool Modify { get; set; }
		bool Print { get; set; }
	}
}
