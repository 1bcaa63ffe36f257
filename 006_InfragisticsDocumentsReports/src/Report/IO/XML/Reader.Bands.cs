/*
 * Reads report bands and their parts from XML through the reader held in _reader. The Load methods
 * for arcs, bands and blends follow one pattern: they read the current element's attributes, then
 * call Next to walk child nodes, passing child elements to other Load methods by the short symbol
 * that a lookup table gives for the node name, and they stop at the end element mapped to symbol
 * 1. Box settings such as alignment, borders, margins, paddings and background are first gathered
 * as string-keyed entries in a PropertyCollection. These entries come from a compact attribute,
 * then a path-prefixed overload, then nested elements, so later sources overwrite earlier ones.
 * The settings are built into objects only after the children are read, and the Get helpers return
 * null when no entry exists so the target keeps its defaults. Styles are cached per font and brush
 * pair in _inlineStyles.
 */
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Shapes;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Tree;
using System;
using System.IO;
using System.Xml;

namespace Infragistics.Documents.Reports.Report.IO.XML
{
	internal partial class Reader
	{
		/// <summary>
		/// Returns one shared Style per distinct font and brush pair, so repeated inline formatting
		/// reuses the cached instance instead of creating a new Style each time. Whether two pairs
		/// count as equal depends on ShortStyleHashKey.
		/// </summary>
		private Style GetStyle(Font font, Brush brush)
		{
			ShortStyleHashKey shortStyleHashKey = new ShortStyleHashKey(font, brush);
			// The key is checked first and the indexer read second, which is two lookups. A new
			// style is stored only on a miss, so Add never sees a duplicate key.
			if (this._inlineStyles.ContainsKey(shortStyleHashKey))
			{
				return this._inlineStyles[shortStyleHashKey];
			}
			else
			{
				Style style = new Style(font, brush);
				this._inlineStyles.Add(shortStyleHashKey, style);
				return style;
			}
		}

		/// <summary>
		/// Builds a TextAlignment from the "&lt;category&gt;.Horizontal" and
		/// "&lt;category&gt;.Vertical" entries. Enum.Parse is case-sensitive here and throws for a
		/// name that is not an Alignment member.
		/// </summary>
		private static TextAlignment GetTextAlignment(string category, PropertyCollection properties)
		{
			category += ".";
			// A single present key is enough. The missing half falls back to Left or Top, so an
			// entry of only "Alignment.Vertical" = "Bottom" gives Left/Bottom.
			if (properties.ContainsKey(category + "Horizontal") || properties.ContainsKey(category + "Vertical"))
			{
				Alignment horizontal = (Alignment)Enum.Parse(typeof(Alignment), properties.GetValue(category + "Horizontal", "Left"), false);
				Alignment vertical = (Alignment)Enum.Parse(typeof(Alignment), properties.GetValue(category + "Vertical", "Top"), false);
				return new TextAlignment(horizontal, vertical);
			}
			else
			{
				// Null means that no alignment was given, and callers then leave the existing
				// value unchanged.
				return null;
			}
		}

		/// <summary>
		/// Builds indents from the First, Left and Right entries under the category. Any one of the
		/// three keys triggers creation, and the absent ones are 0, so only "Indents.First" = 12
		/// yields (12, 0, 0).
		/// </summary>
		private static Text.Indents GetTextIndents(string category, PropertyCollection properties)
		{
			category += ".";
			if (properties.ContainsKey(category + "First") || properties.ContainsKey(category + "Left") || properties.ContainsKey(category + "Right"))
			{
				float first = properties.GetValue(category + "First", 0f);
				float left = properties.GetValue(category + "Left", 0f);
				float right = properties.GetValue(category + "Right", 0f);
				return new Text.Indents(first, left, right);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Tabs are stored as an object under the bare category with no dotted suffix. The cast
		/// gives null when the entry is absent, and it throws InvalidCastException if the stored
		/// object is some other type.
		/// </summary>
		private static Tabs GetTextTabs(string category, PropertyCollection properties)
		{
			return (Tabs)properties.GetValue(category, (object)null);
		}

		/// <summary>
		/// Tree lines exist only when a pen can be built from the category entries. With no pen the
		/// result is null, and the caller's lines are kept.
		/// </summary>
		private Lines GetTreeLines(string category, PropertyCollection properties)
		{
			Pen pen = this.GetPen(category, properties);
			if (pen != null)
			{
				return new Lines(pen);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Top or Bottom alone is enough to create margins, and the other side defaults to 0. For
		/// example, "Margins.Top" = 5 alone gives (5, 0).
		/// </summary>
		private static VerticalMargins GetVerticalMargins(string category, PropertyCollection properties)
		{
			category += ".";
			if (properties.ContainsKey(category + "Top") || properties.ContainsKey(category + "Bottom"))
			{
				float top = properties.GetValue(category + "Top", 0f);
				float bottom = properties.GetValue(category + "Bottom", 0f);
				return new VerticalMargins(top, bottom);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Fills alignment entries from the pieces of a compact attribute value. A null or empty
		/// array writes nothing, so a missing attribute leaves properties untouched.
		/// </summary>
		private static void LoadAlignment(string category, PropertyCollection properties, string[] values)
		{
			if (values == null)
			{
				return;
			}
			int count = values.Length;
			if (count == 0)
			{
				return;
			}
			category += ".";
			string text = values[0];
			// The first piece is read as vertical only if it is exactly Top, Middle or Bottom,
			// because the comparison is case-sensitive. Anything else is stored as horizontal
			// unchecked, and it is only validated later by Enum.Parse.
			if (text == "Top" || text == "Middle" || text == "Bottom")
			{
				properties.SetValue(category + "Vertical", text);
			}
			else
			{
				properties.SetValue(category + "Horizontal", text);
			}
			if (count == 1)
			{
				return;
			}
			// A second piece is always taken as vertical and overwrites a vertical first piece.
			// ["Center", "Bottom"] gives Center/Bottom, while ["Top", "Bottom"] ends with Vertical
			// = Bottom and no horizontal entry. Pieces after the second are ignored.
			properties.SetValue(category + "Vertical", values[1]);
		}

		/// <summary>
		/// Copies alignment from separate attributes into the entries. With path "Alignment" it
		/// reads Alignment.Horizontal and Alignment.Vertical on the current element. With an empty
		/// path it reads plain Horizontal and Vertical, which is how a nested Alignment child
		/// element is handled.
		/// </summary>
		private void LoadAlignment(string category, string path, PropertyCollection properties)
		{
			category += ".";
			if (path.Length > 0)
			{
				path += ".";
			}
			// Each side is written only when its attribute exists, so a side set earlier from the
			// compact form survives if this form omits it. The GetAttribute defaults therefore
			// never take effect.
			if (this.ContainsAttribute(path + "Horizontal"))
			{
				properties.SetValue(category + "Horizontal", this.GetAttribute(path + "Horizontal", "Left"));
			}
			if (this.ContainsAttribute(path + "Vertical"))
			{
				properties.SetValue(category + "Vertical", this.GetAttribute(path + "Vertical", "Top"));
			}
		}

		/// <summary>
		/// Appends the text inside an AllCaps element in upper case, using ToUpper with the current
		/// culture. Whitespace nodes are kept so spacing between words survives. Text inside any
		/// nested element is also added, because only the AllCaps end tag stops the loop.
		/// </summary>
		private void LoadAllCapsText(IText text, Style style, Hyperlink hyperlink)
		{
			// An empty AllCaps element has no content and no end tag to wait for.
			if (this._reader.IsEmptyElement)
			{
				return;
			}
			// The loop also ends at end of input, so an unclosed AllCaps element consumes the rest
			// of the document without throwing.
			while (this._reader.EOF == false)
			{
				this._reader.Read();
				switch (this._reader.NodeType)
				{
					case XmlNodeType.Text:
					case XmlNodeType.Whitespace:
						text.AddContent(this._reader.Value.ToUpper(), style, hyperlink);
						break;

					case XmlNodeType.EndElement:
						if (this._reader.Name == "AllCaps")
						{
							return;
						}

						break;
				}
			}
		}

		/// <summary>
		/// Reads arc geometry from attributes, and each value defaults to 0 when it is absent. The
		/// pen is gathered from up to three sources before it is built.
		/// </summary>
		private void LoadArc(IArc arc)
		{
			arc.X = this.GetAttribute("X", 0f);
			arc.Y = this.GetAttribute("Y", 0f);
			arc.Width = this.GetAttribute("Width", 0f);
			arc.Height = this.GetAttribute("Height", 0f);
			arc.StartAngle = this.GetAttribute("StartAngle", 0f);
			arc.EndAngle = this.GetAttribute("EndAngle", 0f);
			arc.Angle = this.GetAttribute("Angle", 0f);
			PropertyCollection properties = new PropertyCollection();
			// The pen is collected in order: first the compact Pen attribute, then the
			// path-prefixed Pen attributes, then a nested Pen element (symbol 2) in the loop. Each
			// later source writes into the same "Pen" entries.
			LoadPen("Pen", properties, Utils.Converter.Split(this.GetAttribute("Pen", null)));
			LoadPen("Pen", "Pen", properties);
			if (this._reader.IsEmptyElement == false)
			{
				bool loading = true;
				while (loading)
				{
					// At end of input the method returns before arc.Pen is assigned, so pen
					// settings that were gathered are not applied.
					if (this.Next() == false)
					{
						return;
					}
					if (Reader._arcSymbols.ContainsKey(this._reader.Name))
					{
						short symbol = Reader._arcSymbols[this._reader.Name];
						switch (this._reader.NodeType)
						{
							case XmlNodeType.Element:
								switch (symbol)
								{
									case 2:
										LoadPen("Pen", "", properties);
										break;

									default:
										break;
								}

								break;

							case XmlNodeType.EndElement:
								switch (symbol)
								{
									case 1:
										loading = false;
										break;

									default:
										break;
								}

								break;
						}
					}
				}
			}
			// GetPen is called even when no pen data was found, and its result is assigned
			// whatever it is.
			arc.Pen = this.GetPen("Pen", properties);
		}

		/// <summary>
		/// Reads one attachment's base64 body, inflates it and attaches it to _report with its
		/// name, MIME type and description. An empty Attachment element is skipped, and no file is
		/// attached.
		/// </summary>
		private void LoadAttachment()
		{
			if (this._reader.IsEmptyElement)
			{
				return;
			}
			string name = this.GetAttribute("Name", null);
			string mimeType = this.GetAttribute("MimeType", null);
			string description = this.GetAttribute("Description", null);
			MemoryStream memoryStream = new MemoryStream();
			// The 100000-byte buffer is only a chunk size, so larger attachments are read in
			// several passes and appended to memoryStream.
			byte[] buffer = new byte[100000];
			// Reading continues while the reader stays on a node named Attachment. Each ReadBase64
			// call decodes the next piece of the element's base64 text into the buffer.
			while (this._reader.EOF == false && this._reader.Name == "Attachment")
			{
				int read = this._reader.ReadBase64(buffer, 0, buffer.Length);
				if (read > 0)
				{
					memoryStream.Write(buffer, 0, read);
				}
			}
			// The stream is rewound because writing left its position at the end. Inflate has to
			// read the gathered bytes from the start.
			memoryStream.Position = 0L;
			// The stored bytes are compressed data, and Inflate returns a new stream that replaces
			// the compressed one.
			memoryStream = Utils.FlateCompressor.Inflate(memoryStream);
			this._report.AttachFile(memoryStream, name, mimeType, description);
		}

		/// <summary>
		/// Walks an Attachments element, loading each child mapped to symbol 2 as one attachment,
		/// and returns at the closing tag mapped to symbol 1. If input ends first, the loop ends
		/// because Next returns false.
		/// </summary>
		private void LoadAttachments()
		{
			if (this._reader.IsEmptyElement)
			{
				return;
			}
			while (this.Next())
			{
				if (Reader._attachmentsSymbols.ContainsKey(this._reader.Name))
				{
					short symbol = Reader._attachmentsSymbols[this._reader.Name];
					switch (this._reader.NodeType)
					{
						case XmlNodeType.Element:
							switch (symbol)
							{
								case 2:
									this.LoadAttachment();
									break;

								default:
									break;
							}

							break;

						case XmlNodeType.EndElement:
							switch (symbol)
							{
								case 1:
									return;

								default:
									break;
							}

							break;
					}
				}
			}
		}

		/// <summary>
		/// Background is stored through the brush loaders under the given category. GetBackground
		/// later reads it back from the same category.
		/// </summary>
		private void LoadBackground(string category, PropertyCollection properties, string[] values)
		{
			LoadBrush(category, properties, values);
		}

		private void LoadBackground(string category, string path, PropertyCollection properties)
		{
			LoadBrush(category, path, properties);
		}

		/// <summary>
		/// Loads a band: its size and flags from attributes, then its box settings and children.
		/// Nested bands recurse through this same method.
		/// </summary>
		private void LoadBand(IBand band)
		{
			// The band's current width and height are passed as the defaults, so they are kept
			// when the attributes are absent. KeepSolid and Stretch work the same way.
			band.Width = this.LoadWidth(band.Width);
			band.Height = this.LoadHeight(band.Height);
			band.KeepSolid = this.GetAttribute("KeepSolid", band.KeepSolid);
			band.Stretch = this.GetAttribute("Stretch", band.Stretch);
			PropertyCollection properties = new PropertyCollection();
			// Each box setting is read in two steps: the compact attribute, split into pieces, and
			// then the path-prefixed overload. For alignment, a dotted attribute such as
			// Alignment.Vertical overrides the same side given in the compact value because it is
			// written later.
			Reader.LoadAlignment("Alignment", properties, Utils.Converter.Split(this.GetAttribute("Alignment", null)));
			this.LoadAlignment("Alignment", "Alignment", properties);
			LoadBorders("Borders", properties, Utils.Converter.Split(this.GetAttribute("Borders", null)));
			LoadBorders("Borders", "Borders", properties);
			Reader.LoadMargins("Margins", properties, Utils.Converter.Split(this.GetAttribute("Margins", null)));
			this.LoadMargins("Margins", "Margins", properties);
			Reader.LoadPaddings("Paddings", properties, Utils.Converter.Split(this.GetAttribute("Paddings", null)));
			this.LoadPaddings("Paddings", "Paddings", properties);
			this.LoadBackground("Background", properties, Utils.Converter.Split(this.GetAttribute("Background", null)));
			this.LoadBackground("Background", "Background", properties);
			if (this._reader.IsEmptyElement == false)
			{
				bool loading = true;
				while (loading)
				{
					// If input ends before the band's end tag, the method returns without applying
					// any of the collected box settings.
					if (this.Next() == false)
					{
						return;
					}
					if (Reader._bandSymbols.ContainsKey(this._reader.Name))
					{
						short symbol = Reader._bandSymbols[this._reader.Name];
						switch (this._reader.NodeType)
						{
							case XmlNodeType.Element:
								switch (symbol)
								{
									// Symbol 1 as a start element is a nested band, and as an end
									// element it closes this band. The recursive call consumes the
									// nested band's own end tag, so this loop only sees its own
									// end tag.
									case 1:
										this.LoadBand(band.AddBand());
										break;

									case 2:
										this.LoadBandHeader(band.Header);
										break;

									case 3:
										this.LoadBandFooter(band.Footer);
										break;

									case 4:
										this.LoadBandDivider(band.Divider);
										break;

									case 5:
										// Nested box elements are read with an empty path, so
										// their plain attributes write to the same entries and
										// override earlier values.
										this.LoadAlignment("Alignment", "", properties);
										break;

									case 6:
										LoadBorders("Borders", "", properties);
										break;

									case 7:
										this.LoadMargins("Margins", "", properties);
										break;

									case 8:
										this.LoadPaddings("Paddings", "", properties);
										break;

									case 9:
										this.LoadBackground("Background", "", properties);
										break;

									case 10:
										// Quick text takes its content from the element's Content
										// attribute, then LoadQuickText reads the rest of the
										// element.
										this.LoadQuickText(band.AddQuickText(this.GetAttribute("Content", null)));
										break;

									case 11:
										// The image is created from Source, Converter and
										// Compressor before it is added, because AddQuickImage
										// takes a finished image. The converter and compressor
										// settings are split like the other compact attributes.
										string quickImageSource = this.GetAttribute("Source", null);
										ImageConverter quickImageConverter = Reader.LoadImageConverter(Utils.Converter.Split(this.GetAttribute("Converter", null)));
										ImageCompressor quickImageCompressor = Reader.LoadImageCompressor(Utils.Converter.Split(this.GetAttribute("Compressor", null)));
										Graphics.Image quickImage = this.GetImage(quickImageSource, quickImageConverter, quickImageCompressor);
										this.LoadQuickImage(band.AddQuickImage(quickImage));
										break;

									case 12:
										this.LoadQuickList(band.AddQuickList());
										break;

									case 13:
										this.LoadQuickTable(band.AddQuickTable());
										break;

									case 14:
										this.LoadText(band.AddText());
										break;

									case 15:
										string imageSource = this.GetAttribute("Source", null);
										ImageConverter imageConverter = Reader.LoadImageConverter(Utils.Converter.Split(this.GetAttribute("Converter", null)));
										ImageCompressor imageCompressor = Reader.LoadImageCompressor(Utils.Converter.Split(this.GetAttribute("Compressor", null)));
										Graphics.Image image = this.GetImage(imageSource, imageConverter, imageCompressor);
										this.LoadImage(band.AddImage(image));
										break;

									case 16:
										this.LoadMetafile(band.AddMetafile(this.GetMetafile(this.GetAttribute("Source", null))));
										break;

									case 17:
										this.LoadRule(band.AddRule());
										break;

									case 18:
										this.LoadGap(band.AddGap());
										break;

									case 19:
										this.LoadGroup(band.AddGroup());
										break;

									case 20:
										this.LoadChain(band.AddChain());
										break;

									case 21:
										this.LoadTable(band.AddTable());
										break;

									case 22:
										this.LoadGrid(band.AddGrid());
										break;

									case 23:
										this.LoadFlow(band.AddFlow());
										break;

									case 24:
										this.LoadList(band.AddList());
										break;

									case 25:
										this.LoadTree(band.AddTree());
										break;

									case 26:
										this.LoadSite(band.AddSite());
										break;

									case 27:
										this.LoadCanvas(band.AddCanvas());
										break;

									case 28:
										this.LoadRotator(band.AddRotator());
										break;

									case 29:
										this.LoadContainer(band.AddContainer(this.GetAttribute("Name", null)));
										break;

									case 30:
										// The condition's container is looked up in _containers by
										// the Container attribute, so that name must already be
										// there when the condition is read. Fit defaults to false.
										this.LoadCondition(band.AddCondition(this._containers[this.GetAttribute("Container", null)], this.GetAttribute("Fit", false)));
										break;

									case 31:
										this.LoadStretcher(band.AddStretcher());
										break;

									case 32:
										// Dummies and page breaks take no attributes or children,
										// so nothing more is loaded for them.
										band.AddDummy();
										break;

									case 33:
										band.AddPageBreak();
										break;

									case 34:
										this.LoadTOC(band.AddTOC());
										break;

									case 35:
										this.LoadIndex(band.AddIndex());
										break;
								}

								break;

							case XmlNodeType.EndElement:
								switch (symbol)
								{
									case 1:
										loading = false;
										break;

									default:
										break;
								}

								break;
						}
					}
				}
			}
			// The box settings are built only after all children have been read, so values from
			// nested elements anywhere inside the band take part. A null result means that source
			// gave nothing, and the band's current value is left unchanged.
			ContentAlignment contentAlignment = Reader.GetContentAlignment("Alignment", properties);
			Borders borders = GetBorders("Borders", properties);
			Margins margins = Reader.GetMargins("Margins", properties);
			Paddings paddings = Reader.GetPaddings("Paddings", properties);
			Background background = GetBackground("Background", properties);
			if (contentAlignment != null)
			{
				band.Alignment = contentAlignment;
			}
			if (borders != null)
			{
				band.Borders = borders;
			}
			if (margins != null)
			{
				band.Margins = margins;
			}
			if (paddings != null)
			{
				band.Paddings = paddings;
			}
			if (background != null)
			{
				band.Background = background;
			}
		}

		/// <summary>
		/// Loads a band divider in the same way as LoadBand. Its symbol map differs: 1 only closes
		/// the divider, and a nested band is 17. It has no entries for stretchers, conditions, page
		/// breaks, tables of contents or indexes.
		/// </summary>
		private void LoadBandDivider(IBandDivider divider)
		{
			// Layout defaults to Vertical, and a name that is not a Layout member makes Enum.Parse
			// throw. Inner and Height keep the divider's current values when their attributes are
			// absent.
			divider.Layout = (Layout)Enum.Parse(typeof(Layout), this.GetAttribute("Layout", "Vertical"), false);
			divider.Inner = this.GetAttribute("Inner", divider.Inner);
			divider.Height = this.LoadHeight(divider.Height);
			PropertyCollection properties = new PropertyCollection();
			Reader.LoadAlignment("Alignment", properties, Utils.Converter.Split(this.GetAttribute("Alignment", null)));
			this.LoadAlignment("Alignment", "Alignment", properties);
			LoadBorders("Borders", properties, Utils.Converter.Split(this.GetAttribute("Borders", null)));
			LoadBorders("Borders", "Borders", properties);
			Reader.LoadMargins("Margins", properties, Utils.Converter.Split(this.GetAttribute("Margins", null)));
			this.LoadMargins("Margins", "Margins", properties);
			Reader.LoadPaddings("Paddings", properties, Utils.Converter.Split(this.GetAttribute("Paddings", null)));
			this.LoadPaddings("Paddings", "Paddings", properties);
			this.LoadBackground("Background", properties, Utils.Converter.Split(this.GetAttribute("Background", null)));
			this.LoadBackground("Background", "Background", properties);
			if (this._reader.IsEmptyElement == false)
			{
				bool loading = true;
				while (loading)
				{
					// An early end of input returns here, so the divider's collected box settings
					// are never applied.
					if (this.Next() == false)
					{
						return;
					}
					if (Reader._bandDividerSymbols.ContainsKey(this._reader.Name))
					{
						short symbol = Reader._bandDividerSymbols[this._reader.Name];
						switch (this._reader.NodeType)
						{
							case XmlNodeType.Element:
								switch (symbol)
								{
									case 2:
										this.LoadAlignment("Alignment", "", properties);
										break;

									case 3:
										LoadBorders("Borders", "", properties);
										break;

									case 4:
										this.LoadMargins("Margins", "", properties);
										break;

									case 5:
										this.LoadPaddings("Paddings", "", properties);
										break;

									case 6:
										this.LoadBackground("Background", "", properties);
										break;

									case 7:
										this.LoadQuickText(divider.AddQuickText(this.GetAttribute("Content", null)));
										break;

									case 8:
										string quickImageSource = this.GetAttribute("Source", null);
										ImageConverter quickImageConverter = Reader.LoadImageConverter(Utils.Converter.Split(this.GetAttribute("Converter", null)));
										ImageCompressor quickImageCompressor = Reader.LoadImageCompressor(Utils.Converter.Split(this.GetAttribute("Compressor", null)));
										Graphics.Image quickImage = this.GetImage(quickImageSource, quickImageConverter, quickImageCompressor);
										this.LoadQuickImage(divider.AddQuickImage(quickImage));
										break;

									case 9:
										this.LoadQuickList(divider.AddQuickList());
										break;

									case 10:
										this.LoadQuickTable(divider.AddQuickTable());
										break;

									case 11:
										this.LoadText(divider.AddText());
										break;

									case 12:
										string imageSource = this.GetAttribute("Source", null);
										ImageConverter imageConverter = Reader.LoadImageConverter(Utils.Converter.Split(this.GetAttribute("Converter", null)));
										ImageCompressor imageCompressor = Reader.LoadImageCompressor(Utils.Converter.Split(this.GetAttribute("Compressor", null)));
										Graphics.Image image = this.GetImage(imageSource, imageConverter, imageCompressor);
										this.LoadImage(divider.AddImage(image));
										break;

									case 13:
										this.LoadMetafile(divider.AddMetafile(this.GetMetafile(this.GetAttribute("Source", null))));
										break;

									case 14:
										this.LoadRule(divider.AddRule());
										break;

									case 15:
										this.LoadGap(divider.AddGap());
										break;

									case 16:
										this.LoadGroup(divider.AddGroup());
										break;

									case 17:
										this.LoadBand(divider.AddBand());
										break;

									case 18:
										this.LoadTable(divider.AddTable());
										break;

									case 19:
										this.LoadGrid(divider.AddGrid());
										break;

									case 20:
										this.LoadFlow(divider.AddFlow());
										break;

									case 21:
										this.LoadList(divider.AddList());
										break;

									case 22:
										this.LoadTree(divider.AddTree());
										break;

									case 23:
										this.LoadSite(divider.AddSite());
										break;

									case 24:
										this.LoadCanvas(divider.AddCanvas());
										break;

									case 25:
										this.LoadRotator(divider.AddRotator());
										break;

									case 26:
										this.LoadContainer(divider.AddContainer(this.GetAttribute("Name", null)));
										break;
								}

								break;

							case XmlNodeType.EndElement:
								switch (symbol)
								{
									case 1:
										loading = false;
										break;

									default:
										break;
								}

								break;
						}
					}
				}
			}
			// Only non-null settings are assigned, so a divider without an alignment, borders or
			// other box entries keeps its defaults.
			ContentAlignment contentAlignment = Reader.GetContentAlignment("Alignment", properties);
			Borders borders = GetBorders("Borders", properties);
			Margins margins = Reader.GetMargins("Margins", properties);
			Paddings paddings = Reader.GetPaddings("Paddings", properties);
			Background background = GetBackground("Background", properties);
			if (contentAlignment != null)
			{
				divider.Alignment = contentAlignment;
			}
			if (borders != null)
			{
				divider.Borders = borders;
			}
			if (margins != null)
			{
				divider.Margins = margins;
			}
			if (paddings != null)
			{
				divider.Paddings = paddings;
			}
			if (background != null)
			{
				divider.Background = background;
			}
		}

		/// <summary>
		/// Loads a band footer. It mirrors the divider loader, with Repeat instead of Inner, and
		/// uses its own symbol map in which 17 is a nested band.
		/// </summary>
		private void LoadBandFooter(IBandFooter footer)
		{
			// Layout defaults to Vertical, and Repeat and Height keep the footer's current values
			// when their attributes are missing.
			footer.Layout = (Layout)Enum.Parse(typeof(Layout), this.GetAttribute("Layout", "Vertical"), false);
			footer.Repeat = this.GetAttribute("Repeat", footer.Repeat);
			footer.Height = this.LoadHeight(footer.Height);
			PropertyCollection properties = new PropertyCollection();
			Reader.LoadAlignment("Alignment", properties, Utils.Converter.Split(this.GetAttribute("Alignment", null)));
			this.LoadAlignment("Alignment", "Alignment", properties);
			LoadBorders("Borders", properties, Utils.Converter.Split(this.GetAttribute("Borders", null)));
			LoadBorders("Borders", "Borders", properties);
			Reader.LoadMargins("Margins", properties, Utils.Converter.Split(this.GetAttribute("Margins", null)));
			this.LoadMargins("Margins", "Margins", properties);
			Reader.LoadPaddings("Paddings", properties, Utils.Converter.Split(this.GetAttribute("Paddings", null)));
			this.LoadPaddings("Paddings", "Paddings", properties);
			this.LoadBackground("Background", properties, Utils.Converter.Split(this.GetAttribute("Background", null)));
			this.LoadBackground("Background", "Background", properties);
			if (this._reader.IsEmptyElement == false)
			{
				bool loading = true;
				while (loading)
				{
					// Reaching end of input returns before the footer's box settings are applied.
					if (this.Next() == false)
					{
						return;
					}
					if (Reader._bandFooterSymbols.ContainsKey(this._reader.Name))
					{
						short symbol = Reader._bandFooterSymbols[this._reader.Name];
						switch (this._reader.NodeType)
						{
							case XmlNodeType.Element:
								switch (symbol)
								{
									case 2:
										this.LoadAlignment("Alignment", "", properties);
										break;

									case 3:
										LoadBorders("Borders", "", properties);
										break;

									case 4:
										this.LoadMargins("Margins", "", properties);
										break;

									case 5:
										this.LoadPaddings("Paddings", "", properties);
										break;

									case 6:
										this.LoadBackground("Background", "", properties);
										break;

									case 7:
										this.LoadQuickText(footer.AddQuickText(this.GetAttribute("Content", null)));
										break;

									case 8:
										string quickImageSource = this.GetAttribute("Source", null);
										ImageConverter quickImageConverter = Reader.LoadImageConverter(Utils.Converter.Split(this.GetAttribute("Converter", null)));
										ImageCompressor quickImageCompressor = Reader.LoadImageCompressor(Utils.Converter.Split(this.GetAttribute("Compressor", null)));
										Graphics.Image quickImage = this.GetImage(quickImageSource, quickImageConverter, quickImageCompressor);
										this.LoadQuickImage(footer.AddQuickImage(quickImage));
										break;

									case 9:
										this.LoadQuickList(footer.AddQuickList());
										break;

									case 10:
										this.LoadQuickTable(footer.AddQuickTable());
										break;

									case 11:
										this.LoadText(footer.AddText());
										break;

									case 12:
										string imageSource = this.GetAttribute("Source", null);
										ImageConverter imageConverter = Reader.LoadImageConverter(Utils.Converter.Split(this.GetAttribute("Converter", null)));
										ImageCompressor imageCompressor = Reader.LoadImageCompressor(Utils.Converter.Split(this.GetAttribute("Compressor", null)));
										Graphics.Image image = this.GetImage(imageSource, imageConverter, imageCompressor);
										this.LoadImage(footer.AddImage(image));
										break;

									case 13:
										this.LoadMetafile(footer.AddMetafile(this.GetMetafile(this.GetAttribute("Source", null))));
										break;

									case 14:
										this.LoadRule(footer.AddRule());
										break;

									case 15:
										this.LoadGap(footer.AddGap());
										break;

									case 16:
										this.LoadGroup(footer.AddGroup());
										break;

									case 17:
										this.LoadBand(footer.AddBand());
										break;

									case 18:
										this.LoadTable(footer.AddTable());
										break;

									case 19:
										this.LoadGrid(footer.AddGrid());
										break;

									case 20:
										this.LoadFlow(footer.AddFlow());
										break;

									case 21:
										this.LoadList(footer.AddList());
										break;

									case 22:
										this.LoadTree(footer.AddTree());
										break;

									case 23:
										this.LoadSite(footer.AddSite());
										break;

									case 24:
										this.LoadCanvas(footer.AddCanvas());
										break;

									case 25:
										this.LoadRotator(footer.AddRotator());
										break;

									case 26:
										this.LoadContainer(footer.AddContainer(this.GetAttribute("Name", null)));
										break;
								}

								break;

							case XmlNodeType.EndElement:
								switch (symbol)
								{
									case 1:
										loading = false;
										break;

									default:
										break;
								}

								break;
						}
					}
				}
			}
			// Box settings are resolved after the children are read, and null results leave the
			// footer's existing values in place.
			ContentAlignment contentAlignment = Reader.GetContentAlignment("Alignment", properties);
			Borders borders = GetBorders("Borders", properties);
			Margins margins = Reader.GetMargins("Margins", properties);
			Paddings paddings = Reader.GetPaddings("Paddings", properties);
			Background background = GetBackground("Background", properties);
			if (contentAlignment != null)
			{
				footer.Alignment = contentAlignment;
			}
			if (borders != null)
			{
				footer.Borders = borders;
			}
			if (margins != null)
			{
				footer.Margins = margins;
			}
			if (paddings != null)
			{
				footer.Paddings = paddings;
			}
			if (background != null)
			{
				footer.Background = background;
			}
		}

		/// <summary>
		/// Loads a band header with the same steps and child symbols as the footer loader, reading
		/// into the header from the band's Header.
		/// </summary>
		private void LoadBandHeader(IBandHeader header)
		{
			// Layout defaults to Vertical, and Repeat and Height fall back to the header's current
			// values.
			header.Layout = (Layout)Enum.Parse(typeof(Layout), this.GetAttribute("Layout", "Vertical"), false);
			header.Repeat = this.GetAttribute("Repeat", header.Repeat);
			header.Height = this.LoadHeight(header.Height);
			PropertyCollection properties = new PropertyCollection();
			Reader.LoadAlignment("Alignment", properties, Utils.Converter.Split(this.GetAttribute("Alignment", null)));
			this.LoadAlignment("Alignment", "Alignment", properties);
			LoadBorders("Borders", properties, Utils.Converter.Split(this.GetAttribute("Borders", null)));
			LoadBorders("Borders", "Borders", properties);
			Reader.LoadMargins("Margins", properties, Utils.Converter.Split(this.GetAttribute("Margins", null)));
			this.LoadMargins("Margins", "Margins", properties);
			Reader.LoadPaddings("Paddings", properties, Utils.Converter.Split(this.GetAttribute("Paddings", null)));
			this.LoadPaddings("Paddings", "Paddings", properties);
			this.LoadBackground("Background", properties, Utils.Converter.Split(this.GetAttribute("Background", null)));
			this.LoadBackground("Background", "Background", properties);
			if (this._reader.IsEmptyElement == false)
			{
				bool loading = true;
				while (loading)
				{
					// If input ends early, the header returns here and keeps its previous box
					// settings.
					if (this.Next() == false)
					{
						return;
					}
					if (Reader._bandHeaderSymbols.ContainsKey(this._reader.Name))
					{
						short symbol = Reader._bandHeaderSymbols[this._reader.Name];
						switch (this._reader.NodeType)
						{
							case XmlNodeType.Element:
								switch (symbol)
								{
									case 2:
										this.LoadAlignment("Alignment", "", properties);
										break;

									case 3:
										LoadBorders("Borders", "", properties);
										break;

									case 4:
										this.LoadMargins("Margins", "", properties);
										break;

									case 5:
										this.LoadPaddings("Paddings", "", properties);
										break;

									case 6:
										this.LoadBackground("Background", "", properties);
										break;

									case 7:
										this.LoadQuickText(header.AddQuickText(this.GetAttribute("Content", null)));
										break;

									case 8:
										string quickImageSource = this.GetAttribute("Source", null);
										ImageConverter quickImageConverter = Reader.LoadImageConverter(Utils.Converter.Split(this.GetAttribute("Converter", null)));
										ImageCompressor quickImageCompressor = Reader.LoadImageCompressor(Utils.Converter.Split(this.GetAttribute("Compressor", null)));
										Graphics.Image quickImage = this.GetImage(quickImageSource, quickImageConverter, quickImageCompressor);
										this.LoadQuickImage(header.AddQuickImage(quickImage));
										break;

									case 9:
										this.LoadQuickList(header.AddQuickList());
										break;

									case 10:
										this.LoadQuickTable(header.AddQuickTable());
										break;

									case 11:
										this.LoadText(header.AddText());
										break;

									case 12:
										string imageSource = this.GetAttribute("Source", null);
										ImageConverter imageConverter = Reader.LoadImageConverter(Utils.Converter.Split(this.GetAttribute("Converter", null)));
										ImageCompressor imageCompressor = Reader.LoadImageCompressor(Utils.Converter.Split(this.GetAttribute("Compressor", null)));
										Graphics.Image image = this.GetImage(imageSource, imageConverter, imageCompressor);
										this.LoadImage(header.AddImage(image));
										break;

									case 13:
										this.LoadMetafile(header.AddMetafile(this.GetMetafile(this.GetAttribute("Source", null))));
										break;

									case 14:
										this.LoadRule(header.AddRule());
										break;

									case 15:
										this.LoadGap(header.AddGap());
										break;

									case 16:
										this.LoadGroup(header.AddGroup());
										break;

									case 17:
										this.LoadBand(header.AddBand());
										break;

									case 18:
										this.LoadTable(header.AddTable());
										break;

									case 19:
										this.LoadGrid(header.AddGrid());
										break;

									case 20:
										this.LoadFlow(header.AddFlow());
										break;

									case 21:
										this.LoadList(header.AddList());
										break;

									case 22:
										this.LoadTree(header.AddTree());
										break;

									case 23:
										this.LoadSite(header.AddSite());
										break;

									case 24:
										this.LoadCanvas(header.AddCanvas());
										break;

									case 25:
										this.LoadRotator(header.AddRotator());
										break;

									case 26:
										this.LoadContainer(header.AddContainer(this.GetAttribute("Name", null)));
										break;
								}

								break;

							case XmlNodeType.EndElement:
								switch (symbol)
								{
									case 1:
										loading = false;
										break;

									default:
										break;
								}

								break;
						}
					}
				}
			}
			// The collected entries are turned into objects here. Each one is assigned only if it
			// was actually given.
			ContentAlignment contentAlignment = Reader.GetContentAlignment("Alignment", properties);
			Borders borders = GetBorders("Borders", properties);
			Margins margins = Reader.GetMargins("Margins", properties);
			Paddings paddings = Reader.GetPaddings("Paddings", properties);
			Background background = GetBackground("Background", properties);
			if (contentAlignment != null)
			{
				header.Alignment = contentAlignment;
			}
			if (borders != null)
			{
				header.Borders = borders;
			}
			if (margins != null)
			{
				header.Margins = margins;
			}
			if (paddings != null)
			{
				header.Paddings = paddings;
			}
			if (background != null)
			{
				header.Background = background;
			}
		}

		/// <summary>
		/// Reads a ColorBlend from a Blend element, adding one entry per child mapped to symbol 2.
		/// An empty element returns null rather than an empty blend, so callers can tell "no blend"
		/// apart from "blend with no entries".
		/// </summary>
		private ColorBlend LoadBlend()
		{
			if (this._reader.IsEmptyElement)
			{
				return null;
			}
			ColorBlend blend = new ColorBlend();
			while (this.Next())
			{
				if (Reader._blendSymbols.ContainsKey(this._reader.Name))
				{
					short symbol = Reader._blendSymbols[this._reader.Name];
					switch (this._reader.NodeType)
					{
						case XmlNodeType.Element:
							{
								if (symbol == 2)
								{
									this.LoadBlendEntry(blend);
								}
								break;
							}
						case XmlNodeType.EndElement:
							{
								// The end tag mapped to symbol 1 finishes the blend and returns
								// the entries gathered so far.
								if (symbol == 1)
								{
									return blend;
								}
								break;
							}
					}
				}
			}

			// Reached only when input ends before the closing tag, and then the partly filled
			// blend is returned as it is.
			return blend;
		}
	}
}
