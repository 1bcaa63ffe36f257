/*
 * Part of the XML report reader that walks the element stream and turns it into report objects.
 * Body content is added to the current container, bold runs are appended to a text, bookmark
 * levels are added to the report, and border and brush descriptions are collected into a
 * PropertyCollection under dotted keys such as "Brush.Color". Most element loaders loop over
 * Next(), look up each element name in their own symbol table, dispatch child elements by symbol,
 * and return on the end element mapped to symbol 1. Brush settings come from two sources: a
 * compact attribute split into a string array, and expanded attributes under a dotted path. The
 * expanded attributes are read second and take the compact values as their defaults. Named brushes
 * loaded here go into _linkedBrushes, so later brush values can refer to them by id.
 */
using System;
using System.Reflection;
using System.Xml;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Bookmarks;
using Infragistics.Documents.Reports.Report.TOC;

namespace Infragistics.Documents.Reports.Report.IO.XML
{
	using Image = Infragistics.Documents.Reports.Graphics.Image;
	using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
	internal partial class Reader
	{
		/// <summary>
		/// Appends one gradient stop to blend. A missing Color attribute gives black and a missing
		/// Offset gives 0.
		/// </summary>
		private void LoadBlendEntry(ColorBlend blend)
		{
			Color color = GetAttribute("Color", Colors.Black);
			float offset = GetAttribute("Offset", 0f);
			blend.Add(color, offset);
		}
		/// <summary>
		/// Reads the children of a body element and adds each recognized one to _container, then
		/// hands the new object to its own loader. That loader reads the element's content, so this
		/// loop resumes at the next sibling. Names missing from _bodySymbols are skipped.
		/// </summary>
		private void LoadBody()
		{
			// With no container there is nothing to add to, so this returns without reading past
			// the current node.
			if (_container == null)
				return;

			// A self-closing body has no children and no end element, so looping here would read
			// past it.
			if (_reader.IsEmptyElement)
				return;

			while (Next())
			{
				if (_bodySymbols.ContainsKey(_reader.Name))
				{
					short symbol = _bodySymbols[_reader.Name];
					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
							switch (symbol)
							{
								case 2:
									LoadText(_container.AddText());
									break;
								case 3:
									// Source, converter and compressor come from the start
									// element's attributes. The converter and compressor specs are
									// split into parts before the image is built and added.
									string source = GetAttribute("Source", null);
									ImageConverter converter = LoadImageConverter(Utils.Converter.Split(GetAttribute("Converter", null)));
									ImageCompressor compressor = LoadImageCompressor(Utils.Converter.Split(GetAttribute("Compressor", null)));
									Image image = GetImage(source, converter, compressor);
									LoadImage(_container.AddImage(image));
									break;
								case 4:
									LoadMetafile(_container.AddMetafile(GetMetafile(GetAttribute("Source", null))));
									break;
								case 5:
									LoadRule(_container.AddRule());
									break;
								case 6:
									LoadGap(_container.AddGap());
									break;
								case 7:
									LoadGroup(_container.AddGroup());
									break;
								case 8:
									LoadChain(_container.AddChain());
									break;
								case 9:
									LoadBand(_container.AddBand());
									break;
								case 10:
									LoadTable(_container.AddTable());
									break;
								case 11:
									LoadGrid(_container.AddGrid());
									break;
								case 12:
									LoadFlow(_container.AddFlow());
									break;
								case 13:
									LoadList(_container.AddList());
									break;
								case 14:
									LoadTree(_container.AddTree());
									break;
								case 15:
									LoadSite(_container.AddSite());
									break;
								case 16:
									LoadCanvas(_container.AddCanvas());
									break;
								case 17:
									LoadRotator(_container.AddRotator());
									break;
								case 18:
									// A nested container is added under the name given by its Name
									// attribute.
									LoadContainer(_container.AddContainer(GetAttribute("Name", null)));
									break;
								case 19:
									// A condition refers to a container stored in _containers
									// under the Container attribute's value. Fit defaults to
									// false.
									LoadCondition(_container.AddCondition(this._containers[GetAttribute("Container", null)], GetAttribute("Fit", false)));
									break;
								case 20:
									LoadStretcher(_container.AddStretcher());
									break;
								case 21:
									// A page break carries no content, so no loader runs for it.
									_container.AddPageBreak();
									break;
								case 22:
									LoadTOC(_container.AddTOC());
									break;
								case 23:
									LoadIndex(_container.AddIndex());
									break;
							}
							break;
						// Only the end element mapped to symbol 1 ends the body. End elements of
						// other known names are passed over.
						case XmlNodeType.EndElement:
							if (symbol == 1)
								return;
							break;
					}
				}
			}
		}
		/// <summary>
		/// Appends the text and whitespace inside a bold element to text, using a bold copy of
		/// style. The copy keeps the font name, size and brush and adds Bold to the existing font
		/// style flags. Nested italic, underline, caps and injector elements receive the bold
		/// style, so their formatting builds on it; for example, a bold element wrapping an italic
		/// one passes the bold style to LoadItalicText.
		/// </summary>
		private void LoadBoldText(IText text, Style style, Hyperlink hyperlink)
		{
			Font font = style.Font;
			Brush brush = style.Brush;
			// Only the local parameter is reassigned, so the caller's variable still holds the
			// original style.
			style = GetStyle(GetFont(font.Name, font.Size, font.Style | FontStyle.Bold, null), brush);

			if (_reader.IsEmptyElement)
				return;

			// Reads node by node with _reader.Read, so text and whitespace nodes reach the switch.
			// The loop also ends at end of file if no closing element comes.
			while (!_reader.EOF)
			{
				_reader.Read();
				switch (_reader.NodeType)
				{
					case XmlNodeType.Text:
					case XmlNodeType.Whitespace:
						text.AddContent(_reader.Value, style, hyperlink);
						break;
					case XmlNodeType.Element:
						if (_boldTextSymbols.ContainsKey(_reader.Name))
						{
							switch (_boldTextSymbols[_reader.Name])
							{
								case 2:
									LoadItalicText(text, style, hyperlink);
									break;
								case 3:
									LoadUnderlinedText(text, style, hyperlink);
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
						}
						break;
					// Only the end element mapped to symbol 1 closes the bold run. The nested
					// loaders consume their own end elements.
					case XmlNodeType.EndElement:
						if (_boldTextSymbols.ContainsKey(_reader.Name) && _boldTextSymbols[_reader.Name] == 1)
							return;
						break;
				}
			}
		}
		/// <summary>
		/// Adds one bookmark level to the report for each child mapped to symbol 2, in document
		/// order. Opened defaults to false, and other recognized children are passed over.
		/// </summary>
		private void LoadBookmarks()
		{
			if (_reader.IsEmptyElement)
				return;

			while (Next())
			{
				if (_bookmarksSymbols.ContainsKey(_reader.Name))
				{
					short symbol = _bookmarksSymbols[_reader.Name];
					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
							if (symbol == 2)
								_report.Bookmarks.AddLevel(GetAttribute("Opened", false));
							break;
						case XmlNodeType.EndElement:
							if (symbol == 1)
								return;
							break;
					}
				}
			}
		}
		/// <summary>
		/// A border is stored exactly as a pen under the given category, here from a compact split
		/// value.
		/// </summary>
		private void LoadBorder(string category, PropertyCollection properties, string[] values)
		{
			LoadPen(category, properties, values);
		}
		/// <summary>
		/// Path form: the pen's expanded attributes are read under path.
		/// </summary>
		private void LoadBorder(string category, string path, PropertyCollection properties)
		{
			LoadPen(category, path, properties);
		}
		/// <summary>
		/// Applies one compact border value to all four sides. For example, category "Borders"
		/// writes "Borders.Left", "Borders.Right", "Borders.Top" and "Borders.Bottom" from the same
		/// values. Null or empty input leaves properties untouched, and corners are set only when
		/// exactly four values are given.
		/// </summary>
		private void LoadBorders(string category, PropertyCollection properties, string[] values)
		{
			if (values == null || values.Length == 0)
				return;

			category += ".";
			LoadBorder(category + "Left", properties, values);
			LoadBorder(category + "Right", properties, values);
			LoadBorder(category + "Top", properties, values);
			LoadBorder(category + "Bottom", properties, values);

			if (values.Length == 4)
				LoadCorners(category + "Corners", properties, values);
		}
		/// <summary>
		/// Collects borders from attributes and, for a top-level element, from child elements.
		/// Attributes at path itself first apply to all four sides. Then the Horizontal and
		/// Vertical groups are applied, then each single side, then the corners. Each is taken
		/// first from its compact attribute and then from its expanded attributes, so more specific
		/// settings are applied after general ones.
		/// </summary>
		private void LoadBorders(string category, string path, PropertyCollection properties)
		{
			category += ".";
			LoadBorder(category + "Left", path, properties);
			LoadBorder(category + "Right", path, properties);
			LoadBorder(category + "Top", path, properties);
			LoadBorder(category + "Bottom", path, properties);
			// The dot is added only after the four whole-border calls, which take the bare path.
			// An empty path stays empty, so top-level names are "Left" rather than ".Left".
			if (path.Length > 0)
				path += ".";
			LoadHorizontalBorders(category, properties, Utils.Converter.Split(GetAttribute(path + "Horizontal", null)));
			LoadHorizontalBorders(category, path + "Horizontal", properties);
			LoadVerticalBorders(category, properties, Utils.Converter.Split(GetAttribute(path + "Vertical", null)));
			LoadVerticalBorders(category, path + "Vertical", properties);
			LoadBorder(category + "Left", properties, Utils.Converter.Split(GetAttribute(path + "Left", null)));
			LoadBorder(category + "Left", path + "Left", properties);
			LoadBorder(category + "Right", properties, Utils.Converter.Split(GetAttribute(path + "Right", null)));
			LoadBorder(category + "Right", path + "Right", properties);
			LoadBorder(category + "Top", properties, Utils.Converter.Split(GetAttribute(path + "Top", null)));
			LoadBorder(category + "Top", path + "Top", properties);
			LoadBorder(category + "Bottom", properties, Utils.Converter.Split(GetAttribute(path + "Bottom", null)));
			LoadBorder(category + "Bottom", path + "Bottom", properties);
			LoadCorners(category + "Corners", properties, Utils.Converter.Split(GetAttribute(path + "Corners", null)));
			LoadCorners(category + "Corners", path + "Corners", properties);

			// Child elements are read only for the top-level element (empty path). Nested paths
			// are attributes on the same element, and a self-closing element has no children.
			if (!_reader.IsEmptyElement && path.Length == 0)
			{
				while (Next())
				{
					if (_bordersSymbols.ContainsKey(_reader.Name))
					{
						short symbol = _bordersSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch (symbol)
								{
									// Each child is loaded with the empty path, so its own
									// attributes are read into the same category keys as the
									// parent's.
									case 2:
										LoadHorizontalBorders(category, path, properties);
										break;
									case 3:
										LoadVerticalBorders(category, path, properties);
										break;
									case 4:
										LoadBorder(category + "Left", path, properties);
										break;
									case 5:
										LoadBorder(category + "Right", path, properties);
										break;
									case 6:
										LoadBorder(category + "Top", path, properties);
										break;
									case 7:
										LoadBorder(category + "Bottom", path, properties);
										break;
									case 8:
										LoadCorners(category + "Corners", path, properties);
										break;
								}
								break;
							case XmlNodeType.EndElement:
								if (symbol == 1)
									return;
								break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Loads one named brush definition and registers it in _linkedBrushes for later
		/// references. An empty, missing or already used Id throws ArgumentException. The brush is
		/// built from a fresh collection under the category "Brush", and a null result from
		/// GetBrush is not registered.
		/// </summary>
		private void LoadBrush()
		{
			string id = GetAttribute("Id", null);
			if (string.IsNullOrEmpty(id) || _linkedBrushes.ContainsKey(id))
				throw new ArgumentException("Id");

			PropertyCollection properties = new PropertyCollection();

			LoadBrush("Brush", "", properties);

			Brush brush =  GetBrush("Brush", properties);
			if (brush != null)
				_linkedBrushes.Add(id, brush);
		}
		/// <summary>
		/// Turns a compact brush value into properties according to its number of parts. One or two
		/// parts give a linked brush or a solid color, three give a linear gradient, and four give
		/// a hatch or an angled linear gradient. Null input and any other count leave properties
		/// untouched.
		/// </summary>
		private void LoadBrush(string category, PropertyCollection properties, string[] values)
		{
			if (values == null)
				return;

			category += ".";
			switch (values.Length)
			{
				case 1:
				case 2:
					{
						string value = values[0];
						// A leading '#' refers to a brush already in _linkedBrushes; for example,
						// "#Main" stores "Main" under category.Id and stops. An id that is not
						// registered yet falls through, and the whole value, '#' included, is
						// parsed as a color.
						if (value[0] == '#')
						{
							string id = value.Substring(1);
							if (_linkedBrushes.ContainsKey(id))
							{
								properties.SetValue(category + "Id", id);
								return;
							}
						}
						properties.SetValue(category + "Type", "SolidColor");
						properties.SetValue(category + "Color", Color.Parse(value));

						// An optional second part is stored as the Sealed value, as read.
						if (values.Length > 1)
							properties.SetValue(category + "Sealed", values[1]);
					}
					break;
				case 3:
					properties.SetValue(category + "Type", "LinearGradient");
					properties.SetValue(category + "StartColor", Color.Parse(values[0]));
					properties.SetValue(category + "EndColor", Color.Parse(values[1]));
					properties.SetValue(category + "Sealed", values[2]);
					break;
				// Four parts form a hatch when the first part exactly names a HatchStyle member;
				// Enum.IsDefined matches case-sensitively. Otherwise the parts are start color,
				// end color, angle and Sealed. For example, [A, B, "45", "true"], with A not a
				// HatchStyle name, gives a LinearGradient from A to B at angle 45.
				case 4:
					if (Enum.IsDefined(typeof(HatchStyle), values[0]))
					{
						properties.SetValue(category + "Type", "Hatch");
						properties.SetValue(category + "Style", values[0]);
						properties.SetValue(category + "ForeColor", Color.Parse(values[1]));
						properties.SetValue(category + "BackColor", Color.Parse(values[2]));
						properties.SetValue(category + "Sealed", values[3]);
					}
					else
					{
						properties.SetValue(category + "Type", "LinearGradient");
						properties.SetValue(category + "StartColor", Color.Parse(values[0]));
						properties.SetValue(category + "EndColor", Color.Parse(values[1]));
						// The angle is parsed with the shared Utils.Converter.NumberFormatInfo
						// rather than the current culture's format.
						properties.SetValue(category + "Angle", Convert.ToSingle(values[2], Utils.Converter.NumberFormatInfo));
						properties.SetValue(category + "Sealed", values[3]);
					}
					break;
			}
		}

		/// <summary>
		/// Reads a brush from expanded attributes under path and, for a top-level element, from
		/// child elements. Values already in properties, such as those set from a compact
		/// attribute, serve as defaults, so an attribute overrides only the parts it names.
		/// Attribute reading is skipped for a category that already holds an Id.
		/// </summary>
		private void LoadBrush(string category, string path, PropertyCollection properties)
		{
			category += ".";
			if (path.Length > 0)
				path += ".";
			if (!properties.ContainsKey(category + "Id"))
			{
				// A Reference attribute drops its first character and links to that brush only if
				// it is already registered. An unknown reference sets nothing, and no other
				// attributes are read.
				string id = GetAttribute(path + "Reference", null);
				if (id != null)
				{
					string reference = id.Substring(1);
					if (_linkedBrushes.ContainsKey(reference))
						properties.SetValue(category + "Id", reference);
				}
				else
				{
					// Type defaults to any type already stored, else SolidColor. A solid brush
					// with no Color attribute returns at once, which also skips the child
					// elements; for example, a bare element with no Type and no Color leaves
					// properties unchanged.
					string type = GetAttribute(path + "Type", properties.GetValue(category + "Type", "SolidColor"));
					if (type == "SolidColor" && !ContainsAttribute(path + "Color"))
						return;
					properties.SetValue(category + "Type", type);
					// Enum.Parse is case-sensitive here, so a Type in another case, or one that is
					// not in BrushType, throws ArgumentException.
					switch (((BrushType)Enum.Parse(typeof(BrushType), type, false)))
					{
						case BrushType.SolidColor:
							properties.SetValue(category + "Color", GetAttribute(path + "Color", properties.GetValue(category + "Color", Colors.Black)));
							properties.SetValue(category + "Sealed", GetAttribute(path + "Sealed", properties.GetValue(category + "Sealed", false)));
							break;
						case BrushType.Hatch:
							properties.SetValue(category + "Style", GetAttribute(path + "Style", properties.GetValue(category + "Style", "Cross")));
							properties.SetValue(category + "ForeColor", GetAttribute(path + "ForeColor", properties.GetValue(category + "ForeColor", Colors.Black)));
							properties.SetValue(category + "BackColor", GetAttribute(path + "BackColor", properties.GetValue(category + "BackColor", Colors.Black)));
							properties.SetValue(category + "Sealed", GetAttribute(path + "Sealed", properties.GetValue(category + "Sealed", false)));
							break;
						case BrushType.LinearGradient:
							properties.SetValue(category + "StartColor", GetAttribute(path + "StartColor", properties.GetValue(category + "StartColor", Colors.Black)));
							properties.SetValue(category + "EndColor", GetAttribute(path + "EndColor", properties.GetValue(category + "EndColor", Colors.Black)));
							properties.SetValue(category + "Angle", GetAttribute(path + "Angle", properties.GetValue(category + "Angle", 0f)));
							properties.SetValue(category + "Sealed", GetAttribute(path + "Sealed", properties.GetValue(category + "Sealed", false)));
							break;
						case BrushType.LinearGradientDirect:
							LoadRectangle(category + "Rectangle", properties, Utils.Converter.Split(GetAttribute(path + "Rectangle", null)));
							LoadRectangle(category + "Rectangle", path + "Rectangle", properties);
							LoadMatrix(category + "Transform", properties, Utils.Converter.Split(GetAttribute(path + "Transform", null)));
							LoadMatrix(category + "Transform", path + "Transform", properties);
							properties.SetValue(category + "Sealed", GetAttribute(path + "Sealed", properties.GetValue(category + "Sealed", false)));
							break;
						case BrushType.RadialGradient:
							properties.SetValue(category + "StartColor", GetAttribute(path + "StartColor", properties.GetValue(category + "StartColor", Colors.Black)));
							properties.SetValue(category + "EndColor", GetAttribute(path + "EndColor", properties.GetValue(category + "EndColor", Colors.Black)));
							properties.SetValue(category + "Angle", GetAttribute(path + "Angle", properties.GetValue(category + "Angle", 0f)));
							// Center and Focus are first set to 0.5, 0.5 by SetPoint, then the
							// compact attribute and then the expanded attributes are applied, in
							// that order. RadiusX and RadiusY default to 0.5.
							SetPoint(category + "Center", properties, 0.5f, 0.5f);
							LoadPoint(category + "Center", properties, Utils.Converter.Split(GetAttribute(path + "Center", null)));
							LoadPoint(category + "Center", path + "Center", properties);
							properties.SetValue(category + "RadiusX", GetAttribute(path + "RadiusX", properties.GetValue(category + "RadiusX", 0.5f)));
							properties.SetValue(category + "RadiusY", GetAttribute(path + "RadiusY", properties.GetValue(category + "RadiusY", 0.5f)));
							SetPoint(category + "Focus", properties, 0.5f, 0.5f);
							LoadPoint(category + "Focus", properties, Utils.Converter.Split(GetAttribute(path + "Focus", null)));
							LoadPoint(category + "Focus", path + "Focus", properties);
							properties.SetValue(category + "Sealed", GetAttribute(path + "Sealed", properties.GetValue(category + "Sealed", false)));
							properties.SetValue(category + "Circular", GetAttribute(path + "Circular", properties.GetValue(category + "Circular", false)));
							break;
						case BrushType.RadialGradientDirect:
							SetPoint(category + "Center", properties, 0.5f, 0.5f);
							LoadPoint(category + "Center", properties, Utils.Converter.Split(GetAttribute(path + "Center", null)));
							LoadPoint(category + "Center", path + "Center", properties);
							properties.SetValue(category + "RadiusX", GetAttribute(path + "RadiusX", properties.GetValue(category + "RadiusX", 0.5f)));
							properties.SetValue(category + "RadiusY", GetAttribute(path + "RadiusY", properties.GetValue(category + "RadiusY", 0.5f)));
							SetPoint(category + "Focus", properties, 0.5f, 0.5f);
							LoadPoint(category + "Focus", properties, Utils.Converter.Split(GetAttribute(path + "Focus", null)));
							LoadPoint(category + "Focus", path + "Focus", properties);
							LoadMatrix(category + "Transform", properties, Utils.Converter.Split(GetAttribute(path + "Transform", null)));
							LoadMatrix(category + "Transform", path + "Transform", properties);
							properties.SetValue(category + "Sealed", GetAttribute(path + "Sealed", properties.GetValue(category + "Sealed", false)));
							properties.SetValue(category + "Circular", GetAttribute(path + "Circular", properties.GetValue(category + "Circular", false)));
							break;
						case BrushType.Texture:
							// Source, converter and compressor are stored as attribute strings,
							// and stay null when neither an attribute nor an earlier value exists.
							// Scale defaults to 1 and the offsets to 0.
							properties.SetValue(category + "Source", GetAttribute(path + "Source", properties.GetValue(category + "Source", null)));
							properties.SetValue(category + "Converter", GetAttribute(path + "Converter", properties.GetValue(category + "Converter", null)));
							properties.SetValue(category + "Compressor", GetAttribute(path + "Compressor", properties.GetValue(category + "Compressor", null)));
							properties.SetValue(category + "Angle", GetAttribute(path + "Angle", properties.GetValue(category + "Angle", 0f)));
							properties.SetValue(category + "ScaleX", GetAttribute(path + "ScaleX", properties.GetValue(category + "ScaleX", 1f)));
							properties.SetValue(category + "ScaleY", GetAttribute(path + "ScaleY", properties.GetValue(category + "ScaleY", 1f)));
							properties.SetValue(category + "OffsetX", GetAttribute(path + "OffsetX", properties.GetValue(category + "OffsetX", 0f)));
							properties.SetValue(category + "OffsetY", GetAttribute(path + "OffsetY", properties.GetValue(category + "OffsetY", 0f)));
							properties.SetValue(category + "Sealed", GetAttribute(path + "Sealed", properties.GetValue(category + "Sealed", false)));
							break;
						case BrushType.TextureDirect:
							properties.SetValue(category + "Source", GetAttribute(path + "Source", properties.GetValue(category + "Source", null)));
							properties.SetValue(category + "Converter", GetAttribute(path + "Converter", properties.GetValue(category + "Converter", null)));
							properties.SetValue(category + "Compressor", GetAttribute(path + "Compressor", properties.GetValue(category + "Compressor", null)));
							LoadMatrix(category + "Transform", properties, Utils.Converter.Split(GetAttribute(path + "Transform", null)));
							LoadMatrix(category + "Transform", path + "Transform", properties);
							properties.SetValue(category + "Sealed", GetAttribute(path + "Sealed", properties.GetValue(category + "Sealed", false)));
							break;
					}
				}
			}
			// Only a top-level element (empty path) is scanned for children, and a self-closing
			// one has none.
			if (_reader.IsEmptyElement || path.Length > 0)
				return;
			while (Next())
			{
				if (_brushSymbols.ContainsKey(_reader.Name))
				{
					short symbol = _brushSymbols[_reader.Name];
					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
							switch (symbol)
							{
								case 2:
									// A Blend child stores the result of LoadBlend under
									// category.Blend. The point, rectangle and matrix children are
									// read from their own attributes with the empty path.
									properties.SetValue(category + "Blend", LoadBlend());
									break;
								case 3:
									LoadPoint(category + "Center", "", properties);
									break;
								case 4:
									LoadPoint(category + "Focus", "", properties);
									break;
								case 5:
									LoadRectangle(category + "Rectangle", "", properties);
									break;
								case 6:
									LoadMatrix(category + "Transform", "", properties);
									break;
							}
							break;
						case XmlNodeType.EndElement:
							if (symbol == 1)
								return;
							break;
					}
				}
			}
		}
		/// <summary>
		/// Registers each child mapped to symbol 2 through LoadBrush, in document order. A '#'
		/// reference or Reference attribute resolves only to brushes already registered at the
		/// moment it is read.
		/// </summary>
		private void LoadBrushes()
		{
			if (_reader.IsEmptyElement)
				return;

			while (Next())
			{
				if (_brushesSymbols.ContainsKey(_reader.Name))
				{
					short symbol = _brushesSymbols[_reader.Name];
					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
							if (symbol == 2)
								LoadBrush();
							break;
						case XmlNodeType.EndElement:
							if (symbol == 1)
								return;
							break;
					}
				}
			}
		}
	}
}
