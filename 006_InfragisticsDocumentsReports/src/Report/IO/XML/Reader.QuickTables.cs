/*
 * Reads quick-table rows, headers, footers, dividers and their text, image and container cells
 * from XML, along with quick text, ranges, rectangles, the report's top-level sections and
 * embedded resources, all through the shared `_reader`. Most loaders start on their element's
 * start tag and copy its attributes onto the target object. Unless the element is self-closing,
 * they then step through child nodes with Next(), look each name up in a per-element
 * name-to-number table, and hand known children to other loaders until the end-tag code 1 arrives.
 * Style values from attributes and child elements are gathered in a PropertyCollection and applied
 * after the element closes. Resources are Base64-decoded, inflated unless they are images, and
 * stored in `_resources` under their Id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Report.Shapes;
using Infragistics.Documents.Reports.Utils;

using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report.QuickTable;
#pragma warning disable CA1416
namespace Infragistics.Documents.Reports.Report.IO.XML
{
    internal partial class Reader
    {

        /// <summary>
        /// Fills a container cell from the current element. It reads ColSpan and five style groups
        /// (alignment, borders, margins, paddings, background). Each child element then adds one
        /// piece of content to the cell, so the cell's content order follows the document order.
        /// The gathered styles are assigned last. The reader must be on the cell's start tag when
        /// this is called.
        /// </summary>
        private void LoadQuickTableContainerCell(IContainerCell cell)
        {
            // The current value is passed as the default, so a missing ColSpan attribute leaves
            // the cell's ColSpan as it was.
            cell.ColSpan = GetAttribute("ColSpan", cell.ColSpan);

            // One collection holds every style value found in the attributes and in child
            // elements, so each group can be built once after the element has been read.
            PropertyCollection properties = new PropertyCollection();

            // Each style group is fed twice from this element: first from the single attribute
            // value split into parts by Converter.Split, then through the overload that takes the
            // group name as a prefix. Child elements later feed the same collection with an empty
            // prefix.
            LoadAlignment("Alignment", properties, Converter.Split(GetAttribute("Alignment", null)));
            LoadAlignment("Alignment", "Alignment", properties);
            LoadBorders("Borders", properties, Converter.Split(GetAttribute("Borders", null)));
            LoadBorders("Borders", "Borders", properties);
            LoadMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));
            LoadMargins("Margins", "Margins", properties);
            LoadPaddings("Paddings", properties, Converter.Split(GetAttribute("Paddings", null)));
            LoadPaddings("Paddings", "Paddings", properties);
            LoadBackground("Background", properties, Converter.Split(GetAttribute("Background", null)));
            LoadBackground("Background", "Background", properties);

            // A self-closing cell has no children and no end tag. Looping here would read into the
            // sibling nodes, so the loop is skipped and only the styles are applied.
            if (_reader.IsEmptyElement == false)
            {
                bool exit = false;

                while (exit == false)
                {
                    // When the input ends before the closing tag, the method returns at once, and
                    // the style assignments after the loop do not run.
                    if (Next() == false)
                    {
                        return;
                    }

                    // Nodes whose names are not in this cell's symbol table are passed over and
                    // have no effect.
                    if (_quickTableContainerCellSymbols.ContainsKey(_reader.Name))
                    {
                        switch (_reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                switch (_quickTableContainerCellSymbols[_reader.Name])
                                {
                                    // `continue` goes straight back to the while loop. The child
                                    // loader has already moved through its own subtree, so the
                                    // next Next() call lands after that child.
                                    case 2:
                                        LoadAlignment("Alignment", "", properties);
                                        continue;
                                    case 3:
                                        LoadBorders("Borders", "", properties);
                                        continue;
                                    case 4:
                                        LoadMargins("Margins", "", properties);
                                        continue;
                                    case 5:
                                        LoadPaddings("Paddings", "", properties);
                                        continue;
                                    case 6:
                                        LoadBackground("Background", "", properties);
                                        continue;

                                    case 7:
                                        // The Content attribute becomes the quick text's initial
                                        // content. LoadQuickText then reads the remaining
                                        // attributes and children of the same element.
                                        LoadQuickText(cell.AddQuickText(GetAttribute("Content", null)));
                                        continue;

                                    case 8:
                                        {
                                            // The image is built from this child element's Source,
                                            // Converter and Compressor attributes. The converter
                                            // and compressor each come from their split attribute
                                            // value.
                                            string source = GetAttribute("Source", null);
                                            ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
                                            ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
                                            Graphics.Image img = GetImage(source, converter, compressor);

                                            LoadQuickImage(cell.AddQuickImage(img));
                                        }
                                        continue;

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
                                            // Uses the same image inputs as the quick-image case
                                            // above, but adds a plain image and loads it with
                                            // LoadImage.
                                            string source = GetAttribute("Source", null);
                                            ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
                                            ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
                                            Graphics.Image img = GetImage(source, converter, compressor);

                                            LoadImage(cell.AddImage(img));
                                        }
                                        continue;

                                    case 13:
                                        // The metafile is fetched by its Source attribute before
                                        // it is added and loaded.
                                        LoadMetafile(cell.AddMetafile(GetMetafile(GetAttribute("Source", null))));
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
                                        // The Name attribute is passed to AddContainer when the
                                        // container is created.
                                        LoadContainer(cell.AddContainer(GetAttribute("Name", null)));
                                        continue;

                                    case 28:
                                        // The Container attribute is used as the key into
                                        // `_containers`, so that name must resolve there when this
                                        // element is read. Fit defaults to false when the
                                        // attribute is missing.
                                        LoadCondition(cell.AddCondition(_containers[GetAttribute("Container", null)], GetAttribute("Fit", false)));
                                        continue;

                                    case 29:
                                        LoadStretcher(cell.AddStretcher());
                                        continue;

                                    case 30:
                                        // Dummy and page-break entries are added without reading
                                        // any attributes.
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
                                // This break leaves the outer switch. Element codes with no case
                                // above, such as 1 seen as a start tag, change nothing.
                                break;

                            case XmlNodeType.EndElement:
                                // Code 1 marks this element's own closing tag. Nested loaders
                                // consume their own end tags, so a nested element's end tag with a
                                // shared name never reaches this check.
                                if (_quickTableContainerCellSymbols[_reader.Name] == 1)
                                {
                                    exit = true;
                                }
                                break;
                        }
                    }
                }
            }

            // Each group is built from everything gathered so far. A null result leaves the cell's
            // existing value in place instead of clearing it.
            ContentAlignment alignment = GetContentAlignment("Alignment", properties);
            Borders borders = GetBorders("Borders", properties);
            Margins margins = GetMargins("Margins", properties);
            Paddings paddings = GetPaddings("Paddings", properties);
            Background background = GetBackground("Background", properties);

            if (alignment != null)
            {
                cell.Alignment = alignment;
            }

            if (borders != null)
            {
                cell.Borders = borders;
            }

            if (margins != null)
            {
                cell.Margins = margins;
            }

            if (paddings != null)
            {
                cell.Paddings = paddings;
            }

            if (background != null)
            {
                cell.Background = background;
            }
        }

        /// <summary>
        /// Fills a quick-table divider: the Inner flag, the height, and then one cell for each
        /// child element, added in document order.
        /// </summary>
        private void LoadQuickTableDivider(IQuickTableDivider divider)
        {
            // Inner falls back to its current value when the attribute is missing. The height goes
            // through LoadHeight with the current height as its starting value.
            divider.Inner = GetAttribute("Inner", divider.Inner);
            divider.Height = LoadHeight(divider.Height);

            if (_reader.IsEmptyElement == false)
            {
                bool exit = false;

                while (exit == false)
                {
                    if (Next() == false)
                    {
                        return;
                    }

                    if (_quickTableDividerSymbols.ContainsKey(_reader.Name))
                    {
                        switch (_reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                switch (_quickTableDividerSymbols[_reader.Name])
                                {
                                    case 2:
                                        // The AddCell overload selects the kind of cell: a Content
                                        // string makes a text cell, an image makes an image cell,
                                        // and no argument makes a container cell. Each kind is
                                        // then filled by its own loader.
                                        LoadQuickTableTextCell(divider.AddCell(GetAttribute("Content", null)));
                                        continue;

                                    case 3:
                                        {
                                            // The image for an image cell comes from the child
                                            // element's Source, Converter and Compressor
                                            // attributes, read before the cell is added.
                                            string source = GetAttribute("Source", null);
                                            ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
                                            ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
                                            Graphics.Image img = GetImage(source, converter, compressor);

                                            LoadQuickTableImageCell(divider.AddCell(img));
                                        }
                                        continue;

                                    case 4:
                                        // A container cell can hold nested content of its own,
                                        // which LoadQuickTableContainerCell reads down to its
                                        // closing tag.
                                        LoadQuickTableContainerCell(divider.AddCell());
                                        continue;
                                }
                                break;

                            case XmlNodeType.EndElement:
                                // Code 1 is the divider's closing tag and ends the loop. Other end
                                // tags in the table are passed over.
                                if (_quickTableDividerSymbols[_reader.Name] == 1)
                                {
                                    exit = true;
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills a quick-table footer: the Repeat flag, the height, and then one cell for each
        /// child element. It uses the same three cell kinds and the same loop as the divider.
        /// </summary>
        private void LoadQuickTableFooter(IQuickTableFooter footer)
        {
            // Repeat keeps its current value when the attribute is missing.
            footer.Repeat = GetAttribute("Repeat", footer.Repeat);
            footer.Height = LoadHeight(footer.Height);

            if (_reader.IsEmptyElement == false)
            {
                bool exit = false;

                while (exit == false)
                {
                    if (Next() == false)
                    {
                        return;
                    }

                    if (_quickTableFooterSymbols.ContainsKey(_reader.Name))
                    {
                        switch (_reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                switch (_quickTableFooterSymbols[_reader.Name])
                                {
                                    case 2:
                                        // A text child with no Content attribute passes null to
                                        // AddCell.
                                        LoadQuickTableTextCell(footer.AddCell(GetAttribute("Content", null)));
                                        continue;

                                    case 3:
                                        {
                                            string source = GetAttribute("Source", null);
                                            ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
                                            ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
                                            Graphics.Image img = GetImage(source, converter, compressor);

                                            LoadQuickTableImageCell(footer.AddCell(img));
                                        }
                                        continue;

                                    case 4:
                                        LoadQuickTableContainerCell(footer.AddCell());
                                        continue;
                                }
                                break;

                            case XmlNodeType.EndElement:
                                // Only code 1, the footer's own closing tag, stops the loop. When
                                // input runs out first, Next() returning false ends the method.
                                if (_quickTableFooterSymbols[_reader.Name] == 1)
                                {
                                    exit = true;
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills a quick-table header: the Repeat flag, the height, and then its text, image and
        /// container cells in document order. It follows the same steps as the footer loader.
        /// </summary>
        private void LoadQuickTableHeader(IQuickTableHeader header)
        {
            // Repeat and the height both start from the header's current values, so missing
            // attributes change nothing.
            header.Repeat = GetAttribute("Repeat", header.Repeat);
            header.Height = LoadHeight(header.Height);

            if (_reader.IsEmptyElement == false)
            {
                bool exit = false;

                while (exit == false)
                {
                    if (Next() == false)
                    {
                        return;
                    }

                    if (_quickTableHeaderSymbols.ContainsKey(_reader.Name))
                    {
                        switch (_reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                switch (_quickTableHeaderSymbols[_reader.Name])
                                {
                                    case 2:
                                        LoadQuickTableTextCell(header.AddCell(GetAttribute("Content", null)));
                                        continue;

                                    case 3:
                                        {
                                            string source = GetAttribute("Source", null);
                                            ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
                                            ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
                                            Graphics.Image img = GetImage(source, converter, compressor);

                                            LoadQuickTableImageCell(header.AddCell(img));
                                        }
                                        continue;

                                    case 4:
                                        // Container cells in a header can nest further content,
                                        // read by LoadQuickTableContainerCell.
                                        LoadQuickTableContainerCell(header.AddCell());
                                        continue;
                                }
                                break;

                            case XmlNodeType.EndElement:
                                if (_quickTableHeaderSymbols[_reader.Name] == 1)
                                {
                                    exit = true;
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills an image cell from its attributes and style children: ColSpan, an optional
        /// transparent color, Alpha, and the five style groups shared with container cells. The
        /// image itself was set when the caller added the cell.
        /// </summary>
        private void LoadQuickTableImageCell(IImageCell cell)
        {
            cell.ColSpan = GetAttribute("ColSpan", cell.ColSpan);

            // SetTransparentColor is called only when the attribute is present, so a cell with no
            // TransparentColor attribute keeps its current setting.
            string transparent = GetAttribute("TransparentColor", null);

            if (transparent != null)
            {
                cell.SetTransparentColor(transparent);
            }

            // Alpha falls back to the cell's current value when the attribute is missing.
            cell.Alpha = GetAttribute("Alpha", cell.Alpha);

            PropertyCollection properties = new PropertyCollection();

            // Gathers the five style groups from this element's attributes: first from each split
            // attribute value, then through the prefixed overload.
            LoadAlignment("Alignment", properties, Converter.Split(GetAttribute("Alignment", null)));
            LoadAlignment("Alignment", "Alignment", properties);
            LoadBorders("Borders", properties, Converter.Split(GetAttribute("Borders", null)));
            LoadBorders("Borders", "Borders", properties);
            LoadMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));
            LoadMargins("Margins", "Margins", properties);
            LoadPaddings("Paddings", properties, Converter.Split(GetAttribute("Paddings", null)));
            LoadPaddings("Paddings", "Paddings", properties);
            LoadBackground("Background", properties, Converter.Split(GetAttribute("Background", null)));
            LoadBackground("Background", "Background", properties);

            if (_reader.IsEmptyElement == false)
            {
                bool exit = false;

                while (exit == false)
                {
                    if (Next() == false)
                    {
                        return;
                    }

                    if (_quickTableImageCellSymbols.ContainsKey(_reader.Name))
                    {
                        switch (_reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                // Image cells accept only style child elements. Codes 2 to 6 feed
                                // the same property collection with an empty prefix.
                                switch (_quickTableImageCellSymbols[_reader.Name])
                                {
                                    case 2:
                                        LoadAlignment("Alignment", "", properties);
                                        continue;
                                    case 3:
                                        LoadBorders("Borders", "", properties);
                                        continue;
                                    case 4:
                                        LoadMargins("Margins", "", properties);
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
                                if (_quickTableImageCellSymbols[_reader.Name] == 1)
                                {
                                    exit = true;
                                }
                                break;
                        }
                    }
                }
            }

            // The style groups are built only after the closing tag, so child elements and
            // attributes both contribute. Groups that come back null are not assigned.
            ContentAlignment alignment = GetContentAlignment("Alignment", properties);
            Borders borders = GetBorders("Borders", properties);
            Margins margins = GetMargins("Margins", properties);
            Paddings paddings = GetPaddings("Paddings", properties);
            Background background = GetBackground("Background", properties);

            if (alignment != null)
            {
                cell.Alignment = alignment;
            }

            if (borders != null)
            {
                cell.Borders = borders;
            }

            if (margins != null)
            {
                cell.Margins = margins;
            }

            if (paddings != null)
            {
                cell.Paddings = paddings;
            }

            if (background != null)
            {
                cell.Background = background;
            }
        }

        /// <summary>
        /// Fills a quick-table row: height, KeepSolid and KeepWithNext, each starting from the
        /// row's current value, then one cell for each child element in document order.
        /// </summary>
        private void LoadQuickTableRow(IQuickTableRow row)
        {
            row.Height = LoadHeight(row.Height);
            row.KeepSolid = GetAttribute("KeepSolid", row.KeepSolid);
            row.KeepWithNext = GetAttribute("KeepWithNext", row.KeepWithNext);

            if (_reader.IsEmptyElement == false)
            {
                bool exit = false;

                while (exit == false)
                {
                    if (Next() == false)
                    {
                        return;
                    }

                    if (_quickTableRowSymbols.ContainsKey(_reader.Name))
                    {
                        switch (_reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                switch (_quickTableRowSymbols[_reader.Name])
                                {
                                    case 2:
                                        // Text cells take their initial content from the child's
                                        // Content attribute.
                                        LoadQuickTableTextCell(row.AddCell(GetAttribute("Content", null)));
                                        continue;

                                    case 3:
                                        {
                                            string source = GetAttribute("Source", null);
                                            ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
                                            ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
                                            Graphics.Image img = GetImage(source, converter, compressor);

                                            LoadQuickTableImageCell(row.AddCell(img));
                                        }
                                        continue;

                                    case 4:
                                        LoadQuickTableContainerCell(row.AddCell());
                                        continue;
                                }
                                break;

                            case XmlNodeType.EndElement:
                                // Code 1 is the row's own closing tag. Nested cell loaders consume
                                // their end tags, so only this row's end tag stops the loop.
                                if (_quickTableRowSymbols[_reader.Name] == 1)
                                {
                                    exit = true;
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills a text cell: ColSpan, Indent and Interval from attributes, then seven style
        /// groups. The groups are font, brush and the five shared cell groups, gathered from
        /// attributes and child elements and applied after the closing tag.
        /// </summary>
        private void LoadQuickTableTextCell(ITextCell cell)
        {
            // The collection is created before the attribute reads. It only fills once the
            // LoadFont and later calls run.
            PropertyCollection properties = new PropertyCollection();

            cell.ColSpan = GetAttribute("ColSpan", cell.ColSpan);
            cell.Indent = GetAttribute("Indent", cell.Indent);
            cell.Interval = GetAttribute("Interval", cell.Interval);

            // For each group, the split attribute value is read first and then the prefixed
            // overload runs. Child elements add to the same collection further down.
            LoadFont("Font", properties, Converter.Split(GetAttribute("Font", null)));
            LoadFont("Font", "Font", properties);
            LoadBrush("Brush", properties, Converter.Split(GetAttribute("Brush", null)));
            LoadBrush("Brush", "Brush", properties);
            LoadAlignment("Alignment", properties, Converter.Split(GetAttribute("Alignment", null)));
            LoadAlignment("Alignment", "Alignment", properties);
            LoadBorders("Borders", properties, Converter.Split(GetAttribute("Borders", null)));
            LoadBorders("Borders", "Borders", properties);
            LoadMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));
            LoadMargins("Margins", "Margins", properties);
            LoadPaddings("Paddings", properties, Converter.Split(GetAttribute("Paddings", null)));
            LoadPaddings("Paddings", "Paddings", properties);
            LoadBackground("Background", properties, Converter.Split(GetAttribute("Background", null)));
            LoadBackground("Background", "Background", properties);

            if (_reader.IsEmptyElement == false)
            {
                bool exit = false;

                while (exit == false)
                {
                    if (Next() == false)
                    {
                        return;
                    }

                    if (_quickTableTextCellSymbols.ContainsKey(_reader.Name))
                    {
                        switch (_reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                switch (_quickTableTextCellSymbols[_reader.Name])
                                {
                                    // Codes 2 to 8 select which style group the child element adds
                                    // to. All of them use an empty prefix.
                                    case 2:
                                        LoadFont("Font", "", properties);
                                        continue;
                                    case 3:
                                        LoadBrush("Brush", "", properties);
                                        continue;
                                    case 4:
                                        LoadAlignment("Alignment", "", properties);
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
                                }
                                break;

                            case XmlNodeType.EndElement:
                                if (_quickTableTextCellSymbols[_reader.Name] == 1)
                                {
                                    exit = true;
                                }
                                break;
                        }
                    }
                }
            }

            // Every group is built from the combined collection. A null result keeps the cell's
            // existing font, brush or other value.
            Graphics.Font font = GetFont("Font", properties);
            Graphics.Brush brush = GetBrush("Brush", properties);
            ContentAlignment alignment = GetContentAlignment("Alignment", properties);
            Borders borders = GetBorders("Borders", properties);
            Margins margins = GetMargins("Margins", properties);
            Paddings paddings = GetPaddings("Paddings", properties);
            Background background = GetBackground("Background", properties);

            if (font != null)
            {
                cell.Font = font;
            }

            if (brush != null)
            {
                cell.Brush = brush;
            }

            if (alignment != null)
            {
                cell.Alignment = alignment;
            }

            if (borders != null)
            {
                cell.Borders = borders;
            }

            if (margins != null)
            {
                cell.Margins = margins;
            }

            if (paddings != null)
            {
                cell.Paddings = paddings;
            }

            if (background != null)
            {
                cell.Background = background;
            }
        }

        /// <summary>
        /// Fills a quick text item: Indent, Interval and KeepSolid from attributes, then font,
        /// brush, alignment and margins from attributes and child elements. There are no borders,
        /// paddings or background here.
        /// </summary>
        private void LoadQuickText(IQuickText text)
        {
            PropertyCollection properties = new PropertyCollection();

            // Each numeric or flag attribute defaults to the item's current value, so missing
            // attributes leave it unchanged.
            text.Indent = GetAttribute("Indent", text.Indent);
            text.Interval = GetAttribute("Interval", text.Interval);
            text.KeepSolid = GetAttribute("KeepSolid", text.KeepSolid);

            LoadFont("Font", properties, Converter.Split(GetAttribute("Font", null)));
            LoadFont("Font", "Font", properties);
            LoadBrush("Brush", properties, Converter.Split(GetAttribute("Brush", null)));
            LoadBrush("Brush", "Brush", properties);
            LoadAlignment("Alignment", properties, Converter.Split(GetAttribute("Alignment", null)));
            LoadAlignment("Alignment", "Alignment", properties);
            LoadMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));
            LoadMargins("Margins", "Margins", properties);

            if (_reader.IsEmptyElement == false)
            {
                bool exit = false;

                while (exit == false)
                {
                    if (Next() == false)
                    {
                        return;
                    }

                    if (_quickTextSymbols.ContainsKey(_reader.Name))
                    {
                        switch (_reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                // Only four style child kinds are recognized, codes 2 to 5. Any
                                // other child name in the table changes nothing.
                                switch (_quickTextSymbols[_reader.Name])
                                {
                                    case 2:
                                        LoadFont("Font", "", properties);
                                        continue;
                                    case 3:
                                        LoadBrush("Brush", "", properties);
                                        continue;
                                    case 4:
                                        LoadAlignment("Alignment", "", properties);
                                        continue;
                                    case 5:
                                        LoadMargins("Margins", "", properties);
                                        continue;
                                }
                                break;

                            case XmlNodeType.EndElement:
                                if (_quickTextSymbols[_reader.Name] == 1)
                                {
                                    exit = true;
                                }
                                break;
                        }
                    }
                }
            }

            Graphics.Font font = GetFont("Font", properties);
            Graphics.Brush brush = GetBrush("Brush", properties);
            // Quick text takes a TextAlignment, not the ContentAlignment that cells use, so
            // alignment is read with GetTextAlignment.
            TextAlignment alignment = GetTextAlignment("Alignment", properties);
            Margins margins = GetMargins("Margins", properties);

            if (font != null)
            {
                text.Font = font;
            }

            if (brush != null)
            {
                text.Brush = brush;
            }

            // Like the other groups, alignment is assigned only when some source supplied it.
            if (alignment != null)
            {
                text.Alignment = alignment;
            }

            if (margins != null)
            {
                text.Margins = margins;
            }
        }

        /// <summary>
        /// Sets a range from Start and End using fixed defaults rather than the range's current
        /// values. For example, a Range element with only End="5" gives Start 1 and End 5, and one
        /// with neither attribute gives Start 1 and End -1.
        /// </summary>
        private void LoadRange(IRange range)
        {
            range.Start = GetAttribute("Start", 1);
            range.End = GetAttribute("End", -1);
        }

        /// <summary>
        /// Fills a rectangle from its geometry attributes and its pen and brush settings. Every
        /// geometry value is replaced: a missing X, Y, Width, Height, Radius or Angle becomes 0,
        /// not the rectangle's earlier value.
        /// </summary>
        private void LoadRectangle(IRectangle rectangle)
        {
            rectangle.X = GetAttribute("X", 0f);
            rectangle.Y = GetAttribute("Y", 0f);
            rectangle.Width = GetAttribute("Width", 0f);
            rectangle.Height = GetAttribute("Height", 0f);
            rectangle.Radius = GetAttribute("Radius", 0f);
            rectangle.Angle = GetAttribute("Angle", 0f);

            PropertyCollection properties = new PropertyCollection();

            // The pen and brush are gathered from the split attribute value, the prefixed overload
            // and, below, Pen and Brush child elements.
            LoadPen("Pen", properties, Converter.Split(GetAttribute("Pen", null)));
            LoadPen("Pen", "Pen", properties);
            LoadBrush("Brush", properties, Converter.Split(GetAttribute("Brush", null)));
            LoadBrush("Brush", "Brush", properties);

            if (_reader.IsEmptyElement == false)
            {
                bool exit = false;

                while (exit == false)
                {
                    if (Next() == false)
                    {
                        return;
                    }

                    if (_rectangleSymbols.ContainsKey(_reader.Name))
                    {
                        switch (_reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                switch (_rectangleSymbols[_reader.Name])
                                {
                                    case 2:
                                        LoadPen("Pen", "", properties);
                                        continue;
                                    case 3:
                                        LoadBrush("Brush", "", properties);
                                        continue;
                                }
                                break;

                            case XmlNodeType.EndElement:
                                if (_rectangleSymbols[_reader.Name] == 1)
                                {
                                    exit = true;
                                }
                                break;
                        }
                    }
                }
            }

            // Pen and Brush are assigned without a null check, unlike in the cell loaders. When
            // nothing was gathered, whatever GetPen or GetBrush return replaces the rectangle's
            // current pen and brush.
            rectangle.Pen = GetPen("Pen", properties);
            rectangle.Brush = GetBrush("Brush", properties);
        }

        /// <summary>
        /// Reads the report element's children in document order and sends each one to its section
        /// loader: info, preferences, attachments, resources, colors, pens, brushes, fonts, styles,
        /// patterns, bookmarks and sections. A self-closing report element loads nothing.
        /// </summary>
        private void LoadReport()
        {
            if (_reader.IsEmptyElement == true)
            {
                return;
            }

            bool exit = false;

            while (exit == false)
            {
                if (Next() == false)
                {
                    return;
                }

                // Child names missing from `_reportSymbols` are passed over, so unknown top-level
                // elements do not stop loading.
                if (_reportSymbols.ContainsKey(_reader.Name))
                {
                    switch (_reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (_reportSymbols[_reader.Name])
                            {
                                case 2:
                                    // Info and preferences are loaded into the objects the report
                                    // already holds, not into new ones.
                                    LoadInfo(_report.Info);
                                    continue;
                                case 3:
                                    LoadPreferences(_report.Preferences);
                                    continue;
                                case 4:
                                    LoadAttachments();
                                    continue;
                                case 5:
                                    LoadResources();
                                    continue;
                                case 6:
                                    LoadColors();
                                    continue;
                                case 7:
                                    LoadPens();
                                    continue;
                                case 8:
                                    LoadBrushes();
                                    continue;
                                case 9:
                                    LoadFonts();
                                    continue;
                                case 10:
                                    LoadStyles();
                                    continue;
                                case 11:
                                    LoadPatterns();
                                    continue;
                                case 12:
                                    LoadBookmarks();
                                    continue;
                                case 13:
                                    LoadSections();
                                    continue;
                            }
                            break;

                        case XmlNodeType.EndElement:
                            // Code 1 is the report's closing tag. Reaching it, or running out of
                            // input, ends the loop.
                            if (_reportSymbols[_reader.Name] == 1)
                            {
                                exit = true;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Reads one embedded resource element and stores its bytes under its Id. Content is
        /// Base64-decoded in chunks. Fonts and metafiles are then inflated, while image bytes are
        /// stored exactly as decoded.
        /// </summary>
        private void LoadResource(ResourceType type)
        {
            // A self-closing resource element returns before the Id check, so it neither throws
            // nor adds an entry.
            if (_reader.IsEmptyElement == true)
            {
                return;
            }

            string id = GetAttribute("Id", null);

            // A missing, empty or already-used Id throws ArgumentException naming "Id". No
            // duplicate keys are added to `_resources`.
            if (string.IsNullOrEmpty(id) || _resources.ContainsKey(id))
            {
                throw new ArgumentException("Id");
            }

            MemoryStream resource = new MemoryStream();
            // Decoded bytes go through a 100000-byte buffer. For example, 250000 bytes of content
            // arrive as reads of 100000, 100000 and 50000.
            byte[] buffer = new byte[100000];
            // The enum name, such as Font, Image or Metafile, has to equal the element's name,
            // because the loop below runs only while the reader stays on a node with that name.
            string type_string = type.ToString();

            // Reading continues until the input ends or the reader moves to a node with a
            // different name. Reads that return zero bytes write nothing.
            while (_reader.EOF == false && _reader.Name == type_string)
            {
                int read = _reader.ReadBase64(buffer, 0, buffer.Length);

                if (read > 0)
                {
                    resource.Write(buffer, 0, read);
                }
            }

            // Every type except Image is inflated with FlateCompressor before it is stored.
            if (type != ResourceType.Image)
            {
                // Writing left the stream position at the end, so it is reset to 0 for the
                // inflater to read from the start.
                resource.Position = 0;
                resource = Utils.FlateCompressor.Inflate(resource);
            }

            // ToArray copies the whole stream content regardless of Position, so the stored array
            // is the full resource.
            _resources.Add(id, resource.ToArray());
        }

        /// <summary>
        /// Reads the resources section and sends each font, image or metafile child to LoadResource
        /// with the matching type. A self-closing section adds nothing.
        /// </summary>
        private void LoadResources()
        {
            if (_reader.IsEmptyElement == true)
            {
                return;
            }

            bool exit = false;

            while (exit == false)
            {
                if (Next() == false)
                {
                    return;
                }

                if (_resourcesSymbols.ContainsKey(_reader.Name))
                {
                    switch (_reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (_resourcesSymbols[_reader.Name])
                            {
                                case 2:
                                    // Codes 2, 3 and 4 map to Font, Image and Metafile. The type
                                    // chosen here also sets the element name that LoadResource
                                    // keeps reading under.
                                    LoadResource(ResourceType.Font);
                                    continue;
                                case 3:
                                    LoadResource(ResourceType.Image);
                                    continue;
                                case 4:
                                    LoadResource(ResourceType.Metafile);
                                    continue;
                            }
                            break;

                        case XmlNodeType.EndElement:
                            // Code 1 is the resources section's closing tag. Reaching it ends the
                            // loop and returns control to LoadReport.
                            if (_resourcesSymbols[_reader.Name] == 1)
                            {
                                exit = true;
                            }
                            break;
                    }
                }
            }
        }
    }
}
