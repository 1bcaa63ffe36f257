/*
 * Reads report elements from the shared XML reader into the report object model: italic text runs,
 * labels, lines, line numbering, lists with their items and patterns, metafiles, and section
 * pages. Most loaders first read scalar attributes. They then build up box properties such as
 * bullets, borders, margins, paddings, background, font, brush and pen in a PropertyCollection.
 * Each source is applied in turn: a shorthand attribute split by Converter.Split, then dotted
 * attributes, then matching child elements, so a later source replaces keys set by an earlier one.
 * Each loader then walks its children through a per-element symbol table, where index 1 on an end
 * element closes the element and other indices dispatch to nested loaders. Collected properties
 * are built into objects and assigned only when non-null.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Xml;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Report.Shapes;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Tree;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Utils;
using MFONT = System.Drawing.Font;
using MFONTSTYLE = System.Drawing.FontStyle;

namespace Infragistics.Documents.Reports.Report.IO.XML
{
	using Image = Infragistics.Documents.Reports.Graphics.Image;
	using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
	internal partial class Reader
	{
		/// <summary>
		/// Adds the content of an italic element to text, using a style whose font keeps the
		/// caller's name, size and flags with Italic added, and whose brush is unchanged. Nested
		/// formatting elements found in _italicTextSymbols (indices 2 to 6) go to their own
		/// loaders, which receive the italic style as their starting point. Unlike the other
		/// loaders here, it calls _reader.Read directly, so it sees every node type.
		/// </summary>
		private void LoadItalicText(IText text, Style style, Hyperlink hyperlink)
		{
			Font font = style.Font;
			Brush brush = style.Brush;
			// Reassigning the parameter only changes the local style. The caller's style stays as
			// it was, so text after this element returns to the outer formatting.
			style = GetStyle(GetFont(font.Name, font.Size, font.Style | Graphics.FontStyle.Italic, null), brush);

			// An empty element has no closing tag to wait for, so nothing is read and no text is
			// added.
			if (!_reader.IsEmptyElement)
			{
				while (true)
				{
					// Without this check an unclosed italic element would keep calling Read at end
					// of input forever.
					if (_reader.EOF)
					{
						break;
					}

					_reader.Read();
					switch (_reader.NodeType)
					{
						// Whitespace nodes are kept so spacing between words inside the run
						// survives. Text inside elements not found in the symbol table also lands
						// here, because those elements are skipped but their child nodes are still
						// read.
						case XmlNodeType.Text:
						case XmlNodeType.Whitespace:
						{
							text.AddContent(_reader.Value, style, hyperlink);
							break;
						}
						case XmlNodeType.Element:
						{
							if (_italicTextSymbols.ContainsKey(_reader.Name))
							{
								switch (_italicTextSymbols[_reader.Name])
								{
									case 2:
									{
										LoadBoldText(text, style, hyperlink);
										break;
									}
									case 3:
									{
										LoadUnderlinedText(text, style, hyperlink);
										break;
									}
									case 4:
									{
										LoadAllCapsText(text, style, hyperlink);
										break;
									}
									case 5:
									{
										LoadSmallCapsText(text, style, hyperlink);
										break;
									}
									case 6:
									{
										LoadTextInjector(text, style, hyperlink);
										break;
									}
								}
							}
							break;
						}
						// Only an end tag that maps to index 1 ends the run. Any other closing tag
						// is passed over and reading goes on.
						case XmlNodeType.EndElement:
						{
							if (_italicTextSymbols.ContainsKey(_reader.Name))
							{
								if (_italicTextSymbols[_reader.Name] == 1)
								{
									return;
								}
							}
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Fills a shape label. Position, text and angle come straight from attributes with zero or
		/// null fallbacks. Font and brush are built from the shorthand attribute, then the dotted
		/// attributes, then Font and Brush child elements, and are assigned after the closing tag.
		/// </summary>
		private void LoadLabel(ILabel label)
		{
			label.X = GetAttribute("X", 0f);
			label.Y = GetAttribute("Y", 0f);
			label.Text = GetAttribute("Text", null);
			label.Angle = GetAttribute("Angle", 0f);

			PropertyCollection repository = new PropertyCollection();
			// Font and brush are layered in order: the split shorthand first, then the
			// "Font."-prefixed attributes from the second call. A child element read later with an
			// empty path can override both.
			LoadFont("Font", repository, Converter.Split(GetAttribute("Font", null)));
			LoadFont("Font", "Font", repository);
			LoadBrush("Brush", repository, Converter.Split(GetAttribute("Brush", null)));
			LoadBrush("Brush", "Brush", repository);

			if (!_reader.IsEmptyElement)
			{
				bool loop = true;
				while (loop)
				{
					// When Next reports no more nodes the method returns here, and the font and
					// brush assignments below are not reached.
					if (!Next())
					{
						return;
					}

					if (_labelSymbols.ContainsKey(_reader.Name))
					{
						short index = _labelSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
							{
								switch (index)
								{
									case 2:
									{
										// The empty path makes LoadFont read the child element's
										// own bare attributes into the same "Font." keys.
										LoadFont("Font", "", repository);
										break;
									}
									case 3:
									{
										LoadBrush("Brush", "", repository);
										break;
									}
								}
								break;
							}
							case XmlNodeType.EndElement:
							{
								if (index == 1)
								{
									loop = false;
								}
								break;
							}
						}
					}
				}
			}
			// Font and brush are built only after every child has been read, so the last value
			// written for each key is the one used.
			label.Font = GetFont("Font", repository);
			label.Brush = GetBrush("Brush", repository);
		}

		/// <summary>
		/// Fills a line shape from its endpoint attributes, where a missing coordinate becomes 0.
		/// The pen comes from the split Pen shorthand and from any Pen child elements. Dotted Pen
		/// attributes on the line element itself are not read in this method.
		/// </summary>
		private void LoadLine(Infragistics.Documents.Reports.Report.Shapes.ILine line)
		{
			line.X1 = GetAttribute("X1", 0f);
			line.Y1 = GetAttribute("Y1", 0f);
			line.X2 = GetAttribute("X2", 0f);
			line.Y2 = GetAttribute("Y2", 0f);

			PropertyCollection repository = new PropertyCollection();
			LoadPen("Pen", repository, Converter.Split(GetAttribute("Pen", null)));

			if (!_reader.IsEmptyElement)
			{
				bool loop = true;
				while (loop)
				{
					if (!Next())
					{
						return;
					}

					if (_lineSymbols.ContainsKey(_reader.Name))
					{
						short index = _lineSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
							{
								if (index == 2)
								{
									// A Pen child overwrites pen keys the shorthand already set,
									// because it is loaded afterwards into the same repository.
									LoadPen("Pen", "", repository);
								}
								break;
							}
							case XmlNodeType.EndElement:
							{
								if (index == 1)
								{
									loop = false;
								}
								break;
							}
						}
					}
				}
			}
			line.Pen = GetPen("Pen", repository);
		}

		/// <summary>
		/// Each GetAttribute call falls back to the value a new SectionLineNumbering already holds,
		/// so absent attributes keep the constructor defaults. It reads only attributes and does
		/// not move the reader past the element.
		/// </summary>
		private SectionLineNumbering LoadLineNumbering()
		{
			SectionLineNumbering numbering = new SectionLineNumbering();
			numbering.Style = LoadStyle(numbering.Style);
			numbering.First = GetAttribute("First", numbering.First);
			numbering.Continue = GetAttribute("Continue", numbering.Continue);
			numbering.OffsetX = GetAttribute("OffsetX", numbering.OffsetX);
			numbering.OffsetY = GetAttribute("OffsetY", numbering.OffsetY);
			return numbering;
		}

		/// <summary>
		/// Loads a list in a fixed order. A registered pattern goes in first, then list attributes
		/// and box properties, then child elements including the list items. Pattern values
		/// therefore hold only where the element does not override them.
		/// </summary>
		private void LoadList(IList list)
		{
			String patternId = GetAttribute("Pattern", null);
			// The pattern must already be stored by LoadListPattern under the same Id. If the Id
			// is unknown or absent, the pattern step is skipped without error.
			if (patternId != null && _listPatterns.ContainsKey(patternId))
			{
				list.ApplyPattern(_listPatterns[patternId]);
			}

			// Fallbacks are the list's current values, so an attribute missing from the element
			// leaves whatever the pattern set.
			list.StartNumber = GetAttribute("StartNumber", list.StartNumber);
			list.Interval = GetAttribute("Interval", list.Interval);
			list.Width = LoadWidth(list.Width);
			list.Height = LoadHeight(list.Height);
			list.KeepSolid = GetAttribute("KeepSolid", list.KeepSolid);

			PropertyCollection repository = new PropertyCollection();
			// With the Default form, Bullets and Borders are replaced by new instances. Margins,
			// Paddings and Background only skip their shorthand, so they keep their current values
			// unless dotted attributes or children set them.
			if (ContainsAttribute("Bullets", "Default"))
			{
				list.Bullets = new Bullets();
			}
			else
			{
				LoadListBullets("Bullets", repository, Converter.Split(GetAttribute("Bullets", null)));
			}

			if (ContainsAttribute("Borders", "Default"))
			{
				list.Borders = new Borders();
			}
			else
			{
				LoadBorders("Borders", repository, Converter.Split(GetAttribute("Borders", null)));
			}

			if (!ContainsAttribute("Margins", "Default"))
			{
				LoadMargins("Margins", repository, Converter.Split(GetAttribute("Margins", null)));
			}

			if (!ContainsAttribute("Paddings", "Default"))
			{
				LoadPaddings("Paddings", repository, Converter.Split(GetAttribute("Paddings", null)));
			}

			if (!ContainsAttribute("Background", "Default"))
			{
				LoadBackground("Background", repository, Converter.Split(GetAttribute("Background", null)));
			}

			// Dotted attributes are read even after a Default reset. For example,
			// Bullets="Default" together with Bullets.Indent would still leave a non-null bullets
			// result below, and that result replaces the fresh instance.
			LoadListBullets("Bullets", "Bullets", repository);
			LoadBorders("Borders", "Borders", repository);
			LoadMargins("Margins", "Margins", repository);
			LoadPaddings("Paddings", "Paddings", repository);
			LoadBackground("Background", "Background", repository);

			if (!_reader.IsEmptyElement)
			{
				bool loop = true;
				while (loop)
				{
					if (!Next())
					{
						return;
					}

					if (_listSymbols.ContainsKey(_reader.Name))
					{
						short index = _listSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
							{
								switch (index)
								{
									case 2:
									{
										LoadListBullets("Bullets", "", repository);
										break;
									}
									case 3:
									{
										LoadBorders("Borders", "", repository);
										break;
									}
									case 4:
									{
										LoadMargins("Margins", "", repository);
										break;
									}
									case 5:
									{
										LoadPaddings("Paddings", "", repository);
										break;
									}
									case 6:
									{
										LoadBackground("Background", "", repository);
										break;
									}
									case 7:
									{
										// Each list item child creates a new item with AddItem and
										// loads it recursively. Items therefore appear in document
										// order, mixed in among any box-property children.
										LoadListItem(list.AddItem());
										break;
									}
								}
								break;
							}
							case XmlNodeType.EndElement:
							{
								if (index == 1)
								{
									loop = false;
								}
								break;
							}
						}
					}
				}
			}

			//
			// Precheck if any properties are set - after deserialization from XML string all 
			//	'optional' properties are null but that's not expected when an object is created Inline!
			//

			Infragistics.Documents.Reports.Report.List.Bullets b = GetListBullets("Bullets", repository);
			Borders Borders = GetBorders("Borders", repository);
			Margins Margins = GetMargins("Margins", repository);
			Paddings Paddings = GetPaddings("Paddings", repository);
			Background Background = GetBackground("Background", repository);

			// Null results are skipped so values from the pattern, a Default reset or the list's
			// own defaults are not wiped out.
			if (b != null)
			{
				list.Bullets = b;
			}

			if (Borders != null)
			{
				list.Borders = Borders;
			}


			if (Margins != null)
			{
				list.Margins = Margins;
			}


			if (Paddings != null)
			{
				list.Paddings = Paddings;
			}


			if (Background != null)
			{
				list.Background = Background;
			}
		}

		/// <summary>
		/// Expands the split Bullets shorthand by position: one value sets Type, two add Style, and
		/// three add Indent, which is converted with Converter.ToPoints. For example, a three-value
		/// split writes Bullets.Type, Bullets.Style and Bullets.Indent. A null or empty array, or
		/// four or more values, matches no case and writes nothing.
		/// </summary>
		private static void LoadListBullets(String category, PropertyCollection properties, String[] values)
		{
			if (values == null || values.Length == 0)
			{
				return;
			}

			category += ".";
			switch (values.Length)
			{
				case 1:
				{
					properties.SetValue(category + "Type", values[0]);
					break;
				}
				case 2:
				{
					properties.SetValue(category + "Type", values[0]);
					properties.SetValue(category + "Style", values[1]);
					break;
				}
				case 3:
				{
					properties.SetValue(category + "Type", values[0]);
					properties.SetValue(category + "Style", values[1]);
					properties.SetValue(category + "Indent", Converter.ToPoints(values[2]));
					break;
				}
			}
		}

		/// <summary>
		/// Reads bullet attributes under the given path into keys under category. A path of
		/// "Bullets" reads Bullets.Type from the parent element, and an empty path reads a bare
		/// Type from a Bullets child element. Each key is written only when its attribute exists,
		/// so values from the shorthand are not erased by missing attributes.
		/// </summary>
		private void LoadListBullets(String category, String path, PropertyCollection properties)
		{
			category += ".";
			if (path.Length > 0)
			{
				path += ".";
			}

			if (ContainsAttribute(path + "Type"))
			{
				properties.SetValue(category + "Type", GetAttribute(path + "Type", "BlackCircle"));
			}

			if (ContainsAttribute(path + "Style"))
			{
				properties.SetValue(category + "Style", GetAttribute(path + "Style", null));
			}

			if (ContainsAttribute(path + "Template"))
			{
				properties.SetValue(category + "Template", GetAttribute(path + "Template", null));
			}

			if (ContainsAttribute(path + "Glyph"))
			{
				properties.SetValue(category + "Glyph", GetAttribute(path + "Glyph", 0));
			}

			if (ContainsAttribute(path + "Indent"))
			{
				properties.SetValue(category + "Indent", GetAttribute(path + "Indent", 15.0f));
			}

            // OffsetX and OffsetY have no shorthand position, so they can only be set through this
            // path.
            if (ContainsAttribute(path + "OffsetX"))
            {
                properties.SetValue(category + "OffsetX", GetAttribute(path + "OffsetX", 0.0f));
            }

            if (ContainsAttribute(path + "OffsetY"))
            {
                properties.SetValue(category + "OffsetY", GetAttribute(path + "OffsetY", 0.0f));
            }
   		}

		/// <summary>
		/// Loads one list item. Its two keep flags fall back to the item's current values, and each
		/// child element in _listItemSymbols is added as item content in document order. Indices 2
		/// to 28 each create one kind of content through an Add call and pass it to that kind's
		/// loader. Index 1 on a closing tag returns.
		/// </summary>
		private void LoadListItem(IListItem item)
		{
			item.KeepSolid = GetAttribute("KeepSolid", item.KeepSolid);
			item.KeepWithNext = GetAttribute("KeepWithNext", item.KeepWithNext);

			if (!_reader.IsEmptyElement)
			{
				while (true)
				{
					if (!Next())
					{
						return;
					}

					if (_listItemSymbols.ContainsKey(_reader.Name))
					{
						short index = _listItemSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
							{
								switch (index)
								{
									case 2:
									{
										LoadQuickText(item.AddQuickText(GetAttribute("Content", null)));
										break;
									}
									case 3:
									{
										// Source, converter and compressor are read while the
										// reader still sits on the child's start tag, so they come
										// from the image element and not from the item.
										String source = GetAttribute("Source", null);
										ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
										ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
										Image image = GetImage(source, converter, compressor);
										LoadQuickImage(item.AddQuickImage(image));
										break;
									}
									case 4:
									{
										LoadQuickList(item.AddQuickList());
										break;
									}
									case 5:
									{
										LoadQuickTable(item.AddQuickTable());
										break;
									}
									case 6:
									{
										LoadText(item.AddText());
										break;
									}
									case 7:
									{
										String source = GetAttribute("Source", null);
										ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
										ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
										Image image = GetImage(source, converter, compressor);
										LoadImage(item.AddImage(image));
										break;
									}
									case 8:
									{
										LoadMetafile(item.AddMetafile(GetMetafile(GetAttribute("Source", null))));
										break;
									}
									case 9:
									{
										LoadRule(item.AddRule());
										break;
									}
									case 10:
									{
										LoadGap(item.AddGap());
										break;
									}
									case 11:
									{
										LoadGroup(item.AddGroup());
										break;
									}
									case 12:
									{
										LoadChain(item.AddChain());
										break;
									}
									case 13:
									{
										LoadBand(item.AddBand());
										break;
									}
									case 14:
									{
										LoadTable(item.AddTable());
										break;
									}
									case 15:
									{
										LoadGrid(item.AddGrid());
										break;
									}
									case 16:
									{
										LoadFlow(item.AddFlow());
										break;
									}
									case 17:
									{
										LoadList(item.AddList());
										break;
									}
									case 18:
									{
										LoadTree(item.AddTree());
										break;
									}
									case 19:
									{
										LoadSite(item.AddSite());
										break;
									}
									case 20:
									{
										LoadCanvas(item.AddCanvas());
										break;
									}
									case 21:
									{
										LoadRotator(item.AddRotator());
										break;
									}
									case 22:
									{
										LoadContainer(item.AddContainer(GetAttribute("Name", null)));
										break;
									}
									case 23:
									{
										// The Container attribute must name an entry that is
										// already in _containers before this element is reached,
										// because the lookup indexes directly with no presence
										// check.
										LoadCondition(item.AddCondition(_containers[GetAttribute("Container", null)], 
											GetAttribute("Fit", false)));
										break;
									}
									case 24:
									{
										LoadStretcher(item.AddStretcher());
										break;
									}
									case 25:
									{
										// Dummy and page-break entries carry no settings, so no
										// loader is called and the reader is not advanced past
										// them here.
										item.AddDummy();
										break;
									}
									case 26:
									{
										item.AddPageBreak();
										break;
									}
									case 27:
									{
										LoadTOC(item.AddTOC());
										break;
									}
									case 28:
									{
										LoadIndex(item.AddIndex());
										break;
									}
								}
								break;
							}
							case XmlNodeType.EndElement:
							{
								if (index == 1)
								{
									return;
								}
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds a reusable ListPattern from an element keyed by its Id attribute and stores it in
		/// _listPatterns for later LoadList calls that name it. Unlike LoadList, it has no Default
		/// handling. Each box property is read from shorthand, dotted attributes and children in
		/// that order.
		/// </summary>
		private void LoadListPattern()
		{
			String id = GetAttribute("Id", null);
			ListPattern pattern = new ListPattern();

			// A missing StartNumber or Interval falls back to fixed values of 1 and 5.0 here,
			// because a new pattern supplies none.
			pattern.StartNumber = GetAttribute("StartNumber", 1);
			pattern.Interval = GetAttribute("Interval", 5.0f);

			PropertyCollection repository = new PropertyCollection();
			LoadListBullets("Bullets", repository, Converter.Split(GetAttribute("Bullets", null)));
			LoadListBullets("Bullets", "Bullets", repository);

			LoadBorders("Borders", repository, Converter.Split(GetAttribute("Borders", null)));
			LoadBorders("Borders", "Borders", repository);

			LoadMargins("Margins", repository, Converter.Split(GetAttribute("Margins", null)));
			LoadMargins("Margins", "Margins", repository);

			LoadPaddings("Paddings", repository, Converter.Split(GetAttribute("Paddings", null)));
			LoadPaddings("Paddings", "Paddings", repository);

			LoadBackground("Background", repository, Converter.Split(GetAttribute("Background", null)));
			LoadBackground("Background", "Background", repository);

			if (!_reader.IsEmptyElement)
			{
				bool loop = true;
				while (loop)
				{
					// If the input ends before the closing tag, the method returns here and the
					// pattern is never added to _listPatterns.
					if (!Next())
					{
						return;
					}

					if (_listPatternSymbols.ContainsKey(_reader.Name))
					{
						short index = _listPatternSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
							{
								switch (index)
								{
									case 2:
									{
										LoadListBullets("Bullets", "", repository);
										break;
									}
									case 3:
									{
										LoadBorders("Borders", "", repository);
										break;
									}
									case 4:
									{
										LoadMargins("Margins", "", repository);
										break;
									}
									case 5:
									{
										LoadPaddings("Paddings", "", repository);
										break;
									}
									case 6:
									{
										LoadBackground("Background", "", repository);
										break;
									}
								}
								break;
							}
							case XmlNodeType.EndElement:
							{
								if (index == 1)
								{
									loop = false;
								}
								break;
							}
						}
					}
				}
			}

			//
			// Precheck if any properties are set - after deserialization from XML string all 
			//	'optional' properties are null but that's not expected when an object is created Inline!
			//
			Infragistics.Documents.Reports.Report.List.Bullets b = GetListBullets("Bullets", repository);
			Borders Borders = GetBorders("Borders", repository);
			Margins Margins = GetMargins("Margins", repository);
			Paddings Paddings = GetPaddings("Paddings", repository);
			Background Background = GetBackground("Background", repository);

			if (b != null)
			{
				pattern.Bullets = b;
			}

			if (Borders != null)
			{
				pattern.Borders = Borders;
			}

			if (Margins != null)
			{
				pattern.Margins = Margins;
			}

			if (Paddings != null)
			{
				pattern.Paddings = Paddings;
			}

			if (Background != null)
			{
				pattern.Background = Background;
			}

			// The pattern is stored only after all children are read and assigned, so a list that
			// references this Id receives the complete pattern.
			_listPatterns.Add(id, pattern);
		}

		/// <summary>
		/// Expands a six-value matrix shorthand. The first four values are parsed as floats using
		/// Converter.NumberFormatInfo into M11, M12, M21 and M22, and the last two are converted to
		/// points as OffsetX and OffsetY. Fewer than six values write nothing, and values beyond
		/// the sixth are ignored.
		/// </summary>
		private static void LoadMatrix(String category, PropertyCollection properties, String[] values)
		{
			if (values == null || values.Length < 6)
			{
				return;
			}

			category += ".";
			properties.SetValue(category + "M11", Convert.ToSingle(values[0], Converter.NumberFormatInfo));
			properties.SetValue(category + "M12", Convert.ToSingle(values[1], Converter.NumberFormatInfo));
			properties.SetValue(category + "M21", Convert.ToSingle(values[2], Converter.NumberFormatInfo));
			properties.SetValue(category + "M22", Convert.ToSingle(values[3], Converter.NumberFormatInfo));
			properties.SetValue(category + "OffsetX", Converter.ToPoints(values[4]));
			properties.SetValue(category + "OffsetY", Converter.ToPoints(values[5]));
		}

		/// <summary>
		/// Unlike the other path loaders, this writes all six keys every time. Each key takes the
		/// attribute if present, otherwise the value already in the repository, otherwise the
		/// identity default. For example, with only M22="2" and nothing loaded before, the result
		/// is M11=1, M12=0, M21=0, M22=2 and both offsets 0.
		/// </summary>
		private void LoadMatrix(String category, String path, PropertyCollection properties)
		{
			category += ".";
			if (path.Length > 0)
			{
				path += ".";
			}

			properties.SetValue(category + "M11", GetAttribute(path + "M11", properties.GetValue(category + "M11", 1.0f)));
			properties.SetValue(category + "M12", GetAttribute(path + "M12", properties.GetValue(category + "M12", 0.0f)));
			properties.SetValue(category + "M21", GetAttribute(path + "M21", properties.GetValue(category + "M21", 0.0f)));
			properties.SetValue(category + "M22", GetAttribute(path + "M22", properties.GetValue(category + "M22", 1.0f)));
			properties.SetValue(category + "OffsetX", GetAttribute(path + "OffsetX", properties.GetValue(category + "OffsetX", 0.0f)));
			properties.SetValue(category + "OffsetY", GetAttribute(path + "OffsetY", properties.GetValue(category + "OffsetY", 0.0f)));
		}

		/// <summary>
		/// Sets a metafile's width and its four box properties. It has no Default handling, and it
		/// assigns each property only when the repository produced a non-null value.
		/// </summary>
		private void LoadMetafile(IMetafile metafile)
		{
			// LoadWidth receives the current width so that a missing attribute can keep it.
			metafile.Width = LoadWidth(metafile.Width);

			PropertyCollection repository = new PropertyCollection();
			LoadBorders("Borders", repository, Converter.Split(GetAttribute("Borders", null)));
			LoadBorders("Borders", "Borders", repository);
			LoadMargins("Margins", repository, Converter.Split(GetAttribute("Margins", null)));
			LoadMargins("Margins", "Margins", repository);
			LoadPaddings("Paddings", repository, Converter.Split(GetAttribute("Paddings", null)));
			LoadPaddings("Paddings", "Paddings", repository);
			LoadBackground("Background", repository, Converter.Split(GetAttribute("Background", null)));
			LoadBackground("Background", "Background", repository);

			if (!_reader.IsEmptyElement)
			{
				bool loop = true;
				while (loop)
				{
					if (!Next())
					{
						return;
					}

					if (_metafileSymbols.ContainsKey(_reader.Name))
					{
						short index = _metafileSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
							{
								switch (index)
								{
									case 2:
									{
										LoadBorders("Borders", "", repository);
										break;
									}
									case 3:
									{
										LoadMargins("Margins", "", repository);
										break;
									}
									case 4:
									{
										LoadPaddings("Paddings", "", repository);
										break;
									}
									case 5:
									{
										LoadBackground("Background", "", repository);
										break;
									}
								}
								break;
							}
							case XmlNodeType.EndElement:
							{
								if (index == 1)
								{
									loop = false;
								}
								break;
							}
						}
					}
				}
			}

			//
			// Precheck if any properties are set - after deserialization from XML string all 
			//	'optional' properties are null but that's not expected when an object is created Inline!
			//
			Borders Borders = GetBorders("Borders", repository);
			Margins Margins = GetMargins("Margins", repository);
			Paddings Paddings = GetPaddings("Paddings", repository);
			Background Background = GetBackground("Background", repository);

			if (Borders != null)
			{
				metafile.Borders = Borders;
			}

			if (Margins != null)
			{
				metafile.Margins = Margins;
			}

			if (Paddings != null)
			{
				metafile.Paddings = Paddings;
			}

			if (Background != null)
			{
				metafile.Background = Background;
			}
		}

		/// <summary>
		/// Expands a paddings shorthand by value count. One value sets all four sides. Two values
		/// set Left and Right from the first and Top and Bottom from the second. Four values map in
		/// the order Left, Right, Top, Bottom. For example, two values "2" and "4" give
		/// Left=Right=ToPoints("2") and Top=Bottom=ToPoints("4"). Counts of 3 or 5 and up match no
		/// case and write nothing.
		/// </summary>
		private static void LoadPaddings(String category, PropertyCollection properties, String[] values)
		{
			if (values == null || values.Length == 0)
			{
				return;
			}

			category += ".";
			switch (values.Length)
			{
				case 1:
				{
					properties.SetValue(category + "Left", Converter.ToPoints(values[0]));
					properties.SetValue(category + "Right", Converter.ToPoints(values[0]));
					properties.SetValue(category + "Top", Converter.ToPoints(values[0]));
					properties.SetValue(category + "Bottom", Converter.ToPoints(values[0]));
					break;
				}
				case 2:
				{
					properties.SetValue(category + "Left", Converter.ToPoints(values[0]));
					properties.SetValue(category + "Right", Converter.ToPoints(values[0]));
					properties.SetValue(category + "Top", Converter.ToPoints(values[1]));
					properties.SetValue(category + "Bottom", Converter.ToPoints(values[1]));
					break;
				}
				case 4:
				{
					properties.SetValue(category + "Left", Converter.ToPoints(values[0]));
					properties.SetValue(category + "Right", Converter.ToPoints(values[1]));
					properties.SetValue(category + "Top", Converter.ToPoints(values[2]));
					properties.SetValue(category + "Bottom", Converter.ToPoints(values[3]));
					break;
				}
			}
		}

		/// <summary>
		/// Applies Horizontal and Vertical before the individual sides, so a specific side wins
		/// over its axis. For example, Horizontal=5 and Left=2 leave Left=2 and Right=5. Sides
		/// whose attribute is absent keep their earlier value.
		/// </summary>
		private void LoadPaddings(String category, String path, PropertyCollection properties)
		{
			category += ".";
			if (path.Length > 0)
			{
				path += ".";
			}

			if (ContainsAttribute(path + "Horizontal"))
			{
				float horizontal = GetAttribute(path + "Horizontal", 0.0f);
				properties.SetValue(category + "Left", horizontal);
				properties.SetValue(category + "Right", horizontal);
			}

			if (ContainsAttribute(path + "Vertical"))
			{
				float vertical = GetAttribute(path + "Vertical", 0.0f);
				properties.SetValue(category + "Top", vertical);
				properties.SetValue(category + "Bottom", vertical);
			}

			if (ContainsAttribute(path + "Left"))
			{
				properties.SetValue(category + "Left", GetAttribute(path + "Left", 0.0f));
			}

			if (ContainsAttribute(path + "Right"))
			{
				properties.SetValue(category + "Right", GetAttribute(path + "Right", 0.0f));
			}

			if (ContainsAttribute(path + "Top"))
			{
				properties.SetValue(category + "Top", GetAttribute(path + "Top", 0.0f));
			}

			if (ContainsAttribute(path + "Bottom"))
			{
				properties.SetValue(category + "Bottom", GetAttribute(path + "Bottom", 0.0f));
			}
		}

		/// <summary>
		/// Loads a section page. It reads size and the blank flag, layers the box properties, and
		/// then adds positioned content and shapes from child elements. Box properties are assigned
		/// once the closing tag is reached.
		/// </summary>
		private void LoadPage(ISectionPage page)
		{
			// Blank falls back to false rather than to the page's current value, so a page element
			// without Blank is always stored as not blank.
			page.Blank = GetAttribute("Blank", false);
			page.Width = GetAttribute("Width", page.Width);
			page.Height = GetAttribute("Height", page.Height);

			PropertyCollection repository = new PropertyCollection();
			// Only Borders is reset to a new instance for the Default form. Margins, Paddings and
			// Background with Default just skip their shorthand.
			if (ContainsAttribute("Borders", "Default"))
			{
				page.Borders = new Borders();
			}
			else
			{
				LoadBorders("Borders", repository, Converter.Split(GetAttribute("Borders", null)));
			}

			if (!ContainsAttribute("Margins", "Default"))
			{
				LoadMargins("Margins", repository, Converter.Split(GetAttribute("Margins", null)));
			}

			if (!ContainsAttribute("Paddings", "Default"))
			{
				LoadPaddings("Paddings", repository, Converter.Split(GetAttribute("Paddings", null)));
			}

			if (!ContainsAttribute("Background", "Default"))
			{
				LoadBackground("Background", repository, Converter.Split(GetAttribute("Background", null)));
			}

			LoadBorders("Borders", "Borders", repository);
			LoadMargins("Margins", "Margins", repository);
			LoadPaddings("Paddings", "Paddings", repository);
			LoadBackground("Background", "Background", repository);

			if (!_reader.IsEmptyElement)
			{
				bool loop = true;
				while (loop)
				{
					if (!Next())
					{
						return;
					}

					if (_pageSymbols.ContainsKey(_reader.Name))
					{
						short index = _pageSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
							{
								switch (index)
								{
									case 2:
									{
										LoadBorders("Borders", "", repository);
										break;
									}
									case 3:
									{
										LoadMargins("Margins", "", repository);
										break;
									}
									case 4:
									{
										LoadPaddings("Paddings", "", repository);
										break;
									}
									case 5:
									{
										LoadBackground("Background", "", repository);
										break;
									}
									case 6:
									{
										// Left, Top and Angle are read from the child element
										// before the Add call runs, and each defaults to 0, so
										// unpositioned content is placed at the origin without
										// rotation.
										LoadText(page.AddText(GetAttribute("Left", 0.0f), GetAttribute("Top", 0.0f),
											GetAttribute("Angle", 0.0f)));
										break;
									}
									case 7:
									{
										String source = GetAttribute("Source", null);
										ImageConverter converter = LoadImageConverter(Converter.Split(
											GetAttribute("Converter", null)));
										ImageCompressor compressor = LoadImageCompressor(Converter.Split(
											GetAttribute("Compressor", null)));
										Image image = GetImage(source, converter, compressor);
										LoadImage(page.AddImage(image, GetAttribute("Left", 0.0f),
											GetAttribute("Top", 0.0f), GetAttribute("Angle", 0.0f)));
										break;
									}
									case 8:
									{
										LoadMetafile(page.AddMetafile(GetMetafile(GetAttribute("Source", null)),
											GetAttribute("Left", 0.0f), GetAttribute("Top", 0.0f),
											GetAttribute("Angle", 0.0f)));
										break;
									}
									case 9:
									{
										LoadRule(page.AddRule(GetAttribute("Left", 0.0f), GetAttribute("Top", 0.0f),
											GetAttribute("Angle", 0.0f)));
										break;
									}
									case 10:
									{
										LoadGroup(page.AddGroup(GetAttribute("Left", 0.0f), GetAttribute("Top", 0.0f),
											GetAttribute("Angle", 0.0f)));
										break;
									}
									case 11:
									{
										LoadBand(page.AddBand(GetAttribute("Left", 0.0f), GetAttribute("Top", 0.0f),
											GetAttribute("Angle", 0.0f)));
										break;
									}
									case 12:
									{
										LoadTable(page.AddTable(GetAttribute("Left", 0.0f),
											GetAttribute("Top", 0.0f), GetAttribute("Angle", 0.0f)));
										break;
									}
									case 13:
									{
										LoadGrid(page.AddGrid(GetAttribute("Left", 0.0f), GetAttribute("Top", 0.0f),
											GetAttribute("Angle", 0.0f)));
										break;
									}
									case 14:
									{
										LoadFlow(page.AddFlow(GetAttribute("Left", 0.0f), GetAttribute("Top", 0.0f),
											GetAttribute("Angle", 0.0f)));
										break;
									}
									case 15:
									{
										LoadList(page.AddList(GetAttribute("Left", 0.0f), GetAttribute("Top", 0.0f),
											GetAttribute("Angle", 0.0f)));
										break;
									}
									case 16:
									{
										LoadTree(page.AddTree(GetAttribute("Left", 0.0f), GetAttribute("Top", 0.0f),
											GetAttribute("Angle", 0.0f)));
										break;
									}
									case 17:
									{
										LoadSite(page.AddSite(GetAttribute("Left", 0.0f), GetAttribute("Top", 0.0f),
											GetAttribute("Angle", 0.0f)));
										break;
									}
									case 18:
									{
										// Shapes go into page.Shapes with no position arguments.
										// Each shape loader reads its own coordinates, such as X
										// and Y for labels or X1 through Y2 for lines.
										LoadLabel(page.Shapes.AddLabel());
										break;
									}
									case 19:
									{
										LoadLine(page.Shapes.AddLine());
										break;
									}
									case 20:
									{
										LoadPolyline(page.Shapes.AddPolyline());
										break;
									}
									case 21:
									{
										LoadPolygon(page.Shapes.AddPolygon());
										break;
									}
									case 22:
									{
										LoadRectangle(page.Shapes.AddRectangle());
										break;
									}
									case 23:
									{
										LoadEllipse(page.Shapes.AddEllipse());
										break;
									}
									case 24:
									{
										LoadArc(page.Shapes.AddArc());
										break;
									}
									case 25:
									{
										LoadPie(page.Shapes.AddPie());
										break;
									}
									case 26:
									{
										LoadPath(page.Shapes.AddPath());
										break;
									}
									case 27:
									{
										LoadCanvas(page.AddCanvas(GetAttribute("Left", 0.0f), GetAttribute("Top", 0.0f),
											GetAttribute("Angle", 0.0f)));
										break;
									}
								}
								break;
							}
							case XmlNodeType.EndElement:
							{
								if (index == 1)
								{
									loop = false;
								}
								break;
							}
						}
					}
				}
			}

			//
			// Precheck if any properties are set - after deserialization from XML string all 
			//	'optional' properties are null but that's not expected when an object is created Inline!
			//
			Borders Borders = GetBorders("Borders", repository);
			Margins Margins = GetMargins("Margins", repository);
			Paddings Paddings = GetPaddings("Paddings", repository);
			Background Background = GetBackground("Background", repository);

			// Only non-null results overwrite the page, so a Borders reset from the Default form
			// above is kept when no border keys were collected.
			if (Borders != null)
			{
				page.Borders = Borders;
			}

			if (Margins != null)
			{
				page.Margins = Margins;
			}

			if (Paddings != null)
			{
				page.Paddings = Paddings;
			}

			if (Background != null)
			{
				page.Background = Background;
			}
		}
	}
}
