namespace Infragistics.Documents.Reports.HTML
{
	/// <summary>
	/// Kind of a node produced by the HTML reader.
	/// </summary>
	public enum ElementType
	{
		StartTag,
		EndTag,
		Content,
		WhiteSpace,
		Comment,
		Declaration,
		Instruction
	}
}
