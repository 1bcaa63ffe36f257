/*
 * Turns XML elements into report text content, table-of-contents levels and trees, reading from
 * the shared _reader positioned on the current element. Each Load method first reads the element's
 * own attributes. If the element is not self-closing, it then advances through its children,
 * mapping element names to short codes via a symbol dictionary; in every dictionary here, code 1
 * on an end tag stops the loop. Composite properties such as indents, tabs, borders or margins are
 * collected into a PropertyCollection from a shorthand attribute, then dotted attributes, then
 * child elements, and turned into objects at the end. Styles flow downward: each element starts
 * from its caller's style and applies its own overrides through LoadStyle.
 */
#region Using directives

using System;
using System.Xml;

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Tree;
using Infragistics.Documents.Reports.Utils;

using Brush = Infragistics.Documents.Reports.Graphics.Brush;
using Converter = Infragistics.Documents.Reports.Utils.Converter;
using Font = Infragistics.Documents.Reports.Graphics.Font;
using Image = Infragistics.Documents.Reports.Graphics.Image;
using ImageConverter = Infragistics.Documents.Reports.Graphics.ImageConverter;
using ImageCompressor = Infragistics.Documents.Reports.Graphics.ImageCompressor;
using Size = Infragistics.Documents.Reports.Graphics.Size;

#endregion

namespace Infragistics.Documents.Reports.Report.IO.XML
{
	using Image = Infragistics.Documents.Reports.Graphics.Image;
	using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
	#region Reader

	internal partial class Reader
	{
		#region Methods
		#region Private

		#region LoadTextBlock
		/// <summary>
		/// Starts from the caller's style and hyperlink and applies the element's overrides. It
		/// then appends text nodes and nested inline elements to text until the end tag mapped to 1
		/// in _textBlockSymbols. Nested elements receive this block's style and hyperlink as their
		/// base.
		/// </summary>
		private void LoadTextBlock(IText text, Style style, Hyperlink hyperlink)
		{
			//style of text container
			style =  LoadStyle(style);

			// Font and Brush start from the loaded style, so a block that gives only Brush keeps
			// the style's font. GetStyle then builds the style used for the rest of the block from
			// the resulting pair.
			if (this.ContainsAttribute("Font") || this.ContainsAttribute("Brush")) { 
			
				Font font = style.Font;
				Brush brush = style.Brush;
			
				PropertyCollection properties = new PropertyCollection();
			
				if (this.ContainsAttribute("Font")) { 
				
					LoadFont("Font", properties, Converter.Split(this.GetAttribute("Font", null))); 
					font = this.GetFont("Font", properties);
				}

				if (this.ContainsAttribute("Brush"))
				{
					LoadBrush("Brush", properties, Converter.Split(this.GetAttribute("Brush", null)));
					brush = this.GetBrush("Brush", properties);
				}

				style = GetStyle(font, brush);
			}

			// A self-closing element has no body, so it returns here; reading on would consume
			// nodes that belong to the parent.
			if (_reader.IsEmptyElement) { return; }

			#region Read element body

			// Whitespace nodes are added like text, so spacing between inline elements survives.
			while (!_reader.EOF)
			{
				_reader.Read();

				switch(_reader.NodeType)
				{
					case XmlNodeType.Text: 
					case XmlNodeType.Whitespace:
					{
						text.AddContent(_reader.Value, style, hyperlink);
						break;
					}
					case XmlNodeType.Element:
					{
						// Unknown element names are passed over, but their inner text still
						// arrives as Text nodes and is added with this block's style.
						if (_textBlockSymbols.ContainsKey(_reader.Name))
						{
							switch(_textBlockSymbols[_reader.Name])
							{
								case 2: LoadTextMergeCode(text, style, hyperlink); break;
								case 3: LoadTextDateTime(text, style, hyperlink); break;
								case 4: LoadTextPageNumber(text, style, hyperlink); break;
								case 5: LoadTextLeader(text, style, hyperlink); break;
								// Targets take no style or hyperlink and images take only the
								// hyperlink, so only those two calls omit the style argument.
								case 6: LoadTextTarget(text); break;
								case 7: LoadTextImage(text, hyperlink); break;
								case 8: LoadTextLink(text, style); break;
								case 9: LoadBoldText(text, style, hyperlink); break;
								case 10: LoadItalicText(text, style, hyperlink); break;
								case 11: LoadUnderlinedText(text, style, hyperlink); break;
								case 12: LoadAllCapsText(text, style, hyperlink); break;
								case 13: LoadSmallCapsText(text, style, hyperlink); break;
								case 14: LoadTextInjector(text, style, hyperlink); break;
							}
						}
						break;
					}
					case XmlNodeType.EndElement:
					{
						// Only the end tag mapped to 1 ends the block; end tags of nested unknown
						// elements are ignored. Reaching EOF also ends the loop, without an error.
						if (_textBlockSymbols.ContainsKey(_reader.Name) && _textBlockSymbols[_reader.Name] == 1) { return; }
						break;
					}
				}
			}

			#endregion
		}
		#endregion LoadTextBlock

		#region LoadTextBody
		/// <summary>
		/// Reads the top-level body of a text element. Plain content uses text.StyleResolved and no
		/// hyperlink; hyperlinks only come from nested Link elements (code 2), which build their
		/// own.
		/// </summary>
		private void LoadTextBody(IText text)
		{
			if (_reader.IsEmptyElement) { return; }

			#region Read element body

			while (!_reader.EOF)
			{
				_reader.Read();

				switch(_reader.NodeType)
				{
					case XmlNodeType.Text: 
					case XmlNodeType.Whitespace:
					{
						text.AddContent(_reader.Value, text.StyleResolved, null);
						break;
					}
					case XmlNodeType.Element:
					{
						if (_textBodySymbols.ContainsKey(_reader.Name))
						{
							switch(_textBodySymbols[_reader.Name])
							{
								case 2: LoadTextLink(text, text.StyleResolved); break;
								case 3: LoadTextBlock(text, text.StyleResolved, null); break;
								case 4: LoadTextMergeCode(text, text.StyleResolved, null); break;
								case 5: LoadTextDateTime(text, text.StyleResolved, null); break;
								case 6: LoadTextPageNumber(text, text.StyleResolved, null); break;
								case 7: LoadTextLeader(text, text.StyleResolved, null); break;
								case 8: LoadTextTarget(text); break;
								case 9: LoadTextImage(text, null); break;
								case 10: LoadBoldText(text, text.StyleResolved, null); break;
								case 11: LoadItalicText(text, text.StyleResolved, null); break;
								case 12: LoadUnderlinedText(text, text.StyleResolved, null); break;
								case 13: LoadAllCapsText(text, text.StyleResolved, null); break;
								case 14: LoadSmallCapsText(text, text.StyleResolved, null); break;
								case 15: LoadTextInjector(text, text.StyleResolved, null); break;
							}
						}
						break;
					}
					case XmlNodeType.EndElement:
					{
						// Ends at the end tag mapped to 1 in _textBodySymbols; other end tags are
						// skipped.
						if (_textBodySymbols.ContainsKey(_reader.Name) && _textBodySymbols[_reader.Name] == 1) { return; }
						break;
					}
				}
			}

			#endregion
		}
		#endregion LoadTextBody

		#region LoadTextDateTime
		/// <summary>
		/// Format is read before LoadStyle and is null when absent; it is passed to AddDateTime
		/// unchanged.
		/// </summary>
		private void LoadTextDateTime(IText text, Style style, Hyperlink hyperlink)
		{
			string format = GetAttribute("Format",  null);

			style = LoadStyle(style);

			text.AddDateTime(format, style, hyperlink);
		}
		#endregion LoadTextDateTime

		#region LoadTextFirstLetter
		/// <summary>
		/// Builds a FirstLetter whose style is loaded over its default. Indents are read from three
		/// sources in order: the Indents shorthand attribute, dotted Indents.* attributes, and then
		/// a child element mapped to 2, whose plain attributes are read.
		/// </summary>
		private FirstLetter LoadTextFirstLetter()
		{
			FirstLetter first = new FirstLetter();

			first.Style =  LoadStyle(first.Style);


			PropertyCollection properties = new PropertyCollection();
			LoadIndents("Indents", properties, Converter.Split(GetAttribute("Indents", null)));
			this.LoadIndents("Indents", "Indents", properties);


			if (!_reader.IsEmptyElement)
			{
				// Next() returning false means the input ended, and the object is returned at that
				// point.
				bool loading = true; while(loading) {

				if (Next() == false)
				{
					return first;
				}
				if (_textFirstLetterSymbols.ContainsKey(_reader.Name))
				{
					short keyWord = _textFirstLetterSymbols[_reader.Name];

					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
						{
							// Inside the switch, continue restarts the while loop, skipping every
							// node that is not the Indents element. Break leaves only the switch,
							// and the loop then checks loading.
							if (keyWord != 2) { continue; }

							this.LoadIndents("Indents", "", properties);

							break;
						}
						case XmlNodeType.EndElement:
						{
							if (keyWord != 1) { continue; }
							loading = false;
							break;
						}
						default:
						{
							continue;
						}
					}
				}
				}
			}

			#region Get properties

			// Indents are assigned only when GetIndents yields an object; otherwise the
			// FirstLetter keeps its own default.
			Indents indents = GetIndents("Indents", properties); if (indents != null) { first.Indents = indents; }

			#endregion

			return first;
		}
		#endregion LoadTextFirstLetter

		#region LoadTextImage
		/// <summary>
		/// Adds an inline image. The image is loaded first because the size defaults need its
		/// dimensions. Width and Height each default separately to the pixel size converted to
		/// points. Indents come only from attributes; child elements are not read.
		/// </summary>
		private void LoadTextImage(IText text, Hyperlink hyperlink)
		{
			string image = GetAttribute("Source", null);

			ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
			ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));

			Image img = GetImage(image, converter, compressor);

			float width = GetAttribute("Width", Converter.PixelsToPoints(img.Width));
			float height = GetAttribute("Height", Converter.PixelsToPoints(img.Height));

			PropertyCollection properties = new PropertyCollection();
			LoadIndents("Indents", properties, Converter.Split(GetAttribute("Indents", null)));
			this.LoadIndents("Indents", "Indents", properties);
			Indents indents = GetIndents("Indents", properties);

			// Alignment defaults to Bottom. Enum.Parse is case-sensitive here and throws
			// ArgumentException on an unknown name.
			ImageAlignment alignment = (ImageAlignment)Enum.Parse(typeof(ImageAlignment), GetAttribute("Alignment", "Bottom"), false);

			text.AddContent(img, new Size(width, height), indents, alignment, hyperlink);
		}
		#endregion LoadTextImage

		#region LoadTextIndents
		/// <summary>
		/// Shorthand form: one value sets First, Left and Right alike; two values set Left and
		/// Right only, leaving First unset; three values set First, Left and Right in that order.
		/// Each value goes through Converter.ToPoints. For example, {"10","20"} stores Indents.Left
		/// from "10" and Indents.Right from "20". Four or more values set nothing. The appended "."
		/// makes the keys read like "Indents.First".
		/// </summary>
		private static void LoadTextIndents(string category, PropertyCollection properties, string[] values)
		{
			if (values == null || values.Length == 0) { return; } category += ".";

			switch(values.Length)
			{
				case /* All indents */ 1: 
				{
					properties.SetValue(category + "First", Converter.ToPoints(values[0]));
					properties.SetValue(category + "Left", Converter.ToPoints(values[0]));
					properties.SetValue(category + "Right", Converter.ToPoints(values[0]));

					break;
				}
				case /* Left Right */ 2: 
				{
					properties.SetValue(category + "Left", Converter.ToPoints(values[0]));
					properties.SetValue(category + "Right", Converter.ToPoints(values[1]));

					break;
				}
				case /* First Left Right */ 3: 
				{ 
					properties.SetValue(category + "First", Converter.ToPoints(values[0]));
					properties.SetValue(category + "Left", Converter.ToPoints(values[1]));
					properties.SetValue(category + "Right", Converter.ToPoints(values[2]));

					break;
				}
			}
		}
		#endregion LoadTextIndents

		#region LoadTextIndents
		/// <summary>
		/// A non-empty path reads dotted attributes such as Indents.Left on the parent element. An
		/// empty path reads First/Left/Right directly on a child element. Only attributes that are
		/// present are stored, and unlike the shorthand form they do not pass through
		/// Converter.ToPoints.
		/// </summary>
		private void LoadTextIndents(string category, string path, PropertyCollection properties)
		{
			category += "."; if (path.Length > 0) { path += "."; }

			if (this.ContainsAttribute(path + "First")) { properties.SetValue(category + "First", this.GetAttribute(path + "First", (float)0.0)); }
			if (this.ContainsAttribute(path + "Left")) { properties.SetValue(category + "Left", this.GetAttribute(path + "Left", (float)0.0)); }
			if (this.ContainsAttribute(path + "Right")) { properties.SetValue(category + "Right", this.GetAttribute(path + "Right", (float)0.0)); }
		}
		#endregion LoadTextIndents

		#region LoadTextInjector
		/// <summary>
		/// Hands the element to the report callback with the current text, style and hyperlink.
		/// Without a callback, the element adds nothing. LoadStyle is not applied here.
		/// </summary>
		private void LoadTextInjector(IText text, Style style, Hyperlink hyperlink)
		{
			string name = GetAttribute("Name", null);

			if (_report.Callback != null) { _report.Callback.OnInjector(name, text, style, hyperlink); }
		}
		#endregion LoadTextInjector

		#region LoadTextLeader
		/// <summary>
		/// Leader format defaults to Dots; the element's style overrides are applied before the
		/// leader is added.
		/// </summary>
		private void LoadTextLeader(IText text, Style style, Hyperlink hyperlink)
		{
			LeaderFormat format = (LeaderFormat)Enum.Parse(typeof(LeaderFormat), GetAttribute("Format", "Dots"), false);

			style = LoadStyle(style);

			text.AddLeader(format, style, hyperlink);
		}
		#endregion LoadTextLeader

		#region LoadTextLineNumbering
		/// <summary>
		/// Each attribute falls back to the new object's current value, so missing attributes keep
		/// the TextLineNumbering defaults. The element body is not read.
		/// </summary>
		private TextLineNumbering LoadTextLineNumbering()
		{
			TextLineNumbering number = new TextLineNumbering();

			number.Style =  LoadStyle(number.Style);

			number.First = GetAttribute("First", number.First);
			number.OffsetX = GetAttribute("OffsetX", number.OffsetX);
			number.OffsetY = GetAttribute("OffsetY", number.OffsetY);

			return number;
		}
		#endregion LoadTextLineNumbering

		#region LoadTextLink
		/// <summary>
		/// Creates one Hyperlink from Reference and attaches it to all text and nested elements
		/// until the end tag mapped to 1. A nested Block (code 2) therefore keeps this link while
		/// changing the style.
		/// </summary>
		private void LoadTextLink(IText text, Style style)
		{
			Hyperlink hyperlink = new Hyperlink(GetAttribute("Reference", null));
			style = LoadStyle(style);

			if (_reader.IsEmptyElement) { return; }

			#region Read element body

			while (!_reader.EOF)
			{
				_reader.Read();

				switch(_reader.NodeType)
				{
					case XmlNodeType.Text: 
					case XmlNodeType.Whitespace:
					{
						text.AddContent(_reader.Value, style, hyperlink);
						break;
					}
					case XmlNodeType.Element:
					{
						if (_textLinkSymbols.ContainsKey(_reader.Name))
						{
							switch(_textLinkSymbols[_reader.Name])
							{
								case 2: LoadTextBlock(text, style, hyperlink); break;
								case 3: LoadTextMergeCode(text, style, hyperlink); break;
								case 4: LoadTextDateTime(text, style, hyperlink); break;
								case 5: LoadTextPageNumber(text, style, hyperlink); break;
								case 6: LoadTextLeader(text, style, hyperlink); break;
								case 7: LoadTextTarget(text); break;
								case 8: LoadTextImage(text, hyperlink); break;
								case 9: LoadBoldText(text, style, hyperlink); break;
								case 10: LoadItalicText(text, style, hyperlink); break;
								case 11: LoadUnderlinedText(text, style, hyperlink); break;
								case 12: LoadAllCapsText(text, style, hyperlink); break;
								case 13: LoadSmallCapsText(text, style, hyperlink); break;
								case 14: LoadTextInjector(text, style, hyperlink); break;
							}
						}
						break;
					}
					case XmlNodeType.EndElement:
					{
						if (_textLinkSymbols.ContainsKey(_reader.Name) && _textLinkSymbols[_reader.Name] == 1) { return; }
						break;
					}
				}
			}

			#endregion
		}
		#endregion LoadTextLink

		#region LoadTextMergeCode
		/// <summary>
		/// Name is null when absent. The merge code is added with the element's own style applied
		/// over the inherited one.
		/// </summary>
		private void LoadTextMergeCode(IText text, Style style, Hyperlink hyperlink)
		{
			string name = GetAttribute("Name", null);

			style = LoadStyle(style);

			text.AddMergeCode(name, style, hyperlink);
		}
		#endregion LoadTextMergeCode

		#region LoadTextPageNumber
		/// <summary>
		/// Page number format defaults to Decimal and is parsed case-sensitively.
		/// </summary>
		private void LoadTextPageNumber(IText text, Style style, Hyperlink hyperlink)
		{
			PageNumberFormat format = (PageNumberFormat)Enum.Parse(typeof(PageNumberFormat), GetAttribute("Format", "Decimal"), false);

			style = LoadStyle(style);

			text.AddPageNumber(format, style, hyperlink);
		}
		#endregion LoadTextPageNumber

		#region LoadTextPattern
		/// <summary>
		/// Builds a TextPattern and registers it in _textPatterns under its Id. Heading defaults to
		/// Normal and Interval to 0. Seven property groups are each read from a shorthand
		/// attribute, then dotted attributes, then child elements coded 2 to 8. Registration
		/// happens only after the body has been read. If Next() returns false first, the method
		/// returns without adding the pattern.
		/// </summary>
		private void LoadTextPattern()
		{
			string id = GetAttribute("Id", null);
			TextPattern pattern = new TextPattern();

			pattern.Style =  LoadStyle(pattern.Style);
			pattern.Heading = (TextHeading)Enum.Parse(typeof(TextHeading), GetAttribute("Heading", "Normal"), false);
			pattern.Interval = GetAttribute("Interval", (float)0.0);

			PropertyCollection properties = new PropertyCollection();
			LoadAlignment("Alignment", properties, Converter.Split(GetAttribute("Alignment", null)));
			this.LoadAlignment("Alignment", "Alignment", properties);
			// Unlike FirstLetter, images and TOC levels, patterns use the
			// LoadTextIndents/GetTextIndents pair, producing Text.Indents.
			LoadTextIndents("Indents", properties, Converter.Split(GetAttribute("Indents", null)));
			this.LoadTextIndents("Indents", "Indents", properties);
			LoadTextTabs("Tabs", properties, Converter.Split(GetAttribute("Tabs", null)));
			this.LoadTextTabs("Tabs", "Tabs", properties);
			LoadBorders("Borders", properties, Converter.Split(GetAttribute("Borders", null)));
			LoadBorders("Borders", "Borders", properties);
			LoadMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));
			this.LoadMargins("Margins", "Margins", properties);
			LoadPaddings("Paddings", properties, Converter.Split(GetAttribute("Paddings", null)));
			this.LoadPaddings("Paddings", "Paddings", properties);
			LoadBackground("Background", properties, Converter.Split(GetAttribute("Background", null)));
			LoadBackground("Background", "Background", properties);

			if (!_reader.IsEmptyElement)
			{
				bool loading = true; while(loading) {

				if (Next() == false)
				{
					return;
				}
				if (_textPatternSymbols.ContainsKey(_reader.Name))
				{
					short keyWord = _textPatternSymbols[_reader.Name];

					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
						{
							switch(keyWord)
							{
								case 2: this.LoadAlignment("Alignment", "", properties); break;
								case 3: this.LoadTextIndents("Indents", "", properties); break;
								case 4: this.LoadTextTabs("Tabs", "", properties); break;
								case 5: LoadBorders("Borders", "", properties); break;
								case 6: this.LoadMargins("Margins", "", properties); break;
								case 7: this.LoadPaddings("Paddings", "", properties); break;
								case 8: LoadBackground("Background", "", properties); break;
							}
							break;
						}
						case XmlNodeType.EndElement:
						{
							if (keyWord != 1) { continue; }

							loading = false;
							break;
						}
						default:
						{
							continue;
						}
					}
				}
				}
			}
			#region Get properties

			// Each group is assigned only when its Get method yields an object, so groups never
			// mentioned keep the pattern's defaults. Because the body is read first, child
			// elements override attributes.
			TextAlignment alignment = GetTextAlignment("Alignment", properties); if (alignment != null) { pattern.Alignment = alignment; }
			Text.Indents indents = GetTextIndents("Indents", properties); if (indents != null) { pattern.Indents = indents; }
			Tabs tabs = GetTextTabs("Tabs", properties); if (tabs != null) { pattern.Tabs = tabs; }
			Borders borders = GetBorders("Borders", properties); if (borders != null) { pattern.Borders = borders; }
			Margins margins = GetMargins("Margins", properties); if (margins != null) { pattern.Margins = margins; }
			Paddings paddings = GetPaddings("Paddings", properties); if (paddings != null) { pattern.Paddings = paddings; }
			Background background = GetBackground("Background", properties); if (background != null) { pattern.Background = background; }

			#endregion

			_textPatterns.Add(id, pattern);
		}
		#endregion LoadTextPattern

		#region LoadTextTab
		/// <summary>
		/// Adds one tab stop. Offset defaults to 35 and Leader to Spaces when the attributes are
		/// absent.
		/// </summary>
		private void LoadTextTab(Tabs tabs)
		{
			float offset = GetAttribute("Offset", (float)35.0);
			LeaderFormat leader = (LeaderFormat)Enum.Parse(typeof(LeaderFormat), GetAttribute("Leader", "Spaces"), false);

			tabs.AddTab(offset, leader);
		}
		#endregion LoadTextTab

		#region LoadTextTabs
		/// <summary>
		/// Shorthand form: the first value becomes the default tab offset in points, and an
		/// optional second value names its leader. For example, {"20","Dots"} sets Default.Offset
		/// from ToPoints("20") and Default.Leader to Dots. An existing Tabs object in properties is
		/// reused, so later sources refine the same object.
		/// </summary>
		private static void LoadTextTabs(string category, PropertyCollection properties, string[] values)
		{
			if (values == null) { return; } int count = values.Length;
			if (count == 0) { return; } 

			Tabs tabs = (Tabs)properties.GetValue(category, (object)null); if (tabs == null) { tabs = new Tabs(); } properties.SetValue(category, tabs); 

			tabs.Default.Offset = Converter.ToPoints(values[0]); if (count == 1) { return; } 

			tabs.Default.Leader = (LeaderFormat)Enum.Parse(typeof(LeaderFormat), values[1], false);
		}
		#endregion LoadTextTabs

		#region LoadTextTabs
		/// <summary>
		/// With a non-empty path, reads Tabs.Offset and Tabs.Leader on the parent and stores Tabs
		/// only if either is present. With an empty path, used for the child element, Tabs is
		/// always stored. Nested Tab children mapped to 2 then add individual stops through
		/// LoadTextTab until the end tag mapped to 1.
		/// </summary>
		private void LoadTextTabs(string category, string path, PropertyCollection properties)
		{
			if (path.Length > 0) { path += "."; }

			Tabs tabs = (Tabs)properties.GetValue(category, (object)null); if (tabs == null) { tabs = new Tabs(); }

			if (this.ContainsAttribute(path + "Offset")) { tabs.Default.Offset = this.GetAttribute(path + "Offset", tabs.Default.Offset); properties.SetValue(category, tabs); }
			if (this.ContainsAttribute(path + "Leader")) { tabs.Default.Leader = (LeaderFormat)Enum.Parse(typeof(LeaderFormat), this.GetAttribute(path + "Leader", tabs.Default.Leader.ToString()), false); properties.SetValue(category, tabs); }

			if (path.Length == 0)
			{
				properties.SetValue(category, tabs);

				if (!_reader.IsEmptyElement)
				{
					while(true) {

					if (Next() == false)
					{
						return;
					}
					if (_textTabsSymbols.ContainsKey(_reader.Name))
					{
						short keyWord = _textTabsSymbols[_reader.Name];

						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
							{
								if (keyWord != 2) { continue; }

								LoadTextTab(tabs);

								break;
							}
							case XmlNodeType.EndElement:
							{
								if (keyWord != 1) { continue; }
								return;
							}
							default:
							{
								continue;
							}
						}
					}
					}
				}
			}
		}
		#endregion LoadTextTabs

		#region LoadTextTarget
		/// <summary>
		/// Name and Caption are null when absent and are passed to AddTarget as they are.
		/// </summary>
		private void LoadTextTarget(IText text)
		{
			string name = GetAttribute("Name", null);
			string caption = GetAttribute("Caption", null);

			text.AddTarget(name, caption);
		}
		#endregion LoadTextTarget

		#region LoadTOC
		/// <summary>
		/// Each child mapped to 2 creates a level through toc.AddLevel, which LoadTOCLevel then
		/// fills, so levels are created in document order. Other elements are skipped.
		/// </summary>
		private void LoadTOC(ITOC toc)
		{
			if (_reader.IsEmptyElement) { return; }

			while(true) {

				if (Next() == false)
				{
					return;
				}
				if (_tocSymbols.ContainsKey(_reader.Name))
				{
					short keyWord = _tocSymbols[_reader.Name];

					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
						{
							if (keyWord != 2) { continue; }

							LoadTOCLevel(toc.AddLevel());

							break;
						}
						case XmlNodeType.EndElement:
						{
							if (keyWord != 1) { continue; }
							return;
						}
						default:
						{
							continue;
						}
					}
				}
				}
		}
		#endregion LoadTOC

		#region LoadTOCLevel
		/// <summary>
		/// Leader defaults to Dots. Indents come from the shorthand attribute, dotted attributes
		/// and a child element mapped to 2, in that order, and are assigned only when GetIndents
		/// yields an object.
		/// </summary>
		private void LoadTOCLevel(ILevel level)
		{
			level.Style =  LoadStyle(level.Style);
			level.Leader = (LeaderFormat)Enum.Parse(typeof(LeaderFormat), GetAttribute("Leader", "Dots"), false);

			PropertyCollection properties = new PropertyCollection();
			LoadIndents("Indents", properties, Converter.Split(GetAttribute("Indents", null)));
			this.LoadIndents("Indents", "Indents", properties);

			if (!_reader.IsEmptyElement)
			{
				bool loading = true; while(loading) {

				if (Next() == false)
				{
					return;
				}
				if (_tocLevelSymbols.ContainsKey(_reader.Name))
				{
					short keyWord = _tocLevelSymbols[_reader.Name];

					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
						{
							if (keyWord != 2) { continue; }

							this.LoadIndents("Indents", "", properties);

							break;
						}
						case XmlNodeType.EndElement:
						{
							if (keyWord != 1) { continue; }
							loading = false;
							break;
						}
						default:
						{
							continue;
						}
					}
				}
				}
			}

			#region Get properties

			Indents indents = GetIndents("Indents", properties); if (indents != null) { level.Indents = indents; }

			#endregion
		}
		#endregion LoadTOCLevel

		#region LoadTree
		/// <summary>
		/// A known Pattern is applied first, so every later attribute overrides it; unknown pattern
		/// names are ignored. Width, Height and KeepSolid fall back to the tree's current values,
		/// which may come from the pattern.
		/// </summary>
		private void LoadTree(ITree tree)
		{
			string pattern = GetAttribute("Pattern", null);

			if (pattern != null && _treePatterns.ContainsKey(pattern)) { tree.ApplyPattern(_treePatterns[pattern]); }

			#region Attributes

			tree.Width = LoadWidth(tree.Width);
			tree.Height = LoadHeight(tree.Height);
			tree.KeepSolid = GetAttribute("KeepSolid", tree.KeepSolid);

			#region Properties

			PropertyCollection properties = new PropertyCollection();
			// When ContainsAttribute(name, "Default") holds, the shorthand is not parsed. For
			// Borders, a new Borders object replaces the current one; the other groups keep their
			// current values. Dotted attributes and child elements are still read afterwards and
			// can override either way.
			if (this.ContainsAttribute("Borders", "Default")) { tree.Borders = new Borders(); } else { LoadBorders("Borders", properties, Converter.Split(this.GetAttribute("Borders", null))); }
			if (!this.ContainsAttribute("Margins", "Default")) { LoadMargins("Margins", properties, Converter.Split(this.GetAttribute("Margins", null))); }
			if (!this.ContainsAttribute("Paddings", "Default")) { LoadPaddings("Paddings", properties, Converter.Split(this.GetAttribute("Paddings", null))); }
			if (!this.ContainsAttribute("Background", "Default")) { LoadBackground("Background", properties, Converter.Split(this.GetAttribute("Background", null))); }
			LoadBorders("Borders", "Borders", properties);
			this.LoadMargins("Margins", "Margins", properties);
			this.LoadPaddings("Paddings", "Paddings", properties);
			LoadBackground("Background", "Background", properties);

			#endregion

			#endregion

			if (!_reader.IsEmptyElement)
			{
				bool loading = true; while(loading) {

				if (Next() == false)
				{
					return;
				}
				if (_treeSymbols.ContainsKey(_reader.Name))
				{
					short keyWord = _treeSymbols[_reader.Name];

					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
						{
							switch(keyWord)
							{
								// Every Node child mapped to 2 is loaded into the same tree.Root.
								case 2: LoadTreeNode(tree.Root); break;
								case 3: LoadBorders("Borders", "", properties); break;
								case 4: this.LoadMargins("Margins", "", properties); break;
								case 5: this.LoadPaddings("Paddings", "", properties); break;
								case 6: LoadBackground("Background", "", properties); break;
							}
							break;
						}
						case XmlNodeType.EndElement:
						{
							if (keyWord != 1) { continue; }

							loading = false;
							break;
						}
						default:
						{
							continue;
						}
					}
				}
				}
			}
			#region Get properties

			// Applied after the body, so child elements win over attributes. Groups with nothing
			// set leave the tree's values untouched.
			Borders borders = GetBorders("Borders", properties); if (borders != null) { tree.Borders = borders; }
			Margins margins = GetMargins("Margins", properties); if (margins != null) { tree.Margins = margins; }
			Paddings paddings = GetPaddings("Paddings", properties); if (paddings != null) { tree.Paddings = paddings; }
			Background background = GetBackground("Background", properties); if (background != null) { tree.Background = background; }

			#endregion
		}
		#endregion LoadTree

		#endregion Private

		#endregion Methods
	}

	#endregion Reader
}
