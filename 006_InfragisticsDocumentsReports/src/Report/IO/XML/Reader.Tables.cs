/*
 * Reads table parts, table patterns and text blocks from an XML report stream into the report
 * object model. Each loader starts with the reader on an element's start tag and reads its
 * attributes first. If the element is not empty, it then walks the children, mapping each tag name
 * to a small number through a per-element symbol table, until the end tag whose symbol is 1. Box
 * properties such as alignment, borders, margins, paddings and background are gathered into one
 * PropertyCollection from the split attribute, the named overload and any child elements. They are
 * then resolved, and each is assigned only when the result is non-null.
 */
using System;
using System.Xml;

namespace Infragistics.Documents.Reports.Report.IO.XML
{
	internal partial class Reader
	{
		/// <summary>
		/// Fills a table cell in place. Size comes first, then alignment, borders, horizontal
		/// margins, paddings and background are gathered. Content children are created on the cell
		/// in document order through its Add methods, and each is handed to its own loader, which
		/// consumes that child's subtree. The gathered box properties are resolved and applied only
		/// after the closing tag has been reached.
		/// </summary>
		private void LoadTableCell(Table.ITableCell cell)
		{
			// The current width and height are passed into the loaders, and whatever they return
			// replaces the cell's values.
			cell.Width = LoadWidth(cell.Width);
			cell.Height = LoadHeight(cell.Height);

			PropertyCollection properties = new PropertyCollection();

			// Both calls for the same property write into the shared collection, so attribute
			// values and, later, child elements all feed a single resolution step at the end.
			LoadAlignment("Alignment", properties, Utils.Converter.Split(GetAttribute("Alignment")));
			LoadAlignment("Alignment", "Alignment", properties);

			// An attribute whose value is the word Default is not parsed for these four
			// properties. For a cell this simply leaves the property to the named overload below
			// and to any child elements, and nothing is reset.
			if(!ContainsAttribute("Borders", "Default"))
				LoadBorders("Borders", properties, Utils.Converter.Split(GetAttribute("Borders")));
			if(!ContainsAttribute("Margins", "Default"))
				LoadHorizontalMargins("Margins", properties, Utils.Converter.Split(GetAttribute("Margins")));
			if(!ContainsAttribute("Paddings", "Default"))
				LoadPaddings("Paddings", properties, Utils.Converter.Split(GetAttribute("Paddings")));
			if(!ContainsAttribute("Background", "Default"))
				LoadBackground("Background", properties, Utils.Converter.Split(GetAttribute("Background")));

			// These named-overload calls run whether or not the Default check above skipped the
			// split attribute.
			LoadBorders("Borders", "Borders", properties);
			LoadHorizontalMargins("Margins", "Margins", properties);
			LoadPaddings("Paddings", "Paddings", properties);
			LoadBackground("Background", "Background", properties);

			// A self-closing cell has no children, so the loop is skipped and only the
			// attribute-derived properties are resolved.
			if(!_reader.IsEmptyElement)
			{
				bool active = true;

				while(active)
				{
					// When Next reports nothing more to read, the method returns at once, so the
					// resolve-and-assign step at the bottom does not run for this cell.
					if(!Next())
						return;

					// Node names missing from the cell symbol table are passed over, and so are
					// text nodes, so unknown markup inside a cell has no effect.
					if(_tableCellSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _tableCellSymbols[_reader.Name];

						switch(_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch(symbol)
								{
									// The continue statements inside this inner switch restart the
									// while loop directly, so the break at the end of the Element
									// case is reached only for known symbols that have no case
									// here.
									case 2: 
										LoadAlignment("Alignment", "", properties);
										continue;

									case 3: 
										LoadBorders("Borders", "", properties);
										continue;

									case 4: 
										LoadHorizontalMargins("Margins", "", properties);
										continue;

									case 5: 
										LoadPaddings("Paddings", "", properties);
										continue;

									case 6: 
										LoadBackground("Background", "", properties);
										continue;

									case 7: 
										// A quick text is created from the Content attribute
										// before its loader reads the remaining attributes. Cases
										// 7 and 8 build the quick forms, while 11 and 12 build the
										// full Text and Image objects.
										LoadQuickText(cell.AddQuickText(GetAttribute("Content")));
										continue;

									case 8:
									{
										string src = GetAttribute("Source");
										// The image is built from its Source together with an
										// optional converter and compressor, each parsed from its
										// own split attribute. It is built before it is added,
										// because AddQuickImage and AddImage take the finished
										// image.
										Graphics.ImageConverter converter = LoadImageConverter(Utils.Converter.Split(GetAttribute("Converter")));
										Graphics.ImageCompressor compressor = LoadImageCompressor(Utils.Converter.Split(GetAttribute("Compressor")));
										Graphics.Image img = GetImage(src, converter, compressor);
											
										LoadQuickImage(cell.AddQuickImage(img));
										continue;
									}

									case 9: 
										LoadQuickList(cell.AddQuickList());
										continue;

									case 10: 
										LoadQuickTable(cell.AddQuickTable());
										continue;

									case 11: 
										LoadText(cell.AddText());
										continue;

									case 12:
									{
										string src = GetAttribute("Source");
										Graphics.ImageConverter converter = LoadImageConverter(Utils.Converter.Split(GetAttribute("Converter")));
										Graphics.ImageCompressor compressor = LoadImageCompressor(Utils.Converter.Split(GetAttribute("Compressor")));
										Graphics.Image img = GetImage(src, converter, compressor);

										LoadImage(cell.AddImage(img));
										continue;
									}

									case 13: 
										LoadMetafile(cell.AddMetafile(GetMetafile(GetAttribute("Source"))));
										continue;

									case 14: 
										LoadRule(cell.AddRule());
										continue;

									case 15: 
										LoadGap(cell.AddGap());
										continue;

									case 16: 
										LoadGroup(cell.AddGroup());
										continue;

									case 17: 
										LoadChain(cell.AddChain());
										continue;

									case 18: 
										LoadBand(cell.AddBand());
										continue;

									case 19: 
										LoadTable(cell.AddTable());
										continue;

									case 20: 
										LoadGrid(cell.AddGrid());
										continue;

									case 21: 
										LoadFlow(cell.AddFlow());
										continue;

									case 22: 
										LoadList(cell.AddList());
										continue;

									case 23: 
										LoadTree(cell.AddTree());
										continue;

									case 24: 
										LoadSite(cell.AddSite());
										continue;

									case 25: 
										LoadCanvas(cell.AddCanvas());
										continue;

									case 26: 
										LoadRotator(cell.AddRotator());
										continue;

									case 27:
										// The container is registered under its Name attribute
										// when it is added, before LoadContainer reads the rest of
										// it.
										LoadContainer(cell.AddContainer(GetAttribute("Name")));
										continue;

									case 28: 
										// The Container attribute is used as a key into
										// _containers, so the referenced container must already be
										// in that dictionary by the time this element is read. The
										// Fit flag defaults to false when the attribute is absent.
										LoadCondition(cell.AddCondition(_containers[GetAttribute("Container")], GetAttribute("Fit", false)));
										continue;

									case 29: 
										LoadStretcher(cell.AddStretcher());
										continue;

									case 30: 
										// A dummy and a page break take no attributes or children,
										// so no loader follows their Add calls.
										cell.AddDummy();
										continue;

									case 31: 
										cell.AddPageBreak();
										continue;
										
									case 32: 
										LoadTOC(cell.AddTOC());
										continue;

									case 33: 
										LoadIndex(cell.AddIndex());
										continue;
								}
								break;

							// Only the closing tag with symbol 1 ends the loop. Other recognised
							// end tags, such as the end of a Borders child, are skipped because
							// their own content has already been handled.
							case XmlNodeType.EndElement:
								if(symbol == 1)
									active = false;
								break;
						}
					}
				}
			}

			// Each getter returns null when nothing for that key was collected. In that case the
			// cell keeps its existing value, so an element with no Borders anywhere leaves
			// cell.Borders untouched.
			ContentAlignment contentAlignment = GetContentAlignment("Alignment", properties);
			Borders borders = GetBorders("Borders", properties);
			HorizontalMargins margins = GetHorizontalMargins("Margins", properties);
			Paddings paddings = GetPaddings("Paddings", properties);
			Background background = GetBackground("Background", properties);

			if(contentAlignment != null)
				cell.Alignment = contentAlignment;
			if(borders != null)
				cell.Borders = borders;
			if(margins != null)
				cell.Margins = margins;
			if(paddings != null)
				cell.Paddings = paddings;
			if(background != null)
				cell.Background = background;
		}

		/// <summary>
		/// Fills a reusable cell pattern. It follows the same flow as LoadTableCell but accepts
		/// only box-property children, with no size and no content. The split attributes are read
		/// without the Default check, so a Default value goes straight to the property loaders.
		/// </summary>
		private void LoadTableCellPattern(Table.TableCellPattern cell)
		{
			PropertyCollection properties = new PropertyCollection();
			LoadAlignment("Alignment", properties, Utils.Converter.Split(GetAttribute("Alignment")));
			LoadAlignment("Alignment", "Alignment", properties);

			LoadBorders("Borders", properties, Utils.Converter.Split(GetAttribute("Borders")));
			LoadBorders("Borders", "Borders", properties);

			LoadHorizontalMargins("Margins", properties, Utils.Converter.Split(GetAttribute("Margins")));
			LoadHorizontalMargins("Margins", "Margins", properties);
			
			LoadPaddings("Paddings", properties, Utils.Converter.Split(GetAttribute("Paddings")));
			LoadPaddings("Paddings", "Paddings", properties);
			
			LoadBackground("Background", properties, Utils.Converter.Split(GetAttribute("Background")));
			LoadBackground("Background", "Background", properties);

			if(!_reader.IsEmptyElement)
			{
				bool active = true;

				while(active)
				{
					if(!Next())
						return;

					// A pattern recognises only symbols 1 to 6. Any other child name or symbol is
					// ignored by the loop.
					if(_tableCellPatternSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _tableCellPatternSymbols[_reader.Name];

						switch(_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch(symbol)
								{
									case 2: 
										LoadAlignment("Alignment", "", properties);
										continue;

									case 3: 
										LoadBorders("Borders", "", properties);
										continue;

									case 4: 
										LoadHorizontalMargins("Margins", "", properties);
										continue;

									case 5: 
										LoadPaddings("Paddings", "", properties);
										continue;

									case 6: 
										LoadBackground("Background", "", properties);
										continue;
								}
								break;

							case XmlNodeType.EndElement:
								if(symbol == 1)
									active = false;
								break;
						}
					}
				}
			}

			// As with a cell, only properties that resolved to a non-null value overwrite the
			// pattern's own.
			ContentAlignment contentAlignment = GetContentAlignment("Alignment", properties);
			Borders borders = GetBorders("Borders", properties);
			HorizontalMargins margins = GetHorizontalMargins("Margins", properties);
			Paddings paddings = GetPaddings("Paddings", properties);
			Background background = GetBackground("Background", properties);

			if(contentAlignment != null)
				cell.Alignment = contentAlignment;
			if(borders != null)
				cell.Borders = borders;
			if(margins != null)
				cell.Margins = margins;
			if(paddings != null)
				cell.Paddings = paddings;
			if(background != null)
				cell.Background = background;
		}

		/// <summary>
		/// Fills a table divider: the Inner flag, height and vertical margins, then one table cell
		/// per Cell child, added in document order.
		/// </summary>
		private void LoadTableDivider(Table.ITableDivider divider)
		{
			// When the Inner attribute is absent, GetAttribute hands back the divider's current
			// value, so the flag keeps its prior setting.
			divider.Inner = GetAttribute("Inner", divider.Inner);
			divider.Height = LoadHeight(divider.Height);

			PropertyCollection properties = new PropertyCollection();

			// Margins equal to Default replace the margins at once with a fresh VerticalMargins. A
			// Margins child element or the named overload can still collect values that overwrite
			// it at the end.
			if(ContainsAttribute("Margins", "Default"))
				divider.Margins = new VerticalMargins();
			else
				LoadVerticalMargins("Margins", properties, Utils.Converter.Split(GetAttribute("Margins")));
			LoadVerticalMargins("Margins", "Margins", properties);

			if(!_reader.IsEmptyElement)
			{
				bool active = true;

				while(active)
				{
					if(!Next())
						return;

					if(_tableDividerSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _tableDividerSymbols[_reader.Name];

						switch(_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch(symbol)
								{
									case 2:
										LoadVerticalMargins("Margins", "", properties);
										continue;

									case 3:
										// Every Cell child appends a new cell, so three Cell
										// children give a divider with three cells.
										LoadTableCell(divider.AddCell());
										continue;
								}
								break;

							case XmlNodeType.EndElement:
								if(symbol == 1)
									active = false;
								break;
						}
					}
				}
			}

			VerticalMargins margins = GetVerticalMargins("Margins", properties);
			if(margins != null)
				divider.Margins = margins;
		}

		/// <summary>
		/// Fills the divider part of a table pattern. Unlike a live divider, a missing Inner
		/// attribute sets the flag to false instead of keeping the current value, and there is no
		/// height or Default handling.
		/// </summary>
		private void LoadTableDividerPattern(Table.TableDividerPattern divider)
		{
			divider.Inner = GetAttribute("Inner", false);

			PropertyCollection properties = new PropertyCollection();
			LoadVerticalMargins("Margins", properties, Utils.Converter.Split(GetAttribute("Margins")));
			LoadVerticalMargins("Margins", "Margins", properties);

			if(!_reader.IsEmptyElement)
			{
				bool active = true;

				while(active)
				{
					if(!Next())
						return;

					if(_tableDividerPatternSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _tableDividerPatternSymbols[_reader.Name];

						switch(_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch(symbol)
								{
									case 2:
										LoadVerticalMargins("Margins", "", properties);
										continue;

									case 3:
										// The pattern has one Cell object. Repeated Cell children
										// all load into that same object, so later ones add to or
										// overwrite what earlier ones set.
										LoadTableCellPattern(divider.Cell);
										continue;
								}
								break;

							case XmlNodeType.EndElement:
								if(symbol == 1)
									active = false;
								break;
						}
					}
				}
			}

			VerticalMargins margins = GetVerticalMargins("Margins", properties);
			if(margins != null)
				divider.Margins = margins;
		}

		/// <summary>
		/// Fills a table footer the same way a divider is filled, except that the flag read is
		/// Repeat rather than Inner.
		/// </summary>
		private void LoadTableFooter(Table.ITableFooter footer)
		{
			footer.Repeat = GetAttribute("Repeat", footer.Repeat);
			footer.Height = LoadHeight(footer.Height);

			PropertyCollection properties = new PropertyCollection();

			// A Default margins value resets the footer's margins to a fresh VerticalMargins
			// before any later values are collected.
			if(ContainsAttribute("Margins", "Default"))
				footer.Margins = new VerticalMargins();
			else
				LoadVerticalMargins("Margins", properties, Utils.Converter.Split(GetAttribute("Margins")));
			LoadVerticalMargins("Margins", "Margins", properties);

			if(!_reader.IsEmptyElement)
			{
				bool active = true;

				while(active)
				{
					if(!Next())
						return;

					if(_tableFooterSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _tableFooterSymbols[_reader.Name];

						switch(_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch(symbol)
								{
									case 2:
										LoadVerticalMargins("Margins", "", properties);
										continue;

									case 3:
										LoadTableCell(footer.AddCell());
										continue;
								}
								break;

							case XmlNodeType.EndElement:
								if(symbol == 1)
									active = false;
								break;
						}
					}
				}
			}

			VerticalMargins margins = GetVerticalMargins("Margins", properties);
			if(margins != null)
				footer.Margins = margins;
		}

		/// <summary>
		/// Fills the footer part of a table pattern. A missing Repeat attribute gives false, and
		/// every Cell child loads into the single footer.Cell.
		/// </summary>
		private void LoadTableFooterPattern(Table.TableFooterPattern footer)
		{
			footer.Repeat = GetAttribute("Repeat", false);

			PropertyCollection properties = new PropertyCollection();
			LoadVerticalMargins("Margins", properties, Utils.Converter.Split(GetAttribute("Margins")));
			LoadVerticalMargins("Margins", "Margins", properties);

			if(!_reader.IsEmptyElement)
			{
				bool active = true;

				while(active)
				{
					if(!Next())
						return;

					if(_tableFooterPatternSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _tableFooterPatternSymbols[_reader.Name];

						switch(_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch(symbol)
								{
									case 2:
										LoadVerticalMargins("Margins", "", properties);
										continue;

									case 3:
										LoadTableCellPattern(footer.Cell);
										continue;
								}
								break;

							case XmlNodeType.EndElement:
								if(symbol == 1)
									active = false;
								break;
						}
					}
				}
			}

			VerticalMargins margins = GetVerticalMargins("Margins", properties);
			if(margins != null)
				footer.Margins = margins;
		}

		/// <summary>
		/// Fills a table header: the Repeat flag, height and vertical margins, and one cell per
		/// Cell child. It mirrors LoadTableFooter.
		/// </summary>
		private void LoadTableHeader(Table.ITableHeader header)
		{
			header.Repeat = GetAttribute("Repeat", header.Repeat);
			header.Height = LoadHeight(header.Height);

			PropertyCollection properties = new PropertyCollection();

			if(ContainsAttribute("Margins", "Default"))
				header.Margins = new VerticalMargins();
			else
				LoadVerticalMargins("Margins", properties, Utils.Converter.Split(GetAttribute("Margins")));
			LoadVerticalMargins("Margins", "Margins", properties);

			if(!_reader.IsEmptyElement)
			{
				bool active = true;

				while(active)
				{
					if(!Next())
						return;

					if(_tableHeaderSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _tableHeaderSymbols[_reader.Name];

						switch(_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch(symbol)
								{
									case 2:
										LoadVerticalMargins("Margins", "", properties);
										continue;

									case 3:
										LoadTableCell(header.AddCell());
										continue;
								}
								break;

							case XmlNodeType.EndElement:
								if(symbol == 1)
									active = false;
								break;
						}
					}
				}
			}

			VerticalMargins margins = GetVerticalMargins("Margins", properties);
			if(margins != null)
				header.Margins = margins;
		}

		/// <summary>
		/// Fills the header part of a table pattern. A missing Repeat attribute gives false, and
		/// the header's one Cell is loaded for each Cell child.
		/// </summary>
		private void LoadTableHeaderPattern(Table.TableHeaderPattern header)
		{
			header.Repeat = GetAttribute("Repeat", false);

			PropertyCollection properties = new PropertyCollection();
			LoadVerticalMargins("Margins", properties, Utils.Converter.Split(GetAttribute("Margins")));
			LoadVerticalMargins("Margins", "Margins", properties);

			if(!_reader.IsEmptyElement)
			{
				bool active = true;

				while(active)
				{
					if(!Next())
						return;

					if(_tableHeaderPatternSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _tableHeaderPatternSymbols[_reader.Name];

						switch(_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch(symbol)
								{
									case 2:
										LoadVerticalMargins("Margins", "", properties);
										continue;

									case 3:
										LoadTableCellPattern(header.Cell);
										continue;
								}
								break;

							case XmlNodeType.EndElement:
								if(symbol == 1)
									active = false;
								break;
						}
					}
				}
			}

			VerticalMargins margins = GetVerticalMargins("Margins", properties);
			if(margins != null)
				header.Margins = margins;
		}

		/// <summary>
		/// Builds a named table pattern from a pattern element and stores it in _tablePatterns. The
		/// result is not applied to any table here.
		/// </summary>
		private void LoadTablePattern()
		{
			// The Id is read before any children are consumed, because after the loop the reader
			// sits on the end tag rather than on this element.
			string id = GetAttribute("Id");
			Table.TablePattern pattern = new Table.TablePattern();

			PropertyCollection properties = new PropertyCollection();
			
			// A pattern takes full Margins, not the horizontal or vertical kinds that cells and
			// rows use.
			LoadBorders("Borders", properties, Utils.Converter.Split(GetAttribute("Borders")));
			LoadBorders("Borders", "Borders", properties);

			LoadMargins("Margins", properties, Utils.Converter.Split(GetAttribute("Margins")));
			LoadMargins("Margins", "Margins", properties);

			LoadPaddings("Paddings", properties, Utils.Converter.Split(GetAttribute("Paddings")));
			LoadPaddings("Paddings", "Paddings", properties);

			LoadBackground("Background", properties, Utils.Converter.Split(GetAttribute("Background")));
			LoadBackground("Background", "Background", properties);

			if(!_reader.IsEmptyElement)
			{
				bool active = true;

				while(active)
				{
					if(!Next())
						return;

					if(_tablePatternSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _tablePatternSymbols[_reader.Name];

						switch(_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch(symbol)
								{
									// The Header, Footer, Divider and Row children fill the
									// sub-patterns that the new TablePattern already holds,
									// instead of creating new ones.
									case 2:
										LoadTableHeaderPattern(pattern.Header);
										continue;

									case 3:
										LoadTableFooterPattern(pattern.Footer);
										continue;

									case 4:
										LoadTableDividerPattern(pattern.Divider);
										continue;

									case 5:
										LoadBorders("Borders", "", properties);
										continue;

									case 6:
										LoadMargins("Margins", "", properties);
										continue;

									case 7:
										LoadPaddings("Paddings", "", properties);
										continue;

									case 8:
										LoadBackground("Background", "", properties);
										continue;

									case 9:
										LoadTableRowPattern(pattern.Row);
										continue;
								}
								break;

							case XmlNodeType.EndElement:
								if(symbol == 1)
									active = false;
								break;
						}
					}
				}
			}

			// The pattern's own box properties are resolved only after all children have been
			// read, so a Borders child that comes after a Row child still applies.
			Borders borders = GetBorders("Borders", properties);
			Margins margins = GetMargins("Margins", properties);
			Paddings paddings = GetPaddings("Paddings", properties);
			Background background = GetBackground("Background", properties);

			if(borders != null)
				pattern.Borders = borders;
			if(margins != null)
				pattern.Margins = margins;
			if(paddings != null)
				pattern.Paddings = paddings;
			if(background != null)
				pattern.Background = background;

			// The pattern is registered under its Id only here at the end. If Next ends the input
			// early, the method returns before this line and the pattern is not stored.
			_tablePatterns.Add(id, pattern);
		}

		/// <summary>
		/// Fills a table row: height and the two keep flags, then vertical margins and one cell per
		/// Cell child. Absent flag attributes keep the row's current values.
		/// </summary>
		private void LoadTableRow(Table.ITableRow row)
		{
			row.Height = LoadHeight(row.Height);
			row.KeepSolid = GetAttribute("KeepSolid", row.KeepSolid);
			row.KeepWithNext = GetAttribute("KeepWithNext", row.KeepWithNext);

			PropertyCollection properties = new PropertyCollection();

			// Unlike the divider, header and footer, a Default margins value on a row only skips
			// parsing and does not reset the row's margins.
			if(!ContainsAttribute("Margins", "Default"))
				LoadVerticalMargins("Margins", properties, Utils.Converter.Split(GetAttribute("Margins")));
			LoadVerticalMargins("Margins", "Margins", properties);

			if(!_reader.IsEmptyElement)
			{
				bool active = true;
				while(active)
				{
					if(!Next())
						return;

					if(_tableRowSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _tableRowSymbols[_reader.Name];

						switch(_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch(symbol)
								{
									case 2:
										LoadVerticalMargins("Margins", "", properties);
										continue;

									case 3:
										LoadTableCell(row.AddCell());
										continue;
								}
								break;

							case XmlNodeType.EndElement:
								if(symbol == 1)
									active = false;
								break;
						}
					}
				}
			}

			VerticalMargins margins = GetVerticalMargins("Margins", properties);
			if(margins != null)
				row.Margins = margins;
		}

		/// <summary>
		/// Fills the row part of a table pattern. It reads no height or keep flags, and all Cell
		/// children load into the single row.Cell.
		/// </summary>
		private void LoadTableRowPattern(Table.TableRowPattern row)
		{
			PropertyCollection properties = new PropertyCollection();
			LoadVerticalMargins("Margins", properties, Utils.Converter.Split(GetAttribute("Margins")));
			LoadVerticalMargins("Margins", "Margins", properties);

			if(!_reader.IsEmptyElement)
			{
				bool active = true;
				while(active)
				{
					if(!Next())
						return;

					if(_tableRowPatternSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _tableRowPatternSymbols[_reader.Name];

						switch(_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch(symbol)
								{
									case 2:
										LoadVerticalMargins("Margins", "", properties);
										continue;

									case 3:
										LoadTableCellPattern(row.Cell);
										continue;
								}
								break;

							case XmlNodeType.EndElement:
								if(symbol == 1)
									active = false;
								break;
						}
					}
				}
			}

			VerticalMargins margins = GetVerticalMargins("Margins", properties);
			if(margins != null)
				row.Margins = margins;
		}

		/// <summary>
		/// Fills a text block. It applies an optional text pattern and builds the style, then sets
		/// the scalar attributes and gathers box properties. Next it reads mixed content, with
		/// whitespace kept, as text runs and inline elements, and at the end it applies the
		/// resolved box properties.
		/// </summary>
		private void LoadText(Text.IText text)
		{
			string patternId = GetAttribute("Pattern");

			// A Pattern attribute that names no stored text pattern is skipped without error. The
			// pattern is applied first, so the attributes read afterwards can override it.
			if(patternId != null && _textPatterns.ContainsKey(patternId))
				text.ApplyPattern(_textPatterns[patternId]);

			// The style is loaded starting from the text's resolved style, which already reflects
			// any pattern applied above.
			Text.Style style = LoadStyle(text.StyleResolved);

			PropertyCollection properties = new PropertyCollection();
			// Font and Brush attributes override one part of the style at a time. With only a
			// Brush attribute, for example, the font stays style.Font, only the brush is parsed,
			// and GetStyle joins the two into the new style.
			if(ContainsAttribute("Font") || ContainsAttribute("Brush"))
			{
				Graphics.Font font = style.Font;
				Graphics.Brush brush = style.Brush;

				if(ContainsAttribute("Font"))
				{
					LoadFont("Font", properties, Utils.Converter.Split(GetAttribute("Font")));
					font = GetFont("Font", properties);
				}
				if(ContainsAttribute("Brush"))
				{
					LoadBrush("Brush", properties, Utils.Converter.Split(GetAttribute("Brush")));
					brush = GetBrush("Brush", properties);
				}

				style = GetStyle(font, brush);
			}
			// The font and brush entries are cleared so they do not mix with the box properties
			// gathered into the same collection below.
			properties.Clear();

			text.Style = style;

			// Enum.Parse is case-sensitive here. A missing attribute round-trips the current
			// heading through its name, and a name that is not a TextHeading member throws.
			text.Heading = (TextHeading)Enum.Parse(typeof(TextHeading), GetAttribute("Heading", text.Heading.ToString()), false);
			text.Caption = GetAttribute("Caption", text.Caption);
			text.Interval = GetAttribute("Interval", text.Interval);
			text.Width = LoadWidth(text.Width);
			text.Height = LoadHeight(text.Height);

			text.KeepSolid = GetAttribute("KeepSolid", text.KeepSolid);

			if(!ContainsAttribute("Alignment", "Default"))
				LoadAlignment("Alignment", properties, Utils.Converter.Split(GetAttribute("Alignment")));
			if(!ContainsAttribute("Indents", "Default"))
				LoadTextIndents("Indents", properties, Utils.Converter.Split(GetAttribute("Indents")));
			if(!ContainsAttribute("Tabs", "Default"))
				LoadTextTabs("Tabs", properties, Utils.Converter.Split(GetAttribute("Tabs")));
			// For borders, a Default value resets text.Borders to a fresh Borders right away. For
			// the other properties, Default only skips parsing the attribute.
			if(ContainsAttribute("Borders", "Default"))
				text.Borders = new Borders();
			else
				LoadBorders("Borders", properties, Utils.Converter.Split(GetAttribute("Borders")));
			if(!ContainsAttribute("Margins", "Default"))
				LoadMargins("Margins", properties, Utils.Converter.Split(GetAttribute("Margins")));
			if(!ContainsAttribute("Paddings", "Default"))
				LoadPaddings("Paddings", properties, Utils.Converter.Split(GetAttribute("Paddings")));
			if(!ContainsAttribute("Background", "Default"))
				LoadBackground("Background", properties, Utils.Converter.Split(GetAttribute("Background")));

			LoadAlignment("Alignment", "Alignment", properties);
			LoadTextIndents("Indents", "Indents", properties);
			LoadTextTabs("Tabs", "Tabs", properties);
			LoadBorders("Borders", "Borders", properties);
			LoadMargins("Margins", "Margins", properties);
			LoadPaddings("Paddings", "Paddings", properties);
			LoadBackground("Background", "Background", properties);

			if(!_reader.IsEmptyElement)
			{
				// Whitespace nodes are reported while the content is read so that spaces between
				// words and inline elements reach AddContent. The setting is put back to None once
				// the closing tag is reached.
				_reader.WhitespaceHandling = WhitespaceHandling.All;

				bool variant = false;
				bool active = true;

				while(active)
				{
					// This loop calls Read directly instead of Next, so it sees Text and
					// Whitespace nodes. It stops without an error if the input ends before the
					// closing tag.
					if(_reader.EOF)
						break;

					_reader.Read();
			
					switch(_reader.NodeType)
					{
						case XmlNodeType.Text:
						case XmlNodeType.Whitespace:
							// Every text or whitespace run is added with the block's style and no
							// hyperlink, unless a Body child has already taken over the content.
							if(!variant)
								text.AddContent(_reader.Value, style, (Text.Hyperlink)null);
							break;

						case XmlNodeType.Element:
							if(_textSymbols.ContainsKey(_reader.Name))
							{
								switch(_textSymbols[_reader.Name])
								{
									case 2: 
										LoadAlignment("Alignment", "", properties);
										break;

									case 3:
										LoadTextIndents("Indents", "", properties);
										break;

									case 4:
										LoadTextTabs("Tabs", "", properties);
										break;

									case 5:
										LoadBorders("Borders", "", properties);
										break;

									case 6:
										LoadMargins("Margins", "", properties);
										break;

									case 7:
										LoadPaddings("Paddings", "", properties);
										break;

									case 8:
										LoadBackground("Background", "", properties);
										break;

									// The line numbering and first-letter settings are assigned
									// from their own loaders and are not stored in the property
									// collection.
									case 9:
										text.LineNumbering = LoadTextLineNumbering();
										break;

									case 10:
										text.FirstLetter = LoadTextFirstLetter();
										break;

									case 11:
										// The first Body child clears every run added so far and
										// loads the content from the body instead. After that,
										// plain runs, inline children and any further Body
										// elements are ignored, but box-property children are
										// still read.
										if(!variant)
										{
											variant = true;
											text.Clear();

											LoadTextBody(text);
										}
										break;

									case 12:
										// Inline children receive the block's current style, and
										// most of them also receive a null extra argument. Each
										// one adds its own content to the text and consumes its
										// own subtree.
										if(!variant)
											LoadTextLink(text, style);
										break;
										
									case 13:
										if(!variant)
											LoadTextBlock(text, style, null);
										break;

									case 14:
										if(!variant)
											LoadTextMergeCode(text, style, null);
										break;

									case 15:
										if(!variant)
											LoadTextDateTime(text, style, null);
										break;

									case 16:
										if(!variant)
											LoadTextPageNumber(text, style, null);
										break;

									case 17:
										if(!variant)
											LoadTextLeader(text, style, null);
										break;

									case 18:
										if(!variant)
											LoadTextTarget(text);
										break;

									case 19:
										if(!variant)
											LoadTextImage(text, null);
										break;

									case 20:
										if(!variant)
											LoadBoldText(text, style, null);
										break;

									case 21:
										if(!variant)
											LoadItalicText(text, style, null);
										break;

									case 22:
										if(!variant)
											LoadUnderlinedText(text, style, null);
										break;

									case 23:
										if(!variant)
											LoadAllCapsText(text, style, null);
										break;

									case 24:
										if(!variant)
											LoadSmallCapsText(text, style, null);
										break;

									case 25:
										if(!variant)
											LoadTextInjector(text, style, null);
										break;											
								}
							}
							break;

						case XmlNodeType.EndElement:
							// Only the end tag that maps to symbol 1 finishes the text. Other end
							// tags, such as an inline element's end tag that its loader left
							// unread, are passed over.
							if(_textSymbols.ContainsKey(_reader.Name) && _textSymbols[_reader.Name] == 1)
								active = false;
							break;
					}
				}

				// Whitespace reporting is switched back off before the method goes on to read any
				// further nodes.
				_reader.WhitespaceHandling = WhitespaceHandling.None;
			}

			// Alignment for text resolves to a TextAlignment rather than the ContentAlignment that
			// cells use. As elsewhere, a null result leaves the existing value in place.
			TextAlignment textAlignment = GetTextAlignment("Alignment", properties);
			Text.Indents textIndents = GetTextIndents("Indents", properties);
			Text.Tabs textTabs = GetTextTabs("Tabs", properties);
			Borders borders = GetBorders("Borders", properties);
			Margins margins = GetMargins("Margins", properties);
			Paddings paddings = GetPaddings("Paddings", properties);
			Background background = GetBackground("Background", properties);

			if(textAlignment != null)
				text.Alignment = textAlignment;
			if(textIndents != null)
				text.Indents = textIndents;
			if(textTabs != null)
				text.Tabs = textTabs;
			if(borders != null)
				text.Borders = borders;
			if(margins != null)
				text.Margins = margins;
			if(paddings != null)
				text.Paddings = paddings;
			if(background != null)
				text.Background = background;
		}
	}
}
