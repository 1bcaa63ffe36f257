namespace Infragistics.Documents.Reports.RTF
{
	/// <summary>
	/// What an RTF control word acts on; the reader dispatches each keyword by it.
	/// </summary>
	public enum Target
	{
		Default,
		Skip,
		Symbol,
		Unicode,
		Format,
		CharacterProperties,
		ParagraphProperties,
		SectionProperties,
		TableProperties,
		DocumentProperties,
		FontTable,
		ColorTable,
		InfoGroup,
		Field,
		Image
	}
}
