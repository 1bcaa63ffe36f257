namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Maps the font names that a metafile names to fonts this machine has.
	/// </summary>
	public interface IFontMapper
	{
		string MapFont(string fontName);
	}
}
