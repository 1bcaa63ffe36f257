// Stand-in for Topten.RichTextKit (not served): the underline styles a RichString is given.
namespace Topten.RichTextKit
{
	public enum UnderlineStyle
	{
		None,
		Solid,
	}
}
