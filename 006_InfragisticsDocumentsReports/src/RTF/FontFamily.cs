namespace Infragistics.Documents.Reports.RTF
{
	/// <summary>
	/// The family of an RTF font table entry (\fnil, \froman, \fswiss, \fmodern, \fscript,
	/// \fdecor, \ftech, \fbidi).
	/// </summary>
	public enum FontFamily
	{
		Default,
		Roman,
		Swiss,
		Modern,
		Script,
		Decor,
		Tech,
		Bidi
	}
}
