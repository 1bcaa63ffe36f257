/*
 * Reads report sections, segments, segment footers, rotators and rules from the XML stream held in
 * _reader and builds the matching objects in the report model. Each loader follows one pattern: it
 * creates a PropertyCollection, seeds it from shorthand attributes on the current element, then
 * walks the child nodes with Next, using a per-element symbol table to turn node names into small
 * numbers. Content children are created through the parent's Add methods and handed to the
 * matching Load method, which reads on from the same reader position and may recurse, so nesting
 * in the XML becomes nesting in the model. Collected styling is applied only after the closing
 * tag, and only for properties that were actually found.
 */
using System;
using System.Xml;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Tree;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Report.Segment;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report.IO.XML
{
	using Image = Infragistics.Documents.Reports.Graphics.Image;
	using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
	#region Report

	internal partial class Reader
	{
		#region Rotator

		/// <summary>
		/// Fills a rotator from the current element: size and the Backward flag from attributes,
		/// box styling from attributes or styling child elements, and any content children, each
		/// added to the rotator in document order.
		/// </summary>
		private void LoadRotator(IRotator rotator)
		{
			// Gathers Alignment, Borders, Margins, Paddings and Background values under those keys
			// until the end tag is reached; nothing from it is set on the rotator before then.
			PropertyCollection items = new PropertyCollection();

			rotator.Width = LoadWidth(rotator.Width);
			rotator.Height = LoadHeight(rotator.Height);
			// The rotator's current Backward value is passed as the default, so a missing
			// attribute leaves it as it is.
			rotator.Backward = GetAttribute("Backward", rotator.Backward);

			// Each property is read in two steps: first from a shorthand attribute split into
			// parts by Converter.Split, then through the overload whose second argument is the
			// property name; styling child elements below use the same overload with an empty
			// second argument. All of these write into items under the same key.
			string[] tmpAlignment = Converter.Split(GetAttribute("Alignment", null));
			LoadAlignment("Alignment", items, tmpAlignment);
			LoadAlignment("Alignment", "Alignment", items);
			string[] tmpBorders = Converter.Split(GetAttribute("Borders", null));
			LoadBorders("Borders", items, tmpBorders);
			LoadBorders("Borders", "Borders", items);
			string[] tmpMargins = Converter.Split(GetAttribute("Margins", null));
			LoadMargins("Margins", items, tmpMargins);
			LoadMargins("Margins", "Margins", items);
			string[] tmpPaddings = Converter.Split(GetAttribute("Paddings", null));
			LoadPaddings("Paddings", items, tmpPaddings);
			LoadPaddings("Paddings", "Paddings", items);
			string[] tmpBackground = Converter.Split(GetAttribute("Background", null));
			LoadBackground("Background", items, tmpBackground);
			LoadBackground("Background", "Background", items);

			// An empty element has no child nodes and no end tag, so the loop is skipped and only
			// the attribute values are applied.
			if (!_reader.IsEmptyElement)
			{
				bool more = true;

				while (more)
				{
					// When Next reports no more nodes the method returns at once, before the
					// collected properties at the end are applied.
					if (!Next())
						return;

					// Names not found in _rotatorSymbols are skipped without changing the loop
					// state.
					if (!_rotatorSymbols.ContainsKey(_reader.Name))
						continue;

					short symbol = _rotatorSymbols[_reader.Name];

					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:

							// Symbols 2 to 6 read styling children into items; the other cases
							// create a content object through the rotator's Add methods and let
							// its loader consume that child element.
							switch (symbol)
							{
								case 2:
									LoadAlignment("Alignment", "", items);
									break;

								case 3:
									LoadBorders("Borders", "", items);
									break;

								case 4:
									LoadMargins("Margins", "", items);
									break;

								case 5:
									LoadPaddings("Paddings", "", items);
									break;

								case 6:
									LoadBackground("Background", "", items);
									break;

								case 7:

									// The Content attribute is passed to AddQuickText, with null
									// as the default when it is absent.
									string quickTextContent = GetAttribute("Content", null);

									LoadQuickText(rotator.AddQuickText(quickTextContent));
									break;

								case 8:

									// An image is built from three attributes: Source, plus
									// Converter and Compressor lists that are split and turned
									// into converter and compressor objects before GetImage
									// combines them.
									string quickImageSource = GetAttribute("Source", null);
									string[] quickImageConvert = Converter.Split(GetAttribute("Converter", null));
									string[] quickImageCompress = Converter.Split(GetAttribute("Compressor", null));

									ImageConverter quickImageConverter = LoadImageConverter(quickImageConvert);
									ImageCompressor quickImageCompressor = LoadImageCompressor(quickImageCompress);
									Image quickImage = GetImage(quickImageSource, quickImageConverter, quickImageCompressor);

									LoadQuickImage(rotator.AddQuickImage(quickImage));
									break;

								case 9:

									LoadQuickList(rotator.AddQuickList());
									break;

								case 10:

									LoadQuickTable(rotator.AddQuickTable());
									break;

								case 11:

									LoadText(rotator.AddText());
									break;

								case 12:

									string imageSource = GetAttribute("Source", null);
									string[] imageConvert = Converter.Split(GetAttribute("Converter", null));
									string[] imageCompress = Converter.Split(GetAttribute("Compressor", null));

									// Same image construction as the quick image case, but the
									// result is added with AddImage.
									ImageConverter imageConverter = LoadImageConverter(imageConvert);
									ImageCompressor imageCompressor = LoadImageCompressor(imageCompress);
									Image image = GetImage(imageSource, imageConverter, imageCompressor);

									LoadImage(rotator.AddImage(image));
									break;

								case 13:

									string metafileSource = GetAttribute("Source", null);
									Metafile metafile = GetMetafile(metafileSource);

									LoadMetafile(rotator.AddMetafile(metafile));
									break;

								case 14:

									LoadRule(rotator.AddRule());
									break;

								case 15:

									LoadGap(rotator.AddGap());
									break;

								case 16:

									LoadBand(rotator.AddBand());
									break;

								case 17:

									LoadTable(rotator.AddTable());
									break;

								case 18:

									LoadGrid(rotator.AddGrid());
									break;

								case 19:

									LoadFlow(rotator.AddFlow());
									break;

								case 20:

									LoadList(rotator.AddList());
									break;

								case 21:

									LoadTree(rotator.AddTree());
									break;

								case 22:

									LoadSite(rotator.AddSite());
									break;

								case 23:

									LoadCanvas(rotator.AddCanvas());
									break;

								case 24:

									string containerName = GetAttribute("Name", null);
									LoadContainer(rotator.AddContainer(containerName));

									break;

								case 25:

									// The Container attribute names an entry that is looked up in
									// _containers through its indexer, so that container has to be
									// there before this element is read; Fit defaults to false.
									string swichContainer = GetAttribute("Container", null);
									bool swichFit = GetAttribute("Fit", false);
									LoadCondition(rotator.AddCondition(_containers[swichContainer], swichFit));
									break;

								case 26:

									LoadStretcher(rotator.AddStretcher());
									break;
							}

							break;

						case XmlNodeType.EndElement:

							// Symbol 1 is the rotator's own tag, so its end element stops the
							// loop; the end tags of other known elements are ignored here.
							if (symbol == 1)
								more = false;
							break;
					}
				}
			}

			// Only non-null results are assigned, so a property missing from both attributes and
			// children keeps the rotator's current setting.
			ContentAlignment tmpContentAlignment = GetContentAlignment("Alignment", items);
			Borders tmpTableBorders = GetBorders("Borders", items);
			Margins tmpTableMargins = GetMargins("Margins", items);
			Paddings tmpTablePaddings = GetPaddings("Paddings", items);
			Background tmpTableBackground = GetBackground("Background", items);

			if (tmpContentAlignment != null) rotator.Alignment = tmpContentAlignment;
			if (tmpTableBorders != null) rotator.Borders = tmpTableBorders;
			if (tmpTableMargins != null) rotator.Margins = tmpTableMargins;
			if (tmpTablePaddings != null) rotator.Paddings = tmpTablePaddings;
			if (tmpTableBackground != null) rotator.Background = tmpTableBackground;
		}
		
		#endregion

		#region Rule

		/// <summary>
		/// Reads a rule: a pen, and vertical-only margins taken from a Margins attribute, from the
		/// overload with the property name, or from a Margins child.
		/// </summary>
		private void LoadRule(IRule rule)
		{
			PropertyCollection items = new PropertyCollection();

			// The pen has no child-element case below, so this call is its only source.
			LoadPen("Pen", "", items);
			string[] tmpMargins = Converter.Split(GetAttribute("Margins", null));
			LoadVerticalMargins("Margins", items, tmpMargins);
			LoadVerticalMargins("Margins", "Margins", items);

			if (!_reader.IsEmptyElement)
			{
				bool more = true;

				while (more)
				{
					if (!Next())
						return;

					if (!_ruleSymbols.ContainsKey(_reader.Name))
						continue;

					short symbol = _ruleSymbols[_reader.Name];

					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:

							// Symbol 2, the Margins child, is the only child element handled;
							// other known names matter only for the closing tag.
							if (symbol == 2)
								LoadVerticalMargins("Margins", "", items);
							break;

						case XmlNodeType.EndElement:

							if (symbol == 1)
								more = false;
							break;
					}
				}
			}

			// The pen and margins are assigned only when found, keeping the rule's existing values
			// otherwise.
			Pen tmpPen = GetPen("Pen", items);
			VerticalMargins tmpTableMargins = GetVerticalMargins("Margins", items);

			if (tmpPen != null) rule.Pen = tmpPen;
			if (tmpTableMargins != null) rule.Margins = tmpTableMargins;
		}

		#endregion

		#region Section

		/// <summary>
		/// Adds a new section to _report and fills it: Flip and orientation from attributes, page
		/// geometry and styling from attributes or children, and headers, footers, pages, segments
		/// and content in document order.
		/// </summary>
		private void LoadSection()
		{
			ISection section = _report.AddSection();
			section.Flip = GetAttribute("Flip", false);
			// Enum.Parse is called with ignoreCase false, so the attribute must match a
			// PageOrientation name exactly, with Portrait as the default; an unknown name throws
			// ArgumentException.
			section.PageOrientation = (PageOrientation)Enum.Parse(typeof(PageOrientation), GetAttribute("PageOrientation", "Portrait"), false);

			// Collects page size, alignment, borders, spacings, paddings and background under
			// their Page-prefixed keys for UpdateProperties.
			PropertyCollection items = new PropertyCollection();

			string[] tmpPageSize = Converter.Split(GetAttribute("PageSize", null));
			LoadPageSize("PageSize", items, tmpPageSize);
			LoadPageSize("PageSize", "PageSize", items);
			string[] tmpPageAlignment = Converter.Split(GetAttribute("PageAlignment", null));
			LoadAlignment("PageAlignment", items, tmpPageAlignment);
			LoadAlignment("PageAlignment", "PageAlignment", items);
			string[] tmpPageBorders = Converter.Split(GetAttribute("PageBorders", null));
			LoadBorders("PageBorders", items, tmpPageBorders);
			LoadBorders("PageBorders", "PageBorders", items);
			// The section's margins appear as PageSpacings in the XML and are kept under that key
			// in items.
			string[] tmpPageMargins = Converter.Split(GetAttribute("PageSpacings", null));
			LoadMargins("PageSpacings", items, tmpPageMargins);
			LoadMargins("PageSpacings", "PageSpacings", items);
			string[] tmpPagePaddings = Converter.Split(GetAttribute("PagePaddings", null));
			LoadPaddings("PagePaddings", items, tmpPagePaddings);
			LoadPaddings("PagePaddings", "PagePaddings", items);
			string[] tmpPageBackground = Converter.Split(GetAttribute("PageBackground", null));
			LoadBackground("PageBackground", items, tmpPageBackground);
			LoadBackground("PageBackground", "PageBackground", items);

			if (!_reader.IsEmptyElement)
			{
				bool more = true;

				while (more)
				{
					if (!Next())
						return;

					// Names not found in _sectionSymbols are skipped without changing the loop
					// state.
					if (!_sectionSymbols.ContainsKey(_reader.Name))
						continue;

					short symbol = _sectionSymbols[_reader.Name];

					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:

							switch (symbol)
							{
								case 2:
									LoadPageSize("PageSize", "", items);
									break;

								case 3:
									LoadAlignment("PageAlignment", "", items);
									break;

								case 4:
									LoadBorders("PageBorders", "", items);
									break;

								case 5:
									LoadMargins("PageSpacings", "", items);
									break;

								case 6:
									LoadPaddings("PagePaddings", "", items);
									break;

								case 7:
									LoadBackground("PageBackground", "", items);
									break;

								case 8:
									// Page and line numbering are assigned directly to the section
									// instead of being collected into items.
									section.PageNumbering = LoadPageNumbering();
									break;

								case 9:
									section.LineNumbering = LoadLineNumbering();
									break;

								case 10:
									LoadHeader(section.AddHeader());
									break;

								case 11:
									LoadFooter(section.AddFooter());
									break;

								case 12:
									LoadStationery(section.AddStationery());
									break;

								case 13:
									LoadDecoration(section.AddDecoration());
									break;

								case 14:
									// UpdateProperties is called with the settings gathered so far
									// before AddPage, so settings that precede a Page child in the
									// document reach the section before that page is added;
									// settings that come after it are passed on only by the final
									// call below.
									UpdateProperties(section, items);
									LoadPage(section.AddPage());
									break;

								case 15:
									LoadSegment(section.AddSegment());
									break;

								case 16:

									string quickTextContent = GetAttribute("Content", null);

									LoadQuickText(section.AddQuickText(quickTextContent));
									break;

								case 17:

									string quickImageSource = GetAttribute("Source", null);
									string[] quickImageConvert = Converter.Split(GetAttribute("Converter", null));
									string[] quickImageCompress = Converter.Split(GetAttribute("Compressor", null));

									ImageConverter quickImageConverter = LoadImageConverter(quickImageConvert);
									ImageCompressor quickImageCompressor = LoadImageCompressor(quickImageCompress);
									Image quickImage = GetImage(quickImageSource, quickImageConverter, quickImageCompressor);

									LoadQuickImage(section.AddQuickImage(quickImage));
									break;

								case 18:

									LoadQuickList(section.AddQuickList());
									break;

								case 19:

									LoadQuickTable(section.AddQuickTable());
									break;

								case 20:

									LoadText(section.AddText());
									break;

								case 21:

									string imageSource = GetAttribute("Source", null);
									string[] imageConvert = Converter.Split(GetAttribute("Converter", null));
									string[] imageCompress = Converter.Split(GetAttribute("Compressor", null));

									ImageConverter imageConverter = LoadImageConverter(imageConvert);
									ImageCompressor imageCompressor = LoadImageCompressor(imageCompress);
									Image image = GetImage(imageSource, imageConverter, imageCompressor);

									LoadImage(section.AddImage(image));
									break;

								case 22:

									string metafileSource = GetAttribute("Source", null);
									Metafile metafile = GetMetafile(metafileSource);

									LoadMetafile(section.AddMetafile(metafile));
									break;

								case 23:

									LoadRule(section.AddRule());
									break;

								case 24:

									LoadGap(section.AddGap());
									break;

								case 25:

									LoadGroup(section.AddGroup());
									break;

								case 26:

									LoadChain(section.AddChain());
									break;

								case 27:

									LoadBand(section.AddBand());
									break;

								case 28:

									LoadTable(section.AddTable());
									break;

								case 29:

									LoadGrid(section.AddGrid());
									break;

								case 30:

									LoadFlow(section.AddFlow());
									break;

								case 31:

									LoadList(section.AddList());
									break;

								case 32:

									LoadTree(section.AddTree());
									break;

								case 33:

									LoadSite(section.AddSite());
									break;

								case 34:

									LoadCanvas(section.AddCanvas());
									break;

								case 35:

									LoadRotator(section.AddRotator());
									break;

								case 36:

									string containerName = GetAttribute("Name", null);
									LoadContainer(section.AddContainer(containerName));
									
									break;
									
								case 37:

									string switchContainer = GetAttribute("Container", null);
									bool switchFit = GetAttribute("Fit", false);
									// The Container attribute is looked up in _containers through
									// its indexer, so the named container has to be present before
									// this element is read; Fit defaults to false.
									LoadCondition(section.AddCondition(_containers[switchContainer], switchFit));
									break;
									
								case 38:

									LoadStretcher(section.AddStretcher());
									break;

								case 39:

									// A page break has no loader, so nothing more is read from its
									// element.
									section.AddPageBreak();
									break;

								case 40:

									LoadTOC(section.AddTOC());
									break;

								case 41:

									LoadIndex(section.AddIndex());
									break;
							}
							break;

						case XmlNodeType.EndElement:

							// Symbol 1 is the section's own tag; its end element ends the loop and
							// leads to the final property update.
							if (symbol == 1)
								more = false;
							break;
					}
				}
			}

			// Passes every collected page setting, including those after the last Page child, to
			// UpdateProperties; this call is not reached when the loop returned early because
			// input ran out.
			UpdateProperties(section, items);
		}

		/// <summary>
		/// Walks the children of a sections element and loads each section child in order,
		/// returning at the sections end tag or when input runs out.
		/// </summary>
		private void LoadSections()
		{
			// An empty sections element has no children and no end tag to wait for.
			if (_reader.IsEmptyElement)
				return;

			while (true)
			{
				if (!Next())
					return;

				if (!_sectionsSymbols.ContainsKey(_reader.Name))
					continue;

				short symbol = _sectionsSymbols[_reader.Name];

				switch (_reader.NodeType)
				{
					case XmlNodeType.Element:

						// LoadSection reads the whole section element, including its own end tag,
						// before control returns to this loop.
						if (symbol == 2)
							LoadSection();
						break;

					case XmlNodeType.EndElement:

						// Symbol 1 is the enclosing sections tag; its end element finishes the
						// method.
						if (symbol == 1)
							return;
						break;
				}
			}
		}

		#endregion

		#region Segment

		/// <summary>
		/// Fills a segment, which can hold nested segments, its own header and footer, styling, and
		/// the same broad range of content as a section.
		/// </summary>
		private void LoadSegment(ISegment segment)
		{
			// The current Stretch value is passed as the default, so a missing attribute leaves it
			// unchanged.
			segment.Stretch = GetAttribute("Stretch", segment.Stretch);

			PropertyCollection items = new PropertyCollection();

			// Shorthand attributes and the named overload seed items before the children are read,
			// as in the rotator loader.
			string[] tmpAlignment = Converter.Split(GetAttribute("Alignment", null));
			LoadAlignment("Alignment", items, tmpAlignment);
			LoadAlignment("Alignment", "Alignment", items);
			string[] tmpBorders = Converter.Split(GetAttribute("Borders", null));
			LoadBorders("Borders", items, tmpBorders);
			LoadBorders("Borders", "Borders", items);
			string[] tmpMargins = Converter.Split(GetAttribute("Margins", null));
			LoadMargins("Margins", items, tmpMargins);
			LoadMargins("Margins", "Margins", items);
			string[] tmpPaddings = Converter.Split(GetAttribute("Paddings", null));
			LoadPaddings("Paddings", items, tmpPaddings);
			LoadPaddings("Paddings", "Paddings", items);
			string[] tmpBackground = Converter.Split(GetAttribute("Background", null));
			LoadBackground("Background", items, tmpBackground);
			LoadBackground("Background", "Background", items);

			if (!_reader.IsEmptyElement)
			{
				bool more = true;

				while (more)
				{
					if (!Next())
						return;

					if (!_segmentSymbols.ContainsKey(_reader.Name))
						continue;

					// Unlike the other loaders here, symbol 1 is both the start tag of a nested
					// segment and this segment's end tag. A nested segment is handled by a
					// recursive call that reads through its own end tag, so the end element seen
					// here belongs to this segment. For example, with
					// <Segment><Segment>…</Segment></Segment>, the inner start goes to the
					// recursive call, which stops at the first </Segment>; the outer loop then
					// sees the second one and stops.
					short symbol = _segmentSymbols[_reader.Name];

					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:

							switch (symbol)
							{
								case 1:
									LoadSegment(segment.AddSegment());
									break;
									
								case 2:
									LoadSegmentHeader(segment.AddHeader());
									break;

								case 3:
									LoadSegmentFooter(segment.AddFooter());
									break;

								case 4:
									LoadAlignment("Alignment", "", items);
									break;

								case 5:
									LoadBorders("Borders", "", items);
									break;

								case 6:
									LoadMargins("Margins", "", items);
									break;

								case 7:
									LoadPaddings("Paddings", "", items);
									break;

								case 8:
									LoadBackground("Background", "", items);
									break;

								case 9:

									string quickTextContent = GetAttribute("Content", null);

									LoadQuickText(segment.AddQuickText(quickTextContent));
									break;

								case 10:

									string quickImageSource = GetAttribute("Source", null);
									string[] quickImageConvert = Converter.Split(GetAttribute("Converter", null));
									string[] quickImageCompress = Converter.Split(GetAttribute("Compressor", null));

									ImageConverter quickImageConverter = LoadImageConverter(quickImageConvert);
									ImageCompressor quickImageCompressor = LoadImageCompressor(quickImageCompress);
									Image quickImage = GetImage(quickImageSource, quickImageConverter, quickImageCompressor);

									LoadQuickImage(segment.AddQuickImage(quickImage));
									break;

								case 11:

									LoadQuickList(segment.AddQuickList());
									break;

								case 12:

									LoadQuickTable(segment.AddQuickTable());
									break;

								case 13:

									LoadText(segment.AddText());
									break;

								case 14:

									string imageSource = GetAttribute("Source", null);
									string[] imageConvert = Converter.Split(GetAttribute("Converter", null));
									string[] imageCompress = Converter.Split(GetAttribute("Compressor", null));

									ImageConverter imageConverter = LoadImageConverter(imageConvert);
									ImageCompressor imageCompressor = LoadImageCompressor(imageCompress);
									Image image = GetImage(imageSource, imageConverter, imageCompressor);

									LoadImage(segment.AddImage(image));
									break;

								case 15:

									string metafileSource = GetAttribute("Source", null);
									Metafile metafile = GetMetafile(metafileSource);

									LoadMetafile(segment.AddMetafile(metafile));
									break;

								case 16:

									LoadRule(segment.AddRule());
									break;

								case 17:

									LoadGap(segment.AddGap());
									break;

								case 18:

									LoadGroup(segment.AddGroup());
									break;

								case 19:

									LoadBand(segment.AddBand());
									break;

								case 20:

									LoadChain(segment.AddChain());
									break;

								case 21:

									LoadTable(segment.AddTable());
									break;

								case 22:

									LoadGrid(segment.AddGrid());
									break;

								case 23:

									LoadFlow(segment.AddFlow());
									break;

								case 24:

									LoadList(segment.AddList());
									break;

								case 25:

									LoadTree(segment.AddTree());
									break;

								case 26:

									LoadSite(segment.AddSite());
									break;

								case 27:

									LoadCanvas(segment.AddCanvas());
									break;

								case 28:

									LoadRotator(segment.AddRotator());
									break;

								case 29:

									string containerName = GetAttribute("Name", null);
									LoadContainer(segment.AddContainer(containerName));
									
									break;

								case 30:

									string switchContainer = GetAttribute("Container", null);
									bool switchFit = GetAttribute("Fit", false);
									// The named container is taken from _containers through its
									// indexer, so it has to be present before this element is
									// read; Fit defaults to false.
									LoadCondition(segment.AddCondition(_containers[switchContainer], switchFit));
									break;

								case 31:

									LoadStretcher(segment.AddStretcher());
									break;

								case 32:

									// A dummy entry is added with nothing further read from its
									// element.
									segment.AddDummy();
									break;

								case 33:

									segment.AddPageBreak();
									break;

								case 34:

									LoadTOC(segment.AddTOC());
									break;

								case 35:

									LoadIndex(segment.AddIndex());
									break;
							}
							break;

						case XmlNodeType.EndElement:

							if (symbol == 1)
								more = false;
							break;
					}
				}
			}

			// Styling is applied only after the end tag and only for non-null results, so missing
			// properties keep the segment's current values.
			ContentAlignment tmpContentAlignment = GetContentAlignment("Alignment", items);
			Borders tmpBorders2 = GetBorders("Borders", items);
			Margins tmpMargins2 = GetMargins("Margins", items);
			Paddings tmpPaddings2 = GetPaddings("Paddings", items);
			Background tmpBackground2 = GetBackground("Background", items);

			if (tmpContentAlignment != null) segment.Alignment = tmpContentAlignment;
			if (tmpBorders2 != null) segment.Borders = tmpBorders2;
			if (tmpMargins2 != null) segment.Margins = tmpMargins2;
			if (tmpPaddings2 != null) segment.Paddings = tmpPaddings2;
			if (tmpBackground2 != null) segment.Background = tmpBackground2;
		}

		#endregion
		
		#region SegmentFooter

		/// <summary>
		/// Fills a segment footer: layout, repeat flag and height from attributes, then styling and
		/// content children, with a smaller set of content kinds than a segment.
		/// </summary>
		private void LoadSegmentFooter(ISegmentFooter footer)
		{
			// Layout is parsed case-sensitively from the Layout attribute with Vertical as the
			// default; an unknown name throws ArgumentException.
			footer.Layout = (Layout)Enum.Parse(typeof(Layout), GetAttribute("Layout", "Vertical"), false);
			// The footer's current Repeat value is passed as the default, so a missing attribute
			// leaves it unchanged.
			footer.Repeat = GetAttribute("Repeat", footer.Repeat);
			footer.Height = LoadHeight(footer.Height);

			PropertyCollection items = new PropertyCollection();

			string[] tmpAlignment = Converter.Split(GetAttribute("Alignment", null));
			LoadAlignment("Alignment", items, tmpAlignment);
			LoadAlignment("Alignment", "Alignment", items);
			string[] tmpBorders = Converter.Split(GetAttribute("Borders", null));
			LoadBorders("Borders", items, tmpBorders);
			LoadBorders("Borders", "Borders", items);
			string[] tmpMargins = Converter.Split(GetAttribute("Margins", null));
			LoadMargins("Margins", items, tmpMargins);
			LoadMargins("Margins", "Margins", items);
			string[] tmpPaddings = Converter.Split(GetAttribute("Paddings", null));
			LoadPaddings("Paddings", items, tmpPaddings);
			LoadPaddings("Paddings", "Paddings", items);
			string[] tmpBackground = Converter.Split(GetAttribute("Background", null));
			LoadBackground("Background", items, tmpBackground);
			LoadBackground("Background", "Background", items);

			if (!_reader.IsEmptyElement)
			{
				bool more = true;

				while (more)
				{
					if (!Next())
						return;

					// Names not found in _segmentFooterSymbols are skipped without changing the
					// loop state.
					if (!_segmentFooterSymbols.ContainsKey(_reader.Name))
						continue;

					short symbol = _segmentFooterSymbols[_reader.Name];

					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:

							switch (symbol)
							{
								case 2:
									LoadAlignment("Alignment", "", items);
									break;

								case 3:
									LoadBorders("Borders", "", items);
									break;

								case 4:
									LoadMargins("Margins", "", items);
									break;

								case 5:
									LoadPaddings("Paddings", "", items);
									break;

								case 6:
									LoadBackground("Background", "", items);
									break;

								case 7:

									string quickTextContent = GetAttribute("Content", null);

									LoadQuickText(footer.AddQuickText(quickTextContent));
									break;

								case 8:

									string quickImageSource = GetAttribute("Source", null);
									string[] quickImageConvert = Converter.Split(GetAttribute("Converter", null));
									string[] quickImageCompress = Converter.Split(GetAttribute("Compressor", null));

									ImageConverter quickImageConverter = LoadImageConverter(quickImageConvert);
									ImageCompressor quickImageCompressor = LoadImageCompressor(quickImageCompress);
									Image quickImage = GetImage(quickImageSource, quickImageConverter, quickImageCompressor);

									LoadQuickImage(footer.AddQuickImage(quickImage));
									break;

								case 9:

									LoadQuickList(footer.AddQuickList());
									break;

								case 10:

									LoadQuickTable(footer.AddQuickTable());
									break;

								case 11:

									LoadText(footer.AddText());
									break;

								case 12:

									string imageSource = GetAttribute("Source", null);
									string[] imageConvert = Converter.Split(GetAttribute("Converter", null));
									string[] imageCompress = Converter.Split(GetAttribute("Compressor", null));

									ImageConverter imageConverter = LoadImageConverter(imageConvert);
									ImageCompressor imageCompressor = LoadImageCompressor(imageCompress);
									Image image = GetImage(imageSource, imageConverter, imageCompressor);

									LoadImage(footer.AddImage(image));
									break;

								case 13:

									string metafileSource = GetAttribute("Source", null);
									Metafile metafile = GetMetafile(metafileSource);

									LoadMetafile(footer.AddMetafile(metafile));
									break;

								case 14:

									LoadRule(footer.AddRule());
									break;

								case 15:

									LoadGap(footer.AddGap());
									break;

								case 16:

									LoadGroup(footer.AddGroup());
									break;

								case 17:

									LoadBand(footer.AddBand());
									break;

								case 18:

									LoadTable(footer.AddTable());
									break;

								case 19:

									LoadGrid(footer.AddGrid());
									break;

								case 20:

									LoadFlow(footer.AddFlow());
									break;

								case 21:

									LoadList(footer.AddList());
									break;

								case 22:

									LoadTree(footer.AddTree());
									break;

								case 23:

									LoadSite(footer.AddSite());
									break;

								case 24:

									LoadCanvas(footer.AddCanvas());
									break;

								case 25:

									LoadRotator(footer.AddRotator());
									break;

								case 26:

									// The container's name comes from the Name attribute and is
									// read before AddContainer is called.
									LoadContainer(footer.AddContainer(GetAttribute("Name", null)));
									break;
							}
							break;

						case XmlNodeType.EndElement:

							// Symbol 1 is the footer's own tag; its end element ends the loop.
							if (symbol == 1)
								more = false;
							break;
					}
				}
			}

			// Styling is applied after the end tag, and only for properties that were found, so
			// others keep the footer's current values.
			ContentAlignment tmpContentAlignment = GetContentAlignment("Alignment", items);
			Borders tmpBorders2 = GetBorders("Borders", items);
			Margins tmpMargins2 = GetMargins("Margins", items);
			Paddings tmpPaddings2 = GetPaddings("Paddings", items);
			Background tmpBackground2 = GetBackground("Background", items);

			if (tmpContentAlignment != null) footer.Alignment = tmpContentAlignment;
			if (tmpBorders2 != null) footer.Borders = tmpBorders2;
			if (tmpMargins2 != null) footer.Margins = tmpMargins2;
			if (tmpPaddings2 != null) footer.Paddings = tmpPaddings2;
			if (tmpBackground2 != null) footer.Background = tmpBackground2;
		}

		#endregion
	}

	#endregion
}
