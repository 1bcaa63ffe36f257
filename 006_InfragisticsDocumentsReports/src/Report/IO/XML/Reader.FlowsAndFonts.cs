/*
 * Builds report objects from an XML report description, one element at a time, through the shared
 * _reader and its Next() method. Most loaders follow the same three steps. First they read a
 * compact attribute split by Converter.Split and a path-prefixed form of the same settings into a
 * PropertyCollection keyed like "Borders.Left". Then they walk child elements, mapping each name
 * to a short through a per-element symbol table, until the end element whose symbol is 1. Last,
 * Get* helpers turn the collected properties into objects. Flow patterns and linked fonts are
 * stored in _flowPatterns and _linkedFonts, so they can be found only after the elements defining
 * them have been read.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.PDF;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Preferences.PDF;
using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Report.Shapes;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.XPS;
using Infragistics.Documents.Reports.Utils;


namespace Infragistics.Documents.Reports.Report.IO.XML{
	using Font = Infragistics.Documents.Reports.Graphics.Font;
	using Image = Infragistics.Documents.Reports.Graphics.Image;
	using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
	internal partial class Reader {

		#region " Implementation "

		/// <summary>
		/// Reads one corner from an already split attribute value. The pen settings come from the
		/// whole list, and a fourth entry becomes the corner radius only when it is not the name of
		/// a LineCap member. Enum.IsDefined compares member names case-sensitively, so a fourth
		/// entry such as "5" is taken as a radius converted by Converter.ToPoints. An entry that
		/// names a LineCap member is left to LoadPen.
		/// </summary>
		private void LoadCorner(string category, PropertyCollection properties, string[] values) {
			if(values == null) { return; }
			int length = values.Length;
			if(length == 0) { return; }

			LoadPen(category, properties, values);

			if(length == 4 && !Enum.IsDefined(typeof(LineCap), values[3])) {
				category += ".";

				properties.SetValue(category + "Radius", Converter.ToPoints(values[3]));
			}
		}
		/// <summary>
		/// Reads one corner from path-prefixed attributes: the pen through LoadPen, then
		/// "path.Radius", or plain "Radius" when the path is empty. Example: category
		/// "Corners.TopLeft" with path "Corners.TopLeft" reads the attribute
		/// "Corners.TopLeft.Radius" into the key "Corners.TopLeft.Radius". The radius key is
		/// written only when the attribute exists, so an earlier value stays otherwise.
		/// </summary>
		private void LoadCorner(string category, string path, PropertyCollection properties) {
			LoadPen(category, path, properties);

			category += ".";
			if(path.Length > 0) {
				path += ".";
			}

			if(this.ContainsAttribute(path + "Radius")) {
				properties.SetValue(category + "Radius", this.GetAttribute(path + "Radius", 0f));
			}
		}

		/// <summary>
		/// Gives all four corners the same split value list, so a single compact attribute styles
		/// every corner alike.
		/// </summary>
		private void LoadCorners(string category, PropertyCollection properties, string[] values) {
			if(values == null || values.Length == 0) { return; }
			category += ".";

			LoadCorner(category + "TopLeft", properties, values);
			LoadCorner(category + "TopRight", properties, values);
			LoadCorner(category + "BottomLeft", properties, values);
			LoadCorner(category + "BottomRight", properties, values);
		}
		/// <summary>
		/// Reads corners in order from least to most specific, with later steps writing the same
		/// keys. First come attributes under the shared path, which every corner gets. Next is each
		/// corner's compact attribute, such as "TopLeft", then its own prefixed attributes, such as
		/// "TopLeft.Radius". Child elements are read last.
		/// </summary>
		private void LoadCorners(string category, string path, PropertyCollection properties) {
			category += ".";

			LoadCorner(category + "TopLeft", path, properties);
			LoadCorner(category + "TopRight", path, properties);
			LoadCorner(category + "BottomLeft", path, properties);
			LoadCorner(category + "BottomRight", path, properties);

			if(path.Length > 0) {
				path += ".";
			}

			// The split value of a missing attribute is passed to LoadCorner, whose null or empty
			// check makes this step a no-op.
			LoadCorner(category + "TopLeft", properties, Converter.Split(this.GetAttribute(path + "TopLeft", null)));
			LoadCorner(category + "TopLeft", path + "TopLeft", properties);
			LoadCorner(category + "TopRight", properties, Converter.Split(this.GetAttribute(path + "TopRight", null)));
			LoadCorner(category + "TopRight", path + "TopRight", properties);
			LoadCorner(category + "BottomLeft", properties, Converter.Split(this.GetAttribute(path + "BottomLeft", null)));
			LoadCorner(category + "BottomLeft", path + "BottomLeft", properties);
			LoadCorner(category + "BottomRight", properties, Converter.Split(this.GetAttribute(path + "BottomRight", null)));
			LoadCorner(category + "BottomRight", path + "BottomRight", properties);

			// Child corner elements are only read when the path is empty, meaning the reader sits
			// on the corners element itself rather than reading prefixed attributes of a parent.
			// Each child is read with an empty path, so its own attributes apply to that one
			// corner.
			if(!_reader.IsEmptyElement && path.Length == 0) {
				while(true) {
					if(!Next()) { return; }
					if(_cornersSymbols.ContainsKey(_reader.Name)) {
						short symbol = _cornersSymbols[_reader.Name];
						switch(_reader.NodeType) {
							case XmlNodeType.Element:
								switch(symbol) {
									case 2:
										this.LoadCorner(category + "TopLeft", path, properties); break;
									case 3:
										this.LoadCorner(category + "TopRight", path, properties); break;
									case 4:
										this.LoadCorner(category + "BottomLeft", path, properties); break;
									case 5:
										this.LoadCorner(category + "BottomRight", path, properties); break;
								}
								break;
							case XmlNodeType.EndElement:
								if(symbol == 1) { return; }
								break;
						}
					}
				}
			}
		}
		

		/// <summary>
		/// Fills a decoration from its attributes and then from each child element, adding one item
		/// per recognised child and handing it to that item's loader. The loop ends at the
		/// decoration's own end element (symbol 1), or when Next() reports no more nodes.
		/// </summary>
		private void LoadDecoration(IDecoration decoration) {
			decoration.Rear = this.GetAttribute("Rear", false);
			// Enum.Parse with ignoreCase false needs the exact member name, and an unknown name
			// throws. A missing attribute gives "All".
			decoration.MasterRange = (MasterRange)Enum.Parse(typeof(MasterRange), this.GetAttribute("MasterRange", "All"), false);

			// A self-closing element has no children, and reading on would consume the siblings
			// that follow it.
			if(_reader.IsEmptyElement) { return; }

			while(true) {
				if(!Next()) { return; }
				if(_decorationSymbols.ContainsKey(_reader.Name)) {
					short symbol = _decorationSymbols[_reader.Name];
					switch(_reader.NodeType) {
						case XmlNodeType.Element:
							switch(symbol) {
								case 2:
									LoadRange(decoration.AddRange()); break;
								case 3:
									// Positioned items take Left, Top and Angle from the child
									// element's attributes, each with a default of 0.
									LoadText(decoration.AddText(this.GetAttribute("Left", 0f), this.GetAttribute("Top", 0f), this.GetAttribute("Angle", 0f))); break;
								case 4: {
									string Source = this.GetAttribute("Source", null);
									// The image is built from Source with an optional converter
									// and compressor, each described by its own split attribute,
									// before it is added and its remaining settings are loaded.
									ImageConverter converter = LoadImageConverter(Converter.Split(this.GetAttribute("Converter", null)));
									ImageCompressor compressor = LoadImageCompressor(Converter.Split(this.GetAttribute("Compressor", null)) );

									Image image = this.GetImage(Source, converter, compressor);

									LoadImage(decoration.AddImage(image, this.GetAttribute("Left", 0f), this.GetAttribute("Top", 0f), this.GetAttribute("Angle", 0f)));
									break; }
								case 5:
									LoadMetafile(decoration.AddMetafile(this.GetMetafile(this.GetAttribute("Source", null)), this.GetAttribute("Left", 0f), this.GetAttribute("Top", 0f), this.GetAttribute("Angle", 0f))); break;
								case 6:
									LoadRule(decoration.AddRule(this.GetAttribute("Left", 0f), this.GetAttribute("Top", 0f), this.GetAttribute("Angle", 0f))); break;
								case 7:
									LoadGroup(decoration.AddGroup(this.GetAttribute("Left", 0f), this.GetAttribute("Top", 0f), this.GetAttribute("Angle", 0f))); break;
								case 8:
									LoadBand(decoration.AddBand(this.GetAttribute("Left", 0f), this.GetAttribute("Top", 0f), this.GetAttribute("Angle", 0f))); break;
								case 9:
									LoadTable(decoration.AddTable(this.GetAttribute("Left", 0f), this.GetAttribute("Top", 0f), this.GetAttribute("Angle", 0f))); break;
								case 10:
									LoadGrid(decoration.AddGrid(this.GetAttribute("Left", 0f), this.GetAttribute("Top", 0f), this.GetAttribute("Angle", 0f))); break;
								case 11:
									LoadFlow(decoration.AddFlow(this.GetAttribute("Left", 0f), this.GetAttribute("Top", 0f), this.GetAttribute("Angle", 0f))); break;
								case 12:
									LoadList(decoration.AddList(this.GetAttribute("Left", 0f), this.GetAttribute("Top", 0f), this.GetAttribute("Angle", 0f))); break;
								case 13:
									LoadTree(decoration.AddTree(this.GetAttribute("Left", 0f), this.GetAttribute("Top", 0f), this.GetAttribute("Angle", 0f))); break;
								case 14:
									LoadSite(decoration.AddSite(this.GetAttribute("Left", 0f), this.GetAttribute("Top", 0f), this.GetAttribute("Angle", 0f))); break;
								case 15:
									// Shapes are added through decoration.Shapes without position
									// arguments, so any geometry comes from the shape's own
									// loader.
									LoadLabel(decoration.Shapes.AddLabel()); break;
								case 16:
									LoadLine(decoration.Shapes.AddLine()); break;
								case 17:
									LoadPolyline(decoration.Shapes.AddPolyline()); break;
								case 18:
									LoadPolygon(decoration.Shapes.AddPolygon()); break;
								case 19:
									LoadRectangle(decoration.Shapes.AddRectangle()); break;
								case 20:
									LoadEllipse(decoration.Shapes.AddEllipse()); break;
								case 21:
									LoadArc(decoration.Shapes.AddArc()); break;
								case 22:
									LoadPie(decoration.Shapes.AddPie()); break;
								case 23:
									LoadPath(decoration.Shapes.AddPath()); break;
								case 24:
									LoadCanvas(decoration.AddCanvas(this.GetAttribute("Left", 0f), this.GetAttribute("Top", 0f), this.GetAttribute("Angle", 0f))); break;
							}
							break;
						case XmlNodeType.EndElement:
							if(symbol == 1) { return; }
							break;
					}
				}
			}
		}
		

		/// <summary>
		/// Reads ellipse geometry from attributes, with 0 for each one that is missing, and then
		/// collects the pen and brush settings. Pen and Brush are assigned from the collected
		/// properties without a null check, unlike the flow loaders, which keep existing values. If
		/// Next() runs out of nodes inside the element, the method returns before either one is
		/// assigned.
		/// </summary>
		private void LoadEllipse(IEllipse ellipse) {
			ellipse.X = this.GetAttribute("X", 0f);
			ellipse.Y = this.GetAttribute("Y", 0f);
			ellipse.Width = this.GetAttribute("Width", 0f);
			ellipse.Height = this.GetAttribute("Height", 0f);
			ellipse.Angle = this.GetAttribute("Angle", 0f);

			PropertyCollection properties = new PropertyCollection();
			LoadPen("Pen", properties, Converter.Split(this.GetAttribute("Pen", null)));
			// The same pen settings are read again from path-prefixed attributes after the compact
			// "Pen" value, and likewise for the brush. A later child <Pen> or <Brush> element is
			// read with an empty path, from that child's own attributes.
			LoadPen("Pen", "Pen", properties);
			LoadBrush("Brush", properties, Converter.Split(this.GetAttribute("Brush", null)));
			LoadBrush("Brush", "Brush", properties);

			if(!_reader.IsEmptyElement) {
				bool stop = true;
				while(stop) {
					if(!Next()) { return; }
					if(_ellipseSymbols.ContainsKey(_reader.Name)) {
						short symbol = _ellipseSymbols[_reader.Name];
						switch(_reader.NodeType) {
							case XmlNodeType.Element:
								switch(symbol) {
									case 2:
										this.LoadPen("Pen", "", properties); break;
									case 3:
										this.LoadBrush("Brush", "", properties); break;
								}
								break;
							case XmlNodeType.EndElement:
								if(symbol == 1) { stop = false; }
								break;
						}
					}
				}
			}

			// Assignment waits until after the child loop so that settings from attributes and
			// from child elements are merged into one pen and one brush.
			ellipse.Pen = GetPen("Pen", properties);
			ellipse.Brush = GetBrush("Brush", properties);
		}
		

		private void LoadEncryptor(IEncryptor encryptor) {
			// Cipher is read only after this check, so a self-closing encryptor element leaves
			// Cipher unchanged even when it carries a Cipher attribute.
			if(_reader.IsEmptyElement) { return; }

			// A missing attribute gives "Default"; the parse is case-sensitive and throws on an
			// unknown name.
			encryptor.Cipher = (CipherType)Enum.Parse(typeof(CipherType), this.GetAttribute("Cipher", "Default"), false);
			while(true) {
				if(!Next()) { return; }
				if(_encryptorSymbols.ContainsKey(_reader.Name)) {
					short symbol = _encryptorSymbols[_reader.Name];
					switch(_reader.NodeType) {
						case XmlNodeType.Element:
							switch(symbol) {
								case 2:
									this.LoadPassword(encryptor.Password); break;
								case 3:
									this.LoadPermissions(encryptor.Permissions); break;
							}
							break;
						case XmlNodeType.EndElement:
							if(symbol == 1) { return; }
							break;
					}
				}
			}
		}
		

		/// <summary>
		/// Reads a flow: its pattern, size and layout settings, then its content items in document
		/// order, and finally alignment, borders, margins, paddings and background. Each of these
		/// five is assigned only when its Get* helper returns non-null, so values from the pattern
		/// or the flow's defaults stay otherwise. A nested &lt;Flow&gt; child shares symbol 1 and
		/// is read by a recursive call that consumes its own end element, so this loop stops only
		/// at its own end.
		/// </summary>
		private void LoadFlow(IFlow flow) {
			string id = this.GetAttribute("Pattern", null);
			// The pattern is applied first, so the attributes and children read below can change
			// what it set. An id that is not in _flowPatterns is silently ignored.
			if(id != null && _flowPatterns.ContainsKey(id)) { flow.ApplyPattern(_flowPatterns[id]); }

			// Width and Height pass the current values in as fallbacks, so a missing attribute
			// keeps what the pattern or constructor gave.
			flow.Width = LoadWidth(flow.Width);
			flow.Height = this.LoadHeight(flow.Height);
			flow.KeepSolid = this.GetAttribute("KeepSolid", flow.KeepSolid);

			PropertyCollection properties = new PropertyCollection();
			LoadAlignment("Alignment", properties, Converter.Split(this.GetAttribute("Alignment", null)));
			this.LoadAlignment("Alignment", "Alignment", properties);
			// When ContainsAttribute reports Borders with "Default", new Borders() is assigned
			// right away and the compact value is skipped. Prefixed "Borders" attributes and
			// <Borders> children can still produce borders that replace it after the loop.
			if(!this.ContainsAttribute("Borders", "Default")) {
				this.LoadBorders("Borders", properties, Converter.Split(this.GetAttribute("Borders", null)));
			} else { flow.Borders = new Borders(); }
			if(!this.ContainsAttribute("Margins", "Default")) {
				LoadMargins("Margins", properties, Converter.Split(this.GetAttribute("Margins", null)));
			}
			if(!this.ContainsAttribute("Paddings", "Default")) {
				LoadPaddings("Paddings", properties, Converter.Split(this.GetAttribute("Paddings", null)));
			}
			if(!this.ContainsAttribute("Background", "Default")) {
				this.LoadBackground("Background", properties, Converter.Split(this.GetAttribute("Background", null)));
			}
			// Prefixed attributes are read after the compact ones, so for each key the more
			// specific form is applied later.
			this.LoadBorders("Borders", "Borders", properties);
			this.LoadMargins("Margins", "Margins", properties);
			this.LoadPaddings("Paddings", "Paddings", properties);
			this.LoadBackground("Background", "Background", properties);

			if(!_reader.IsEmptyElement) {
				bool stop = true;
				while(stop) {
					if(!Next()) { return; }
					if(_flowSymbols.ContainsKey(_reader.Name)) {
						short symbol = _flowSymbols[_reader.Name];
						switch(_reader.NodeType) {
							case XmlNodeType.Element:
								switch(symbol) {
									case 1:
										// Each Add call places the item at the current end of the
										// flow, so children appear in the order of their XML
										// elements. Breaks, the dummy and page breaks need no
										// loader.
										LoadFlow(flow.AddFlow()); break;
									case 2:
										this.LoadAlignment("Alignment", "", properties); break;
									case 3:
										this.LoadBorders("Borders", "", properties); break;
									case 4:
										this.LoadMargins("Margins", "", properties); break;
									case 5:
										this.LoadPaddings("Paddings", "", properties); break;
									case 6:
										this.LoadBackground("Background", "", properties); break;
									case 7:
										LoadFlowColumn(flow.AddColumn()); break;
									case 8:
										flow.AddColumnBreak(); break;
									case 9:
										flow.AddRowBreak(); break;
									case 10:
										LoadQuickText(flow.AddQuickText(this.GetAttribute("Content", null))); break;
									case 11: {
										string Source = this.GetAttribute("Source", null);
										ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
										ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));

										Image image = this.GetImage(Source, converter, compressor);

										LoadQuickImage(flow.AddQuickImage(image)); 
										break; }
									case 12:
										LoadQuickList(flow.AddQuickList()); break;
									case 13:
										LoadQuickTable(flow.AddQuickTable()); break;
									case 14:
										LoadText(flow.AddText()); break;
									case 15: {
										string Source = this.GetAttribute("Source", null);
										ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
										ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));

										Image image = this.GetImage(Source, converter, compressor);

										this.LoadImage(flow.AddImage(image)); 
										break; }
									case 16:
										LoadMetafile(flow.AddMetafile(this.GetMetafile(this.GetAttribute("Source", null)))); break;
									case 17:
										LoadRule(flow.AddRule()); break;
									case 18:
										LoadGap(flow.AddGap()); break;
									case 19:
										LoadGroup(flow.AddGroup()); break;
									case 20:
										LoadChain(flow.AddChain()); break;
									case 21:
										LoadBand(flow.AddBand()); break;
									case 22:
										LoadTable(flow.AddTable()); break;
									case 23:
										LoadGrid(flow.AddGrid()); break;
									case 24:
										LoadList(flow.AddList()); break;
									case 25:
										LoadTree(flow.AddTree()); break;
									case 26:
										LoadSite(flow.AddSite()); break;
									case 27:
										LoadCanvas(flow.AddCanvas()); break;
									case 28:
										LoadRotator(flow.AddRotator()); break;
									case 29:
										LoadContainer(flow.AddContainer(this.GetAttribute("Name", null))); break;
									case 30:
										// The container is looked up by the Container attribute in
										// _containers at this point, so only containers registered
										// earlier in reading can be referenced. Fit defaults to
										// false.
										LoadCondition(flow.AddCondition(_containers[this.GetAttribute("Container", null)], this.GetAttribute("Fit", false))); break;
									case 31:
										LoadStretcher(flow.AddStretcher()); break;
									case 32:
										flow.AddDummy(); break;
									case 33:
										flow.AddPageBreak(); break;
									case 34:
										LoadTOC(flow.AddTOC()); break;
									case 35:
										LoadIndex(flow.AddIndex()); break;
								}
								break;
							case XmlNodeType.EndElement:
								if(symbol == 1) { stop = false; }
								break;
						}
					}
				}
			}

			// Built only after every attribute and child has been merged into properties.
			ContentAlignment alignment = GetContentAlignment("Alignment", properties);
			Borders borders = this.GetBorders("Borders", properties);
			Margins margins = GetMargins("Margins", properties);
			Paddings paddings = GetPaddings("Paddings", properties);
			Background background = this.GetBackground("Background", properties);

			if(alignment != null) { flow.Alignment = alignment; }
			if(borders != null) { flow.Borders = borders; }
			if(margins != null) { flow.Margins = margins; }
			if(paddings != null) { flow.Paddings = paddings; }
			if(background != null) { flow.Background = background; }
		}
		

		/// <summary>
		/// Reads a flow column the same way as a flow, with three differences: only Width is read,
		/// a "Default" Borders value is skipped without assigning new Borders, and the only
		/// children are the five layout settings.
		/// </summary>
		private void LoadFlowColumn(IFlowColumn column) {
			column.Width = LoadWidth(column.Width);

			PropertyCollection properties = new PropertyCollection();
			LoadAlignment("Alignment", properties, Converter.Split(this.GetAttribute("Alignment", null)));
			this.LoadAlignment("Alignment", "Alignment", properties);
			// A "Default" value skips the compact attribute, leaving the column's own setting
			// unless prefixed attributes or child elements give one.
			if(!this.ContainsAttribute("Borders", "Default")) {
				this.LoadBorders("Borders", properties, Converter.Split(this.GetAttribute("Borders", null)));
			}
			if(!this.ContainsAttribute("Margins", "Default")) {
				LoadMargins("Margins", properties, Converter.Split(this.GetAttribute("Margins", null)));
			}
			if(!this.ContainsAttribute("Paddings", "Default")) {
				LoadPaddings("Paddings", properties, Converter.Split(this.GetAttribute("Paddings", null)));
			}
			if(!this.ContainsAttribute("Background", "Default")) {
				this.LoadBackground("Background", properties, Converter.Split(this.GetAttribute("Background", null)));
			}
			this.LoadBorders("Borders", "Borders", properties);
			this.LoadMargins("Margins", "Margins", properties);
			this.LoadPaddings("Paddings", "Paddings", properties);
			this.LoadBackground("Background", "Background", properties);

			if(!_reader.IsEmptyElement) {
				bool stop = true;
				while(stop) {
					if(!Next()) { return; }
					if(_flowColumnSymbols.ContainsKey(_reader.Name)) {
						short symbol = _flowColumnSymbols[_reader.Name];
						switch(_reader.NodeType) {
							case XmlNodeType.Element:
								switch(symbol) {
									case 2:
										this.LoadAlignment("Alignment", "", properties); break;
									case 3:
										this.LoadBorders("Borders", "", properties); break;
									case 4:
										this.LoadMargins("Margins", "", properties); break;
									case 5:
										this.LoadPaddings("Paddings", "", properties); break;
									case 6:
										this.LoadBackground("Background", "", properties); break;
								}
								break;
							case XmlNodeType.EndElement:
								if(symbol == 1) { stop = false; }
								break;
						}
					}
				}
			}

			ContentAlignment alignment = GetContentAlignment("Alignment", properties);
			Borders borders = this.GetBorders("Borders", properties);
			Margins margins = GetMargins("Margins", properties);
			Paddings paddings = GetPaddings("Paddings", properties);
			Background background = this.GetBackground("Background", properties);

			if(alignment != null) { column.Alignment = alignment; }
			if(borders != null) { column.Borders = borders; }
			if(margins != null) { column.Margins = margins; }
			if(paddings != null) { column.Paddings = paddings; }
			if(background != null) { column.Background = background; }
		}
		

		/// <summary>
		/// Reads the column part of a flow pattern. Unlike LoadFlowColumn, there is no "Default"
		/// check, so every compact attribute present is parsed. There is also no width, and the
		/// settings are copied onto the given ColumnPattern.
		/// </summary>
		private void LoadFlowColumnPattern(ColumnPattern column) {
			PropertyCollection properties = new PropertyCollection();
			LoadAlignment("Alignment", properties, Converter.Split(this.GetAttribute("Alignment", null)));
			this.LoadAlignment("Alignment", "Alignment", properties);
			this.LoadBorders("Borders", properties, Converter.Split(this.GetAttribute("Borders", null)));
			this.LoadBorders("Borders", "Borders", properties);
			LoadMargins("Margins", properties, Converter.Split(this.GetAttribute("Margins", null)));
			this.LoadMargins("Margins", "Margins", properties);
			LoadPaddings("Paddings", properties, Converter.Split(this.GetAttribute("Paddings", null)));
			this.LoadPaddings("Paddings", "Paddings", properties);
			this.LoadBackground("Background", properties, Converter.Split(this.GetAttribute("Background", null)));
			this.LoadBackground("Background", "Background", properties);

			if(!_reader.IsEmptyElement) {
				bool stop = true;
				while(stop) {
					if(!Next()) { return; }
					if(_flowColumnPatternSymbols.ContainsKey(_reader.Name)) {
						short symbol = _flowColumnPatternSymbols[_reader.Name];
						switch(_reader.NodeType) {
							case XmlNodeType.Element:
								switch(symbol) {
									case 2:
										this.LoadAlignment("Alignment", "", properties); break;
									case 3:
										this.LoadBorders("Borders", "", properties); break;
									case 4:
										this.LoadMargins("Margins", "", properties); break;
									case 5:
										this.LoadPaddings("Paddings", "", properties); break;
									case 6:
										this.LoadBackground("Background", "", properties); break;
								}
								break;
							case XmlNodeType.EndElement:
								if(symbol == 1) { stop = false; }
								break;
						}
					}
				}
			}

			ContentAlignment alignment = GetContentAlignment("Alignment", properties);
			Borders borders = this.GetBorders("Borders", properties);
			Margins margins = GetMargins("Margins", properties);
			Paddings paddings = GetPaddings("Paddings", properties);
			Background background = this.GetBackground("Background", properties);

			if(alignment != null) { column.Alignment = alignment; }
			if(borders != null) { column.Borders = borders; }
			if(margins != null) { column.Margins = margins; }
			if(paddings != null) { column.Paddings = paddings; }
			if(background != null) { column.Background = background; }
		}
		/// <summary>
		/// Builds a FlowPattern from the current element and registers it in _flowPatterns under
		/// its Id, where LoadFlow's Pattern attribute can find it. A pattern is usable only by
		/// flows read after it.
		/// </summary>
		private void LoadFlowPattern() {
			string id = this.GetAttribute("Id", null);
			FlowPattern pattern = new FlowPattern();

			PropertyCollection properties = new PropertyCollection();

			LoadAlignment("Alignment", properties, Converter.Split(this.GetAttribute("Alignment", null)));
			this.LoadAlignment("Alignment", "Alignment", properties);
			this.LoadBorders("Borders", properties, Converter.Split(this.GetAttribute("Borders", null)));
			this.LoadBorders("Borders", "Borders", properties);
			LoadMargins("Margins", properties, Converter.Split(this.GetAttribute("Margins", null)));
			this.LoadMargins("Margins", "Margins", properties);
			LoadPaddings("Paddings", properties, Converter.Split(this.GetAttribute("Paddings", null)));
			this.LoadPaddings("Paddings", "Paddings", properties);
			this.LoadBackground("Background", properties, Converter.Split(this.GetAttribute("Background", null)));
			this.LoadBackground("Background", "Background", properties);

			// Child element symbol 7 reads column settings into the pattern's existing Column
			// object rather than adding a new one.
			if(!_reader.IsEmptyElement) {
				bool stop = true;
				while(stop) {
					if(!Next()) { return; }
					if(_flowPatternSymbols.ContainsKey(_reader.Name)) {
						short symbol = _flowPatternSymbols[_reader.Name];
						switch(_reader.NodeType) {
							case XmlNodeType.Element:
								switch(symbol) {
									case 2:
										this.LoadAlignment("Alignment", "", properties); break;
									case 3:
										this.LoadBorders("Borders", "", properties); break;
									case 4:
										this.LoadMargins("Margins", "", properties); break;
									case 5:
										this.LoadPaddings("Paddings", "", properties); break;
									case 6:
										this.LoadBackground("Background", "", properties); break;
									case 7:
										LoadFlowColumnPattern(pattern.Column); break;
								}
								break;
							case XmlNodeType.EndElement:
								if(symbol == 1) { stop = false; }
								break;
						}
					}
				}
			}

			ContentAlignment alignment = GetContentAlignment("Alignment", properties);
			Borders borders = this.GetBorders("Borders", properties);
			Margins margins = GetMargins("Margins", properties);
			Paddings paddings = GetPaddings("Paddings", properties);
			Background background = this.GetBackground("Background", properties);

			if(alignment != null) { pattern.Alignment = alignment; }
			if(borders != null) { pattern.Borders = borders; }
			if(margins != null) { pattern.Margins = margins; }
			if(paddings != null) { pattern.Paddings = paddings; }
			if(background != null) { pattern.Background = background; }

			// Registration comes last; if Next() runs out of nodes inside the element, the method
			// returns early and the pattern is never added.
			_flowPatterns.Add(id, pattern);
		}
		

		/// <summary>
		/// Reads one entry of the linked fonts list. The Id must be non-empty and not already used,
		/// otherwise ArgumentException is thrown.
		/// </summary>
		private void LoadFont() {
			string id = this.GetAttribute("Id", null);
			if(string.IsNullOrEmpty(id) || _linkedFonts.ContainsKey(id)) {
				throw new ArgumentException("Id");
			}

			PropertyCollection properties = new PropertyCollection();
			// An empty path reads Name, Size, Style and the flag attributes straight from the font
			// element.
			LoadFont("Font", "", properties);

			Font font = GetFont("Font", properties);
			// The font is registered only when GetFont builds one; when it returns null, a later
			// "#id" reference to it finds nothing and the name is used literally.
			if(font != null) { _linkedFonts.Add(id, font); }
		}

		/// <summary>
		/// Parses a compact font value: name first, then size, then any number of flag names.
		/// Example: {"Arial", "10", "Bold", "Italic"} sets Font.Name to "Arial", Font.Size to
		/// Converter.ToPoints("10"), and Font.Bold and Font.Italic to true.
		/// </summary>
		private void LoadFont(string category, PropertyCollection properties, string[] values) {
			if(values == null) { return; }
			int length = values.Length;
			if(length == 0) { return; }
			
			category += ".";

			string name = values[0];
			// A leading '#' refers to a linked font. If the id is known, only Font.Id is stored
			// and the rest is ignored. If it is unknown, the whole text, '#' included, falls
			// through as the font name.
			if(name[0] == '#') {
				string id = name.Substring(1);
				if(_linkedFonts.ContainsKey(id)) {
					properties.SetValue(category + "Id", id);
					return; }
			}

			properties.SetValue(category + "Name", name);
			if(length == 1) { return; }
			// With one value only the name is stored, and the size is left for the prefixed
			// attributes or GetFont.
			properties.SetValue(category + "Size", Converter.ToPoints(values[1]));

			// Each remaining value becomes a key of its own, so its text must match a flag name
			// that GetFont reads, such as Bold or Underline.
			for(int index = 2; index < length; index++) {
				properties.SetValue(category + values[index], true);
			}
		}
		/// <summary>
		/// Reads prefixed font attributes, doing nothing once a linked font Id has been stored. For
		/// a non-null Reference, only the Id can be set; other attributes are not read, even when
		/// the referenced font is unknown. Otherwise each attribute falls back first to the value
		/// already collected and then to a fixed default: "Arial", 12, or false.
		/// </summary>
		private void LoadFont(string category, string path, PropertyCollection properties) {
			category += ".";
			if(!properties.ContainsKey(category + "Id")) {
				if(path.Length > 0) { path += "."; }
				string reference = GetAttribute(path + "Reference", null);
				if(reference != null) {
					// Substring(1) drops the first character, which LoadFont(values) treats as the
					// '#' marker, before the id is looked up.
					string id = reference.Substring(1);
					if(_linkedFonts.ContainsKey(id)) {
						properties.SetValue(category + "Id", id);
						return;
					}
				}
				else {
					// Style runs before the individual flags, and each flag falls back to the
					// collected value. So Style="Bold" with no Bold attribute keeps Bold true,
					// while an explicit Bold="false" turns it back off.
					LoadFontStyle(category, properties, Converter.Split(this.GetAttribute(path + "Style", null)));
					properties.SetValue(category + "Source", this.GetAttribute(path + "Source", properties.GetValue(category + "Source", null)));
					properties.SetValue(category + "Name", this.GetAttribute(path + "Name", properties.GetValue(category + "Name", "Arial")));
					properties.SetValue(category + "Size", this.GetAttribute(path + "Size", properties.GetValue(category + "Size", 12f)));
					properties.SetValue(category + "Bold", this.GetAttribute(path + "Bold", properties.GetValue(category + "Bold", false)));
					properties.SetValue(category + "Italic", this.GetAttribute(path + "Italic", properties.GetValue(category + "Italic", false)));
					properties.SetValue(category + "Strikeout", this.GetAttribute(path + "Strikeout", properties.GetValue(category + "Strikeout", false)));
					properties.SetValue(category + "DoubleStrikeout", this.GetAttribute(path + "DoubleStrikeout", properties.GetValue(category + "DoubleStrikeout", false)));
					properties.SetValue(category + "Underline", this.GetAttribute(path + "Underline", properties.GetValue(category + "Underline", false)));
					properties.SetValue(category + "DoubleUnderline", this.GetAttribute(path + "DoubleUnderline", properties.GetValue(category + "DoubleUnderline", false)));
					properties.SetValue(category + "Subscript", this.GetAttribute(path + "Subscript", properties.GetValue(category + "Subscript", false)));
					properties.SetValue(category + "Superscript", this.GetAttribute(path + "Superscript", properties.GetValue(category + "Superscript", false)));
					properties.SetValue(category + "AllCaps", this.GetAttribute(path + "AllCaps", properties.GetValue(category + "AllCaps", false)));
					properties.SetValue(category + "SmallCaps", this.GetAttribute(path + "SmallCaps", properties.GetValue(category + "SmallCaps", false)));
					properties.SetValue(category + "Sealed", this.GetAttribute(path + "Sealed", properties.GetValue(category + "Sealed", false)));
					// Embed and Subset are written only when their attribute is present, so they
					// have no fallback default here and stay unset unless given.
					if(this.ContainsAttribute(path + "Embed")) {
						properties.SetValue(category + "Embed", this.GetAttribute(path + "Embed", properties.GetValue(category + "Embed", false)));
					}
					if(this.ContainsAttribute(path + "Subset")) {
						properties.SetValue(category + "Subset", this.GetAttribute(path + "Subset", properties.GetValue(category + "Subset", false)));
					}
				}
			}
		}

		/// <summary>
		/// Walks the fonts list and reads each child font element (symbol 2) into _linkedFonts,
		/// stopping at the list's own end element or when Next() runs out.
		/// </summary>
		private void LoadFonts() {
			if(_reader.IsEmptyElement) { return; }
			while(true) {
				if(!Next()) { return; }
				if(_fontsSymbols.ContainsKey(_reader.Name)) {
					short symbol = _fontsSymbols[_reader.Name];
					switch(_reader.NodeType) {
						case XmlNodeType.Element:
							if(symbol == 2) { LoadFont(); }
							break;
						case XmlNodeType.EndElement:
							if(symbol == 1) { return; }
							break;
					}
				}
			}
		}

		/// <summary>
		/// The category passed in already ends with ".", so a style list such as "Bold Italic"
		/// split into two values sets "Font.Bold" and "Font.Italic" to true. A null list sets
		/// nothing.
		/// </summary>
		private static void LoadFontStyle(string category, PropertyCollection properties, string[] values) {
			if(values == null) { return; }

			foreach(string value in values) {
				properties.SetValue(category + value, true);
			}
		}

		#endregion

	}
}
