/*
 * Reads report layout elements from XML into the report object model: grid rows and row patterns,
 * groups, section headers, images, alphabetical indexes and document info, plus helpers that parse
 * heights, margins, indents and image settings. Each element loader first copies attributes of the
 * reader's current element onto its target object. It then walks the element's children with
 * Next(), looks each node name up in a per-element symbol table, and dispatches child start tags
 * by that number until it meets the closing tag mapped to 1. Box properties such as margins,
 * borders, paddings and backgrounds are gathered in a PropertyCollection from the compact
 * attribute, then dotted attributes, then child elements, all written to the same keys in that
 * order. They are turned into objects and applied only after the child loop, and only when the
 * Get* helper returns non-null, so absent settings leave the target's existing values.
 */
using System;
using System.Xml;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Utils;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.Preferences.PDF;
using Infragistics.Documents.Reports.Report.Preferences.XPS;
using Infragistics.Documents.Reports.Report.Section;

namespace Infragistics.Documents.Reports.Report.IO.XML
{
	using Image = Infragistics.Documents.Reports.Graphics.Image;
	using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
    internal partial class Reader
    {
        /// <summary>
        /// Fills a grid row from the current element: height and keep flags from attributes,
        /// vertical margins from three sources, and one new cell for each cell child, added through
        /// row.AddCell() in document order.
        /// </summary>
        private void LoadGridRow(IGridRow row)
        {
            // LoadHeight returns the row's current height when the element has no Height
            // attribute, so an unset height is kept.
            row.Height = this.LoadHeight(row.Height);
            row.KeepSolid = this.GetAttribute("KeepSolid", row.KeepSolid);
            row.KeepWithNext = this.GetAttribute("KeepWithNext", row.KeepWithNext);

            PropertyCollection property_values = new PropertyCollection();
            // Margins="Default" replaces the row margins with a fresh VerticalMargins at once and
            // skips parsing the compact value; dotted attributes or a Margins child read below can
            // still override it after the loop.
            if (this.ContainsAttribute("Margins", "Default"))
            {
                row.Margins = new VerticalMargins();
            }
            else
            {
                LoadVerticalMargins("Margins", property_values, Converter.Split(this.GetAttribute("Margins", null)));
            }

            // Dotted attributes under the Margins prefix are written after the compact value into
            // the same keys of property_values.
            this.LoadVerticalMargins("Margins", "Margins", property_values);

            // An empty element produces no end tag, so the child loop would read past it; it is
            // entered only when the element has content.
            if (!_reader.IsEmptyElement)
            {
                bool loaded = true;

                while (loaded)
                {
                    // If the reader runs out of nodes the method returns at once, so the margin
                    // assignment after the loop does not run.
                    if (!this.Next())
                        return;

                    // Nodes whose names the row symbol table doesn't contain are skipped without
                    // any effect.
                    if (!_gridRowSymbols.ContainsKey(_reader.Name))
                        continue;

                    Int16 index = _gridRowSymbols[_reader.Name];

                    switch (_reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (index)
                            {
                                case 2:
                                    // A Margins child element carries its sides as plain
                                    // attributes, hence the empty path.
                                    this.LoadVerticalMargins("Margins", "", property_values);
                                    break;
                                case 3:
                                    // The cell loader is called while the reader sits on the
                                    // cell's start tag.
                                    this.LoadGridCell(row.AddCell());
                                    break;
                            }
                            break;

                        case XmlNodeType.EndElement:
                            // Index 1 is the row's own closing tag and ends the loop; end tags of
                            // other known children are ignored.
                            if (index == 1)
                                loaded = false;
                            break;
                    }
                }
            }

            // A null result leaves the row's margins as they were set above or before this call.
            VerticalMargins vertical_margins = GetVerticalMargins("Margins", property_values);
            if (vertical_margins != null)
            {
                row.Margins = vertical_margins;
            }
        }

        /// <summary>
        /// Loads a row pattern with the same scheme as LoadGridRow, but with no height, keep flags
        /// or Default margins; each cell child fills the pattern's single Cell object instead of
        /// adding a new cell, so several cell children all load into that same object.
        /// </summary>
        private void LoadGridRowPattern(GridRowPattern row)
        {
            PropertyCollection property_values = new PropertyCollection();
            // The compact Margins attribute is split into values and stored under Margins keys;
            // dotted attributes follow and write the same keys.
            LoadVerticalMargins("Margins", property_values, Converter.Split(this.GetAttribute("Margins", null)));
            this.LoadVerticalMargins("Margins", "Margins", property_values);

            if (!this._reader.IsEmptyElement)
            {
                bool loaded = true;

                while (loaded)
                {
                    if (!Next())
                        return;

                    if (!_gridRowPatternSymbols.ContainsKey(_reader.Name))
                        continue;

                    Int16 index = _gridRowPatternSymbols[_reader.Name];

                    switch (_reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (index)
                            {
                                case 2:
                                    this.LoadVerticalMargins("Margins", "", property_values);
                                    break;
                                case 3:
                                    // Every cell child loads into the same row.Cell, one after
                                    // another.
                                    LoadGridCellPattern(row.Cell);
                                    break;
                            }
                            break;

                        case XmlNodeType.EndElement:

                            if (index == 1)
                                loaded = false;

                            break;
                    }
                }

            }

            // Margins reach the pattern only when at least one source produced a value, as
            // signalled by a non-null result.
            VerticalMargins vertical_margins = GetVerticalMargins("Margins", property_values);
            if (vertical_margins != null)
            {
                row.Margins = vertical_margins;
            }
        }

        /// <summary>
        /// Loads a group and, recursively, all of its content: layout, size and keep flag from
        /// attributes; alignment, borders, margins, paddings and background from compact, dotted
        /// and child sources; then one content item per recognised child, added to the group in
        /// document order.
        /// </summary>
        private void LoadGroup(IGroup group)
        {
            // Layout falls back to the name Vertical rather than the group's current value;
            // Enum.Parse is case-sensitive here and throws for a name that is not a Layout member.
            group.Layout = (Layout)Enum.Parse(typeof(Layout), this.GetAttribute("Layout", "Vertical"), false);
            group.Width = this.LoadWidth(group.Width);
            group.Height = this.LoadHeight(group.Height);
            group.KeepSolid = this.GetAttribute("KeepSolid", group.KeepSolid);

            // Each of the five box properties is read first from its compact attribute and then
            // from its dotted attributes into this one collection.
            PropertyCollection property_values = new PropertyCollection();
            LoadAlignment("Alignment", property_values, Converter.Split(this.GetAttribute("Alignment", null)));
            this.LoadAlignment("Alignment", "Alignment", property_values);
            LoadBorders("Borders", property_values, Converter.Split(this.GetAttribute("Borders", null)));
            LoadBorders("Borders", "Borders", property_values);
            LoadMargins("Margins", property_values, Converter.Split(this.GetAttribute("Margins", null)));
            this.LoadMargins("Margins", "Margins", property_values);
            LoadPaddings("Paddings", property_values, Converter.Split(this.GetAttribute("Paddings", null)));
            this.LoadPaddings("Paddings", "Paddings", property_values);
            LoadBackground("Background", property_values, Converter.Split(this.GetAttribute("Background", null)));
            LoadBackground("Background", "Background", property_values);

            // Without content there is no end tag, so the loop is skipped and only attribute
            // values are applied below.
            if (!this._reader.IsEmptyElement)
            {
                bool loaded = true;
                while (loaded)
                {
                    if (!Next())
                        return;

                    if (!_groupSymbols.ContainsKey(this._reader.Name))
                        continue;

                    Int16 index = _groupSymbols[this._reader.Name];
                    switch (this._reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (index)
                            {
                                // A nested group uses the same symbol index 1 as this group's
                                // closing tag; the recursive call consumes the nested group
                                // through its own end tag, so the EndElement with index 1 seen by
                                // this loop is this group's own.
                                case 1:
                                    this.LoadGroup(group.AddGroup());
                                    break;
                                case 2:
                                    this.LoadAlignment("Alignment", "", property_values);
                                    break;
                                case 3:
                                    LoadBorders("Borders", "", property_values);
                                    break;
                                case 4:
                                    this.LoadMargins("Margins", "", property_values);
                                    break;
                                case 5:
                                    this.LoadPaddings("Paddings", "", property_values);
                                    break;
                                case 6:
                                    LoadBackground("Background", "", property_values);
                                    break;
                                case 7:
                                    // Quick text takes its text from the Content attribute, passed
                                    // as null when absent.
                                    this.LoadQuickText(group.AddQuickText(this.GetAttribute("Content", null)));
                                    break;
                                case 8:
                                    // Source, color converter and compressor come from attributes;
                                    // an absent Converter gives RGB and an absent Compressor gives
                                    // JPEG before the image is obtained through GetImage.
                                    string source = this.GetAttribute("Source", null);
                                    ImageConverter converter = LoadImageConverter(Converter.Split(this.GetAttribute("Converter", null)));
                                    ImageCompressor compressor = LoadImageCompressor(Converter.Split(this.GetAttribute("Compressor", null)));
                                    Image quick_image = this.GetImage(source, converter, compressor);
                                    this.LoadQuickImage(group.AddQuickImage(quick_image));
                                    break;
                                case 9:
                                    this.LoadQuickList(group.AddQuickList());
                                    break;
                                case 10:
                                    this.LoadQuickTable(group.AddQuickTable());
                                    break;
                                case 11:
                                    this.LoadText(group.AddText());
                                    break;
                                case 12:
                                    // Same image construction as the quick image case, but the
                                    // result is added as a full image and loaded with LoadImage.
                                    string source1 = this.GetAttribute("Source", null);
                                    ImageConverter converter1 = LoadImageConverter(Converter.Split(this.GetAttribute("Converter", null)));
                                    ImageCompressor compressor1 = LoadImageCompressor(Converter.Split(this.GetAttribute("Compressor", null)));
                                    Image image = this.GetImage(source1, converter1, compressor1);
                                    this.LoadImage(group.AddImage(image));
                                    break;
                                case 13:
                                    // A metafile is obtained from the Source attribute alone, with
                                    // no converter or compressor.
                                    this.LoadMetafile(group.AddMetafile(this.GetMetafile(this.GetAttribute("Source", null))));
                                    break;
                                case 14:
                                    this.LoadRule(group.AddRule());
                                    break;
                                case 15:
                                    this.LoadGap(group.AddGap());
                                    break;
                                case 16:
                                    this.LoadChain(group.AddChain());
                                    break;
                                case 17:
                                    this.LoadBand(group.AddBand());
                                    break;
                                case 18:
                                    this.LoadTable(group.AddTable());
                                    break;
                                case 19:
                                    this.LoadGrid(group.AddGrid());
                                    break;
                                case 20:
                                    this.LoadFlow(group.AddFlow());
                                    break;
                                case 21:
                                    this.LoadList(group.AddList());
                                    break;
                                case 22:
                                    this.LoadTree(group.AddTree());
                                    break;
                                case 23:
                                    this.LoadSite(group.AddSite());
                                    break;
                                case 24:
                                    this.LoadCanvas(group.AddCanvas());
                                    break;
                                case 25:
                                    this.LoadRotator(group.AddRotator());
                                    break;
                                case 26:
                                    // The container is created under the name in its Name
                                    // attribute.
                                    this.LoadContainer(group.AddContainer(this.GetAttribute("Name", null)));
                                    break;
                                case 27:
                                    // The condition resolves its Container attribute through
                                    // _containers, so the lookup depends on that name having been
                                    // stored there before this element is reached; Fit defaults to
                                    // false.
                                    this.LoadCondition(group.AddCondition(this._containers[this.GetAttribute("Container", null)], this.GetAttribute("Fit", false)));
                                    break;
                                case 28:
                                    this.LoadStretcher(group.AddStretcher());
                                    break;
                                case 29:
                                    // Dummy and page break elements are added without reading any
                                    // of their attributes or children.
                                    group.AddDummy();
                                    break;
                                case 30:
                                    group.AddPageBreak();
                                    break;
                                case 31:
                                    this.LoadTOC(group.AddTOC());
                                    break;
                                case 32:
                                    this.LoadIndex(group.AddIndex());
                                    break;
                            }
                            break;
                        case XmlNodeType.EndElement:
                            if (index == 1)
                                loaded = false;
                            break;
                    }
                }
            }

            // Box properties are built only after all children are read, so settings given as
            // child elements count whether they appear before or after content items.
            ContentAlignment content_alignment = GetContentAlignment("Alignment", property_values);
            Borders borders = GetBorders("Borders", property_values);
            Margins margins = GetMargins("Margins", property_values);
            Paddings paddings = GetPaddings("Paddings", property_values);
            Background background = GetBackground("Background", property_values);

            if (content_alignment != null)
            {
                group.Alignment = content_alignment;
            }

            if (borders != null)
            {
                group.Borders = borders;
            }

            if (margins != null)
            {
                group.Margins = margins;
            }

            if (paddings != null)
            {
                group.Paddings = paddings;
            }

            if (background != null)
            {
                group.Background = background;
            }
        }

        /// <summary>
        /// Loads a section header: height and repeat flag from attributes, then positioned content
        /// items and shapes from child elements until the header's closing tag. No property values
        /// are collected, so returning from inside the loop loses nothing.
        /// </summary>
        private void LoadHeader(ISectionHeader header)
        {
            // Height falls back to 0 rather than the header's current value, so a missing Height
            // attribute resets it.
            header.Height = this.GetAttribute("Height", 0F);
            header.Repeat = this.GetAttribute("Repeat", header.Repeat);

            // An empty header element has no children and no end tag to wait for.
            if (_reader.IsEmptyElement)
                return;
            
            while (true)
            {
                if (!Next())
                    return;

                if (!_headerSymbols.ContainsKey(this._reader.Name))
                    continue;

                Int16 index = _headerSymbols[this._reader.Name];
                switch (this._reader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (index)
                        {
                            case 2:
                                // Positioned items read Left, Top and Angle from the child
                                // element, each 0 when absent, and pass them to the matching Add
                                // method.
                                this.LoadText(header.AddText(this.GetAttribute("Left", 0F), this.GetAttribute("Top", 0F), this.GetAttribute("Angle", 0F)));
                                break;
                            case 3:
                                string source = this.GetAttribute("Source", null);
                                ImageConverter converter = LoadImageConverter(Converter.Split(this.GetAttribute("Converter", null)));
                                ImageCompressor compressor = LoadImageCompressor(Converter.Split(this.GetAttribute("Compressor", null)));
                                Image image = this.GetImage(source, converter, compressor);
                                // The image is built from Source, Converter and Compressor exactly
                                // as in LoadGroup, then placed at Left, Top and Angle.
                                this.LoadImage(header.AddImage(image, this.GetAttribute("Left", 0F), this.GetAttribute("Top", 0F), this.GetAttribute("Angle", 0F)));
                                break;
                            case 4:
                                this.LoadMetafile(header.AddMetafile(this.GetMetafile(this.GetAttribute("Source", null)), this.GetAttribute("Left", 0F), this.GetAttribute("Top", 0F), this.GetAttribute("Angle", 0F)));
                                break;
                            case 5:
                                this.LoadRule(header.AddRule(this.GetAttribute("Left", 0F), this.GetAttribute("Top", 0F), this.GetAttribute("Angle", 0F)));
                                break;
                            case 6:
                                this.LoadGroup(header.AddGroup(this.GetAttribute("Left", 0F), this.GetAttribute("Top", 0F), this.GetAttribute("Angle", 0F)));
                                break;
                            case 7:
                                this.LoadBand(header.AddBand(this.GetAttribute("Left", 0F), this.GetAttribute("Top", 0F), this.GetAttribute("Angle", 0F)));
                                break;
                            case 8:
                                this.LoadTable(header.AddTable(this.GetAttribute("Left", 0F), this.GetAttribute("Top", 0F), this.GetAttribute("Angle", 0F)));
                                break;
                            case 9:
                                this.LoadGrid(header.AddGrid(this.GetAttribute("Left", 0F), this.GetAttribute("Top", 0F), this.GetAttribute("Angle", 0F)));
                                break;
                            case 10:
                                this.LoadFlow(header.AddFlow(this.GetAttribute("Left", 0F), this.GetAttribute("Top", 0F), this.GetAttribute("Angle", 0F)));
                                break;
                            case 11:
                                this.LoadList(header.AddList(this.GetAttribute("Left", 0F), this.GetAttribute("Top", 0F), this.GetAttribute("Angle", 0F)));
                                break;
                            case 12:
                                this.LoadTree(header.AddTree(this.GetAttribute("Left", 0F), this.GetAttribute("Top", 0F), this.GetAttribute("Angle", 0F)));
                                break;
                            case 13:
                                this.LoadSite(header.AddSite(this.GetAttribute("Left", 0F), this.GetAttribute("Top", 0F), this.GetAttribute("Angle", 0F)));
                                break;
                            case 14:
                                // Shapes are added to header.Shapes without position arguments;
                                // the shape loaders read the rest of the element.
                                this.LoadLabel(header.Shapes.AddLabel());
                                break;
                            case 15:
                                this.LoadLine(header.Shapes.AddLine());
                                break;
                            case 16:
                                this.LoadPolyline(header.Shapes.AddPolyline());
                                break;
                            case 17:
                                this.LoadPolygon(header.Shapes.AddPolygon());
                                break;
                            case 18:
                                this.LoadRectangle(header.Shapes.AddRectangle());
                                break;
                            case 19:
                                this.LoadEllipse(header.Shapes.AddEllipse());
                                break;
                            case 20:
                                this.LoadArc(header.Shapes.AddArc());
                                break;
                            case 21:
                                this.LoadPie(header.Shapes.AddPie());
                                break;
                            case 22:
                                this.LoadPath(header.Shapes.AddPath());
                                break;
                            case 23:
                                this.LoadCanvas(header.AddCanvas(this.GetAttribute("Left", 0F), this.GetAttribute("Top", 0F), this.GetAttribute("Angle", 0F)));
                                break;
                        }

                        break;
                    
                    case XmlNodeType.EndElement:
                        // Only the header's own closing tag, index 1, ends the method; other known
                        // end tags keep the loop running.
                        if (index == 1)
                            return;
                        else
                            break;
                }
            }
        }

        /// <summary>
        /// Parses the Height attribute into a height object, returning defaultValue when the
        /// attribute is missing. Max and Auto, matched case-sensitively, map to shared instances; a
        /// value ending in ] is a relative height with two bracketed fixed values; a value ending
        /// in % is a plain relative height; anything else is a fixed height converted to points.
        /// </summary>
        private Height LoadHeight(Height defaultValue)
        {
            // This reads the raw attribute straight from _reader rather than through the
            // GetAttribute helpers.
            string strHeight = this._reader.GetAttribute("Height");
            if (strHeight != null)
            {
                if (strHeight.Equals("Max"))
                {
                    return MaxHeight.Instance;
                }

                if (strHeight.Equals("Auto"))
                {
                    return AutoHeight.Instance;
                }

                // The relative part is the text before the first % and the bracketed part runs
                // from after the first [ to just before the final ]: for "50%[a b]" strRelative is
                // "50" and strFixed is "a b". Converter.Split must then yield at least two
                // entries, which are both converted to points.
                if (strHeight.EndsWith("]"))
                {
                    int indxRelative = strHeight.IndexOf('%');
                    int indxSqrBracket = strHeight.IndexOf('[');
                    string strRelative = strHeight.Substring(0, indxRelative).Trim();
                    // With [ at position p in a string of length n, the substring takes n - p - 2
                    // characters starting at p + 1, which drops both brackets.
                    string strFixed = strHeight.Substring(indxSqrBracket + 1, strHeight.Length - indxSqrBracket - 2).Trim();
                    string[] values = Converter.Split(strFixed);
                    return new RelativeHeight(Convert.ToSingle(strRelative, Converter.NumberFormatInfo), Converter.ToPoints(values[0]), Converter.ToPoints(values[1]));
                }

                // For "25 %" the % is cut and the text trimmed to "25", which is parsed with
                // Converter.NumberFormatInfo into a relative height of 25.
                if (strHeight.EndsWith("%"))
                {
                    strHeight = strHeight.Substring(0, strHeight.Length - 1);
                    strHeight = strHeight.Trim();
                    return new RelativeHeight(Convert.ToSingle(strHeight, Converter.NumberFormatInfo));
                }

                // Any other text, such as a plain number or a value with a unit, is converted to
                // points as a fixed height.
                return new FixedHeight(Converter.ToPoints(strHeight));
            }

            return defaultValue;
        }

        /// <summary>
        /// Passes the same split values to the left and right border loaders; keys are the category
        /// directly followed by Left or Right with no separator, unlike the dotted margin keys.
        /// Null or empty values add nothing.
        /// </summary>
        private void LoadHorizontalBorders(string category, PropertyCollection properties, string[] values)
        {
            if (values == null || values.Length == 0)
                return;

            LoadBorder(category + "Left", properties, values);
            LoadBorder(category + "Right", properties, values);
        }

        /// <summary>
        /// Reads left and right borders from attributes under the given path, again with category
        /// plus side as the key.
        /// </summary>
        private void LoadHorizontalBorders(string category, string path, PropertyCollection properties)
        {
            LoadBorder(category + "Left", path, properties);
            LoadBorder(category + "Right", path, properties);
        }

        /// <summary>
        /// Stores left and right margins in points from a split compact value: one entry sets both
        /// sides, two entries set left then right, so ["10", "20"] gives Left 10 and Right 20. Any
        /// other count stores nothing.
        /// </summary>
        private static void LoadHorizontalMargins(string category, PropertyCollection properties, string[] values)
        {
            if (values == null || values.Length == 0)
                return;

            category += ".";

            switch (values.Length)
            {
                case 1:
                    properties.SetValue(category + "Left", Converter.ToPoints(values[0]));
                    properties.SetValue(category + "Right", Converter.ToPoints(values[0]));
                    break;
                case 2:
                    properties.SetValue(category + "Left", Converter.ToPoints(values[0]));
                    properties.SetValue(category + "Right", Converter.ToPoints(values[1]));
                    break;
            }
        }

        /// <summary>
        /// Reads Left and Right attributes as floats under path; an empty path reads them directly
        /// from the element, as for a Margins child, while "Margins" reads Margins.Left and
        /// Margins.Right. Only sides present are stored, so others keep earlier values.
        /// </summary>
        private void LoadHorizontalMargins(string category, string path, PropertyCollection properties)
        {
            category += ".";

            if (path.Length > 0)
                path += ".";

            if (ContainsAttribute(path + "Left"))
                properties.SetValue(category + "Left", GetAttribute(path + "Left", 0F));

            if (ContainsAttribute(path + "Right"))
                properties.SetValue(category + "Right", GetAttribute(path + "Right", 0F));
        }

        /// <summary>
        /// Loads image settings from the current element: transparency, alpha, ratio and size from
        /// attributes, then borders, margins, paddings and background from compact, dotted and
        /// child sources, applied after the element's closing tag.
        /// </summary>
        private void LoadImage(IImage image)
        {
            // The transparent color is set only when the attribute exists, so an absent attribute
            // leaves the image's current setting.
            string transparent = GetAttribute("TransparentColor", null);

            if (transparent != null)
                image.SetTransparentColor(transparent);

            image.Alpha = GetAttribute("Alpha", image.Alpha);
            image.KeepRatio = GetAttribute("KeepRatio", image.KeepRatio);
            image.Width = LoadWidth(image.Width);
            // Width and height keep their current values when the attributes are missing.
            image.Height = LoadHeight(image.Height);

            PropertyCollection property_values = new PropertyCollection();
            LoadBorders("Borders", property_values, Converter.Split(GetAttribute("Borders", null)));
            LoadBorders("Borders", "Borders", property_values);
            LoadMargins("Margins", property_values, Converter.Split(GetAttribute("Margins", null)));
            LoadMargins("Margins", "Margins", property_values);
            LoadPaddings("Paddings", property_values, Converter.Split(GetAttribute("Paddings", null)));
            LoadPaddings("Paddings", "Paddings", property_values);
            LoadBackground("Background", property_values, Converter.Split(GetAttribute("Background", null)));
            LoadBackground("Background", "Background", property_values);

            // An empty image element has no children, so collected attribute values are applied
            // directly.
            if (!_reader.IsEmptyElement)
            {
                bool loaded = true;
                while (loaded)
                {
                    // Running out of nodes returns before the collected box properties are
                    // applied.
                    if (!Next())
                        return;

                    if (!_imageSymbols.ContainsKey(_reader.Name))
                        continue;

                    Int16 index = _imageSymbols[_reader.Name];

                    switch (_reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (index)
                            {
                                case 2:
                                    LoadBorders("Borders", "", property_values);
                                    break;
                                case 3:
                                    LoadMargins("Margins", "", property_values);
                                    break;
                                case 4:
                                    LoadPaddings("Paddings", "", property_values);
                                    break;
                                case 5:
                                    LoadBackground("Background", "", property_values);
                                    break;
                            }
                            break;
                        case XmlNodeType.EndElement:
                            if (index == 1)
                                loaded = false;
                            break;
                    }
                }
            }

            Borders borders = GetBorders("Borders", property_values);
            Margins margins = GetMargins("Margins", property_values);
            Paddings paddings = GetPaddings("Paddings", property_values);
            Background background = GetBackground("Background", property_values);

            if (borders != null)
                image.Borders = borders;

            if (margins != null)
                image.Margins = margins;

            if (paddings != null)
                image.Paddings = paddings;

            if (background != null)
                image.Background = background;
        }

        /// <summary>
        /// Builds an image compressor from split values. Null or no entries give the shared JPEG
        /// compressor; otherwise the first entry must name a CompressorType member, matched
        /// case-sensitively, or Enum.Parse throws.
        /// </summary>
        private static ImageCompressor LoadImageCompressor(string[] values)
        {
            if (values == null || values.Length == 0)
                return ImageCompressors.JPEG;

            switch ((CompressorType)Enum.Parse(typeof(CompressorType), values[0], false))
            {
                case CompressorType.JPEG:
                    if (values.Length == 1)
                        return ImageCompressors.JPEG;
                    // A second entry is the JPEG setting as an integer, for example ["JPEG", "80"]
                    // creates new JPEGCompressor(80); entries after the second are ignored.
                    return new JPEGCompressor(Convert.ToInt32(values[1]));
                case CompressorType.Flate:
                    return ImageCompressors.Flate;
            }

            // Any other CompressorType member falls back to the shared JPEG compressor.
            return ImageCompressors.JPEG;
        }

        /// <summary>
        /// Builds an image color converter from split values: null or no entries give RGB, and the
        /// first entry must name a ConverterType member, matched case-sensitively.
        /// </summary>
        private static ImageConverter LoadImageConverter(string[] values)
        {
            if (values == null || values.Length == 0)
                return ImageConverters.RGB;

            switch ((ConverterType)Enum.Parse(typeof(ConverterType), values[0], false))
            {
                case ConverterType.RGB:
                    return ImageConverters.RGB;
                case ConverterType.Grey:
                    return ImageConverters.Grey;
                case ConverterType.BW:
                    // Black-and-white takes up to two extra entries, an integer and then a
                    // boolean, so ["BW", "128"] creates new BWImageConverter(128); with four or
                    // more entries the switch breaks out and RGB is returned.
                    switch (values.Length)
                    {
                        case 1:
                            return ImageConverters.BW;
                        case 2:
                            return new BWImageConverter(Convert.ToInt32(values[1]));
                        case 3:
                            return new BWImageConverter(Convert.ToInt32(values[1]), Convert.ToBoolean(values[2]));
                    }
                    break;
            }

            return ImageConverters.RGB;
        }

        /// <summary>
        /// Stores four indents in points from a split compact value: one entry sets all sides, two
        /// set left and right from the first and top and bottom from the second, four set left,
        /// right, top and bottom in that order. Three or five or more entries store nothing.
        /// </summary>
        private static void LoadIndents(string category, PropertyCollection properties, string[] values)
        {
            if (values == null || values.Length == 0)
                return;

            category += ".";

            switch (values.Length)
            {
                case 1:
                    properties.SetValue(category + "Left", Converter.ToPoints(values[0]));
                    properties.SetValue(category + "Right", Converter.ToPoints(values[0]));
                    properties.SetValue(category + "Top", Converter.ToPoints(values[0]));
                    properties.SetValue(category + "Bottom", Converter.ToPoints(values[0]));
                    break;
                case 2:
                    properties.SetValue(category + "Left", Converter.ToPoints(values[0]));
                    properties.SetValue(category + "Right", Converter.ToPoints(values[0]));
                    properties.SetValue(category + "Top", Converter.ToPoints(values[1]));
                    properties.SetValue(category + "Bottom", Converter.ToPoints(values[1]));
                    break;
                case 4:
                    properties.SetValue(category + "Left", Converter.ToPoints(values[0]));
                    properties.SetValue(category + "Right", Converter.ToPoints(values[1]));
                    properties.SetValue(category + "Top", Converter.ToPoints(values[2]));
                    properties.SetValue(category + "Bottom", Converter.ToPoints(values[3]));
                    break;
            }
        }

        /// <summary>
        /// Reads indents from attributes under path. Horizontal and Vertical set both sides of
        /// their axis first, and the single-side attributes are read afterwards so they win:
        /// Horizontal=5 with Left=2 gives Left 2 and Right 5.
        /// </summary>
        private void LoadIndents(string category, string path, PropertyCollection properties)
        {
            category += ".";

            if (path.Length > 0)
                path += ".";

            if (ContainsAttribute(path + "Horizontal"))
            {
                float horizontal = GetAttribute(path + "Horizontal", 0F);
                properties.SetValue(category + "Left", horizontal);
                properties.SetValue(category + "Right", horizontal);
            }

            if (ContainsAttribute(path + "Vertical"))
            {
                float vertical = GetAttribute(path + "Vertical", 0F);
                properties.SetValue(category + "Top", vertical);
                properties.SetValue(category + "Bottom", vertical);
            }

            if (ContainsAttribute(path + "Left"))
                properties.SetValue(category + "Left", GetAttribute(path + "Left", 0F));

            if (ContainsAttribute(path + "Right"))
                properties.SetValue(category + "Right", GetAttribute(path + "Right", 0F));

            if (ContainsAttribute(path + "Top"))
                properties.SetValue(category + "Top", GetAttribute(path + "Top", 0F));

            if (ContainsAttribute(path + "Bottom"))
                properties.SetValue(category + "Bottom", GetAttribute(path + "Bottom", 0F));
        }

        /// <summary>
        /// Loads an index from its child elements only: the alphabet settings into the existing
        /// index.Alphabet and each level into a newly added level, in document order.
        /// </summary>
        private void LoadIndex(IIndex index)
        {
            // An empty index element leaves the index untouched.
            if (_reader.IsEmptyElement)
                return;

            while (true)
            {
                if (!Next())
                    return;

                if (!_indexSymbols.ContainsKey(_reader.Name))
                    continue;

                Int16 i = _indexSymbols[_reader.Name];
                switch (_reader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (i)
                        {
                            case 2:
                                LoadIndexAlphabet(index.Alphabet);
                                break;
                            case 3:
                                LoadIndexLevel(index.AddLevel());
                                break;
                        }

                        break;

                    case XmlNodeType.EndElement:
                        // Only the index's own closing tag ends the method.
                        if (i == 1)
                            return;
                        else
                            break;
                }
            }
        }

        /// <summary>
        /// Loads the alphabet style, alignment and indents; indents are gathered from the compact
        /// Indents attribute, dotted attributes and Indents child elements, then applied once the
        /// alphabet's closing tag is reached.
        /// </summary>
        private void LoadIndexAlphabet(IAlphabet alphabet)
        {

            alphabet.Style = LoadStyle(alphabet.Style);
            // The default is the current alignment's name, so Enum.Parse turns a missing attribute
            // back into the same value.
            alphabet.Alignment = (AlphabetAlignment)Enum.Parse(typeof(AlphabetAlignment), GetAttribute("Alignment", alphabet.Alignment.ToString()), false);

            PropertyCollection propertyValues = new PropertyCollection();
            LoadIndents("Indents", propertyValues, Converter.Split(GetAttribute("Indents", null)));
            LoadIndents("Indents", "Indents", propertyValues);

            if (!_reader.IsEmptyElement)
            {
                bool loaded = true;
                while (loaded)
                {
                    if (!Next())
                        return;

                    if (!_indexAlphabetSymbols.ContainsKey(_reader.Name))
                        continue;

                    Int16 index = _indexAlphabetSymbols[_reader.Name];
                    switch (_reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (index)
                            {
                                case 2:
                                    LoadIndents("Indents", "", propertyValues);
                                    break;
                            }
                            break;

                        case XmlNodeType.EndElement:
                            if (index == 1)
                                loaded = false;
                            break;
                    }
                }
            }

            // A null result keeps the alphabet's existing indents.
            Indents indents = GetIndents("Indents", propertyValues);

            if (indents != null)
                alphabet.Indents = indents;
        }

        /// <summary>
        /// Loads one index level's style and indents in the same way as the alphabet, without an
        /// alignment.
        /// </summary>
        private void LoadIndexLevel(IIndexLevel level)
        {

            level.Style = LoadStyle(level.Style);

            PropertyCollection propertyValues = new PropertyCollection();
            LoadIndents("Indents", propertyValues, Converter.Split(GetAttribute("Indents", null)));
            LoadIndents("Indents", "Indents", propertyValues);

            if (!_reader.IsEmptyElement)
            {
                bool loaded = true;
                while (loaded)
                {
                    if (!Next())
                        return;

                    if (!_indexLevelSymbols.ContainsKey(_reader.Name))
                        continue;

                    Int16 index = _indexLevelSymbols[_reader.Name];
                    switch (_reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (index)
                            {
                                case 2:
                                    LoadIndents("Indents", "", propertyValues);
                                    break;
                            }
                            break;

                        case XmlNodeType.EndElement:
                            if (index == 1)
                                loaded = false;
                            break;
                    }
                }
            }

            Indents indents = GetIndents("Indents", propertyValues);

            if (indents != null)
                level.Indents = indents;
        }

        /// <summary>
        /// Copies document information attributes onto info, keeping each current value when its
        /// attribute is absent, then adds one custom property per property child element.
        /// </summary>
        private void LoadInfo(IInfo info)
        {
            info.Title = GetAttribute("Title", info.Title);
            info.Subject = GetAttribute("Subject", info.Subject);
            info.Author = GetAttribute("Author", info.Author);
            info.Manager = GetAttribute("Manager", info.Manager);
            info.Company = GetAttribute("Company", info.Company);
            info.Creator = GetAttribute("Creator", info.Creator);
            info.Copyright = GetAttribute("Copyright", info.Copyright);
            info.Category = GetAttribute("Category", info.Category);
            info.Keywords = GetAttribute("Keywords", info.Keywords);
            info.Comments = GetAttribute("Comments", info.Comments);
            info.Created = GetAttribute("Created", info.Created);
            info.Modified = GetAttribute("Modified", info.Modified);

            if (_reader.IsEmptyElement)
                return;

            while (true)
            {
                if (!Next())
                    return;

                if (!_infoSymbols.ContainsKey(_reader.Name))
                    continue;

                Int16 index = _infoSymbols[_reader.Name];
                switch (_reader.NodeType)
                {
                    case XmlNodeType.Element:
                        // Index 2 marks a custom property child, read from its Name and Value
                        // attributes.
                        if (index == 2)
                        {
                            LoadInfoProperty(info);
                        }

                        break;

                    case XmlNodeType.EndElement:
                        if (index == 1)
                        {
                            return;
                        }

                        break;
                    
                }
            }
        }

        /// <summary>
        /// Reads the PDF-specific author type and creator flag from attributes of the current
        /// element without moving the reader.
        /// </summary>
        private void LoadInfo(IPdfInfo info)
        {
            // AuthorType falls back to the name Author rather than the current value, so a missing
            // attribute resets it.
            info.AuthorType = (AuthorType)Enum.Parse(typeof(AuthorType), GetAttribute("AuthorType", "Author"), false);
            info.ShowCreator = GetAttribute("ShowCreator", info.ShowCreator);
        }

        private void LoadInfo(IXpsInfo info)
        {
            // CreatorType falls back to the name Creator, so a missing attribute resets it rather
            // than keeping the current value.
            info.CreatorType = (CreatorType)Enum.Parse(typeof(CreatorType), GetAttribute("CreatorType", "Creator"), false);

        }

        /// <summary>
        /// Adds one custom document property from the current element; missing Name or Value
        /// attributes are passed as empty strings.
        /// </summary>
        private void LoadInfoProperty(IInfo info)
        {
            string name = GetAttribute("Name", string.Empty);
            string value = GetAttribute("Value", string.Empty);

            info.AddProperty(name, value);
        }
    }
}
