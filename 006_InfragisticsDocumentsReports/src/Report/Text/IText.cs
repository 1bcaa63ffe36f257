/*
 * Defines the public surface of a text block: box and paragraph properties such as alignment,
 * indents, tabs, borders and background, then a family of Add methods that put characters,
 * strings, images, merge codes, dates, page numbers, leaders and targets into it. Most content
 * kinds come as overload sets where Style and Hyperlink are optional extras, so the shortest form
 * takes only the content and the longest adds both. Clear and ApplyPattern act on the block as a
 * whole, and Measure returns a Graphics.Size. Parent is typed only as object, and StyleResolved is
 * read-only.
 */
namespace Infragistics.Documents.Reports.Report.Text
{
	public interface IText
	{

		Style Style { get; set; }
		TextHeading Heading { get; set; }
		string Caption { get; set; }
		TextAlignment Alignment { get; set; }
		float Interval { get; set; }
		Indents Indents { get; set; }
		Tabs Tabs { get; set; }
		TextLineNumbering LineNumbering { get; set; }
		FirstLetter FirstLetter { get; set; }
		Width Width { get; set; }
		Height Height { get; set; }
		Borders Borders { get; set; }
		Margins Margins { get; set; }
		Paddings Paddings { get; set; }
		Background Background { get; set; }
		bool KeepSolid { get; set; }

		void AddLineBreak();
		/// <summary>
		/// Text comes in three forms, char, char[] and string, and each takes neither, Style,
		/// Hyperlink or both, giving twelve AddContent text overloads in all.
		/// </summary>
		void AddContent(char ch);
		void AddContent(char ch, Style style);
		void AddContent(char ch, Hyperlink hyperlink);
		void AddContent(char ch, Style style, Hyperlink hyperlink);
		void AddContent(char[] text);
		void AddContent(char[] text, Style style);
		void AddContent(char[] text, Hyperlink hyperlink);
		void AddContent(char[] text, Style style, Hyperlink hyperlink);
		void AddContent(string text);
		void AddContent(string text, Style style);
		void AddContent(string text, Hyperlink hyperlink);
		void AddContent(string text, Style style, Hyperlink hyperlink);
		/// <summary>
		/// Image overloads mix optional size, indents and alignment; a hyperlink is only accepted
		/// in the two overloads that also take both size and alignment.
		/// </summary>
		void AddContent(Graphics.Image image);
		void AddContent(Graphics.Image image, Graphics.Size size);
		void AddContent(Graphics.Image image, Infragistics.Documents.Reports.Report.Indents indents);
		void AddContent(Graphics.Image image, ImageAlignment alignment);
		void AddContent(Graphics.Image image, Infragistics.Documents.Reports.Report.Indents indents, ImageAlignment alignment);
		void AddContent(Graphics.Image image, Graphics.Size size, ImageAlignment alignment);
		void AddContent(Graphics.Image image, Graphics.Size size, Infragistics.Documents.Reports.Report.Indents indents, ImageAlignment alignment);
		void AddContent(Graphics.Image image, Graphics.Size size, ImageAlignment alignment, Hyperlink hyperlink);
		void AddContent(Graphics.Image image, Graphics.Size size, Infragistics.Documents.Reports.Report.Indents indents, ImageAlignment alignment, Hyperlink hyperlink);
		/// <summary>
		/// Rich content takes a char array or a string, each with or without a normalize flag.
		/// </summary>
		void AddRichContent(char[] text);
		void AddRichContent(string text);
		void AddRichContent(char[] text, bool normalize);
		void AddRichContent(string text, bool normalize);
		/// <summary>
		/// Merge codes, dates, page numbers and leaders each repeat the same four Style and
		/// Hyperlink variants as plain text.
		/// </summary>
		void AddMergeCode(string name);
		void AddMergeCode(string name, Style style);
		void AddMergeCode(string name, Hyperlink hyperlink);
		void AddMergeCode(string name, Style style, Hyperlink hyperlink);
		void AddDateTime(string format);
		void AddDateTime(string format, Style style);
		void AddDateTime(string format, Hyperlink hyperlink);
		void AddDateTime(string format, Style style, Hyperlink hyperlink);
		void AddPageNumber(PageNumberFormat format);
		void AddPageNumber(PageNumberFormat format, Style style);
		void AddPageNumber(PageNumberFormat format, Hyperlink hyperlink);
		void AddPageNumber(PageNumberFormat format, Style style, Hyperlink hyperlink);
		void AddLeader(LeaderFormat format);
		void AddLeader(LeaderFormat format, Style style);
		void AddLeader(LeaderFormat format, Hyperlink hyperlink);
		void AddLeader(LeaderFormat format, Style style, Hyperlink hyperlink);
		/// <summary>
		/// Targets take a name and an optional caption, with no Style or Hyperlink overloads.
		/// </summary>
		void AddTarget(string name);
		void AddTarget(string name, string caption);
		void Clear();
		void ApplyPattern(TextPattern pattern);

		Graphics.Size Measure();

		object Parent { get; }
		/// <summary>
		/// Read-only, unlike the settable Style property above.
		/// </summary>
		Style StyleResolved { get; }
	}
}
