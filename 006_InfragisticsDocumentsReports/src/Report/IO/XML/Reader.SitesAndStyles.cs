/*
 * Reads report-layout XML into the report object model for segment headers, sites, stationery,
 * styles and tables, as one part of the Reader class. Each Load method first reads the current
 * element's attributes from _reader. Unless the element is empty, it then advances with Next and
 * dispatches each child element through a per-element symbol dictionary, until a closing tag whose
 * name maps to symbol 1 ends the loop. Box properties are gathered into a PropertyCollection from
 * a shorthand attribute, dotted attributes and child elements, and are assigned only after the
 * children are read. LoadStyles fills _styles by Id, and LoadStyle(Style) later looks styles up
 * there, so a style must be read before any element that names it.
 */
using System.Xml;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report.IO.XML
{
    internal partial class Reader
    {
        /// <summary>
        /// Fills a segment header from the current element. It reads layout, repeat and height,
        /// gathers box properties, adds each recognised child element as content in document order,
        /// and only then assigns the box properties that resolved to a value.
        /// </summary>
        private void LoadSegmentHeader(Infragistics.Documents.Reports.Report.Segment.ISegmentHeader header)
        {
            // Enum.Parse is called with ignoreCase false, so the attribute must match a Layout
            // member name exactly, including case. A missing attribute falls back to "Vertical",
            // and an unknown name makes Enum.Parse throw ArgumentException.
            header.Layout = (Layout)System.Enum.Parse(typeof(Layout), GetAttribute("Layout", "Vertical"), false);
            // The header's current Repeat and Height are passed in as fallbacks, so when these
            // attributes are missing the existing values are kept.
            header.Repeat = GetAttribute("Repeat", header.Repeat);
            header.Height = LoadHeight(header.Height);

            // Collects keys such as "Margins.Left" under each category. Each group is filled in a
            // fixed order: first the split shorthand attribute, then dotted attributes on this
            // element (path equals the category), then child elements (empty path). Each later
            // source writes its keys after the earlier one.
            PropertyCollection properties = new PropertyCollection();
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

            // An empty element such as <Header/> produces no end-tag node, so entering the loop
            // would start reading the nodes that follow the element instead of its own children.
            if (!_reader.IsEmptyElement)
            {
                bool loading = true;
                while (loading)
                {
                    // If the input runs out before the closing tag, the method returns at once,
                    // and the box properties gathered so far are never assigned to the header.
                    if (!Next())
                    {
                        return;
                    }
                    // Nodes whose name has no entry in _segmentHeaderSymbols are passed over
                    // without any action.
                    if (!_segmentHeaderSymbols.ContainsKey(_reader.Name))
                    {
                        continue;
                    }
                    short symbol = _segmentHeaderSymbols[_reader.Name];
                    switch (_reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (symbol)
                            {
                                // Child elements use an empty path, so their attributes are read
                                // without a prefix, for example Left on a Margins child rather
                                // than Margins.Left on the header.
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
                                case 7:
                                    // Quick text takes its content from the Content attribute.
                                    // Null is the fallback when that attribute is missing.
                                    LoadQuickText(header.AddQuickText(GetAttribute("Content", null)));
                                    break;
                                case 8:
                                {
                                    // The image is built from the Source attribute plus a
                                    // converter and a compressor, each parsed from its own split
                                    // attribute string. The finished image is then passed to
                                    // AddQuickImage.
                                    string source = GetAttribute("Source", null);
                                    Infragistics.Documents.Reports.Graphics.ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
                                    Infragistics.Documents.Reports.Graphics.ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
                                    Infragistics.Documents.Reports.Graphics.Image image = GetImage(source, converter, compressor);
                                    LoadQuickImage(header.AddQuickImage(image));
                                    break;
                                }
                                case 9:
                                    LoadQuickList(header.AddQuickList());
                                    break;
                                case 10:
                                    LoadQuickTable(header.AddQuickTable());
                                    break;
                                case 11:
                                    LoadText(header.AddText());
                                    break;
                                case 12:
                                {
                                    // Same image construction as the quick-image case, but the
                                    // result goes through AddImage and LoadImage.
                                    string source = GetAttribute("Source", null);
                                    Infragistics.Documents.Reports.Graphics.ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
                                    Infragistics.Documents.Reports.Graphics.ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
                                    Infragistics.Documents.Reports.Graphics.Image image = GetImage(source, converter, compressor);
                                    LoadImage(header.AddImage(image));
                                    break;
                                }
                                case 13:
                                    LoadMetafile(header.AddMetafile(GetMetafile(GetAttribute("Source", null))));
                                    break;
                                case 14:
                                    LoadRule(header.AddRule());
                                    break;
                                case 15:
                                    LoadGap(header.AddGap());
                                    break;
                                case 16:
                                    LoadGroup(header.AddGroup());
                                    break;
                                case 17:
                                    LoadBand(header.AddBand());
                                    break;
                                case 18:
                                    LoadTable(header.AddTable());
                                    break;
                                case 19:
                                    LoadGrid(header.AddGrid());
                                    break;
                                case 20:
                                    LoadFlow(header.AddFlow());
                                    break;
                                case 21:
                                    LoadList(header.AddList());
                                    break;
                                case 22:
                                    LoadTree(header.AddTree());
                                    break;
                                case 23:
                                    LoadSite(header.AddSite());
                                    break;
                                case 24:
                                    LoadCanvas(header.AddCanvas());
                                    break;
                                case 25:
                                    LoadRotator(header.AddRotator());
                                    break;
                                case 26:
                                    // The container name comes from the Name attribute, with null
                                    // as the fallback.
                                    LoadContainer(header.AddContainer(GetAttribute("Name", null)));
                                    break;
                            }
                            break;
                        // Only the closing tag mapped to 1 ends the loop. Closing tags of other
                        // mapped names fall through and leave the loop running.
                        case XmlNodeType.EndElement:
                            if (symbol == 1)
                            {
                                loading = false;
                            }
                            break;
                    }
                }
            }

            // These are resolved after all children have been read, so values from child elements
            // are included. A null result leaves the header's existing property unchanged.
            ContentAlignment alignment = GetContentAlignment("Alignment", properties);
            Borders borders = GetBorders("Borders", properties);
            Margins margins = GetMargins("Margins", properties);
            Paddings paddings = GetPaddings("Paddings", properties);
            Background background = GetBackground("Background", properties);
            if (alignment != null)
            {
                header.Alignment = alignment;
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
        /// Fills a site, which can be placed freely, and recurses for nested sites. Box properties
        /// are handled the same way as for segment headers, but a site has no alignment group.
        /// </summary>
        private void LoadSite(ISite site)
        {
            // The current width and height are handed to LoadWidth and LoadHeight, and their
            // results are written back to the site.
            site.Width = LoadWidth(site.Width);
            site.Height = LoadHeight(site.Height);

            // Holds the site's borders, margins, paddings and background keys until the children
            // have been read. The order is shorthand, then dotted attributes, then child elements.
            PropertyCollection properties = new PropertyCollection();
            LoadBorders("Borders", properties, Converter.Split(GetAttribute("Borders", null)));
            LoadBorders("Borders", "Borders", properties);
            LoadMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));
            LoadMargins("Margins", "Margins", properties);
            LoadPaddings("Paddings", properties, Converter.Split(GetAttribute("Paddings", null)));
            LoadPaddings("Paddings", "Paddings", properties);
            LoadBackground("Background", properties, Converter.Split(GetAttribute("Background", null)));
            LoadBackground("Background", "Background", properties);

            if (!_reader.IsEmptyElement)
            {
                bool loading = true;
                while (loading)
                {
                    // Running out of input returns early, and the collected box properties are
                    // then never applied.
                    if (!Next())
                    {
                        return;
                    }
                    if (!_siteSymbols.ContainsKey(_reader.Name))
                    {
                        continue;
                    }
                    // The name mapped to 1 has two roles. As a start tag it adds and loads a
                    // nested site, and as an end tag it ends this loop. For example, in
                    // <Site><Site Left="10"/></Site> the inner empty site is loaded by the
                    // recursive call, and the outer loop stops at its own closing tag.
                    short symbol = _siteSymbols[_reader.Name];
                    switch (_reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (symbol)
                            {
                                case 1:
                                    // Positioned children read Left, Top and Angle from their own
                                    // element, each falling back to 0 when the attribute is
                                    // missing.
                                    LoadSite(site.AddSite(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
                                    break;
                                case 2:
                                    // Box-property child elements add to the same collection as
                                    // the attributes, so they take part in the final resolution at
                                    // the end.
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
                                    LoadText(site.AddText(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
                                    break;
                                case 7:
                                {
                                    // Builds an image from Source, Converter and Compressor in the
                                    // same way as elsewhere, then places it using Left, Top and
                                    // Angle.
                                    string source = GetAttribute("Source", null);
                                    Infragistics.Documents.Reports.Graphics.ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
                                    Infragistics.Documents.Reports.Graphics.ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
                                    Infragistics.Documents.Reports.Graphics.Image image = GetImage(source, converter, compressor);
                                    LoadImage(site.AddImage(image, GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
                                    break;
                                }
                                case 8:
                                    LoadMetafile(site.AddMetafile(GetMetafile(GetAttribute("Source", null)), GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
                                    break;
                                case 9:
                                    LoadRule(site.AddRule(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
                                    break;
                                case 10:
                                    LoadGroup(site.AddGroup(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
                                    break;
                                case 11:
                                    LoadBand(site.AddBand(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
                                    break;
                                case 12:
                                    LoadTable(site.AddTable(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
                                    break;
                                case 13:
                                    LoadGrid(site.AddGrid(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
                                    break;
                                case 14:
                                    LoadFlow(site.AddFlow(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
                                    break;
                                case 15:
                                    LoadList(site.AddList(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
                                    break;
                                case 16:
                                    LoadTree(site.AddTree(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
                                    break;
                                case 17:
                                    // Shapes go into site.Shapes and receive no position arguments
                                    // here; each shape loader reads its own attributes.
                                    LoadLabel(site.Shapes.AddLabel());
                                    break;
                                case 18:
                                    LoadLine(site.Shapes.AddLine());
                                    break;
                                case 19:
                                    LoadPolyline(site.Shapes.AddPolyline());
                                    break;
                                case 20:
                                    LoadPolygon(site.Shapes.AddPolygon());
                                    break;
                                case 21:
                                    LoadRectangle(site.Shapes.AddRectangle());
                                    break;
                                case 22:
                                    LoadEllipse(site.Shapes.AddEllipse());
                                    break;
                                case 23:
                                    LoadArc(site.Shapes.AddArc());
                                    break;
                                case 24:
                                    LoadPie(site.Shapes.AddPie());
                                    break;
                                case 25:
                                    LoadPath(site.Shapes.AddPath());
                                    break;
                                case 26:
                                    LoadCanvas(site.AddCanvas(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
                                    break;
                            }
                            break;
                        case XmlNodeType.EndElement:
                            if (symbol == 1)
                            {
                                loading = false;
                            }
                            break;
                    }
                }
            }

            // Resolved only after the children have been read; a null result keeps the site's
            // current value.
            Borders borders = GetBorders("Borders", properties);
            Margins margins = GetMargins("Margins", properties);
            Paddings paddings = GetPaddings("Paddings", properties);
            Background background = GetBackground("Background", properties);
            if (borders != null)
            {
                site.Borders = borders;
            }
            if (margins != null)
            {
                site.Margins = margins;
            }
            if (paddings != null)
            {
                site.Paddings = paddings;
            }
            if (background != null)
            {
                site.Background = background;
            }
        }

        /// <summary>
        /// Adds the text of a SmallCaps element one character at a time. Lowercase letters become
        /// uppercase in a font at three quarters of the original size, and every other character
        /// keeps the given style.
        /// </summary>
        private void LoadSmallCapsText(IText text, Style style, Hyperlink hyperlink)
        {
            Infragistics.Documents.Reports.Graphics.Font font = style.Font;
            Infragistics.Documents.Reports.Graphics.Brush brush = style.Brush;
            // The reduced style keeps the font's name, style flags and brush and scales only the
            // size. For example, a 12-point font gives a 9-point small font.
            Style smallStyle = GetStyle(GetFont(font.Name, font.Size * 0.75f, font.Style, null), brush);

            // An empty SmallCaps element has no text, so there is nothing to add.
            if (_reader.IsEmptyElement)
            {
                return;
            }

            // Uses _reader.Read directly rather than Next, so that Text and Whitespace nodes reach
            // the switch and whitespace is added as content.
            while (!_reader.EOF)
            {
                _reader.Read();
                switch (_reader.NodeType)
                {
                    case XmlNodeType.Text:
                    case XmlNodeType.Whitespace:
                        string value = _reader.Value;
                        for (int i = 0; i < value.Length; i++)
                        {
                            char character = value[i];
                            // For example, "Mc" adds 'M' in the original style and 'C' (the
                            // uppercase of 'c') in the small style. char.ToUpper here follows the
                            // current culture.
                            if (char.IsLower(character))
                            {
                                text.AddContent(char.ToUpper(character), smallStyle, hyperlink);
                            }
                            else
                            {
                                text.AddContent(character, style, hyperlink);
                            }
                        }
                        break;
                    // Only a closing tag named "SmallCaps" ends the loop. Closing tags of other
                    // elements are ignored, and text inside such elements is still added.
                    case XmlNodeType.EndElement:
                        if (_reader.Name == "SmallCaps")
                        {
                            return;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Expands a shorthand margins attribute into side keys according to how many values it
        /// has. One value sets all four sides. Two values set left and right from the first and top
        /// and bottom from the second. Four values are taken as left, right, top, bottom. Any other
        /// count sets nothing.
        /// </summary>
        private static void LoadMargins(string category, PropertyCollection properties, string[] values)
        {
            // A null array or an empty array, which the callers pass when the attribute is
            // missing, adds no keys.
            if (values == null || values.Length == 0)
            {
                return;
            }

            // Turns a category such as "Margins" into the key prefix "Margins.", which gives keys
            // like "Margins.Left".
            category += ".";
            switch (values.Length)
            {
                case 1:
                    properties.SetValue(category + "Left", Converter.ToPoints(values[0]));
                    properties.SetValue(category + "Right", Converter.ToPoints(values[0]));
                    properties.SetValue(category + "Top", Converter.ToPoints(values[0]));
                    properties.SetValue(category + "Bottom", Converter.ToPoints(values[0]));
                    break;
                // For example, "10 20" sets Left and Right from 10 and Top and Bottom from 20,
                // each converted with Converter.ToPoints.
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
        /// Reads margin attributes that carry an optional prefix. A path of "Margins" reads
        /// attributes like Margins.Left on the owning element, and an empty path reads Left and the
        /// others directly, which is how Margins child elements are read.
        /// </summary>
        private void LoadMargins(string category, string path, PropertyCollection properties)
        {
            category += ".";
            // The dot is added only for a non-empty path, so an empty path gives plain attribute
            // names.
            if (path.Length > 0)
            {
                path += ".";
            }

            // Horizontal and Vertical are written before the individual sides, so a side attribute
            // written afterwards takes its place. For example, Horizontal="5" Left="8" gives Left
            // 8 and Right 5.
            if (ContainsAttribute(path + "Horizontal"))
            {
                float horizontal = GetAttribute(path + "Horizontal", 0f);
                properties.SetValue(category + "Left", horizontal);
                properties.SetValue(category + "Right", horizontal);
            }
            if (ContainsAttribute(path + "Vertical"))
            {
                float vertical = GetAttribute(path + "Vertical", 0f);
                properties.SetValue(category + "Top", vertical);
                properties.SetValue(category + "Bottom", vertical);
            }
            if (ContainsAttribute(path + "Left"))
            {
                properties.SetValue(category + "Left", GetAttribute(path + "Left", 0f));
            }
            if (ContainsAttribute(path + "Right"))
            {
                properties.SetValue(category + "Right", GetAttribute(path + "Right", 0f));
            }
            if (ContainsAttribute(path + "Top"))
            {
                properties.SetValue(category + "Top", GetAttribute(path + "Top", 0f));
            }
            if (ContainsAttribute(path + "Bottom"))
            {
                properties.SetValue(category + "Bottom", GetAttribute(path + "Bottom", 0f));
            }
        }

        /// <summary>
        /// Fills page stationery with positioned items and shapes. It has no box properties, so it
        /// does no deferred resolution; the closing tag mapped to 1 returns directly.
        /// </summary>
        private void LoadStationery(Infragistics.Documents.Reports.Report.Section.IStationery stationery)
        {
            // Keeps the current Repeat value when the attribute is missing.
            stationery.Repeat = GetAttribute("Repeat", stationery.Repeat);
            if (_reader.IsEmptyElement)
            {
                return;
            }

            // When Next returns false, the loop ends and the method returns with whatever items
            // have been added so far.
            while (Next())
            {
                if (!_stationerySymbols.ContainsKey(_reader.Name))
                {
                    continue;
                }
                short symbol = _stationerySymbols[_reader.Name];
                switch (_reader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (symbol)
                        {
                            case 2:
                                // Each positioned item reads Left, Top and Angle, each falling
                                // back to 0, in the same way as on a site.
                                LoadText(stationery.AddText(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
                                break;
                            case 3:
                            {
                                // Builds the image from Source, Converter and Compressor before
                                // placing it on the stationery.
                                string source = GetAttribute("Source", null);
                                Infragistics.Documents.Reports.Graphics.ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
                                Infragistics.Documents.Reports.Graphics.ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
                                Infragistics.Documents.Reports.Graphics.Image image = GetImage(source, converter, compressor);
                                LoadImage(stationery.AddImage(image, GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
                                break;
                            }
                            case 4:
                                LoadMetafile(stationery.AddMetafile(GetMetafile(GetAttribute("Source", null)), GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
                                break;
                            case 5:
                                LoadRule(stationery.AddRule(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
                                break;
                            case 6:
                                LoadGroup(stationery.AddGroup(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
                                break;
                            case 7:
                                LoadBand(stationery.AddBand(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
                                break;
                            case 8:
                                LoadTable(stationery.AddTable(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
                                break;
                            case 9:
                                LoadGrid(stationery.AddGrid(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
                                break;
                            case 10:
                                LoadFlow(stationery.AddFlow(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
                                break;
                            case 11:
                                LoadList(stationery.AddList(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
                                break;
                            case 12:
                                LoadTree(stationery.AddTree(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
                                break;
                            case 13:
                                LoadSite(stationery.AddSite(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
                                break;
                            case 14:
                                // Shapes are added to stationery.Shapes without position
                                // arguments; their own loaders read their geometry.
                                LoadLabel(stationery.Shapes.AddLabel());
                                break;
                            case 15:
                                LoadLine(stationery.Shapes.AddLine());
                                break;
                            case 16:
                                LoadPolyline(stationery.Shapes.AddPolyline());
                                break;
                            case 17:
                                LoadPolygon(stationery.Shapes.AddPolygon());
                                break;
                            case 18:
                                LoadRectangle(stationery.Shapes.AddRectangle());
                                break;
                            case 19:
                                LoadEllipse(stationery.Shapes.AddEllipse());
                                break;
                            case 20:
                                LoadArc(stationery.Shapes.AddArc());
                                break;
                            case 21:
                                LoadPie(stationery.Shapes.AddPie());
                                break;
                            case 22:
                                LoadPath(stationery.Shapes.AddPath());
                                break;
                            case 23:
                                LoadCanvas(stationery.AddCanvas(GetAttribute("Left", 0f), GetAttribute("Top", 0f), GetAttribute("Angle", 0f)));
                                break;
                        }
                        break;
                    case XmlNodeType.EndElement:
                        if (symbol == 1)
                        {
                            return;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Keeps the current Clearance value when the attribute is missing.
        /// </summary>
        private void LoadStretcher(IStretcher stretcher)
        {
            stretcher.Clearance = GetAttribute("Clearance", stretcher.Clearance);
        }

        /// <summary>
        /// Defines one named style from the current element and registers it in _styles under its
        /// Id. The font, brush and highlight are gathered from shorthand attributes, dotted
        /// attributes and child elements before the Style is built.
        /// </summary>
        private void LoadStyle()
        {
            string id = GetAttribute("Id", null);
            // An Id that is missing, empty or already registered throws ArgumentException with the
            // message "Id", so every style in _styles has a unique, non-empty key.
            if (string.IsNullOrEmpty(id) || _styles.ContainsKey(id))
            {
                throw new System.ArgumentException("Id");
            }

            PropertyCollection properties = new PropertyCollection();
            // Spacing values fall back to 0 when the attributes are missing, and they are read
            // back from this collection when the style is built.
            properties.SetValue("CharSpacing", GetAttribute("CharSpacing", 0f));
            properties.SetValue("WordSpacing", GetAttribute("WordSpacing", 0f));
            // Font and the two brushes follow the same order as box properties: split shorthand,
            // then dotted attributes such as Font.Size, then child elements. Highlight is parsed
            // with the brush loader under its own category.
            LoadFont("Font", properties, Converter.Split(GetAttribute("Font", null)));
            LoadFont("Font", "Font", properties);
            LoadBrush("Brush", properties, Converter.Split(GetAttribute("Brush", null)));
            LoadBrush("Brush", "Brush", properties);
            LoadBrush("Highlight", properties, Converter.Split(GetAttribute("Highlight", null)));
            LoadBrush("Highlight", "Highlight", properties);

            if (!_reader.IsEmptyElement)
            {
                bool loading = true;
                while (loading)
                {
                    // If the input ends before the closing tag, the method returns without
                    // building the style, so this Id is never registered.
                    if (!Next())
                    {
                        return;
                    }
                    if (!_styleSymbols.ContainsKey(_reader.Name))
                    {
                        continue;
                    }
                    short symbol = _styleSymbols[_reader.Name];
                    switch (_reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (symbol)
                            {
                                case 2:
                                    LoadFont("Font", "", properties);
                                    break;
                                case 3:
                                    LoadBrush("Brush", "", properties);
                                    break;
                                case 4:
                                    LoadBrush("Highlight", "", properties);
                                    break;
                            }
                            break;
                        case XmlNodeType.EndElement:
                            if (symbol == 1)
                            {
                                loading = false;
                            }
                            break;
                    }
                }
            }

            Infragistics.Documents.Reports.Graphics.Font font = GetFont("Font", properties);
            Infragistics.Documents.Reports.Graphics.Brush brush = GetBrush("Brush", properties);
            // A style always has a brush; when none was given, black is used.
            if (brush == null)
            {
                brush = Infragistics.Documents.Reports.Graphics.Brushes.Black;
            }

            Style style = new Style(font, brush);
            // The variant flags are checked in order and each match overwrites the previous one.
            // The last true flag wins, so SmallCaps beats AllCaps, which beats Superscript, which
            // beats Subscript. For example, Subscript and SmallCaps both true gives SmallCaps.
            if (properties.GetValue("Font.Subscript", false))
            {
                style.FontVariant = FontVariant.Subscript;
            }
            if (properties.GetValue("Font.Superscript", false))
            {
                style.FontVariant = FontVariant.Superscript;
            }
            if (properties.GetValue("Font.AllCaps", false))
            {
                style.FontVariant = FontVariant.AllCaps;
            }
            if (properties.GetValue("Font.SmallCaps", false))
            {
                style.FontVariant = FontVariant.SmallCaps;
            }
            // Highlight gets no fallback; whatever GetBrush returns, including null, is assigned
            // as it is.
            style.Highlight = GetBrush("Highlight", properties);
            style.CharSpacing = properties.GetValue("CharSpacing", 0f);
            style.WordSpacing = properties.GetValue("WordSpacing", 0f);
            // The uniqueness check at the top of the method means this Id is not yet a key when it
            // is added.
            _styles.Add(id, style);
        }

        /// <summary>
        /// Looks up a style by the Style attribute of the current element. XmlReader.GetAttribute
        /// returns null when the attribute is missing. A missing Id, or one not yet in _styles,
        /// returns the default without an error, so only styles that have already been read can be
        /// found.
        /// </summary>
        private Style LoadStyle(Style defaultValue)
        {
            string id = _reader.GetAttribute("Style");
            if (id != null && _styles.ContainsKey(id))
            {
                return _styles[id];
            }
            return defaultValue;
        }

        /// <summary>
        /// Reads a block of style definitions. Each child mapped to 2 is handed to LoadStyle, and
        /// the closing tag mapped to 1 ends the block.
        /// </summary>
        private void LoadStyles()
        {
            // An empty block has no children and no end tag to wait for.
            if (_reader.IsEmptyElement)
            {
                return;
            }

            while (Next())
            {
                if (!_stylesSymbols.ContainsKey(_reader.Name))
                {
                    continue;
                }
                short symbol = _stylesSymbols[_reader.Name];
                switch (_reader.NodeType)
                {
                    case XmlNodeType.Element:
                        // Only elements mapped to 2 define styles; other mapped start tags are
                        // ignored.
                        if (symbol == 2)
                        {
                            LoadStyle();
                        }
                        break;
                    case XmlNodeType.EndElement:
                        if (symbol == 1)
                        {
                            return;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Fills a table. A named pattern is applied first, then size and flags, box properties,
        /// and the header, footer, divider and rows from child elements. The box properties are
        /// resolved last.
        /// </summary>
        private void LoadTable(Infragistics.Documents.Reports.Report.Table.ITable table)
        {
            string pattern = GetAttribute("Pattern", null);
            // The pattern is applied before any other attribute is read, so explicit attributes
            // and children can override what it sets. A pattern name with no entry in
            // _tablePatterns is ignored.
            if (pattern != null && _tablePatterns.ContainsKey(pattern))
            {
                table.ApplyPattern(_tablePatterns[pattern]);
            }

            // Width, height, KeepSolid and Stretch fall back to the table's current values, which
            // may come from the pattern.
            table.Width = LoadWidth(table.Width);
            table.Height = LoadHeight(table.Height);
            table.KeepSolid = GetAttribute("KeepSolid", table.KeepSolid);
            table.Stretch = GetAttribute("Stretch", table.Stretch);

            PropertyCollection properties = new PropertyCollection();
            // Borders="Default" replaces the borders with a new Borders object instead of parsing
            // the shorthand. For margins, paddings and background, "Default" only skips the
            // shorthand parse and leaves the current values in place unless later sources supply
            // keys.
            if (ContainsAttribute("Borders", "Default"))
            {
                table.Borders = new Borders();
            }
            else
            {
                LoadBorders("Borders", properties, Converter.Split(GetAttribute("Borders", null)));
            }
            if (!ContainsAttribute("Margins", "Default"))
            {
                LoadMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));
            }
            if (!ContainsAttribute("Paddings", "Default"))
            {
                LoadPaddings("Paddings", properties, Converter.Split(GetAttribute("Paddings", null)));
            }
            if (!ContainsAttribute("Background", "Default"))
            {
                LoadBackground("Background", properties, Converter.Split(GetAttribute("Background", null)));
            }
            // Dotted attributes are read whatever the shorthand said. When they yield borders,
            // those replace the fresh Borders object at the end.
            LoadBorders("Borders", "Borders", properties);
            LoadMargins("Margins", "Margins", properties);
            LoadPaddings("Paddings", "Paddings", properties);
            LoadBackground("Background", "Background", properties);

            if (!_reader.IsEmptyElement)
            {
                bool loading = true;
                while (loading)
                {
                    if (!Next())
                    {
                        // Running out of input returns early, so the table keeps the pattern and
                        // attribute values, and the collected box properties are not applied.
                        return;
                    }
                    if (!_tableSymbols.ContainsKey(_reader.Name))
                    {
                        continue;
                    }
                    short symbol = _tableSymbols[_reader.Name];
                    switch (_reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (symbol)
                            {
                                // Header, footer and divider are existing parts of the table and
                                // are filled in place. Each row element adds a new row in document
                                // order.
                                case 2:
                                    LoadTableHeader(table.Header);
                                    break;
                                case 3:
                                    LoadTableFooter(table.Footer);
                                    break;
                                case 4:
                                    LoadTableDivider(table.Divider);
                                    break;
                                case 5:
                                    // Box-property child elements use an empty path and add to the
                                    // same collection as the table's attributes.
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
                                case 9:
                                    LoadTableRow(table.AddRow());
                                    break;
                            }
                            break;
                        case XmlNodeType.EndElement:
                            if (symbol == 1)
                            {
                                loading = false;
                            }
                            break;
                    }
                }
            }

            // Resolved after the children have been read; a null result leaves the table's current
            // value, for example one set by the pattern or by the Default reset.
            Borders borders = GetBorders("Borders", properties);
            Margins margins = GetMargins("Margins", properties);
            Paddings paddings = GetPaddings("Paddings", properties);
            Background background = GetBackground("Background", properties);
            if (borders != null)
            {
                table.Borders = borders;
            }
            if (margins != null)
            {
                table.Margins = margins;
            }
            if (paddings != null)
            {
                table.Paddings = paddings;
            }
            if (background != null)
            {
                table.Background = background;
            }
        }
    }
}
