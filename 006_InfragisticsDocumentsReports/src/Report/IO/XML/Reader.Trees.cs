/*
 * Reads the tree-related parts of an XML report description into report objects, along with a few
 * shared helpers for vertical borders and margins, widths, viewer flags and page settings. Most
 * Load methods follow the same order. First they read the element's own attributes, parsing a
 * shorthand value and then dotted path attributes into a PropertyCollection. If the element has
 * children, they walk them with Next() and dispatch each one through a symbol table keyed by
 * element name, stopping at the end tag mapped to symbol 1. Finally they turn the collected
 * properties into style objects and assign only the non-null ones. LoadTreePattern stores its
 * result in _treePatterns under the element's Id.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Tree;

namespace Infragistics.Documents.Reports.Report.IO.XML {
	internal partial class Reader {
		private void LoadTreeCaption(ICaption caption) {
			// Parsing is case-sensitive, so a Layout name with different casing or an unknown name
			// makes Enum.Parse throw. When the attribute is absent, the caption's current layout
			// is parsed back, so it stays unchanged.
			caption.Layout = (Layout) Enum.Parse(typeof(Layout), GetAttribute("Layout", caption.Layout.ToString()), false);
			caption.Width = LoadWidth(caption.Width);
			caption.Height = LoadHeight(caption.Height);
			caption.KeepSolid = GetAttribute("KeepSolid", caption.KeepSolid);
			PropertyCollection properties = new PropertyCollection();
			// The shorthand attribute value is split into parts first, and the dotted attributes
			// under the "Alignment" path are read next. Both write into the same collection, which
			// is only converted after the child elements are read.
			LoadAlignment("Alignment", properties, Utils.Converter.Split(GetAttribute("Alignment", null)));
			LoadAlignment("Alignment", "Alignment", properties);
			// "Default" replaces the borders with a new Borders object and skips the shorthand.
			// Dotted attributes and child Borders elements can still set borders, which then
			// overwrite this object when the properties are applied.
			if (ContainsAttribute("Borders", "Default")) {
				caption.Borders = new Borders();
			} else {
				LoadBorders("Borders", properties, Utils.Converter.Split(GetAttribute("Borders", null)));
			}
			// For margins, paddings and background, "Default" only skips the shorthand and creates
			// no new object. If nothing else sets them, the caption keeps its current value.
			if (!ContainsAttribute("Margins", "Default")) {
				LoadMargins("Margins", properties, Utils.Converter.Split(GetAttribute("Margins", null)));
			}
			if (!ContainsAttribute("Paddings", "Default")) {
				LoadPaddings("Paddings", properties, Utils.Converter.Split(GetAttribute("Paddings", null)));
			}
			if (!ContainsAttribute("Background", "Default")) {
				LoadBackground("Background", properties, Utils.Converter.Split(GetAttribute("Background", null)));
			}
			LoadBorders("Borders", "Borders", properties);
			LoadMargins("Margins", "Margins", properties);
			LoadPaddings("Paddings", "Paddings", properties);
			LoadBackground("Background", "Background", properties);
			ContentAlignment alignment;
			Borders borders;
			Margins margins;
			Paddings paddings;
			Background background;
			// An empty element has no children and no separate end tag, so the loop is skipped and
			// the collected properties are applied directly.
			if (!_reader.IsEmptyElement) {
				bool process = true;
				while (process) {
					// At end of input the method returns here, before the collected properties are
					// applied to the caption.
					if (!Next()) return;
					// Names not in the table are skipped, but the loop still walks into their
					// children. A known element nested inside an unknown one is therefore
					// processed as if it were a direct child.
					if (_treeCaptionSymbols.ContainsKey(_reader.Name)) {
						short symbol = _treeCaptionSymbols[_reader.Name];
						switch (_reader.NodeType) {
						case XmlNodeType.Element:
							switch (symbol) {
							case 2:
								// An empty path makes the loader read this child element's plain
								// attribute names, with no prefix.
								LoadAlignment("Alignment", "", properties);
								break;
							case 3:
								LoadBorders("Borders", "", properties);
								break;
							case 4:
								LoadMargins("Margins", "", properties);
								break;
							case 5:
								LoadPaddings("Paddings", "", properties);
								break;
							case 6:
								LoadBackground("Background", "", properties);
								break;
							case 7:
								// Each content case first adds an item to the caption, then passes
								// the new item to its loader, which reads the rest of this same
								// element.
								LoadQuickText(caption.AddQuickText(GetAttribute("Content", null)));
								break;
							case 8:
								{
									string _source = GetAttribute("Source", null);
									// Converter and Compressor are optional split attributes; the
									// image is then resolved from Source with whatever they
									// produce.
									Graphics.ImageConverter _converter = LoadImageConverter(Utils.Converter.Split(GetAttribute("Converter", null)));
									Graphics.ImageCompressor _compressor = LoadImageCompressor(Utils.Converter.Split(GetAttribute("Compressor", null)));
									Graphics.Image _image = GetImage(_source, _converter, _compressor);
									LoadQuickImage(caption.AddQuickImage(_image));
									break;
								}
							case 9:
								LoadQuickList(caption.AddQuickList());
								break;
							case 10:
								LoadQuickTable(caption.AddQuickTable());
								break;
							case 11:
								LoadText(caption.AddText());
								break;
							case 12:
								{
									string _source = GetAttribute("Source", null);
									Graphics.ImageConverter _converter = LoadImageConverter(Utils.Converter.Split(GetAttribute("Converter", null)));
									Graphics.ImageCompressor _compressor = LoadImageCompressor(Utils.Converter.Split(GetAttribute("Compressor", null)));
									Graphics.Image _image = GetImage(_source, _converter, _compressor);
									LoadImage(caption.AddImage(_image));
									break;
								}
							case 13:
								LoadMetafile(caption.AddMetafile(GetMetafile(GetAttribute("Source", null))));
								break;
							case 14:
								LoadRule(caption.AddRule());
								break;
							case 15:
								LoadGap(caption.AddGap());
								break;
							case 16:
								LoadGroup(caption.AddGroup());
								break;
							case 17:
								LoadChain(caption.AddChain());
								break;
							case 18:
								LoadBand(caption.AddBand());
								break;
							case 19:
								LoadTable(caption.AddTable());
								break;
							case 20:
								LoadGrid(caption.AddGrid());
								break;
							case 21:
								LoadFlow(caption.AddFlow());
								break;
							case 22:
								LoadList(caption.AddList());
								break;
							case 23:
								LoadTree(caption.AddTree());
								break;
							case 24:
								LoadSite(caption.AddSite());
								break;
							case 25:
								LoadCanvas(caption.AddCanvas());
								break;
							case 26:
								LoadRotator(caption.AddRotator());
								break;
							case 27:
								LoadContainer(caption.AddContainer(GetAttribute("Name", null)));
								break;
							case 28:
								// The container is looked up by name in _containers, so the
								// Container element it refers to must have been loaded earlier in
								// the document.
								LoadCondition(caption.AddCondition(_containers[GetAttribute("Container", null)], GetAttribute("Fit", false)));
								break;
							case 29:
								LoadStretcher(caption.AddStretcher());
								break;
							case 30:
								// Dummy and page break items read no further attributes or
								// children.
								caption.AddDummy();
								break;
							case 31:
								caption.AddPageBreak();
								break;
							case 32:
								LoadTOC(caption.AddTOC());
								break;
							case 33:
								LoadIndex(caption.AddIndex());
								break;
							}
							break;
						case XmlNodeType.EndElement:
							// Only the end tag mapped to symbol 1 stops the loop; end tags of
							// other known children are passed over.
							if (symbol == 1) process = false;
							break;
						}
					}
				}
			}
			// Each getter builds its value from the collected properties. A null result leaves the
			// caption's existing value in place.
			alignment = GetContentAlignment("Alignment", properties);
			borders = GetBorders("Borders", properties);
			margins = GetMargins("Margins", properties);
			paddings = GetPaddings("Paddings", properties);
			background = GetBackground("Background", properties);
			if (alignment != null) caption.Alignment = alignment;
			if (borders != null) caption.Borders = borders;
			if (margins != null) caption.Margins = margins;
			if (paddings != null) caption.Paddings = paddings;
			if (background != null) caption.Background = background;
		}

		/// <summary>
		/// Unlike LoadTreeCaption, Layout defaults to "Vertical" rather than the current value,
		/// there is no "Default" keyword, and only style children are accepted, no content.
		/// </summary>
		private void LoadTreeCaptionPattern(TreeCaptionPattern caption) {
			caption.Layout = (Layout) Enum.Parse(typeof(Layout), GetAttribute("Layout", "Vertical"), false);
			PropertyCollection properties = new PropertyCollection();
			LoadAlignment("Alignment", properties, Utils.Converter.Split(GetAttribute("Alignment", null)));
			LoadAlignment("Alignment", "Alignment", properties);
			LoadBorders("Borders", properties, Utils.Converter.Split(GetAttribute("Borders", null)));
			LoadBorders("Borders", "Borders", properties);
			LoadMargins("Margins", properties, Utils.Converter.Split(GetAttribute("Margins", null)));
			LoadMargins("Margins", "Margins", properties);
			LoadPaddings("Paddings", properties, Utils.Converter.Split(GetAttribute("Paddings", null)));
			LoadPaddings("Paddings", "Paddings", properties);
			LoadBackground("Background", properties, Utils.Converter.Split(GetAttribute("Background", null)));
			LoadBackground("Background", "Background", properties);
			ContentAlignment alignment;
			Borders borders;
			Margins margins;
			Paddings paddings;
			Background background;
			if (!_reader.IsEmptyElement) {
				bool process = true;
				while (process) {
					if (!Next()) return;
					if (_treeCaptionPatternSymbols.ContainsKey(_reader.Name)) {
						short symbol = _treeCaptionPatternSymbols[_reader.Name];
						switch (_reader.NodeType) {
						case XmlNodeType.Element:
							switch (symbol) {
							case 2:
								LoadAlignment("Alignment", "", properties);
								break;
							case 3:
								LoadBorders("Borders", "", properties);
								break;
							case 4:
								LoadMargins("Margins", "", properties);
								break;
							case 5:
								LoadPaddings("Paddings", "", properties);
								break;
							case 6:
								LoadBackground("Background", "", properties);
								break;
							}
							break;
						case XmlNodeType.EndElement:
							if (symbol == 1) process = false;
							break;
						}
					}
				}
			}
			alignment = GetContentAlignment("Alignment", properties);
			borders = GetBorders("Borders", properties);
			margins = GetMargins("Margins", properties);
			paddings = GetPaddings("Paddings", properties);
			background = GetBackground("Background", properties);
			if (alignment != null) caption.Alignment = alignment;
			if (borders != null) caption.Borders = borders;
			if (margins != null) caption.Margins = margins;
			if (paddings != null) caption.Paddings = paddings;
			if (background != null) caption.Background = background;
		}

		/// <summary>
		/// Tree lines are stored as a pen under the given category, so the shorthand form accepts
		/// whatever LoadPen accepts.
		/// </summary>
		private void LoadTreeLines(string category, PropertyCollection properties, string[] values) {
			LoadPen(category, properties, values);
		}
 
		private void LoadTreeLines(string category, string path, PropertyCollection properties) {
			LoadPen(category, path, properties);
		}

		/// <summary>
		/// Indent, Interval and KeepSolid fall back to the node's current values when their
		/// attributes are absent.
		/// </summary>
		private void LoadTreeNode(INode node) {
			node.Indent = GetAttribute("Indent", node.Indent);
			node.Interval = GetAttribute("Interval", node.Interval);
			node.KeepSolid = GetAttribute("KeepSolid", node.KeepSolid);
			PropertyCollection properties = new PropertyCollection();
			// "Default" replaces the lines with a new Lines object. Dotted attributes and child
			// Lines elements can still override it later.
			if (ContainsAttribute("Lines", "Default")) {
				node.Lines = new Infragistics.Documents.Reports.Report.Tree.Lines();
			} else {
				LoadTreeLines("Lines", properties, Utils.Converter.Split(GetAttribute("Lines", null)));
			}
			LoadTreeLines("Lines", "Lines", properties);
			Infragistics.Documents.Reports.Report.Tree.Lines lines;
			if (!_reader.IsEmptyElement) {
				bool process = true;
				while (process) {
					if (!Next()) return;
					if (_treeNodeSymbols.ContainsKey(_reader.Name)) {
						short symbol = _treeNodeSymbols[_reader.Name];
						switch (_reader.NodeType) {
						case XmlNodeType.Element:
							switch (symbol) {
							case 1:
								// A nested node element is added as a child and loaded
								// recursively; the recursive call consumes that element's own end
								// tag. For example, with an outer Node element wrapping an empty
								// inner Node element, the inner call returns at once, and the
								// outer loop's next read is its own end tag, which stops it.
								LoadTreeNode(node.AddNode());
								break;
							case 2:
								// The caption element loads into the node's existing caption
								// object rather than adding a new one.
								LoadTreeCaption(node.Caption);
								break;
							case 3:
								LoadTreeLines("Lines", "", properties);
								break;
							}
							break;
						case XmlNodeType.EndElement:
							if (symbol == 1) process = false;
							break;
						}
					}
				}
			}
			// Lines are applied only if something in the collection produced a non-null value.
			lines = GetTreeLines("Lines", properties);
			if (lines != null) node.Lines = lines;
		}

		private void LoadTreeNodePattern(TreeNodePattern node) {
			// Indent and Interval default to fixed 10 and 5, not to the pattern's current values.
			node.Indent = GetAttribute("Indent", 10F);
			node.Interval = GetAttribute("Interval", 5F);
			PropertyCollection properties = new PropertyCollection();
			LoadTreeLines("Lines", properties, Utils.Converter.Split(GetAttribute("Lines", null)));
			LoadTreeLines("Lines", "Lines", properties);
			Infragistics.Documents.Reports.Report.Tree.Lines lines;
			if (!_reader.IsEmptyElement) {
				bool process = true;
				while (process) {
					if (!Next()) return;
					if (_treeNodePatternSymbols.ContainsKey(_reader.Name)) {
						short symbol = _treeNodePatternSymbols[_reader.Name];
						switch (_reader.NodeType) {
						case XmlNodeType.Element:
							switch (symbol) {
							case 2:
								LoadTreeCaptionPattern(node.Caption);
								break;
							case 3:
								LoadTreeLines("Lines", "", properties);
								break;
							}
							break;
						case XmlNodeType.EndElement:
							if (symbol == 1) process = false;
							break;
						}
					}
				}
			}
			lines = GetTreeLines("Lines", properties);
			if (lines != null) node.Lines = lines;
		}

		private void LoadTreePattern() {
			// The Id is read before the children are walked, because reading moves the reader off
			// this element and its attributes.
			string id = GetAttribute("Id", null);
			TreePattern pattern = new TreePattern();
			PropertyCollection properties = new PropertyCollection();
			LoadBorders("Borders", properties, Utils.Converter.Split(GetAttribute("Borders", null)));
			LoadBorders("Borders", "Borders", properties);
			LoadMargins("Margins", properties, Utils.Converter.Split(GetAttribute("Margins", null)));
			LoadMargins("Margins", "Margins", properties);
			LoadPaddings("Paddings", properties, Utils.Converter.Split(GetAttribute("Paddings", null)));
			LoadPaddings("Paddings", "Paddings", properties);
			LoadBackground("Background", properties, Utils.Converter.Split(GetAttribute("Background", null)));
			LoadBackground("Background", "Background", properties);
			Borders borders;
			Margins margins;
			Paddings paddings;
			Background background;
			if (!_reader.IsEmptyElement) {
				bool process = true;
				while (process) {
					if (!Next()) return;
					if (_treePatternSymbols.ContainsKey(_reader.Name)) {
						short symbol = _treePatternSymbols[_reader.Name];
						switch (_reader.NodeType) {
						case XmlNodeType.Element:
							switch (symbol) {
							case 2:
								LoadBorders("Borders", "", properties);
								break;
							case 3:
								LoadMargins("Margins", "", properties);
								break;
							case 4:
								LoadPaddings("Paddings", "", properties);
								break;
							case 5:
								LoadBackground("Background", "", properties);
								break;
							case 6:
								// The nested node pattern is loaded into the pattern's existing
								// Node object.
								LoadTreeNodePattern(pattern.Node);
								break;
							}
							break;
						case XmlNodeType.EndElement:
							if (symbol == 1) process = false;
							break;
						}
					}
				}
			}
			borders = GetBorders("Borders", properties);
			margins = GetMargins("Margins", properties);
			paddings = GetPaddings("Paddings", properties);
			background = GetBackground("Background", properties);
			if (borders != null) pattern.Borders = borders;
			if (margins != null) pattern.Margins = margins;
			if (paddings != null) pattern.Paddings = paddings;
			if (background != null) pattern.Background = background;
			// This step is reached only after the closing tag; at end of input the method returns
			// early and the pattern is never registered.
			_treePatterns.Add(id, pattern);
		}

		/// <summary>
		/// The font's name, size and brush are kept, and Underline is added to the existing style
		/// flags. Nested bold, italic and caps elements receive this underlined style, so the
		/// effects combine.
		/// </summary>
		private void LoadUnderlinedText(IText text, Style style, Hyperlink hyperlink) {
			Graphics.Font font = style.Font;
			Graphics.Brush brush = style.Brush;
			style = GetStyle(GetFont(font.Name, font.Size, font.Style | Graphics.FontStyle.Underline, null), brush);
			if (_reader.IsEmptyElement) return;
			// This loop uses _reader.Read rather than Next, because text and whitespace nodes
			// carry the content here. Text inside unknown elements is still added with the
			// underlined style.
			while (true) {
				if (_reader.EOF) return;
				_reader.Read();
				switch (_reader.NodeType) {
				case XmlNodeType.Text:
				case XmlNodeType.Whitespace:
					text.AddContent(_reader.Value, style, hyperlink);
					break;
				case XmlNodeType.Element:
					if (_underlinedTextSymbols.ContainsKey(_reader.Name))
						switch (_underlinedTextSymbols[_reader.Name]) {
						case 2:
							LoadBoldText(text, style, hyperlink);
							break;
						case 3:
							LoadItalicText(text, style, hyperlink);
							break;
						case 4:
							LoadAllCapsText(text, style, hyperlink);
							break;
						case 5:
							LoadSmallCapsText(text, style, hyperlink);
							break;
						case 6:
							LoadTextInjector(text, style, hyperlink);
							break;
						}
					break;
				case XmlNodeType.EndElement:
					if (_underlinedTextSymbols.ContainsKey(_reader.Name) && _underlinedTextSymbols[_reader.Name] == 1) return;
					break;
				}
			}
		}

		/// <summary>
		/// The same shorthand values are applied to both the top and bottom borders.
		/// </summary>
		private void LoadVerticalBorders(string category, PropertyCollection properties, string[] values) {
			if (values == null || values.Length == 0) return;
			LoadBorder(category + "Top", properties, values);
			LoadBorder(category + "Bottom", properties, values);
		}

		private void LoadVerticalBorders(string category, string path, PropertyCollection properties) {
			LoadBorder(category + "Top", path, properties);
			LoadBorder(category + "Bottom", path, properties);
		}

		/// <summary>
		/// One value sets both Top and Bottom, and two values set Top then Bottom; any other count
		/// sets nothing. For example, {"5","10"} stores ToPoints("5") under category.Top and
		/// ToPoints("10") under category.Bottom.
		/// </summary>
		private static void LoadVerticalMargins(string category, PropertyCollection properties, string[] values) {
			if (values == null || values.Length == 0) return;
			category += ".";
			switch (values.Length) {
			case 1:
				properties.SetValue(category + "Top", Utils.Converter.ToPoints(values[0]));
				properties.SetValue(category + "Bottom", Utils.Converter.ToPoints(values[0]));
				break;
			case 2:
				properties.SetValue(category + "Top", Utils.Converter.ToPoints(values[0]));
				properties.SetValue(category + "Bottom", Utils.Converter.ToPoints(values[1]));
				break;
			}
		}

		private void LoadVerticalMargins(string category, string path, PropertyCollection properties) {
			category += ".";
			// With path "Margins" the attributes read are "Margins.Top" and "Margins.Bottom"; with
			// an empty path they are plain "Top" and "Bottom".
			if (path.Length > 0) path += ".";
			// An absent attribute leaves its key unset, so a value already stored from the
			// shorthand is kept.
			if (ContainsAttribute(path + "Top")) {
				properties.SetValue(category + "Top", GetAttribute(path + "Top", 0F));
			}
			if (ContainsAttribute(path + "Bottom")) {
				properties.SetValue(category + "Bottom", GetAttribute(path + "Bottom", 0F));
			}
		}

		private void LoadViewer(Preferences.PDF.IViewer viewer) {
			// Each viewer flag falls back to its current value when its attribute is absent.
			viewer.HideToolbar = GetAttribute("HideToolbar", viewer.HideToolbar);
			viewer.HideMenubar = GetAttribute("HideMenubar", viewer.HideMenubar);
			viewer.HideWindowUI = GetAttribute("HideWindowUI", viewer.HideWindowUI);
			viewer.FitWindow = GetAttribute("FitWindow", viewer.FitWindow);
			viewer.CenterWindow = GetAttribute("CenterWindow", viewer.CenterWindow);
		}

		private Width LoadWidth(Width defaultValue) {
			// This reads the raw attribute, which is null when it is absent, so a missing Width
			// returns defaultValue. The keyword comparisons are exact and case-sensitive.
			string width = _reader.GetAttribute("Width");
			if (width != null) {
				if (width.Equals("Auto")) return AutoWidth.Instance;
				if (width.Equals("Max")) return MaxWidth.Instance;
				// In the bracketed form, the relative part is the text before '%'. The text
				// between '[' and the final ']' is split, and its first two parts are converted to
				// points and passed with the relative value.
				if (width.EndsWith("]")) {
					int percentIndex = width.IndexOf('%');
					int bracketIndex = width.IndexOf('[');
					string rel = width.Substring(0, percentIndex).Trim();
					string fix = width.Substring(bracketIndex + 1, width.Length - bracketIndex - 2).Trim();
					string[] fixedValues = Utils.Converter.Split(fix);
					return new RelativeWidth(
						Convert.ToSingle(rel, Utils.Converter.NumberFormatInfo),
						Utils.Converter.ToPoints(fixedValues[0]),
						Utils.Converter.ToPoints(fixedValues[1])
						);
				}
				// A plain percentage drops the trailing '%' and parses the rest with the
				// converter's number format. For example, "25 %" becomes "25" and then
				// RelativeWidth(25).
				if (width.EndsWith("%")) {
					width = width.Substring(0, width.Length - 1);
					width = width.Trim();
					return new RelativeWidth(Convert.ToSingle(width, Utils.Converter.NumberFormatInfo));
				}
				// Any other text is treated as a fixed size and converted to points.
				return new FixedWidth(Utils.Converter.ToPoints(width));
			}
			return defaultValue;
		}

		/// <summary>
		/// Skips text, whitespace, comments and every other node type, stopping only on a start or
		/// end tag. It returns false once the reader reaches end of input.
		/// </summary>
		private bool Next() {
			while (!_reader.EOF) {
				_reader.Read();
				if (_reader.NodeType == XmlNodeType.Element || _reader.NodeType == XmlNodeType.EndElement) return true;
			}
			return false;
		}

		/// <summary>
		/// Each coordinate is re-stored as GetValue returns it, with x or y passed as the fallback,
		/// so a value already in the collection is kept.
		/// </summary>
		private static void SetPoint(string category, PropertyCollection properties, float x, float y) {
			category += ".";
			properties.SetValue(category + "X", properties.GetValue(category + "X", x));
			properties.SetValue(category + "Y", properties.GetValue(category + "Y", y));
		}

		/// <summary>
		/// The "PageSpacings" category is applied to PageMargins. As elsewhere, only non-null
		/// results replace the section's current values.
		/// </summary>
		private void UpdateProperties(Section.ISection section, PropertyCollection properties) {
			PageSize size = GetPageSize("PageSize", properties);
			ContentAlignment alignment = GetContentAlignment("PageAlignment", properties);
			Borders borders = GetBorders("PageBorders", properties);
			Margins margins = GetMargins("PageSpacings", properties);
			Paddings paddings = GetPaddings("PagePaddings", properties);
			Background background = GetBackground("PageBackground", properties);
			if (size != null) section.PageSize = size;
			if (alignment != null) section.PageAlignment = alignment;
			if (borders != null) section.PageBorders = borders;
			if (margins != null) section.PageMargins = margins;
			if (paddings != null) section.PagePaddings = paddings;
			if (background != null) section.PageBackground = background;
		}
	}
}
