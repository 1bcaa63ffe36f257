/*
 * Reads report-definition XML elements for page numbering, page sizes, passwords, permissions,
 * pens, paths, pies, points, polygons, polylines, preferences, rectangles and quick images, lists
 * and tables, and applies their values to the objects passed in. Most loaders share a three-layer
 * pattern that fills a PropertyCollection under dotted keys such as "Pen.Color". First comes a
 * compact attribute split by Converter.Split, then dotted attributes such as "Pen.Width", then a
 * child element read with an empty path. A matching Get* call then builds the final object from
 * those keys. Child elements are walked with Next() over _reader, and a per-element symbol table
 * decides which loader handles each node.
 */
using Infragistics.Documents.Reports.Report.IO.XML;
using System;
using System.Collections.Generic;
using System.Xml;

using System.Xml.XPath;
using Infragistics.Documents.Reports.Report.Preferences;
using Infragistics.Documents.Reports.Report.Preferences.PDF;
using Infragistics.Documents.Reports.Report.Preferences.Printing;
using Infragistics.Documents.Reports.Report.Preferences.XPS;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Report.Segment;
using Infragistics.Documents.Reports.Report.Shapes;
using Converter = Infragistics.Documents.Reports.Utils.Converter;
using Exception = System.Exception;
using Serializable = System.SerializableAttribute;
using QuickList = Infragistics.Documents.Reports.Report.QuickList;
using Graphics = Infragistics.Documents.Reports.Graphics;
using ISection = Infragistics.Documents.Reports.Report.Section.ISection;
using Queue = System.Collections.Generic.Queue<object>;
using HashSet = System.Collections.Generic.HashSet<object>;

namespace Infragistics.Documents.Reports.Report.IO.XML
{
    internal partial class Reader
    {
		private PageNumbering LoadPageNumbering()
		{
			// Starts from a fresh PageNumbering so that every GetAttribute fallback below is the
			// object's own default value.
			var pageNumbering = new PageNumbering();
			pageNumbering.Style = LoadStyle(pageNumbering.Style);
			pageNumbering.Template = GetAttribute("Template", pageNumbering.Template);
			// Enum.Parse is case-sensitive here, and a name that is not defined in
			// PageNumberFormat throws ArgumentException. A missing attribute falls back to
			// "Decimal".
			pageNumbering.Format = (PageNumberFormat)Enum.Parse(typeof(PageNumberFormat), GetAttribute("Format", "Decimal"));
            pageNumbering.First = GetAttribute("First", pageNumbering.First);
            pageNumbering.Continue = GetAttribute("Continue", pageNumbering.Continue);
			pageNumbering.SkipFirst = GetAttribute("SkipFirst", pageNumbering.SkipFirst);
            pageNumbering.OffsetX = GetAttribute("OffsetX", pageNumbering.OffsetX);
            pageNumbering.OffsetY = GetAttribute("OffsetY", pageNumbering.OffsetY);
            // Alignment is gathered in three passes into one collection: the compact "Alignment"
            // attribute, then dotted "Alignment.*" attributes, then an Alignment child element.
            // The result is read once, after the child loop.
            var properties = new PropertyCollection();
            LoadAlignment("Alignment", properties, Converter.Split(GetAttribute("Alignment", null)));
            LoadAlignment("Alignment", "Alignment", properties);

			if (!_reader.IsEmptyElement)
			{
				var repeat = true;
				while (repeat)
				{
					// If the input ends before the closing tag, the numbering is returned as it
					// stands, without the alignment step below.
					if (!Next()) return pageNumbering;
					// Only names in _pageNumberingSymbols are acted on; other nodes are skipped.
					// Symbol 2 is a child element read with an empty path, and the EndElement
					// mapped to 1 ends the loop.
					if (_pageNumberingSymbols.ContainsKey(_reader.Name))
					{
						var symbol = _pageNumberingSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch (symbol)
								{
									case 2:
									    LoadAlignment("Alignment", "", properties);
										break;
								}
								break;
							case XmlNodeType.EndElement:
								switch (symbol)
								{
									case 1:
										repeat = false;
										break;
								}
								break;
						}
					}
				}
			}

			// Alignment is only assigned when GetPageNumberAlignment builds one, so the default
			// alignment survives when nothing was specified.
			var alignment = GetPageNumberAlignment("Alignment", properties);
			if (alignment != null)
			{
				pageNumbering.Alignment = alignment;
			}
            
			return pageNumbering;
		}
        
		/// <summary>
		/// Handles the compact form of a page size by value count. One value is looked up as a
		/// named size through PageSizes.GetPageSize. Two values are width and height converted with
		/// Converter.ToPoints. Any other count, and a name the lookup does not know, leaves the
		/// properties untouched.
		/// </summary>
		private static void LoadPageSize(string category, PropertyCollection properties, string[] values)
		{
			if (values == null || values.Length == 0) return;
			// The category becomes a key prefix, so category "PageSize" writes "PageSize.Width"
			// and "PageSize.Height".
			category += ".";
			switch (values.Length)
			{
				case 1:
					var pageSize = PageSizes.GetPageSize(values[0]);
					if (pageSize == null) break;
					properties.SetValue(category + "Width", pageSize.Width);
					properties.SetValue(category + "Height", pageSize.Height);
					break;
				case 2:
					properties.SetValue(category + "Width", Converter.ToPoints(values[0]));
					properties.SetValue(category + "Height", Converter.ToPoints(values[1]));
					break;
			}
		}

		/// <summary>
		/// Writes a key only when its attribute is present. The Letter dimensions serve only as
		/// GetAttribute's fallback and are never stored on their own, so an absent attribute keeps
		/// any value set from the compact form.
		/// </summary>
		private void LoadPageSize(string category, string path, PropertyCollection properties)
		{
			category += ".";
			// An empty path reads plain "Width" and "Height", which is how a child element's own
			// attributes are read. A non-empty path such as "PageSize" reads "PageSize.Width".
			if (path.Length > 0) path += ".";
			if (ContainsAttribute(path + "Width")) properties.SetValue(category + "Width", GetAttribute(path + "Width", PageSizes.Letter.Width));
			if (ContainsAttribute(path + "Height")) properties.SetValue(category + "Height", GetAttribute(path + "Height", PageSizes.Letter.Height));
		}

		/// <summary>
		/// Missing attributes keep the password's current Owner and User.
		/// </summary>
		private void LoadPassword(IPassword password)
		{
			password.Owner = GetAttribute("Owner", password.Owner);
			password.User = GetAttribute("User", password.User);
		}

		/// <summary>
		/// Pen and brush are collected in the shared three layers. The geometry, by contrast, is
		/// issued straight to the path as each child element is met.
		/// </summary>
		private void LoadPath(IPath path)
		{
			var properties = new PropertyCollection();
			LoadPen("Pen", properties, Converter.Split(GetAttribute("Pen", null)));
			LoadPen("Pen", "Pen", properties);
			LoadBrush("Brush", properties, Converter.Split(GetAttribute("Brush", null)));
			LoadBrush("Brush", "Brush", properties);

			if (!_reader.IsEmptyElement)
			{
				var repeat = true;
				while (repeat)
				{
					if (!Next()) return;
					if (_pathSymbols.ContainsKey(_reader.Name))
					{
						var symbol = _pathSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							// Path commands (symbols 4 to 7) are applied in document order, so the
							// order of child elements is the drawing order. Any coordinate that is
							// missing reads as 0.
							case XmlNodeType.Element:
								switch (symbol)
								{
									case 2:
										LoadPen("Pen", "", properties);
										break;
									case 3:
										LoadBrush("Brush", "", properties);
										break;
									case 4:
										var moveToX = GetAttribute("X", 0F);
										var moveToY = GetAttribute("Y", 0F);
										path.MoveTo(moveToX, moveToY);
										break;
									case 5:
										var lineToX = GetAttribute("X", 0F);
										var lineToY = GetAttribute("Y", 0F);
										path.LineTo(lineToX, lineToY);
										break;
									case 6:
										var curveToX1 = GetAttribute("X1", 0F);
										var curveToY1 = GetAttribute("Y1", 0F);
										var curveToX2 = GetAttribute("X2", 0F);
										var curveToY2 = GetAttribute("Y2", 0F);
										var curveToX3 = GetAttribute("X3", 0F);
										var curveToY3 = GetAttribute("Y3", 0F);
										path.CurveTo(curveToX1, curveToY1, curveToX2, curveToY2, curveToX3, curveToY3);
										break;
									case 7:
										path.ClosePath();
										break;
								}
								break;
							case XmlNodeType.EndElement:
								switch (symbol)
								{
									case 1:
										repeat = false;
										break;
								}
								break;
						}
					}
				}
			}

			// Pen and brush are assigned only after all children are read, so a Pen or Brush child
			// can appear before or after the geometry. If the input ends early, the method returns
			// before reaching this point.
			path.Pen = GetPen("Pen", properties);
			path.Brush = GetBrush("Brush", properties);
		}

		/// <summary>
		/// Dispatches each pattern child to its loader and returns on the EndElement mapped to 1.
		/// Nested content is consumed by those loaders, not here.
		/// </summary>
		private void LoadPatterns()
		{
			if (_reader.IsEmptyElement) return;
			while (true)
			{
				if (!Next()) return;
				if (_patternsSymbols.ContainsKey(_reader.Name))
				{
					var symbol = _patternsSymbols[_reader.Name];
					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
							switch (symbol)
							{
								case 2:
									LoadTextPattern();
									break;
								case 3:
									LoadTablePattern();
									break;
								case 4:
									LoadGridPattern();
									break;
								case 5:
									LoadFlowPattern();
									break;
								case 6:
									LoadListPattern();
									break;
								case 7:
									LoadTreePattern();
									break;
							}
							break;
						case XmlNodeType.EndElement:
							switch (symbol)
							{
								case 1:
									return;
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Defines a named pen that others refer to as "#id". The Id must be present, non-empty and
		/// not already used, or ArgumentException is thrown. The pen is read from this element's
		/// own attributes.
		/// </summary>
		private void LoadPen()
		{
			var id = GetAttribute("Id", null);
			if (string.IsNullOrEmpty(id) || _linkedPens.ContainsKey(id)) throw new ArgumentException("Id");
			var properties = new PropertyCollection();
			LoadPen("Pen", "", properties);
			var pen = GetPen("Pen", properties);
			// Registration happens only when GetPen produces a pen. A reference resolves only if
			// its definition was read earlier in the document, because lookups check _linkedPens
			// at the moment they are read.
			if (pen != null) _linkedPens.Add(id, pen);
		}

		/// <summary>
		/// Reads a positional compact pen in the order color, width, style, cap, join, miter limit,
		/// sealed. For example, three values set Color, Width and Style, then the count==3 check
		/// returns.
		/// </summary>
		private void LoadPen(string category, PropertyCollection properties, string[] values)
		{
			if (values == null) return;
			var count = values.Length;
			if (count == 0) return;
			category += ".";
			var value = values[0];
			// A leading '#' naming a registered pen stores just the Id and stops. If the name is
			// not registered, the whole value, '#' included, goes on to Graphics.Color.Parse.
			if (value[0] == '#')
			{
				var id = value.Substring(1);
				if (_linkedPens.ContainsKey(id))
				{
					properties.SetValue(category + "Id", id);
					return;
				}
			}
			properties.SetValue(category + "Color", Graphics.Color.Parse(value));
			if (count == 1) return;
			properties.SetValue(category + "Width", Converter.ToPoints(values[1]));
			if (count == 2) return;
			properties.SetValue(category + "Style", values[2]);
			// Parsing stops if the fourth value is not a LineCap name, so join, miter limit and
			// sealed are ignored too. For example, four values whose fourth is unknown keep only
			// Color, Width and Style.
			if (count == 3 || !Enum.IsDefined(typeof(Graphics.LineCap), values[3])) return;
			properties.SetValue(category + "Cap", values[3]);
			if (count == 4) return;
			properties.SetValue(category + "Join", values[4]);
			if (count == 5) return;
			// Convert.ToSingle with Converter.NumberFormatInfo throws FormatException on text it
			// cannot parse.
			properties.SetValue(category + "MiterLimit", Convert.ToSingle(values[5], Converter.NumberFormatInfo));
			if (count == 6) return;
			properties.SetValue(category + "Sealed", values[6]);
		}

		/// <summary>
		/// Dotted attributes and child elements do nothing once an Id is stored. A pen reference
		/// therefore overrides any individual pen settings, whichever layer set it.
		/// </summary>
		private void LoadPen(string category, string path, PropertyCollection properties)
		{
			category += ".";
			if (properties.ContainsKey(category + "Id")) return;
			if (path.Length > 0) path += ".";
			var id = GetAttribute(path + "Reference", null);
			if (id != null)
			{
				// Substring(1) drops the first character whatever it is. When the remaining id is
				// not registered, nothing is stored, and the individual attributes in the else
				// branch are not read either.
				id = id.Substring(1);
				if (_linkedPens.ContainsKey(id))
				{
					properties.SetValue(category + "Id", id);
					return;
				}
			}
			else
			{
				// Each key is written only when its attribute exists, so values from the compact
				// form survive unless overridden. The literal defaults are only GetAttribute
				// fallbacks.
				if (ContainsAttribute(path + "Color")) properties.SetValue(category + "Color", GetAttribute(path + "Color", Graphics.Colors.Black));
				if (ContainsAttribute(path + "Width")) properties.SetValue(category + "Width", GetAttribute(path + "Width", 1F));
				if (ContainsAttribute(path + "Style")) properties.SetValue(category + "Style", GetAttribute(path + "Style", "Solid"));
				if (ContainsAttribute(path + "Cap")) properties.SetValue(category + "Cap", GetAttribute(path + "Cap", "Flat"));
				if (ContainsAttribute(path + "Join")) properties.SetValue(category + "Join", GetAttribute(path + "Join", "Miter"));
				if (ContainsAttribute(path + "MiterLimit")) properties.SetValue(category + "MiterLimit", GetAttribute(path + "MiterLimit", 10F));
				if (ContainsAttribute(path + "Sealed")) properties.SetValue(category + "Sealed", GetAttribute(path + "Sealed", false));
			}
		}
        
		/// <summary>
		/// Reads a container of named pen definitions. Each child with symbol 2 registers one pen
		/// in _linkedPens.
		/// </summary>
		private void LoadPens()
		{
			if (_reader.IsEmptyElement) return;
			while (true)
			{
				if (!Next()) return;
				if (_pensSymbols.ContainsKey(_reader.Name))
				{
					var symbol = _pensSymbols[_reader.Name];
					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
							switch (symbol)
							{
								case 2:
									LoadPen();
									break;
							}
							break;
						case XmlNodeType.EndElement:
							switch (symbol)
							{
								case 1:
									return;
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Absent attributes keep the permission's current value.
		/// </summary>
		private void LoadPermissions(IPermissions permissions)
		{
			permissions.Add = GetAttribute("Add", permissions.Add);
			permissions.Copy = GetAttribute("Copy", permissions.Copy);
			permissions.Modify = GetAttribute("Modify", permissions.Modify);
			permissions.Print = GetAttribute("Print", permissions.Print);
		}        
		private void LoadPie(IPie pie)
		{
			// Unlike the pen and brush, geometry does not keep the pie's previous values: each
			// missing attribute sets 0.
			pie.X = GetAttribute("X", 0F);
			pie.Y = GetAttribute("Y", 0F);
			pie.Width = GetAttribute("Width", 0F);
			pie.Height = GetAttribute("Height", 0F);
			pie.StartAngle = GetAttribute("StartAngle", 0F);
			pie.EndAngle = GetAttribute("EndAngle", 0F);
			pie.Angle = GetAttribute("Angle", 0F);
			var properties = new PropertyCollection();
			LoadPen("Pen", properties, Converter.Split(GetAttribute("Pen", null)));
			LoadPen("Pen", "Pen", properties);
			LoadBrush("Brush", properties, Converter.Split(GetAttribute("Brush", null)));
			LoadBrush("Brush", "Brush", properties);

			if (!_reader.IsEmptyElement)
			{
				var repeat = true;
				while (repeat)
				{
					// Ending the input here returns before Pen and Brush are assigned.
					if (!Next()) return;
					if (_pieSymbols.ContainsKey(_reader.Name))
					{
						var symbol = _pieSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch (symbol)
								{
									case 2:
										LoadPen("Pen", "", properties);
										break;
									case 3:
										LoadBrush("Brush", "", properties);
										break;
								}
								break;
							case XmlNodeType.EndElement:
								switch (symbol)
								{
									case 1:
										repeat = false;
										break;
								}
								break;
						}
					}
				}
			}
			pie.Pen = GetPen("Pen", properties);
			pie.Brush = GetBrush("Brush", properties);
		}
        
		/// <summary>
		/// Needs at least two values, which become X and Y in points; any extra values are ignored.
		/// </summary>
		private static void LoadPoint(string category, PropertyCollection properties, string[] values)
		{
			if (values == null || values.Length < 2) return;
			category += ".";
			properties.SetValue(category + "X", Converter.ToPoints(values[0]));
			properties.SetValue(category + "Y", Converter.ToPoints(values[1]));
		}

		/// <summary>
		/// Always writes both keys. When the attribute is absent, the value already in the
		/// collection is kept, else 0. For example, compact "10,20" followed by a dotted attribute
		/// of only X=5 gives X=5 and Y=20.
		/// </summary>
		private void LoadPoint(string category, string path, PropertyCollection properties)
		{
			category += ".";
			if (path.Length > 0) path += ".";
			properties.SetValue(category + "X", GetAttribute(path + "X", properties.GetValue(category + "X", 0F)));
			properties.SetValue(category + "Y", GetAttribute(path + "Y", properties.GetValue(category + "Y", 0F)));
		}
        
		private void LoadPolygon(IPolygon polygon)
		{
			// Points are replaced only when PointCollection.Parse returns a collection, so an
			// absent attribute keeps the polygon's existing points.
			var points = Graphics.PointCollection.Parse(GetAttribute("Points", null));
			if (points != null) polygon.Points = points.ToArray();
			var properties = new PropertyCollection();
			LoadPen("Pen", properties, Converter.Split(GetAttribute("Pen", null)));
			LoadPen("Pen", "Pen", properties);
			LoadBrush("Brush", properties, Converter.Split(GetAttribute("Brush", null)));
			LoadBrush("Brush", "Brush", properties);

			if (!_reader.IsEmptyElement)
			{
				var repeat = true;
				while (repeat)
				{
					if (!Next()) return;
					if (_polygonSymbols.ContainsKey(_reader.Name))
					{
						var symbol = _polygonSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch (symbol)
								{
									case 2:
										LoadPen("Pen", "", properties);
										break;
									case 3:
										LoadBrush("Brush", "", properties);
										break;
								}
								break;
							case XmlNodeType.EndElement:
								switch (symbol)
								{
									case 1:
										repeat = false;
										break;
								}
								break;
						}
					}
				}
			}
			polygon.Pen = GetPen("Pen", properties);
			polygon.Brush = GetBrush("Brush", properties);
		}
        
		/// <summary>
		/// Only a pen is read. The compact Pen attribute and a Pen child element are used, but
		/// dotted "Pen.*" attributes are not read here, unlike the polygon.
		/// </summary>
		private void LoadPolyline(IPolyline polyline)
		{
			var points = Graphics.PointCollection.Parse(GetAttribute("Points", null));
			if (points != null) polyline.Points = points.ToArray();
			var properties = new PropertyCollection();
			LoadPen("Pen", properties, Converter.Split(GetAttribute("Pen", null)));

			if (!_reader.IsEmptyElement)
			{
				var repeat = true;
				while (repeat)
				{
					if (!Next()) return;
					if (_polylineSymbols.ContainsKey(_reader.Name))
					{
						var symbol = _polylineSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch (symbol)
								{
									case 2:
										LoadPen("Pen", "", properties);
										break;
								}
								break;
							case XmlNodeType.EndElement:
								switch (symbol)
								{
									case 1:
										repeat = false;
										break;
								}
								break;
						}
					}
				}
			}
			// GetPen runs on whatever keys were collected. If the input ends early, the method
			// returns before this point.
			polyline.Pen = GetPen("Pen", properties);
		}

		/// <summary>
		/// Sends the PDF, XPS and Printing children to the overload matching each sub-object's
		/// type, and returns on the EndElement mapped to 1.
		/// </summary>
		private void LoadPreferences(IPreferences preferences)
		{
			if (_reader.IsEmptyElement) return;
			while (true)
			{
				if (!Next()) return;
				if (_preferencesSymbols.ContainsKey(_reader.Name))
				{
					var symbol = _preferencesSymbols[_reader.Name];
					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
							switch (symbol)
							{
								case 2:
									LoadPreferences(preferences.PDF);
									break;
								case 3:
									LoadPreferences(preferences.XPS);
									break;
								case 4:
									LoadPreferences(preferences.Printing);
									break;
							}
							break;
						case XmlNodeType.EndElement:
							switch (symbol)
							{
								case 1:
									return;
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// PDF preferences contain Info, Viewer and Encryptor children, each loaded into the
		/// matching existing object.
		/// </summary>
		private void LoadPreferences(IPdfPreferences preferences)
		{
			if (_reader.IsEmptyElement) return;
			while (true)
			{
				if (!Next()) return;
				if (_pdfSymbols.ContainsKey(_reader.Name))
				{
					var symbol = _pdfSymbols[_reader.Name];
					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
							switch (symbol)
							{
								case 2:
									LoadInfo(preferences.Info);
									break;
								case 3:
									LoadViewer(preferences.Viewer);
									break;
								case 4:
									LoadEncryptor(preferences.Encryptor);
									break;
							}
							break;
						case XmlNodeType.EndElement:
							switch (symbol)
							{
								case 1:
									return;
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// XPS preferences read only an Info child; other names in _xpsSymbols other than the end
		/// marker are ignored.
		/// </summary>
		private void LoadPreferences(IXpsPreferences preferences)
		{
			if (_reader.IsEmptyElement) return;
			while (true)
			{
				if (!Next()) return;
				if (_xpsSymbols.ContainsKey(_reader.Name))
				{
					var symbol = _xpsSymbols[_reader.Name];
					switch (_reader.NodeType)
					{
						case XmlNodeType.Element:
							switch (symbol)
							{
								case 2:
									LoadInfo(preferences.Info);
									break;
							}
							break;
						case XmlNodeType.EndElement:
							switch (symbol)
							{
								case 1:
									return;
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Print preferences are attribute-only. Enum.Parse throws on a name that is not defined,
		/// and a missing attribute falls back to "Default".
		/// </summary>
		private void LoadPreferences(IPrintPreferences preferences)
		{
			preferences.PaperSize = (PaperSize)Enum.Parse(typeof(PaperSize), GetAttribute("PaperSize", "Default"));
			preferences.PaperOrientation = (PaperOrientation)Enum.Parse(typeof(PaperOrientation), GetAttribute("PaperOrientation", "Default"));
			preferences.FitToMargins = GetAttribute("FitToMargins", preferences.FitToMargins);
		}
        
		/// <summary>
		/// Fewer than four values leaves the rectangle keys unset; the values in order are X, Y,
		/// Width and Height in points.
		/// </summary>
		private static void LoadRectangle(string category, PropertyCollection properties, string[] values)
		{
			if (values == null || values.Length < 4) return;
			category += ".";
			properties.SetValue(category + "X", Converter.ToPoints(values[0]));
			properties.SetValue(category + "Y", Converter.ToPoints(values[1]));
			properties.SetValue(category + "Width", Converter.ToPoints(values[2]));
			properties.SetValue(category + "Height", Converter.ToPoints(values[3]));
		}

		/// <summary>
		/// Like LoadPoint, it keeps compact-form values whenever a dotted attribute is missing,
		/// with 0 as the last fallback.
		/// </summary>
		private void LoadRectangle(string category, string path, PropertyCollection properties)
		{
			category += ".";
			if (path.Length > 0) path += ".";
			properties.SetValue(category + "X", GetAttribute(path + "X", properties.GetValue(category + "X", 0F)));
			properties.SetValue(category + "Y", GetAttribute(path + "Y", properties.GetValue(category + "Y", 0F)));
			properties.SetValue(category + "Width", GetAttribute(path + "Width", properties.GetValue(category + "Width", 0F)));
			properties.SetValue(category + "Height", GetAttribute(path + "Height", properties.GetValue(category + "Height", 0F)));
		}
        
		private void LoadQuickImage(IQuickImage image)
		{
			// The transparent color is passed on as raw text and set only when the attribute
			// exists.
			var color = GetAttribute("TransparentColor", null);
			if (color != null) image.SetTransparentColor(color);
			image.Alpha = GetAttribute("Alpha", image.Alpha);
			image.Stretch = GetAttribute("Stretch", image.Stretch);
			var properties = new PropertyCollection();
			LoadMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));
            LoadMargins("Margins", "Margins", properties);
			if (!_reader.IsEmptyElement)
			{
				var repeat = true;
				while (repeat)
				{
					if (!Next()) return;
					if (_quickImageSymbols.ContainsKey(_reader.Name))
					{
						var symbol = _quickImageSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch (symbol)
								{
									case 2:
									    LoadMargins("Margins", "", properties);
										break;
								}
								break;
							case XmlNodeType.EndElement:
								switch (symbol)
								{
									case 1:
										repeat = false;
										break;
								}
								break;
						}
					}
				}
			}
			// Margins replace the image's margins only when GetMargins builds them from the
			// collected keys.
			var margins = GetMargins("Margins", properties);
			if (margins != null) image.Margins = margins;
		}

		private void LoadQuickList(QuickList.IQuickList list)
		{
			var properties = new PropertyCollection();
			// Scalar settings are applied at once with the list's current values as fallbacks.
			// Font, brush and margins wait until every child has been read.
			list.Numbered = GetAttribute("Numbered", list.Numbered);
			list.Interval = GetAttribute("Interval", list.Interval);
			list.KeepSolid = GetAttribute("KeepSolid", list.KeepSolid);
			LoadFont("Font", properties, Converter.Split(GetAttribute("Font", null)));
			LoadFont("Font", "Font", properties);
			LoadBrush("Brush", properties, Converter.Split(GetAttribute("Brush", null)));
			LoadBrush("Brush", "Brush", properties);
			LoadMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));
            LoadMargins("Margins", "Margins", properties);
            if (!_reader.IsEmptyElement)
			{
				var repeat = true;
				while (repeat)
				{
					if (!Next()) return;
					if (_quickListSymbols.ContainsKey(_reader.Name))
					{
						var symbol = _quickListSymbols[_reader.Name];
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
									    LoadMargins("Margins", "", properties);
										break;
									case 5:
										// Each item child creates a list item from its Content
										// attribute, then reads that item's own attributes. Items
										// are added in document order.
										LoadQuickListItem(list.AddItem(GetAttribute("Content", null)));
										break;
								}
								break;
							case XmlNodeType.EndElement:
								switch (symbol)
								{
									case 1:
										repeat = false;
										break;
								}
								break;
						}
					}
				}
			}
			var font = GetFont("Font", properties);
			var brush = GetBrush("Brush", properties);
			var margins = GetMargins("Margins", properties);
			// Each styled property is assigned only when it was actually built, so unspecified
			// ones keep the list's defaults.
			if (font != null) list.Font = font;
			if (brush != null) list.Brush = brush;
			if (margins != null) list.Margins = margins;
		}
        
		/// <summary>
		/// Missing attributes keep the item's current KeepSolid and KeepWithNext values.
		/// </summary>
		private void LoadQuickListItem(QuickList.IQuickListItem item)
		{
			item.KeepSolid = GetAttribute("KeepSolid", item.KeepSolid);
			item.KeepWithNext = GetAttribute("KeepWithNext", item.KeepWithNext);
		}

		private void LoadQuickTable(IQuickTable table)
		{
			// Borders, margins, paddings and background are gathered through the same layers, and
			// header, footer, divider, columns and rows are read from child elements.
			table.KeepSolid = GetAttribute("KeepSolid", table.KeepSolid);
			table.Stretch = GetAttribute("Stretch", table.Stretch);
			var properties = new PropertyCollection();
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
				var repeat = true;
				while (repeat)
				{
					if (!Next()) return;
					if (_quickTableSymbols.ContainsKey(_reader.Name))
					{
						var symbol = _quickTableSymbols[_reader.Name];
						switch (_reader.NodeType)
						{
							case XmlNodeType.Element:
								switch (symbol)
								{
									case 2:
										LoadQuickTableHeader(table.Header);
										break;
									case 3:
										LoadQuickTableFooter(table.Footer);
										break;
									case 4:
										LoadQuickTableDivider(table.Divider);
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
									case 9:
										// Each column child appends a column in document order,
										// with a missing Width giving 0.
										table.AddColumn(GetAttribute("Width", 0F));
										break;
									case 10:
										// Each row child appends a new row and reads it at once,
										// so rows keep document order.
										LoadQuickTableRow(table.AddRow());
										break;
								}
								break;
							case XmlNodeType.EndElement:
								switch (symbol)
								{
									case 1:
										repeat = false;
										break;
								}
								break;
						}
					}
				}
			}
			var borders = GetBorders("Borders", properties);
			var margins = GetMargins("Margins", properties);
			var paddings = GetPaddings("Paddings", properties);
			var background = GetBackground("Background", properties);
			// Box properties are assigned only when built, so an unspecified one keeps the table's
			// default.
			if (borders != null) table.Borders = borders;
			if (margins != null) table.Margins = margins;
			if (paddings != null) table.Paddings = paddings;
			if (background != null) table.Background = background;
		}        
    }
}
