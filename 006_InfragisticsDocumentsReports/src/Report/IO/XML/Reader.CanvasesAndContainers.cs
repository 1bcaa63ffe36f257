/*
 * Reads the XML elements that describe canvases, chains, conditions, containers and linked colors,
 * and replays them onto the matching report objects. Each Load method works the same way. It reads
 * the attributes of the current element, then, unless the element is empty, steps through the
 * following nodes with Next, looks each node name up in a per-element symbol table and dispatches
 * on the resulting short code until the matching end tag arrives. Nested items are created through
 * the parent's Add methods and passed to further Load methods, some of which recurse back into
 * this file. Containers are registered by name in _containers as they are read so that later
 * Condition elements can refer to them, and colors go into _linkedColors by Id.
 */
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Utils;
using System;
using System.Collections.Generic;
using System.Xml;

namespace Infragistics.Documents.Reports.Report.IO.XML {
	using Image = Infragistics.Documents.Reports.Graphics.Image;
	using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
  internal partial class Reader {
    #region symbols

    /// <summary>
    /// Codes for the element names that may appear inside a Canvas element; _canvasSymbols maps a
    /// node name to one of these. Codes are unique only within one class, so the same number means
    /// different things in different tables.
    /// </summary>
    private static class CanvasSymbol {
      /// <summary>
      /// Canvas is acted on only as an end tag, where it stops the loop in LoadCanvas.
      /// </summary>
      public const short Canvas = 1;
      public const short Borders = 2;
      public const short Margins = 3;
      public const short Paddings = 4;
      /// <summary>
      /// Font, Brush and Pen each have a No counterpart that sets the canvas property to null
      /// instead of loading a value.
      /// </summary>
      public const short Background = 5;
      public const short Font = 6;
      public const short NoFont = 7;
      public const short Brush = 8;
      public const short NoBrush = 9;
      public const short Pen = 10;
      public const short NoPen = 11;
      public const short TextPosition = 12;
      public const short CharSpacing = 13;
      public const short AlternateFill = 14;
      /// <summary>
      /// SaveClip/RestoreClip and SaveState/RestoreState are forwarded one element at a time; the
      /// reader does not check that they are balanced.
      /// </summary>
      public const short SaveClip = 15;
      public const short RestoreClip = 16;
      public const short SaveState = 17;
      public const short RestoreState = 18;
      public const short Transform = 19;
      /// <summary>
      /// StartHyperlink through AddHyperlinkArea map to one canvas call each, in the order the
      /// elements appear.
      /// </summary>
      public const short StartHyperlink = 20;
      public const short PauseHyperlink = 21;
      public const short ResumeHyperlink = 22;
      public const short EndHyperlink = 23;
      public const short AddHyperlinkArea = 24;
      public const short DrawString = 25;
      public const short DrawSpacing = 26;
      public const short DrawRectangle = 27;
      public const short DrawRoundedRect = 28;
      public const short DrawLine = 29;
      public const short DrawLines = 30;
      public const short DrawPolygon = 31;
      public const short DrawEllipse = 32;
      public const short DrawArc = 33;
      public const short DrawPie = 34;
      public const short DrawChord = 35;
      public const short DrawCurve = 36;
      public const short DrawClosedCurve = 37;
      public const short DrawBezier = 38;
      public const short DrawBeziers = 39;
      /// <summary>
      /// StartShape through EndShape each map to one canvas call with no checks here, so the order
      /// of these elements in the XML is the order in which the canvas receives them.
      /// </summary>
      public const short StartShape = 40;
      public const short MoveTo = 41;
      public const short LineTo = 42;
      public const short CurveTo = 43;
      public const short ClosePath = 44;
      public const short EndShape = 45;
      public const short DrawImage = 46;
    }

    /// <summary>
    /// Codes for the children of a Chain. Unlike the condition and container tables there is no
    /// Rotator or PageBreak entry. Chain itself is used only as the end tag, so a Chain element
    /// nested in a chain is not dispatched.
    /// </summary>
    private static class ChainSymbol {
      public const short Chain = 1;
      public const short QuickText = 2;
      public const short QuickImage = 3;
      public const short QuickList = 4;
      public const short QuickTable = 5;
      public const short Text = 6;
      public const short Image = 7;
      public const short Metafile = 8;
      public const short Rule = 9;
      public const short Gap = 10;
      public const short Group = 11;
      public const short Band = 12;
      public const short Table = 13;
      public const short Grid = 14;
      public const short Flow = 15;
      public const short List = 16;
      public const short Tree = 17;
      public const short Site = 18;
      public const short Canvas = 19;
      public const short Container = 20;
      public const short Condition = 21;
      public const short Stretcher = 22;
      public const short TOC = 23;
      public const short Index = 24;
    }

    /// <summary>
    /// Only Color elements are dispatched; the Colors code marks the end tag that ends LoadColors.
    /// </summary>
    private static class ColorsSymbol {
      public const short Colors = 1;
      public const short Color = 2;
    }

    /// <summary>
    /// Condition serves both as a child element, which recurses into LoadCondition, and as the end
    /// tag that ends the current call.
    /// </summary>
    private static class ConditionSymbol {
      public const short Condition = 1;
      public const short QuickText = 2;
      public const short QuickImage = 3;
      public const short QuickList = 4;
      public const short QuickTable = 5;
      public const short Text = 6;
      public const short Image = 7;
      public const short Metafile = 8;
      public const short Rule = 9;
      public const short Gap = 10;
      public const short Group = 11;
      public const short Chain = 12;
      public const short Band = 13;
      public const short Table = 14;
      public const short Grid = 15;
      public const short Flow = 16;
      public const short List = 17;
      public const short Tree = 18;
      public const short Site = 19;
      public const short Canvas = 20;
      public const short Rotator = 21;
      public const short Container = 22;
      public const short Stretcher = 23;
      public const short PageBreak = 24;
      public const short TOC = 25;
      public const short Index = 26;
    }

    /// <summary>
    /// Alignment through Background describe the container's own layout and feed its property
    /// collection; the remaining codes add content items.
    /// </summary>
    private static class ContainerSymbol {
      public const short Container = 1;
      public const short Alignment = 2;
      public const short Borders = 3;
      public const short Margins = 4;
      public const short Paddings = 5;
      public const short Background = 6;
      public const short QuickText = 7;
      public const short QuickImage = 8;
      public const short QuickList = 9;
      public const short QuickTable = 10;
      public const short Text = 11;
      public const short Image = 12;
      public const short Metafile = 13;
      public const short Rule = 14;
      public const short Gap = 15;
      public const short Group = 16;
      public const short Chain = 17;
      public const short Band = 18;
      public const short Table = 19;
      public const short Grid = 20;
      public const short Flow = 21;
      public const short List = 22;
      public const short Tree = 23;
      public const short Site = 24;
      public const short Canvas = 25;
      public const short Rotator = 26;
      public const short Condition = 27;
      public const short Stretcher = 28;
      public const short PageBreak = 29;
      public const short TOC = 30;
      public const short Index = 31;
    }
    #endregion

    /// <summary>
    /// Applies the current Canvas element to canvas. Size and box properties come from attributes,
    /// then each child element is taken in order as either a state change or a drawing call.
    /// Border, margin, padding and background settings from attributes and children are gathered in
    /// one PropertyCollection and turned into objects only after the end tag, so child elements can
    /// add to what the attributes started.
    /// </summary>
    private void LoadCanvas(ICanvas canvas) {
      // The current width is passed in and the result written back; the height is handled the same
      // way.
      canvas.Width = LoadWidth(canvas.Width);
      canvas.Height = LoadHeight(canvas.Height);
      PropertyCollection properties = new PropertyCollection();
      // Each box property is read twice into the shared collection: once from the attribute value
      // split by Converter.Split, and once through the overload that takes a second name, here
      // equal to the first. Child elements later call that overload with an empty second argument.
      LoadBorders("Borders", properties, Converter.Split(GetAttribute("Borders", null)));
      LoadBorders("Borders", "Borders", properties);
      LoadMargins("Margins", properties, Converter.Split(GetAttribute("Margins", null)));
      LoadMargins("Margins", "Margins", properties);
      LoadPaddings("Paddings", properties, Converter.Split(GetAttribute("Paddings", null)));
      LoadPaddings("Paddings", "Paddings", properties);
      LoadBackground("Background", properties, Converter.Split(GetAttribute("Background", null)));
      LoadBackground("Background", "Background", properties);
      // An element written as <Canvas .../> produces no end tag, so the child loop is skipped
      // entirely; attribute settings still reach the canvas below.
      if (!_reader.IsEmptyElement) {
        bool go = true;
        while (go) {
          // When Next finds no more nodes the method returns at once, before the gathered borders,
          // margins, paddings and background are applied.
          if (!Next()) return;
          // Nodes whose names are not in the canvas table, including text and unknown elements,
          // are passed over.
          if (_canvasSymbols.ContainsKey(_reader.Name)) {
            short symbol = _canvasSymbols[_reader.Name];
            switch (_reader.NodeType) {
              case XmlNodeType.Element:
                switch (symbol) {
                  case CanvasSymbol.Borders:
                    LoadBorders("Borders", "", properties);
                    break;
                  case CanvasSymbol.Margins:
                    LoadMargins("Margins", "", properties);
                    break;
                  case CanvasSymbol.Paddings:
                    LoadPaddings("Paddings", "", properties);
                    break;
                  case CanvasSymbol.Background:
                    LoadBackground("Background", "", properties);
                    break;
                  case CanvasSymbol.Font:
                    // A fresh collection for each Font element keeps its settings out of the
                    // shared box properties and apart from any earlier Font element; Brush and Pen
                    // below do the same.
                    PropertyCollection fp = new PropertyCollection();
                    LoadFont("Font", "", fp);
                    canvas.Font = GetFont("Font", fp);
                    break;
                  case CanvasSymbol.NoFont:
                    canvas.Font = null;
                    break;
                  case CanvasSymbol.Brush:
                    PropertyCollection bp = new PropertyCollection();
                    LoadBrush("Brush", "", bp);
                    canvas.Brush = GetBrush("Brush", bp);
                    break;
                  case CanvasSymbol.NoBrush:
                    canvas.Brush = null;
                    break;
                  case CanvasSymbol.Pen:
                    PropertyCollection pp = new PropertyCollection();
                    LoadPen("Pen", "", pp);
                    canvas.Pen = GetPen("Pen", pp);
                    break;
                  case CanvasSymbol.NoPen:
                    canvas.Pen = null;
                    break;
                  case CanvasSymbol.TextPosition:
                    // Missing X or Y attributes default to 0, so a bare TextPosition element sets
                    // the position to the origin.
                    float tpx = GetAttribute("X", 0.0f);
                    float tpy = GetAttribute("Y", 0.0f);
                    canvas.TextPosition = new Point(tpx, tpy);
                    break;
                  case CanvasSymbol.CharSpacing:
                    // CharSpacing defaults to 0 when Value is absent.
                    canvas.CharSpacing = GetAttribute("Value", 0.0f);
                    break;
                  case CanvasSymbol.AlternateFill:
                    // AlternateFill defaults to true when Value is absent, unlike the float
                    // settings, which default to 0.
                    canvas.AlternateFill = GetAttribute("Value", true);
                    break;
                  case CanvasSymbol.SaveClip:
                    // The clip rectangle gets zero width or height if those attributes are
                    // missing.
                    float scx = GetAttribute("X", 0.0f);
                    float scy = GetAttribute("Y", 0.0f);
                    float scw = GetAttribute("Width", 0.0f);
                    float sch = GetAttribute("Height", 0.0f);
                    canvas.SaveClip(scx, scy, scw, sch);
                    break;
                  case CanvasSymbol.RestoreClip:
                    canvas.RestoreClip();
                    break;
                  case CanvasSymbol.SaveState:
                    canvas.SaveState();
                    break;
                  case CanvasSymbol.RestoreState:
                    canvas.RestoreState();
                    break;
                  case CanvasSymbol.Transform:
                    // The defaults form the identity matrix (M11 = M22 = 1, all others 0), so only
                    // the attributes given change it. For example, OffsetX="10" alone yields a
                    // matrix that differs from identity only in its x offset of 10.
                    float tfm11 = GetAttribute("M11", 1.0f);
                    float tfm12 = GetAttribute("M12", 0.0f);
                    float tfm21 = GetAttribute("M21", 0.0f);
                    float tfm22 = GetAttribute("M22", 1.0f);
                    float tfmx = GetAttribute("OffsetX", 0.0f);
                    float tfmy = GetAttribute("OffsetY", 0.0f);
                    Matrix matrix = new Matrix(tfm11, tfm12, tfm21, tfm22, tfmx, tfmy);
                    canvas.Transform(matrix);
                    break;
                  case CanvasSymbol.StartHyperlink:
                    // A Reference attribute selects the reference overload. Without it, the link
                    // points at a page index and a point on that page, each defaulting to 0, so a
                    // bare StartHyperlink targets page index 0 at (0,0).
                    string reference = GetAttribute("Reference", null);
                    if (reference != null)
                      canvas.StartHyperlink(reference);
                    else {
                      int pageIndex = GetAttribute("PageIndex", 0);
                      float targetX = GetAttribute("X", 0.0f);
                      float targetY = GetAttribute("Y", 0.0f);
                      canvas.StartHyperlink(pageIndex, targetX, targetY);
                    }
                    break;
                  case CanvasSymbol.PauseHyperlink:
                    canvas.PauseHyperlink();
                    break;
                  case CanvasSymbol.ResumeHyperlink:
                    canvas.ResumeHyperlink();
                    break;
                  case CanvasSymbol.EndHyperlink:
                    canvas.EndHyperlink();
                    break;
                  case CanvasSymbol.AddHyperlinkArea:
                    // Same rectangle defaults as SaveClip: any missing value is 0.
                    float ahlx = GetAttribute("X", 0.0f);
                    float ahly = GetAttribute("Y", 0.0f);
                    float ahlw = GetAttribute("Width", 0.0f);
                    float ahlh = GetAttribute("Height", 0.0f);
                    canvas.AddHyperlinkArea(ahlx, ahly, ahlw, ahlh);
                    break;
                  case CanvasSymbol.DrawString:
                    // The positioned overload is used only when both X and Y are present. If
                    // either is missing, both are ignored and the text is passed alone.
                    string txt = GetAttribute("Text", null);
                    if (ContainsAttribute("X") && ContainsAttribute("Y")) {
                      float x = GetAttribute("X", 0.0f);
                      float y = GetAttribute("Y", 0.0f);
                      canvas.DrawString(x, y, txt);
                    }
                    else {
                      canvas.DrawString(txt);
                    }
                    break;
                  case CanvasSymbol.DrawSpacing:
                    canvas.DrawSpacing(GetAttribute("Value", 0.0f));
                    break;
                  // Each drawing case sits in its own block so that names such as x, y and mode
                  // can be declared again in later cases of the same switch.
                  case CanvasSymbol.DrawRectangle: {
                      float x = GetAttribute("X", 0.0f);
                      float y = GetAttribute("Y", 0.0f);
                      float width = GetAttribute("Width", 0.0f);
                      float height = GetAttribute("Height", 0.0f);
                      // Mode defaults to "Stroke". Enum.Parse matches member names
                      // case-sensitively and throws ArgumentException for an unknown name, which
                      // propagates out of LoadCanvas.
                      PaintMode mode = (PaintMode)Enum.Parse(typeof(PaintMode), GetAttribute("Mode", "Stroke"));
                      canvas.DrawRectangle(x, y, width, height, mode);
                    }
                    break;
                  case CanvasSymbol.DrawRoundedRect: {
                      float x = GetAttribute("X", 0.0f);
                      float y = GetAttribute("Y", 0.0f);
                      float width = GetAttribute("Width", 0.0f);
                      float height = GetAttribute("Height", 0.0f);
                      // EW and EH are forwarded as the extra corner arguments of DrawRoundedRect,
                      // both defaulting to 0.
                      float ew = GetAttribute("EW", 0.0f);
                      float eh = GetAttribute("EH", 0.0f);
                      PaintMode mode = (PaintMode)Enum.Parse(typeof(PaintMode), GetAttribute("Mode", "Stroke"));
                      canvas.DrawRoundedRect(x, y, width, height, ew, eh, mode);
                    }
                    break;
                  case CanvasSymbol.DrawLine: {
                      float x1 = GetAttribute("X1", 0.0f);
                      float y1 = GetAttribute("Y1", 0.0f);
                      float x2 = GetAttribute("X2", 0.0f);
                      float y2 = GetAttribute("Y2", 0.0f);
                      canvas.DrawLine(x1, y1, x2,y2);
                    }
                    break;
                  case CanvasSymbol.DrawLines: {
                      // The whole point list comes from one Points attribute, parsed by
                      // PointCollection.Parse and passed as an array; DrawPolygon, DrawCurve,
                      // DrawClosedCurve and DrawBeziers read it the same way.
                      PointCollection points = PointCollection.Parse(GetAttribute("Points", null));
                      canvas.DrawLines(points.ToArray());
                    }
                    break;
                  case CanvasSymbol.DrawPolygon: {
                      PointCollection points = PointCollection.Parse(GetAttribute("Points", null));
                      PaintMode mode = (PaintMode)Enum.Parse(typeof(PaintMode), GetAttribute("Mode", "Stroke"));
                      canvas.DrawPolygon(points.ToArray(), mode);
                    }
                    break;
                  case CanvasSymbol.DrawEllipse: {
                      float x = GetAttribute("X", 0.0f);
                      float y = GetAttribute("Y", 0.0f);
                      float width = GetAttribute("Width", 0.0f);
                      float height = GetAttribute("Height", 0.0f);
                      PaintMode mode = (PaintMode)Enum.Parse(typeof(PaintMode), GetAttribute("Mode", "Stroke"));
                      canvas.DrawEllipse(x, y, width, height, mode);
                    }
                    break;
                  case CanvasSymbol.DrawArc: {
                      float x = GetAttribute("X", 0.0f);
                      float y = GetAttribute("Y", 0.0f);
                      float width = GetAttribute("Width", 0.0f);
                      float height = GetAttribute("Height", 0.0f);
                      // Angles are passed through unchanged with a default of 0; DrawPie and
                      // DrawChord read the same six values plus a mode.
                      float start = GetAttribute("StartAngle", 0.0f);
                      float end = GetAttribute("EndAngle", 0.0f);
                      PaintMode mode = (PaintMode)Enum.Parse(typeof(PaintMode), GetAttribute("Mode", "Stroke"));
                      canvas.DrawArc(x, y, width, height, start, end, mode);
                    }
                    break;
                  case CanvasSymbol.DrawPie: {
                      float x = GetAttribute("X", 0.0f);
                      float y = GetAttribute("Y", 0.0f);
                      float width = GetAttribute("Width", 0.0f);
                      float height = GetAttribute("Height", 0.0f);
                      float start = GetAttribute("StartAngle", 0.0f);
                      float end = GetAttribute("EndAngle", 0.0f);
                      PaintMode mode = (PaintMode)Enum.Parse(typeof(PaintMode), GetAttribute("Mode", "Stroke"));
                      canvas.DrawPie(x, y, width, height, start, end, mode);
                    }
                    break;
                  case CanvasSymbol.DrawChord: {
                      float x = GetAttribute("X", 0.0f);
                      float y = GetAttribute("Y", 0.0f);
                      float width = GetAttribute("Width", 0.0f);
                      float height = GetAttribute("Height", 0.0f);
                      float start = GetAttribute("StartAngle", 0.0f);
                      float end = GetAttribute("EndAngle", 0.0f);
                      PaintMode mode = (PaintMode)Enum.Parse(typeof(PaintMode), GetAttribute("Mode", "Stroke"));
                      canvas.DrawChord(x, y, width, height, start, end, mode);
                    }
                    break;
                  case CanvasSymbol.DrawCurve: {
                      PointCollection points = PointCollection.Parse(GetAttribute("Points", null));
                      // Tension defaults to 0 when the attribute is absent.
                      float tension = GetAttribute("Tension", 0.0f);
                      canvas.DrawCurve(points.ToArray(), tension);
                    }
                    break;
                  case CanvasSymbol.DrawClosedCurve: {
                      PointCollection points = PointCollection.Parse(GetAttribute("Points", null));
                      float tension = GetAttribute("Tension", 0.0f);
                      PaintMode mode = (PaintMode)Enum.Parse(typeof(PaintMode), GetAttribute("Mode", "Stroke"));
                      canvas.DrawClosedCurve(points.ToArray(), tension, mode);
                    }
                    break;
                  case CanvasSymbol.DrawBezier: {
                      // Four points are read from the X1 to Y4 attributes; unlike DrawBeziers, no
                      // Mode is read and the call takes no paint mode.
                      float x1 = GetAttribute("X1", 0.0f);
                      float y1 = GetAttribute("Y1", 0.0f);
                      float x2 = GetAttribute("X2", 0.0f);
                      float y2 = GetAttribute("Y2", 0.0f);
                      float x3 = GetAttribute("X3", 0.0f);
                      float y3 = GetAttribute("Y3", 0.0f);
                      float x4 = GetAttribute("X4", 0.0f);
                      float y4 = GetAttribute("Y4", 0.0f);
                      canvas.DrawBezier(x1, y1, x2, y2, x3, y3, x4, y4);
                    }
                    break;
                  case CanvasSymbol.DrawBeziers: {
                      PointCollection points = PointCollection.Parse(GetAttribute("Points", null));
                      PaintMode mode = (PaintMode)Enum.Parse(typeof(PaintMode), GetAttribute("Mode", "Stroke"));
                      canvas.DrawBeziers(points.ToArray(), mode);
                    }
                    break;
                  case CanvasSymbol.StartShape:
                    // StartShape takes its paint mode here. The MoveTo, LineTo, CurveTo, ClosePath
                    // and EndShape elements that follow are forwarded one by one, with no check
                    // that they fall between StartShape and EndShape.
                    PaintMode smode = (PaintMode)Enum.Parse(typeof(PaintMode), GetAttribute("Mode", "Stroke"));
                    canvas.StartShape(smode);
                    break;
                  case CanvasSymbol.MoveTo:  {
                      float x = GetAttribute("X", 0.0f);
                      float y = GetAttribute("Y", 0.0f);
                      canvas.MoveTo(x, y);
                    }
                    break;
                  case CanvasSymbol.LineTo: {
                      float x = GetAttribute("X", 0.0f);
                      float y = GetAttribute("Y", 0.0f);
                      canvas.LineTo(x, y);
                    }
                    break;
                  case CanvasSymbol.CurveTo: {
                      float x1 = GetAttribute("X1", 0.0f);
                      float y1 = GetAttribute("Y1", 0.0f);
                      float x2 = GetAttribute("X2", 0.0f);
                      float y2 = GetAttribute("Y2", 0.0f);
                      float x3 = GetAttribute("X3", 0.0f);
                      float y3 = GetAttribute("Y3", 0.0f);
                      canvas.CurveTo(x1, y1, x2, y2, x3, y3);
                    }
                    break;
                  case CanvasSymbol.ClosePath:
                    canvas.ClosePath();
                    break;
                  case CanvasSymbol.EndShape:
                    canvas.EndShape();
                    break;
                  case CanvasSymbol.DrawImage: {
                      // The image is loaded first because its pixel size, converted to points,
                      // supplies the default Width and Height; explicit attributes override it.
                      // Converter and compressor come from split attribute values, as for the
                      // other image elements.
                      string source = GetAttribute("Source", null);
                      ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
                      ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
                      Image image = GetImage(source, converter, compressor);
                      float x = GetAttribute("X", 0.0f);
                      float y = GetAttribute("Y", 0.0f);
                      float width = GetAttribute("Width", Converter.PixelsToPoints(image.Width));
                      float height = GetAttribute("Height", Converter.PixelsToPoints(image.Height));
                      // TransparentColor defaults to null and Alpha to 1.
                      Color tcolor = GetAttribute("TransparentColor", (Color)null);
                      float alpha = GetAttribute("Alpha", 1.0f);
                      canvas.DrawImage(image, x, y, width, height, tcolor, alpha);
                    }
                    break;
                }
                break;
              case XmlNodeType.EndElement:
                // Only the Canvas end tag stops the loop; end tags of other known names, such as a
                // DrawLine element written with a closing tag, are ignored.
                if (symbol == CanvasSymbol.Canvas)
                  go = false;
                break;
            }
          }
        }
      }
      // Settings are turned into objects only now, after all children have been read; a null
      // result leaves the canvas's existing value in place.
      Borders borders = GetBorders("Borders", properties);
      Margins margins = GetMargins("Margins", properties);
      Paddings paddings = GetPaddings("Paddings", properties);
      Background background = GetBackground("Background", properties);
      if (borders != null) canvas.Borders = borders;
      if (margins != null) canvas.Margins = margins;
      if (paddings != null) canvas.Paddings = paddings;
      if (background != null) canvas.Background = background;
    }

    /// <summary>
    /// Adds each child element of a Chain to chain through the matching Add method and hands the
    /// new item to its own Load method. Unlike LoadCanvas and LoadContainer, it reads no attributes
    /// of the Chain element itself. An empty element, or running out of nodes, returns at once.
    /// </summary>
    private void LoadChain(IChain chain) {
      if (_reader.IsEmptyElement) return;
      while (true) {
        if (!Next()) return;
        if (_chainSymbols.ContainsKey(_reader.Name)) {
          short symbol = _chainSymbols[_reader.Name];
          switch (_reader.NodeType) {
            case XmlNodeType.Element:
              switch (symbol) {
                case ChainSymbol.QuickText:
                  // The Content attribute becomes the text of the new item before LoadQuickText
                  // reads the rest of the element.
                  LoadQuickText(chain.AddQuickText(GetAttribute("Content", null)));
                  break;
                case ChainSymbol.QuickImage: {
                    // The image is built from Source plus an optional converter and compressor,
                    // each parsed from a split attribute value, before the item is added; the Load
                    // call then reads the remaining attributes of the same element.
                    string source = GetAttribute("Source", null);
                    ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
                    ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
                    Image image = GetImage(source, converter, compressor);
                    LoadQuickImage(chain.AddQuickImage(image));
                  }
                  break;
                case ChainSymbol.QuickList:
                  LoadQuickList(chain.AddQuickList());
                  break;
                case ChainSymbol.QuickTable:
                  LoadQuickTable(chain.AddQuickTable());
                  break;
                case ChainSymbol.Text:
                  LoadText(chain.AddText());
                  break;
                case ChainSymbol.Image: {
                    string source = GetAttribute("Source", null);
                    ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
                    ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
                    Image image = GetImage(source, converter, compressor);
                    LoadImage(chain.AddImage(image));
                  }
                  break;
                case ChainSymbol.Metafile:
                  // The metafile is resolved from the Source attribute before the item is added.
                  LoadMetafile(chain.AddMetafile(GetMetafile(GetAttribute("Source", null))));
                  break;
                case ChainSymbol.Rule:
                  LoadRule(chain.AddRule());
                  break;
                case ChainSymbol.Gap:
                  LoadGap(chain.AddGap());
                  break;
                case ChainSymbol.Group:
                  LoadGroup(chain.AddGroup());
                  break;
                case ChainSymbol.Band:
                  LoadBand(chain.AddBand());
                  break;
                case ChainSymbol.Table:
                  LoadTable(chain.AddTable());
                  break;
                case ChainSymbol.Grid:
                  LoadGrid(chain.AddGrid());
                  break;
                case ChainSymbol.Flow:
                  LoadFlow(chain.AddFlow());
                  break;
                case ChainSymbol.List:
                  LoadList(chain.AddList());
                  break;
                case ChainSymbol.Tree:
                  LoadTree(chain.AddTree());
                  break;
                case ChainSymbol.Site:
                  LoadSite(chain.AddSite());
                  break;
                case ChainSymbol.Canvas:
                  LoadCanvas(chain.AddCanvas());
                  break;
                case ChainSymbol.Container:
                  // LoadContainer registers the new container under this Name in _containers, so
                  // Condition elements later in the document can refer to it.
                  LoadContainer(chain.AddContainer(GetAttribute("Name", null)));
                  break;
                case ChainSymbol.Condition:
                  // The Container attribute names an entry in _containers, looked up when this
                  // element is met, so that container must already have been loaded earlier in the
                  // document or enclose this element. Fit defaults to false.
                  LoadCondition(chain.AddCondition(_containers[GetAttribute("Container", null)],
                    GetAttribute("Fit", false)));
                  break;
                case ChainSymbol.Stretcher:
                  LoadStretcher(chain.AddStretcher());
                  break;
                case ChainSymbol.TOC:
                  LoadTOC(chain.AddTOC());
                  break;
                case ChainSymbol.Index:
                  LoadIndex(chain.AddIndex());
                  break;
              }
              break;
            case XmlNodeType.EndElement:
              // Only a Chain end tag ends this call; end tags of other known names are passed
              // over.
              if (symbol == ChainSymbol.Chain)
                return;
              break;
          }
        }
      }
    }

    private void LoadColor()
    {
      // Registers one named color from the current Color element. Id must be non-empty and unused,
      // otherwise ArgumentException is thrown and nothing is added; for example, a second Color
      // element with the same Id throws.
      string id = GetAttribute("Id", null);
      if (string.IsNullOrEmpty(id) || _linkedColors.ContainsKey(id))
        throw new ArgumentException("Id");
      // A missing Value attribute gives black.
      Color color = GetAttribute("Value", Colors.Black);
      _linkedColors.Add(id, color);
    }

    private void LoadColors()
    {
      // Walks the children of a Colors element and loads every Color element. Other names are
      // ignored, and the Colors end tag or running out of nodes ends the call.
      if (_reader.IsEmptyElement) return;
      while (true) {
        if (!Next()) return;
        if (_colorsSymbols.ContainsKey(_reader.Name)) {
          short symbol = _colorsSymbols[_reader.Name];
          switch (_reader.NodeType) {
            case XmlNodeType.Element:
              switch (symbol) {
                case ColorsSymbol.Color:
                  LoadColor();
                  break;
              }
              break;
            case XmlNodeType.EndElement:
              if (symbol == ColorsSymbol.Colors)
                return;
              break;
          }
        }
      }
    }

    /// <summary>
    /// Fills condition with the items listed as child elements, in document order. It accepts the
    /// same item kinds as a chain plus Rotator and PageBreak, and reads no attributes of the
    /// Condition element itself.
    /// </summary>
    private void LoadCondition(ICondition condition) {
      if (_reader.IsEmptyElement) return;
      while (true) {
        if (!Next()) return;
        if (_conditionSymbols.ContainsKey(_reader.Name)) {
          short symbol = _conditionSymbols[_reader.Name];
          switch (_reader.NodeType) {
            case XmlNodeType.Element:
              switch (symbol) {
                case ConditionSymbol.Condition:
                  // A nested Condition is created on this one, with its own container and Fit
                  // value, and loaded recursively. The recursive call returns at the first
                  // Condition end tag it reaches, so this loop continues with the siblings after
                  // it.
                  LoadCondition(condition.AddCondition(_containers[GetAttribute("Container", null)],
                    GetAttribute("Fit", false)));
                  break;
                case ConditionSymbol.QuickText:
                  LoadQuickText(condition.AddQuickText(GetAttribute("Content", null)));
                  break;
                case ConditionSymbol.QuickImage: {
                    string source = GetAttribute("Source", null);
                    ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
                    ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
                    Image image = GetImage(source, converter, compressor);
                    LoadQuickImage(condition.AddQuickImage(image));
                  }
                  break;
                case ConditionSymbol.QuickList:
                  LoadQuickList(condition.AddQuickList());
                  break;
                case ConditionSymbol.QuickTable:
                  LoadQuickTable(condition.AddQuickTable());
                  break;
                case ConditionSymbol.Text:
                  LoadText(condition.AddText());
                  break;
                case ConditionSymbol.Image: {
                    string source = GetAttribute("Source", null);
                    ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
                    ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
                    Image image = GetImage(source, converter, compressor);
                    LoadImage(condition.AddImage(image));
                  }
                  break;
                case ConditionSymbol.Metafile:
                  LoadMetafile(condition.AddMetafile(GetMetafile(GetAttribute("Source", null))));
                  break;
                case ConditionSymbol.Rule:
                  LoadRule(condition.AddRule());
                  break;
                case ConditionSymbol.Gap:
                  LoadGap(condition.AddGap());
                  break;
                case ConditionSymbol.Group:
                  LoadGroup(condition.AddGroup());
                  break;
                case ConditionSymbol.Chain:
                  LoadChain(condition.AddChain());
                  break;
                case ConditionSymbol.Band:
                  LoadBand(condition.AddBand());
                  break;
                case ConditionSymbol.Table:
                  LoadTable(condition.AddTable());
                  break;
                case ConditionSymbol.Grid:
                  LoadGrid(condition.AddGrid());
                  break;
                case ConditionSymbol.Flow:
                  LoadFlow(condition.AddFlow());
                  break;
                case ConditionSymbol.List:
                  LoadList(condition.AddList());
                  break;
                case ConditionSymbol.Tree:
                  LoadTree(condition.AddTree());
                  break;
                case ConditionSymbol.Site:
                  LoadSite(condition.AddSite());
                  break;
                case ConditionSymbol.Canvas:
                  LoadCanvas(condition.AddCanvas());
                  break;
                case ConditionSymbol.Rotator:
                  LoadRotator(condition.AddRotator());
                  break;
                case ConditionSymbol.Container:
                  // The added container is registered by LoadContainer, so conditions that follow
                  // can name it.
                  LoadContainer(condition.AddContainer(GetAttribute("Name", null)));
                  break;
                case ConditionSymbol.Stretcher:
                  LoadStretcher(condition.AddStretcher());
                  break;
                case ConditionSymbol.PageBreak:
                  // PageBreak has no Load call, and nothing of this element is read beyond its
                  // name.
                  condition.AddPageBreak();
                  break;
                case ConditionSymbol.TOC:
                  LoadTOC(condition.AddTOC());
                  break;
                case ConditionSymbol.Index:
                  LoadIndex(condition.AddIndex());
                  break;
              }
              break;
            case XmlNodeType.EndElement:
              // Only a Condition end tag ends this call; other end tags are passed over.
              if (symbol == ConditionSymbol.Condition)
                return;
              break;
          }
        }
      }
    }

    /// <summary>
    /// Registers container by name and notifies the report callback. It then reads size, alignment
    /// and box properties and the child items, much as LoadCanvas does for a canvas, and applies
    /// the gathered properties after the end tag.
    /// </summary>
    private void LoadContainer(IContainer container) {
      // The first container loaded under a name is kept. A later one with the same name is not
      // registered, so conditions naming it resolve to the first.
      if (!_containers.ContainsKey(container.Name))
        _containers.Add(container.Name, container);
      // The callback is told about the container before any of this element's attributes or
      // children are read, so it sees the values the container had before loading.
      if (_report.Callback != null) _report.Callback.OnContainer(container);
      container.Width = LoadWidth(container.Width);
      container.Height = LoadHeight(container.Height);
      PropertyCollection properties = new PropertyCollection();
      // Alignment is gathered like the other box properties: from the split attribute and again
      // through the two-name overload.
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
      // As in LoadCanvas, an empty element skips the child loop but still applies the attribute
      // settings below.
      if (!_reader.IsEmptyElement) {
        bool go = true;
        while (go) {
          // Running out of nodes returns here without applying the gathered alignment and box
          // properties.
          if (!Next()) return;
          if (_containerSymbols.ContainsKey(_reader.Name)) {
            short symbol = _containerSymbols[_reader.Name];
            switch (_reader.NodeType) {
              case XmlNodeType.Element:
                switch (symbol) {
                  case ContainerSymbol.Container:
                    // Nested containers register themselves too, so a container's children can be
                    // named by conditions elsewhere.
                    LoadContainer(container.AddContainer(GetAttribute("Name", null)));
                    break;
                  case ContainerSymbol.Alignment:
                    LoadAlignment("Alignment", "", properties);
                    break;
                  case ContainerSymbol.Borders:
                    LoadBorders("Borders", "", properties);
                    break;
                  case ContainerSymbol.Margins:
                    LoadMargins("Margins", "", properties);
                    break;
                  case ContainerSymbol.Paddings:
                    LoadPaddings("Paddings", "", properties);
                    break;
                  case ContainerSymbol.Background:
                    LoadBackground("Background", "", properties);
                    break;
                  case ContainerSymbol.QuickText:
                    LoadQuickText(container.AddQuickText(GetAttribute("Content", null)));
                    break;
                  case ContainerSymbol.QuickImage: {
                      string source = GetAttribute("Source", null);
                      ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
                      ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
                      Image image = GetImage(source, converter, compressor);
                      LoadQuickImage(container.AddQuickImage(image));
                    }
                    break;
                  case ContainerSymbol.QuickList:
                    LoadQuickList(container.AddQuickList());
                    break;
                  case ContainerSymbol.QuickTable:
                    LoadQuickTable(container.AddQuickTable());
                    break;
                  case ContainerSymbol.Text:
                    LoadText(container.AddText());
                    break;
                  case ContainerSymbol.Image: {
                      string source = GetAttribute("Source", null);
                      ImageConverter converter = LoadImageConverter(Converter.Split(GetAttribute("Converter", null)));
                      ImageCompressor compressor = LoadImageCompressor(Converter.Split(GetAttribute("Compressor", null)));
                      Image image = GetImage(source, converter, compressor);
                      LoadImage(container.AddImage(image));
                    }
                    break;
                  case ContainerSymbol.Metafile:
                    LoadMetafile(container.AddMetafile(GetMetafile(GetAttribute("Source", null))));
                    break;
                  case ContainerSymbol.Rule:
                    LoadRule(container.AddRule());
                    break;
                  case ContainerSymbol.Gap:
                    LoadGap(container.AddGap());
                    break;
                  case ContainerSymbol.Group:
                    LoadGroup(container.AddGroup());
                    break;
                  case ContainerSymbol.Chain:
                    LoadChain(container.AddChain());
                    break;
                  case ContainerSymbol.Band:
                    LoadBand(container.AddBand());
                    break;
                  case ContainerSymbol.Table:
                    LoadTable(container.AddTable());
                    break;
                  case ContainerSymbol.Grid:
                    LoadGrid(container.AddGrid());
                    break;
                  case ContainerSymbol.Flow:
                    LoadFlow(container.AddFlow());
                    break;
                  case ContainerSymbol.List:
                    LoadList(container.AddList());
                    break;
                  case ContainerSymbol.Tree:
                    LoadTree(container.AddTree());
                    break;
                  case ContainerSymbol.Site:
                    LoadSite(container.AddSite());
                    break;
                  case ContainerSymbol.Canvas:
                    LoadCanvas(container.AddCanvas());
                    break;
                  case ContainerSymbol.Rotator:
                    LoadRotator(container.AddRotator());
                    break;
                  case ContainerSymbol.Condition:
                    // Because this container was registered before its children were read, a
                    // Condition inside it may name this container itself.
                    LoadCondition(container.AddCondition(_containers[GetAttribute("Container", null)],
                      GetAttribute("Fit", false)));
                    break;
                  case ContainerSymbol.Stretcher:
                    LoadStretcher(container.AddStretcher());
                    break;
                  case ContainerSymbol.PageBreak:
                    container.AddPageBreak();
                    break;
                  case ContainerSymbol.TOC:
                    LoadTOC(container.AddTOC());
                    break;
                  case ContainerSymbol.Index:
                    LoadIndex(container.AddIndex());
                    break;
                }
                break;
              case XmlNodeType.EndElement:
                // Only the Container end tag stops the loop; a nested container's end tag is
                // consumed by its own recursive call first.
                if (symbol == ContainerSymbol.Container)
                  go = false;
                break;
            }
          }
        }
      }
      // As in LoadCanvas, each gathered setting replaces the container's value only when it
      // produced an object.
      ContentAlignment alignment = GetContentAlignment("Alignment", properties);
      Borders borders = GetBorders("Borders", properties);
      Margins margins = GetMargins("Margins", properties);
      Paddings paddings = GetPaddings("Paddings", properties);
      Background background = GetBackground("Background", properties);
      if (alignment != null) container.Alignment = alignment;
      if (borders != null) container.Borders = borders;
      if (margins != null) container.Margins = margins;
      if (paddings != null) container.Paddings = paddings;
      if (background != null) container.Background = background;
    }
  }
}
