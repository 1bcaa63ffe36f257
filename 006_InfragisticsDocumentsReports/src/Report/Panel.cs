/*
 * Base for container elements that own child elements and place them. Positioned children (bands,
 * canvases, flows, grids, groups, images, lists, metafiles, rules, sites, tables, texts, trees) go
 * through AddElement. AddElement stores their Left, Top and optional Angle in AttachedProperties
 * keyed by the element, then appends them to Content. Shape children such as arcs, lines and
 * rectangles are only linked to the panel and appended, with no attached position. Measuring
 * forwards MasterFlush to every child in insertion order, and Reset restores every child and the
 * panel's own state.
 */
namespace Infragistics.Documents.Reports.Report {
    
    using System;
	using Infragistics.Documents.Reports.Graphics;
	using Infragistics.Documents.Reports.Report.Band;
    using Infragistics.Documents.Reports.Report.Flow;
    using Infragistics.Documents.Reports.Report.Grid;
    using Infragistics.Documents.Reports.Report.List;
	using Infragistics.Documents.Reports.Report.Projection;
	using Infragistics.Documents.Reports.Report.Shapes;
    using Infragistics.Documents.Reports.Report.Table;
    using Infragistics.Documents.Reports.Report.Text;
	using Infragistics.Documents.Reports.Report.Tree;
	
	
	
    
    internal abstract class Panel : Element, IPanel, IShapes {
        
        /// <summary>
        /// Maps each positioned child to its placement values; shape children have no entry here.
        /// </summary>
        protected AttachedProperties _properties;
		/// <summary>
		/// The order of insertion here is the order in which Measure and Reset visit the children.
		/// </summary>
		protected ElementCollection _content;

		public Panel(Report report) : base(report) { 
			_properties = new AttachedProperties();
			_content = new ElementCollection();
		}

		public AttachedProperties AttachedProperties {
			get { 
				return _properties;
			}
		}
	
		public ElementCollection Content {
			get { 
				return _content;
			}
		}

		/// <summary>
		/// The panel implements the shape factory methods itself, so Shapes returns the same
		/// object.
		/// </summary>
		public IShapes Shapes { 
			get {
				return this;
			}
		}

		/// <summary>
		/// The shape is appended directly, so its position must come from the shape's own
		/// properties rather than from AttachedProperties.
		/// </summary>
		public IArc AddArc() {
			Arc arc = new Arc(_report);
			arc.Panel = this;
			_content.Add(arc);	
			return arc;
		}

		public IBand AddBand(float left, float top) {
			Band.Band band = new Band.Band(_report);
			AddElement(band, left, top);
			// InitializeParent runs after AddElement, so the band already has Panel set and is in
			// Content when its parent is initialized.
			band.InitializeParent(this);
			return band;
		}

		public IBand AddBand(float left, float top, float angle) {
			Band.Band band = new Band.Band(_report);
			AddElement(band, left, top, angle);
			band.InitializeParent(this);
			return band;
		}

		public ICanvas AddCanvas(float left, float top) {
			Canvas canvas = new Canvas(_report);
			AddElement(canvas, left, top);
			canvas.InitializeParent(this);
			return canvas;
		}

		public ICanvas AddCanvas(float left, float top, float angle) {
			Canvas canvas = new Canvas(_report);
			AddElement(canvas, left, top, angle);
			canvas.InitializeParent(this);
			return canvas;
		}
	
		public IEllipse AddEllipse() {
			Ellipse ellipse = new Ellipse(_report);
			ellipse.Panel = this;
			_content.Add(ellipse);	
			return ellipse;
		}

		public IFlow AddFlow(float left, float top) {
			Flow.Flow flow = new Flow.Flow(_report);
			AddElement(flow, left, top);
			flow.InitializeParent(this);
			return flow;
		}

		public IFlow AddFlow(float left, float top, float angle) {
			Flow.Flow flow = new Flow.Flow(_report);
			AddElement(flow, left, top, angle);
			flow.InitializeParent(this);
			return flow;
		}

		public IGrid AddGrid(float left, float top) {
			Grid.Grid grid = new Grid.Grid(_report);
			AddElement(grid, left, top);
			grid.InitializeParent(this);
			return grid;
		}

		public IGrid AddGrid(float left, float top, float angle) {
			Grid.Grid grid = new Grid.Grid(_report);
			AddElement(grid, left, top, angle);
			grid.InitializeParent(this);
			return grid;
		}

		public IGroup AddGroup(float left, float top) {
			Group group = new Group(_report);
			AddElement(group, left, top);
			group.InitializeParent(this);
			return group;
		}

		public IGroup AddGroup(float left, float top, float angle) {
			Group group = new Group(_report);
			AddElement(group, left, top, angle);
			group.InitializeParent(this);
			return group;
		}
	
		/// <summary>
		/// A null image is passed through to the Image constructor here; the angled overload checks
		/// it first.
		/// </summary>
		public IImage AddImage(Infragistics.Documents.Reports.Graphics.Image image, float left, float top) {
			Image element = new Image(_report, image);
			AddElement(element, left, top);
			element.InitializeParent(this);
			return element;
		}

		public IImage AddImage(Infragistics.Documents.Reports.Graphics.Image image, float left, float top, float angle) {
			if (image == null) {
				throw new ArgumentNullException("image");
			}
			Image element = new Image(_report, image);
			AddElement(element, left, top, angle);
			element.InitializeParent(this);
			return element;
		}
	
		public ILabel AddLabel() {
			Label Label = new Label(_report);
			Label.Panel = this;
			_content.Add(Label);	
			return Label;
		}
	
		public ILine AddLine() {
			Line line = new Line(_report);
			line.Panel = this;
			_content.Add(line);
			return line;
		}

		public IList AddList(float left, float top) {
			List.List list = new List.List(_report);
			AddElement(list, left, top);
			list.InitializeParent(this);
			return list;
		}

		public IList AddList(float left, float top, float angle) {
			List.List list = new List.List(_report);
			AddElement(list, left, top, angle);
			list.InitializeParent(this);
			return list;
		}

		public IMetafile AddMetafile(Infragistics.Documents.Reports.Graphics.Metafile metafile, float left, float top) {
			if (metafile == null) {
				throw new ArgumentNullException("metafile");
			}
			Metafile element = new Metafile(_report, metafile);
			AddElement(element, left, top);
			return element;
		}

		public IMetafile AddMetafile(Infragistics.Documents.Reports.Graphics.Metafile metafile, float left, float top, float angle) {
			if (metafile == null) {
				throw new ArgumentNullException("metafile");
			}
			Metafile element = new Metafile(_report, metafile);
			AddElement(element, left, top, angle);
			return element;
		}
	

		public IPath AddPath() {
			Infragistics.Documents.Reports.Report.Shapes.Path path = new Infragistics.Documents.Reports.Report.Shapes.Path(_report);
			path.Panel = this;
			_content.Add(path);
			return path;
		}
	
		public IPie AddPie() {
			Pie pie = new Pie(_report);
			pie.Panel = this;
			_content.Add(pie);
			return pie;
		}
	
		public IPolyline AddPolyline() {
			Polyline polyline = new Polyline(_report);
			polyline.Panel = this;
			_content.Add(polyline);
			return polyline;
		}
	
		public IPolygon AddPolygon() {
			Polygon polygon = new Polygon(_report);
			polygon.Panel = this;
			_content.Add(polygon);
			return polygon;
		}
	
		public IRectangle AddRectangle() {
			Infragistics.Documents.Reports.Report.Shapes.Rectangle rectangle = new Infragistics.Documents.Reports.Report.Shapes.Rectangle(_report);
			rectangle.Panel = this;
			_content.Add(rectangle);
			return rectangle;
		}

		public IRule AddRule(float left, float top) {
			Rule rule = new Rule(_report);
			AddElement(rule, left, top);
			return rule;
		}

		public IRule AddRule(float left, float top, float angle) {
			Rule rule = new Rule(_report);
			AddElement(rule, left, top, angle);
			return rule;
		}

		public ISite AddSite(float left, float top) {
			Site site = new Site(_report);
			AddElement(site, left, top);
			site.InitializeParent(this);
			return site;
		}

		public ISite AddSite(float left, float top, float angle) {
			Site site = new Site(_report);
			AddElement(site, left, top, angle);
			site.InitializeParent(this);
			return site;
		}

		public ITable AddTable(float left, float top) {
			Table.Table table = new Table.Table(_report);
			AddElement(table, left, top);
			table.InitializeParent(this);
			return table;
		}

		public ITable AddTable(float left, float top, float angle) {
			Table.Table table = new Table.Table(_report);
			AddElement(table, left, top, angle);
			table.InitializeParent(this);
			return table;
		}

		public IText AddText(float left, float top) {
			Text.Text text = new Text.Text(_report);
			AddElement(text, left, top);
			text.InitializeParent(this);
			return text;
		}

		public IText AddText(float left, float top, float angle) {
			Text.Text text = new Text.Text(_report);
			AddElement(text, left, top, angle);
			text.InitializeParent(this);
			return text;
		}

		public ITree AddTree(float left, float top) {
			Tree.Tree tree = new Tree.Tree(_report);
			AddElement(tree, left, top);
			tree.InitializeParent(this);
			return tree;
		}

		public ITree AddTree(float left, float top, float angle) {
			Tree.Tree tree = new Tree.Tree(_report);
			AddElement(tree, left, top, angle);
			tree.InitializeParent(this);
			return tree;
		}

		/// <summary>
		/// Shared by the positioned Add methods. It records Left and Top under those exact keys,
		/// which readers of AttachedProperties must use when fetching the values back.
		/// </summary>
		private void AddElement(Element element, float left, float top) {
            element.Panel = this;
			PropertyCollection list = new PropertyCollection();
			list.SetValue("Left", left);
			list.SetValue("Top", top);
			_properties.Add(element, list);
			_content.Add(element);
		}

		/// <summary>
		/// Same as the two-coordinate form, plus an "Angle" entry for rotated placement.
		/// </summary>
		private void AddElement(Element element, float left, float top, float angle) {
            element.Panel = this;
			PropertyCollection list = new PropertyCollection();
			list.SetValue("Left", left);
			list.SetValue("Top", top);
			list.SetValue("Angle", angle);
			_properties.Add(element, list);
			_content.Add(element);
		}

		/// <summary>
		/// Every child is measured in MasterFlush mode whatever mode the panel receives, and the
		/// child results are ignored. A single call therefore always completes the panel and
		/// returns Ok.
		/// </summary>
		public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode) {
			foreach (Element element in _content) {
				element.Measure(composition, graphics, MeasureMode.MasterFlush);
			}
			_state = MeasureState.End;
			return MeasureResult.Ok;
		}

		/// <summary>
		/// Setting _state back to Start lets a later Measure pass run again from the beginning.
		/// </summary>
		public override void Reset() {
			foreach (Element element in _content) {
				element.Reset();
			}
			_state = MeasureState.Start;
		}
    }
}
